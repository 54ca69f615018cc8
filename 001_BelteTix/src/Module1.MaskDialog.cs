/*
 * Connects native dialog-manager entry points to the WPF mask windows. Every method that takes a
 * CWPFDialogsManager pointer ignores it. These methods look up the top window through
 * CWPFWindowHelper, or the calling thread's top window, forward the call to it, and return 0 or
 * null when there is none. Another group converts between raw row indices of list boxes and combo
 * boxes and indices that skip separator rows; GetControlValue uses these when it reports a
 * control's value as a double selected by a value-type code. The remaining helpers build mask text
 * ids, hide dialogs, wrap a dialog in a native controller and give a window and its grids
 * persistence ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelteTix;
using WpfGuiPersistence;

internal partial class Module1
{
	/// <summary>
	/// Win32 id of the calling thread, used by WaitForNextDialogAction to choose that thread's own
	/// top window; SuppressUnmanagedCodeSecurity skips the security stack walk on each call.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("kernel32.dll")]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetCurrentThreadId();

	/// <summary>
	/// For a single-select list box or a combo box, returns the selected row's position counted
	/// over non-separator rows only, and -1 when nothing is selected or the selected row is a
	/// separator. For a multi-select list box, index is read as a separator-free position, and the
	/// result is 1 if that row is selected, 0 if not, and -1 if there is no selection or index is
	/// out of range. Rows that are not DormerioItemsControlItemBase count as ordinary rows, and any
	/// other control gives -1.
	/// </summary>
	internal static int GetSeparatorFreeSelectedIndex(object control, int index)
	{
		DormerioAdaptiveListBox listBox = control as DormerioAdaptiveListBox;
		if (listBox != null)
		{
			if (listBox.SelectionMode == SelectionMode.Single)
			{
				if (listBox.SelectedIndex == -1)
				{
					return -1;
				}
				DormerioItemsControlItemBase selectedItem = listBox.Items[listBox.SelectedIndex] as DormerioItemsControlItemBase;
				if (selectedItem != null && selectedItem.SeparatorType != 0)
				{
					return -1;
				}
				// Starts at -1 so the first counted row becomes 0; for rows [A, separator, B] with
				// raw selection 2, the count goes 0, stays 0, then reaches 1, which is returned.
				int separatorFreeIndex = -1;
				for (int i = 0; i < listBox.Items.Count; i++)
				{
					DormerioItemsControlItemBase item = listBox.Items[i] as DormerioItemsControlItemBase;
					if (item == null || item.SeparatorType == 0)
					{
						separatorFreeIndex++;
					}
					// The check follows the increment, so the selected row itself is already
					// counted when its position is returned.
					if (i == listBox.SelectedIndex)
					{
						return separatorFreeIndex;
					}
				}
				return -1;
			}
			// Multi-selection path: index is an input here, whereas the single-select paths ignore
			// it.
			if (listBox.SelectedItems.Count < 1)
			{
				return -1;
			}
			// The index is separator-free, so it can never name a separator; the raw item count
			// bounds it from above.
			if (index < 0 || index >= listBox.Items.Count)
			{
				return -1;
			}
			// Counts non-separator rows the same way as the single-select loop, so counter equals
			// index exactly at the requested row.
			int counter = -1;
			for (int i = 0; i < listBox.Items.Count; i++)
			{
				DormerioItemsControlItemBase item = listBox.Items[i] as DormerioItemsControlItemBase;
				if (item == null || item.SeparatorType == 0)
				{
					counter++;
				}
				// A row that is not DormerioItemsControlItemBase has no IsSelected, so it never
				// matches and the loop can run through to -1.
				if (counter == index && item != null)
				{
					return item.IsSelected ? 1 : 0;
				}
			}
			return -1;
		}
		// Same counting as the single-select list box; the index argument plays no part for combo
		// boxes.
		ComboBox comboBox = control as ComboBox;
		if (comboBox != null)
		{
			if (comboBox.SelectedIndex == -1)
			{
				return -1;
			}
			DormerioItemsControlItemBase selectedItem = comboBox.Items[comboBox.SelectedIndex] as DormerioItemsControlItemBase;
			if (selectedItem != null && selectedItem.SeparatorType != 0)
			{
				return -1;
			}
			int separatorFreeIndex = -1;
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				DormerioItemsControlItemBase item = comboBox.Items[i] as DormerioItemsControlItemBase;
				if (item == null || item.SeparatorType == 0)
				{
					separatorFreeIndex++;
				}
				if (i == comboBox.SelectedIndex)
				{
					return separatorFreeIndex;
				}
			}
			return -1;
		}
		return -1;
	}

	/// <summary>
	/// Maps a raw row index to its separator-free position by subtracting the separators before it;
	/// for rows [separator, A, separator, B], raw index 3 has two separators before it and gives 1.
	/// Negative or out-of-range indices, a separator row and any other control give -1.
	/// </summary>
	internal static int ConvertToSeparatorFreeIndex(object control, int original_index)
	{
		if (original_index < 0)
		{
			return -1;
		}
		DormerioAdaptiveListBox listBox = control as DormerioAdaptiveListBox;
		if (listBox != null)
		{
			if (original_index >= listBox.Items.Count)
			{
				return -1;
			}
			DormerioItemsControlItemBase originalItem = listBox.Items[original_index] as DormerioItemsControlItemBase;
			if (originalItem != null && originalItem.SeparatorType != 0)
			{
				return -1;
			}
			int separatorCount = 0;
			for (int i = 0; i < original_index; i++)
			{
				DormerioItemsControlItemBase item = listBox.Items[i] as DormerioItemsControlItemBase;
				if (item != null && item.SeparatorType != 0)
				{
					separatorCount++;
				}
			}
			return original_index - separatorCount;
		}
		ComboBox comboBox = control as ComboBox;
		if (comboBox != null)
		{
			if (original_index >= comboBox.Items.Count)
			{
				return -1;
			}
			DormerioItemsControlItemBase originalItem = comboBox.Items[original_index] as DormerioItemsControlItemBase;
			if (originalItem != null && originalItem.SeparatorType != 0)
			{
				return -1;
			}
			int separatorCount = 0;
			for (int i = 0; i < original_index; i++)
			{
				DormerioItemsControlItemBase item = comboBox.Items[i] as DormerioItemsControlItemBase;
				if (item != null && item.SeparatorType != 0)
				{
					separatorCount++;
				}
			}
			return original_index - separatorCount;
		}
		return -1;
	}

	/// <summary>
	/// A null window is ignored. Only an active window triggers the extra native call before it is
	/// hidden. Setting Visibility to Hidden keeps the window object alive instead of closing it.
	/// </summary>
	internal static unsafe void HideDialogWindow(DormerioDialog pWindow)
	{
		if (pWindow == null)
		{
			return;
		}
		if (pWindow.IsActive)
		{
			abyx(abty());
		}
		pWindow.Visibility = Visibility.Hidden;
	}

	/// <summary>
	/// Combines the window's mask table with a per-window text id; table 5 and text id 42 give (5 +
	/// 100) * 100000 + 42 = 10500042, and a null window counts as table 0, giving 10000042. Tables
	/// above 21374 take the product past int range.
	/// </summary>
	internal static int ComputeMaskTextId(CNemMaskeWpfWindow pWindow, int textIdOfWindow)
	{
		int maskTable = 0;
		if (pWindow != null)
		{
			maskTable = pWindow.NemMaskenTb;
		}
		return (maskTable + 100) * 100000 + textIdOfWindow;
	}

	/// <summary>
	/// Writes the default only when the named value has not been created yet or overwriting is
	/// forced, so an existing value survives repeated calls.
	/// </summary>
	internal static unsafe void EnsureDebugIntValue(char* valueName, int defaultValue, bool forceOverwriteExisting)
	{
		if (isDialogFrameworkDebugIntValueCreated(valueName) == 0 || forceOverwriteExisting)
		{
			setDialogFrameworkDebugIntValue(valueName, defaultValue);
		}
	}

	/// <summary>
	/// Hands the item template to the current top window and returns its result; with no top window
	/// nothing is added and 0 is returned.
	/// </summary>
	internal static unsafe int AddDialogItemTemplate(CWPFDialogsManager* manager, ALLWIN_DlgItemTemplate* pDlgItemTmp)
	{
		CNemMaskeWpfWindow window = CWPFWindowHelper.instance().GetTopWindow();
		if (window != null)
		{
			return window.AddItemTmpAllWinDialog(pDlgItemTmp);
		}
		return 0;
	}

	/// <summary>
	/// With no top window the completion signal is dropped silently.
	/// </summary>
	internal static unsafe void CompleteDialogItems(CWPFDialogsManager* manager)
	{
		CNemMaskeWpfWindow window = CWPFWindowHelper.instance().GetTopWindow();
		if (window != null)
		{
			window.AddDialogItemsCompleted();
		}
	}

	/// <summary>
	/// Unlike its siblings, this looks up the top window of the calling thread. A thread therefore
	/// waits on its own dialog even while another thread owns the global top window.
	/// </summary>
	internal static unsafe int WaitForNextDialogAction(CWPFDialogsManager* manager, ALLWIN_TransferActionData* pGetData)
	{
		CNemMaskeWpfWindow window = CWPFWindowHelper.instance().GetTopWindowOfThread(GetCurrentThreadId());
		if (window != null)
		{
			return window.WaitForNextActionAllWinDialog(pGetData);
		}
		return 0;
	}

	/// <summary>
	/// Accepts an object that is an IDormerioWpfDialog, a Visual or both, and returns null when it
	/// is neither. The controller is built in 48 bytes of native memory, and the returned pointer
	/// belongs to the caller.
	/// </summary>
	internal static unsafe IDormerioWpfDialogNativeController* CreateNativeDialogController(object pGuiObjectPresentation, bool createWeakControllerOnly)
	{
		IDormerioWpfDialog dialog = pGuiObjectPresentation as IDormerioWpfDialog;
		Visual visual = pGuiObjectPresentation as Visual;
		if (dialog == null && visual == null)
		{
			return null;
		}
		// The size here must match the size passed to delete below, or the release would not match
		// the allocation.
		DialogNativeController* memory = (DialogNativeController*)@new(48ul);
		DialogNativeController* controller = null;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				controller = ahiy(memory, dialog, visual, abwi(visual), createWeakControllerOnly);
			}
			// Set only after construction returns, so an exception thrown by the constructor
			// leaves it false and the finally block frees the memory. If allocation itself
			// returned null, null is returned without an exception.
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)memory, 48ul);
			}
		}
		return (IDormerioWpfDialogNativeController*)controller;
	}

	/// <summary>
	/// Creates an instance of the named type from the named assembly through LooselyCoupledCaller
	/// and returns it as a plain object.
	/// </summary>
	internal static object createDotNetObjectThroughReflection(string pAssemblyName, string pTypeNameToCreate)
	{
		return new LooselyCoupledCaller(pAssemblyName, pTypeNameToCreate).GetInstanceCreated();
	}

	/// <summary>
	/// These three queries read static state on DormerioDialog, so they answer for all dialog
	/// instances.
	/// </summary>
	internal static unsafe bool IsAnyDialogActive(CWPFDialogsManager* manager)
	{
		return DormerioDialog.IsAnyInstanceActive();
	}

	internal static unsafe bool IsAnyDialogCreated(CWPFDialogsManager* manager)
	{
		return DormerioDialog.IsAnyInstanceCreated();
	}

	internal static unsafe bool IsWpfInModalState(CWPFDialogsManager* manager)
	{
		return DormerioDialog.IsWpfInModalState();
	}

	/// <summary>
	/// With no active dialog every key is wanted; otherwise the active dialog decides for the given
	/// virtual-key code.
	/// </summary>
	internal static unsafe bool WantsKeyboardMessage(CWPFDialogsManager* manager, uint vkCode)
	{
		bool wantsMessage = true;
		IDormerioWpfDialog activeDialog = DormerioDialog.GetActiveInstance();
		if (activeDialog != null)
		{
			wantsMessage = activeDialog.WantsKeyboardMsgWhenModeless(vkCode);
		}
		return wantsMessage;
	}

	/// <summary>
	/// The first field of the tuple holds the address of an out slot. The slot receives a weak-only
	/// controller for the top window, or null when there is no top window.
	/// </summary>
	internal static unsafe void GetTopDialogController(CWPFDialogsManager* manager, boost.tuples.TupleLayout29* @params)
	{
		IDormerioWpfDialogNativeController** controller = *(IDormerioWpfDialogNativeController***)@params;
		IDormerioWpfDialog topDialog = CWPFWindowHelper.instance().GetTopWindow();
		if (topDialog != null)
		{
			*controller = CreateNativeDialogController(topDialog, true);
		}
		else
		{
			*controller = null;
		}
	}

	/// <summary>
	/// Chooses a branch by control type, tested in the order of the casts, then by iValueType; any
	/// pairing no branch handles returns 0.0. The selected-index and image-background codes are
	/// read only for the controls that check them.
	/// </summary>
	internal static double GetControlValue(DependencyObject pDependencyObject, int iValueType)
	{
		const int ValueTypeCurrent = 65536;
		const int ValueTypeMinimum = 131072;
		const int ValueTypeMaximum = 262144;
		const int ValueTypeDefault = 1048576;
		const int ValueTypeAttribute = 2097152;
		const int ValueTypeSelectedIndex = 1441792;
		const int ValueTypeImageBackground = 1073741824;

		double value = 0.0;
		DormerioTextBox textBox = pDependencyObject as DormerioTextBox;
		ComboBox comboBox = pDependencyObject as ComboBox;
		DormerioScrollBar scrollBar = pDependencyObject as DormerioScrollBar;
		DormerioSlider slider = pDependencyObject as DormerioSlider;
		DormerioAdaptiveListBox adaptiveListBox = pDependencyObject as DormerioAdaptiveListBox;
		DormerioListBox listBox = pDependencyObject as DormerioListBox;
		DormerioButton button = pDependencyObject as DormerioButton;
		DormerioLabel label = pDependencyObject as DormerioLabel;
		DormerioRefPointButton refPointButton = pDependencyObject as DormerioRefPointButton;
		DormerioRadioPushButton radioPushButton = pDependencyObject as DormerioRadioPushButton;
		DormerioTabControl tabControl = pDependencyObject as DormerioTabControl;
		UniDataViewControl uniDataViewControl = pDependencyObject as UniDataViewControl;

		// The textbox is tested first, so no later branch sees a DormerioTextBox.
		if (textBox != null)
		{
			ControlProperty settings = CNemMaskeWpfWindow.GetSettingsOfControl(textBox);
			switch (iValueType)
			{
				case ValueTypeCurrent:
					// The edit box type chooses the reader; any other edit type reports 0.
					switch (textBox.EditBoxType)
					{
						case DormerioEditBox.EditBoxTypeEnum.IntVal:
							value = textBox.GetIntValue();
							break;
						case DormerioEditBox.EditBoxTypeEnum.DoubleVal:
							value = textBox.GetDoubleValue();
							break;
						case DormerioEditBox.EditBoxTypeEnum.DateAs_IntVal:
							value = textBox.GetDateIntValueFromDateStrg();
							break;
						default:
							value = 0.0;
							break;
					}
					break;
				case ValueTypeMinimum:
					value = Convert.ToDouble(textBox.MinValue);
					break;
				case ValueTypeMaximum:
					value = Convert.ToDouble(textBox.MaxValue);
					break;
				case ValueTypeDefault:
					value = Convert.ToDouble(textBox.DefaultValue);
					break;
				case ValueTypeAttribute:
					value = settings.ConvertButtonAttributeToDormerio();
					break;
				default:
					value = 0.0;
					break;
			}
		}
		else if (comboBox != null && iValueType == ValueTypeCurrent)
		{
			// A 256-colour combo reports its raw index, and every other colour combo reports it
			// one-based: index 2 gives 3, and no selection (-1) gives -1 or 0 respectively.
			DormerioColorComboBox colorComboBox = pDependencyObject as DormerioColorComboBox;
			if (colorComboBox != null)
			{
				if (colorComboBox.MaxColors == 256)
				{
					value = Convert.ToDouble(comboBox.SelectedIndex);
				}
				else
				{
					value = Convert.ToDouble(comboBox.SelectedIndex + 1);
				}
			}
			else if (comboBox.SelectedIndex == -1)
			{
				value = 0.0;
			}
			else if (comboBox is DormerioLineTypeComboBox || comboBox is DormerioPatternComboBox || comboBox is DormerioHatchingComboBox || comboBox is DormerioSymbolComboBox)
			{
				value = Convert.ToDouble(comboBox.SelectedValue);
			}
			else
			{
				// One-based separator-free position: for rows [A, separator, B] with B selected,
				// the position 1 becomes 2. The -1 case was already handled above as 0.
				value = Convert.ToDouble(GetSeparatorFreeSelectedIndex(comboBox, -1) + 1);
			}
		}
		else if (scrollBar != null && iValueType == ValueTypeCurrent)
		{
			value = scrollBar.Value;
		}
		else if (slider != null && iValueType == ValueTypeCurrent)
		{
			value = slider.Value;
		}
		else if (adaptiveListBox != null)
		{
			// The selected-index code returns the list box's own index unchanged, while the
			// current-value code returns it one-based, except that a double list box returns the
			// number stored at SelectedIndex.
			if (iValueType == ValueTypeSelectedIndex)
			{
				value = adaptiveListBox.GetSelectedItemIndex();
			}
			else if (iValueType == ValueTypeCurrent)
			{
				if (adaptiveListBox.GetAllwinTypeFromListBoxType() != AllWIN_TypeItem.TYPE_DOUBLE_LISTBOX)
				{
					value = adaptiveListBox.GetSelectedItemIndex() + 1;
				}
				else
				{
					value = adaptiveListBox.GetDoubleValueAt(adaptiveListBox.SelectedIndex);
				}
			}
		}
		else if (listBox != null)
		{
			// A plain DormerioListBox answers only the selected-index code, with its
			// separator-free position or -1.
			if (iValueType == ValueTypeSelectedIndex)
			{
				value = GetSeparatorFreeSelectedIndex(listBox, -1);
			}
		}
		else if (button != null)
		{
			if (iValueType == ValueTypeCurrent)
			{
				// Text content is parsed through the control settings; the success flag is
				// discarded, and missing settings leave 0.
				if (button.Content is string)
				{
					ControlProperty settings = CNemMaskeWpfWindow.GetSettingsOfControl(button);
					if (settings != null)
					{
						bool conversionResult = false;
						value = settings.GetVariableFromString((string)button.Content, false, ref conversionResult);
					}
				}
				else if (button.Type == DormerioButton.TypeButton_Type.TYPE_COLOR)
				{
					ControlProperty settings = CNemMaskeWpfWindow.GetSettingsOfControl(button);
					// A stored displayed value takes precedence over the brush colour.
					if (settings.DisplayedIVal != null)
					{
						value = Convert.ToDouble(settings.DisplayedIVal);
					}
					else
					{
						// Packs the colour as R * 65536 + G * 256 + B, so R=1, G=2, B=3 gives (256
						// + 2) * 256 + 3 = 66051.
						Color color = (button.FillBrush as SolidColorBrush).Color;
						value = (color.R * 256 + color.G) * 256 + color.B;
					}
				}
			}
			else if (iValueType == ValueTypeImageBackground && button.Content != null)
			{
				DormerioImage image = button.Content as DormerioImage;
				if (image != null)
				{
					// Only an image as content reports a background code; any other background
					// type and any non-image content report 0.
					switch (image.GeneratedImageBackGroundType)
					{
						case DormerioImage.GeneratedImageBackGroundEnum.eGeneratedImageBackGround_View_Dependent_on_Palette:
							value = -18.0;
							break;
						case DormerioImage.GeneratedImageBackGroundEnum.eGeneratedImageBackGround_Free_View_Independent_from_Palette:
							value = -17.0;
							break;
						case DormerioImage.GeneratedImageBackGroundEnum.eGeneratedImageBackGround_View_Independent_from_Palette:
							value = -16.0;
							break;
						default:
							value = 0.0;
							break;
					}
				}
			}
		}
		else if (label != null)
		{
			if (iValueType == ValueTypeCurrent)
			{
				if (label.Content is string)
				{
					ControlProperty settings = CNemMaskeWpfWindow.GetSettingsOfControl(label);
					if (settings != null)
					{
						bool conversionResult = false;
						value = settings.GetVariableFromString((string)label.Content, false, ref conversionResult);
					}
				}
			}
			else if (iValueType == ValueTypeImageBackground && label.Content != null)
			{
				// Labels use the same background mapping as buttons.
				DormerioImage image = label.Content as DormerioImage;
				if (image != null)
				{
					switch (image.GeneratedImageBackGroundType)
					{
						case DormerioImage.GeneratedImageBackGroundEnum.eGeneratedImageBackGround_View_Dependent_on_Palette:
							value = -18.0;
							break;
						case DormerioImage.GeneratedImageBackGroundEnum.eGeneratedImageBackGround_Free_View_Independent_from_Palette:
							value = -17.0;
							break;
						case DormerioImage.GeneratedImageBackGroundEnum.eGeneratedImageBackGround_View_Independent_from_Palette:
							value = -16.0;
							break;
						default:
							value = 0.0;
							break;
					}
				}
			}
		}
		else if (refPointButton != null)
		{
			if (iValueType == ValueTypeCurrent)
			{
				// Starts from NONE, so a position missing from the switch reports NONE; the
				// integer value of the enum is returned.
				bzpkt_positionen position = bzpkt_positionen.BZPKT_NONE;
				switch (refPointButton.RefPointPosition)
				{
					case DormerioRefPointButton.RefPoint_Position.None:
						position = bzpkt_positionen.BZPKT_NONE;
						break;
					case DormerioRefPointButton.RefPoint_Position.TopLeft:
						position = bzpkt_positionen.BZPKT_TOP_LEFT;
						break;
					case DormerioRefPointButton.RefPoint_Position.TopCenter:
						position = bzpkt_positionen.BZPKT_TOP_CENTER;
						break;
					case DormerioRefPointButton.RefPoint_Position.TopRight:
						position = bzpkt_positionen.BZPKT_TOP_RIGHT;
						break;
					case DormerioRefPointButton.RefPoint_Position.CenterLeft:
						position = bzpkt_positionen.BZPKT_CENTER_LEFT;
						break;
					case DormerioRefPointButton.RefPoint_Position.CenterCenter:
						position = bzpkt_positionen.BZPKT_CENTER;
						break;
					case DormerioRefPointButton.RefPoint_Position.CenterRight:
						position = bzpkt_positionen.BZPKT_CENTER_RIGHT;
						break;
					case DormerioRefPointButton.RefPoint_Position.BottomLeft:
						position = bzpkt_positionen.BZPKT_BOTTOM_LEFT;
						break;
					case DormerioRefPointButton.RefPoint_Position.BottomCenter:
						position = bzpkt_positionen.BZPKT_BOTTOM_CENTER;
						break;
					case DormerioRefPointButton.RefPoint_Position.BottomRight:
						position = bzpkt_positionen.BZPKT_BOTTOM_RIGHT;
						break;
				}
				value = (int)position;
			}
		}
		else if (radioPushButton != null)
		{
			// Only the attribute code gives a value for a radio push button; every other code
			// gives 0.
			ControlProperty settings = CNemMaskeWpfWindow.GetSettingsOfControl(radioPushButton);
			if (iValueType != ValueTypeAttribute)
			{
				value = 0.0;
			}
			else
			{
				value = settings.ConvertButtonAttributeToDormerio();
			}
		}
		else if (tabControl != null)
		{
			if (iValueType == ValueTypeSelectedIndex)
			{
				value = tabControl.ForwardSelectedTabIndexToDormerio();
			}
		}
		else if (uniDataViewControl != null)
		{
			// Both the selected-index code and the attribute code report the same projection type.
			if (iValueType == ValueTypeSelectedIndex)
			{
				value = (int)uniDataViewControl.GetIProjTypeFromProjection();
			}
			else if (iValueType == ValueTypeAttribute)
			{
				value = (int)uniDataViewControl.GetIProjTypeFromProjection();
			}
		}
		return value;
	}

	/// <summary>
	/// The native handle is reinterpreted as a pointer without any check, so a zero handle becomes
	/// a null pointer.
	/// </summary>
	internal static unsafe WindowHandle* GetTopWindowHandle2(CWPFDialogsManager* manager)
	{
		IntPtr handle = CWPFWindowHelper.instance().GetTopWindowHandle();
		return (WindowHandle*)handle.ToPointer();
	}

	/// <summary>
	/// Same conversion as above for the window chosen by tbNum and folgeNum.
	/// </summary>
	internal static unsafe WindowHandle* GetSpecificWindowHandle2(CWPFDialogsManager* manager, int tbNum, int folgeNum)
	{
		IntPtr handle = CWPFWindowHelper.instance().GetSpecificWindowHandle(tbNum, folgeNum);
		return (WindowHandle*)handle.ToPointer();
	}

	/// <summary>
	/// Returns 0 when there is no top window; otherwise the window answers for the given radio
	/// group number.
	/// </summary>
	internal static unsafe int GetActiveRadioNum(CWPFDialogsManager* manager, int radiosBeriechNum)
	{
		CNemMaskeWpfWindow window = CWPFWindowHelper.instance().GetTopWindow();
		if (window == null)
		{
			return 0;
		}
		return window.GetActiveRadioAblaufNum(radiosBeriechNum);
	}

	/// <summary>
	/// Does nothing unless the window is non-null and all three strings are non-empty. Otherwise it
	/// gives the window a container uid and persistent positioning, then gives each collected grid
	/// an id built from its ablauf and bereich numbers.
	/// </summary>
	internal static void introducePersistenceForDialog(CNemMaskeWpfWindow pMaskeWpfWindow, string leafUpperPath, string resourceAssembly, string mappingFileNameOut)
	{
		if (pMaskeWpfWindow == null || string.IsNullOrEmpty(resourceAssembly) || string.IsNullOrEmpty(mappingFileNameOut) || string.IsNullOrEmpty(leafUpperPath))
		{
			return;
		}
		List<DormerioGridControl> gridControls = new List<DormerioGridControl>();
		CollectGridControlsRecursive(pMaskeWpfWindow, gridControls);
		// Leaf path, assembly and mapping file joined with backslashes; "Masks", "Res" and
		// "Mask1.XAML" give "Masks\Res\Mask1" once the suffix is removed below.
		string containerUid = $"{leafUpperPath}\\{resourceAssembly}\\{mappingFileNameOut}";
		string xamlSuffix = ".xaml";
		// The suffix test ignores case, using the current culture because null is passed.
		if (containerUid.EndsWith(xamlSuffix, ignoreCase: true, null))
		{
			containerUid = containerUid.Substring(0, containerUid.Length - xamlSuffix.Length);
		}
		DormerioPersistence.SetContainerUid(pMaskeWpfWindow, containerUid);
		DormerioPersistence.SetWindowPositioningMode(pMaskeWpfWindow, DormerioPersistence.WindowPositioningModes.Persistent);
		// The window is already configured at this point, so a window with no grids still gets its
		// uid and positioning mode.
		if (gridControls.Count == 0)
		{
			return;
		}
		foreach (DormerioGridControl item in gridControls)
		{
			int form_ablauf = CNemMaskeWpfWindow.GetAblaufNum(item);
			int bereichNum = CNemMaskeWpfWindow.GetBereichNum(item);
			// Grid 3/7 gets "dormerioGrid_3_7"; two grids with the same pair would receive the
			// same id.
			DormerioPersistence.SetControlUid(item, $"dormerioGrid_{form_ablauf}_{bereichNum}");
		}
	}

	/// <summary>
	/// Passes the native array pointer to the top window as an IntPtr and returns its result, or 0
	/// with no top window; the four methods below follow the same pattern.
	/// </summary>
	internal static unsafe int InitialiseWpfControls(CWPFDialogsManager* manager, ArrayData* ptrArrayData)
	{
		CNemMaskeWpfWindow window = CWPFWindowHelper.instance().GetTopWindow();
		if (window == null)
		{
			return 0;
		}
		return window.InitialiseWPFControls((IntPtr)(void*)ptrArrayData);
	}

	/// <summary>
	/// The klupe pointer and the database flag are passed on unchanged; closing happens only on the
	/// global top window.
	/// </summary>
	internal static unsafe int CloseWpfControls(CWPFDialogsManager* manager, ArrayData* ptrArrayData, int* klupe, bool bRemoveInternDB)
	{
		CNemMaskeWpfWindow window = CWPFWindowHelper.instance().GetTopWindow();
		if (window == null)
		{
			return 0;
		}
		return window.CloseWPFControls((IntPtr)(void*)ptrArrayData, (IntPtr)(void*)klupe, bRemoveInternDB);
	}

	/// <summary>
	/// Forwards the test type and the check-button text length to the top window's XAML array-data
	/// test.
	/// </summary>
	internal static unsafe int RunBinaryDataTest(CWPFDialogsManager* manager, ArrayData* ptrArrayData, int iWPFBinaryDataTestType, int iWPFCheckButtonTextLength)
	{
		CNemMaskeWpfWindow window = CWPFWindowHelper.instance().GetTopWindow();
		if (window == null)
		{
			return 0;
		}
		return window.RunArrayDatatestOfXaml((IntPtr)(void*)ptrArrayData, iWPFBinaryDataTestType, iWPFCheckButtonTextLength);
	}

	/// <summary>
	/// Focus goes to the control identified by its ablauf and bereich numbers on the top window.
	/// </summary>
	internal static unsafe int SetFocusToDialogControl(CWPFDialogsManager* manager, int ablaufNr, int bereichNr)
	{
		CNemMaskeWpfWindow window = CWPFWindowHelper.instance().GetTopWindow();
		if (window == null)
		{
			return 0;
		}
		return window.SetFocusToControl(ablaufNr, bereichNr);
	}

	/// <summary>
	/// Like InitialiseWpfControls, but the controls are initialised from a native attribute set.
	/// </summary>
	internal static unsafe int InitialiseWpfControlsByAttributes(CWPFDialogsManager* manager, CN_AttribSet* ptrAttribSet)
	{
		CNemMaskeWpfWindow window = CWPFWindowHelper.instance().GetTopWindow();
		if (window == null)
		{
			return 0;
		}
		return window.InitialiseWPFControlsByAttributes((IntPtr)(void*)ptrAttribSet);
	}
}
