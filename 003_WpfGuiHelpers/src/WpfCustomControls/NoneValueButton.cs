namespace WpfCustomControls
{
    /// <summary>
    /// Button showing adorners for None values
    /// Adorners are shown when None button is visible
    /// </summary>
    public class NoneValueButton : System.Windows.Controls.Button
    {
        private ResetAdorner m_ResetAdorner;
        private SetAdorner m_SetAdorner;

        #region customproperties

        /// <summary>Normal values of the button or empty values ?
        /// </summary>
        public bool IsNoneValue
        {
            get { return (bool)GetValue(IsNoneValueProperty); }
            set { SetValue(IsNoneValueProperty, value); }
        }
        /// <summary>Change visibility of adorners
        /// <param name="d">The dependency object which property was changed</param>
        /// <param name="e">Event arguments</param>
        private static void OnIsNoneValueChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Property callbacks can run before On_Loaded has created the adorners, and the
            // constructor's own assignments always do, so each adorner is checked for null.
            var button = d as NoneValueButton;

            if (button != null && button.m_ResetAdorner != null)
            {
                // Visibility is updated first because updateAccessability only acts on an adorner
                // that is already Visible.
                button.m_ResetAdorner.updateVisibility();
                button.m_ResetAdorner.updateAccessability();
            }

            if (button != null && button.m_SetAdorner != null)
            {
                button.m_SetAdorner.updateVisibility();
                button.m_SetAdorner.updateAccessability();
            }
        }

        /// <summary>Command to be executed when reset button is pressed
        /// </summary>
        public System.Windows.Input.ICommand ResetCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(ResetCommandProperty); }
            set { SetValue(ResetCommandProperty, value); }
        }

        /// <summary>Command to be executed when set button is pressed
        /// </summary>
        public System.Windows.Input.ICommand SetCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(SetCommandProperty); }
            set { SetValue(SetCommandProperty, value); }
        }

        /// <summary>Command to be executed when drop on button is executed
        /// </summary>
        public System.Windows.Input.ICommand DropCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(DropCommandProperty); }
            set { SetValue(DropCommandProperty, value); }
        }

        /// <summary>Visibility of set command button
        /// </summary>
        public bool IsSetCommandButtonVisible
        {
            get { return (bool)GetValue(IsSetCommandButtonVisibleProperty); }
            set { SetValue(IsSetCommandButtonVisibleProperty, value); }
        }
        /// <summary>Change visibility of adorners
        /// <param name="d">The dependency object which property was changed</param>
        /// <param name="e">Event arguments</param>
        private static void OnIsSetCommandButtonVisibleChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var button = d as NoneValueButton;

            if (button != null && button.m_SetAdorner != null)
            {
                button.m_SetAdorner.updateVisibility();
                button.m_SetAdorner.updateAccessability();
            }

            if (button != null && button.m_ResetAdorner != null)
            {
                button.m_ResetAdorner.updateVisibility();
                button.m_ResetAdorner.updateAccessability();
            }
        }

        /// <summary>Enabled/Disabeld state of set command button
        /// </summary>
        public bool IsSetCommandButtonEnabled
        {
            // This flag gates both the set and the reset icon, and while an icon is visible it is
            // copied onto the button's own IsEnabled.
            get { return (bool)GetValue(IsSetCommandButtonEnabledProperty); }
            set { SetValue(IsSetCommandButtonEnabledProperty, value); }
        }
        /// <summary>Change accessability of adorners
        /// <param name="d">The dependency object which property was changed</param>
        /// <param name="e">Event arguments</param>
        private static void OnIsSetCommandButtonEnabledChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var button = d as NoneValueButton;

            // Only accessibility is refreshed; neither adorner's visibility depends on this flag.
            if (button != null && button.m_SetAdorner != null)
                button.m_SetAdorner.updateAccessability();
            if (button != null && button.m_ResetAdorner != null)
                button.m_ResetAdorner.updateAccessability();
        }

        /// <summary>None value state property
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsNoneValueProperty =
            System.Windows.DependencyProperty.Register("IsNoneValue", typeof(bool), typeof(NoneValueButton),
            new System.Windows.PropertyMetadata(OnIsNoneValueChanged));

        /// <summary>ICommand which can be bound as Command
        /// </summary>
        public static readonly System.Windows.DependencyProperty ResetCommandProperty =
            System.Windows.DependencyProperty.Register("ResetCommand", typeof(System.Windows.Input.ICommand), typeof(NoneValueButton));

        /// <summary>ICommand which can be bound as Command
        /// </summary>
        public static readonly System.Windows.DependencyProperty SetCommandProperty =
            System.Windows.DependencyProperty.Register("SetCommand", typeof(System.Windows.Input.ICommand), typeof(NoneValueButton));

        /// <summary>ICommand which can be bound as Command
        /// </summary>
        public static readonly System.Windows.DependencyProperty DropCommandProperty =
            System.Windows.DependencyProperty.Register("DropCommand", typeof(System.Windows.Input.ICommand), typeof(NoneValueButton));

        /// <summary>Visibility property of set button
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsSetCommandButtonVisibleProperty =
            System.Windows.DependencyProperty.Register("IsSetCommandButtonVisible", typeof(bool), typeof(NoneValueButton),
            new System.Windows.PropertyMetadata(OnIsSetCommandButtonVisibleChanged));


        /// <summary>Enabled property of set button
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsSetCommandButtonEnabledProperty =
            System.Windows.DependencyProperty.Register("IsSetCommandButtonEnabled", typeof(bool), typeof(NoneValueButton),
            new System.Windows.PropertyMetadata(true, OnIsSetCommandButtonEnabledChanged));
        #endregion

        #region customfunctions.
        /// <summary>Constructor
        /// </summary>
        /// 
        public NoneValueButton()
        {
            // These run before Loaded, so the change callbacks find no adorners and return; the
            // adorners read these values when they are created. IsNoneValue and
            // IsSetCommandButtonVisible have a registered default of false, so these lines are
            // what make them start as true.
            IsNoneValue = true;
            IsSetCommandButtonVisible = true;
            IsSetCommandButtonEnabled = true;
            // An adorner layer is only found once the button is in a visual tree, so the adorners
            // are created on Loaded rather than here.
            Loaded += new System.Windows.RoutedEventHandler(On_Loaded);
            IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(On_VisibilityChanged);
            IsEnabledChanged += new System.Windows.DependencyPropertyChangedEventHandler(On_EnabledChanged);
            Drop += new System.Windows.DragEventHandler(On_Drop);
            DragOver += new System.Windows.DragEventHandler(On_DragOver);
            DragEnter += new System.Windows.DragEventHandler(NoneValueButton_DragEnter);
            DragLeave += new System.Windows.DragEventHandler(NoneValueButton_DragLeave);
        }

        /// <summary>
        /// Create the adorners when the button is loaded
        /// </summary>
        private void On_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Documents.AdornerLayer adornerLayer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(this);
            // Without an adorner layer above the button no icons are shown, and the adorner fields
            // stay null.
            if (adornerLayer == null)
                return;

            // Loaded can be raised more than once. Clearing first avoids stacking duplicate icons,
            // but it removes every adorner on this button, not only the two created here.
            System.Windows.Documents.Adorner[] adorners = adornerLayer.GetAdorners(this);
            if (adorners != null)
            {
                foreach (System.Windows.Documents.Adorner adorner in adorners)
                {
                    adornerLayer.Remove(adorner);
                }
            }
            m_ResetAdorner = new ResetAdorner(this);
            // This copies the current value; later changes reach the adorner through
            // OnResetTooltipChanged.
            m_ResetAdorner.ToolTip = ResetTooltip;
            m_SetAdorner = new SetAdorner(this);
            adornerLayer.Add(m_ResetAdorner);
            adornerLayer.Add(m_SetAdorner);
        }

        /// <summary>
        /// Update Visibility when Visibility-property has changed
        /// </summary>
        private void On_VisibilityChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The event can fire before Loaded has created the adorners.
            if (m_ResetAdorner == null || m_SetAdorner == null)
                return;
            m_SetAdorner.updateVisibility();
            m_ResetAdorner.updateVisibility();
        }

        /// <summary>
        /// Update Accessability when IsEnabled-property has changed
        /// </summary>
        private void On_EnabledChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (m_ResetAdorner == null || m_SetAdorner == null)
                return;
            // These calls write the button's IsEnabled, which can raise this event again. The
            // second pass finds the value unchanged, so it stops there.
            m_SetAdorner.updateAccessability();
            m_ResetAdorner.updateAccessability();

            // take adorners to foreground
            System.Windows.Documents.AdornerLayer adornerLayer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(this);
            if (adornerLayer == null)
                return;

            // Removing and re-adding puts the two adorners last in the layer, which draws them
            // above other adorners on this button. Any other adorner on the button is dropped.
            System.Windows.Documents.Adorner[] adorners = adornerLayer.GetAdorners(this);
            if (adorners != null)
            {
                foreach (System.Windows.Documents.Adorner adorner in adorners)
                {
                    adornerLayer.Remove(adorner);
                }
            }
            adornerLayer.Add(m_ResetAdorner);
            adornerLayer.Add(m_SetAdorner);
        }

        /// <summary>
        /// Make the adorner buttons HitTestVisible or not
        /// This is used for correct drag and drop behavior
        /// </summary>
        /// <param name="makeVisibleToHitTesting"></param>
        private void makeAdornerButtonsHitTestVisibile(bool makeVisibleToHitTesting)
        {
            if (m_ResetAdorner == null || m_SetAdorner == null)
                return;
            // to communicate Drag/Drop-window to None-Value button provide update button, because Slider or UpDown-Numeric takes the mouse events away
            if (!makeVisibleToHitTesting)
            {
                // SetCurrentValue leaves a style or binding on the property in place, so the else
                // branch can fall back to it through InvalidateProperty.
                m_SetAdorner.SetCurrentValue(System.Windows.UIElement.IsHitTestVisibleProperty, false);
                m_ResetAdorner.SetCurrentValue(System.Windows.UIElement.IsHitTestVisibleProperty, false);
            }
            else
            {
                // restore property from style
                m_SetAdorner.InvalidateProperty(System.Windows.UIElement.IsHitTestVisibleProperty);
                m_ResetAdorner.InvalidateProperty(System.Windows.UIElement.IsHitTestVisibleProperty);
            }
        }

        /// <summary>
        /// Forward mouse events to do not disturb drag drop with adorners
        /// </summary>
        void NoneValueButton_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            // Hit-testable icons would take the drag events over their area, and a drop there
            // would not reach the button.
            makeAdornerButtonsHitTestVisibile(false);
        }

        /// <summary>
        /// Restore default mouse events after drag drop operation
        /// </summary>
        void NoneValueButton_DragLeave(object sender, System.Windows.DragEventArgs e)
        {
            makeAdornerButtonsHitTestVisibile(true);
        }

        /// <summary>Called when a file is dropped onto the control
        /// </summary>
        /// <param name="sender">Owner</param>
        /// <param name="e">Event arguments</param>
        private void On_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // DragLeave is not raised on the element that receives the drop, so hit testing is
            // restored here as well.
            makeAdornerButtonsHitTestVisibile(true);

            // evaluate the file name list
            System.Collections.Specialized.StringCollection FileNameList = (e.Data as System.Windows.DataObject).GetFileDropList();
            // An empty list means no files were dropped; nothing is executed.
            if (FileNameList == null || FileNameList.Count == 0)
                return;

            // get the first file name
            if (DropCommand != null)
                DropCommand.Execute(FileNameList[0]);
        }

        /// <summary>Called when a file is dragged over the control
        /// </summary>
        /// <param name="sender">Owner</param>
        /// <param name="e">Event arguments</param>
        private void On_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            // When the source does not allow Copy, the event is left unhandled and the default
            // drag handling applies.
            if ((e.AllowedEffects & System.Windows.DragDropEffects.Copy) == System.Windows.DragDropEffects.Copy)
            {
                // Is there any data with FileDrop format in DataObject ?
                if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
                    e.Effects = System.Windows.DragDropEffects.Copy;
                else
                    e.Effects = System.Windows.DragDropEffects.None;

                // Marking the event handled keeps the Effects value chosen above.
                e.Handled = true;
            }
        }

        #endregion

        #region ResetTooltip

        /// <summary>
        /// tooltip used in reset adorner
        /// </summary>
        public string ResetTooltip
        {
            get { return (string)GetValue(ResetTooltipProperty); }
            set { SetValue(ResetTooltipProperty, value); }
        }

        // DependencyProperty for ResetTooltip
        public static readonly System.Windows.DependencyProperty ResetTooltipProperty =
            System.Windows.DependencyProperty.Register("ResetTooltip",
            typeof(string), typeof(NoneValueButton),
                new System.Windows.PropertyMetadata(OnResetTooltipChanged));

        /// <summary>
        /// Update tooltip in adorner when control tooltip is changed
        /// </summary>
        /// <param name="d">The dependency object which property was changed</param>
        /// <param name="e">Event arguments</param>
        private static void OnResetTooltipChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var button = d as NoneValueButton;
            // The adorner exists only after Loaded; before that the tooltip is picked up in
            // On_Loaded.
            if (button != null && button.m_ResetAdorner != null)
                button.m_ResetAdorner.ToolTip = button.ResetTooltip;
        }

        #endregion
    }
}
