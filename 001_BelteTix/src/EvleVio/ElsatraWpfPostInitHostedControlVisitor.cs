using System;
using BelteTix;
using LanveNix;

namespace EvleVio
{
    /// <summary>
    /// Visitor with one visit overload per control kind. Calling accept on a control selects the
    /// overload for that control's runtime type. Any new control kind added to
    /// INemMaskeWpfVisitor needs its overload here, even if the overload does nothing.
    /// </summary>
    internal sealed class ElsatraWpfPostInitHostedControlVisitor : INemMaskeWpfVisitor, IDisposable
    {
        /// <summary>
        /// One instance serves every dialog, so anything stored in its fields is shared across
        /// dialogs.
        /// </summary>
        private static ElsatraWpfPostInitHostedControlVisitor m_pTheInstance;

        #region public functions

        /// <summary>
        /// Return the instance of the ElsatraWpfPostInitHostedControlVisitor
        /// </summary>
        public static ElsatraWpfPostInitHostedControlVisitor instance ()
        {
            // The instance is created on the first call. Every later call returns that same
            // object.
            if (m_pTheInstance == null)
                m_pTheInstance = new ElsatraWpfPostInitHostedControlVisitor ();

            return m_pTheInstance;
        }

        /// <summary>
        /// Postinit for all hosted controls
        /// </summary>
        /// <param name="pControl">The item to perform the postinit for</param>
        /// <param name="pInitArgs">The initargs, passed to the Initialize method of the hosted control</param>
        public void HostedControlsPostInitialize (INemMaskeWpfControl pControl,
                                                  object []           pInitArgs)
        {
            // The arguments are stored on the shared instance before dispatch, so they are
            // available while this call's visit runs. Each call replaces the arguments from the
            // previous call, and they are not cleared afterwards.
            m_pInitArgs = pInitArgs;

            // A null control visits nothing, but the arguments given with it are still stored and
            // stay until the next call.
            if (pControl != null)
                pControl.accept (this);
        }

        #endregion

        #region constructor

        /// <summary>
        /// The constructor is private, so instance() is the only way to get this visitor.
        /// </summary>
        private ElsatraWpfPostInitHostedControlVisitor ()
        {
        }

        #endregion

        #region visitors

        /******************* Visitors for the extended controls *******************/

        /// <summary>
        /// PositionNumberRefPointButton does not need to be initialized
        /// </summary>
        /// <param name="pPositionNumberRefPointButton">the PositionNumberRefPointButton</param>
        public void visit (PositionNumberRefPointButton pPositionNumberRefPointButton)
        {
        }

        /// <summary>
        /// PrecastRefPointButton does not need to be initialized
        /// </summary>
        /// <param name="pPrecastRefPointButton">the PrecastRefPointButton</param>
        public void visit (PrecastRefPointButton pPrecastRefPointButton)
        {
        }

        /// <summary>
        /// UniDataViewControl does not need to be initialized
        /// </summary>
        /// <param name="pUniDataViewControl">the UniDataViewControl</param>
        public void visit (UniDataViewControl pUniDataViewControl)
        {
        }

        /// <summary>
        /// FaceStyleTreeControl does not need to be initialized since all necessary initializing is done
        /// within the control itself
        /// </summary>
        /// <param name="pFaceStyleTreeControl">the FaceStyleTreeControl</param>
        public void visit (DormerioFaceStyleTreeControl pFaceStyleTreeControl)
        {
        }

        /// <summary>
        /// GridControl does not need to be initialized
        /// </summary>
        /// <param name="pGridControl">the GridControl</param>
        public void visit (DormerioGridControl pGridControl)
        {
        }

        /// <summary>
        /// AdaptiveListBox does not need to be initialized
        /// </summary>
        /// <param name="pAdaptiveListBox">the pAdaptiveListBox</param>
        public void visit (DormerioAdaptiveListBox pAdaptiveListBox)
        {
        }

        /// <summary>
        /// Slider does not need to be initialized
        /// </summary>
        /// <param name="pSlider">the Slider</param>
        public void visit (DormerioSlider pSlider)
        {
        }

        /// <summary>
        /// ScrollBar does not need to be initialized
        /// </summary>
        /// <param name="pScrollBar">the Scrollbar</param>
        public void visit (DormerioScrollBar pScrollBar)
        {
        }

        /// <summary>
        /// TabControl does not need to be initialized
        /// </summary>
        /// <param name="pTabControl">the TabControl</param>
        public void visit (DormerioTabControl pTabControl)
        {
        }

        /// <summary>
        /// RadioButton does not need to be initialized
        /// </summary>
        /// <param name="pRadioButton">the RadioButton</param>
        public void visit (DormerioRadioButton pRadioButton)
        {
        }

        /// <summary>
        /// ComboBox does not need to be initialized
        /// </summary>
        /// <param name="pComboBox">the ComboBox</param>
        public void visit (DormerioComboBox pComboBox)
        {
        }

        /// <summary>
        /// ListBox does not need to be initialized
        /// </summary>
        /// <param name="pListBox">the ListBox</param>
        public void visit (DormerioListBox pListBox)
        {
        }

        /// <summary>
        /// GroupBox does not need to be initialized
        /// </summary>
        /// <param name="pGroupBox">the GroupBox</param>
        public void visit (DormerioGroupBox pGroupBox)
        {
        }

        /// <summary>
        /// Label does not need to be initialized
        /// </summary>
        /// <param name="pLabel">the Label</param>
        public void visit (DormerioLabel pLabel)
        {
        }

        /// <summary>
        /// Checkbox does not need to be initialized
        /// </summary>
        /// <param name="pCheckbox">the Checkbox</param>
        public void visit (DormerioCheckBox pCheckbox)
        {
        }

