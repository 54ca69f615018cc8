/*
 * Static helpers that let native interop code query and drive WPF controls. They draw a small
 * frozen target icon and test an object's runtime type. They also walk up the visual or logical
 * tree to the nearest control of a given type, bind a layer combo box to a grid data item, and
 * hand native data pointers to data-view controls found by two numbers. Most type tests return
 * true exactly when an as-cast succeeds, so null input gives false. The unsafe members only copy,
 * cast or dereference native pointers and pass them on; none of these members keeps state of its
 * own, so no call order is required among them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using TorvaRio;
using BelteTix;
using LanveNix;
using WpfCustomControls;
using WpfGuiHelpers;

internal partial class Module1
{
    /// <summary>
    /// Builds a target icon from a circle of radius 10 centred at (10,10) crossed by a diagonal
    /// from (3,3) to (17,17). Both shapes are stroked with a 3-unit red pen and have no fill.
    /// Freezing the pen and the image makes them read-only and usable from any thread in WPF, so
    /// the one returned image can be shared by several controls. The stroke reaches half the pen
    /// width past the geometry, so the drawn bounds are about 23 units square rather than 20.
    /// </summary>
    internal static DrawingImage CreateTargetDrawingImage()
    {
        GeometryDrawing drawing;
        GeometryGroup geometryGroup = new GeometryGroup();
        // circleChildren and lineChildren below both name the same geometryGroup.Children
        // collection, so the circle and the line end up in one group and are drawn with the one
        // pen.
        GeometryCollection circleChildren = geometryGroup.Children;
        DrawingImage image;
        Pen pen;
        LineGeometry line;
        EllipseGeometry circle;
        circle = new EllipseGeometry(new Point(10, 10), 10, 10);
        circleChildren.Add(circle);
        GeometryCollection lineChildren = geometryGroup.Children;
        line = new LineGeometry(new Point(3, 3), new Point(17, 17));
        lineChildren.Add(line);
        drawing = new GeometryDrawing();
        drawing.Geometry = geometryGroup;
        pen = new Pen(Brushes.Red, 3);
        pen.Freeze();
        drawing.Pen = pen;
        // A DrawingImage takes its width and height from the drawing's bounds, so no size is set
        // here.
        image = new DrawingImage(drawing);
        image.Freeze();
        return image;
    }

    /// <summary>
    /// MarshalAs U1 passes the bool to native callers as a single byte, as on every bool member
    /// here. The result is true only for a DrawingImage; a null argument gives false because the
    /// as-cast yields null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDrawingImage(ImageSource imageSource)
    {
        int result;

        if (imageSource as DrawingImage == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// True only for a DormerioItemsControlResourceImageItem; any other IDormerioImageDrawer and
    /// null give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsResourceImageItem(IDormerioImageDrawer imageDrawer)
    {
        int result;

        if (imageDrawer as DormerioItemsControlResourceImageItem == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Tests for the INemMaskeWpfControl interface rather than a class, so any element implementing
    /// it counts.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNemMaskeWpfControl(DependencyObject element)
    {
        int result;

        if (element as INemMaskeWpfControl == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Creates a native bitmap with the Win32 CreateBitmap call from width, height, plane count,
    /// bits per pixel and the pixel buffer lpBits. It then passes the new handle, with bitmap
    /// viewed as a CGdiObject, to apbf and returns apbf's result. Example: 16, 16, 1 and 32 ask for
    /// a 16 by 16 bitmap with one plane at 32 bits per pixel, so lpBits must hold 16 * 16 * 4 =
    /// 1024 bytes.
    /// </summary>
    internal static unsafe int CreateBitmapObject(CBitmap* bitmap, int nWidth, int nHeight, uint nPlanes, uint nBitcount, void* lpBits)
    {
        return apbf((CGdiObject*)bitmap, (void*)CreateBitmap(nWidth, nHeight, nPlanes, nBitcount, lpBits));
    }

    /// <summary>
    /// Forwards to Win32 GetObjectW, which writes at most c bytes describing the GDI object h into
    /// pv and returns the count of bytes written, or 0 on failure.
    /// </summary>
    internal static unsafe int GetObject(void* h, int c, void* pv)
    {
        return GetObjectW(h, c, pv);
    }

    /// <summary>
    /// Hands the raw bitmap handle to apjr and treats the returned pointer as a CBitmap; no check
    /// is made here.
    /// </summary>
    internal static unsafe CBitmap* ToCBitmap(HBITMAP__* hBitmap)
    {
        return (CBitmap*)apjr((void*)hBitmap);
    }

    /// <summary>
    /// Returns the given address unchanged and ignores size and tag, so an object built here lives
    /// in memory the caller already holds. The matching delete overloads below take no action.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong size, void* _Where, PlacementTraitsBi.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// pItemsList must not be null whenever pItem is a DormerioItemsControlItemBase. Other items are
    /// skipped, so the list receives only item bases.
    /// </summary>
    internal static unsafe void AddItemBaseToList(List<DormerioItemsControlItemBase>? pItemsList, DependencyObject pItem)
    {
        DormerioItemsControlItemBase itemBase = pItem as DormerioItemsControlItemBase;
        if (itemBase != null)
        {
            pItemsList.Add(itemBase);
        }
    }

    /// <summary>
    /// True only when the popup's tree has a selected DormerioFaceStyleTreeControlItem with at least
    /// one child. A null tree, no selection or any other item type gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasSelectedFaceStyleChildren(TreeView? treeViewInPopup)
    {
        // Starts false, so every way out without a match (null tree, no selection, other item
        // type, empty Items) reports no children.
        bool hasChildren = false;

        if (treeViewInPopup != null && treeViewInPopup.SelectedItem != null)
        {
            DormerioFaceStyleTreeControlItem selectedItem = treeViewInPopup.SelectedItem as DormerioFaceStyleTreeControlItem;
            if (selectedItem != null)
            {
                bool result;
                // A count of 0 keeps the initial false; a count of 1 or more sets true.
                if (selectedItem.Items.Count <= 0)
                {
                    result = hasChildren;
                }
                else
                {
                    result = true;
                }

                hasChildren = result;
            }
        }
        return hasChildren;
    }

    /// <summary>
    /// Reads the first pointer-sized value stored in the box and returns it as a double pointer;
    /// _Dst must point at readable memory.
    /// </summary>
    internal static unsafe double* DereferenceLong(std2.PointerValueBox* _Dst)
    {
        return *(double**)_Dst;
    }

    /// <summary>
    /// Returns its argument unchanged, as do the other PassThrough members below.
    /// </summary>
    internal static unsafe std2.PointerValueBox* PassThroughBbbPointer(std2.PointerValueBox* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Neither box is read or written.
    /// </summary>
    internal static unsafe void NoOpCopy(std2.PointerBkdBox* _Left, std2.PointerBkdBox* _Right)
    {
    }

    internal static unsafe Functors.FunctorHandle* PassThroughFunctorPointer(Functors.FunctorHandle* _Arg)
    {
        return _Arg;
    }

    internal static unsafe StOldDialogCallbackHelper** PassThroughCallbackHelper(StOldDialogCallbackHelper** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.PointerBkdBox* PassThroughBkdPointer(std2.PointerBkdBox* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Drops the tag and forwards both buffers and the operation to amvm; the overload below with a
    /// boost.dnt tag does the same.
    /// </summary>
    internal static unsafe void InvokeFunctionManager(boost.detail.function.function_buffer* in_buffer, boost.detail.function.function_buffer* out_buffer, boost.detail.function.functor_manager_operation_type op, boost.detail.function.function_obj_tag tag)
    {
        amvm(in_buffer, out_buffer, op);
    }

    /// <summary>
    /// Reinterprets the pointer without conversion or check; the result holds the same address.
    /// </summary>
    internal static unsafe Functors.FunctorHandle* CastToFunctorPointer(std2.FunctorCastSource* _Func)
    {
        return (Functors.FunctorHandle*)_Func;
    }

    internal static unsafe void InvokeFunctionManager(boost.detail.function.function_buffer* in_buffer, boost.detail.function.function_buffer* out_buffer, boost.detail.function.functor_manager_operation_type op, boost.dnt tag)
    {
        amvm(in_buffer, out_buffer, op);
    }

    /// <summary>
    /// Returns _Tid and ignores _Ut.
    /// </summary>
    internal static unsafe StOldDialogCallbackHelper** PassThroughCallbackHelperWithTag(StOldDialogCallbackHelper** _Tid, std2.TagPointerBox* _Ut)
    {
        return _Tid;
    }

    /// <summary>
    /// Same address, new pointer type.
    /// </summary>
    internal static unsafe std2.TupleBnh* CastToBnhPointer(std2.TupleSource* _Tuple)
    {
        return (std2.TupleBnh*)_Tuple;
    }

    /// <summary>
    /// Ignores _Tid and returns the pointer stored at the address _Ut.
    /// </summary>
    internal static unsafe std2.DereferencedValue* DereferenceBshValue(std2.TupleBnh* _Tid, std2.TagPointerBox* _Ut)
    {
        return *(std2.DereferencedValue**)_Ut;
    }

    /// <summary>
    /// Forwards the functor, the address of the helper pointer and the value to amvy in the same
    /// order.
    /// </summary>
    internal static unsafe void CallFunctionInvoker(Functors.FunctorHandle* _Func, StOldDialogCallbackHelper** _Intf, std2.DereferencedValue* _Projection)
    {
        amvy(_Func, _Intf, _Projection);
    }

    /// <summary>
    /// Copies the helper pointer that _Arg refers to into the first pointer-sized slot of block,
    /// overwriting what was there, and returns block. Example: if *_Arg holds helper H, afterwards
    /// the first slot of block also holds H, and both refer to the same helper.
    /// </summary>
    internal static unsafe std2.SizedBlock02* AssignCallbackHelper(std2.SizedBlock02* block, StOldDialogCallbackHelper** _Arg)
    {
        *(StOldDialogCallbackHelper**)block = *_Arg;
        return block;
    }

    internal static unsafe StOldDialogCallbackHelper** PassThroughCallbackHelperTag(StOldDialogCallbackHelper** _Tid, std2.TagPointerBox* tag)
    {
        return _Tid;
    }

    /// <summary>
    /// Same read as DereferenceBshValue; the tuple argument is ignored.
    /// </summary>
    internal static unsafe std2.DereferencedValue* DereferenceBshTag(std2.TupleBnh* tuple, std2.TagPointerBox* _Ut)
    {
        return *(std2.DereferencedValue**)_Ut;
    }

    internal static unsafe std2.NativeRecord026* PassThroughDnuPointer(std2.NativeRecord026* o)
    {
        return o;
    }

    /// <summary>
    /// Returns the pointer stored at the address _Tuple.
    /// </summary>
    internal static unsafe std2.DereferencedValue* DereferenceBshPointer(std2.TagPointerBox* _Tuple)
    {
        return *(std2.DereferencedValue**)_Tuple;
    }

    /// <summary>
    /// Does nothing; memory placed by the PlacementNew with the same tag type is not released here.
    /// </summary>
    internal static unsafe void delete(void* memory, void* where, PlacementTraitsW.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, PlacementTraitsW.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Checks only for null; an empty ItemCollection still gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasItemCollection(ItemCollection items)
    {
        int result;

        if (items == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    internal static double DegreesToRadians(object AngleInDeg)
    {
        return Convert.ToDouble(AngleInDeg) * 2 * Math.PI / 360;
    }

    /// <summary>
    /// Walks up the visual tree and tests the start element itself first. It returns the first
    /// ComboBox met, or null when startElement is null or the root is passed without a match.
    /// Because the is test also matches subclasses, any type derived from ComboBox stops the walk
    /// too.
    /// </summary>
    internal static ComboBox? FindAncestorComboBox2(DependencyObject startElement)
    {
        DependencyObject? current;
        ComboBox? result = null;

        current = startElement;
        if (startElement != null)
        {
            // GetParent returns null above the root, which ends the loop; current is then null and
            // the as-cast below gives null.
            while (current != null && !(current is ComboBox))
            {
                current = VisualTreeHelper.GetParent(current);
            }

            result = current as ComboBox;
        }

        return result;
    }

    /// <summary>
    /// True only for a ContextMenu; any other IInputElement and null give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsContextMenu(IInputElement element)
    {
        int result;

        if (element as ContextMenu == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Same upward visual walk as the ComboBox search, stopping at the first DormerioSlider, with
    /// the start element counted as a candidate.
    /// </summary>
    internal static DormerioSlider? FindAncestorSlider(DependencyObject startElement)
    {
        DependencyObject? current;
        DormerioSlider? result = null;

        current = startElement;
        if (startElement != null)
        {
            // Each step moves one visual parent up, so the nearest slider wins over any farther
            // one.
            while (current != null && !(current is DormerioSlider))
            {
                current = VisualTreeHelper.GetParent(current);
            }

            result = current as DormerioSlider;
        }

        return result;
    }

    /// <summary>
    /// True only when the value is a DoubleBoxProperties; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDoubleBoxProperties(object value)
    {
        int result;

        if (value as DoubleBoxProperties == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// True only when the value is an IntegerBoxProperties; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsIntegerBoxProperties(object value)
    {
        int result;

        if (value as IntegerBoxProperties == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// True only when the value is a Point3D of the type in scope here; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPoint3D(object value)
    {
        int result;

        if (value as Point3D == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Same upward visual walk, stopping at the first DormerioConfigurableScaleComboBox.
    /// </summary>
    internal static DormerioConfigurableScaleComboBox? FindAncestorScaleComboBox(DependencyObject startElement)
    {
        DependencyObject? current;
        DormerioConfigurableScaleComboBox? result = null;

        current = startElement;
        if (startElement != null)
        {
            // As with the slider search, the nearest matching ancestor is returned, or null if
            // none.
            while (current != null && !(current is DormerioConfigurableScaleComboBox))
            {
                current = VisualTreeHelper.GetParent(current);
            }

            result = current as DormerioConfigurableScaleComboBox;
        }

        return result;
    }

    /// <summary>
    /// Same upward visual walk, stopping at the first DormerioEditComboBox.
    /// </summary>
    internal static DormerioEditComboBox? FindAncestorEditComboBox(DependencyObject startElement)
    {
        DependencyObject? current;
        DormerioEditComboBox? result = null;

        current = startElement;
        if (startElement != null)
        {
            while (current != null && !(current is DormerioEditComboBox))
            {
                current = VisualTreeHelper.GetParent(current);
            }

            result = current as DormerioEditComboBox;
        }

        return result;
    }

    /// <summary>
    /// True only for a DormerioDialog, including subclasses.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDialog(DependencyObject element)
    {
        int result;

        if (element as DormerioDialog == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    internal static unsafe void delete(void* memory, void* where, PlacementTraitsBn.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, PlacementTraitsBn.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Views values as a SELECTBITMAP_t at the same address, passes it to anav, and returns the
    /// original pointer unchanged.
    /// </summary>
    internal static unsafe ALC_BitmapValues_t* SelectBitmapValues(ALC_BitmapValues_t* values)
    {
        SELECTBITMAP_t* selectBitmap = (SELECTBITMAP_t*)values;
        anav(selectBitmap);
        return values;
    }

    /// <summary>
    /// Same pattern as SelectBitmapValues, with the surface record passed to anax.
    /// </summary>
    internal static unsafe ALC_SurfaceValues_t* SelectSurfaceValues(ALC_SurfaceValues_t* values)
    {
        SELECTSURFACE_t* selectSurface = (SELECTSURFACE_t*)values;
        anax(selectSurface);
        return values;
    }

    /// <summary>
    /// Climbs the logical Parent chain from the control's parent and accepts a cell only when every
    /// step below it is a Panel. Example: a TextBox inside a StackPanel inside a Grid inside a
    /// DataGridCell returns that cell. If the TextBox's parent is the cell itself, or a non-Panel
    /// such as a Border sits between, the result is null. A sender that is not a Control also gives
    /// null.
    /// </summary>
    internal static DataGridCell? FindAncestorDataGridCell(object sender)
    {
        if (sender is Control control)
        {
            var panel = control.Parent as Panel;
            if (panel != null)
            {
                do
                {
                    // Checked before moving up, so the cell right above the current panel is found
                    // before a non-Panel parent ends the loop.
                    DataGridCell? result = panel.Parent as DataGridCell;
                    if (result != null)
                    {
                        return result;
                    }

                    panel = panel.Parent as Panel;
                }
                while (panel != null);
            }
        }

        return null;
    }

    /// <summary>
    /// Binds propertyForBinding on combo to the attribute whose name the data item returns for
    /// attribute number 141. Values flow one way, from item to combo. ByLayerUpdateConverter gets
    /// the combo itself as ConverterParameter, so each conversion has its target combo at hand.
    /// SetBinding replaces any binding already set on that property.
    /// </summary>
    internal static unsafe void BindByLayerComboBox(DormerioByLayerComboBox combo, DependencyProperty propertyForBinding, DormerioGridControlDataItem bindingSource)
    {
        Binding binding = new Binding(bindingSource.getAttributeName((AttributNr_t)141));
        if (binding != null)
        {
            binding.Source = bindingSource;
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new ByLayerUpdateConverter();
            binding.ConverterParameter = combo;
            BindingOperations.SetBinding(combo, propertyForBinding, binding);
        }
    }

    /// <summary>
    /// Thickness is a struct, so the padding is copied, edited and written back; setting
    /// element.Padding.Top directly would not compile. Left and Right are kept. Example: padding
    /// (4,2,4,2) becomes (4,0,4,0).
    /// </summary>
    internal static unsafe void ZeroVerticalPadding(Control element)
    {
        Thickness padding = element.Padding;
        padding.Top = 0;
        padding.Bottom = 0;
        element.Padding = padding;
    }

    /// <summary>
    /// True only for a DormerioDataGridLineThicknessComboBox; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLineThicknessComboBox(object value)
    {
        int result;

        if (value as DormerioDataGridLineThicknessComboBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// True only for a DormerioDataGridLineTypeComboBox; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLineTypeComboBox(object value)
    {
        int result;

        if (value as DormerioDataGridLineTypeComboBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// True only for a DormerioDataGridColorComboBox; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsColorComboBox(object value)
    {
        int result;

        if (value as DormerioDataGridColorComboBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// True for any non-null string, including an empty one; only null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasText(string text)
    {
        bool result;
        if (text != null)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Tests whether the list also implements IWpfControlInitObjectConsumer; a null list gives
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsWpfControlInitConsumer(WPFInPlaceList list)
    {
        int result;

        if (list as IWpfControlInitObjectConsumer == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Null check only; any non-null list gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasInPlaceList(WPFInPlaceList list)
    {
        int result;

        if (list == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// The Element members take a FrameworkElement, the Object members take object and the Visual
    /// members take a Visual. Each is true when the as-cast to its type succeeds, so subclasses
    /// count.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEditBox(TextBox textBox)
    {
        int result;

        if (textBox as DormerioEditBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCheckBoxElement(FrameworkElement element)
    {
        int result;

        if (element as CheckBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFaceStyleTreeControl(FrameworkElement element)
    {
        int result;

        if (element as DormerioFaceStyleTreeControl == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPlanDisplayTypeTreeControl(FrameworkElement element)
    {
        int result;

        if (element as DormerioPlanDisplayTypeTreeControl == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsScaleComboBoxElement(FrameworkElement element)
    {
        int result;

        if (element as DormerioConfigurableScaleComboBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEditComboBoxElement(FrameworkElement element)
    {
        int result;

        if (element as DormerioEditComboBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// True for every subclass of ComboBox as well, so a caller that needs a more specific combo
    /// type must test for that type before this one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsComboBoxElement(FrameworkElement element)
    {
        int result;

        if (element as ComboBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDataGridImageElement(FrameworkElement element)
    {
        int result;

        if (element as DormerioDataGridImage == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLabelElement(FrameworkElement element)
    {
        int result;

        if (element as Label == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDataGridTextBlockElement(FrameworkElement element)
    {
        int result;

        if (element as DormerioDataGridTextBlock == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsTextBoxElement(FrameworkElement element)
    {
        int result;

        if (element as TextBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// True only for a DormerioDataGridEmptyCell; any other UIElement gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDataGridEmptyCell(UIElement element)
    {
        int result;

        if (element as DormerioDataGridEmptyCell == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Matches any Control, which includes TextBox, ComboBox, CheckBox, Label and Button, so this
    /// is the broadest of the element checks.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsControlElement(FrameworkElement element)
    {
        int result;

        if (element as Control == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDataGridColumnItem(DataGridColumn column)
    {
        int result;

        if (column as DormerioDataGridColumn == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsButtonObject(object value)
    {
        int result;

        if (value as Button == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Matches any UIElement, so every control and visual element counts.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsUIElementObject(object value)
    {
        int result;

        if (value as UIElement == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInPlaceListObject(object value)
    {
        int result;

        if (value as WPFInPlaceList == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCheckBoxObject(object value)
    {
        int result;

        if (value as CheckBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDataGridTextBlockObject(object value)
    {
        int result;

        if (value as DormerioDataGridTextBlock == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDataGridImageObject(object value)
    {
        int result;

        if (value as DormerioDataGridImage == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsTextBoxObject(object value)
    {
        int result;

        if (value as TextBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// True only for a DataGridCell, including subclasses; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDataGridCell(DependencyObject element)
    {
        int result;

        if (element as DataGridCell == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsScrollBarVisual(Visual visual)
    {
        int result;

        if (visual as ScrollBar == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsTextBlockVisual(Visual visual)
    {
        int result;

        if (visual as TextBlock == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsColumnHeadersPresenter(Visual visual)
    {
        int result;

        if (visual as DataGridColumnHeadersPresenter == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsTextBoxVisual(Visual visual)
    {
        int result;

        if (visual as TextBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsComboBoxVisual(Visual visual)
    {
        int result;

        if (visual as ComboBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCheckBoxVisual(Visual visual)
    {
        int result;

        if (visual as CheckBox == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// True only for a DataGridCellsPresenter; other visuals and null give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCellsPresenter(Visual visual)
    {
        int result;

        if (visual as DataGridCellsPresenter == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    internal static unsafe void delete(void* memory, void* where, PlacementTraitsBm.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, PlacementTraitsBm.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// True only for a MenuItem, including subclasses; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsMenuItem(object value)
    {
        int result;

        if (value as MenuItem == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    internal static unsafe void delete(void* memory, void* where, PlacementTraitsCq.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, PlacementTraitsCq.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Maps a button status to a numeric code by its integer value plus 3, so statuses -3 to 18
    /// land on cases 0 to 21. Only the cases that assign a code change the result; the empty cases
    /// and values out of range return -1. Example: status 2 gives case 5 and code 115, status -3
    /// gives case 0 and code 30, status 4 gives case 7 and stays -1, and status 19 gives case 22,
    /// which has no label, so also -1.
    /// </summary>
    internal static int MapButtonStatusToCode(ButtonStatus buttonStatus)
    {
        int code = -1;

        int statusValue = (int)buttonStatus;
        // In the default unchecked context, int.MaxValue plus 3 wraps to a negative number, which
        // matches no case and returns -1.
        switch (statusValue + 3)
        {
            case 8:
                code = 50;
                break;
            case 7:
                break;
            case 6:
                code = 31;
                break;
            case 5:
                code = 115;
                break;
            case 4:
                code = 51;
                break;
            case 3:
                break;
            case 2:
                break;
            case 1:
                code = 33;
                break;
            case 0:
                code = 30;
                break;
            case 9:
                code = 57;
                break;
            case 10:
                code = 32;
                break;
            case 11:
                code = 34;
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                break;
            case 17:
                break;
            case 18:
                break;
            case 19:
                break;
            case 20:
                break;
            case 21:
                code = 49;
                break;
        }

        return code;
    }

    /// <summary>
    /// Returns the ActionHandle pointer stored at the address _Where.
    /// </summary>
    internal static unsafe std2.ActionHandle* DereferenceDrcValue(std2.ActionHandleSource* _Where)
    {
        return *(std2.ActionHandle**)_Where;
    }

    /// <summary>
    /// Passes _Where unchanged to anhe.
    /// </summary>
    internal static unsafe void ForwardToRelease(std2.ActionHandleSource* _Where)
    {
        anhe(_Where);
    }

    /// <summary>
    /// Returns the IMenuAction pointer stored at the address _Obj.
    /// </summary>
    internal static unsafe IMenuAction* DereferenceDrfAction(std2.ActionSourceA* _Obj)
    {
        return *(IMenuAction**)_Obj;
    }

    /// <summary>
    /// Same address, new pointer type, with no check.
    /// </summary>
    internal static unsafe std2.ActionHandleTarget* CastDrcToDrh(std2.ActionHandleSource* _Where)
    {
        return (std2.ActionHandleTarget*)_Where;
    }

    /// <summary>
    /// Same address, new pointer type, with no check.
    /// </summary>
    internal static unsafe std2.ActionHandleTarget* CastDriToDrh(std2.NativeRecord120* _Obj)
    {
        return (std2.ActionHandleTarget*)_Obj;
    }

    /// <summary>
    /// Returns the IMenuAction pointer stored at the address _Where.
    /// </summary>
    internal static unsafe IMenuAction* DereferenceDreAction(std2.ActionSourceC* _Where)
    {
        return *(IMenuAction**)_Where;
    }

    internal static unsafe std2.ActionHandleTarget* PassThroughDrh(std2.ActionHandleTarget* _Where)
    {
        return _Where;
    }

    internal static unsafe std2.ActionHandle* PassThroughDrd(std2.ActionHandle* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void delete(void* memory, void* where, PlacementTraitsBs.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, PlacementTraitsBs.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Returns the IStwExport pointer stored at the first slot of source; GetStwExportFromDsm below
    /// does the same for its own source type.
    /// </summary>
    internal static unsafe IStwExport* GetStwExportFromDsl(std2.StwExportSourceA* source)
    {
        return *(IStwExport**)source;
    }

    internal static unsafe IStwExport* GetStwExportFromDsm(std2.StwExportSourceB* source)
    {
        return *(IStwExport**)source;
    }

    internal static unsafe void delete(void* memory, void* where, PlacementTraitsAn.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* PlacementNew(ulong size, void* _Where, PlacementTraitsAn.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Copies srcRect into rect with Win32 CopyRect, treating the CRect as a tagRECT at the same
    /// address, and returns rect. Whether the copy succeeded is not reported.
    /// </summary>
    internal static unsafe CRect* CopyRectangle(CRect* rect, tagRECT* srcRect)
    {
        CopyRect((tagRECT*)rect, srcRect);
        return rect;
    }

    /// <summary>
    /// Looks up the window's logical tree node for the two numbers. The result is true when a node
    /// exists, whatever its type.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasLogicalTreeNode(UniDataViewControlAccessor* accessor, int ablaufNumber, int bereichNumber)
    {
        int hasNode;

        if (CNemMaskeWpfWindow.GetLogicalTreeNode(ablaufNumber, bereichNumber) == null)
        {
            hasNode = 0;
        }
        else
        {
            hasNode = 1;
        }
        return hasNode != 0;
    }

    /// <summary>
    /// Finds the node by the same two numbers and converts arrayData to an IntPtr. It hands that
    /// pointer over only when the node is a WpfUniDataViewControl and then returns true. A missing
    /// node or a node of another type gives false, and no data is set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetHostedData(UniDataViewControlAccessor* accessor, int ablaufNumber, int bereichNumber, long arrayData)
    {
        DependencyObject? node = CNemMaskeWpfWindow.GetLogicalTreeNode(ablaufNumber, bereichNumber);
        if (node != null)
        {
            WpfUniDataViewControl? hostedControl = node as WpfUniDataViewControl;
            if (hostedControl != null)
            {
                hostedControl.SetData((IntPtr)arrayData);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same lookup but requires a UniDataViewControl. It marks the control's animations complete,
    /// then passes the array pointer with its start and end indices and the view pointer. It
    /// returns true only on that path; otherwise it gives false with nothing changed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetDataWithRange(UniDataViewControlAccessor* accessor, int ablaufNumber, int bereichNumber, long arrayData, int arrayDataStart, int arrayDataEnd, long ansichtData)
    {
        DependencyObject? node = CNemMaskeWpfWindow.GetLogicalTreeNode(ablaufNumber, bereichNumber);
        if (node != null)
        {
            UniDataViewControl? dataViewControl = node as UniDataViewControl;
            if (dataViewControl != null)
            {
                dataViewControl.SetAnimationsComplete(true);
                IntPtr arrayPointer, ansichtPointer;

                ansichtPointer = (IntPtr)ansichtData;
                arrayPointer = (IntPtr)arrayData;
                dataViewControl.SetData(arrayPointer, arrayDataStart, arrayDataEnd, ansichtPointer);
                return true;
            }
        }

        return false;
    }
}
