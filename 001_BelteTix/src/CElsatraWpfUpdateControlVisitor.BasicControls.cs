using System;
using System.Windows;
using System.Windows.Controls;
using BelteTix;
using LanveNix;

/// <summary>
/// The update visits: a control already shown takes over the state the host passes in a template.
/// </summary>
internal sealed unsafe partial class CElsatraWpfUpdateControlVisitor
{
    /// <summary>
    /// Updates the control of the top window that has the template's ids; a template without such
    /// a control changes nothing.
    /// </summary>
    public void UpdateControl(ALLWIN_DlgItemTemplate* pDlgItem)
    {
        using (new VisitInProgressGuard())
        {
            Module1.AssignDlgItemTemplate(m_pItemToProcess, pDlgItem);
            INemMaskeWpfControl pControl = CNemMaskeWpfWindow.GetLogicalTreeNode(pDlgItem->AblaufNr, pDlgItem->BereichNr) as INemMaskeWpfControl;
            if (pControl != null)
                pControl.accept(this);
        }
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Selects the item whose id the template carries as value.
    /// </summary>
    private void UpdateWPFComboBox(WPFInPlaceList pComboBox)
    {
        pComboBox.SelectedValue = m_pItemToProcess->Value;
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Takes over the enabled and visible state and the button property of the template.
    /// </summary>
    private void UpdateControlProperty(FrameworkElement pControl)
    {
        pControl.IsEnabled = m_pItemToProcess->Disabled == 0;
        pControl.Visibility = m_pItemToProcess->Hidden == 0 ? Visibility.Visible : Visibility.Hidden;
        CNemMaskeWpfWindow.ActualiseInternal(pControl, m_pItemToProcess->Internal);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Shows the template's text as the content, when it has one.
    /// </summary>
    private void updateContentControl(ContentControl pControl)
    {
        string text = new string(m_pItemToProcess->Text);
        if (text.Length > 0)
            pControl.Content = text;
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Buttons and labels take over the template's text.
    /// </summary>
    public void visit(PositionNumberRefPointButton pPositionNumberRefPointButton)
    {
        UpdateControlProperty(pPositionNumberRefPointButton);
        updateContentControl(pPositionNumberRefPointButton);
        GC.KeepAlive(this);
    }

    public void visit(PrecastRefPointButton pPrecastRefPointButton)
    {
        UpdateControlProperty(pPrecastRefPointButton);
        updateContentControl(pPrecastRefPointButton);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// These controls take over only the common state; their items and views come from the host by other calls.
    /// </summary>
    public void visit(UniDataViewControl pUniDataViewControl)
    {
        UpdateControlProperty(pUniDataViewControl);
        GC.KeepAlive(this);
    }

    public void visit(DormerioAdaptiveListBox pAdaptiveListBox)
    {
        UpdateControlProperty(pAdaptiveListBox);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Sliders and scroll bars take over their range and position.
    /// </summary>
    public void visit(DormerioSlider pSlider)
    {
        UpdateControlProperty(pSlider);
        pSlider.Minimum = m_pItemToProcess->MinValue;
        pSlider.Maximum = m_pItemToProcess->MaxValue;
        pSlider.Value = m_pItemToProcess->Value;
        GC.KeepAlive(this);
    }

    public void visit(DormerioScrollBar pScrollBar)
    {
        UpdateControlProperty(pScrollBar);
        pScrollBar.Minimum = m_pItemToProcess->MinValue;
        pScrollBar.Maximum = m_pItemToProcess->MaxValue;
        pScrollBar.Value = m_pItemToProcess->Value;
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The tab control shows the page the template's value names (counted from 1).
    /// </summary>
    public void visit(DormerioTabControl pTabControl)
    {
        UpdateControlProperty(pTabControl);
        if (m_pItemToProcess->Value > 0 && m_pItemToProcess->Value <= pTabControl.Items.Count)
            pTabControl.SelectedIndex = m_pItemToProcess->Value - 1;
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Check boxes, radio and toggle buttons are checked when the template's value is not 0.
    /// </summary>
    public void visit(DormerioRadioButton pRadioButton)
    {
        UpdateControlProperty(pRadioButton);
        updateContentControl(pRadioButton);
        pRadioButton.IsChecked = m_pItemToProcess->Value != 0;
        GC.KeepAlive(this);
    }

    public void visit(DormerioComboBox pComboBox)
    {
        UpdateControlProperty(pComboBox);
        GC.KeepAlive(this);
    }

    public void visit(DormerioListBox pListBox)
    {
        UpdateControlProperty(pListBox);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The group box takes over the template's text as its header.
    /// </summary>
    public void visit(DormerioGroupBox pGroupBox)
    {
        UpdateControlProperty(pGroupBox);
        string header = new string(m_pItemToProcess->Text);
        if (header.Length > 0)
            pGroupBox.Header = header;
        GC.KeepAlive(this);
    }

    public void visit(DormerioLabel pLabel)
    {
        UpdateControlProperty(pLabel);
        updateContentControl(pLabel);
        GC.KeepAlive(this);
    }

    public void visit(DormerioCheckBox pCheckbox)
    {
        UpdateControlProperty(pCheckbox);
        updateContentControl(pCheckbox);
        pCheckbox.IsChecked = m_pItemToProcess->Value != 0;
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The image shows the bitmap whose id the template carries as value.
    /// </summary>
    public void visit(DormerioImage pGdiImage)
    {
        UpdateControlProperty(pGdiImage);
        pGdiImage.NemBitmapId = m_pItemToProcess->Value;
        GC.KeepAlive(this);
    }

    public void visit(WpfUniDataViewControl pHostedWpfUniDataViewControl)
    {
        UpdateControlProperty(pHostedWpfUniDataViewControl);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The symbol combo box selects the item whose id the template carries as value.
    /// </summary>
    public void visit(DormerioSymbolComboBox pSymbolComboBox)
    {
        UpdateControlProperty(pSymbolComboBox);
        UpdateWPFComboBox(pSymbolComboBox);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The text box shows the template's text without starting an edit.
    /// </summary>
    public void visit(DormerioTextBox pTextBox)
    {
        UpdateControlProperty(pTextBox);
        pTextBox.SetTextToEditBox(new string(m_pItemToProcess->Text), false);
        GC.KeepAlive(this);
    }

    public void visit(DormerioToggleButton pToggleButton)
    {
        UpdateControlProperty(pToggleButton);
        updateContentControl(pToggleButton);
        pToggleButton.IsChecked = m_pItemToProcess->Value != 0;
        GC.KeepAlive(this);
    }

    public void visit(DormerioRefPointButton pRefPointButton)
    {
        UpdateControlProperty(pRefPointButton);
        updateContentControl(pRefPointButton);
        GC.KeepAlive(this);
    }

    public void visit(DormerioResourceButton pResourceButton)
    {
        UpdateControlProperty(pResourceButton);
        updateContentControl(pResourceButton);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// A dialog bar button (area 65535) is switched on or off in its bar with the visible state.
    /// </summary>
    public void visit(DormerioButton pButton)
    {
        UpdateControlProperty(pButton);
        updateContentControl(pButton);
        if (CNemMaskeWpfWindow.GetBereichNum(pButton) == DormerioStandardDialogBar.DialogBarBereichNum)
            updateStandardDialogBarButton(pButton, m_pItemToProcess->Hidden == 0);
        GC.KeepAlive(this);
    }

}
