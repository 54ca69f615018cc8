/*
 * Builds the WPF controls of a dialog from native item templates. Each visit overload takes the
 * control it is given and reads the template that m_pItemToProcess points at. It hands both to
 * CNemMaskeWpfWindow.AssignData, sets the control's text, value or range from the template, and
 * adds the control as a child of a canvas. _getCanvasToAddControlInto picks that canvas using the
 * tab control recorded by the tab-control visit, so a control lands on a tab page only if that tab
 * control was visited before it. Edit and text boxes share the typing step in
 * _initializeEditBoxType, and labels, buttons and check controls share the text step in
 * _initializeContentControlOnly.
 */
using System;
using System.Windows.Controls;
using WpfGuiHelpers;

/// <summary>
/// The visits of the init visitor: each places its control on the canvas the template names,
/// with the ids, texts and state the template carries.
/// </summary>
	internal sealed partial class CNemWpfInitControlVisitor
	{
        /// <summary>
        /// The canvas of the tab page the template names, else the dialog's main canvas.
        /// </summary>
        private unsafe Canvas _getCanvasToAddControlInto(ALLWIN_DlgItemTemplate* pDlgItem)
        {
            // Tab pages are counted from 1; 0 means the control is not on a tab page.
            if (m_pTheOnlyTabControl != null && pDlgItem->TabPage > 0 && pDlgItem->TabPage <= m_pTheOnlyTabControl.Items.Count)
            {
                // Worked example: with three pages, TabPage 2 takes Items[1], while TabPage 0 or 4
                // fails the test above and falls through to the main canvas. The cast holds
                // because the tab-control visit gives each page a Canvas as its content.
                TabItem pPage = (TabItem)m_pTheOnlyTabControl.Items[pDlgItem->TabPage - 1];
                // Keeps the visitor reachable until the last use of its fields in this call. Every
                // visit below ends the same way, for the same reason.
                GC.KeepAlive(this);
                return (Canvas)pPage.Content;
            }
            // This fallback serves controls that are not on a tab page, page numbers past the page
            // count, and every control visited before any tab control. It uses the main canvas of
            // the current top window, not a window held by this visitor.
            BelteTix.CNemMaskeWpfWindow pWindow = CWPFWindowHelper.instance().GetTopWindow();
            GC.KeepAlive(this);
            return (Canvas)pWindow.MainCanvasForDialogItems;
        }

        /// <summary>
        /// A real-value template makes a double box (its limits when the template gives a range, its value as default),
        /// any other a string box; the box's dimension factor stays off.
        /// </summary>
        private unsafe void _initializeEditBoxType(BelteTix.DormerioEditBox pEditBox, ALLWIN_DlgItemTemplate* pDlgItem)
        {
                // Only T_REAL makes a numeric box; any other item type takes the string branch.
                if (pDlgItem->TypeItem == AllWIN_TypeItem.T_REAL)
                {
                        // Limits are passed only when MaxValue is strictly above MinValue.
                        // MinValue 1 and MaxValue 10 set both limits, while equal values (for
                        // example both 0) or a reversed pair pass null for both.
                        bool hasRange = pDlgItem->MaxValue > pDlgItem->MinValue ;
                        // The template's Value is boxed as a double and given as the starting
                        // value. The visits then set the shown text afterwards through
                        // SetTextToEditBox.
                        pEditBox.InitDormerioEditBoxForDoubleValue(0, 2, hasRange ? (object)(double)pDlgItem->MinValue : null,
                                hasRange ? (object)(double)pDlgItem->MaxValue : null, (object)(double)pDlgItem->Value, BelteTix.DormerioEditBox.DisplayFormatTypeEnum.Undefined,
                                false, false, BelteTix.DormerioEditBox.DimensionFactorTypeEnum.DimensionFactorType_Undefined,
                                false, BelteTix.DormerioEditBox.DisplayedUnitTypeEnum.UnitType_Undefined, string.Empty, string.Empty, string.Empty, false) ;
                }
                else
                {
                        // A string box takes no limits or starting value, so MinValue, MaxValue
                        // and Value of the template go unused here.
                        pEditBox.InitDormerioEditBoxForString(0, string.Empty, string.Empty, string.Empty, false) ;
                }
        }

        /// <summary>
        /// Sets the template's text as the content, when it has one.
        /// </summary>
        private unsafe void _initializeContentControlOnly(ContentControl pControl, ALLWIN_DlgItemTemplate* pDlgItem)
        {
            // new string over the template's characters reads up to the first null character, so a
            // buffer that starts with one yields an empty string.
            string text = new string(pDlgItem->Text);
            // An empty text leaves the control's existing content as it was rather than clearing
            // it. The group-box visit, by contrast, always sets its header.
            if (text.Length > 0)
                pControl.Content = text;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Attribute and symbol combo boxes select the item whose id the template carries as value.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioFaceStyleTreeControl pFaceStyleTreeControl)
        {
                // As in every visit, the canvas is looked up first, and the control is added to it
                // only at the end, after all its properties are set.
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pFaceStyleTreeControl, m_pItemToProcess) ;

                // The template's Value is used as the id of the entry to select, as in the typed
                // combo-box visits further down.
                pFaceStyleTreeControl.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pFaceStyleTreeControl);
                GC.KeepAlive(this) ;
        }

        /// <summary>
        /// Lists and the grid take their place and ids from the template; their rows come later from the host.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioGridControl pGridControl)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pGridControl, m_pItemToProcess) ;

                // Nothing from the template besides what AssignData handles is applied here; the
                // grid is only placed.
                pOwningParent.Children.Add(pGridControl);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioAdaptiveListBox pAdaptiveListBox)
        {
                // Only AssignData, the list-box type and the placement are set; no value or text
                // from the template is used.
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pAdaptiveListBox, m_pItemToProcess) ;
                // Item templates make an adaptive list box only for the double list box.
                pAdaptiveListBox.ListBoxType = BelteTix.DormerioAdaptiveListBox.ListBoxTypeEnum.SingleDouble ;

                pOwningParent.Children.Add(pAdaptiveListBox);
                GC.KeepAlive(this) ;
        }

        /// <summary>
        /// Sliders and scroll bars take their range and position from the template.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioSlider pSlider)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pSlider, m_pItemToProcess) ;

                // WPF's range controls coerce Maximum up to Minimum and Value into the range. So
                // MinValue 5 with MaxValue 0 gives a range of 5 to 5, and Value 20 with a range of
                // 0 to 10 shows 10.
                pSlider.Minimum = m_pItemToProcess->MinValue ;
                pSlider.Maximum = m_pItemToProcess->MaxValue ;
                pSlider.Value = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pSlider);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioScrollBar pScrollBar)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pScrollBar, m_pItemToProcess) ;

                // Same range handling as the slider, with the same coercion when the template's
                // values are out of order.
                pScrollBar.Minimum = m_pItemToProcess->MinValue ;
                pScrollBar.Maximum = m_pItemToProcess->MaxValue ;
                pScrollBar.Value = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pScrollBar);
                GC.KeepAlive(this) ;
        }

        /// <summary>
        /// The tab control gets one page per line of the template's text; controls whose template names a page go onto that page's canvas.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioTabControl pTabControl)
        {
                // The tab control's own canvas is found before m_pTheOnlyTabControl is replaced.
                // It is therefore placed on the main canvas or on a page of an earlier tab
                // control, never on its own pages.
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pTabControl, m_pItemToProcess) ;

                // From here on, templates with TabPage 1 to n go onto this control's pages; a
                // later tab-control visit would replace it as the target.
                m_pTheOnlyTabControl = pTabControl ;
                // Empty lines make no page: the text "General\n\nExtras\n" gives two pages, so
                // TabPage 2 means "Extras". An empty text gives no pages, and every later control
                // then falls back to the main canvas.
                foreach (string header in new string(m_pItemToProcess->Text).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                        TabItem pPage = new TabItem() ;
                        pPage.Header = header ;
                        // Each page gets its own Canvas, which _getCanvasToAddControlInto relies
                        // on when it casts the page content.
                        pPage.Content = new Canvas() ;
                        pTabControl.Items.Add(pPage) ;
                }
                pOwningParent.Children.Add(pTabControl);
                GC.KeepAlive(this) ;
        }

        /// <summary>
        /// Radio buttons and check boxes are checked when the template's value is not 0.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioRadioButton pRadioButton)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pRadioButton, m_pItemToProcess) ;

                _initializeContentControlOnly( pRadioButton, m_pItemToProcess) ;
                // Any nonzero Value checks it: 1 and -1 both give IsChecked true, and 0 gives
                // false.
                pRadioButton.IsChecked = m_pItemToProcess->Value != 0 ;
                pOwningParent.Children.Add(pRadioButton);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioComboBox pComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pComboBox, m_pItemToProcess) ;

                // Plain combo and list boxes get nothing beyond AssignData and placement; no items
                // or selection are set here.
                pOwningParent.Children.Add(pComboBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioListBox pListBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pListBox, m_pItemToProcess) ;

                pOwningParent.Children.Add(pListBox);
                GC.KeepAlive(this) ;
        }

        /// <summary>
        /// The group box shows the template's text as its header.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioGroupBox pGroupBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pGroupBox, m_pItemToProcess) ;

                // Set even when the text is empty, so the header is then an empty string rather
                // than left unchanged.
                pGroupBox.Header = new string(m_pItemToProcess->Text) ;
                pOwningParent.Children.Add(pGroupBox);
                GC.KeepAlive(this) ;
        }

        /// <summary>
        /// The label shows the template's text.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioLabel pLabel)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pLabel, m_pItemToProcess) ;

                // Unlike the group box, an empty template text leaves the label's content
                // untouched.
                _initializeContentControlOnly( pLabel, m_pItemToProcess) ;
                pOwningParent.Children.Add(pLabel);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioCheckBox pCheckbox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pCheckbox, m_pItemToProcess) ;

                _initializeContentControlOnly( pCheckbox, m_pItemToProcess) ;
                // Same rule as the radio button: any nonzero Value checks the box.
                pCheckbox.IsChecked = m_pItemToProcess->Value != 0 ;
                pOwningParent.Children.Add(pCheckbox);
                GC.KeepAlive(this) ;
        }

        /// <summary>
        /// The image shows the bitmap whose id the template carries as value.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioImage pGdiImage)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pGdiImage, m_pItemToProcess) ;

                // The image is sized from the template's cx and cy through the window's helper
                // methods, not through the control's own size properties.
                BelteTix.CNemMaskeWpfWindow.SetImageWidth(pGdiImage, m_pItemToProcess->cx) ;
                BelteTix.CNemMaskeWpfWindow.SetImageHeight(pGdiImage, m_pItemToProcess->cy) ;
                // The bitmap is picked only by this id; no image source is set in this visit.
                pGdiImage.NemBitmapId = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pGdiImage);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioSymbolSizeComboBox pSymbolSizeComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pSymbolSizeComboBox, m_pItemToProcess) ;

                // This and every typed combo box below (symbol, scale, layer, filling, hatching,
                // line thickness, line type, pattern, color) take the template's Value as the id
                // of the entry to select.
                pSymbolSizeComboBox.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pSymbolSizeComboBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioSymbolComboBox pSymbolComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pSymbolComboBox, m_pItemToProcess) ;

                pSymbolComboBox.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pSymbolComboBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioScaleComboBox pScaleComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pScaleComboBox, m_pItemToProcess) ;

                pScaleComboBox.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pScaleComboBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioLayerComboBox pLayerComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pLayerComboBox, m_pItemToProcess) ;

                pLayerComboBox.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pLayerComboBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioFillingComboBox pFillingComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pFillingComboBox, m_pItemToProcess) ;

                pFillingComboBox.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pFillingComboBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioHatchingComboBox pHatchingComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pHatchingComboBox, m_pItemToProcess) ;

                pHatchingComboBox.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pHatchingComboBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioLineThicknessComboBox pLineThicknessComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pLineThicknessComboBox, m_pItemToProcess) ;

                pLineThicknessComboBox.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pLineThicknessComboBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioLineTypeComboBox pLineTypeComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pLineTypeComboBox, m_pItemToProcess) ;

                pLineTypeComboBox.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pLineTypeComboBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioPatternComboBox pPatternComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pPatternComboBox, m_pItemToProcess) ;

                pPatternComboBox.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pPatternComboBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioColorComboBox pColorComboBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pColorComboBox, m_pItemToProcess) ;

                // Color works like the other typed combo boxes: AssignData first, then the
                // selected id, then placement.
                pColorComboBox.SelectedValue = m_pItemToProcess->Value ;
                pOwningParent.Children.Add(pColorComboBox);
                GC.KeepAlive(this) ;
        }

        /// <summary>
        /// Edit boxes show the template's text without starting an edit.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioEditBox pEditBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pEditBox, m_pItemToProcess) ;
                // The box is typed before its text is put in, so the text goes into a box that
                // already has its value kind and, for a real value, its limits.
                _initializeEditBoxType(pEditBox, m_pItemToProcess) ;

                // The second argument false is the flag the summary above describes; the text is
                // the whole template text, read up to its first null character.
                pEditBox.SetTextToEditBox(new string(m_pItemToProcess->Text), false) ;
                pOwningParent.Children.Add(pEditBox);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioTextBox pTextBox)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pTextBox, m_pItemToProcess) ;
                // DormerioTextBox goes through the same edit-box typing, so a T_REAL template
                // makes it a double box as well.
                _initializeEditBoxType(pTextBox, m_pItemToProcess) ;

                pTextBox.SetTextToEditBox(new string(m_pItemToProcess->Text), false) ;
                pOwningParent.Children.Add(pTextBox);
                GC.KeepAlive(this) ;
        }

        /// <summary>
        /// Toggle buttons are pressed when the template's value is not 0.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioToggleButton pToggleButton)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pToggleButton, m_pItemToProcess) ;

                // With a dynamic parent window the tooltip is left as it is; otherwise the
                // placeholder goes in before the content, as for both button kinds below.
                if( !m_IsParentWindowDynamic )
                  pToggleButton.ToolTip = ProvideToolTipExtension.PlaceHolderString ;
                _initializeContentControlOnly( pToggleButton, m_pItemToProcess) ;
                // Pressed for any nonzero Value, the same rule as check boxes.
                pToggleButton.IsChecked = m_pItemToProcess->Value != 0 ;
                pOwningParent.Children.Add(pToggleButton);
                GC.KeepAlive(this) ;
        }

        /// <summary>
        /// Buttons of a dialog that is not dynamic get the placeholder tooltip, which is supplied later.
        /// </summary>
        public unsafe void visit(BelteTix.DormerioResourceButton pResourceButton)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pResourceButton, m_pItemToProcess) ;

                // Only the tooltip depends on whether the parent is dynamic; content and placement
                // are the same in both cases.
                if( !m_IsParentWindowDynamic )
                  pResourceButton.ToolTip = ProvideToolTipExtension.PlaceHolderString ;
                _initializeContentControlOnly( pResourceButton, m_pItemToProcess) ;
                pOwningParent.Children.Add(pResourceButton);
                GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.DormerioButton pButton)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;

                BelteTix.CNemMaskeWpfWindow.AssignData(pButton, m_pItemToProcess) ;

                // Same tooltip rule as the resource button; the plain button then takes the
                // template text as content when it has one.
                if( !m_IsParentWindowDynamic )
                  pButton.ToolTip = ProvideToolTipExtension.PlaceHolderString ;
                _initializeContentControlOnly( pButton, m_pItemToProcess) ;
                pOwningParent.Children.Add(pButton);
                GC.KeepAlive(this) ;
        }

    }
