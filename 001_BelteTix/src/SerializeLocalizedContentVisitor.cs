/*
 * Rewrites the visible texts of a control tree in one of two modes: into text markers that carry a
 * localization id and a hint, or into the localized string for that id. Each public Generate
 * method sets the shared mode and the caller's dictionary of original texts, then hands this
 * visitor to the control's accept method; the visit overloads handle the individual control types.
 * Text-bearing visits record the original text in markup mode, ask getTargetString for the
 * replacement and write it back. ResolveLocalizationMarkers turns marker text found in a
 * serialized XAML line into Localize elements or markup extensions.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Text.RegularExpressions;
using WpfGuiHelpers;
using BelteTix;
using LanveNix;

#pragma warning disable 1591

/// <summary>
/// One shared instance holds the mode and dictionary of the current pass as fields, so two passes
/// on it must not overlap or they would overwrite each other's state.
/// </summary>
internal sealed class SerializeLocalizedContentVisitor : INemMaskeWpfVisitor, IDisposable
{
    //---------------------------------------------------
    // Members
    //---------------------------------------------------
    private enum TargetToGenerate_t
    {
        /// <summary>
        /// In this mode visits record each control's original text before replacing it; the other
        /// mode only reads what was recorded.
        /// </summary>
        EmulatedMarkupString = 0,
        RealLocalizedString
    };

    /// <summary>
    /// Set by each Generate call and read by every visit and by getTargetString to choose between
    /// marker text and localized text.
    /// </summary>
    private TargetToGenerate_t m_TargetStringToGenerate = TargetToGenerate_t.EmulatedMarkupString;
    /// <summary>
    /// Supplied by the caller and keyed by control; the visitor writes into it in markup mode and
    /// reads from it in both modes.
    /// </summary>
    private Dictionary<DependencyObject, string> m_OriginalControlStrings = null;


    /// <summary>
    /// The flag is marshalled as a one-byte value.
    /// </summary>
    [MarshalAs(UnmanagedType.U1)]
    private static bool m_IsLocErrorDetectionEnabled = false;

    private static SerializeLocalizedContentVisitor m_pTheInstance;



    //---------------------------------------------------
    // Methods
    //---------------------------------------------------
    private SerializeLocalizedContentVisitor()
    {
    }


    /// <summary>
    /// Picks the marker format: element syntax quotes each value and separates with spaces,
    /// property syntax leaves values unquoted and separates with commas; ResolveLocalizationMarkers
    /// maps each back to a different form.
    /// </summary>
    public enum XamlSyntaxToUse_t
    {
        UseXamlPropertySyntax, UseXamlElementSyntax   
    };


    /// <summary>
    /// Created on the first call and returned unchanged afterwards; there is no lock around the
    /// check.
    /// </summary>
    public static SerializeLocalizedContentVisitor instance()
    {
        if (m_pTheInstance == null)
            m_pTheInstance = new SerializeLocalizedContentVisitor();
        return m_pTheInstance;
    }

    /// <summary>
    /// When true, GetLocalizedStringFromTextID wraps texts whose localized value differs from the
    /// original in braces, so mismatches stand out on screen.
    /// </summary>
    public static bool IsLocErrorDetectionEnabled
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get { return m_IsLocErrorDetectionEnabled; }
        [param: MarshalAs(UnmanagedType.U1)]
        set { m_IsLocErrorDetectionEnabled = value; }
    }


    /// <summary>
    /// A null control leaves the mode and dictionary set but visits nothing.
    /// </summary>
    public void GenerateMarkupStringFromTextID(INemMaskeWpfControl pControl, Dictionary<DependencyObject, string> originalControlStrings)
    {
        m_TargetStringToGenerate = TargetToGenerate_t.EmulatedMarkupString;
        m_OriginalControlStrings = originalControlStrings;

        if (pControl != null)
            pControl.accept(this);
    }

    /// <summary>
    /// Every control with string content that reaches getTargetString must already have an entry in
    /// the dictionary, normally from an earlier markup pass with the same dictionary, or the
    /// dictionary indexer throws KeyNotFoundException.
    /// </summary>
    public void GenerateLocalizedStringFromTextID(INemMaskeWpfControl pControl, Dictionary<DependencyObject, string> originalControlStrings)
    {
        m_TargetStringToGenerate = TargetToGenerate_t.RealLocalizedString;
        m_OriginalControlStrings = originalControlStrings;

        if (pControl != null)
            pControl.accept(this);
    }


    public static String GetMarkupStringFromTextID(int textID, String hintForTextID,
           XamlSyntaxToUse_t syntaxToUse, int oneBasedTextLineIndex)
    {
        // A null or empty hint becomes a fixed placeholder, so the marker always has a Hint value.
        if (hintForTextID == null || String.IsNullOrEmpty(hintForTextID))
        {
            hintForTextID = "[ToBeDone]";
        }
        // Commas would split the unquoted property-syntax arguments, and a space would end the
        // lazy match in ResolveLocalizationMarkers early, so both become underscores.
        hintForTextID = hintForTextID.Replace(" ", "_");
        hintForTextID = hintForTextID.Replace(",", "_");

        // Measured before line breaks are stripped; for "A\r\nB" this is 4 and the later length is
        // 2, which sets IsMultiLine to True.
        int dblTextLen = hintForTextID.Length;

        hintForTextID = hintForTextID.Replace("\r", "");
        hintForTextID = hintForTextID.Replace("\n", "");

        int singleLineTextLen = hintForTextID.Length;

        // Long hints keep their first and last 28 characters around "---"; a 70-character hint
        // becomes 28 + 3 + 28 = 59 characters.
        if (hintForTextID.Length > 60)
        {
            String tmp1 = hintForTextID.Substring(hintForTextID.Length - 28);
            String tmp2 = hintForTextID.Substring(0, 28);
            String inbetween = "---";
            hintForTextID = tmp2 + inbetween + tmp1;
        }

        // SelectedLine is written only when the requested line differs from this default, so
        // markers for the default line stay short.
        int defaultTextLineToUse = WpfGuiHelpers.LocalizeExtension.GetDefaultSelectedLine();
        String formatStr;

        if (syntaxToUse == XamlSyntaxToUse_t.UseXamlElementSyntax)
        {
            // format for xaml element syntax
            formatStr = "[{0}|Localize Id=\"{1}\" Hint=\"{2}\" IsMultiLine=\"{3}\"";

            if (oneBasedTextLineIndex != defaultTextLineToUse)
                formatStr += " SelectedLine=\"{4}\"";
        }
        else
        {
            // format for xaml property syntax
            formatStr = "[{0}|Localize Id={1}, Hint={2}, IsMultiLine={3}";

            if (oneBasedTextLineIndex != defaultTextLineToUse)
                formatStr += ", SelectedLine={4}";
        }

        // The space before the closing bracket is what the lazy " ]" match in
        // ResolveLocalizationMarkers depends on to find the marker's end.
        formatStr += " ]";

        // The text the type converter produces for the syntax value becomes the marker's opener;
        // ResolveLocalizationMarkers builds the same texts to recognize each syntax.
        String opener = (String)TypeDescriptor.GetConverter(syntaxToUse).ConvertTo(syntaxToUse, typeof(String));

        object[] formatFillers = new object[5];
        formatFillers[0] = opener;
        formatFillers[1] = textID;
        formatFillers[2] = hintForTextID;

        if (dblTextLen != singleLineTextLen) // becomes true if line breaks have been removed from the hint text
            formatFillers[3] = "True";
        else
            formatFillers[3] = "False";

        formatFillers[4] = oneBasedTextLineIndex;

        // For id 5, hint "Save file" and property syntax on the default line, the result is
        // "[opener|Localize Id=5, Hint=Save_file, IsMultiLine=False ]", where opener is the
        // converter text.
        return String.Format(formatStr, formatFillers);
    }


    /// <summary>
    /// Passes line index 0, so SelectedLine is added whenever the default selected line is not 0.
    /// </summary>
    public static String GetMarkupStringFromTextID(int textID, String hintForTextID, XamlSyntaxToUse_t syntaxToUse)
    {
        return GetMarkupStringFromTextID(textID, hintForTextID, syntaxToUse, 0);
    }


    /// <summary>
    /// Looks up the text for the id and returns it only if it equals the original text; otherwise
    /// it returns the original, wrapped in braces when error detection is on.
    /// </summary>
    public static String GetLocalizedStringFromTextID(int textID, String originalCorrectText)
    {
        String locText;
        // The extension is keyed by the id's decimal text, e.g. "42".
        LocalizeExtension locExtension = new LocalizeExtension(textID.ToString());

        // with ID 0 the textpool usage may be disabled completely
        if (textID != 0)
            locText = (string)locExtension.ProvideValue(null);
        else
            locText = "";

        // An exact match means the text pool agrees with the control's text, so the looked-up text
        // is returned as is.
        if (locText == originalCorrectText)
        {
            if (originalCorrectText.CompareTo(locText) == 0)
            {
                return locText;
            }
        }

        // The doubled braces in the format are escapes, so an original "Save" comes back as
        // "{Save}".
        if (m_IsLocErrorDetectionEnabled)
            return String.Format("{{{0}}}", originalCorrectText);

        return originalCorrectText;
    }


    /// <summary>
    /// Every text-bearing visit follows this pattern: skip non-string content, record the original
    /// in markup mode, then replace the content with getTargetString's result.
    /// </summary>
    public void visit(PositionNumberRefPointButton pPositionNumberRefPointButton)
    {
        // Content that is not a string, such as a nested element, is neither recorded nor changed.
        if (!(pPositionNumberRefPointButton.Content is string))
        {
            // GC.KeepAlive keeps this instance reachable up to this call, on every exit path.
            GC.KeepAlive(this);
            return;
        }

        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
            m_OriginalControlStrings[pPositionNumberRefPointButton] = pPositionNumberRefPointButton.Content as string;

        // In localized mode the text comes from the dictionary entry recorded earlier, not from
        // the current Content, which may already hold a marker.
        String visitorsChosenString =
            getTargetString(pPositionNumberRefPointButton, XamlSyntaxToUse_t.UseXamlElementSyntax);
        pPositionNumberRefPointButton.Content = visitorsChosenString;

        GC.KeepAlive(this);
    }

    public void visit(PrecastRefPointButton pPrecastRefPointButton)
    {
        if (!(pPrecastRefPointButton.Content is string))
        {
            GC.KeepAlive(this);
            return;
        }

        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
            m_OriginalControlStrings[pPrecastRefPointButton] = pPrecastRefPointButton.Content as string;

        String visitorsChosenString =
            getTargetString(pPrecastRefPointButton, XamlSyntaxToUse_t.UseXamlElementSyntax);
        pPrecastRefPointButton.Content = visitorsChosenString;

        GC.KeepAlive(this);
    }

    /// <summary>
    /// Controls of this kind have no string content handled here, so both modes leave them
    /// untouched; the same holds for the other empty visits.
    /// </summary>
    public void visit(UniDataViewControl pUniDataViewControl)
    { }

    public void visit(DormerioFaceStyleTreeControl pFaceStyleTreeControl)
    { }

    public void visit(DormerioGridControl pGridControl)
    { }

    public void visit(DormerioAdaptiveListBox pAdaptiveListBox)
    { }

    public void visit(DormerioSlider pSlider)
    { }

    public void visit(DormerioScrollBar pScrollBar)
    { }

    public void visit(DormerioTabControl pTabControl)
    { }

    /// <summary>
    /// Radio buttons use element syntax like buttons and labels.
    /// </summary>
    public void visit(DormerioRadioButton pRadioButton)
    {
        if (!(pRadioButton.Content is string))
        {
            GC.KeepAlive(this);
            return;
        }

        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
            m_OriginalControlStrings[pRadioButton] = pRadioButton.Content as string;

        String visitorsChosenString =
            getTargetString(pRadioButton, XamlSyntaxToUse_t.UseXamlElementSyntax);
        pRadioButton.Content = visitorsChosenString;

        GC.KeepAlive(this);
    }

    public void visit(DormerioComboBox pComboBox)
    { }

    public void visit(DormerioListBox pListBox)
    { }


    /// <summary>
    /// A group box's text lives in Header rather than Content, and its marker uses property syntax.
    /// </summary>
    public void visit(DormerioGroupBox pGroupBox)
    {
        if (!(pGroupBox.Header is string))
        {
            GC.KeepAlive(this);
            return;
        }

        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
            m_OriginalControlStrings[pGroupBox] = pGroupBox.Header as string;

        String visitorsChosenString =
            getTargetString(pGroupBox, XamlSyntaxToUse_t.UseXamlPropertySyntax);
        pGroupBox.Header = visitorsChosenString;

        GC.KeepAlive(this);
    }


    public void visit(DormerioLabel pLabel)
    {
        if (!(pLabel.Content is string))
        {
            GC.KeepAlive(this);
            return;
        }

        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
            m_OriginalControlStrings[pLabel] = pLabel.Content as string;

        String visitorsChosenString =
            getTargetString(pLabel, XamlSyntaxToUse_t.UseXamlElementSyntax);
        pLabel.Content = visitorsChosenString;

        GC.KeepAlive(this);
    }

    public void visit(DormerioCheckBox pCheckbox)
    {
        if (!(pCheckbox.Content is string))
        {
            GC.KeepAlive(this);
            return;
        }

        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
            m_OriginalControlStrings[pCheckbox] = pCheckbox.Content as string;

        String visitorsChosenString =
            getTargetString(pCheckbox, XamlSyntaxToUse_t.UseXamlElementSyntax);
        pCheckbox.Content = visitorsChosenString;

        GC.KeepAlive(this);
    }

    public void visit(DormerioImage pGdiImage)
    { }

    public void visit(WpfUniDataViewControl pHostedWpfUniDataViewControl)
    { }

    public void visit(DormerioSymbolSizeComboBox pSymbolComboBox)
    { }

    public void visit(DormerioSymbolComboBox pSymbolComboBox)
    { }

    public void visit(DormerioScaleComboBox pScaleComboBox)
    { }

    public void visit(DormerioLayerComboBox pLayerComboBox)
    { }

    public void visit(DormerioFillingComboBox pFillingComboBox)
    { }

    public void visit(DormerioHatchingComboBox pHatchingComboBox)
    { }

    public void visit(DormerioLineThicknessComboBox pLineThicknessComboBox)
    { }

    public void visit(DormerioLineTypeByLayerComboBox pLineTypeComboBox)
    { }

    public void visit(DormerioLineTypeComboBox pLineTypeComboBox)
    { }

    public void visit(DormerioPatternComboBox pPatternComboBox)
    { }

    public void visit(DormerioColorComboBox pColorComboBox)
    { }

    public void visit(DormerioEditBox pTextBox)
    { }


    /// <summary>
    /// The text box is read through GetTextFromEditBox instead of a Content type check, so it is
    /// processed even when its text is empty.
    /// </summary>
    public void visit(DormerioTextBox pTextBox)
    {
        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
        {
            // Unlike the other visits there is no string test, so whatever GetTextFromEditBox
            // returns is recorded.
            m_OriginalControlStrings[pTextBox] = pTextBox.GetTextFromEditBox();

            bool bWasCheckOn = pTextBox.IsCheckOn;
            pTextBox.IsCheckOn = false;     // to avoid that radio/checkboxes are checked accidently...

            String visitorsChosenString =
                getTargetString(pTextBox, XamlSyntaxToUse_t.UseXamlElementSyntax);
            pTextBox.Text = visitorsChosenString;

            // The earlier check state is restored after the marker text is set.
            pTextBox.IsCheckOn = bWasCheckOn;
        }
        else
        {
            // In localized mode the text goes through SetTextToEditBox, while markup mode assigns
            // Text directly.
            String visitorsChosenString =
                getTargetString(pTextBox, XamlSyntaxToUse_t.UseXamlElementSyntax);
            pTextBox.SetTextToEditBox(visitorsChosenString, false);
        }

        GC.KeepAlive(this);
    }


    public void visit(DormerioToggleButton pToggleButton)
    {
        if (!(pToggleButton.Content is string))
        {
            GC.KeepAlive(this);
            return;
        }

        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
            m_OriginalControlStrings[pToggleButton] = pToggleButton.Content as string;

        String visitorsChosenString =
            getTargetString(pToggleButton, XamlSyntaxToUse_t.UseXamlElementSyntax);
        pToggleButton.Content = visitorsChosenString;

        GC.KeepAlive(this);
    }


    public void visit(DormerioRefPointButton pRefPointButton)
    {
        if (!(pRefPointButton.Content is string))
        {
            GC.KeepAlive(this);
            return;
        }

        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
            m_OriginalControlStrings[pRefPointButton] = pRefPointButton.Content as string;

        String visitorsChosenString =
            getTargetString(pRefPointButton, XamlSyntaxToUse_t.UseXamlElementSyntax);
        pRefPointButton.Content = visitorsChosenString;

        GC.KeepAlive(this);
    }


    public void visit(DormerioResourceButton pResourceButton)
    {
        if (!(pResourceButton.Content is string))
        {
            GC.KeepAlive(this);
            return;
        }

        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
            m_OriginalControlStrings[pResourceButton] = pResourceButton.Content as string;

        String visitorsChosenString =
            getTargetString(pResourceButton, XamlSyntaxToUse_t.UseXamlElementSyntax);
        pResourceButton.Content = visitorsChosenString;

        GC.KeepAlive(this);
    }

    public void visit(DormerioButton pButton)
    {
        if (!(pButton.Content is string))
        {
            GC.KeepAlive(this);
            return;
        }

        // store away the original string
        if (m_TargetStringToGenerate == TargetToGenerate_t.EmulatedMarkupString)
            m_OriginalControlStrings[pButton] = pButton.Content as string;

        String visitorsChosenString =
            getTargetString(pButton, XamlSyntaxToUse_t.UseXamlElementSyntax);
        pButton.Content = visitorsChosenString;

        GC.KeepAlive(this);
    }



    /// <summary>
    /// Chooses the replacement text for one control from its localized text id and its recorded
    /// original, using the current mode.
    /// </summary>
    private String getTargetString(DependencyObject pControl, XamlSyntaxToUse_t syntaxToUse)
    {
        String originalText;

        // in order to work with controls which are binding their content to a String
        // property object, the initially read text will have to be retrieved from a
        // Member variable store instead of the Content property value object!!

        int textId = CNemMaskeWpfWindow.GetLocalizedTextId(pControl);
        // Reads the recorded text rather than the control's current value; this throws
        // KeyNotFoundException if the control was never recorded.
        originalText = m_OriginalControlStrings[pControl];

        // A control with id 0 and no localization markers in its text is not localized, so the
        // original text is returned unchanged in either mode.
        if (textId == 0 && !LocalizationMarkup.ContainsLocalizationMarkers(pControl, originalText))
        {
            GC.KeepAlive(this); return originalText;
        }

        // create the new string which shall be transfered into the control
        switch (m_TargetStringToGenerate)
        {
            case TargetToGenerate_t.EmulatedMarkupString:
                {
                    // The three-argument overload is used, so the marker gets SelectedLine unless
                    // the default line is 0.
                    String visitorsChosenString = GetMarkupStringFromTextID(textId, originalText, syntaxToUse);
                    GC.KeepAlive(this); return visitorsChosenString;

                }
            case TargetToGenerate_t.RealLocalizedString:
                {
                    String visitorsChosenString = GetLocalizedStringFromTextID(textId, originalText);
                    GC.KeepAlive(this); return visitorsChosenString;
                }
            // Any other mode value yields an empty string.
            default:
                GC.KeepAlive(this);
                return "";
        }

    }

    /// <summary>
    /// Convenience overload that always uses element syntax.
    /// </summary>
    private String getTargetString(DependencyObject pControl)
    {
        return getTargetString(pControl, XamlSyntaxToUse_t.UseXamlElementSyntax);
    }


    /// <summary>
    /// Used on a serialized XAML line to turn the text markers back into XAML localization syntax
    /// and to escape inner quotes in Hint values.
    /// </summary>
    public static String ResolveLocalizationMarkers(String lineFromXaml)
    {
        // Rebuilds both opener texts the same way GetMarkupStringFromTextID does, so only markers
        // written by it are matched.
        String opener = (String)TypeDescriptor.GetConverter(SerializeLocalizedContentVisitor.XamlSyntaxToUse_t.UseXamlElementSyntax).ConvertTo(
            SerializeLocalizedContentVisitor.XamlSyntaxToUse_t.UseXamlElementSyntax, typeof(String));
        String opener2 = (String)TypeDescriptor.GetConverter(SerializeLocalizedContentVisitor.XamlSyntaxToUse_t.UseXamlPropertySyntax).ConvertTo(
            SerializeLocalizedContentVisitor.XamlSyntaxToUse_t.UseXamlPropertySyntax, typeof(String));

        // The element-syntax marker becomes a self-closing element, e.g. "[opener|Localize Id=5
        // ...]" becomes "<Localize Id=5 .../>". The lazy ".*? " ends at the marker's own " ]" (a
        // hint holds no spaces), so two markers on one line are replaced one by one.
        String newLine = Regex.Replace(lineFromXaml, @"\[" + opener + @"\|(Localize\s+.*? )\]", @"<$1/>");
        // The property-syntax marker becomes a markup extension in braces, using the second opener
        // text. The same lazy match applies here too.
        newLine = Regex.Replace(newLine, @"\[" + opener2 + @"\|(Localize\s+.*? )\]", @"{$1}");

        String restoreLine;

        // Repeated passes are necessary because there may exist
        // two subsequent two '\"' stop-strings which would not be recognized
        // otherwise... -> replace them by entities which will be automatically
        // converted back to "-string characters by the XML parse instance
        restoreLine = "";
        // An empty line skips the quote pass; otherwise the loop repeats until a pass changes
        // nothing.
        if (String.Compare(restoreLine, newLine) != 0)
        {
            do
            {
                // On later passes the previous pass's output becomes the input, so each pass
                // builds on the last escape.
                if (!String.IsNullOrEmpty(restoreLine))
                    newLine = restoreLine;
                // Each pass turns one inner quote inside a Hint value that has no spaces into
                // &quot;, e.g. Hint="a"b" becomes Hint="a&quot;b". A value with several inner
                // quotes needs several passes, hence the loop.
                restoreLine = Regex.Replace(newLine, @"(Hint=\""[^ \""]*)\""([^ \""]*\"")", @"$1&quot;$2");
            }
            while (String.Compare(restoreLine, newLine) != 0);
        }

        // When the loop ends, the last pass made no change, so newLine holds the fully escaped
        // line.
        return newLine;
    }


    #region IDisposable Members

    /// <summary>
    /// There is nothing to release.
    /// </summary>
    private void ReleaseManagedResources()
    {
    }

    /// <summary>
    /// ReleaseManagedResources runs only when called with true, as the public Dispose does.
    /// </summary>
    void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseManagedResources();
        }
    }

    /// <summary>
    /// Disposes and then tells the runtime not to call a finalizer for this instance.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    #endregion
}
