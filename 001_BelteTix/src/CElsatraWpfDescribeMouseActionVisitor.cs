/*
 * Implements the dialog-control visitor as one shared instance whose visit overloads all have
 * empty bodies, so passing it to a control's accept method changes nothing on that control. The
 * instance is created by the first call to instance() and returned again on every later call. It
 * carries a native action-data pointer and routed-event arguments as fields, and its Dispose
 * follows the standard pattern with nothing to release.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using WpfGuiHelpers;
using WpfCustomControls;
using BelteTix;
using LanveNix;

internal sealed unsafe class CElsatraWpfDescribeMouseActionVisitor : INemMaskeWpfVisitor, IDisposable
{
	/// <summary>
	/// Returns the same object on every call after the first, because the static field is only
	/// assigned while it is still null.
	/// </summary>
	public static CElsatraWpfDescribeMouseActionVisitor instance()
    {

		if(m_pTheInstance == null)
		{
			m_pTheInstance = new CElsatraWpfDescribeMouseActionVisitor();
		}

        return m_pTheInstance;
    }

	#region Implementierung INemMaskeWpfVisitor
    public void visit (PositionNumberRefPointButton pPositionNumberRefPointButton)
	{

	}
    public void visit (PrecastRefPointButton pPrecastRefPointButton)
	{

	}
    public void visit (UniDataViewControl pUniDataViewControl)
    {
    }
    public void visit (DormerioFaceStyleTreeControl pFaceStyleTreeControl)
	{
	}
	public void visit (DormerioGridControl pGridControl)
	{
	}
	public void visit (DormerioAdaptiveListBox pAdaptiveListBox)
	{
	}
	public void visit (DormerioRadioButton pRadioButton)
	{
	}
	public void visit (DormerioGroupBox pGroupBox)
	{
	}
	public void visit (DormerioLabel pLabel)
	{
	}
	public void visit (DormerioCheckBox pCheckbox)
	{
	}
	public void visit (DormerioImage pGdiImage)
	{
	}

    public void visit(WpfUniDataViewControl pHostedWpfUniDataViewControl)
    {
    }

	public void visit (DormerioSymbolSizeComboBox pSymbolSizeComboBox)
	{
	}
	
	public void visit (DormerioSymbolComboBox pSymbolComboBox)
	{
	}
	
	public void visit (DormerioScaleComboBox pScaleComboBox)
	{
	}
	
	public void visit (DormerioLayerComboBox pLayerComboBox)
	{
	}
	
	public void visit (DormerioFillingComboBox pFillingComboBox)
	{
	}
	
	public void visit (DormerioHatchingComboBox pHatchingComboBox)
	{
	}
	
	public void visit (DormerioLineThicknessComboBox pLineThicknessComboBox)
	{
	}
	
	public void visit (DormerioLineTypeByLayerComboBox pLineTypeComboBox)
	{
	}
	
	public void visit (DormerioLineTypeComboBox pLineTypeComboBox)
	{
	}
	
	public void visit (DormerioPatternComboBox pPatternComboBox)
	{
	}
	
	public void visit (DormerioColorComboBox pColorComboBox)
	{
	}
	
	public void visit (DormerioEditBox pTextBox)
	{
	}

	public void visit (DormerioTextBox pTextBox)
	{
	}

	public void visit(DormerioToggleButton pToggleButton)
	{
	}

	public void visit (DormerioRefPointButton pRefPointButton)
	{
	}
			
	public void visit (DormerioResourceButton pResourceButton)
	{
	}
	public void visit (DormerioButton pButton)
	{
	}
	public void visit (DormerioSlider pSlider)
	{
	}
	public void visit (DormerioScrollBar pScrollBar)
	{
	}
	public void visit (DormerioTabControl pTabControl)
	{
	}
	public void visit (DormerioComboBox pComboBox)
	{
	}
	public void visit (DormerioListBox pListBox)
	{
	}
	#endregion

    #region --- Member-Variablen ---
	/// <summary>
	/// Protected, so instances are obtained through instance(); the action-data pointer starts null
	/// and this class never allocates memory for it.
	/// </summary>
	protected CElsatraWpfDescribeMouseActionVisitor()
	{
	//Some member variable initializations (member variable initializer list)
			m_pActionDataToFill = null;
		
	}

    /// <summary>
    /// Raw pointer to native action data; it is null after construction and this class does not
    /// free it.
    /// </summary>
    protected ALLWIN_TransferActionData* m_pActionDataToFill;
    protected RoutedEventArgs m_pRoutedEventArgs;
    protected static CElsatraWpfDescribeMouseActionVisitor m_pTheInstance;

    #endregion

	private void releaseManagedObjects()
	{
	}

    #region Standard Dispose-Pattern

    /// <summary>
    /// Only the disposing branch does anything, and it calls releaseManagedObjects, which has an
    /// empty body.
    /// </summary>
    protected void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
    {
        if (disposing)
        {
            this.releaseManagedObjects();
        }
    }

    /// <summary>
    /// Finalization is suppressed after cleanup; KeepAlive keeps the object reachable until the end
    /// of this call.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);

        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    #endregion
}
