using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using ObvoNia_WPFControls;

namespace BelteTix
{
    using Win32;

    #pragma warning disable CL0007,CL0020
    #pragma warning disable SA1649 // File name must match first type name
    /// <summary>
    /// This is the concrete text box used in dialogs. It adds Enter and Escape handling, the report
    /// on focus loss and the notice of a finished edit to the DormerioEditBox base.
    /// </summary>
    public class DormerioTextBox : DormerioEditBox, INemMaskeWpfControl
    #pragma warning restore SA1649 // File name must match first type name
    {
        #region TextBoxProperties
        //========================================================================================================
        // TextBoxProperties
        //========================================================================================================
        public DormerioTextBox()
        {
            // Initialized becomes true only after both assignments succeed. If either setter
            // throws, the finally block disposes the half-built box and the exception still
            // propagates.
            bool Initialized        = false;

            try
            {
                    // Automatic unit conversion is off and automatic focus is on for every text
                    // box, whatever the base registration defaults are.
                    this.IsAutomaticUnitConversionRequired      = false;
                    this.IsAutomaticFocusOn                     = true;
                    Initialized                                 = true;
            }
            finally
            {
                if (!Initialized)
                {
                    this.Dispose(true);
                }
            }
        }

        public override void accept(INemMaskeWpfVisitor pVisitor)
        {
            pVisitor.visit(this);
        }
        #endregion  // TextBoxProperties [end]

        #region TextBoxOverridedFunctions
        //========================================================================================================
        // TextBoxOverridedFunctions
        //========================================================================================================
        public override string GetText()
        {
            return base.GetText();
        }

        public override AllWIN_TypeItem GetDormerioType()
        {
            return base.GetDormerioType();
        }
        #endregion  // TextBoxOverridedFunctions [end]

        #region ProtectedTextBoxFunctions
        //========================================================================================================
        // ProtectedTextBoxFunctions
        //========================================================================================================
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged( e);
        }

        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            return base.ShouldSerializeProperty(dp);
        }
        #endregion  // ProtectedTextBoxFunctions [end]

        #region TextBoxOverridedEventFunctions
        //========================================================================================================
        // TextBoxOverridedEventFunctions
        //========================================================================================================
        protected override void OnInitialized(EventArgs e)
        {
            // Settings exist only for boxes that the host window configures. Without them the
            // standard WPF initialization runs.
            ControlProperty ControlProperties = CNemMaskeWpfWindow.GetSettingsOfControl(this);

            if (null != ControlProperties)
            {
                // When settings exist but are not yet initialized, only base.OnInitialized runs.
                if (ControlProperties.IsInitialized)
                {
                    m_InitFromDormerio = true;

                    base.OnInitialized( e);

                    // Content checking stays off while the box takes its configuration from the
                    // settings, and turns back on afterwards.
                    m_bIsCheckOn = false;

                    // If the settings-based setup fails, the box is marked as not initialized from
                    // Dormerio and is configured from its own dependency properties instead.
                    if (!InitDormerioEditBoxByControlProperty(ControlProperties, Convert.ToBoolean(IsAutomaticUnitConversionRequired), true, Convert.ToBoolean( IsTooltipExtensionRequired)))
                    {
                        m_InitFromDormerio = false;

                        ConfigureEditBoxUpToProperties(false);
                    }
                    m_bIsCheckOn = true;
                }
                else
                {
                    base.OnInitialized( e);
                }
            }
            else
            {
                base.OnInitialized( e);
            }
        }

        public override void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            base.TextBox_TextChanged(sender, e);
        }

        public override void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // EventHandled is always true. It is used only as the value that the flags are
            // compared with.
            bool                    EventHandled            = true;
            DormerioTextBox          dormerioTextBox          = sender as DormerioTextBox;

            if (null != dormerioTextBox)
            {
                // m_bIsKeyProcessed stays true only while this handler works on the key. It is
                // cleared at the end of the handler.
                dormerioTextBox.m_bIsKeyProcessed            = true;

                if(Key.Return == e.Key)
                { 
                    // If the content fails the check, the text is selected and the key is marked
                    // handled, so focus stays in the box and the user can correct the entry.
                    if (!dormerioTextBox.TestOfControlsContent( true, true, false))
                    {
                        dormerioTextBox.SelectText( true, false);
                        e.Handled           = true;
                    }
                    else
                    {
                        bool    TextEdited  = false;
                        // A forced event marks the text as edited, so that FireEventToDormerio
                        // reports even when nothing changed. The earlier flag is saved so that it
                        // can be put back afterwards.
                        if (this.IsForcedEventByEnterOn)
                        {
                            TextEdited      = dormerioTextBox.GetTextEditationInfo();
                            dormerioTextBox.SetTextEditationInfo(true);
                        }


                        // The exit flag takes priority over automatic focus. It marks an
                        // exit-button action without an external response and reports it at once,
                        // but only when the control's additional info is initialized.
                        if (dormerioTextBox.IsExitFlagOnEnter == EventHandled)
                        {
                            ControlProperty controlProperty = CNemMaskeWpfWindow.GetSettingsOfControl(dormerioTextBox);

                            if (null != controlProperty)
                            { 
                                if(controlProperty.BP_AdditionalInfo.IsInitialized == EventHandled)
                                {
                                    controlProperty.BP_AdditionalInfo.Flag_ExitButton       = true;
                                    controlProperty.BP_AdditionalInfo.Flag_ExternalResponse = false;
                                    CNemMaskeWpfWindow.SetSettingsOfControl(dormerioTextBox, controlProperty);
                                
                                    dormerioTextBox.FireEventToDormerio();
                                    e.Handled                                               = true;
                                }
                            }
                        }
                        else
                             if (dormerioTextBox.IsAutomaticFocusOn == EventHandled)
                             { 
                                // The window first tries to move focus to the next control, and
                                // the dialog-wide focus handling runs only if that fails. If
                                // neither succeeds, the Enter key stays unhandled.
                                if (CNemMaskeWpfWindow.AnalyzeFocuseNextControl(this))
                                {
                                    e.Handled    = true;
                                }
                                else
                                     if (DormerioDialog.SetAutomaticFocusAfterTextBoxEditing())
                                     {
                                          e.Handled = true;
                                     }
                             }

                        // This puts back the edited flag saved before the forced event. If
                        // FireEventToDormerio already cleared the flag, it stays cleared.
                        if (dormerioTextBox.IsForcedEventByEnterOn && dormerioTextBox.GetTextEditationInfo())
                        {
                            dormerioTextBox.SetTextEditationInfo(TextEdited);
                        }
                    }
                }
                else
                {
                    // Escape does not check the content: it puts back the previous value and
                    // selects it. The key is marked handled only when automatic focus is on and
                    // the dialog moves focus.
                    if (Key.Escape == e.Key)
                    { 
                        //Get the former value and remove wrong typed content from the TextBox
                        dormerioTextBox.ReSetValue();

                        //Select all content inside the TexBox
                        dormerioTextBox.SelectText(true, false);

                        if (dormerioTextBox.IsAutomaticFocusOn == EventHandled)
                        {
                            if (DormerioDialog.SetAutomaticFocusAfterTextBoxEditing())
                            {
                                e.Handled    = true;
                            }
                        }
                    }
                }

                // If the sender is not a DormerioTextBox, none of the key handling runs, but the
                // background color status is still updated.
                dormerioTextBox.m_bIsKeyProcessed       = false;
            }

            SetControlBkColorStatus();
        }

        public override void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            base.TextBox_PreviewKeyDown(sender, e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            // Lost focus reports only content that is valid (Content_IsOk). Invalid content is
            // left in place and not reported.
            if (!IsDialogClosing())    //By closing the dialog you don't need to do any calculation any more
            {
                if (ControlContentStatusEnum.Content_IsOk == GetControlContentStatus())
                {
                    SetControlBkColorStatus();

                    FireEventToDormerio();

                    e.Handled = true;
                }
            }
            // This keeps the box from being collected until the end of the method.
            GC.KeepAlive(this);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            bool        EventHandled        = true;

            // Read-only boxes skip the base focus handling, so it never runs for them.
            if (this.IsReadOnly != EventHandled)
            {
               base.OnGotFocus( e);
            }
            else
            {
                //There is no action by disabled (read only or gray) editboxes
            }
        }
        #endregion  // TextBoxOverridedEventFunctions [end]

        #region PrivateTextBoxFunctions
        //========================================================================================================
        // PrivateTextBoxFunctions
        //========================================================================================================
        //########################################################
        protected virtual unsafe void FireEventToDormerio()
        {
            // This is the notice to the host window after an edit. It is sent only for valid
            // content, inside a Dormerio window, and only when the text was edited.
            bool EventHandled = true;

            if ((ControlContentStatus == ControlContentStatusEnum.Content_IsOk))
            {
                CNemMaskeWpfWindow Window = WpfGuiHelpers.DormerioLogicalTreeHelper.FindNemMaskeWindowAncestor(this);

                if (null != Window && m_bIsTextEdited == EventHandled)
                {
                    Window.FillLastActionData(this, AllWIN_ActionType.ActionType_TextChanged);

                    // The edited flag is cleared before the idle event is signalled, so a later
                    // focus loss without a new edit does not report the same change again.
                    this.SetTextEditationInfo(false);

                    Module1.SetEvent(Window.GetThreadGetsIdleEvent());
                }
            }
            GC.KeepAlive(this);
        }
        #endregion  // PrivateTextBoxFunctions [end]
    }
}