        /// <summary>
        /// Image does not need to be initialized
        /// </summary>
        /// <param name="pGdiImage">the Image</param>
        public void visit (DormerioImage pGdiImage)
        {
        }

        /// <summary>
        /// Initialize the hosted UniDataViewControl
        /// </summary>
        /// <param name="pHostedWpfUniDataViewControl">the UniDataViewControl</param>
        public void visit (WpfUniDataViewControl pHostedWpfUniDataViewControl)
        {
            // This is the only overload that does any work. Every other control kind returns
            // without changing anything. InitializeControl is called without the stored init
            // arguments.
            pHostedWpfUniDataViewControl.InitializeControl ();
        }

        /// <summary>
        /// SymbolSizeComboBox does not need to be initialized
        /// </summary>
        /// <param name="pSymbolComboBox">the SymbolSizeComboBox</param>
        public void visit (DormerioSymbolSizeComboBox pSymbolComboBox)
        {
        }

        /// <summary>
        /// SymbolComboBox does not need to be initialized
        /// </summary>
        /// <param name="pSymbolSizeComboBox">the SymbolComboBox</param>
        public void visit (DormerioSymbolComboBox pSymbolSizeComboBox)
        {
        }

        /// <summary>
        /// ScaleComboBox does not need to be initialized
        /// </summary>
        /// <param name="pScaleComboBox">the ScaleComboBox</param>
        public void visit (DormerioScaleComboBox pScaleComboBox)
        {
        }

        /// <summary>
        /// LayerComboBox does not need to be initialized
        /// </summary>
        /// <param name="pLayerComboBox">the LayerComboBox</param>
        public void visit (DormerioLayerComboBox pLayerComboBox)
        {
        }

        /// <summary>
        /// FillingComboBox does not need to be initialized
        /// </summary>
        /// <param name="pFillingComboBox">the FillingComboBox</param>
        public void visit (DormerioFillingComboBox pFillingComboBox)
        {
        }

        /// <summary>
        /// HatchingComboBox does not need to be initialized
        /// </summary>
        /// <param name="pHatchingComboBox">the HatchingComboBox</param>
        public void visit (DormerioHatchingComboBox pHatchingComboBox)
        {
        }

        /// <summary>
        /// LineThicknessComboBox does not need to be initialized
        /// </summary>
        /// <param name="pLineThicknessComboBox">the LineThicknessComboBox</param>
        public void visit (DormerioLineThicknessComboBox pLineThicknessComboBox)
        {
        }

        /// <summary>
        /// LineTypeByLayerComboBox does not need to be initialized
        /// </summary>
        /// <param name="pLineTypeComboBox">the LineTypeByLayerComboBox</param>
        public void visit (DormerioLineTypeByLayerComboBox pLineTypeComboBox)
        {
        }

        /// <summary>
        /// LineTypeComboBox does not need to be initialized
        /// </summary>
        /// <param name="pLineTypeComboBox">the LineTypeComboBox</param>
        public void visit (DormerioLineTypeComboBox pLineTypeComboBox)
        {
        }

        /// <summary>
        /// PatternComboBox does not need to be initialized
        /// </summary>
        /// <param name="pPatternComboBox">the PatternComboBox</param>
        public void visit (DormerioPatternComboBox pPatternComboBox)
        {
        }

        /// <summary>
        /// ColorComboBox does not need to be initialized
        /// </summary>
        /// <param name="pColorComboBox">the ColorComboBox</param>    
        public void visit (DormerioColorComboBox pColorComboBox)
        {
        }

        /// <summary>
        /// TextBoxNum does not need to be initialized
        /// </summary>
        /// <param name="pTextBox">the TextBoxNum</param>    
        public void visit (DormerioEditBox pTextBox)
        {
        }

        /// <summary>
        /// TextBox does not need to be initialized
        /// </summary>
        /// <param name="pTextBox">the TextBox</param>    
        public void visit (DormerioTextBox pTextBox)
        {
        }

        /// <summary>
        /// ToggleButton does not need to be initialized
        /// </summary>
        /// <param name="pToggleButton">the ToggleButton</param>    
        public void visit (DormerioToggleButton pToggleButton)
        {
        }

        /******************* Visitors for the MaskeWpf controls *******************/

        /// <summary>
        /// RefPointButton does not need to be initialized
        /// </summary>
        /// <param name="pRefPointButton">the RefPointButton</param>
        public void visit (DormerioRefPointButton pRefPointButton)
        {
        }

        /// <summary>
        /// ResourceButton does not need to be initialized
        /// </summary>
        /// <param name="pResourceButton">the ResourceButton</param>
        public void visit (DormerioResourceButton pResourceButton)
        {
        }

        /// <summary>
        /// Button does not need to be initialized
        /// </summary>
        /// <param name="pButton">the button</param>
        public void visit (DormerioButton pButton)
        {
        }

        #endregion

        #region private variables

        /// <summary>
        /// This field holds the arguments from the most recent HostedControlsPostInitialize call.
        /// It stays null until the first call.
        /// </summary>
        private object [] m_pInitArgs = null;
        #endregion

        #region others

        #region destructor / IDisposable

        private void ReleaseResources ()
        {
        }
  
        protected void Dispose (bool disposing)
        {
            // Resources are released only on an explicit Dispose. The disposing == false path does
            // nothing.
            if (disposing)
                ReleaseResources ();
        }

        /// <summary>
        /// Free all resources
        /// </summary>
        public void Dispose ()
        {
            Dispose (true);
            // This follows the standard dispose pattern. After an explicit Dispose, the runtime is
            // told not to finalize this object.
            GC.SuppressFinalize (this);
        }
    #endregion

    #endregion
    }
}
