/*
 * Static helpers for a WPF dialog layer that bridges managed controls and native memory. The
 * selection helpers convert between raw item positions and visible positions, where a visible
 * position counts only rows whose SeparatorType is None. They read and write selection on
 * DormerioAdaptiveListBox and ComboBox in those visible terms. The pointer helpers treat the first
 * 8 bytes of a native slot as its payload: either a reference-counted representation passed to
 * aphd or apai, or a GCHandle that keeps a managed handler reachable from native code. Focus,
 * logical-tree search, type tests and small native buffer routines complete the set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using BelteTix;
using SeparatorType = BelteTix.DormerioItemsControlItemBase.SeparatorTypeEnum;

internal partial class Module1
{
	internal static unsafe bool IsValidInt(int* _Val)
	{
		int value = *_Val;
		return int.MinValue <= value && value <= int.MaxValue;
	}

	internal static unsafe int* FindInt(int* _First, int* _Last, int _Val)
	{
		// The value is reinterpreted as uint, so the search matches the bit pattern and negative
		// values are found like any other.
		return (int*)__std_find_trivial_4(_First, _Last, (uint)_Val);
	}

	internal static unsafe void AssignInt(int* _Obj, int* value)
	{
		*_Obj = *value;
	}

	internal static unsafe void CopyIntWithAllocator(std2.BksAllocator* allocator, int* _Ptr, int* value)
	{
		*_Ptr = *value;
	}

	internal static unsafe int* GetIntIteratorTarget(int** _It)
	{
		return *_It;
	}

	internal static unsafe int* IdentityIntPointer(int* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe int* IdentityIntValuePointer(int* _Val)
	{
		return _Val;
	}

	internal static unsafe int* AssignAndReturnInt(int* _Location, int* value)
	{
		*_Location = *value;
		return _Location;
	}

	internal static unsafe void ConstructIntWithAllocator(std2.BksAllocator* allocator, int* _Ptr, int* value)
	{
		*_Ptr = *value;
	}

	internal static unsafe int* StoreAndReturnInt(int* _Location, int* value)
	{
		*_Location = *value;
		return _Location;
	}

	internal static unsafe int* ArgumentIntPointer(int* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// In Single mode this returns the visible position of the selected row, and index is ignored.
	/// In any other mode it returns 1 or 0 for whether the row at visible position index is
	/// selected. Both modes return -1 when nothing applies, and a ComboBox is handled like Single
	/// mode.
	/// </summary>
	internal static int GetVisibleItemIndex(object control, int index)
	{
		DormerioAdaptiveListBox listBox = control as DormerioAdaptiveListBox;
		if (listBox != null)
		{
			// A selected separator has no visible position, so it is reported as -1 rather than
			// given the number of the row before it.
			if (listBox.SelectionMode == System.Windows.Controls.SelectionMode.Single)
			{
				if (listBox.SelectedIndex == -1)
					return -1;
				DormerioItemsControlItemBase selectedItem = listBox.Items[listBox.SelectedIndex] as DormerioItemsControlItemBase;
				if (selectedItem != null && selectedItem.SeparatorType != SeparatorType.None)
					return -1;
				// Counts only non-separator rows; items that are not DormerioItemsControlItemBase
				// count as visible. Example: rows [A, separator, B] with B selected give 1.
				int visibleIndex = -1;
				for (int i = 0; i < listBox.Items.Count; i++)
				{
					DormerioItemsControlItemBase item = listBox.Items[i] as DormerioItemsControlItemBase;
					if (item == null || item.SeparatorType == SeparatorType.None)
						visibleIndex++;
					if (i == listBox.SelectedIndex)
						return visibleIndex;
				}
				return -1;
			}

			// With no selection at all, no row's state is looked up, even for a valid index.
			if (listBox.SelectedItems.Count < 1)
				return -1;
			// index is a visible index, so it can never name a separator; the raw item count
			// bounds it from above.
			if (index < 0 || index >= listBox.Items.Count)
				return -1;
			int counter = -1;
			for (int i = 0; i < listBox.Items.Count; i++)
			{
				DormerioItemsControlItemBase item = listBox.Items[i] as DormerioItemsControlItemBase;
				if (item == null || item.SeparatorType == SeparatorType.None)
					counter++;
				// A row that is not DormerioItemsControlItemBase never reports a selection state,
				// so the loop continues past it.
				if (counter == index && item != null)
					return item.IsSelected ? 1 : 0;
			}
			return -1;
		}

		ComboBox comboBox = control as ComboBox;
		if (comboBox != null)
		{
			if (comboBox.SelectedIndex == -1)
				return -1;
			DormerioItemsControlItemBase selectedItem = comboBox.Items[comboBox.SelectedIndex] as DormerioItemsControlItemBase;
			if (selectedItem != null && selectedItem.SeparatorType != SeparatorType.None)
				return -1;
			int visibleIndex = -1;
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				DormerioItemsControlItemBase item = comboBox.Items[i] as DormerioItemsControlItemBase;
				if (item == null || item.SeparatorType == SeparatorType.None)
					visibleIndex++;
				if (i == comboBox.SelectedIndex)
					return visibleIndex;
			}
			return -1;
		}
		return -1;
	}

	/// <summary>
	/// index is a visible position, and -1 means clear. The bounds check uses the raw item count,
	/// so an index that passes it can still exceed the number of visible rows; the loop then finds
	/// no match and does nothing.
	/// </summary>
	internal static void SetItemSelection(object control, int index, bool select)
	{
		DormerioAdaptiveListBox listBox = control as DormerioAdaptiveListBox;
		if (listBox != null)
		{
			if (index < -1 || index >= listBox.Items.Count)
				return;
			// For a list box, -1 clears only in Single mode; a multi-select list is left
			// unchanged.
			if (index == -1)
			{
				if (listBox.SelectionMode == System.Windows.Controls.SelectionMode.Single)
					listBox.SelectedIndex = -1;
				return;
			}
			int visibleIndex = -1;
			for (int i = 0; i < listBox.Items.Count; i++)
			{
				DormerioItemsControlItemBase item = listBox.Items[i] as DormerioItemsControlItemBase;
				if (item == null || item.SeparatorType == SeparatorType.None)
					visibleIndex++;
				if (visibleIndex != index)
					continue;
				// In Single mode select is ignored: the row always becomes the selected one, and
				// the item's IsSelected flag is set as well.
				if (listBox.SelectionMode == System.Windows.Controls.SelectionMode.Single)
				{
					listBox.SelectedIndex = i;
					if (item != null)
						item.IsSelected = true;
				}
				else if (item != null)
				{
					// In multi-select modes only DormerioItemsControlItemBase rows can be changed,
					// so a plain row at the target position is left as it is.
					item.IsSelected = select;
				}
				return;
			}
			return;
		}

		ComboBox comboBox = control as ComboBox;
		if (comboBox == null || index < -1 || index >= comboBox.Items.Count)
			return;
		if (index == -1)
		{
			comboBox.SelectedIndex = -1;
			return;
		}
		int comboIndex = -1;
		for (int i = 0; i < comboBox.Items.Count; i++)
		{
			DormerioItemsControlItemBase item = comboBox.Items[i] as DormerioItemsControlItemBase;
			if (item == null || item.SeparatorType == SeparatorType.None)
				comboIndex++;
			if (comboIndex != index)
				continue;
			// The combo box sets SelectedIndex from the raw loop position. It also raises
			// IsSelected on whichever item type is present, a DormerioItemsControlItemBase or a
			// ComboBoxItem.
			comboBox.SelectedIndex = i;
			if (item != null)
			{
				item.IsSelected = true;
			}
			else
			{
				ComboBoxItem comboBoxItem = comboBox.Items[i] as ComboBoxItem;
				if (comboBoxItem != null)
					comboBoxItem.IsSelected = true;
			}
			return;
		}
	}

	/// <summary>
	/// Converts a raw position to a visible one by subtracting the separators that precede it.
	/// Example: rows [A, separator, B] give 2 → 1 and 0 → 0, while 1 → -1 because it is the
	/// separator itself. Out-of-range positions and unsupported controls give -1.
	/// </summary>
	internal static int ToSelectableIndex(object control, int original_index)
	{
		if (original_index < 0)
			return -1;

		DormerioAdaptiveListBox listBox = control as DormerioAdaptiveListBox;
		if (listBox != null)
		{
			if (original_index >= listBox.Items.Count)
				return -1;
			DormerioItemsControlItemBase originalItem = listBox.Items[original_index] as DormerioItemsControlItemBase;
			if (originalItem != null && originalItem.SeparatorType != SeparatorType.None)
				return -1;
			int separatorCount = 0;
			for (int i = 0; i < original_index; i++)
			{
				DormerioItemsControlItemBase item = listBox.Items[i] as DormerioItemsControlItemBase;
				if (item != null && item.SeparatorType != SeparatorType.None)
					separatorCount++;
			}
			return original_index - separatorCount;
		}

		ComboBox comboBox = control as ComboBox;
		if (comboBox != null)
		{
			if (original_index >= comboBox.Items.Count)
				return -1;
			DormerioItemsControlItemBase originalItem = comboBox.Items[original_index] as DormerioItemsControlItemBase;
			if (originalItem != null && originalItem.SeparatorType != SeparatorType.None)
				return -1;
			int separatorCount = 0;
			for (int i = 0; i < original_index; i++)
			{
				DormerioItemsControlItemBase item = comboBox.Items[i] as DormerioItemsControlItemBase;
				if (item != null && item.SeparatorType != SeparatorType.None)
					separatorCount++;
			}
			return original_index - separatorCount;
		}
		return -1;
	}

	/// <summary>
	/// If Keyboard.Focus does not land on the element while the window is active and the element
	/// can take focus, the call is queued again at SystemIdle. This repeats through the dispatcher,
	/// not the stack, until focus sticks or one of the conditions fails.
	/// </summary>
	internal static void FocusElementDeferred(Window pDispatcherWindow, IInputElement elementToFocus)
	{
		if (elementToFocus == null)
			return;
		IInputElement focusedElement = Keyboard.Focus(elementToFocus);
		UIElement element = elementToFocus as UIElement;
		if (element != null && focusedElement != elementToFocus && pDispatcherWindow != null && pDispatcherWindow.IsActive
			&& element.IsVisible && element.IsEnabled && element.Focusable)
		{
			pDispatcherWindow.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle,
				new Action<Window, IInputElement>(FocusElementDeferred), pDispatcherWindow, elementToFocus);
		}
	}

	/// <summary>
	/// Follows Parent links up to the element whose Parent is null; startFromElement must not be
	/// null.
	/// </summary>
	internal static DormerioFaceStyleTreeControlItem GetRootTreeItem(DormerioFaceStyleTreeControlItem startFromElement)
	{
		DormerioFaceStyleTreeControlItem parent = startFromElement.Parent;
		return parent == null ? startFromElement : GetRootTreeItem(parent);
	}

	/// <summary>
	/// Releases the old value of target after the other pointer is add-referenced, so assigning a
	/// slot to itself keeps its object.
	/// </summary>
	internal static unsafe RefCountedPointer* AssignRefCountedPointer(RefCountedPointer* target, RefCountedPointer* other)
	{
		// The incoming representation goes to aphd before the old one goes to apai, and the slot
		// is overwritten last. The same order is kept in AssignBasisPointSymbol.
		CNOI_BasisPointSymbol2D* otherRep = *(CNOI_BasisPointSymbol2D**)other;
		if (otherRep != null)
			aphd((CNOI_BaseRefCount*)otherRep);
		ulong currentRep = *(ulong*)target;
		if (currentRep != 0UL)
			apai(currentRep);
		*(CNOI_BasisPointSymbol2D**)target = otherRep;
		return target;
	}

	/// <summary>
	/// The slot is not zeroed after apai, so a caller that releases it and later assigns to it must
	/// clear it first, or the old value is passed to apai a second time.
	/// </summary>
	internal static unsafe void ReleaseRefCountedPointer(RefCountedPointer* pointer)
	{
		ulong rep = *(ulong*)pointer;
		if (rep != 0UL)
			apai(rep);
	}

	internal static unsafe void ReleaseRefCountedArray(RefCountedArray* array)
	{
		ulong rep = *(ulong*)array;
		if (rep != 0UL)
			apai(rep);
	}

	internal static unsafe void ReleaseRefCountedBuffer(RefCountedBuffer* buffer)
	{
		ulong rep = *(ulong*)buffer;
		if (rep != 0UL)
			apai(rep);
	}

	internal static unsafe RefCountedPointer* GetPointerVectorElement(std2.PointerVector* vector, ulong _Pos)
	{
		// The vector's first field is taken as the element array. Pointer arithmetic scales _Pos
		// by the element size, and there is no bounds check.
		return *(RefCountedPointer**)vector + _Pos;
	}

	internal static unsafe void ClearPointerVector(std2.PointerVector* vector)
	{
		amgj(vector);
	}

	internal static unsafe void ReleaseRefCountedStorage(RefCountedStorage* storage)
	{
		ulong rep = *(ulong*)storage;
		if (rep != 0UL)
			apai(rep);
	}

	internal static unsafe void AssignBasisPointSymbol(RefCountedPointer* target, CNOI_BasisPointSymbol2D* other_pRep)
	{
		if (other_pRep != null)
			aphd((CNOI_BaseRefCount*)other_pRep);
		ulong currentRep = *(ulong*)target;
		if (currentRep != 0UL)
			apai(currentRep);
		*(CNOI_BasisPointSymbol2D**)target = other_pRep;
	}

	/// <summary>
	/// Null means the 8-byte payload is zero, the same test the release helpers use before calling
	/// apai.
	/// </summary>
	internal static unsafe bool IsRefCountedPointerNull(RefCountedPointer* pointer)
	{
		return *(ulong*)pointer == 0UL;
	}

	internal static unsafe bool IsRefCountedStorageNull(RefCountedStorage* storage)
	{
		return *(ulong*)storage == 0UL;
	}

	internal static unsafe std2.PointerVectorBase* ToPointerVectorBase(std2.PointerVector* vector)
	{
		return (std2.PointerVectorBase*)vector;
	}

	internal static unsafe std2.PointerVectorBase* ToPointerVectorBaseFromView(std2.NativeRecord048* view)
	{
		return (std2.PointerVectorBase*)view;
	}

	/// <summary>
	/// IsMaskeDialog and IsMaskeWindow test for the same type, CNemMaskeWpfWindow, but accept
	/// different static types.
	/// </summary>
	internal static bool IsMaskeDialog(DormerioDialog u)
	{
		return u is CNemMaskeWpfWindow;
	}

	/// <summary>
	/// Depth-first over the logical tree, adding each bar before its descendants, and it also
	/// searches inside matched bars. Children that are not DependencyObject, such as plain strings,
	/// end that branch. Results are appended, so the list is not cleared first.
	/// </summary>
	internal static void CollectStandardDialogBars(DependencyObject elemToStartFrom, List<DormerioStandardDialogBar> extractedElements)
	{
		foreach (object child in LogicalTreeHelper.GetChildren(elemToStartFrom))
		{
			DormerioStandardDialogBar dialogBar = child as DormerioStandardDialogBar;
			if (dialogBar != null)
				extractedElements.Add(dialogBar);
			DependencyObject childObject = child as DependencyObject;
			if (childObject != null)
				CollectStandardDialogBars(childObject, extractedElements);
		}
	}

	internal static bool IsWpfControlInitObjectConsumer(DependencyObject u)
	{
		return u is IWpfControlInitObjectConsumer;
	}

	internal static bool IsMaskeWindow(Window u)
	{
		return u is CNemMaskeWpfWindow;
	}

	internal static bool IsFontItem(object u)
	{
		return u is DormerioItemsControlFontItem;
	}

	internal static bool IsRgbFillingItem(object u)
	{
		return u is DormerioItemsControlRgbFillingItem;
	}

	internal static bool IsPatternItem(object u)
	{
		return u is DormerioItemsControlPatternItem;
	}

	internal static bool IsLineTypeItem(object u)
	{
		return u is DormerioItemsControlLineTypeItem;
	}

	internal static bool IsLineThicknessItem(object u)
	{
		return u is DormerioItemsControlLineThicknessItem;
	}

	internal static bool IsHatchingItem(object u)
	{
		return u is DormerioItemsControlHatchingItem;
	}

	internal static bool IsSymbolItem(object u)
	{
		return u is DormerioItemsControlSymbolItem;
	}

	internal static unsafe RefCountedPointer* IdentityRefCountedPointer(RefCountedPointer* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void ReleaseRefCountedFromBase(std2.PointerVectorBase* vectorBase, RefCountedPointer* _Ptr)
	{
		ulong rep = *(ulong*)_Ptr;
		if (rep != 0UL)
			apai(rep);
	}

	internal static unsafe void ReleaseRefCountedLocation(RefCountedPointer* _Location)
	{
		ulong rep = *(ulong*)_Location;
		if (rep != 0UL)
			apai(rep);
	}

	/// <summary>
	/// Bit 0 of flags decides whether the 8-byte slot itself is freed after the release. The
	/// pointer is returned in both cases, including after it has been freed.
	/// </summary>
	internal static unsafe void* ReleaseAndFreeRefCounted(RefCountedPointer* pointer, uint flags)
	{
		ulong rep = *(ulong*)pointer;
		if (rep != 0UL)
			apai(rep);
		if ((flags & 1u) != 0u)
			delete(pointer, 8UL);
		return pointer;
	}

	internal static unsafe void delete(void* pointer, void* place, al.__clr_placement_new_t placement)
	{
	}

	/// <summary>
	/// Returns the given address unchanged, so construction happens in place at _Where.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong size, void* _Where, al.__clr_placement_new_t placement)
	{
		return _Where;
	}

	internal static unsafe MessageMap* GetMessageMapForHostingWindow(HwndHostingHelperWnd* window)
	{
		// window is not read; the map comes solely from amiw.
		return amiw();
	}

	/// <summary>
	/// The GCHandle is freed first, then the slot's own 8 bytes are freed only when bit 0 of flags
	/// is set.
	/// </summary>
	internal static unsafe void* ReleaseKeyboardSiteHandle(KeyboardSiteHandle* handle, uint flags)
	{
		FreeKeyboardSiteHandle(handle);
		if ((flags & 1u) != 0u)
			delete(handle, 8UL);
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe IKeyboardInputSite GetKeyboardInputSite(KeyboardSiteHandle* handle)
	{
		// The slot must hold a handle from AllocateKeyboardSiteHandle; GCHandle.FromIntPtr throws
		// InvalidOperationException on zero, which is the state FreeKeyboardSiteHandle leaves
		// behind.
		GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
		return (IKeyboardInputSite)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeKeyboardSiteHandle(KeyboardSiteHandle* handle)
	{
		// Zeroing after Free marks the slot as empty, so the stale handle value is not reused.
		GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
		gcHandle.Free();
		*(IntPtr*)handle = IntPtr.Zero;
	}

	/// <summary>
	/// GCHandle.Alloc with the default Normal type keeps t alive until the matching Free, even when
	/// only native code holds the slot.
	/// </summary>
	internal static unsafe KeyboardSiteHandle* AllocateKeyboardSiteHandle(KeyboardSiteHandle* handle, IKeyboardInputSite t)
	{
		*(IntPtr*)handle = GCHandle.ToIntPtr(GCHandle.Alloc(t));
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe IHostedChildForwardedMessageHandler GetForwardedMessageHandler(ForwardedMessageHandle* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
		return (IHostedChildForwardedMessageHandler)gcHandle.Target;
	}

	/// <summary>
	/// Identical to GetForwardedMessageHandler; both read the current target without changing the
	/// handle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe IHostedChildForwardedMessageHandler PeekForwardedMessageHandler(ForwardedMessageHandle* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
		return (IHostedChildForwardedMessageHandler)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ForwardedMessageHandle* SetForwardedMessageHandler(ForwardedMessageHandle* handle, IHostedChildForwardedMessageHandler t)
	{
		// The handle is reused and only its target changes, so it must first come from
		// AllocateEmptyForwardedMessageHandler. The expected order is allocate, set, get or peek,
		// then free.
		GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
		gcHandle.Target = t;
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeForwardedMessageHandler(ForwardedMessageHandle* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
		gcHandle.Free();
		*(IntPtr*)handle = IntPtr.Zero;
	}

	/// <summary>
	/// A handle with a null target reserves the slot now, so a handler can be attached later with
	/// SetForwardedMessageHandler without reallocating.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe ForwardedMessageHandle* AllocateEmptyForwardedMessageHandler(ForwardedMessageHandle* handle)
	{
		*(IntPtr*)handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe IHostedChildNotifyHandler GetNotifyHandler(NotifyHandle* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
		return (IHostedChildNotifyHandler)gcHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe IHostedChildNotifyHandler PeekNotifyHandler(NotifyHandle* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
		return (IHostedChildNotifyHandler)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe NotifyHandle* SetNotifyHandler(NotifyHandle* handle, IHostedChildNotifyHandler t)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
		gcHandle.Target = t;
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeNotifyHandler(NotifyHandle* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
		gcHandle.Free();
		*(IntPtr*)handle = IntPtr.Zero;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe NotifyHandle* AllocateEmptyNotifyHandler(NotifyHandle* handle)
	{
		*(IntPtr*)handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return handle;
	}

	/// <summary>
	/// Only the window pointer is passed to apir; nType, cx and cy are not forwarded.
	/// </summary>
	internal static unsafe void HandleWindowSize(CWnd* window, uint nType, int cx, int cy)
	{
		apir(window);
	}

	internal static unsafe void HandleDataExchange(CWnd* window, CDataExchange* pDX)
	{
	}

	/// <summary>
	/// Inclusive range: 99 gives false, 100 and 99999 give true, and 100000 gives false.
	/// </summary>
	internal static bool isAllplanIconNumber(int nr)
	{
		return nr >= 100 && nr <= 99999;
	}

	/// <summary>
	/// A left-side button gets its gap on the right. Other buttons get it on the left:
	/// iconsGapToUse when the previous button is icon-based, otherwise a fixed 8.
	/// </summary>
	internal static unsafe void setOneToggleButtonMargin(Mask_Button_Text_t* pToggleButtonTextInfo, ToggleButton pToggleButton, bool isLeftSideToggleButton, double iconsGapToUse, bool isPreviousToggleButtonIconBased)
	{
		if (isLeftSideToggleButton)
		{
			pToggleButton.Margin = new Thickness(0d, 0d, iconsGapToUse, 0d);
		}
		else
		{
			double leftGap = isPreviousToggleButtonIconBased ? iconsGapToUse : 8d;
			pToggleButton.Margin = new Thickness(leftGap, 0d, 0d, 0d);
		}
	}

	internal static unsafe int* GetIntIteratorPointer(std2.BaiBuffer* buffer)
	{
		return *(int**)buffer;
	}

	internal static unsafe ushort* GetShortBufferPointer(std2.ShortBuffer* buffer)
	{
		return *(ushort**)buffer;
	}

	internal static unsafe void SetShortBufferValue(std2.ShortBuffer* buffer, ushort* _Val)
	{
		ampa(buffer, _Val);
	}

	internal static unsafe void ReleaseShortBuffer(std2.ShortBuffer* buffer)
	{
		amot(buffer);
	}

	internal static unsafe std2.ShortAllocator* ToShortAllocator(std2.ShortBuffer* buffer)
	{
		return (std2.ShortAllocator*)buffer;
	}

	internal static unsafe std2.ShortAllocator* ToShortAllocatorFromProxy(std2.NativeRecord125* proxy)
	{
		return (std2.ShortAllocator*)proxy;
	}

	internal static unsafe ushort* IdentityShortPointer(ushort* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void DestroyShortRange(ushort* _First, ushort* _Last, std2.ShortAllocator* _Al)
	{
	}

	internal static unsafe std2.ShortAllocator* IdentityShortAllocator(std2.ShortAllocator* allocator)
	{
		return allocator;
	}

	internal static unsafe ushort* ForwardShortPointer(ushort* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ReleaseShortRange(std2.ShortBuffer* buffer, ushort* first, ushort* last)
	{
	}

	/// <summary>
	/// 9223372036854775807 is long.MaxValue, the same limit AllocateShortArray checks before
	/// doubling the count.
	/// </summary>
	internal static unsafe ulong GetShortBufferMaxSize(std2.ShortBuffer* buffer)
	{
		return 9223372036854775807UL;
	}

	internal static unsafe std2.ShortAllocator* ToShortAllocatorAlt(std2.ShortBuffer* buffer)
	{
		return (std2.ShortAllocator*)buffer;
	}

	internal static unsafe ulong GetShortAllocatorMaxSize(std2.ShortAllocator* allocator)
	{
		return 9223372036854775807UL;
	}

	internal static unsafe std2.ShortAllocator* ToShortAllocatorProxy(std2.NativeRecord125* proxy)
	{
		return (std2.ShortAllocator*)proxy;
	}

	internal static unsafe void AssignShort(ushort* _Obj, ushort* value)
	{
		*_Obj = *value;
	}

	internal static unsafe ushort* AllocateShortBuffer(std2.ShortAllocator* _Al, ulong* _Count)
	{
		return AllocateShortArray(_Al, *_Count);
	}

	internal static unsafe ushort* PassShortPointer(ushort* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void CopyShortWithAllocator(std2.ShortAllocator* allocator, ushort* _Ptr, ushort* value)
	{
		*_Ptr = *value;
	}

	internal static unsafe ushort* GetShortIteratorTarget(ushort** _It)
	{
		return *_It;
	}

	internal static unsafe void ClearShortVectorHelper(std2.SizedBlock57* block)
	{
	}

	internal static unsafe ushort* AllocateShortArray(std2.ShortAllocator* allocator, ulong _Count)
	{
		// Counts above long.MaxValue go to aaad before any multiplication. Below that limit,
		// doubling the count to get bytes cannot overflow a ulong.
		if (_Count > (ulong)long.MaxValue)
			aaad();
		ulong byteCount = _Count * 2UL;
		void* memory;
		// The route depends on the byte size. Example: 2048 elements are 4096 bytes and go to
		// aaop, while 10 elements are 20 bytes and go to @new. A count of zero allocates nothing
		// and returns null.
		if (byteCount >= 4096UL)
			memory = aaop(byteCount);
		else if (byteCount != 0UL)
			memory = @new(byteCount);
		else
			memory = null;
		return (ushort*)memory;
	}

	internal static unsafe ushort* ReturnShortPointer(ushort* _Val)
	{
		return _Val;
	}

	internal static unsafe ushort* StoreAndReturnShort(ushort* _Location, ushort* value)
	{
		*_Location = *value;
		return _Location;
	}

	internal static unsafe ushort* GetShortIteratorPointer(ushort** _Val)
	{
		return *_Val;
	}

	/// <summary>
	/// Both records are cast to AKENNER and handed to apjd; target is returned so calls can be
	/// chained.
	/// </summary>
	internal static unsafe CAttribInfo_Single* AssignAttributeInfo(CAttribInfo_Single* target, CAttribInfo_Single* source)
	{
		apjd((AKENNER*)target, (AKENNER*)source);
		return target;
	}

	internal static unsafe ushort* ForwardShortValuePointer(ushort* _Val)
	{
		return _Val;
	}
}
