/*
 * Lets a ComboBox open its drop-down above or below itself, aligned to its left or right edge,
 * through an attached PopupPosition value. Setting the value hooks DropDownOpened. Each time the
 * drop-down opens, the handler finds the template's PART_Popup, switches it to custom placement
 * without animation, and adds a placement callback whose offset comes from the combo's current
 * attached value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WpfGuiHelpers.Behaviors
{
  /// <summary>
  /// Usage: <ComboBox ComboDirectionBehavior.ComboDirection="TopLeft" />
  /// </summary>
  public sealed class ComboDirectionBehavior
  {
    #region dependency properties accessors
    /// <summary>
    /// Unspecified, the default, matches no case in the switch of combo_DropDownOpened, so that
    /// value adds no placement callback.
    /// </summary>
    public static readonly DependencyProperty ComboDirectionProperty = DependencyProperty.RegisterAttached ("ComboDirection",
                                                                       typeof (PopupPosition),
                                                                       typeof (ComboDirectionBehavior),
                                                                       new FrameworkPropertyMetadata (PopupPosition.Unspecified,
                                                                       new PropertyChangedCallback (OnComboDirectionChanged)));

    public static PopupPosition GetComboDirection (DependencyObject obj)
    {
      return (PopupPosition) obj.GetValue (ComboDirectionProperty);
    }

    public static void SetComboDirection (DependencyObject obj, PopupPosition value)
    {
      obj.SetValue (ComboDirectionProperty, value);
    }
    #endregion

    #region private methods
    private static void OnComboDirectionChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Any element other than a ComboBox throws, so a misplaced attached property fails at the
      // moment it is set.
      if (!(d is ComboBox))
        throw new ArgumentException ("ComboDirectionBehavior.ComboDirection supports ComboBox controls only");

      ComboBox myComboBox = (d as ComboBox);
      if (myComboBox != null)
      {
        // Removing before adding leaves exactly one DropDownOpened subscription, even when the
        // value changes several times.
        myComboBox.DropDownOpened -= combo_DropDownOpened;
        myComboBox.DropDownOpened += combo_DropDownOpened;
      }
    }

    private static void combo_DropDownOpened (object sender, EventArgs e)
    {
      if (!(sender is ComboBox))
        return;

      ComboBox myComboBox = sender as ComboBox;

      if (myComboBox == null)
        return;

      // The popup is found by its template part name; a template without PART_Popup leaves the
      // placement untouched.
      var popup = myComboBox.Template.FindName ("PART_Popup", myComboBox) as Popup;
      if (popup == null)
        return;

      // With custom placement, WPF asks CustomPopupPlacementCallback for the offset, and each
      // Point below is measured from the combo's top-left corner.
      popup.Placement = PlacementMode.Custom;
      popup.PopupAnimation = PopupAnimation.None;

      switch (GetComboDirection (myComboBox))
      {
        // The top variants shift the popup up by its own height, so its bottom edge meets the
        // combo's top: a 120-high popup is placed at (0, -120).
        case PopupPosition.TopLeft:
        case PopupPosition.LeftTop:
          popup.CustomPopupPlacementCallback += (popupSize, targetSize, offset) =>
            new[] { new CustomPopupPlacement { Point = new Point (0, -popupSize.Height) } };
          break;

        // The bottom variants start at the combo's bottom edge, Y = targetSize.Height.
        case PopupPosition.BottomLeft:
        case PopupPosition.LeftBottom:
          popup.CustomPopupPlacementCallback += (popupSize, targetSize, offset) =>
            new[] { new CustomPopupPlacement { Point = new Point (0, targetSize.Height) } };
          break;

        // The right variants line up the right edges: a 150-wide combo with a 200-wide popup gives
        // X = 150 - 200 = -50.
        case PopupPosition.TopRight:
        case PopupPosition.RightTop:
          popup.CustomPopupPlacementCallback += (popupSize, targetSize, offset) =>
            new[] { new CustomPopupPlacement { Point = new Point (targetSize.Width - popupSize.Width, -popupSize.Height) } };
          break;

        case PopupPosition.BottomRight:
        case PopupPosition.RightBottom:
          popup.CustomPopupPlacementCallback += (popupSize, targetSize, offset) =>
            new[] { new CustomPopupPlacement { Point = new Point (targetSize.Width - popupSize.Width, targetSize.Height) } };
          break;
      }
    }
    #endregion
  }
}
