/*
 * An abstract in-place list base for combo boxes whose value can come from a layer. A
 * ByLayerForwarder takes the control's type code, a layer number and the own-by-layer flags,
 * decides whether the control shows a converted id, and supplies that id. The results are
 * published as IsConvertedID, ConvertedID and the toggling ChangeOfThisVariableFiresImageRedraw,
 * which SetByLayerBindings binds one-way onto an item. The layer number comes from
 * SetOwnLayerNumber when SetHasOwnLayerNumber is on, and from Module1.klgaln() otherwise. Callers
 * set the layer data first and then call one of the InvalidateVisual methods.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using BelteTix;

[RequiresResources(4)]
public abstract class DormerioByLayerComboBox : WPFInPlaceList, IWpfControlInitObjectConsumer
{
    /// <summary>
    /// The type code is passed to every forwarder call. In design mode the forwarder stays null, so
    /// HasConvertedID gives false and GetConvertedID gives 0. The finally block disposes the base
    /// only when an exception escapes before success is set.
    /// </summary>
    public DormerioByLayerComboBox(int Type) : base()
    {
        m_Type = Type;
        m_bHasOwnByLayer = false;
        m_bOwnByLayer = false;
        m_bHasOwnLayerNumber = false;
        m_OwnLayerNr = 0;

        bool success = false;
        try
        {
            IgnoreByLayer = false;
            IsConvertedID = false;
            ConvertedID = 0;
            ChangeOfThisVariableFiresImageRedraw = false;

            // don't do logic stuff in design mode
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                success = true; // by returning, we 'skip' the try-and-commit Menchanism => but this is absolutely legal
                return;
            }
            m_pByLayerForwarder = new NativeCallForwarders.ByLayerForwarder();
            success = true;
        }
        finally
        {
            if (!success)
                base.Dispose(true);
        }
    }

    /// <summary>
    /// Any change of the init object refreshes the item properties.
    /// </summary>
    public virtual void OnInitObjectChanged(WpfControlInitObject pOldValue, WpfControlInitObject pNewValue)
    {
        this.refreshItemProperties();
    }

    #region dependency properties

    // ---------------------------------------------------------------------
    public Boolean IgnoreByLayer
    {
        // This is a plain field-backed property. While it is true, HasConvertedID gives false, so
        // InvalidateVisualBecauseOfByLayer keeps the control enabled.
        [return: MarshalAs(UnmanagedType.U1)]
        get { return m_bIgnoreByLayer; }

        [param: MarshalAs(UnmanagedType.U1)]
        set { m_bIgnoreByLayer = value; }
    }

    // ---------------------------------------------------------------------
    public static DependencyProperty IsConvertedIDProperty = DependencyProperty.Register("IsConvertedID", typeof(Boolean), typeof(DormerioByLayerComboBox));

    // ---------------------------------------------------------------------
    public Boolean IsConvertedID
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get { return (Boolean)GetValue(IsConvertedIDProperty); }
                    
        [param: MarshalAs(UnmanagedType.U1)]
        set { SetValue(IsConvertedIDProperty, value); }
    }

    // ---------------------------------------------------------------------
    public static DependencyProperty ConvertedIDProperty = DependencyProperty.Register("ConvertedID", typeof(int), typeof(DormerioByLayerComboBox));

    // ---------------------------------------------------------------------
    public int ConvertedID
    {
        get { return (int)GetValue(ConvertedIDProperty); }

        set { SetValue(ConvertedIDProperty, value); }
    }

    // ---------------------------------------------------------------------
    public static DependencyProperty ChangeOfThisVariableFiresImageRedrawProperty = DependencyProperty.Register("ChangeOfThisVariableFiresImageRedraw", typeof(Boolean), typeof(DormerioByLayerComboBox));

    // ---------------------------------------------------------------------
    public Boolean ChangeOfThisVariableFiresImageRedraw
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get { return (Boolean)GetValue(ChangeOfThisVariableFiresImageRedrawProperty); }

        [param: MarshalAs(UnmanagedType.U1)]
        set { SetValue(ChangeOfThisVariableFiresImageRedrawProperty, value); }
    }
    #endregion


    #region ByLayerSpecificMethods

    private Boolean m_bIgnoreByLayer;

    private int m_Type;

    private NativeCallForwarders.ByLayerForwarder m_pByLayerForwarder;

    /// <summary>
    /// m_bOwnByLayer becomes true on every call, even for false, and no shown code sets it back.
    /// Both flags reach the forwarder.
    /// </summary>
    public void SetHasOwnByLayer([MarshalAs(UnmanagedType.U1)] bool bSet)
    {
        m_bHasOwnByLayer = bSet;
        m_bOwnByLayer = true;
    }

    public void SetHasOwnLayerNumber([MarshalAs(UnmanagedType.U1)] bool bSet)
    {
        m_bHasOwnLayerNumber = bSet;
    }

    public void SetOwnLayerNumber(int LayerNr)
    {
        m_OwnLayerNr = LayerNr;
    }

    /// <summary>
    /// Shows the items as they look on the given layer: with isUsedByLayer the by-layer item takes
    /// the layer's value. The items are redrawn once the control has its init object.
    /// </summary>
    public void UpdateItemUpToSelectedLayer(int layerNumber, [MarshalAs(UnmanagedType.U1)] bool isUsedByLayer)
    {
        SetHasOwnLayerNumber(true);
        SetOwnLayerNumber(layerNumber);
        SetHasOwnByLayer(isUsedByLayer);
        // Without an init object, only the layer data is stored.
        if (DormerioDialog.GetWpfControlInitObject(this) != null)
            InvalidateVisualBecauseOfByLayer();
    }

    /// <summary>
    /// Needs an init object for this control, because pInit is used without a check; a converted id
    /// disables the control, otherwise it is enabled.
    /// </summary>
    public void InvalidateVisualBecauseOfByLayer()
    {
        WpfControlInitObject pInit = DormerioDialog.GetWpfControlInitObject(this);

        Boolean hasConvertedID = HasConvertedID();

        // A converted id disables the control, so the user cannot change a value that comes from
        // the layer.
        IsConvertedID = hasConvertedID;
        if (hasConvertedID)
            this.IsEnabled = false;
        else
            this.IsEnabled = true;

        // A zero pointer or a missing forwarder makes ConvertedID 0.
        IntPtr ptrArrayData = pInit.DormerioArrayDataPointer;
        ConvertedID = GetConvertedID(ptrArrayData);
        
        // Flipping the flag gives bound items a change on every call, even when IsConvertedID and
        // ConvertedID keep their values.
        ChangeOfThisVariableFiresImageRedraw = !ChangeOfThisVariableFiresImageRedraw;
    }

    /// <summary>
    /// This variant does not use the forwarder's answer for enabling. It disables only when both
    /// the own-by-layer and own-layer-number flags are true, and it takes ConvertedID straight from
    /// the caller. For example, after UpdateItemUpToSelectedLayer(3, true), a call with id 12
    /// disables the control and sets ConvertedID to 12.
    /// </summary>
    public void InvalidateVisualBecauseOfByLayerWithoutArrayData(int IDPenStrokeColor)
    {
        bool bIsByLayer = true;
        Boolean hasConvertedID = HasConvertedID();
        IsConvertedID = hasConvertedID;

        if (m_bHasOwnByLayer == bIsByLayer && m_bHasOwnLayerNumber == bIsByLayer)
            this.IsEnabled = false;
        else
            this.IsEnabled = true;

        ConvertedID = IDPenStrokeColor;

        ChangeOfThisVariableFiresImageRedraw = !ChangeOfThisVariableFiresImageRedraw;
    }

    protected void SetByLayerBindings(DormerioItemsControlByLayerItem pItem)
    {
        // These three one-way bindings make the item follow the values that the InvalidateVisual
        // methods set on this control.
        Binding b = new Binding("IsConvertedID");
        if (b != null)
        {
            b.Source = this;
            b.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(pItem, DormerioItemsControlByLayerItem.IsConvertedIDProperty, b);

            Binding b1 = new Binding("ConvertedID");
            if (b1 == null)
                {
                    GC.KeepAlive(this);
                    return;
                }
                
            b1.Source = this;
            b1.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(pItem, DormerioItemsControlByLayerItem.ConvertedIDProperty, b1);

            Binding b2 = new Binding("ChangeOfThisVariableFiresImageRedraw");
            if (b2 == null)
                {
                    GC.KeepAlive(this);
                    return;
                }
                
            b2.Source = this;
            b2.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(pItem, DormerioItemsControlByLayerItem.ChangeOfThisVariableFiresImageRedrawProperty, b2);
            GC.KeepAlive(this);
        }
    }


    [return: MarshalAs(UnmanagedType.U1)]
    private Boolean HasConvertedID()
    {
        // The result is false when by-layer handling is ignored or no forwarder exists.
        // GC.KeepAlive keeps this object reachable until the forwarder call has returned.
        if (!m_bIgnoreByLayer)
        {
            if (m_pByLayerForwarder != null)
            {
                Boolean isByLayerID = m_pByLayerForwarder.GetIsByLayerID(m_Type, GetLayerNumber(), HasOwnByLayer(), m_bOwnByLayer);
                GC.KeepAlive(this);
                return isByLayerID;
            }
        }
        return false;
    }

    #region WinMethods
    private int GetConvertedID(System.IntPtr ptrArrayData)
    {
        if (m_pByLayerForwarder != null && ptrArrayData != IntPtr.Zero)
        {
            // The id is looked up in the array data for this control's type and effective layer
            // number.
            int byLayerID = m_pByLayerForwarder.GetByLayerID(ptrArrayData, m_Type, GetLayerNumber());
            GC.KeepAlive(this);
            return byLayerID;
        }
        GC.KeepAlive(this);
        return 0;
    }

    #endregion WinMethods

    private Boolean m_bHasOwnByLayer;
    private Boolean m_bOwnByLayer;

    [return: MarshalAs(UnmanagedType.U1)]
    private Boolean HasOwnByLayer()
    {
        // The result is true only when the flag is set and the effective layer number is non-zero;
        // for example, an own layer number of 0 gives false.
        if (!m_bHasOwnByLayer)
        {
            return false;
        }
        return GetLayerNumber() != 0;
    }

    private Boolean m_bHasOwnLayerNumber;
    private int m_OwnLayerNr;

    /// <summary>
    /// If you can, use following macro to get the layer number: 
    /// klgaln(); is defined as ('*((int*) (LINE_NOV+LAYER_NR))')
    /// In most situations, currently, this should work (Dormerio 2009)
    /// normally, it is better (perhaps) to retrieve the layer number: int InpBlock.nLayerNo. 
    /// </summary>
    private int GetLayerNumber()
    {
        // this overrides the retrieved information from kaltsg-memory
        if (m_bHasOwnLayerNumber)
        {
            return m_OwnLayerNr;
        }

        // Without an own layer number, the value comes from Module1.klgaln().
        int klgaln = Module1.klgaln();
        GC.KeepAlive(this);
        return klgaln;
    }

    #endregion ByLayerSpecificMethods
}
