/*
 * Refreshes WPF dialog controls as a shared visitor: most combo-type visits call UpdateWPFComboBox
 * and then UpdateControlProperty, the grid does its own refresh through UpdateData, and the
 * by-layer line type combo and the edit box are left untouched. A nested guard keeps a static
 * count of visits in progress, which IsVisitInProgressCurrently reports. The constructor builds a
 * native dialog item template that the instance owns until Dispose destroys and frees it.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using WpfGuiHelpers;
using WpfCustomControls;
using BelteTix;

internal sealed unsafe partial class CElsatraWpfUpdateControlVisitor : INemMaskeWpfVisitor, IDisposable
{
    /// <summary>
    /// The counter is static and shared by every guard, so nesting works by reference count: with
    /// two guards alive the count is 2, and IsVisitInProgress stays true until both are disposed.
    /// In a using block the decrement in Dispose runs even when the guarded body throws.
    /// </summary>
    private class VisitInProgressGuard : IDisposable
    {
        //Class to manage access to (static member-variable) m_InstancesCount
        public VisitInProgressGuard()
        {
            m_InstancesCount = m_InstancesCount + 1;
        }
        private void decrementInstancesCount()
        {
            m_InstancesCount = m_InstancesCount - 1;
        }

        /// <summary>
        /// True while at least one guard has been constructed and not yet disposed; each
        /// Dispose(true) lowers the count by one.
        /// </summary>
        public static Boolean IsVisitInProgress { get { return m_InstancesCount > 0; } }
        private static Int32 m_InstancesCount = 0;

        #region Standard Dispose-Pattern
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            if (disposing)
            {
                m_InstancesCount = m_InstancesCount - 1;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }



	/// <summary>
	/// The static field is only assigned while null, so every call after the first returns the same
	/// visitor.
	/// </summary>
	public static CElsatraWpfUpdateControlVisitor instance()
    {

		if(m_pTheInstance == null)
		{
			m_pTheInstance = new CElsatraWpfUpdateControlVisitor();
		}

        return m_pTheInstance;
    }


    #region --- Methoden ---
	
	[return: MarshalAs(UnmanagedType.U1)]
	public Boolean IsVisitInProgressCurrently()
	{
		// The guard count is static, so this reports visits started by any caller, not only by
		// this instance.
		Boolean visitInProgress = VisitInProgressGuard.IsVisitInProgress;
		GC.KeepAlive(this);
		return visitInProgress;
	}
	
    public void visit(DormerioFaceStyleTreeControl pFaceStyleTreeControl)
    {
        // The face style tree control goes through the same two-step update as the combo boxes
        // below: UpdateWPFComboBox first, then UpdateControlProperty on the same control.
        UpdateWPFComboBox(pFaceStyleTreeControl);
        UpdateControlProperty(pFaceStyleTreeControl);
    }

    public void visit(DormerioGridControl pGridControl)
    {
        //this line is the crucial one (any similar logic should reside in DormerioGridControl.UpdateData()):
        pGridControl.UpdateData();
        GC.KeepAlive(this);
    }


    public void visit(DormerioSymbolSizeComboBox pSymbolSizeComboBox)
    {
        UpdateWPFComboBox(pSymbolSizeComboBox);
        UpdateControlProperty(pSymbolSizeComboBox);
    }
    public void visit(DormerioScaleComboBox pScaleComboBox)
    {
        UpdateWPFComboBox(pScaleComboBox);
        UpdateControlProperty(pScaleComboBox);
    }

    public void visit(DormerioLayerComboBox pLayerComboBox)
    {
        UpdateWPFComboBox(pLayerComboBox);
        UpdateControlProperty(pLayerComboBox);
    }

    public void visit(DormerioFillingComboBox pFillingComboBox)
    {
        UpdateWPFComboBox(pFillingComboBox);
        UpdateControlProperty(pFillingComboBox);
    }
    public void visit(DormerioHatchingComboBox pHatchingComboBox)
    {
        UpdateWPFComboBox(pHatchingComboBox);
        UpdateControlProperty(pHatchingComboBox);
    }

    public void visit(DormerioLineThicknessComboBox pLineThicknessComboBox)
    {
        UpdateWPFComboBox(pLineThicknessComboBox);
        UpdateControlProperty(pLineThicknessComboBox);
    }

    public void visit(DormerioLineTypeByLayerComboBox pLineTypeComboBox)
    {
        //Do *NOT* update this in the dialog (shared ComboControl states are carried over from one execution of script to the next, ie. this initialization will disturb the value the user typed in)
    }

    public void visit(DormerioLineTypeComboBox pLineTypeComboBox)
    {
        UpdateWPFComboBox(pLineTypeComboBox);
        UpdateControlProperty(pLineTypeComboBox);
    }

    public void visit(DormerioPatternComboBox pPatternComboBox)
    {
        UpdateWPFComboBox(pPatternComboBox);
        UpdateControlProperty(pPatternComboBox);
    }

    public void visit(DormerioColorComboBox pColorComboBox)
    {
        UpdateWPFComboBox(pColorComboBox);
        UpdateControlProperty(pColorComboBox);
    }

    public void visit(DormerioEditBox pTextBox)
    {

    }

    #endregion

    #region --- Member-Variablen ---
	protected CElsatraWpfUpdateControlVisitor()
	{
	//Some member variable initializations (member variable initializer list)
			m_pItemToProcess = null;

		// Allocates 312 raw bytes and constructs the template in place; the same size is passed to
		// every delete of this memory. If construction throws, constructed stays false and the
		// finally block frees the raw bytes before the exception leaves the constructor. If
		// allocation returns null, no constructor runs and the field ends up null.
		ALLWIN_DlgItemTemplate* pMemory = (ALLWIN_DlgItemTemplate*)Module1.@new(312);
		Boolean constructed = false;
		ALLWIN_DlgItemTemplate* pItem = null;
		try
		{
			if(pMemory != null)
				pItem = Module1.ConstructDlgItemTemplate(pMemory);
			constructed = true;
		}
		finally
		{
			if(!constructed)
				Module1.delete(pMemory, 312);
		}
		m_pItemToProcess = pItem;
	}

    /// <summary>
    /// Native template owned by this instance; null if allocation failed or after it has been
    /// released.
    /// </summary>
    protected ALLWIN_DlgItemTemplate* m_pItemToProcess;
	protected static CElsatraWpfUpdateControlVisitor							m_pTheInstance;

    #endregion

	private void releaseManagedObjects()
	{
		releaseUnmanagedObjects();
	}

	/// <summary>
	/// Destructs before freeing, which mirrors the construction in the constructor. The pointer is
	/// reset afterwards, so a second call does nothing.
	/// </summary>
	private void releaseUnmanagedObjects()
	{
		ALLWIN_DlgItemTemplate* pItem = m_pItemToProcess;
		if(pItem != null)
		{
			Module1.DestructDlgItemTemplate(pItem);
			Module1.delete(pItem, 312);
		}
		m_pItemToProcess = null;
		GC.KeepAlive(this);
	}

	#region Non-virtual inline helper methods
	
    /// <summary>
    /// Acts only on a System.Windows.Controls.Button. The button's number from
    /// CNemMaskeWpfWindow.GetAblaufNum is switched on or off in the nearest ancestor
    /// DormerioStandardDialogBar. A null element, any other element type, or a missing ancestor bar
    /// leaves everything unchanged.
    /// </summary>
    private void updateStandardDialogBarButton(FrameworkElement pDialogBarButton, [MarshalAs(UnmanagedType.U1)] Boolean switchButtonOn)
    {
        if (pDialogBarButton != null)
        {
            if (pDialogBarButton is System.Windows.Controls.Button) //This is the *APPROVED* scheme for dialogbar buttons
            {
                Int32 buttonId = CNemMaskeWpfWindow.GetAblaufNum(pDialogBarButton);
                DormerioStandardDialogBar pBar = DormerioLogicalTreeHelper.FindAncestorDialogBar(pDialogBarButton);
			    if(pBar != null)
                    pBar.SetHasButtonId(buttonId, switchButtonOn);
				
				GC.KeepAlive(this);
            }
			else
				GC.KeepAlive(this);
        }
        else
			GC.KeepAlive(this);
    }
	#endregion

    #region Standard Dispose-Pattern

    /// <summary>
    /// Both branches end in releaseUnmanagedObjects (the disposing branch goes through
    /// releaseManagedObjects), so the native template is destroyed and freed whichever flag is
    /// passed.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
    {
        if (disposing)
        {
			this.releaseManagedObjects();
        }
        else
        {
			this.releaseUnmanagedObjects();
        }
    }

    public void Dispose()
    {

        // Runs the full cleanup first and suppresses finalization only afterwards.
        this.Dispose(true);

        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    #endregion
}
