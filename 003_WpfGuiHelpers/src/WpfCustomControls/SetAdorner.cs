/*
 * Draws a 16x16 set icon in the top-left corner of a NoneValueButton through the adorner layer,
 * and runs the button's SetCommand when the icon is clicked. The button creates it on load. The
 * button calls updateVisibility and updateAccessability when its visibility,
 * IsSetCommandButtonVisible or IsSetCommandButtonEnabled change, and the constructor also runs
 * both once. The icon shows only while IsSetCommandButtonVisible and the button's IsVisible are
 * both true, and the enabled flag is copied back onto the button itself.
 */
namespace WpfCustomControls
{
    /// <summary>
    /// Adorner showing set symbol
    /// </summary>
    public class SetAdorner : System.Windows.Documents.Adorner
    {
        /// <summary>
        /// Null when the adorned element is not a NoneValueButton; every method then does nothing,
        /// and IsButtonEnabled returns false.
        /// </summary>
        private NoneValueButton m_NonValueSetButton;
        private System.Windows.Controls.Image m_SetIconImage;

        /// <summary>
        /// Zero in design mode, which stops updateAccessability from rebuilding the icon.
        /// </summary>
        int m_IconNumber = 0;
        #region constructure and events

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adornedElement">UI element to adorn</param>
        public SetAdorner(System.Windows.UIElement adornedElement)
            : base(adornedElement)
        {
            MouseUp += new System.Windows.Input.MouseButtonEventHandler(On_MouseUp);
            
            // In the designer an empty Image is used instead of asking the dialog services for an
            // icon.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                m_IconNumber = 0;
                m_SetIconImage = new System.Windows.Controls.Image();
            }
            else
            {
                m_IconNumber = 17829;
                m_SetIconImage = WpfGuiHelpers.DialogFrameworkServices.Instance.GetDormerioIcon(m_IconNumber);
            }
            
            m_SetIconImage.Width = 16;
            m_SetIconImage.Height = 16;
            // Registers the image as this adorner's only visual child, which matches
            // VisualChildrenCount and GetVisualChild.
            AddVisualChild(m_SetIconImage);

            // Must be assigned before the two update calls, because both read it.
            m_NonValueSetButton = adornedElement as NoneValueButton;
            updateVisibility();
            updateAccessability();
        }

        /// <summary>
        /// Callback when mouse button is pressed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void On_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (m_NonValueSetButton != null && m_NonValueSetButton.SetCommand != null)
            {
                // The command runs with a null parameter only while IsSetCommandButtonEnabled is
                // true; CanExecute is not consulted.
                if (m_NonValueSetButton.IsSetCommandButtonEnabled)
                    m_NonValueSetButton.SetCommand.Execute(null);
            }
        }

        /// <summary>
        /// update Visibility
        /// </summary>
        /// 
        public void updateVisibility()
        {
            // Unlike the reset adorner, this ignores IsNoneValue.
            if (m_NonValueSetButton != null)
                Visibility = m_NonValueSetButton.IsSetCommandButtonVisible && m_NonValueSetButton.IsVisible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// update Accessability
        /// </summary>
        /// 
        public void updateAccessability()
        {
            if (m_NonValueSetButton != null)
            {
                // A collapsed adorner leaves the button's enabled state and the icon untouched.
                if (Visibility == System.Windows.Visibility.Visible)
                {
                    bool IsEnabled = m_NonValueSetButton.IsSetCommandButtonEnabled;
                    // Writes the flag onto the adorned button itself, so false disables the whole
                    // button, not only this icon.
                    m_NonValueSetButton.IsEnabled = IsEnabled;
                    if (m_SetIconImage.IsEnabled != IsEnabled)
                    {
                        m_SetIconImage.IsEnabled = IsEnabled;
                        // The icon is rebuilt only when its enabled state actually changed, and
                        // the returned image replaces the field that GetVisualChild hands out.
                        if (m_IconNumber > 0)
                            m_SetIconImage = WpfGuiHelpers.DialogFrameworkServices.Instance.RebuildDormerioIcon(m_SetIconImage, m_IconNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Allow disabling of button by test application
        /// </summary>
        /// <returns></returns>
        public bool IsButtonEnabled()
        {
            if (m_NonValueSetButton != null)
            {
                return m_NonValueSetButton.IsEnabled;
            }
            return false;
        }

        #endregion

        #region metrics

        /// <summary>
        /// Access a child at the specified index.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>The index desired</returns>
        protected override System.Windows.Media.Visual GetVisualChild(int index)
        {
            // The index is ignored because there is exactly one child.
            return m_SetIconImage;
        }

        /// <summary>
        /// Get the number of child controls
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Positioning
        /// </summary>
        /// <param name="finalSize">Space of the controls</param>
        /// <returns>Space of the controls</returns>
        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            // Fixed 4-pixel inset from the top-left corner; the reset icon uses the same inset
            // from the top-right corner.
            System.Windows.Point SetButtonPosition = new System.Windows.Point(4, 4);
            System.Windows.Rect setRect = new System.Windows.Rect(SetButtonPosition, new System.Windows.Size(m_SetIconImage.Width, m_SetIconImage.Height));
            m_SetIconImage.Arrange(setRect);

            return finalSize;
        }
        #endregion

    }
}
