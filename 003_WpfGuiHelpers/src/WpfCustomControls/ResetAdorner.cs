namespace WpfCustomControls
{
    /// <summary>
    /// Adorner showing reset and none value symbol
    /// </summary>
    public class ResetAdorner : System.Windows.Documents.Adorner
    {
        /// <summary>
        /// This is null when the adorned element is not a NoneValueButton. In that case the update
        /// methods do nothing, clicks are ignored and IsButtonEnabled returns false.
        /// </summary>
        private NoneValueButton m_NonValueResetButton;
        private System.Windows.Controls.Image m_ResetIconImage;

        // for rebuilding the icons when enabled or disabled
        private int m_ResetIconNumber = 0;

        #region constructure and events

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adornedElement">UI element to adorn</param>
        public ResetAdorner(System.Windows.UIElement adornedElement)
            : base(adornedElement)
        {
            MouseUp += new System.Windows.Input.MouseButtonEventHandler(On_MouseUp);

            // In the designer the icon service is not called. The number stays 0, which later
            // stops the icon from being rebuilt.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                m_ResetIconNumber = 0;
                m_ResetIconImage = new System.Windows.Controls.Image();
            }
            else 
            {
                m_ResetIconNumber = 14563;
                m_ResetIconImage = WpfGuiHelpers.DialogFrameworkServices.Instance.GetDormerioIcon(m_ResetIconNumber);
            }

            // The fixed 16 x 16 size is what ArrangeOverride uses for placement.
            m_ResetIconImage.Width = 16;
            m_ResetIconImage.Height = 16;
            // The image is this adorner's only visual child; it is returned by GetVisualChild and
            // counted by VisualChildrenCount, which is what lets it render and be hit.
            AddVisualChild(m_ResetIconImage);

            m_NonValueResetButton = adornedElement as NoneValueButton;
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
            // Reset is gated by IsSetCommandButtonEnabled, the same flag as the set icon, and the
            // command gets no parameter.
            if (m_NonValueResetButton != null && m_NonValueResetButton.ResetCommand != null)
            {
                if (m_NonValueResetButton.IsSetCommandButtonEnabled)
                    m_NonValueResetButton.ResetCommand.Execute(null);
            }
        }

        /// <summary>
        /// update Visibility
        /// </summary>
        /// 
        public void updateVisibility()
        {
            // The reset icon is shown only while the button holds a value, meaning IsNoneValue is
            // false, and the button itself is visible.
            if (m_NonValueResetButton != null)
                Visibility = !m_NonValueResetButton.IsNoneValue && m_NonValueResetButton.IsVisible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// update Accessbility
        /// </summary>
        /// 
        public void updateAccessability()
        {
            if (m_NonValueResetButton != null)
            {
                // A hidden adorner leaves the button's IsEnabled and the icon untouched.
                if (Visibility == System.Windows.Visibility.Visible)
                {
                    bool IsEnabled = m_NonValueResetButton.IsSetCommandButtonEnabled;
                    m_NonValueResetButton.IsEnabled = IsEnabled;
                    // The icon is rebuilt only when its enabled state actually changes, and never
                    // in the designer, where the number is 0.
                    if (m_ResetIconImage.IsEnabled != IsEnabled)
                    {
                        m_ResetIconImage.IsEnabled = IsEnabled;
                        if(m_ResetIconNumber > 0)
                            m_ResetIconImage = WpfGuiHelpers.DialogFrameworkServices.Instance.RebuildDormerioIcon(m_ResetIconImage, m_ResetIconNumber);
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
            if (m_NonValueResetButton != null)
            {
                return m_NonValueResetButton.IsEnabled;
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
            // There is exactly one child, so the index is not used.
            return m_ResetIconImage;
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
            // The icon sits 4 px from the top and right edges; for a button 120 px wide the icon
            // goes at (100, 4).
            System.Windows.Point ResetButtonPosition = new System.Windows.Point(finalSize.Width - m_ResetIconImage.Width - 4, 4);
            System.Windows.Rect  resetRect = new System.Windows.Rect(ResetButtonPosition, new System.Windows.Size(m_ResetIconImage.Width, m_ResetIconImage.Height));
            m_ResetIconImage.Arrange(resetRect);

            return finalSize;
        }
        #endregion

    }
}
