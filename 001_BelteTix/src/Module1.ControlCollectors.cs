/*
 * Type tests and collectors let callers classify WPF controls and gather them from a logical tree,
 * next to small pointer helpers for native interop. Each collector walks LogicalTreeHelper
 * depth-first and appends matches to a list that the caller owns. The pointer helpers read or
 * write the first field of native structures, check element counts before sizing allocations, and
 * forward construction, comparison and release to other routines. GC handles kept in native slots
 * follow a fixed order. AllocatePaletteHandle creates the handle, the Set and Get methods use it,
 * and FreePaletteHandle releases it and zeroes the slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using BelteTix;
using WpfGuiHelpers;

internal unsafe partial class Module1
{
    /// <summary>
    /// Each Is test is a single `as` cast compared with null. It is true for the named control type
    /// or any subclass of it, and false for null or any other type. The U1 marshalling hands the
    /// bool to native callers as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanResourceButton(DependencyObject u)
    {
        return (u as DormerioResourceButton != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanToggleButton(DependencyObject u)
    {
        return (u as DormerioToggleButton != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanTextBox(DependencyObject u)
    {
        return (u as DormerioTextBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanCheckBox(DependencyObject u)
    {
        return (u as DormerioCheckBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanGroupBox(DependencyObject u)
    {
        return (u as DormerioGroupBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanRadioButton(DependencyObject u)
    {
        return (u as DormerioRadioButton != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanScrollBar(DependencyObject u)
    {
        return (u as DormerioScrollBar != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanSlider(DependencyObject u)
    {
        return (u as DormerioSlider != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanSymbolComboBox(DependencyObject u)
    {
        return (u as DormerioSymbolComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanPatternComboBox(DependencyObject u)
    {
        return (u as DormerioPatternComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanLineTypeComboBox(DependencyObject u)
    {
        return (u as DormerioLineTypeComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanLineThicknessComboBox(DependencyObject u)
    {
        return (u as DormerioLineThicknessComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanHatchingComboBox(DependencyObject u)
    {
        return (u as DormerioHatchingComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanFillingComboBox(DependencyObject u)
    {
        return (u as DormerioFillingComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanLayerComboBox(DependencyObject u)
    {
        return (u as DormerioLayerComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanScaleComboBox(DependencyObject u)
    {
        return (u as DormerioScaleComboBox != null);
    }

    /// <summary>
    /// A pre-order depth-first walk below elemToStartFrom. Each child is tested and, if it matches,
    /// appended before its own children are searched. The start element itself is never tested. The
    /// list is appended to and never cleared, so two calls with the same list add each match twice.
    /// Example: a Grid holding consumer A (whose logical child is consumer B), then sibling
    /// consumer C, yields [A, B, C].
    /// </summary>
    internal static void CollectWpfControlInitConsumers(DependencyObject elemToStartFrom, List<IWpfControlInitObjectConsumer> extractedElements)
    {
        // The enumerator is driven by hand so that the finally block can dispose of it.
        // GetChildren can also yield plain content such as strings, not only elements.
        IEnumerator enumerator = LogicalTreeHelper.GetChildren(elemToStartFrom).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                object u = enumerator.Current;
                IWpfControlInitObjectConsumer iWpfControlInitObjectConsumer = u as IWpfControlInitObjectConsumer;
                if (null != iWpfControlInitObjectConsumer)
                {
                    extractedElements.Add(iWpfControlInitObjectConsumer);
                }
                // Only DependencyObject children can have logical children of their own, so only
                // those are descended into. Plain content is tested but not walked. Recursion
                // depth equals the depth of the logical tree.
                if (u != null && null != (u as DependencyObject))
                {
                    CollectWpfControlInitConsumers(u as DependencyObject, extractedElements);
                }
            }
        }
        finally
        {
            // As foreach would, this releases the enumerator even when Add or a nested walk
            // throws.
            IDisposable disposable = enumerator as IDisposable;
            if (null != disposable)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// This group takes object so it can test logical-tree children, which are not always
    /// DependencyObjects. Where a name also exists above with a DependencyObject parameter, a
    /// DependencyObject argument selects that overload, and both return the same answer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanGridControl(object u)
    {
        return (u as DormerioGridControl != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanComboBox(object u)
    {
        return (u as DormerioComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanLineTypeComboBox(object u)
    {
        return (u as DormerioLineTypeComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanFillingComboBox(object u)
    {
        return (u as DormerioFillingComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanLineThicknessComboBox(object u)
    {
        return (u as DormerioLineThicknessComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanHatchingComboBox(object u)
    {
        return (u as DormerioHatchingComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanPatternComboBox(object u)
    {
        return (u as DormerioPatternComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanColorComboBox(object u)
    {
        return (u as DormerioColorComboBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanTextBox(object u)
    {
        return (u as DormerioTextBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanAdaptiveListBox(object u)
    {
        return (u as DormerioAdaptiveListBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsUniDataViewControl(object u)
    {
        return (u as UniDataViewControl != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanButton(object u)
    {
        return (u as DormerioButton != null);
    }

    /// <summary>
    /// Same walk, matching Win32HostedWindow. A match is still descended into, so a hosted window
    /// nested inside another one's logical children is collected too, right after its parent.
    /// </summary>
    internal static void CollectWin32HostedWindows(DependencyObject elemToStartFrom, List<Win32HostedWindow> extractedElements)
    {
        IEnumerator enumerator = LogicalTreeHelper.GetChildren(elemToStartFrom).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                object u = enumerator.Current;
                Win32HostedWindow win32HostedWindow = u as Win32HostedWindow;
                if (null != win32HostedWindow)
                {
                    extractedElements.Add(win32HostedWindow);
                }
                if (u != null && null != (u as DependencyObject))
                {
                    CollectWin32HostedWindows(u as DependencyObject, extractedElements);
                }
            }
        }
        finally
        {
            IDisposable disposable = enumerator as IDisposable;
            if (null != disposable)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// Same walk for INemMaskeWpfControl implementers. An element found here may also be a
    /// ComboBox, which IsWpfComboBox tests.
    /// </summary>
    internal static void CollectNemMaskeControls(DependencyObject elemToStartFrom, List<INemMaskeWpfControl> extractedElements)
    {
        IEnumerator enumerator = LogicalTreeHelper.GetChildren(elemToStartFrom).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                object u = enumerator.Current;
                INemMaskeWpfControl nemMaskeWpfControl = u as INemMaskeWpfControl;
                if (null != nemMaskeWpfControl)
                {
                    extractedElements.Add(nemMaskeWpfControl);
                }
                if (u != null && null != (u as DependencyObject))
                {
                    CollectNemMaskeControls(u as DependencyObject, extractedElements);
                }
            }
        }
        finally
        {
            IDisposable disposable = enumerator as IDisposable;
            if (null != disposable)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// Same walk for RadioButton. Because the test is an `as` cast, instances of any RadioButton
    /// subclass are collected as well.
    /// </summary>
    internal static void CollectRadioButtons2(DependencyObject elemToStartFrom, List<RadioButton> extractedElements)
    {
        IEnumerator enumerator = LogicalTreeHelper.GetChildren(elemToStartFrom).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                object u = enumerator.Current;
                RadioButton radioButton = u as RadioButton;
                if (null != radioButton)
                {
                    extractedElements.Add(radioButton);
                }
                if (u != null && null != (u as DependencyObject))
                {
                    CollectRadioButtons2(u as DependencyObject, extractedElements);
                }
            }
        }
        finally
        {
            IDisposable disposable = enumerator as IDisposable;
            if (null != disposable)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// Collects every DependencyObject in the subtree, parents before children, excluding the start
    /// element. The test and the recursion condition are the same cast, so every added object is
    /// also walked.
    /// </summary>
    internal static void CollectDependencyObjects(DependencyObject elemToStartFrom, List<DependencyObject> extractedElements)
    {
        IEnumerator enumerator = LogicalTreeHelper.GetChildren(elemToStartFrom).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                object u = enumerator.Current;
                DependencyObject dependencyObject = u as DependencyObject;
                if (null != dependencyObject)
                {
                    extractedElements.Add(dependencyObject);
                }
                if (u != null && null != (u as DependencyObject))
                {
                    CollectDependencyObjects(u as DependencyObject, extractedElements);
                }
            }
        }
        finally
        {
            IDisposable disposable = enumerator as IDisposable;
            if (null != disposable)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// Writes eight zero bytes at the start of the slot and returns the same pointer so that the
    /// call can be chained. Bytes after the first eight are untouched.
    /// </summary>
    internal static std2.DlgTemplateSlot* ZeroNativeLongSlot(std2.DlgTemplateSlot* a)
    {
        *(long*)a = 0L;
        return a;
    }

    /// <summary>
    /// Reads the slot's first eight bytes as the address of the init data. There is no check, so a
    /// zeroed slot yields null.
    /// </summary>
    internal static AllWinHostedControlInitData* ReadInitDataFromApu(std2.InitDataSlot* a)
    {
        return (AllWinHostedControlInitData*)(*(long*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsWpfComboBox(INemMaskeWpfControl u)
    {
        return u as ComboBox != null;
    }

    /// <summary>
    /// Same walk for DormerioButton. A button's own logical children are searched as well.
    /// </summary>
    internal static void CollectAllplanButtons(DependencyObject elemToStartFrom, List<DormerioButton> extractedElements)
    {
        IEnumerator enumerator = LogicalTreeHelper.GetChildren(elemToStartFrom).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                object u = enumerator.Current;
                DormerioButton allplanButton = u as DormerioButton;
                if (null != allplanButton)
                {
                    extractedElements.Add(allplanButton);
                }
                if (u != null && null != (u as DependencyObject))
                {
                    CollectAllplanButtons(u as DependencyObject, extractedElements);
                }
            }
        }
        finally
        {
            IDisposable disposable = enumerator as IDisposable;
            if (null != disposable)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// An exchange: returns what *_Val held before and stores *_New_val in its place, leaving
    /// *_New_val as it was. Example: if *_Val is P and *_New_val is Q, the result is P and both now
    /// hold Q.
    /// </summary>
    internal static ALLWIN_DlgItemTemplate* ExchangeDlgItemPointer(ALLWIN_DlgItemTemplate** _Val, ALLWIN_DlgItemTemplate** _New_val)
    {
        ALLWIN_DlgItemTemplate* result = _Val[0];
        _Val[0] = _New_val[0];
        return result;
    }

    /// <summary>
    /// Identity helpers like this one return their argument unchanged; only the pointer type is
    /// fixed by the signature.
    /// </summary>
    internal static std2.CharStream* ReturnSameCsmPointer(std2.CharStream* _Val)
    {
        return _Val;
    }

    internal static std2.CczHandle* ReturnSameCczPointer(std2.CczHandle* _Val)
    {
        return _Val;
    }

    internal static std2.PiHandle* ReturnSamePiPointer(std2.PiHandle* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies the handle pointer stored at a into *_Obj. The handle is shared between both
    /// locations, not duplicated.
    /// </summary>
    internal static void AssignBosPointer(std2.BosHandle** _Obj, std2.BosHandle** a)
    {
        *_Obj = *a;
    }

    internal static void AssignBorPointer(std2.BorHandle** _Obj, std2.BorHandle** a)
    {
        *_Obj = *a;
    }

    internal static std2.CczHandle* ReturnSameCczPointerAlt(std2.CczHandle* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Byte size of _Count records of 120 bytes each. The limit is the largest count whose product
    /// still fits in a ulong: 153722867280912930 × 120 = 18446744073709551600, while one more would
    /// pass 2^64 − 1. Larger counts are handed to aaad before the multiply.
    /// </summary>
    internal static ulong ComputeAllocationSize120(ulong _Count)
    {
        if (153722867280912930uL < _Count)
        {
            aaad();
        }
        return _Count * 120uL;
    }

    /// <summary>
    /// Same check for 328-byte records: 56240073395455950 × 328 = 18446744073709551600 is the
    /// largest multiple of 328 not above 2^64 − 1.
    /// </summary>
    internal static ulong ComputeAllocationSize328(ulong _Count)
    {
        if (56240073395455950uL < _Count)
        {
            aaad();
        }
        return _Count * 328uL;
    }

    /// <summary>
    /// Returns the same limit that ComputeAllocationSize120 checks, whatever a is, so a count can
    /// be rejected before its size is asked for.
    /// </summary>
    internal static ulong GetMaxCount120(std2.BbnHandle* a)
    {
        return 153722867280912930uL;
    }

    internal static std2.BmiHandle* AsBmiPointer(std2.BmiHandle* a)
    {
        return a;
    }

    /// <summary>
    /// Matches the limit in ComputeAllocationSize328; the argument is not read.
    /// </summary>
    internal static ulong GetMaxCount328(std2.BbmHandle* a)
    {
        return 56240073395455950uL;
    }

    internal static std2.BmhHandle* AsBmhPointer(std2.BmhHandle* a)
    {
        return a;
    }

    internal static AllWinHostedControlInitData* ReadInitDataFromApv(std2.InitDataSlotAlt* a)
    {
        return (AllWinHostedControlInitData*)(*(long*)a);
    }

    /// <summary>
    /// These casts reinterpret the pointer with no conversion; the memory is simply read as the
    /// target type.
    /// </summary>
    internal static std2.BmiHandle* CastToBmi2(std2.BbnHandle* a)
    {
        return (std2.BmiHandle*)a;
    }

    /// <summary>
    /// The 120-byte limit again, reached through a different handle type.
    /// </summary>
    internal static ulong GetMaxCount153(std2.BmiHandle* unused)
    {
        return 153722867280912930uL;
    }

    internal static std2.BmhHandle* CastToBmh2(std2.BbmHandle* a)
    {
        return (std2.BmhHandle*)a;
    }

    /// <summary>
    /// The 328-byte limit again.
    /// </summary>
    internal static ulong GetMaxCount56(std2.BmhHandle* unused)
    {
        return 56240073395455950uL;
    }

    internal static std2.BmiHandle* CastBncToBmi(std2.NativeRecord068* a)
    {
        return (std2.BmiHandle*)a;
    }

    internal static std2.BmhHandle* CastBnbToBmh(std2.NativeRecord067* a)
    {
        return (std2.BmhHandle*)a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanCheckBoxObject(object u)
    {
        return (u as DormerioCheckBox != null);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsWpfWindow(DependencyObject u)
    {
        return (u as Window != null);
    }

    /// <summary>
    /// Same effect as ZeroNativeLongSlot. The tag parameter only selects this overload and is never
    /// read.
    /// </summary>
    internal static std2.NativeRecord128* ZeroInitWithTag(std2.NativeRecord128* a, std2._Zero_then_variadic_args_t tag)
    {
        *(long*)a = 0L;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsWpfPanel(object u)
    {
        return u as Panel != null;
    }

    internal static ALLWIN_TransferActionData* PassThroughTransferAction(ALLWIN_TransferActionData* _Arg)
    {
        return _Arg;
    }

    internal static ALLWIN_DlgItemTemplate* PassThroughDlgItem(ALLWIN_DlgItemTemplate* _Arg)
    {
        return _Arg;
    }

    internal static std2.BosHandle** PassThroughBosPointer(std2.BosHandle** _Val)
    {
        return _Val;
    }

    internal static std2.BosHandle** PassThroughBosArgument(std2.BosHandle** _Arg)
    {
        return _Arg;
    }

    internal static std2.BosHandle** AssignBosAndReturn(std2.BosHandle** _Location, std2.BosHandle** a)
    {
        *_Location = *a;
        return _Location;
    }

    internal static std2.BorHandle** PassThroughBorPointer(std2.BorHandle** _Val)
    {
        return _Val;
    }

    internal static std2.BorHandle** PassThroughBorArgument(std2.BorHandle** _Arg)
    {
        return _Arg;
    }

    internal static std2.BorHandle** AssignBorAndReturn(std2.BorHandle** _Location, std2.BorHandle** a)
    {
        *_Location = *a;
        return _Location;
    }

    internal static void AssignBorPointerCopy(std2.BorHandle** _Obj, std2.BorHandle** a)
    {
        *_Obj = *a;
    }

    internal static void AssignBosPointerCopy(std2.BosHandle** _Obj, std2.BosHandle** a)
    {
        *_Obj = *a;
    }

    /// <summary>
    /// The allocator is not used; building the record at _Ptr from a is left entirely to akvy.
    /// </summary>
    internal static void ConstructTransferActionAt(std2.BmiHandle* allocator, ALLWIN_TransferActionData* _Ptr, ALLWIN_TransferActionData* a)
    {
        akvy(_Ptr, a);
    }

    /// <summary>
    /// Same pattern for dialog item templates, delegated to aauk.
    /// </summary>
    internal static void ConstructDlgItemAt(std2.BmhHandle* allocator, ALLWIN_DlgItemTemplate* _Ptr, ALLWIN_DlgItemTemplate* a)
    {
        aauk(_Ptr, a);
    }

    internal static std2.BorHandle** PassThroughBorHandle(std2.BorHandle** _Arg)
    {
        return _Arg;
    }

    internal static std2.BorHandle** AssignBorAndReturnTarget(std2.BorHandle** _Location, std2.BorHandle** a)
    {
        *_Location = *a;
        return _Location;
    }

    internal static std2.BosHandle** PassThroughBosHandle(std2.BosHandle** _Arg)
    {
        return _Arg;
    }

    internal static std2.BosHandle** AssignBosAndReturnTarget(std2.BosHandle** _Location, std2.BosHandle** a)
    {
        *_Location = *a;
        return _Location;
    }

    /// <summary>
    /// Unlike ConstructTransferActionAt, this returns whatever akvy returns.
    /// </summary>
    internal static ALLWIN_TransferActionData* ConstructTransferActionAndReturn(ALLWIN_TransferActionData* _Location, ALLWIN_TransferActionData* a)
    {
        return akvy(_Location, a);
    }

    internal static ALLWIN_DlgItemTemplate* ConstructDlgItemAndReturn(ALLWIN_DlgItemTemplate* _Location, ALLWIN_DlgItemTemplate* a)
    {
        return aauk(_Location, a);
    }

    /// <summary>
    /// Stores a raw 64-bit time value as the CTime's content and returns the CTime for chaining.
    /// </summary>
    internal static ATL.CTime* SetCTimeValue(ATL.CTime* a, long time)
    {
        *(long*)a = time;
        return a;
    }

    /// <summary>
    /// With a null argument, _time64 only returns the current time, and that value becomes the
    /// CTime's content.
    /// </summary>
    internal static ATL.CTime* SetCTimeToNow(ATL.CTime* a)
    {
        *(long*)a = _time64(0L);
        return a;
    }

    /// <summary>
    /// Frees the string whose pointer sits in the entry's first field. The field keeps its old
    /// value afterward, so the same entry should not be passed here again.
    /// </summary>
    internal static void FreeBstrString(ATL.CComTypeInfoHolder.stringdispid* a)
    {
        SysFreeString(*(char**)a);
    }

    /// <summary>
    /// Stores nativePath in the first field of the path object, replacing what was there without
    /// releasing it.
    /// </summary>
    internal static void SetNativePath(Gdiplus.GraphicsPath* a, Gdiplus.GpPath* nativePath)
    {
        *(Gdiplus.GpPath**)a = nativePath;
    }

    /// <summary>
    /// Copies eight bytes from rhs to a; AssignHashValue below copies four.
    /// </summary>
    internal static CXTPTypeId* AssignTypeId(CXTPTypeId* a, CXTPTypeId* rhs)
    {
        *(long*)a = *(long*)rhs;
        return a;
    }

    /// <summary>
    /// RegisterWindowMessageW returns the same ID for the same string within a session, so repeated
    /// calls store the same value in uwq. A zero result means registration failed.
    /// </summary>
    internal static void InitializeWindowMessage()
    {
        uwq = RegisterWindowMessageW(uws);
    }

    /// <summary>
    /// Negative HRESULTs are failures and go to _com_issue_error. Zero and positive success codes
    /// such as S_FALSE pass silently.
    /// </summary>
    internal static void ThrowIfComError(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    internal static _variant_t* AssignVariant(_variant_t* a, _variant_t* varSrc)
    {
        // VariantInit marks the destination empty first, so VariantCopy, which clears its
        // destination before copying, does not try to free whatever bytes a held. Anything a owned
        // beforehand is therefore not released here.
        VariantInit((tagVARIANT*)a);
        int num = VariantCopy((tagVARIANT*)a, (tagVARIANT*)varSrc);
        // A failed copy is raised through _com_issue_error; on success a is returned for chaining.
        if (num < 0)
        {
            _com_issue_error(num);
        }
        return a;
    }

    internal static N_HashValue* AssignHashValue(N_HashValue* a, N_HashValue* value)
    {
        *(int*)a = *(int*)value;
        return a;
    }

    /// <summary>
    /// Fixed answers that ignore the strategy object: the dialog strategy always reports true, and
    /// the palette strategy always reports no window.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ReturnsTrueForDialog(DialogStrategyForNativeController* a)
    {
        return true;
    }

    internal static Window GetPaletteWindow(PaletteStrategyForNativeController* a)
    {
        return null;
    }

    internal static WpfDialogNativeControllerOptions* InitializeDialogOptions(WpfDialogNativeControllerOptions* a)
    {
        // Both option initializers pass the structure to aaew as a DereferencedValue and return
        // the same pointer.
        aaew((std2.DereferencedValue*)a);
        return a;
    }

    internal static WpfDialogNativeControllerOptions.ShowOptions_t* InitializeShowOptions(WpfDialogNativeControllerOptions.ShowOptions_t* a)
    {
        aaew((std2.DereferencedValue*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPaletteSupported(PaletteStrategyForNativeController* a)
    {
        return true;
    }

    internal static Functors.GuiNativeHandle* CastToGuiNativeHandle(std2.CzqHandle* a)
    {
        return (Functors.GuiNativeHandle*)a;
    }

    [SecuritySafeCritical]
    internal static DormerioPaletteContentBase GetPaletteContent(PaletteGcHandle* a)
    {
        // The slot's first eight bytes hold the handle value written by AllocatePaletteHandle, and
        // converting it back gives that same handle.
        IntPtr value = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)value;
        // The cast throws if the target is not a DormerioPaletteContentBase. A handle that was
        // allocated but never set yields null.
        return (DormerioPaletteContentBase)gCHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static PaletteGcHandle* SetPaletteContent(PaletteGcHandle* a, DormerioPaletteContentBase t)
    {
        // Replacing the target keeps the same handle, so the slot value does not change and
        // anything else holding it sees the new content.
        IntPtr value = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreePaletteHandle(PaletteGcHandle* a)
    {
        // Once freed, the handle value is no longer valid. Zeroing the slot keeps that stale value
        // from being turned back into a handle.
        IntPtr value = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(long*)a = 0L;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static PaletteGcHandle* AllocatePaletteHandle(PaletteGcHandle* a)
    {
        // Allocates a normal handle with no target yet, so any target set later stays reachable
        // until FreePaletteHandle releases it. The handle's value is stored in the slot's first
        // eight bytes.
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(long*)a = (long)value.ToPointer();
        return a;
    }

    /// <summary>
    /// Same slot layout as the palette handle. The cast throws if the target is not a Window and
    /// gives null if no target was set.
    /// </summary>
    [SecuritySafeCritical]
    internal static Window GetWindowFromHandle(WindowGcHandle* a)
    {
        IntPtr value = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)value;
        return (Window)gCHandle.Target;
    }

    /// <summary>
    /// Sets the dialog as the target of a handle that must already have been allocated into the
    /// slot; the slot value itself is unchanged.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static DialogGcHandle* SetDialogHandleTarget(DialogGcHandle* a, IDormerioWpfDialog t)
    {
        IntPtr value = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return a;
    }

    internal static std2.BksAllocator* CastBaiToBks(std2.BaiBuffer* a)
    {
        return (std2.BksAllocator*)a;
    }

    /// <summary>
    /// Both return a unchanged; the second argument is never read.
    /// </summary>
    internal static std2.BksAllocator* ReturnBksWithAllocator(std2.BksAllocator* a, std2.BksAllocator* _Al)
    {
        return a;
    }

    internal static std2.BksAllocator* ReturnSameBksOperator(std2.BksAllocator* a, std2.BksAllocator* other)
    {
        return a;
    }

    internal static std2.BksAllocator* CastBmeToBks(std2.NativeRecord066* a)
    {
        return (std2.BksAllocator*)a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualsCString(std2.DereferencedValue* _Left, char* _Right)
    {
        // Equality is decided entirely by ajhu.
        return ajhu(_Left, _Right);
    }

    internal static std2.BaiBuffer* PassThroughBaiBuffer(std2.BaiBuffer* _Val)
    {
        return _Val;
    }

    internal static void NoOpBksCopy(std2.BksAllocator* _Left, std2.BksAllocator* _Right)
    {
    }

    /// <summary>
    /// A zero first field means nothing is held, and akqe is skipped. Any other value is passed to
    /// akqe as a ulong.
    /// </summary>
    internal static void ReleaseBuffer(std2.DfcBuffer* a)
    {
        ulong num = (ulong)(*(long*)a);
        if (0uL != num)
        {
            akqe(num);
        }
    }

    internal static void ReserveCapacity(std2.BaiBuffer* a, ulong _Newcapacity)
    {
        // Capacities from 2^62 upward go to alju before aljv is reached. The largest accepted
        // value is 2^62 − 1, which GetMaxBufferCapacity reports. Example: 4611686018427387903 goes
        // straight to aljv, while 4611686018427387904 reaches alju first.
        if (4611686018427387904uL <= _Newcapacity)
        {
            alju();
        }
        aljv(a, _Newcapacity);
    }

    internal static ulong GetMaxBufferCapacity(std2.BaiBuffer* a)
    {
        // 2^62 − 1 is also the count limit in AllocateIntBuffer, where 4 × (2^62 − 1) = 2^64 − 4
        // still fits in a ulong.
        return 4611686018427387903uL;
    }

    internal static ulong GetMaxBksCapacity(std2.BksAllocator* unused)
    {
        return 4611686018427387903uL;
    }

    /// <summary>
    /// allj maps key to a slot inside a, and the icon pointer is written there as a 64-bit value,
    /// replacing whatever the slot held.
    /// </summary>
    internal static void SetImageManagerIcon(ImageManagerSlot* a, uint key, CXTPImageManagerIcon* newValue)
    {
        *(long*)allj(a, key) = (long)newValue;
    }

    internal static std2.ConstructTag* PassThroughOjTag(std2.ConstructTag* _Arg)
    {
        return _Arg;
    }

    internal static PaletteStrategyForNativeController** CastToPaletteStrategyPointer(std2.DfbTuple* _Tuple)
    {
        return (PaletteStrategyForNativeController**)_Tuple;
    }

    internal static PaletteStrategyForNativeController** PassThroughPaletteTid(PaletteStrategyForNativeController** _Tid, std2.ConstructTag* _Ut)
    {
        return _Tid;
    }

    internal static Functors.GuiNativeHandle* PassThroughGuiNativeHandle(Functors.GuiNativeHandle* _Arg)
    {
        return _Arg;
    }

    internal static PaletteStrategyForNativeController** PassThroughPaletteArgument(PaletteStrategyForNativeController** _Arg)
    {
        return _Arg;
    }

    internal static std2.NativeRecord025* PassThroughCzpArgument(std2.NativeRecord025* _Arg)
    {
        return _Arg;
    }

    internal static int** PassThroughIntPointerArgument(int** _Arg)
    {
        return _Arg;
    }

    internal static int* GetIntPointerTarget(int** _It)
    {
        return *_It;
    }

    /// <summary>
    /// The copy itself, and the returned pointer, come from alkp.
    /// </summary>
    internal static int* CopyIntSequence(int* _First, ulong _Count, int* _Dest)
    {
        return alkp(_First, _Count, _Dest);
    }

    internal static std2.BksAllocator* PassThroughBksArgument(std2.BksAllocator* _Arg)
    {
        return _Arg;
    }

    internal static int** PassThroughIntPointerHandle(int** _Arg)
    {
        return _Arg;
    }

    internal static int* DereferenceIntIterator(int** _It)
    {
        return *_It;
    }

    internal static int* DereferenceIntSentinel(int** _Se)
    {
        return *_Se;
    }

    internal static int* DereferenceIntValue(int** _Val)
    {
        return *_Val;
    }

    internal static int* AllocateIntBufferFromPointer(std2.BksAllocator* _Al, ulong* _Count)
    {
        // Reads the count through the pointer and passes it to AllocateIntBuffer; the count itself
        // is not modified.
        return AllocateIntBuffer(_Al, *_Count);
    }

    /// <summary>
    /// The block holds nothing to release, so destruction is empty.
    /// </summary>
    internal static void NoOpDestroyBta(std2.SizedBlock42* a)
    {
    }

    internal static void DeallocateIfRequested(std2.DfjBlock* a, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        // The 24-byte block at a is deleted only when _Dealloc is true. With false the call does
        // nothing and the storage stays with the caller.
        if (_Dealloc)
        {
            ulong __bytesToDeallocate = 24uL;
            void* __ptrToDeallocate = a;
            delete(__ptrToDeallocate, __bytesToDeallocate);
        }
    }

    internal static int* AllocateIntBuffer(std2.BksAllocator* a, ulong _Count)
    {
        // Counts above 2^62 − 1 are handed to aaad, since at four bytes per int a larger count
        // would overflow the byte size.
        if (4611686018427387903uL < _Count)
        {
            aaad();
        }
        ulong num = 4 * _Count;
        void* result;
        // Requests of 4096 bytes or more go to aaop, smaller nonzero ones to @new, and zero
        // returns null with no allocation. Example: 1024 ints = 4096 bytes uses aaop, and 1023
        // ints = 4092 bytes uses @new.
        if (num >= 4096uL)
        {
            result = aaop(num);
        }
        else if (num != 0uL)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (int*)result;
    }

    internal static PaletteStrategyForNativeController** PassThroughPaletteTidOther(PaletteStrategyForNativeController** _Tid, std2.ConstructTag* unused)
    {
        return _Tid;
    }

    internal static std2.DfbTuple* AssignPaletteStrategy(std2.DfbTuple* a, PaletteStrategyForNativeController** _This_arg)
    {
        *(PaletteStrategyForNativeController**)a = *_This_arg;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCzpSupported(std2.NativeRecord025* _Arg)
    {
        // Returns true whatever the argument is.
        return true;
    }

    internal static int* PassThroughIntPointer(int* _Ptr)
    {
        return _Ptr;
    }

    internal static int* PassThroughIntValue(int* _Val)
    {
        return _Val;
    }

    internal static std2.NativeRecord025* PassThroughCzpValue(std2.NativeRecord025* _Val)
    {
        return _Val;
    }

    internal static void ReleaseCzp(std2.NativeRecord025* _Obj)
    {
        // Releasing the record is left to alic.
        alic(_Obj);
    }
}
