using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BelteTix
{
  /// <summary>
  /// Combo box for dialog forms that forwards edits and selections to the older mask logic by
  /// filling the top window's last action data and signalling its idle event.
  /// </summary>
  public class DormerioComboBox : System.Windows.Controls.ComboBox,
                                 INemMaskeWpfControl,
                                 WpfControlsInterfaces.IWantsKeyDown,
                                 IComboBoxWithSpecialUpperTemplate
  {
    private bool m_WantsEnterKeyDown;
    private bool m_WantsEscapeKeyDown;

    [DllImport("kernel32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern unsafe bool SetEvent(void* hEvent);

    public DormerioComboBox()
    {
      VerticalContentAlignment = System.Windows.VerticalAlignment.Center;

      m_WantsEnterKeyDown = true;
      m_WantsEscapeKeyDown = true;
    }

    /// <summary>
    /// Returns -1 when the control has no settings; otherwise the stored displayed value converted
    /// to int, which throws if it is not convertible.
    /// </summary>
    public int FindSelectedValueForComboBox()
    {
      ControlProperty settingsOfCombo = CNemMaskeWpfWindow.GetSettingsOfControl(this);
      if(settingsOfCombo == null)
        return -1;

      int desiredRetVal = System.Convert.ToInt32(settingsOfCombo.DisplayedIVal);

      GC.KeepAlive(this);
      return desiredRetVal;
    }

    #region INemMaskeWpfControl implementation
    public virtual void accept(INemMaskeWpfVisitor pVisitor)
    {
      pVisitor.visit(this);
    }

    public virtual string GetText()
    {
      return Text;
    }

    public virtual AllWIN_TypeItem GetDormerioType()
    {
      return AllWIN_TypeItem.AllWIN_TYPE_MASK_LISTBOX_ITEM;
    }

    // handling of ItemHeight changes
    int m_ItemHeight;
    public int ItemHeight
    {
      get { return m_ItemHeight; }
      set { m_ItemHeight = value; }
    }
    #endregion // INemMaskeWpfControl implementation

    public static DependencyProperty IsPaletteKeyDownBehaviorProperty = DependencyProperty.Register
    (
      "IsPaletteKeyDownBehavior", typeof(bool), typeof(DormerioComboBox)
    );

    public static DependencyProperty SelectedItemTemplateNameProperty = DependencyProperty.Register
    (
      "SelectedItemTemplateName", typeof(String), typeof(DormerioComboBox),
      new FrameworkPropertyMetadata("")
    );

    public bool IsPaletteKeyDownBehavior
    {
      get { return (bool) GetValue(IsPaletteKeyDownBehaviorProperty); }
      set { SetValue(IsPaletteKeyDownBehaviorProperty, value); }
    }

    /// <summary>
    /// 115 is always wanted, as noted below. A non-editable combo wants no other keys; an editable
    /// one wants all keys, except Enter (13) and Escape (27) when the last key handling switched
    /// them off.
    /// </summary>
    public virtual bool WantsKeyDown(uint virtualKey)
    {
      if(virtualKey == 115)
        return true;  // this means IDialogBase::M_HELP_KEY

      if(!IsEditable)
        return false;

      switch(virtualKey)
      {
      case 13:
        {
          if(!m_WantsEnterKeyDown)
            return false;

          break;
        }
      case 27:
        {
          if(!m_WantsEscapeKeyDown)
            return false;

          break;
        }
      }
      return true;
    }


    public string SelectedItemTemplateName
    {
      get { return (string) GetValue(SelectedItemTemplateNameProperty); }
      set { SetValue(SelectedItemTemplateNameProperty, value); }
    }


    public virtual string GetSpecialUpperTemplateName()
    {
      return SelectedItemTemplateName;
    }


    /// <summary>
    /// IsEnabled is forced to true unless the mask marks the control disabled; this must run here
    /// because WPF reads the property right after initialization.
    /// </summary>
    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);
      ControlProperty settingsOfBaseControl = CNemMaskeWpfWindow.GetSettingsOfControl(this);
      if((settingsOfBaseControl != null) && !settingsOfBaseControl.IsDisabledOn())
      {
        // Refactoring that differs from original C++ design:
        //
        //  Unfortunately, the initial "IsEnabled" property value is not initialized in the mask xml-file.
        //  So we set this property here explicitly to TRUE, if we do not
        //  explicitly see the "Disabled" xmlattribute in the corresponding mask xml-node.
        //  This status is hold in the corresponding m_ControlPropSettingsMap member field.
        //  Note we can query this map, since the collection has been already initialized, when the "OnInitialized"
        //  handler is reached. (Note that a kind of lazy initialization approach is doomed to fail,
        //  since the WPF-internals request this property immediately after this "Initialized" handler is reached.)
        //
        IsEnabled = true;
      }
    }

    /// <summary>
    /// Notifies only when no update visit is running and the mask settings enable external
    /// response; no settings means no notification.
    /// </summary>
    protected virtual bool shouldNotifyOldMasksLogicOnSelectionChanged()
    {
      const bool boolVal_true = true;
      bool retVal = false;

      // Refactoring that differs from original C++ design:
      //
      //  origin of our standard combo's selction changed situation:
      //  
      //  If "CTY_SetComboValue" is called and the C++ code has prepared data
      //  to update the associated selection view of the combo-box, then WPF visiting mechnism might interpret
      //  an OnSelectionChanged event.
      //  In this case, we do not want to notify the old mask logic , since it also has prepared resulting combobox
      //  data with "CTY_SetComboValue".
      //
      if(CElsatraWpfUpdateControlVisitor.instance().IsVisitInProgressCurrently())
        return false;

      // Other belongings:
      //
      //  (i) Automatic notification to old mask logic is form/page-specific only for now ("IsExternalResponseOn" property)
      //  (ii) Notifications are not 1:1: different listboxes have different reactions on accessing their lastAction data fields,
      //      thus they must be handled in explicit listbox logic (external listbox classes).
      ControlProperty settingsOfThis = CNemMaskeWpfWindow.GetSettingsOfControl(this);
      if(settingsOfThis != null)
      {
        retVal = (settingsOfThis.IsExternalResponseOn() == boolVal_true);
      }

      return retVal;
    }

    protected override unsafe void OnSelectionChanged(SelectionChangedEventArgs e)
    {
      base.OnSelectionChanged(e);
      // Clearing the selection while editing removes one item and adds none; this must not reach
      // the old mask logic as a change.
      if(!IsReadOnly && (SelectedIndex == -1) && (e.RemovedItems.Count == 1) && (e.AddedItems.Count == 0))
      {
        // Occured when we edit combo and also want to send data to the old mask logic
        GC.KeepAlive(this);
        return;
      }

      // old mask logic allows external logic ("IsExternalResponseOn") that shall receive a requestType CTlIO_SET
      // from a combo (otherwise it returns silently in "communicateWithVB"). This state is held in the
      // ControlProperty object of the xml-mask, that is accessible at runtime (+runtime modifcation enabled).
      // This is checked in the shouldNotifyOldMasksLogicOnSelectionChanged
      if(shouldNotifyOldMasksLogicOnSelectionChanged())
      {
        // How we have to get the last action data as early as possible (introducing
        // "strong order" of actions from within the WPF libraries)
        // So we get CNemMaskeWpfWindow.LastActionData with actual data of selection
        // which we cannot get later by SelectedIndex or SelectedItem because of potentially
        // state transitions beyond our control.
        CNemMaskeWpfWindow pMaskWindow = CWPFWindowHelper.instance().GetTopWindow();
        if(pMaskWindow != null)
        {
          pMaskWindow.FillLastActionData(this, AllWIN_ActionType.AllWIN_ACTION_CHANGED);
          // Wakes the thread waiting on the mask window; the last action data is filled first so
          // the woken side sees the current selection.
          SetEvent(pMaskWindow.GetThreadGetsIdleEvent());
        }
      }
    }

    protected override unsafe void OnKeyDown(System.Windows.Input.KeyEventArgs e)
    {
      const bool boolVal_True = true;

      // Both flags are reset on every key, so palette behaviour only suppresses the key handled in
      // this call.
      m_WantsEnterKeyDown = true;
      m_WantsEscapeKeyDown = true;

      // Read before the base handler, which may close the drop-down; Escape on an open drop-down
      // must not clear focus.
      bool wasDropDownOpen = IsDropDownOpen;
      base.OnKeyDown(e);

      if((e.Key == Key.Return) || (e.Key == Key.Return))
      {
        // This approach (via OnLostKeyboardFocus) is incompatible with the design we need (incl. to the WpfGUI framework, see below in the mask controller class),
        // as it does not consider changes made during user dialog sessions as a changed mask control state, as our semantics says.
        //
        // goal:
        // OnSelectionChanged only gets fired when combo has new text to be selected (distinct from current one),
        // in this case message CTlIO_InputOk gets sent
        // if combo is editable but has no new value to be selected(and hence not selection changed not fired),
        // message CTlIO_INPUTCANCEL gets sent
        //
        if(IsEditable && !IsReadOnly)
        {
          // Text typed into an editable combo that matches no item is reported as a change on
          // Enter, and the key is marked handled.
          if(SelectedIndex == -1) // Notification of external mask logic only is active for VB forms only
          {
            string emptyText = String.Empty;
            if((Text != emptyText) && shouldNotifyOldMasksLogicOnSelectionChanged())
            {
              CNemMaskeWpfWindow pMaskWindow = CWPFWindowHelper.instance().GetTopWindow();
              if(pMaskWindow != null)
              {
                pMaskWindow.FillLastActionData(this, AllWIN_ActionType.AllWIN_ACTION_CHANGED);
                SetEvent(pMaskWindow.GetThreadGetsIdleEvent());
              }
              e.Handled = true;
            }
          }
        }
      }

      if((e.Key == Key.Return) || (e.Key == Key.Return))
      {
        if(IsPaletteKeyDownBehavior == boolVal_True)
        {
          m_WantsEnterKeyDown = false;
        }
      }
      else if(e.Key == Key.Escape)
      {
        // In palette mode Escape on a closed drop-down leaves the control and stops the dialog
        // from taking Escape as well.
        if((IsPaletteKeyDownBehavior == boolVal_True) && !wasDropDownOpen)
        {
          System.Windows.Input.Keyboard.ClearFocus();
          m_WantsEscapeKeyDown = false;
        }
      }
      else if((e.Key == Key.Subtract) && !IsEditable) // Don't use "Subtract", when editing is allowed
      {
        e.Handled = true; // See comments in the XAML.CS WPF-Form at combo's Key handling
      }
    }

    /// <summary>
    /// Reports unmatched typed text the same way as Enter does, before the base class moves focus
    /// away.
    /// </summary>
    protected override unsafe void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
    {
      m_WantsEnterKeyDown = true;
      m_WantsEscapeKeyDown = true;

      // see comments in OnKeyDown
      if(shouldNotifyOldMasksLogicOnSelectionChanged())
      {
        if(IsEditable && !IsReadOnly)
        {
          if(SelectedIndex == -1) // Notification of external mask logic only is active for VB forms only
          {
            if(Text != String.Empty)
            {
              CNemMaskeWpfWindow pMaskWindow = CWPFWindowHelper.instance().GetTopWindow();
              if(pMaskWindow != null)
              {
                pMaskWindow.FillLastActionData(this, AllWIN_ActionType.AllWIN_ACTION_CHANGED);
                SetEvent(pMaskWindow.GetThreadGetsIdleEvent());
              }
            }
          }
        }
      }

      base.OnLostKeyboardFocus(e);
    }
  }
}
