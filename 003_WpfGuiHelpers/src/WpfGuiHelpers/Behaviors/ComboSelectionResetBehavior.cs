/*
 * Adds a small reset icon inside a ComboBox that clears its selection when clicked. Turning on the
 * attached IsComboAttached property subscribes to Loaded. On load, an adorner of this type goes
 * into the combo's adorner layer, unless one is already there. The adorner draws a single image
 * near the combo's right edge. It shows the image only while an item is selected and the combo is
 * visible and wide enough, follows the combo's enabled state, and on mouse-up sets SelectedItem to
 * null.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace WpfGuiHelpers.Behaviors
{
  /// <summary>
  /// Usage: <ComboBox ComboSelectionResetBehavior.IsComboAttached="True"  />
  /// </summary>
  public sealed class ComboSelectionResetBehavior : Adorner
  {
    #region ctors
    /// <summary>
    /// Builds the icon and names it for UI automation. It then makes the icon the adorner's visual
    /// child, subscribes to the combo's selection, visibility, enabled and size changes, and
    /// computes the starting visibility.
    /// </summary>
    public ComboSelectionResetBehavior (UIElement adornedElement) : base (adornedElement)
    {
      // Mouse-up anywhere on the adorner, whose only content is the arranged icon, clears the
      // selection.
      MouseUp += OnAdorner_MouseUp;

      int nemIdb = GrResources.NEM_IDB_WND_AUSCH;
      m_ResetIconImage = DialogFrameworkServices.Instance.GetDormerioIcon (nemIdb);

      m_ResetIconImage.Width = RESET_ICON_WIDTH;
      m_ResetIconImage.Height = RESET_ICON_HEIGHT;

      if (adornedElement is ComboBox)
      {
        m_AdornedComboBox = adornedElement as ComboBox;
        var id = AutomationProperties.GetAutomationId (m_AdornedComboBox);
        // For example, a combo whose AutomationId is "City" gives the icon the id
        // "ResetButton_City".
        m_ResetIconImage.SetValue (AutomationProperties.AutomationIdProperty, "ResetButton_" + id);
      }

      // AddVisualChild, together with the GetVisualChild and VisualChildrenCount overrides, puts
      // the image into the visual tree, so it renders and receives mouse input.
      AddVisualChild (m_ResetIconImage);

      if (adornedElement is ComboBox)
      {
        m_AdornedComboBox = adornedElement as ComboBox;
        m_AdornedComboBox.SelectionChanged += OnAdornedComboBox_SelectionChanged;
        m_AdornedComboBox.IsVisibleChanged += OnAdornedComboBox_IsVisibleChanged;
        m_AdornedComboBox.IsEnabledChanged += OnAdornedComboBox_IsEnabledChanged;
        m_AdornedComboBox.SizeChanged += OnAdornedComboBox_SizeChanged;
        updateVisibility();
      }
    }
    #endregion

    #region dependency properties accessors
    /// <summary>
    /// Each change of the value adds a Loaded subscription. OnAdornedComboLoaded checks the adorner
    /// layer first, so repeated Loaded events still yield one reset adorner per combo.
    /// </summary>
    public static DependencyProperty IsComboAttachedProperty = DependencyProperty.RegisterAttached ("IsComboAttached",
                                                                       typeof (bool),
                                                                       typeof (ComboSelectionResetBehavior),
                                                                       new UIPropertyMetadata (new PropertyChangedCallback (OnIsComboAttachedChanged)));

    public static bool GetIsComboAttached (DependencyObject obj)
    {
      return (bool) obj.GetValue (IsComboAttachedProperty);
    }

    public static void SetIsComboAttached (DependencyObject obj, bool value)
    {
      obj.SetValue (IsComboAttachedProperty, value);
    }

    /// <summary>
    /// Read once, when the adorner is created on load, and copied onto the adorner's ToolTip; a
    /// later change of this value is not copied again.
    /// </summary>
    public static readonly DependencyProperty ResetButtonToolTipProperty = DependencyProperty.RegisterAttached ("ResetButtonToolTip",
                                                                           typeof (string),
                                                                           typeof (ComboSelectionResetBehavior),
                                                                           new PropertyMetadata ());

    public static string GetResetButtonToolTip (DependencyObject obj)
    {
      return (string) obj.GetValue (ResetButtonToolTipProperty);
    }

    public static void SetResetButtonToolTip (DependencyObject obj, string value)
    {
      obj.SetValue (ResetButtonToolTipProperty, value);
    }
    #endregion

    #region private methods
    private static void OnIsComboAttachedChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is ComboBox))
        throw new ArgumentException ("ComboSelectionResetBehavior.IsComboAttached supports ComboBox controls only");

      ComboBox myComboBox = (d as ComboBox);
      if (myComboBox != null)
        myComboBox.Loaded += OnAdornedComboLoaded;
    }

    private static void OnAdornedComboLoaded (object sender, RoutedEventArgs e)
    {
      // it should be added only once
      if (!(sender is ComboBox))
        return;

      ComboBox adornedComboBox = sender as ComboBox;

      if (adornedComboBox == null)
        return;

      // In the designer, no adorner is added.
      if (DesignerProperties.GetIsInDesignMode (adornedComboBox))
        return;

      // GetAdornerLayer returns null when no ancestor supplies an adorner layer; then nothing is
      // added.
      var adornerLayer = AdornerLayer.GetAdornerLayer (adornedComboBox);
      if (adornerLayer != null)
      {
        bool isComboAlreadyBehaving = false;
        // GetAdorners returns null when the element has no adorners, and the type pattern treats
        // that as no existing reset adorner.
        if (adornerLayer.GetAdorners (adornedComboBox) is Adorner[] adorners)
        {
          var comboBadorners = adorners.Where (adorner => (adorner is ComboSelectionResetBehavior));
          if (comboBadorners != null && comboBadorners.Count () > 0)
            isComboAlreadyBehaving = true;
        }

        if (!isComboAlreadyBehaving)
        {
          var ourAdorner = new ComboSelectionResetBehavior (adornedComboBox);
          adornerLayer.Add (ourAdorner);
          // SetCurrentValue changes the effective tooltip without discarding a binding on the
          // property.
          ourAdorner.SetCurrentValue (FrameworkElement.ToolTipProperty, GetResetButtonToolTip (adornedComboBox));
        }
      }
    }

    private void OnAdornedComboBox_SelectionChanged (object sender, SelectionChangedEventArgs e)
    {
      updateVisibility();
    }

    private void OnAdornedComboBox_IsVisibleChanged (object sender, DependencyPropertyChangedEventArgs e)
    {
      updateVisibility();
    }

    private void OnAdornedComboBox_SizeChanged (object sender, SizeChangedEventArgs e)
    {
      updateVisibility();
    }

    private void OnAdornedComboBox_IsEnabledChanged (object sender, DependencyPropertyChangedEventArgs e)
    {
      updateAccessibility();
    }

    /// <summary>
    /// The icon is visible only when an item is selected, the combo is visible and its ActualWidth
    /// is at least 40. A 35-wide combo with a selection still hides the icon, because the width
    /// check runs last and overrides the first result.
    /// </summary>
    private void updateVisibility ()
    {
      Visibility newVisibility = Visibility.Collapsed;
      if (m_AdornedComboBox != null)
      {
        if (m_AdornedComboBox.SelectedItem != null && m_AdornedComboBox.IsVisible)
          newVisibility = Visibility.Visible;

        // The IBD-944 request
        if (m_AdornedComboBox.ActualWidth < MIN_MEANINGFUL_COMBO_SIZE)
          newVisibility = Visibility.Collapsed;
      }

      // Every visibility change also refreshes the enabled state.
      Visibility = newVisibility;
      updateAccessibility();
    }

    /// <summary>
    /// Copies the combo's IsEnabled only while an item is selected and the combo is visible; in any
    /// other state, IsEnabled keeps its last value.
    /// </summary>
    private void updateAccessibility ()
    {
      // both visible and enabled
      if (m_AdornedComboBox != null)
      {
        if (m_AdornedComboBox.SelectedItem != null && m_AdornedComboBox.IsVisible)
        {
          IsEnabled = m_AdornedComboBox.IsEnabled;
        }
      }
    }

    private void OnAdorner_MouseUp (object sender, MouseButtonEventArgs e)
    {
      // SetCurrentValue clears the selection without removing a SelectedItem binding. The
      // resulting SelectionChanged runs updateVisibility, which collapses the icon.
      if (m_AdornedComboBox != null)
        m_AdornedComboBox.SetCurrentValue (Selector.SelectedItemProperty, null);
    }
    #endregion

    #region Adorner override methods
    /// <summary>
    /// Places the icon at the right, left of the drop-down arrow, and centres it vertically. For a
    /// 200x22 combo and a 16x16 icon: X = 200 - 3 - 4 - 16 - 17 = 160, Y = (22 - 16) / 2 = 3.
    /// Returning finalSize keeps the adorner the size it was given.
    /// </summary>
    protected override Size ArrangeOverride (Size finalSize)
    {
      Point mySelfArrangePoint = new Point (0, 0);
      int standardComboReadOnlyArrowButtonWidth = 3;
      int standardComboBorderThickness = 4;
      
      int marginFromRightSideX = 17; // combobox regular indent
      mySelfArrangePoint.X = finalSize.Width -
                             standardComboReadOnlyArrowButtonWidth -
                             standardComboBorderThickness -
                             m_ResetIconImage.Width -
                             marginFromRightSideX;
      mySelfArrangePoint.Y = (finalSize.Height - m_ResetIconImage.Height)/2;

      double mySelfArrangeTargetX = m_ResetIconImage.Width;
      double mySelfArrangeTargetY = m_ResetIconImage.Height;
      var resetArrangeRect = new Rect (mySelfArrangePoint,
                             new Size (mySelfArrangeTargetX, mySelfArrangeTargetY));
      m_ResetIconImage.Arrange (resetArrangeRect);
      return finalSize;
    }

    /// <summary>
    /// Returns the icon for any index, which matches the single child reported by
    /// VisualChildrenCount.
    /// </summary>
    protected override Visual GetVisualChild (int index)
    {
      return m_ResetIconImage;
    }

    protected override int VisualChildrenCount
    {
      get { return 1; }
    }
    #endregion

    #region private members
    private ComboBox m_AdornedComboBox;
    private Image m_ResetIconImage;
    /// <summary>
    /// The icon size, in device-independent pixels; ArrangeOverride also uses it to position the
    /// icon.
    /// </summary>
    private static readonly int RESET_ICON_WIDTH = 16;
    private static readonly int RESET_ICON_HEIGHT = 16;
    /// <summary>
    /// A combo narrower than this, in device-independent pixels, never shows the icon.
    /// </summary>
    private static readonly int MIN_MEANINGFUL_COMBO_SIZE = 40;
    #endregion
  }
}
