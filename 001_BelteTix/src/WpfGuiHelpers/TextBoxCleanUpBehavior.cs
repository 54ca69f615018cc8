using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using BelteTix;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace WpfGuiHelpers
{
  /// <summary>
  /// Intended to attach adorner to DormerioEditBox
  /// </summary>
  public sealed class TextBoxCleanUpBehavior : Adorner
  {
      /// <summary>
      /// Attached property is tested in styles. Was made because it's not easy to attach adorner to DormerioEditBox within style.Setter 
      /// So, we looped through the all attached styles implicitly - in the TextBoxCleanUpBehavior.OnAdornedTextBoxLoaded method
      /// </summary>
      public static DependencyProperty IsTextBoxCleanUpAttachedProperty;

        /// <summary>
        /// Our own text clean-up button
        /// </summary>
      private DormerioImage m_pCleanUpImage;

      /// <summary>
      /// Stack panel for buttons - for the adorned control height containment
      /// </summary>
      private StackPanel m_stackPanel;

      /// <summary>
      /// Adorned AlplanEditBox reference
      /// </summary>
      private DormerioEditBox m_AdornedTextBox;

      /// <summary>
      /// Call it in the code-behind static ctor to define attached dependency properties
      /// </summary>
      static TextBoxCleanUpBehavior()
      {
          UIPropertyMetadata pUIPropertyMetadata = new UIPropertyMetadata(OntIsTextBoxCleanUpAttachedChanged);
          IsTextBoxCleanUpAttachedProperty = DependencyProperty.RegisterAttached("IsTextBoxCleanUpAttached", typeof(bool), typeof(TextBoxCleanUpBehavior), pUIPropertyMetadata);
      }

      /// <summary>
      /// Since we cannot attach Adorner to it's containment element with xaml, we need to do it implicitly
      /// </summary>
      /// <param name="obj"></param>
      /// <returns></returns>
      public static bool GetIsTextBoxCleanUpAttached(DependencyObject obj)
      {
          return (bool)obj.GetValue(IsTextBoxCleanUpAttachedProperty);
      }

      /// <summary>
      /// Since we cannot attach Adorner to it's containment element with xaml, we need to do it implicitly
      /// </summary>
      /// <param name="obj"></param>
      /// <param name="value"></param>
      public static void SetIsTextBoxCleanUpAttached(DependencyObject obj, bool value)
      {
          obj.SetValue(IsTextBoxCleanUpAttachedProperty, value);
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="adornedElement"></param>
      public TextBoxCleanUpBehavior(UIElement adornedElement)
          : base(adornedElement)
      {
          m_stackPanel = new StackPanel();
          m_stackPanel.Background = Brushes.Transparent;
          // The whole adorner listens for mouse up, so a click anywhere on its panel clears the
          // text.
          MouseUp += On_MouseUp;
          
          m_pCleanUpImage = new DormerioImage();
          // 16 by 16 is the icon size that ArrangeOverride lays out.
          m_pCleanUpImage.Width = 16;
          m_pCleanUpImage.Height = 16;
          m_pCleanUpImage.NemBitmapId = 14563;
          
          m_pCleanUpImage.VerticalAlignment = VerticalAlignment.Center;
          m_pCleanUpImage.HorizontalAlignment = HorizontalAlignment.Center;

          m_stackPanel.Children.Add(m_pCleanUpImage);

          AddVisualChild(m_stackPanel);

          if (adornedElement is DormerioEditBox)
          {
              m_AdornedTextBox = (DormerioEditBox)adornedElement;
          }

          if (m_AdornedTextBox != null)
          {
              m_AdornedTextBox.IsVisibleChanged += On_VisibilityChanged;

              // Text changes drive visibility, so the button appears as soon as text is typed and
              // hides when the box is emptied.
              m_AdornedTextBox.TextChanged += VisibilityChangedByEditation;
          }

          UpdateVisibility();
      }

        /// <summary>
        /// Callback for showing or hidind of clean-up button when text changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eArg"></param>
      private void VisibilityChangedByEditation(object sender, TextChangedEventArgs eArg)
      {
          UpdateVisibility();
      }

        /// <summary>
        /// Attaches our own adorner on containment DormerioEditBox UIElement.Loaded event.
        /// </summary>
        /// <param name="sender">DormerioEditBox dependency element</param>
        /// <param name="e">Event argg</param>
      private static void OnAdornedTextBoxLoaded(object sender, RoutedEventArgs e)
      {
          // Get the adorner layer of the TextBox
          if (sender is DormerioEditBox)
          {
              DormerioEditBox pTarget = sender as DormerioEditBox;
              // This moves padding for the button as an adorner, so textboxes content won't get under button
              pTarget.Padding = new Thickness(0, 0, pTarget.ActualHeight, 0);

              AdornerLayer layer = AdornerLayer.GetAdornerLayer(pTarget);
              if (layer != null)
              {
                  Adorner[] existing = layer.GetAdorners(pTarget);
                  if (existing == null || !existing.OfType<TextBoxCleanUpBehavior>().Any())
                  {
                      TextBoxCleanUpBehavior adorner = new TextBoxCleanUpBehavior(pTarget);
                      layer.Add(adorner);
                      // The adorner follows the TextBox's visibility itself; the shared layer is
                      // left alone, and only the adorner takes the TextBox's enabled state.
                      adorner.SetBinding(UIElement.IsEnabledProperty, new Binding("IsEnabled") { Source = pTarget });
                  }
              }
          }
      }

      /// <summary>
      /// Attaches the Loaded handler of the DormerioEditBox, which adds the clean-up adorner
      /// </summary>
      /// <param name="d">The DormerioEditBox</param>
      /// <param name="e">event</param>
      private static void OntIsTextBoxCleanUpAttachedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
          DormerioEditBox textBox = d as DormerioEditBox;
          if (textBox == null)
          {
              throw new ArgumentException("TextBoxCleanUpBehavior.IsTextBoxCleanUpAttached supports on " +
                  "DormerioEditBox based controls only");
          }

          if (textBox != null)
          {
              textBox.Loaded += OnAdornedTextBoxLoaded;
          }
      }

      /// <summary>
      /// Clears text from editbox
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void On_MouseUp(object sender, MouseButtonEventArgs e)
      {
          if (m_AdornedTextBox != null)
          {
              if (!m_AdornedTextBox.IsFocused)
              {
                  // Text() method don't returns value unless focused for the first time
                  m_AdornedTextBox.SelectText(true, false);            
              }
              // Setting of string.Empty in false at the first time because of control.text value only be handled when focused
              string TextBeforeClean = m_AdornedTextBox.Text;
              // The box is cleared first and then tested; if the empty content fails the check,
              // the old text is put back and visibility is left unchanged.
              m_AdornedTextBox.SetContentAsString(string.Empty);

              if (!m_AdornedTextBox.TestOfControlsContent(false, true, false))
              {
                  m_AdornedTextBox.SetContentAsString(TextBeforeClean);
                  return;
              }

              UpdateVisibility();
          }

          GC.KeepAlive(this);
      }

      /// <summary>
      /// Callback for the visibility changing
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void On_VisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
          UpdateVisibility();
      }

      /// <summary>
      /// Set's the adorner visibility
      /// </summary>
      private void UpdateVisibility()
      {
          // Collapse the button when the host TextBox is empty.
          if (m_AdornedTextBox != null)
          {
              if (m_AdornedTextBox.IsVisible)
              {
                  // Hidden for null or empty text, since there is nothing to clear.
                  if (string.IsNullOrEmpty(m_AdornedTextBox.Text))
                      Visibility = Visibility.Collapsed;
                  else
                      Visibility = Visibility.Visible;
              }
              else
              {
                  // An invisible host always hides the button, whatever its text.
                  Visibility = Visibility.Collapsed;
              }
          }
      }

      /// <summary>
      /// Checks for dependency object desendants layouting
      /// </summary>
      /// <param name="finalSize"></param>
      /// <returns></returns>
      protected sealed override  Size ArrangeOverride(Size finalSize)
      {
          // Centers the 16 pixel icon vertically: a 22 high box gives (22 - 16) * 0.5 = 3.
          var smallOffset = (m_AdornedTextBox.ActualHeight - 16) * 0.5;
          // size of the clean button
          Point pos = new Point();
          // The same offset is used at the right, e.g. a 120 wide, 22 high box puts the icon at X
          // = 120 - 16 - 3 = 101.
          pos.X = m_AdornedTextBox.ActualWidth - 16 - smallOffset;
          pos.Y = 0;

          if (m_AdornedTextBox != null)
          {
              // Arrange the button
              m_stackPanel.Arrange(new Rect(pos.X, smallOffset, 16, 16));
          }

          GC.KeepAlive(this);

          return finalSize;
      }

        /// <summary>
        /// Overrides DependencyObject.GetVisualChildren
        /// </summary>
        /// <param name="index">Children extractor's iterator</param>
        /// <returns>Adorner's children element</returns>
      protected sealed override Visual GetVisualChild(int index)
      {
        if(index == 0)
        {
            if(m_stackPanel != null)
            {
                return m_stackPanel;
            }
        }
           
        return base.GetVisualChild(index);
      }

        /// <summary>
        /// Checks for children control (clean button)
        /// </summary>
      protected override int VisualChildrenCount
      {
          // Must agree with GetVisualChild, which returns the panel only at index 0.
          get { return (m_pCleanUpImage != null && m_stackPanel != null) ? 1:0; }
      }
  }
}
