/*
 * A single shared visitor prepares WPF dialog controls from a native dialog item template.
 * Initialize stores the template, the init arguments and the dynamic-parent flag in instance
 * fields. It then calls accept on the control, which calls back into the visit overload for that
 * control's type. The three reference-point button overloads read those fields to find a canvas,
 * assign data, set a tooltip and content, and add the button to the canvas. The other overloads do
 * nothing. The private constructor allocates one 312-byte native template that every call reuses,
 * and Dispose or the finalizer releases it.
 */
using System.Windows;
using System.Windows.Controls;

using System ;
using System.Windows.Threading ;
using System.Runtime.ExceptionServices;
using WpfGuiHelpers;

/// <summary>
/// This Visitor initializes the dialog controls from the dialog item templates of their owning windows.
/// </summary>
	internal sealed partial class CNemWpfInitControlVisitor :INemMaskeWpfVisitor, IDisposable
	{
        /// <summary>
        /// Arguments of the current initialization
        /// </summary>
        protected object[] m_pInitArgs;
        /// <summary>
        /// Native copy of the dialog item template being processed
        /// </summary>
        protected unsafe ALLWIN_DlgItemTemplate* m_pItemToProcess;
        protected BelteTix.DormerioTabControl m_pTheOnlyTabControl;
        /// <summary>
        /// One and only instance of this class
        /// </summary>
        private static CNemWpfInitControlVisitor m_pTheInstance;
        /// <summary>
        /// Set on every Initialize call; when it is false, the button visit methods give the button
        /// the placeholder tooltip.
        /// </summary>
        private bool m_IsParentWindowDynamic;

		static CNemWpfInitControlVisitor()
		{
		}
		
		/// <summary>
        /// Singleton implementation
        /// </summary>
        public static CNemWpfInitControlVisitor instance()
         {
				 // Creates the instance on the first call; later calls return the same object, so
				 // all callers share its native template and per-call fields.
				 if (m_pTheInstance == null)
						 m_pTheInstance = new CNemWpfInitControlVisitor() ;
				 return (m_pTheInstance) ;
         }
        /// <summary>
        /// Initializes the control from the dialog item template
        /// </summary>
        /// <param name="pDlgItem">Source for data</param>
        /// <param name="pInitArgs">The first entry, if any, is the init object for the control</param>
        public unsafe void Initialize(INemMaskeWpfControl pControl, ALLWIN_DlgItemTemplate *pDlgItem, object[] pInitArgs, bool isParentWindowDynamic)
        {
            // Returning here, before StartDistributed, keeps the performance counter's start and
            // stop calls paired.
            if (pControl == null || pDlgItem == null)
                return;
            PerfCountHelper.instance().StartDistributed(GetType().Name);

            BelteTix.WpfControlInitObject pInitObject = null;
            // pInitArgs must not be null; an empty array just means no init object, while a first
            // entry of another type makes this cast throw.
            if (pInitArgs.Length != 0)
                pInitObject = (BelteTix.WpfControlInitObject)pInitArgs[0];

            IWpfControlInitObjectConsumer pAsCommanderCtrl = pControl as IWpfControlInitObjectConsumer;
            // The init object is attached only when the control both consumes init objects and is
            // a DependencyObject.
            if (pAsCommanderCtrl != null && pAsCommanderCtrl as DependencyObject != null && pInitObject != null)
            {
                BelteTix.DormerioDialog.SetWpfControlInitObject(pAsCommanderCtrl as DependencyObject, pInitObject) ;
            }
            m_pInitArgs = pInitArgs;
            // The preallocated m_pItemToProcess receives pDlgItem here, and the visit methods then
            // read m_pItemToProcess, not the caller's pointer.
            Module1.AssignDlgItemTemplate(m_pItemToProcess, pDlgItem);
            m_IsParentWindowDynamic = isParentWindowDynamic;
            // All three fields must be set before this call, because the visit overload it reaches
            // reads them.
            pControl.accept(this);
            PerfCountHelper.instance().StopDistributed(GetType().Name);
            // Keeps the instance reachable until accept returns, so the finalizer cannot free the
            // native template during the visit.
            GC.KeepAlive(this) ;
        }

        public unsafe void visit(BelteTix.PositionNumberRefPointButton pPositionNumberRefPointButton)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;
                
                
                BelteTix.CNemMaskeWpfWindow.AssignData(pPositionNumberRefPointButton, m_pItemToProcess) ;
                
                if( !m_IsParentWindowDynamic )
                  pPositionNumberRefPointButton.ToolTip = ProvideToolTipExtension.PlaceHolderString ;

                _initializeContentControlOnly( pPositionNumberRefPointButton, m_pItemToProcess) ;
                // The button is added to the canvas only after its data, tooltip and content have
                // been set.
                pOwningParent.Children.Add(pPositionNumberRefPointButton);
                GC.KeepAlive(this) ;
        }
        public unsafe void visit(BelteTix.PrecastRefPointButton pPrecastRefPointButton)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;
                
                BelteTix.CNemMaskeWpfWindow.AssignData(pPrecastRefPointButton, m_pItemToProcess) ;
                
                if( !m_IsParentWindowDynamic )
                  pPrecastRefPointButton.ToolTip = ProvideToolTipExtension.PlaceHolderString ;
                _initializeContentControlOnly( pPrecastRefPointButton, m_pItemToProcess) ;
                pOwningParent.Children.Add(pPrecastRefPointButton);
                GC.KeepAlive(this) ;
        }
        
        /// <summary>
        /// Controls of this kind, and the two kinds below it, get no initialization from this
        /// visitor.
        /// </summary>
        public void visit(BelteTix.UniDataViewControl pUniDataViewControl)
        {
        }
        public void visit(LanveNix.WpfUniDataViewControl pHostedWpfUniDataViewControl)
        {
        }
        
        public void visit(BelteTix.DormerioLineTypeByLayerComboBox pLineTypeComboBox)
        {
        }
        
        public unsafe void visit(BelteTix.DormerioRefPointButton pRefPointButton)
        {
                Canvas pOwningParent = _getCanvasToAddControlInto(m_pItemToProcess) ;
                
                BelteTix.CNemMaskeWpfWindow.AssignData(pRefPointButton, m_pItemToProcess) ;
                
                if( !m_IsParentWindowDynamic )
                  pRefPointButton.ToolTip = ProvideToolTipExtension.PlaceHolderString ;
                _initializeContentControlOnly( pRefPointButton, m_pItemToProcess) ;
                pOwningParent.Children.Add(pRefPointButton);
                GC.KeepAlive(this) ;
        }


		/// <summary>
        /// default constructor
        /// </summary>
		unsafe private CNemWpfInitControlVisitor()
		{
				m_pItemToProcess = null;
				m_pTheOnlyTabControl = null;
				m_IsParentWindowDynamic = false;

				// The same size, 312, is passed to delete both in the failure path below and in
				// FreeItemToProcess.
				ALLWIN_DlgItemTemplate* pMemory = (ALLWIN_DlgItemTemplate*)Module1.@new(312);
				ALLWIN_DlgItemTemplate* pItem = null;
				bool bConstructed = false;
				try
				{
						if (pMemory != null)
								pItem = Module1.ConstructDlgItemTemplate(pMemory);
						bConstructed = true;
				}
				finally
				{
						// If ConstructDlgItemTemplate throws, the raw memory is released here
						// before the exception leaves the constructor.
						if (!bConstructed)
								Module1.delete(pMemory, 312);
				}
				m_pItemToProcess = pItem;
		}

        private void Destroy()
        {
            FreeItemToProcess();
        }

        /// <summary>
        /// Frees the native dialog item template
        /// </summary>
        private unsafe void FreeItemToProcess()
        {
            ALLWIN_DlgItemTemplate *pTpl = m_pItemToProcess ;
            if (pTpl != null)
            {
                Module1.DestructDlgItemTemplate(pTpl) ;
                Module1.delete(pTpl, 312) ;
            }
            // Resetting to null makes later calls do nothing, so Dispose followed by the finalizer
            // cannot free the template twice.
            m_pItemToProcess = null ;
        }

        ~CNemWpfInitControlVisitor()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose( bool disposing)
        {
            
            // Both branches end in FreeItemToProcess, so explicit disposal and finalization
            // release the same native memory.
            if (disposing)
            {
                Destroy();
            }
            else
            {
                FreeItemToProcess();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // The native template is already gone at this point, so the finalizer is suppressed.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
