/*
 * Produces one line of C++/CLI source for a dialog control: either a member declaration or an
 * assignment that looks the control up by its two numbers. GetSourceForControl clears the three
 * name fields and calls the control's accept, which calls back into one of the visit overloads.
 * That overload fills in the member name base, namespace and class name. The method then reads the
 * two numbers from the control as a DependencyObject, builds a member identifier and formats the
 * result. Every call overwrites the fields, so one instance serves one call at a time.
 */
using System;
using System.Windows;
using System.Windows.Controls;



using System.Runtime.InteropServices;

using BelteTix;
using LanveNix;

/// <summary>
/// Generates source code associated to an INemMaskeWpfVisitor
/// </summary>
internal sealed class CGenerateSourceCodeVisitor : INemMaskeWpfVisitor
{
    /// <summary>
    /// Identifier stem for the generated member, set by the visit overload that matches the
    /// control.
    /// </summary>
    private string m_MemberIdentificatorBase;
    /// <summary>
    /// Namespace placed before "::" in the emitted type name; "LanveNix" for one control type,
    /// "BelteTix" for the rest.
    /// </summary>
    private string m_MemberNamespaceName;
    private string m_MemberClassName;

    /// <summary>
    /// Returns null for a null control or one that is not a DependencyObject. An
    /// ambiguityResolverOrdinal above 1 adds a suffix so that controls sharing a type and both
    /// numbers get distinct names. bDeclarationOnly chooses between a declaration and an
    /// assignment.
    /// </summary>
    public string GetSourceForControl(INemMaskeWpfControl pControl, int ambiguityResolverOrdinal, [MarshalAs(UnmanagedType.U1)] bool bDeclarationOnly)
    {
        // Returning here leaves the fields as the previous call set them.
        if (pControl == null)
        {
            return null;
        }

        // reset member name
        m_MemberIdentificatorBase = null;
        // Resetting matters because a visit overload that assigns nothing, such as the
        // UniDataViewControl one, would otherwise reuse the previous control's names.
        m_MemberNamespaceName = null;
        m_MemberClassName = null;

        // this function calls visit() downwards
        pControl.accept(this);

        // accept has already run by this point. Without a DependencyObject the two numbers cannot
        // be read, so no source is produced.
        if (!(pControl is DependencyObject))
        {
             // GC.KeepAlive only keeps this instance reachable until this point; it has no other
             // effect on the result.
             GC.KeepAlive(this);
             return null;
        }

        // Both numbers appear twice: in the member identifier and as the arguments to
        // GetNemControl in the assignment form.
        int numAblauf = CNemMaskeWpfWindow.GetAblaufNum((DependencyObject) pControl);
        int numBereich = CNemMaskeWpfWindow.GetBereichNum((DependencyObject)pControl);

        // For example, base "m_pButton" with numbers 3 and 12 gives "m_pButton_3_12". A visit
        // overload that set no base leaves it null, which formats as empty, giving "_3_12".
        string memberFullName = string.Format("{0}_{1}_{2}", m_MemberIdentificatorBase, numAblauf, numBereich);

        // Ordinals of 1 or below add nothing, so the first of several like controls keeps the
        // plain name, while ordinal 2 gives "m_pButton_3_12_2".
        if (ambiguityResolverOrdinal > 1)
        {
            memberFullName = string.Format("{0}_{1}", memberFullName, ambiguityResolverOrdinal);
        }

        // Negative numbers would put '-' into the identifier. Each '-' becomes 'm', so a first
        // number of -1 yields "m_pButton_m1_12".
        memberFullName = memberFullName.Replace("-", "m");

        if (bDeclarationOnly)
        {
            // The emitted text uses "::" and "^", so it is C++/CLI source, e.g.
            // "BelteTix::DormerioButton^ m_pButton_3_12;".
            string sourceDeclaration = string.Format("{0}::{1}^ {2};", m_MemberNamespaceName, m_MemberClassName, memberFullName);
            GC.KeepAlive(this);
            return sourceDeclaration;
        }

        // The array order matches the placeholders {0} to {4} in the format string below.
        object[] args = {
          memberFullName, m_MemberNamespaceName, m_MemberClassName, numAblauf, numBereich
          };

        // With the example values this yields "m_pButton_3_12 =
        // safe_cast<BelteTix::DormerioButton^>(GetNemControl(3, 12));". The cast expects the
        // looked-up control to have the class named by the visit overload.
        string sourceCode = string.Format("{0} = safe_cast<{1}::{2}^>(GetNemControl({3}, {4}));", args);
        GC.KeepAlive(this);
        return sourceCode;
    }

