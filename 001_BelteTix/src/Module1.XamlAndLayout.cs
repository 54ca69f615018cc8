/*
 * Rewrites dialog XAML one line at a time, moves dialog controls from an absolutely positioned
 * Canvas into StackPanel and DockPanel layouts, and wraps raw native memory. InjectXamlClass and
 * the Remove filters each take one line and return it changed, or empty to drop it;
 * removeLinesRange drops a whole marker-bounded block from the line array, and it and several
 * filters rely on isExactMatchingLine. The three Arrange methods that build panels take each
 * control off the source canvas before adding it to a new panel in the destination grid, so a
 * control never has two parents. The unsafe members read and write pointer-sized slots. These
 * include GCHandle slots that must be allocated, targeted, read and then freed; owning slots that
 * release the old pointer when replaced; list-node values stored 16 bytes past the node pointer;
 * and overflow-checked node allocation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

internal partial class Module1
{
	internal static string InjectXamlClass(string lineFromXamlToProcess, string compiledClassWithNamespace)
	{
		// A null or empty class name leaves the line unchanged, so no x:Class attribute is added.
		if (string.IsNullOrEmpty(compiledClassWithNamespace))
		{
			return lineFromXamlToProcess;
		}
		// The group captures the tag name plus one character that is not a dot, which skips
		// property-element tags such as "<CNemMaskeWpfWindow.Resources>". The attribute goes in
		// after that character: "<CNemMaskeWpfWindow xmlns=..." with class "A.B" becomes
		// "<CNemMaskeWpfWindow x:Class="A.B" xmlns=...".
		return System.Text.RegularExpressions.Regex.Replace(lineFromXamlToProcess, "(<CNemMaskeWpfWindow[^\\.])", "$1x:Class=\"" + compiledClassWithNamespace + "\" ");
	}

	/// <summary>
	/// True only when the line holds matches of the pattern and nothing else but whitespace. "
	/// &lt;ResourceDictionary /&gt;  " counts, but "&lt;Grid&gt;&lt;ResourceDictionary /&gt;" does
	/// not. Two matches on one line with nothing else also count.
	/// </summary>
	internal static bool isExactMatchingLine(string line, string regexToSearchFor)
	{
		bool isExactMatch = false;
		if (System.Text.RegularExpressions.Regex.IsMatch(line, regexToSearchFor))
		{
			// Every match is removed and the rest is trimmed, so only surrounding whitespace may
			// remain for the line to count as exact.
			isExactMatch = string.IsNullOrEmpty(System.Text.RegularExpressions.Regex.Replace(line, regexToSearchFor, "").Trim());
		}
		return isExactMatch;
	}

	/// <summary>
	/// Returns the lines outside every block that runs from a start-marker line through an
	/// end-marker line, both markers included. ["a","&lt;S&gt;","b","&lt;E&gt;","c"] gives
	/// ["a","c"]. An empty array gives an empty list, and a start marker with no end drops every
	/// line after it.
	/// </summary>
	internal static List<string> removeLinesRange(string[] pAllLines, string regMatchFirstLineToRemove, string regMatchLastLineToRemove)
	{
		int lineIndex = default(int);
		List<string> keptLines = new List<string>();
		bool isRangeOpen = false;
		lineIndex = 0;
		if (0 < (pAllLines.Length))
		{
			while (true)
			{
				string line = pAllLines[lineIndex];
				// A start-marker line opens the range and is never kept.
				if (isExactMatchingLine(line, regMatchFirstLineToRemove))
				{
					isRangeOpen = true;
				}
				else if (!isRangeOpen)
				{
					keptLines.Add(line);
				}
				// The range is closed only after the keep check, so an end-marker line inside a
				// range is dropped too. An end marker met while no range is open is kept. A line
				// matching both markers is dropped and leaves the range closed.
				if (isExactMatchingLine(line, regMatchLastLineToRemove))
				{
					isRangeOpen = false;
				}
				if (lineIndex == (pAllLines.Length - 1))
				{
					break;
				}
				++lineIndex;
			}
		}
		return keptLines;
	}

	/// <summary>
	/// Drops an x:Class attribute from every element except the window's opening tag, the one
	/// InjectXamlClass gives the class.
	/// </summary>
	internal static string RemoveXClassAttribute(string lineFromXamlToProcess)
	{
		// The window's opening line is returned as it stands, including any x:Class already on it.
		if (System.Text.RegularExpressions.Regex.IsMatch(lineFromXamlToProcess, "<CNemMaskeWpfWindow[^\\.]"))
		{
			return lineFromXamlToProcess;
		}
		// The leading whitespace is removed with the attribute, so no double space is left. Only
		// values without a quote inside are matched.
		return System.Text.RegularExpressions.Regex.Replace(lineFromXamlToProcess, "\\s*x:Class=\"[^\"]*\"", "");
	}

	/// <summary>
	/// Drops DataContext="{Binding ...}" attributes: the saved dialog gets its data context from
	/// its code, not from the binding of the window it was saved from.
	/// </summary>
	internal static string RemoveDataContextBinding(string lineFromXamlToProcess)
	{
		// The match needs a value that starts with "{Binding" and ends with "}" with no quote in
		// between; other DataContext values stay.
		return System.Text.RegularExpressions.Regex.Replace(lineFromXamlToProcess, "\\s*DataContext=\"\\{Binding[^\"]*\\}\"", "");
	}

	/// <summary>
	/// Drops a line that only references a resource dictionary by Source, e.g.
	/// "&lt;ResourceDictionary Source="/Styles;component/Dialog.xaml" /&gt;": the compiled dialog
	/// gets these styles from the application.
	/// </summary>
	internal static string RemoveResourceDictionary(string lineFromXamlToProcess)
	{
		// Only the self-closing form is matched; a ResourceDictionary with a body or closing tag
		// is kept. The dropped line comes back as an empty string, not removed from the output.
		return isExactMatchingLine(lineFromXamlToProcess, "<ResourceDictionary\\s+Source=\"[^\"]*\"\\s*/>") ? string.Empty : lineFromXamlToProcess;
	}

	/// <summary>
	/// Drops a line that is only an empty "&lt;ResourceDictionary /&gt;".
	/// </summary>
	internal static string RemoveEmptyResourceDictionary(string lineFromXamlToProcess)
	{
		return isExactMatchingLine(lineFromXamlToProcess, "<ResourceDictionary\\s*/>") ? string.Empty : lineFromXamlToProcess;
	}

	/// <summary>
	/// Drops the XML declaration line ("&lt;?xml version=... ?&gt;") the XAML writer puts before
	/// the window element; a XAML page starts with the window element.
	/// </summary>
	internal static string RemoveNamespaceElement(string lineFromXamlToProcess)
	{
		// Only a line made up of the declaration alone is blanked; a declaration followed by other
		// markup on the same line stays.
		return isExactMatchingLine(lineFromXamlToProcess, "<\\?xml\\s[^>]*\\?>") ? string.Empty : lineFromXamlToProcess;
	}

	/// <summary>
	/// Builds a vertical StackPanel in the destination grid holding the list box above the dialog
	/// bar. Either control may be null and is then skipped.
	/// </summary>
	internal static void ArrangeListBoxAndDialogBar(Canvas pSrcCanvas, Grid pDestGrid, BelteTix.DormerioAdaptiveListBox pListBox, BelteTix.DormerioStandardDialogBar pDialogBar)
	{
		StackPanel stackPanel = new StackPanel();
		pDestGrid.Children.Add(stackPanel);
		if (pListBox != null)
		{
			// For these four list types the design width becomes a minimum width and the fixed
			// width is cleared, so the list can grow wider than its saved size but never narrower.
			if ((pListBox.ListBoxType == BelteTix.DormerioAdaptiveListBox.ListBoxTypeEnum.MultiInt) || (pListBox.ListBoxType == BelteTix.DormerioAdaptiveListBox.ListBoxTypeEnum.SingleInt) || (pListBox.ListBoxType == BelteTix.DormerioAdaptiveListBox.ListBoxTypeEnum.SingleDouble) || (pListBox.ListBoxType == BelteTix.DormerioAdaptiveListBox.ListBoxTypeEnum.SingleDoubleDim))
			{
				pListBox.MinWidth = pListBox.Width;
				pListBox.ClearValue(FrameworkElement.WidthProperty);
			}
			// The control must leave the canvas first; WPF throws InvalidOperationException when
			// an element that already has a logical parent is added to another panel.
			pSrcCanvas.Children.Remove(pListBox);
			stackPanel.Children.Add(pListBox);
			pListBox.IsTitleVisible = false;
		}
		if (pDialogBar != null)
		{
			// Clearing the fixed width lets the bar stretch across the stack panel; the 8-unit top
			// margin separates it from the list above.
			pDialogBar.ClearValue(FrameworkElement.WidthProperty);
			pDialogBar.Margin = new Thickness(0.0, 8.0, 0.0, 0.0);
			pSrcCanvas.Children.Remove(pDialogBar);
			stackPanel.Children.Add(pDialogBar);
			WpfGuiHelpers.LocalizeExtension localizeExtension = new WpfGuiHelpers.LocalizeExtension("3100089");
			// When the bar has exactly one of OK and Cancel, that button gets the localized text
			// for the key given to LocalizeExtension. With both or neither present, the captions
			// stay as they are.
			if (pDialogBar.Has_OK_BUTTON && !pDialogBar.Has_CANCEL_BUTTON)
			{
				pDialogBar[BelteTix.DormerioStandardDialogBar.SDBButtonType.eOK_BUTTON].Content = localizeExtension.ProvideValue(null);
			}
			else if (!pDialogBar.Has_OK_BUTTON && pDialogBar.Has_CANCEL_BUTTON)
			{
				pDialogBar[BelteTix.DormerioStandardDialogBar.SDBButtonType.eCANCEL_BUTTON].Content = localizeExtension.ProvideValue(null);
			}
		}
	}

	/// <summary>
	/// Puts the edit box and label in one DockPanel row, above the dialog bar in an outer
	/// StackPanel, and makes the edit box the window's focused element.
	/// </summary>
	internal static void ArrangeLabelAndEditBox(Canvas pSrcCanvas, Grid pDestGrid, BelteTix.DormerioLabel pLabel, BelteTix.DormerioEditBox pEditBox, BelteTix.DormerioStandardDialogBar pDialogBar, BelteTix.CNemMaskeWpfWindow pWindow)
	{
		StackPanel stackPanel = new StackPanel();
		pDestGrid.Children.Add(stackPanel);
		DockPanel dockPanel = new DockPanel();
		stackPanel.Children.Add(dockPanel);
		if (pEditBox != null)
		{
			pSrcCanvas.Children.Remove(pEditBox);
			// The edit box is docked right and added first, so the label, added last, fills the
			// remaining width under DockPanel's default last-child fill.
			DockPanel.SetDock(pEditBox, Dock.Right);
			dockPanel.Children.Add(pEditBox);
			FocusManager.SetFocusedElement(pWindow, pEditBox);
			// Without a fixed width the edit box could shrink to nothing; 40 keeps a usable
			// minimum.
			pEditBox.MinWidth = 40.0;
		}
		if (pLabel != null)
		{
			pSrcCanvas.Children.Remove(pLabel);
			pLabel.VerticalAlignment = VerticalAlignment.Center;
			pLabel.Margin = new Thickness(0.0, 0.0, 8.0, 0.0);
			dockPanel.Children.Add(pLabel);
		}
		if (pDialogBar != null)
		{
			pSrcCanvas.Children.Remove(pDialogBar);
			pDialogBar.ClearValue(FrameworkElement.WidthProperty);
			pDialogBar.Margin = new Thickness(0.0, 8.0, 0.0, 0.0);
			stackPanel.Children.Add(pDialogBar);
		}
	}

	/// <summary>
	/// Lays out an optional image on the left and, on the right, a column of the remaining labels,
	/// the radio buttons and an optional check box, with the dialog bar below. pLabels[0] only
	/// supplies the image and is not put into any panel.
	/// </summary>
	internal static void ArrangeLabelsAndRadioButtons(Canvas pSrcCanvas, Grid pDestGrid, List<BelteTix.DormerioLabel> pLabels, List<BelteTix.DormerioRadioButton> pRadioButtons, BelteTix.DormerioCheckBox pCheckBox, BelteTix.DormerioStandardDialogBar pDialogBar)
	{
		StackPanel stackPanel = new StackPanel();
		pDestGrid.Children.Add(stackPanel);
		DockPanel dockPanel = new DockPanel();
		stackPanel.Children.Add(dockPanel);
		// The right-hand column has a right margin of 24 and is docked before the image is added.
		StackPanel stackPanel2 = new StackPanel();
		Thickness thickness;
		thickness = new Thickness(0.0, 0.0, 24.0, 0.0);
		stackPanel2.Margin = thickness;
		DockPanel.SetDock(stackPanel2, Dock.Right);
		dockPanel.Children.Add(stackPanel2);
		if (pLabels != null)
		{
			if (pLabels.Count > 0)
			{
				BelteTix.DormerioLabel allplanLabel = pLabels[0];
				pSrcCanvas.Children.Remove(allplanLabel);
				// The image is used only when label 0's content is a DormerioImage and
				// GetSettingsOfControl returns settings for that label.
				BelteTix.DormerioImage allplanImage = allplanLabel.Content as BelteTix.DormerioImage;
				if (allplanImage != null)
				{
					DockPanel.SetDock(allplanImage, Dock.Left);
					allplanImage.VerticalAlignment = VerticalAlignment.Center;
					BelteTix.ControlProperty settingsOfControl = BelteTix.CNemMaskeWpfWindow.GetSettingsOfControl(allplanLabel);
					if (settingsOfControl != null)
					{
						allplanImage.NemBitmapId = settingsOfControl.BMK_FunctionRunTypeNr;
						allplanImage.Width = 32.0;
						allplanImage.Height = 32.0;
						// The image is fixed at 32x32 with half its width as left and right
						// margin, so 16 on each side.
						thickness = new Thickness(allplanImage.Width * 0.5, 0.0, allplanImage.Width * 0.5, 0.0);
						allplanImage.Margin = thickness;
						// The image has to be detached from the label before it can join the dock
						// panel, because an element can have only one logical parent.
						allplanLabel.Content = null;
						dockPanel.Children.Add(allplanImage);
					}
				}
				// The labels are added from the last one down to index 1, so the column shows them
				// in reverse list order. With 4 labels the order is 3, 2, 1. With a single label
				// the loop is skipped.
				int labelIndex = (pLabels.Count - 1);
				if (labelIndex >= 1) {
					while (true)
					{
						BelteTix.DormerioLabel allplanLabel2 = pLabels[labelIndex];
						pSrcCanvas.Children.Remove(allplanLabel2);
						stackPanel2.Children.Add(allplanLabel2);
						if (labelIndex == 1)
						{
							// Label 1 is added last, so it sits at the bottom of the label group,
							// and its 10-unit bottom margin separates the labels from the radio
							// buttons below.
							allplanLabel2.Margin = new Thickness(0.0, 0.0, 0.0, 10.0);
						}
						if (labelIndex == 1) {
							break;
						}
						--labelIndex;
					}
				}
			}
		}
		if (pRadioButtons != null)
		{
			if (pRadioButtons.Count > 0)
			{
				foreach (BelteTix.DormerioRadioButton item in pRadioButtons)
				{
					pSrcCanvas.Children.Remove(item);
					// Each radio button is added in list order with a 6-unit gap beneath it.
					item.Margin = new Thickness(0.0, 0.0, 0.0, 6.0);
					stackPanel2.Children.Add(item);
				}
			}
		}
		if (pCheckBox != null)
		{
			pSrcCanvas.Children.Remove(pCheckBox);
			pCheckBox.Margin = new Thickness(0.0, 8.0, 0.0, 5.0);
			stackPanel2.Children.Add(pCheckBox);
		}
		if (pDialogBar != null)
		{
			pSrcCanvas.Children.Remove(pDialogBar);
			pDialogBar.ClearValue(FrameworkElement.WidthProperty);
			pDialogBar.Margin = new Thickness(0.0, 8.0, 0.0, 0.0);
			stackPanel.Children.Add(pDialogBar);
		}
	}

	/// <summary>
	/// Gathers every IWpfControlInitObjectConsumer in the window into a list and then attaches the
	/// same init object to each one. The cast means each consumer has to be a DependencyObject, or
	/// an InvalidCastException is thrown.
	/// </summary>
	internal static void ApplyInitObjectToControls(BelteTix.WpfControlInitObject pInitObject, BelteTix.CNemMaskeWpfWindow pTransformedWpfDialog)
	{
		List<IWpfControlInitObjectConsumer> consumers = new List<IWpfControlInitObjectConsumer>();
		CollectWpfControlInitConsumers(pTransformedWpfDialog, consumers);
		foreach (IWpfControlInitObjectConsumer consumer in consumers)
		{
			BelteTix.DormerioDialog.SetWpfControlInitObject((DependencyObject)consumer, pInitObject);
		}
	}

	/// <summary>
	/// Takes buttons whose GetBereichNum value, cast to ushort, is 65535 off the window's canvas.
	/// It then replaces the visible ones with a single standard dialog bar at the bottom of the
	/// canvas. A null window does nothing.
	/// </summary>
	internal static void ArrangeHiddenButtonBar(BelteTix.CNemMaskeWpfWindow pMaskeWpfWindow, BelteTix.DormerioToggleButton pSonderButton)
	{
		if (pMaskeWpfWindow != null)
		{
			List<int> buttonIds = new List<int>();
			List<BelteTix.DormerioButton> buttons = new List<BelteTix.DormerioButton>();
			CollectAllplanButtons(pMaskeWpfWindow, buttons);
			foreach (BelteTix.DormerioButton item in buttons)
			{
				int ablaufNum = BelteTix.CNemMaskeWpfWindow.GetAblaufNum(item);
				if ((ushort)BelteTix.CNemMaskeWpfWindow.GetBereichNum(item) == ushort.MaxValue)
				{
					pMaskeWpfWindow.MainCanvasForDialogItems.Children.Remove(item);
					// Every such button is removed, but only one that is visible and has positive
					// width and height adds its GetAblaufNum value to the new bar.
					if ((item.Visibility == Visibility.Visible) && (item.Width > 0.0) && (item.Height > 0.0))
					{
						buttonIds.Add(ablaufNum);
					}
				}
			}
			// When no qualifying button is found, no bar is created and the special button is not
			// moved.
			if (buttonIds.Count > 0)
			{
				BelteTix.DormerioStandardDialogBar allplanStandardDialogBar = new BelteTix.DormerioStandardDialogBar();
				foreach (int buttonId in buttonIds)
				{
					allplanStandardDialogBar.SetHasButtonId(buttonId, true);
				}
				// The bar spans the canvas less 8 on each side and ends 8 above the bottom, with
				// 21 as its assumed height. On a 400x300 canvas it gets width 384, left 8 and top
				// 271.
				allplanStandardDialogBar.Width = (pMaskeWpfWindow.MainCanvasForDialogItems.Width - 16.0);
				Canvas.SetLeft(allplanStandardDialogBar, 8.0);
				Canvas.SetTop(allplanStandardDialogBar, (pMaskeWpfWindow.MainCanvasForDialogItems.Height - 21.0 - 8.0));
				pMaskeWpfWindow.MainCanvasForDialogItems.Children.Add(allplanStandardDialogBar);
				if (pSonderButton != null)
				{
					// The special toggle button is moved to the bar's top so both sit on one line;
					// its left position stays.
					Canvas.SetTop(pSonderButton, Canvas.GetTop(allplanStandardDialogBar));
				}
			}
		}
	}

	/// <summary>
	/// Walks the logical tree depth first and appends every DormerioLabel in pre-order, each label
	/// before its own descendants. The start element itself is not tested, and the children of a
	/// matched label are searched too.
	/// </summary>
	internal static void CollectLabels(DependencyObject elemToStartFrom, List<BelteTix.DormerioLabel> extractedElements)
	{
		IEnumerator enumerator = LogicalTreeHelper.GetChildren(elemToStartFrom).GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				object objectValue = enumerator.Current;
				BelteTix.DormerioLabel allplanLabel = objectValue as BelteTix.DormerioLabel;
				if (allplanLabel != null)
				{
					extractedElements.Add(allplanLabel);
				}
				if (objectValue != null)
				{
					if ((objectValue as DependencyObject) != null)
					{
						CollectLabels((DependencyObject)objectValue, extractedElements);
					}
				}
			}
		}
		finally
		{
			// The enumerator is disposed only if it implements IDisposable, as a foreach loop
			// would do.
			if (enumerator is IDisposable)
			{
				((IDisposable)enumerator).Dispose();
			}
		}

	}

	/// <summary>
	/// Same pre-order logical-tree walk as CollectLabels, collecting DormerioRadioButton instances;
	/// a button's own descendants are searched as well.
	/// </summary>
	internal static void CollectRadioButtons(DependencyObject elemToStartFrom, List<BelteTix.DormerioRadioButton> extractedElements)
	{
		IEnumerator enumerator = LogicalTreeHelper.GetChildren(elemToStartFrom).GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				object objectValue = enumerator.Current;
				BelteTix.DormerioRadioButton allplanRadioButton = objectValue as BelteTix.DormerioRadioButton;
				if (allplanRadioButton != null)
				{
					extractedElements.Add(allplanRadioButton);
				}
				if (objectValue != null)
				{
					if ((objectValue as DependencyObject) != null)
					{
						CollectRadioButtons((DependencyObject)objectValue, extractedElements);
					}
				}
			}
		}
		finally
		{
			if (enumerator is IDisposable)
			{
				((IDisposable)enumerator).Dispose();
			}
		}

	}

	internal static bool IsAllplanImage(DependencyObject u)
	{
		return (u as BelteTix.DormerioImage) != null;
	}

	internal unsafe static char* AsCharPointer(char* p)
	{
		return p;
	}

	internal unsafe static char* ToCharPointer(char* p)
	{
		return p;
	}

	internal unsafe static void SetItemsCount(NativeCallForwarders.FontComboGUIAdapter* a, int itemsCount)
	{
	}

	internal unsafe static WindowHandle* GetFontComboWindowHandle(NativeCallForwarders.FontComboGUIAdapter* a)
	{
		return null;
	}

	/// <summary>
	/// The slot is treated as holding one pointer-sized value, which is returned as a char pointer.
	/// </summary>
	internal unsafe static char* ReadPointerValue(ATL.HandleSlot* a)
	{
		return *((char**)a);
	}

	/// <summary>
	/// The slot holds the raw IntPtr of a GCHandle made by AllocFontSelectorHandle. Reading after
	/// FreeFontSelectorHandle gives a zero IntPtr, and the cast to GCHandle then throws
	/// InvalidOperationException.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static IFontSelectorControlLogicBridge GetFontSelectorBridge(FontSelectorHandle* a)
	{
		IntPtr num = new IntPtr(*((void**)a));
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)num;
		return (IFontSelectorControlLogicBridge)gcHandle.Target;
	}

	/// <summary>
	/// Replaces the target of the existing handle in place, so the slot value does not change; the
	/// handle must still be allocated.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static FontSelectorHandle* SetFontSelectorBridge(FontSelectorHandle* a, IFontSelectorControlLogicBridge t)
	{
		IntPtr num = new IntPtr(*((void**)a));
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)(num);
		gcHandle.Target = (object)t;
		return a;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot; calling it a second time on the same slot fails at the
	/// cast, because the slot is then zero.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeFontSelectorHandle(FontSelectorHandle* a)
	{
		IntPtr num = new IntPtr(*((void**)a));
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)num;
		gcHandle.Free();
		*((void**)a) = null;
	}

	/// <summary>
	/// Allocates a normal GCHandle with a null target and writes its IntPtr into the slot; a target
	/// is set later through SetFontSelectorBridge.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static FontSelectorHandle* AllocFontSelectorHandle(FontSelectorHandle* a)
	{
		IntPtr num = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*((void**)a) = num.ToPointer();
		return a;
	}

	/// <summary>
	/// Same read as GetFontSelectorBridge, but for a Selector; a target of another type makes the
	/// cast throw.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal unsafe static System.Windows.Controls.Primitives.Selector GetSelectorFromHandle(SelectorHandle* a)
	{
		IntPtr num = new IntPtr(*((void**)a));
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)num;
		return (System.Windows.Controls.Primitives.Selector)gcHandle.Target;
	}

	/// <summary>
	/// Sets the Selector target of the handle already stored in the slot; it does not allocate.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static SelectorHandle* SetSelectorHandleTarget(SelectorHandle* a, System.Windows.Controls.Primitives.Selector t)
	{
		IntPtr num = new IntPtr(*((void**)a));
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)num;
		gcHandle.Target = (object)t;
		return a;
	}

	/// <summary>
	/// Frees the stored handle and zeroes the slot, so a second free or a later read throws at the
	/// GCHandle cast.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeSelectorHandle(SelectorHandle* a)
	{
		IntPtr num = new IntPtr(*((void**)a));
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)num;
		gcHandle.Free();
		*((void**)a) = null;
	}

	/// <summary>
	/// Stores a new null-target GCHandle in the slot; it pairs with exactly one FreeSelectorHandle.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal unsafe static SelectorHandle* AllocSelectorHandle(SelectorHandle* a)
	{
		IntPtr num = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*((void**)a) = num.ToPointer();
		return a;
	}

	/// <summary>
	/// The first pointer in the buffer is the base of an int array, and element _Pos sits 4 bytes
	/// apart from its neighbors; _Pos 3 gives base plus 12 bytes. No bounds are checked.
	/// </summary>
	internal unsafe static int* ElementAddress(std2.BaiBuffer* a, ulong _Pos)
	{
		return ((int*)((long)(_Pos * 4uL) + (long)*((void**)a)));
	}

	internal unsafe static void ClearContainerStorage(std2.BaiBuffer* a)
	{
		akqe(a);
	}

	internal unsafe static std2.BksAllocator* AsElementPointer(std2.BaiBuffer* a)
	{
		return (std2.BksAllocator*)a;
	}

	internal unsafe static std2.BksAllocator* ConvertToElementPointer(std2.NativeRecord066* a)
	{
		return (std2.BksAllocator*)a;
	}

	/// <summary>
	/// The int exponent is widened to double for Math.Pow; PowerOf(2.0, -1) gives 0.5.
	/// </summary>
	internal static double PowerOf(double _Left, int _Right)
	{
		return System.Math.Pow(_Left, _Right);
	}

	internal unsafe static sbyte CrtDebugReport(int value, sbyte* file, int line)
	{
		return akqs(value, file, line);
	}

	/// <summary>
	/// pBuff is freed only when it is not the caller's fixed buffer, which is compared by address;
	/// pointing it at the fixed buffer keeps free from being called.
	/// </summary>
	internal unsafe static void FreeIfNotFixedBuffer(char* pBuff, char* pszFixedBuffer, int nFixedBufferLength)
	{
		if ((pBuff != pszFixedBuffer))
		{
			free((void*)pBuff);
		}
	}

	internal unsafe static void DestroyRange(int* _First, int* _Last, std2.BksAllocator* _Al)
	{
	}

	internal unsafe static std2.AssignOperand* AssignFrom(std2.AssignOperand* a, std2.AssignOperand* A_0)
	{
		return a;
	}

	internal unsafe static std2.BksAllocator* NormalizeElementPointer(std2.BksAllocator* a)
	{
		return a;
	}

	internal static sbyte GetMaxSByteValue()
	{
		return 127;
	}

	/// <summary>
	/// Codes 0 and 80 are passed back unchanged. Code 12 leads to AfxThrowMemoryException, and any
	/// other code leads to AfxThrowInvalidArgException.
	/// </summary>
	internal static int AfxCrtErrorCheck(int error)
	{
		if (error == 0 || error == 80)
		{
			return error;
		}
		if (error != 12)
		{
			if (error != 22 && error != 34)
			{
				AfxThrowInvalidArgException();
			}
			AfxThrowInvalidArgException();
		}
		AfxThrowMemoryException();
		return error;
	}

	/// <summary>
	/// Calls akqz with destination, destination capacity, source and count, then sorts its return
	/// code exactly as AfxCrtErrorCheck does, returning on 0 or 80.
	/// </summary>
	internal unsafe static void CheckMemoryCopyResult(void* _S1, ulong _S1max, void* _S2, ulong _N)
	{
		int error = akqz(_S1, _S1max, _S2, _N);
		if (error == 0 || error == 80)
		{
			return;
		}
		if (error != 12)
		{
			if (error != 22 && error != 34)
			{
				AfxThrowInvalidArgException();
			}
			AfxThrowInvalidArgException();
		}
		AfxThrowMemoryException();
	}

	internal unsafe static std2.DereferencedValue* CombineFunctionObjects(std2.DereferencedValue* a, std2.DereferencedValue* _Right)
	{
		return aasl(a, _Right);
	}

	internal unsafe static void delete(void* A_0, void* A_1, bt.__clr_placement_new_t A_2)
	{
	}

	internal unsafe static void* PlacementNew(ulong __unnamed000, void* _Where, bt.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	internal unsafe static void RegisterExitHandler2()
	{
		_atexit_m((delegate*<void>)(&aksj));
	}

	/// <summary>
	/// ahiq is always called on the object. Bit 0 of A_0 alone decides whether its storage is then
	/// passed to delete, and the pointer is returned either way.
	/// </summary>
	internal unsafe static void* DeleteFpuBypass(FPUControlScopedBypass* a, uint A_0)
	{
		ahiq(a);
		if ((A_0 & 1u) != 0u)
		{
			delete((void*)a, 12ul);
		}
		return a;
	}

	/// <summary>
	/// The new pointer is stored before aktd(..., 1) is called on the old one, so the slot never
	/// holds the pointer being released. A null old pointer is skipped.
	/// </summary>
	internal unsafe static void ReplaceBinder(std2.BinderSlot* a, CDialogFrameworkBinder* _Ptr)
	{
		CDialogFrameworkBinder* ptr = *((CDialogFrameworkBinder**)a);
		*((void**)a) = (void*)_Ptr;
		if ((ptr != null))
		{
			aktd(ptr, 1u);
		}
	}

	internal unsafe static CDialogFrameworkBinder* GetBinder(std2.BinderSlot* a)
	{
		return *((CDialogFrameworkBinder**)a);
	}

	/// <summary>
	/// Passes the held pointer to aktd without clearing the slot, so the slot still holds that
	/// pointer afterward.
	/// </summary>
	internal unsafe static void ReleaseBinder(std2.BinderSlot* a)
	{
		ulong num = (ulong)*((void**)a);
		if ((num != 0))
		{
			aktd((CDialogFrameworkBinder*)num, 1u);
		}
	}

	internal unsafe static std2.BinderPointerHolder* AsBinderHolder(std2.BinderHolder* a)
	{
		return (std2.BinderPointerHolder*)a;
	}

	internal unsafe static void ReleaseBinderPointer(std2.BinderPointerHolder* a, CDialogFrameworkBinder* _Ptr)
	{
		if ((_Ptr != null))
		{
			aktd(_Ptr, 1u);
		}
	}

	internal unsafe static std2.BinderSlot* ResetBinder(std2.BinderSlot* a)
	{
		*((void**)a) = null;
		return a;
	}

	/// <summary>
	/// Returns the old value of *_Val after overwriting it with *_New_val; *_New_val itself is left
	/// unchanged.
	/// </summary>
	internal unsafe static CDialogFrameworkBinder* SwapBinderPointers(CDialogFrameworkBinder** _Val, CDialogFrameworkBinder** _New_val)
	{
		CDialogFrameworkBinder* ptr = *((CDialogFrameworkBinder**)_Val);
		*((CDialogFrameworkBinder**)_Val) = *((CDialogFrameworkBinder**)_New_val);
		return ptr;
	}

	internal unsafe static std2.BinderHolder* ZeroInitialize(std2.BinderHolder* a, std2._Zero_then_variadic_args_t A_0)
	{
		*((void**)a) = null;
		return a;
	}

	/// <summary>
	/// fgetwc reports end of file or an error as 65535. In that case false is returned and *_Wchar
	/// keeps its earlier value.
	/// </summary>
	internal unsafe static bool ReadWideChar(char* _Wchar, _iobuf* _File)
	{
		ushort num = fgetwc(_File);
		if ((num == 65535))
		{
			return false;
		}
		*(_Wchar) = (char)(num);
		return true;
	}

	/// <summary>
	/// True unless fputwc returns 65535, its failure value.
	/// </summary>
	internal unsafe static bool WriteWideChar(char _Wchar, _iobuf* _File)
	{
		int result;
		if ((fputwc(_Wchar, _File) == 65535))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (result != 0);
	}

	/// <summary>
	/// Pushes *_Wchar back onto the stream; false when ungetwc returns 65535.
	/// </summary>
	internal unsafe static bool UngetWideChar(char* _Wchar, _iobuf* _File)
	{
		int result;
		if ((ungetwc(*((ushort*)_Wchar), _File) == 65535))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (result != 0);
	}

	/// <summary>
	/// The node's value starts 16 bytes past the node pointer stored in the iterator. A node at
	/// address X yields its template at X+16.
	/// </summary>
	internal unsafe static ALLWIN_DlgItemTemplate* GetDlgItemTemplateData(std2.DlgTemplateIterator* a)
	{
		return (ALLWIN_DlgItemTemplate*)((byte*)*((void**)a) + 16);
	}

	/// <summary>
	/// The slot is updated to the new template before the old one, if any, goes through aauj and
	/// delete, as in ReplaceBinder.
	/// </summary>
	internal unsafe static void ReplaceDlgItemTemplate(std2.DlgTemplateSlot* a, ALLWIN_DlgItemTemplate* _Ptr)
	{
		ALLWIN_DlgItemTemplate* ptr = *((ALLWIN_DlgItemTemplate**)a);
		*((void**)a) = _Ptr;
		if ((ptr != null))
		{
			aauj(ptr);
			delete(ptr, 312ul);
		}
	}

	internal unsafe static ALLWIN_DlgItemTemplate* GetDlgItemTemplate(std2.DlgTemplateSlot* a)
	{
		return *((ALLWIN_DlgItemTemplate**)a);
	}

	internal unsafe static ALLWIN_DlgItemTemplate* PeekDlgItemTemplate(std2.DlgTemplateSlot* a)
	{
		return *((ALLWIN_DlgItemTemplate**)a);
	}

	/// <summary>
	/// Destroys the held template but leaves the pointer in the slot.
	/// </summary>
	internal unsafe static void ReleaseDlgItemTemplate(std2.DlgTemplateSlot* a)
	{
		ulong num = (ulong)*((void**)a);
		if ((num != 0))
		{
			ALLWIN_DlgItemTemplate* ptr = (ALLWIN_DlgItemTemplate*)num;
			aauj(ptr);
			delete(ptr, 312ul);
		}
	}

	/// <summary>
	/// Two iterators are equal exactly when they hold the same node pointer; the values the nodes
	/// carry are not compared.
	/// </summary>
	internal unsafe static bool IsSameTemplateIterator(std2.TemplateIterator* a, std2.TemplateIterator* _Right)
	{
		return ((byte)(((*((void**)a) == *((void**)_Right))) ? 1u : 0u) != 0);
	}

	internal unsafe static ALLWIN_DlgItemTemplate* GetTemplateNodeValue(std2.TemplateIterator* a)
	{
		return (ALLWIN_DlgItemTemplate*)((byte*)*((void**)a) + 16);
	}

	internal unsafe static bool IsSameNodeIterator(std2.TemplateNodeIterator* a, std2.TemplateNodeIterator* _Right)
	{
		return ((byte)(((*((void**)a) == *((void**)_Right))) ? 1u : 0u) != 0);
	}

	/// <summary>
	/// Transfer nodes keep their data 16 bytes past the node pointer, the same layout as the
	/// template nodes.
	/// </summary>
	internal unsafe static ALLWIN_TransferActionData* GetTransferActionData(std2.TransferIterator* a)
	{
		return (ALLWIN_TransferActionData*)((byte*)*((void**)a) + 16);
	}

	internal unsafe static bool IsSameRangeIterator(std2.TransferNodeIterator* a, std2.TransferNodeIterator* _Right)
	{
		return ((byte)(((*((void**)a) == *((void**)_Right))) ? 1u : 0u) != 0);
	}

	internal unsafe static long AppendCharacters(std2.CharStream* a, char* _Ptr, long _Count)
	{
		return apgh((std2.StreamBase*)a, _Ptr, _Count);
	}

	internal unsafe static long InsertCharacters(std2.CharStream* a, char* _Ptr, long _Count)
	{
		return apgg((std2.StreamBase*)a, _Ptr, _Count);
	}

	internal unsafe static bool IsSameListIterator(std2.NodeIterator2* a, std2.NodeIterator2* _Right)
	{
		return ((byte)(((*((void**)a) == *((void**)_Right))) ? 1u : 0u) != 0);
	}

	internal unsafe static std2.DlgItemRef* GetHeadNodeValue(std2.NodeIterator2* a)
	{
		return (std2.DlgItemRef*)((byte*)*((void**)a) + 16);
	}

	/// <summary>
	/// Copies the single pointer word from a into b and returns b, so the call can be chained.
	/// </summary>
	internal unsafe static std2.NodeIterator2* CopyFromIterator(std2.IteratorSource* a, std2.NodeIterator2* b)
	{
		*((void**)b) = *((void**)a);
		return b;
	}

	internal unsafe static std2.TransferIterator* CopyTransferIterator(std2.BbnHandle* a, std2.TransferIterator* b)
	{
		*((void**)b) = *((void**)a);
		return b;
	}

	/// <summary>
	/// Passes the slot, the pointer it currently holds, and the new value to alck.
	/// </summary>
	internal unsafe static void SetTemplateValue(std2.BbmHandle* a, ALLWIN_DlgItemTemplate* _Val)
	{
		alck(a, *((void**)a), _Val);
	}

	internal unsafe static std2.DlgTemplateIterator* CopyDlgTemplateIterator(std2.BbmHandle* a, std2.DlgTemplateIterator* b)
	{
		*((void**)b) = *((void**)a);
		return b;
	}

	internal unsafe static std2.NodeHandle* CopyNodeIterator(std2.BbmHandle* a, std2.NodeHandle* b)
	{
		*((void**)b) = *((void**)a);
		return b;
	}

	/// <summary>
	/// Only the node pointer is stored; the allocator argument is ignored, so the iterator is one
	/// pointer wide.
	/// </summary>
	internal unsafe static std2.TransferIterator* InitTransferIterator(std2.TransferIterator* a, std2.BosHandle* A_0, std2.TransferAllocator* A_1)
	{
		*((void**)a) = A_0;
		return a;
	}

	internal unsafe static std2.DlgTemplateIterator* InitDlgTemplateIterator(std2.DlgTemplateIterator* a, std2.BorHandle* A_0, std2.CczHandle* A_1)
	{
		*((void**)a) = A_0;
		return a;
	}

	internal unsafe static std2.NodeHandle* InitNodeIterator(std2.NodeHandle* a, std2.BorHandle* A_0, std2.CczHandle* A_1)
	{
		*((void**)a) = A_0;
		return a;
	}

	internal unsafe static std2.TemplateIterator* InitTemplateIterator(std2.TemplateIterator* a, std2.BorHandle* A_0, std2.CczHandle* A_1)
	{
		*((void**)a) = A_0;
		return a;
	}

	internal unsafe static std2.ListNodeHandle* AsListNodeHandle(std2.NativeRecord128* a)
	{
		return (std2.ListNodeHandle*)a;
	}

	/// <summary>
	/// Only _Ptr is used: a non-null template goes through aauj and then delete, and the handle a
	/// is ignored.
	/// </summary>
	internal unsafe static void ReleaseListNodeTemplate(std2.ListNodeHandle* a, ALLWIN_DlgItemTemplate* _Ptr)
	{
		if ((_Ptr != null))
		{
			aauj(_Ptr);
			delete(_Ptr, 312ul);
		}
	}

	internal unsafe static ALLWIN_DlgItemTemplate* GetNodeTemplate(std2.TemplateNodeIterator* a)
	{
		return (ALLWIN_DlgItemTemplate*)((byte*)*((void**)a) + 16);
	}

	internal unsafe static std2.TemplateNodeIterator* InitNodePointer(std2.TemplateNodeIterator* a, std2.BorHandle* _Pnode, std2.CczHandle* _Plist)
	{
		*((void**)a) = _Pnode;
		return a;
	}

	internal unsafe static ALLWIN_TransferActionData* GetTransferNodeData(std2.TransferNodeIterator* a)
	{
		return (ALLWIN_TransferActionData*)((byte*)*((void**)a) + 16);
	}

	internal unsafe static std2.TransferNodeIterator* InitTransferNodePointer(std2.TransferNodeIterator* a, std2.BosHandle* _Pnode, std2.TransferAllocator* _Plist)
	{
		*((void**)a) = _Pnode;
		return a;
	}

	internal unsafe static std2.NodeIterator2* InitRangeNodePointer(std2.NodeIterator2* a, std2.NodeArrayPtr* _Pnode, std2.DisposableBase* _Plist)
	{
		*((void**)a) = _Pnode;
		return a;
	}

	internal unsafe static void DestroyNodeAllocator(std2.CczHandle* a)
	{
	}

	internal unsafe static std2.NodeHandle* InitNodeAt(std2.BbmHandle* a, std2.NodeHandle* b, std2.BorHandle* _Where)
	{
		*((void**)b) = _Where;
		return b;
	}

	internal unsafe static void DestroyTransferAllocator(std2.TransferAllocator* a, std2.BosHandle* _Ptr)
	{
	}

	/// <summary>
	/// The guard keeps _Count * 120 within ulong: 153722867280912930 * 120 is just below 2^64.
	/// Above that, aaad is called before the multiplication.
	/// </summary>
	internal unsafe static std2.BosHandle* AllocateTransferNodes(std2.BmiHandle* a, ulong _Count)
	{
		if ((_Count > (153722867280912930uL)))
		{
			aaad();
		}
		ulong num = (_Count * 120uL);
		void* result;
		// Requests of 4096 bytes or more go to aaop, smaller non-zero ones to @new, and zero
		// yields null. 34 nodes need 4080 bytes and use @new; 35 nodes need 4200 and use aaop.
		if ((num >= 4096uL))
		{
			result = aaop(num);
		}
		else if ((num != 0uL))
		{
			result = @new(num);
		}
		else
		{
			result = (void*)((ulong)(0));
		}
		return (std2.BosHandle*)result;
	}

	internal unsafe static void DeallocateNodes(std2.CczHandle* a, std2.BorHandle* _Ptr)
	{
	}

	internal unsafe static std2.BorHandle* AllocateNodes(std2.BmhHandle* a, ulong _Count)
	{
		if ((_Count > (56240073395455950uL)))
		{
			aaad();
		}
		ulong num = (_Count * 328uL);
		void* result;
		if ((num >= 4096uL))
		{
			result = aaop(num);
		}
		else if ((num != 0uL))
		{
			result = @new(num);
		}
		else
		{
			result = (void*)((ulong)(0));
		}
		return (std2.BorHandle*)result;
	}

	internal unsafe static int** ConvertTupleToPointers(std2.IteratorApx* _Tuple)
	{
		return (int**)_Tuple;
	}
}
