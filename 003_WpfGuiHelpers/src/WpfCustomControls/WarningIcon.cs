/*
 * WarningIcon is a templated control that shows a popup once the pointer has rested on its label
 * for a short delay, and hides it when the pointer leaves. The static constructor registers the
 * width and text properties and ties the control to its default style. OnApplyTemplate finds the
 * label and popup parts, hooks the label's mouse events and sets the placement callback. Mouse
 * enter starts a 175 ms timer whose tick opens the popup, and mouse leave stops the timer and
 * closes the popup, so a quick pass over the label does not open it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace WpfCustomControls
{
    [TemplatePart(Name = LabelPartName, Type = typeof(Label))]
    [TemplatePart(Name = PopupPartName, Type = typeof(Popup))]
    public class WarningIcon : Control
    {
        /// <summary>
        /// Name of the Label template part.
        /// </summary>
        private const string LabelPartName = "PART_Label";

        /// <summary>
        /// Name of the Popup template part.
        /// </summary>
        private const string PopupPartName = "PART_Popup";

        /// <summary>
        /// Identifies the DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty PopupWidthProperty;

        /// <summary>
        /// Identifies the DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ToolTipTextProperty;

        /// <summary>
        /// Handle for the Label template part.
        /// </summary>
        private Label _label = null;

        /// <summary>
        /// Handle for the Popup template part.
        /// </summary>
        private Popup _popup = null;

        /// <summary>
        /// Handle for timer.
        /// </summary>
        private readonly DispatcherTimer _popupDelayTimer;

        static WarningIcon()
        {
            // When no value is set, PopupWidth is 311.
            PopupWidthProperty = DependencyProperty.Register(
                nameof(PopupWidth),
                typeof(double),
                typeof(WarningIcon),
                new PropertyMetadata(311d));
            ToolTipTextProperty = DependencyProperty.Register(
                nameof(ToolTipText),
                typeof(string),
                typeof(WarningIcon),
                new PropertyMetadata());
            // Makes the control use the default style keyed by its own type, found in the
            // assembly's generic theme.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WarningIcon),
                new FrameworkPropertyMetadata(typeof(WarningIcon)));
        }

        public WarningIcon()
        {
            // Each instance has its own timer, made here so the mouse handlers can start and stop
            // it after the template is applied.
            _popupDelayTimer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 175) };
            _popupDelayTimer.Tick += PopupDelayTimer_Tick;
        }

        /// <summary>
        /// Gets or sets the PopupWidth.
        /// </summary>
        [TypeConverter(typeof(LengthConverter))]
        public double PopupWidth
        {
            get => (double)GetValue(PopupWidthProperty);
            set => SetValue(PopupWidthProperty, value);
        }

        /// <summary>
        /// Gets or sets the ToolTipText.
        /// </summary>
        public string ToolTipText
        {
            get => (string)GetValue(ToolTipTextProperty);
            set => SetValue(ToolTipTextProperty, value);
        }

        /// <summary>
        /// The popup tries these placements in order and uses the first that fits on screen. The
        /// first puts the popup 288 units left of and 19 below the target's origin. The second
        /// places it above the target: a popup height of 80.4 rounds to 80, which gives an offset
        /// of (-288, -86), so the popup's bottom sits 6 units above the target's top.
        /// </summary>
        public CustomPopupPlacement[] PlacePopup(Size popupSize, Size targetSize, Point offset)
        {
            var placement1 = new CustomPopupPlacement(
                new Point(-288, 19),
                PopupPrimaryAxis.Horizontal);

            var placement2 = new CustomPopupPlacement(
                new Point(-288, -1 * (Math.Round(popupSize.Height) + 6)),
                PopupPrimaryAxis.Horizontal);

            var ttplaces = new CustomPopupPlacement[] {placement1, placement2};
            return ttplaces;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Parts are fetched with as, so a template without a matching part leaves the field
            // null and skips the hookup.
            _label = GetTemplateChild(LabelPartName) as Label;
            if (_label != null)
            {
                _label.MouseEnter += Label_MouseEnter;
                _label.MouseLeave += Label_MouseLeave;
            }

            _popup = GetTemplateChild(PopupPartName) as Popup;
            if (_popup != null)
            {
                _popup.CustomPopupPlacementCallback = PlacePopup;
            }
        }

        private void Label_MouseEnter(object sender, MouseEventArgs e)
        {
            _popupDelayTimer.Start();
        }

        private void PopupDelayTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes the tick fire only once, so the popup opens once per
            // hover instead of every 175 ms.
            _popupDelayTimer.Stop();

            _popup.IsOpen = true;
        }

        private void Label_MouseLeave(object sender, MouseEventArgs e)
        {
            // Stopping the timer also cancels a pending open when the pointer leaves before the
            // delay ends.
            _popupDelayTimer.Stop();

            _popup.IsOpen = false;
        }
    }
}