    public void visit(BelteTix.PositionNumberRefPointButton pPrecastRefPointButton)
    {
    	// Each visit overload only records three strings and does not read its argument; the
    	// overload chosen fixes the generated names.
    	m_MemberIdentificatorBase = "m_pPositionNumberRefPointButton";
    	m_MemberClassName = "PositionNumberRefPointButton";
   		m_MemberNamespaceName = "BelteTix" ;
    }

    public void visit(BelteTix.PrecastRefPointButton pPrecastRefPointButton)
    {
    	m_MemberIdentificatorBase = "m_pPrecastRefPointButton";
    	m_MemberClassName = "PrecastRefPointButton";
   		m_MemberNamespaceName = "BelteTix" ;
    }

    /// <summary>
    /// Assigns nothing, so all three fields stay null from the reset, and the declaration form
    /// starts with "::".
    /// </summary>
    public void visit(BelteTix.UniDataViewControl pUniDataViewControl)
    {
    }

    public void visit(BelteTix.DormerioFaceStyleTreeControl pComboTreeView)
    {
    	// The identifier base need not match the class name. Only this string shapes the generated
    	// member name, while the class name shapes the cast and declaration type.
    	m_MemberIdentificatorBase = "m_pAllplanFaceStyleTreeControl";
		m_MemberNamespaceName = "BelteTix";
		m_MemberClassName = "DormerioFaceStyleTreeControl";
    }

    public void visit(BelteTix.DormerioGridControl pGridControl)
    {
    	m_MemberIdentificatorBase = "m_pAllplanGridControl";
		m_MemberNamespaceName = "BelteTix";
		m_MemberClassName = "DormerioGridControl";
    }

    public void visit(BelteTix.DormerioAdaptiveListBox pAdaptiveListBox)
    {
        m_MemberIdentificatorBase = "m_pAdaptiveListBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioAdaptiveListBox";
    }

    public void visit(BelteTix.DormerioSlider pSlider)
    {
       m_MemberIdentificatorBase = "m_pSlider";
       m_MemberNamespaceName = "BelteTix";
       m_MemberClassName = "DormerioSlider";
    }

    public void visit(BelteTix.DormerioScrollBar pScrollBar)
    {
        m_MemberIdentificatorBase = "m_pScrollBar";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioScrollBar";
    }

    public void visit(BelteTix.DormerioTabControl pTabControl)
    {
        m_MemberIdentificatorBase = "m_pTabControl";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioTabControl";
    }

    public void visit(BelteTix.DormerioRadioButton pRadioButton)
    {
        m_MemberIdentificatorBase = "m_pRadioButton";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioRadioButton";
    }

    public void visit(BelteTix.DormerioComboBox pComboBox)
    {
        m_MemberIdentificatorBase = "m_pComboBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioComboBox";
    }

    public void visit(BelteTix.DormerioListBox pListBox)
    {
        m_MemberIdentificatorBase = "m_pListBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioListBox";
    }

    public void visit(BelteTix.DormerioGroupBox pGroupBox)
    {
        m_MemberIdentificatorBase = "m_pGroupBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioGroupBox";
    }

    public void visit(BelteTix.DormerioLabel pLabel)
    {
        m_MemberIdentificatorBase = "m_pLabel";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioLabel";
    }

    public void visit(BelteTix.DormerioCheckBox pCheckbox)
    {
        m_MemberIdentificatorBase = "m_pCheckBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioCheckBox";
    }

    public void visit(BelteTix.DormerioImage pGdiImage)
    {
        m_MemberIdentificatorBase = "m_pGdiImage";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioImage";
    }

    /// <summary>
    /// This is the only control taken from LanveNix, so its namespace differs from
    /// all others.
    /// </summary>
    public void visit(LanveNix.WpfUniDataViewControl pHostedWpfUniDataViewControl)
    {
        // The namespace set here is the one that ends up before "::" in both output forms.
        m_MemberIdentificatorBase = "m_pWpfUniDataViewControl";
        m_MemberNamespaceName = "LanveNix";
        m_MemberClassName = "WpfUniDataViewControl";
    }

    public void visit(BelteTix.DormerioSymbolSizeComboBox pSymbolSizeComboBox)
    {
        m_MemberIdentificatorBase = "m_pAllplanSymbolSizeComboBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioSymbolSizeComboBox";
    }

    public void visit(BelteTix.DormerioSymbolComboBox pSymbolComboBox)
    {
        m_MemberIdentificatorBase = "m_pAllplanSymbolComboBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioSymbolComboBox";
    }

    public void visit(BelteTix.DormerioScaleComboBox pScaleComboBox)
    {
        m_MemberIdentificatorBase = "m_pAllplanScaleComboBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioScaleComboBox";
    }

    public void visit(BelteTix.DormerioLayerComboBox pLayerComboBox)
    {
        m_MemberIdentificatorBase = "m_pAllplanLayerComboBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioLayerComboBox";
    }

    public void visit(BelteTix.DormerioFillingComboBox pFillingComboBox)
    {
        // The stem differs from the class name in its ending. Changing it renames the generated
        // member, so any source that already uses the old name would no longer match.
        m_MemberIdentificatorBase = "m_pAllplanFillingCombo";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioFillingComboBox";
    }

    public void visit(BelteTix.DormerioHatchingComboBox pHatchingComboBox)
    {
        m_MemberIdentificatorBase = "m_pAllplanHatchingCombo";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioHatchingComboBox";
    }

    public void visit(BelteTix.DormerioLineThicknessComboBox pLineThicknessComboBox)
    {
        m_MemberIdentificatorBase = "m_pAllplanLineThicknessCombo";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioLineThicknessComboBox";
    }

    public void visit(BelteTix.DormerioLineTypeByLayerComboBox pLineTypeComboBox)
    {
        m_MemberIdentificatorBase = "m_pAllplanLineTypeByLayerComboBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioLineTypeByLayerComboBox";
    }

    public void visit(BelteTix.DormerioLineTypeComboBox pLineTypeComboBox)
    {
        m_MemberIdentificatorBase = "m_pAllplanLineTypeCombo";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioLineTypeComboBox";
    }

    public void visit(BelteTix.DormerioPatternComboBox pPatternComboBox)
    {
        m_MemberIdentificatorBase = "m_pAllplanPatternCombo";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioPatternComboBox";
    }

    public void visit(BelteTix.DormerioColorComboBox pColorComboBox)
    {
        m_MemberIdentificatorBase = "m_pAllplanColorCombo";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioColorComboBox";
    }

    public void visit(BelteTix.DormerioEditBox pTextBox)
    {
        m_MemberIdentificatorBase = "m_pEditBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioEditBox";
    }


    public void visit(BelteTix.DormerioTextBox pTextBox)
    {
        m_MemberIdentificatorBase = "m_pTextBox";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioTextBox";
    }

    public void visit(BelteTix.DormerioToggleButton pToggleButton)
    {
        m_MemberIdentificatorBase = "m_pToggleButton";
        m_MemberClassName = "DormerioToggleButton";
        m_MemberNamespaceName = "BelteTix";
    }
    
    public void visit(BelteTix.DormerioRefPointButton pRefPointButton)
    {
        m_MemberIdentificatorBase = "m_pRefPointButton";
        m_MemberClassName = "DormerioRefPointButton";
        m_MemberNamespaceName = "BelteTix";
    }

    public void visit(BelteTix.DormerioResourceButton pResourceButton)
    {
        m_MemberIdentificatorBase = "m_pResourceButton";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioResourceButton";
    }

    /// <summary>
    /// The same three fields are set here as in every other overload. A new control type needs its
    /// own overload that sets all three, or it inherits the names left null by the reset.
    /// </summary>
    public void visit(BelteTix.DormerioButton pButton)
    {
        m_MemberIdentificatorBase = "m_pButton";
        m_MemberNamespaceName = "BelteTix";
        m_MemberClassName = "DormerioButton";
    }
}
