namespace WpfGuiHelpers
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

	using TorvaRio;
	using BelteTix;

	/// <summary>
	/// Helper for logical tree on WPF elements
	/// </summary>
	public class DormerioLogicalTreeHelper
	{
		/// <summary>
		/// Searches for an element with a certain name in the logical tree.
		/// </summary>
		/// <param name="startElement">WPF element to start searching</param>
		/// <param name="childName">Name of child</param>
		/// <returns>Found element or null</returns>
		public static FrameworkElement FindChildByName(DependencyObject startElement, string childName)
		{
			FrameworkElement retVal = null;

			// A null start element or a null or empty name yields null without walking the tree.
			if (startElement != null && !string.IsNullOrEmpty(childName))
			{
				foreach (var currentChild in System.Windows.LogicalTreeHelper.GetChildren(startElement))
				{
					// Depth-first, pre-order search. The name comparison is ordinal and
					// case-sensitive. The subtree of a matching element is not searched further,
					// because the match ends the search.
					if (currentChild is FrameworkElement && ((FrameworkElement)currentChild).Name == childName)
						retVal = (FrameworkElement)currentChild;
					else
						if (currentChild is FrameworkElement)
							retVal = FindChildByName(((FrameworkElement)currentChild), childName);

					// retVal is overwritten by each recursive call, so only a non-null result ends
					// the scan over siblings.
					if (retVal != null)
						break;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Finds the top most parent of an WPF element
		/// </summary>
		/// <remarks>
		/// dialog = DormerioLogicalTreeHelper.FindTopMostParent(ArtikelPages as DependencyObject) as DormerioDialog;
		/// </remarks>
		/// <param name="startElement">WPF element</param>
		/// <returns>Top most parent element or null</returns>
		public static DependencyObject FindTopMostParent(DependencyObject startElement)
		{
			var var_currParent = startElement;
			DependencyObject var_lastParent = null;

			// A null start returns null. An element with no logical parent returns itself.
			if (startElement != null)
			{
				do
				{
					var_lastParent = var_currParent;
					// Only logical parents are followed, so the walk ends at the root of the
					// logical tree. That root can lie below a Window if the element is hosted only
					// visually.
					var_currParent = LogicalTreeHelper.GetParent(var_currParent);
				}
				while (var_currParent != null);
			}

			return var_lastParent;
		}

		public static DependencyObject FindTopMostTemplatedParent(FrameworkElement startElement)
		{
			var currParent = startElement;
			DependencyObject lastParent = null;


			// A null start returns null. An element created outside any template returns itself.
			if (startElement != null)
			{
				do
				{
					lastParent = currParent;
					// The walk follows templated parents, not logical or visual ones. A
					// TemplatedParent that is not a FrameworkElement ends the walk at the last
					// FrameworkElement.
					currParent = currParent.TemplatedParent as FrameworkElement;
				} while (currParent != null);
			}

			return lastParent;
		}

		/// <summary>
		/// Searches for the parent CNemMaskeWpfWindow
		/// </summary>
		/// <param name="startElement">WPF element to start searching for dialog</param>
		/// <returns>Found dialog or null</returns>
		public static CNemMaskeWpfWindow FindNemMaskeWindowAncestor(DependencyObject startElement)
		{
			var var_currParentobj = startElement;
			CNemMaskeWpfWindow var_dialog = null;

			if (startElement != null)
			{
				// The start element itself is tested first, so a CNemMaskeWpfWindow passed in is
				// returned as is.
				do
				{
					if (var_currParentobj is CNemMaskeWpfWindow)
					{
						var_dialog = (CNemMaskeWpfWindow)var_currParentobj;
						break;
					}

					// Only logical parents are followed. An element reachable from the window only
					// through the visual tree returns null.
					var_currParentobj = LogicalTreeHelper.GetParent(var_currParentobj);
				} while (var_currParentobj != null);
			}

			return var_dialog;
		}

		/// <summary>
		/// Searches for DormerioTabControl
		/// </summary>
		/// <param name="startElement">WPF element to start searching for tab control</param>
		/// <returns>Found tab control or null</returns>
		public static DormerioTabControl FindDescendantTabControl(FrameworkElement startElement)
		{
			DormerioTabControl childTabControl = null;

			// A null start yields null. The start element itself is never matched, only its
			// logical descendants.
			if (startElement == null)
				return childTabControl;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				if (child is DormerioTabControl)
				{
					childTabControl = (DormerioTabControl)child;
					break;
				}

				// A child that is not a FrameworkElement, such as text content, is skipped. Later
				// siblings are still visited.
				if (child is FrameworkElement == false)
					continue;

				// Depth-first: the whole subtree of each child is searched before its next
				// sibling.
				childTabControl = FindDescendantTabControl(child as FrameworkElement);

				if (childTabControl != null)
					break;
			}

			return childTabControl;
		}

		/// <summary>
		/// Searches for DormerioStandardDialogBar
		/// </summary>
		/// <param name="startElement">WPF element to start searching for StandardDialogBar</param>
		/// <returns>Found StandardDialogBar or null</returns>
		public static DormerioStandardDialogBar FindDescendantDialogBar(FrameworkElement startElement)
		{
			DormerioStandardDialogBar childStandardDialogBar = null;

			if (startElement == null)
				return childStandardDialogBar;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				if (child is DormerioStandardDialogBar)
				{
					childStandardDialogBar = (DormerioStandardDialogBar)child;
					break;
				}

				// A child that is not a FrameworkElement is skipped, and remaining siblings are
				// still visited.
				if (child is FrameworkElement == false)
					continue;

				childStandardDialogBar = FindDescendantDialogBar(child as FrameworkElement);

				if (childStandardDialogBar != null)
					break;
			}

			return childStandardDialogBar;
		}

		/// <summary>
		/// Searches for Canvas
		/// </summary>
		/// <param name="startElement">WPF element to start searching for Canvas</param>
		/// <returns>Found Canvas or null</returns>
		public static Canvas FindDescendantCanvas(FrameworkElement startElement)
		{
			Canvas childCanvas = null;

			if (startElement == null)
				return childCanvas;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				if (child is Canvas)
				{
					childCanvas = (Canvas)child;
					break;
				}

				// Any Panel-derived type is not matched here, only Canvas. A child that is not a
				// FrameworkElement is skipped.
				if (child is FrameworkElement == false)
					continue;

				childCanvas = FindDescendantCanvas(child as FrameworkElement);

				if (childCanvas != null)
					break;
			}

			return childCanvas;
		}

		/// <summary>
		/// Searches for parent DormerioStandardDialogBar
		/// </summary>
		/// <param name="startElement">WPF element to start searching for StandardDialogBar</param>
		/// <returns>Found StandardDialogBar or null</returns>
		public static DormerioStandardDialogBar FindAncestorDialogBar(DependencyObject startElement)
		{
			var var_currParentobj = startElement;
			DormerioStandardDialogBar var_StandardDialogBar = null;

			if (startElement != null)
			{
				do
				{
					// The start element counts as a match, so calling this on a dialog bar returns
					// that bar.
					if (var_currParentobj is DormerioStandardDialogBar)
					{
						var_StandardDialogBar = (DormerioStandardDialogBar)var_currParentobj;
						break;
					}

					var_currParentobj = LogicalTreeHelper.GetParent(var_currParentobj);
				} while (var_currParentobj != null);
			}

			return var_StandardDialogBar;
		}

		/// <summary>
		/// Searches for parent Page
		/// </summary>
		/// <param name="startElement">WPF element to start searching for parent Page</param>
		/// <returns>Found Page or null</returns>
		public static Page FindAncestorPage(DependencyObject startElement)
		{
			DependencyObject var_currParentobj = startElement;
			Page page = null;

			if (startElement != null)
			{
				do
				{
					// The start element is tested first, so a Page passed in is returned directly.
					if (var_currParentobj is Page)
					{
						page = (Page)var_currParentobj;
						break;
					}

					// VisualTreeHelper, da sonst z.B. ein Page in einem Fenster nicht als Parent gefunden wird (Beim mci81-Befehl-Dialog zwischen
					// <ControlTemplate.Resources> und der Page der einzelnen Tabs dazwischen ist Window).
					var_currParentobj = (var_currParentobj is Visual || var_currParentobj is System.Windows.Media.Media3D.Visual3D)
						? VisualTreeHelper.GetParent(var_currParentobj)
						: LogicalTreeHelper.GetParent(var_currParentobj);
				} while (var_currParentobj != null);
			}

			return page;
		}

		/// <summary>
		/// Searches for parent Window
		/// </summary>
		/// <param name="startElement">WPF element to start searching for parent Window</param>
		/// <returns>Found Window or null</returns>
		public static Window FindAncestorWindow(DependencyObject startElement)
		{
			DependencyObject var_currParentobj = startElement;
			Window window = null;

			if (startElement != null)
			{
				do
				{
					// The start element itself is tested first. Parents are followed logically
					// only, unlike FindAncestorPage.
					if (var_currParentobj is Window)
					{
						window = (Window)var_currParentobj;
						break;
					}

					var_currParentobj = LogicalTreeHelper.GetParent(var_currParentobj);
				}
				while (var_currParentobj != null);
			}

			return window;
		}

		/// <summary>
		/// Find Listbox
		/// </summary>
		/// <param name="startElement">FrameworkElement element to start search children</param>
		/// <returns>Found Listbox or null</returns>
		public static DormerioAdaptiveListBox FindDescendantAdaptiveListBox(FrameworkElement startElement)
		{
			DormerioAdaptiveListBox childElement = null;

			if (startElement == null)
				return childElement;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				if (child is DormerioAdaptiveListBox)
				{
					childElement = (DormerioAdaptiveListBox)child;
					break;
				}

				// A child that is not a FrameworkElement is skipped, and later siblings are still
				// examined.
				if (child is FrameworkElement == false)
					continue;

				childElement = FindDescendantAdaptiveListBox(child as FrameworkElement);

				if (childElement != null)
					break;
			}

			return childElement;
		}

		/// <summary>
		/// Find EditBox
		/// </summary>
		/// <param name="startElement">FrameworkElement element to start search children</param>
		/// <returns>Found EditBox or null</returns>
		public static DormerioEditBox FindDescendantEditBox(FrameworkElement startElement)
		{
			DormerioEditBox childElement = null;

			if (startElement == null)
				return childElement;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				if (child is DormerioEditBox)
				{
					childElement = (DormerioEditBox)child;
					break;
				}

				// A child that is not a FrameworkElement is skipped.
				if (child is FrameworkElement == false)
					continue;

				childElement = FindDescendantEditBox(child as FrameworkElement);

				if (childElement != null)
					break;
			}

			return childElement;
		}

		/// <summary>
		/// Find Checkbox
		/// </summary>
		/// <param name="startElement">FrameworkElement element to start search children</param>
		/// <returns>Found Checkbox or null</returns>
		public static DormerioCheckBox FindDescendantAllplanCheckBox(FrameworkElement startElement)
		{
			DormerioCheckBox childElement = null;

			if (startElement == null)
				return childElement;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				if (child is DormerioCheckBox)
				{
					childElement = (DormerioCheckBox)child;
					break;
				}

				// A child that is not a FrameworkElement is skipped.
				if (child is FrameworkElement == false)
					continue;

				childElement = FindDescendantAllplanCheckBox(child as FrameworkElement);

				if (childElement != null)
					break;
			}

			return childElement;
		}

		/// <summary>
		/// Find Panel
		/// </summary>
		/// <param name="startElement">FrameworkElement element to start search children</param>
		/// <returns>Found Panel or null</returns>
		public static System.Windows.Controls.Panel FindDescendantPanel(FrameworkElement startElement)
		{
			System.Windows.Controls.Panel childElement = null;

			if (startElement == null)
				return childElement;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				// Every Panel subclass matches, including Grid, StackPanel and Canvas, so the
				// first panel in depth-first order wins.
				if (child is System.Windows.Controls.Panel)
				{
					childElement = (System.Windows.Controls.Panel)child;
					break;
				}

				if (child is FrameworkElement == false)
					continue;

				childElement = FindDescendantPanel(child as FrameworkElement);

				if (childElement != null)
					break;
			}
			return childElement;
		}

		/// <summary>
		/// Searches for parent Dialog
		/// </summary>
		/// <param name="startElement">WPF element to start searching for parent Dialog</param>
		/// <returns>Found Dialog or null</returns>
		public static DormerioDialog FindAncestorDialog(DependencyObject startElement)
		{
			var var_currParentobj = startElement;
			DormerioDialog var_Dialog = null;

			if (startElement != null)
			{
				do
				{
					// The start element itself is tested first. Only logical parents are followed.
					if (var_currParentobj is DormerioDialog)
					{
						var_Dialog = (DormerioDialog)var_currParentobj;
						break;
					}

					var_currParentobj = LogicalTreeHelper.GetParent(var_currParentobj);
				} while (var_currParentobj != null);
			}

			return var_Dialog;
		}

		/// <summary>
		/// Searches for parent DataGridCell
		/// </summary>
		/// <param name="startElement">WPF element to start searching for parent DataGridCell</param>
		/// <returns>Found DataGridCell or null</returns>
		public static System.Windows.Controls.DataGridCell FindAncestorDataGridCell(DependencyObject startElement)
		{
			var var_currParentobj = startElement;
			System.Windows.Controls.DataGridCell var_DataGridCell = null;

			if (startElement != null)
			{
				do
				{
					// DataGridCell content created by a template has the cell as its templated or
					// visual parent, not necessarily its logical parent. In that case this logical
					// walk returns null.
					if (var_currParentobj is System.Windows.Controls.DataGridCell)
					{
						var_DataGridCell = (System.Windows.Controls.DataGridCell)var_currParentobj;
						break;
					}

					var_currParentobj = LogicalTreeHelper.GetParent(var_currParentobj);
				}
				while (var_currParentobj != null);
			}

			return var_DataGridCell;
		}

		/// <summary>
		/// Find InPlaceList control in DormerioDataGridCell
		/// </summary>
		/// <param name="startElement">FrameworkElement element to start search children</param>
		/// <returns>Found InPlaceList or null</returns>
		public static global::WPFInPlaceList FindDescendantInPlaceList(FrameworkElement startElement)
		{
			global::WPFInPlaceList childElement = null;

			if (startElement == null)
				return childElement;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				if (child is global::WPFInPlaceList)
				{
					childElement = (global::WPFInPlaceList)child;
					break;
				}

				// A child that is not a FrameworkElement is skipped.
				if (child is FrameworkElement == false)
					continue;

				childElement = FindDescendantInPlaceList(child as FrameworkElement);

				if (childElement != null)
					break;
			}

			return childElement;
		}

		/// <summary>
		/// Find control in DormerioDataGridCell
		/// </summary>
		/// <param name="startElement">FrameworkElement element to start search children</param>
		/// <returns>Found CheckBox or null</returns>
		public static System.Windows.Controls.CheckBox FindDescendantCheckBox(FrameworkElement startElement)
		{
			System.Windows.Controls.CheckBox childElement = null;

			if (startElement == null)
				return childElement;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				// Any CheckBox-derived control matches, not only DormerioCheckBox.
				if (child is System.Windows.Controls.CheckBox)
				{
					childElement = (System.Windows.Controls.CheckBox)child;
					break;
				}

				// A child that is not a FrameworkElement is skipped.
				if (child is FrameworkElement == false)
					continue;

				childElement = FindDescendantCheckBox(child as FrameworkElement);

				if (childElement != null)
					break;
			}
			return childElement;
		}

		/// <summary>
		/// Find control in DormerioDataGridCell
		/// </summary>
		/// <param name="startElement">FrameworkElement element to start search children</param>
		/// <returns>Found TextBlock or null</returns>
		public static DormerioDataGridTextBlock FindDescendantDataGridTextBlock(FrameworkElement startElement)
		{
			DormerioDataGridTextBlock childElement = null;

			if (startElement == null)
				return childElement;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				if (child is DormerioDataGridTextBlock)
				{
					childElement = (DormerioDataGridTextBlock)child;
					break;
				}

				// A child that is not a FrameworkElement is skipped.
				if (child is FrameworkElement == false)
					continue;

				childElement = FindDescendantDataGridTextBlock(child as FrameworkElement);

				if (childElement != null)
					break;
			}
			return childElement;
		}

		/// <summary>
		/// Find control in DormerioDataGridCell
		/// </summary>
		/// <param name="startElement">FrameworkElement element to start search children</param>
		/// <returns>Found Image or null</returns>
		public static global::DormerioDataGridImage FindDescendantDataGridImage(FrameworkElement startElement)
		{
			global::DormerioDataGridImage childElement = null;

			if (startElement == null)
				return childElement;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				if (child is global::DormerioDataGridImage)
				{
					childElement = (global::DormerioDataGridImage)child;
					break;
				}

				// A child that is not a FrameworkElement is skipped.
				if (child is FrameworkElement == false)
					continue;

				childElement = FindDescendantDataGridImage(child as FrameworkElement);

				if (childElement != null)
					break;
			}
			return childElement;
		}

		/// <summary>
		/// Find control in DormerioDataGridCell
		/// </summary>
		/// <param name="startElement">FrameworkElement element to start search children</param>
		/// <returns>Found TextBox or null</returns>
		public static System.Windows.Controls.TextBox FindDescendantTextBox(FrameworkElement startElement)
		{
			System.Windows.Controls.TextBox childElement = null;

			if (startElement == null)
				return childElement;

			foreach (var child in LogicalTreeHelper.GetChildren(startElement))
			{
				// Any TextBox-derived control matches, so derived edit controls are also returned.
				if (child is System.Windows.Controls.TextBox)
				{
					childElement = (System.Windows.Controls.TextBox)child;
					break;
				}

				// A child that is not a FrameworkElement is skipped.
				if (child is FrameworkElement == false)
					continue;

				childElement = FindDescendantTextBox(child as FrameworkElement);

				if (childElement != null)
					break;
			}
			return childElement;
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// <para>not null: this is the second or later success</para>
		/// </param>
		/// <param name="bGotIt">is set to true if lastFoundChild was found</param>
		/// <returns>First found visual child or null.</returns>
		public static TextBlock FindVisualTextBlockFrom(Visual parent, TextBlock lastFoundChild, ref bool bGotIt)
		{
			TextBlock retVal = null;

			// VisualTreeHelper only reports children that exist after the template is applied, so
			// the result depends on the element having been laid out.
			int count = VisualTreeHelper.GetChildrenCount(parent);

			for (int i = 0; i < count; i++)
			{
				var child = (Visual)VisualTreeHelper.GetChild(parent, i);

				if (child is TextBlock == false)
				{
					retVal = FindVisualTextBlockFrom(child, lastFoundChild, ref bGotIt);
				}
				else
				{
					retVal = (TextBlock)child;
				}

				if (retVal != null)
				{
					// With no lastFoundChild the first TextBlock in depth-first order is returned,
					// and bGotIt is neither read nor written.
					if (lastFoundChild == null)
					{// this call is the first call - return first occurance
						break;
					}
					else
					{// second or later occurance
						// bGotIt is passed by ref through every recursion level, so a match seen
						// deep in one branch still counts after the search unwinds into a sibling
						// branch.
						if (bGotIt == true)
						{// return the occurance after lastFoundChild
							break;
						}
						else
						{
							// Every match up to and including lastFoundChild is discarded.
							// Example: TextBlocks A, B, C in tree order with lastFoundChild B
							// gives this sequence: A is dropped, B sets bGotIt and is dropped, C
							// is returned. If lastFoundChild is not in the tree at all, the result
							// is null.
							if (retVal == lastFoundChild)
							{
#pragma warning disable SA1312 // VariableNamesMustBeginWithLowerCaseLetter
								bGotIt = true;
#pragma warning restore SA1312 // VariableNamesMustBeginWithLowerCaseLetter
							}

							// Clearing retVal keeps the loop going over the next siblings, and it
							// makes this level return null when none of the later children match.
							retVal = null;
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// <para>not null: this is the second or later success</para>
		/// </param>
		/// <param name="bGotIt">is set to true if lastFoundChild was found</param>
		/// <returns>First found visual child or null.</returns>
		public static CheckBox FindVisualCheckBoxFrom(Visual parent, CheckBox lastFoundChild, ref bool bGotIt)
		{
			CheckBox retVal = null;

			int count = VisualTreeHelper.GetChildrenCount(parent);

			for (int i = 0; i < count; i++)
			{
				var child = (Visual)VisualTreeHelper.GetChild(parent, i);

				if (child is CheckBox == false)
				{
					retVal = FindVisualCheckBoxFrom(child, lastFoundChild, ref bGotIt);
				}
				else
				{
					retVal = (CheckBox)child;
				}

				if (retVal != null)
				{
					if (lastFoundChild == null)
					{// this call is the first call - return first occurance
						break;
					}
					else
					{// second or later occurance
						if (bGotIt == true)
						{// return the occurance after lastFoundChild
							break;
						}
						else
						{
							// Matches up to and including lastFoundChild are dropped. The shared
							// bGotIt flag makes the CheckBox after lastFoundChild the result, or
							// null if lastFoundChild is never met.
							if (retVal == lastFoundChild)
							{
#pragma warning disable SA1312 // VariableNamesMustBeginWithLowerCaseLetter
								bGotIt = true;
#pragma warning restore SA1312 // VariableNamesMustBeginWithLowerCaseLetter
							}

							retVal = null;
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// <para>not null: this is the second or later success</para>
		/// </param>
		/// <param name="bGotIt">is set to true if lastFoundChild was found</param>
		/// <returns>First found visual child or null.</returns>
		public static TextBox FindVisualTextBoxFrom(Visual parent, TextBox lastFoundChild, ref bool bGotIt)
		{
			TextBox retVal = null;

			int count = VisualTreeHelper.GetChildrenCount(parent);

			for (int i = 0; i < count; i++)
			{
				var child = (Visual)VisualTreeHelper.GetChild(parent, i);

				if (child is TextBox == false)
				{
					retVal = FindVisualTextBoxFrom(child, lastFoundChild, ref bGotIt);
				}
				else
				{
					retVal = (TextBox)child;
				}

				if (retVal != null)
				{
					if (lastFoundChild == null)
					{// this call is the first call - return first occurance
						break;
					}
					else
					{// second or later occurance
						if (bGotIt == true)
						{// return the occurance after lastFoundChild
							break;
						}
						else
						{
							// Matches up to and including lastFoundChild are dropped. The shared
							// bGotIt flag selects the following TextBox.
							if (retVal == lastFoundChild)
							{
#pragma warning disable SA1312 // VariableNamesMustBeginWithLowerCaseLetter
								bGotIt = true;
#pragma warning restore SA1312 // VariableNamesMustBeginWithLowerCaseLetter
							}

							retVal = null;
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// <para>not null: this is the second or later success</para>
		/// </param>
		/// <param name="bGotIt">is set to true if lastFoundChild was found</param>
		/// <returns>First found visual child or null.</returns>
		public static System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter FindVisualColumnHeadersPresenterFrom(
									Visual parent,
									System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter lastFoundChild,
									ref bool bGotIt)
		{
			System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter retVal = null;

			int count = VisualTreeHelper.GetChildrenCount(parent);

			for (int i = 0; i < count; i++)
			{
				var child = (Visual)VisualTreeHelper.GetChild(parent, i);

				if (child is System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter == false)
				{
					retVal = FindVisualColumnHeadersPresenterFrom(child, lastFoundChild, ref bGotIt);
				}
				else
				{
					retVal = (System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter)child;
				}

				if (retVal != null)
				{
					if (lastFoundChild == null)
					{// this call is the first call - return first occurance
						break;
					}
					else
					{// second or later occurance
						if (bGotIt == true)
						{// return the occurance after lastFoundChild
							break;
						}
						else
						{
							// Matches up to and including lastFoundChild are dropped, and the next
							// presenter in tree order is returned.
							if (retVal == lastFoundChild)
							{
#pragma warning disable SA1312 // VariableNamesMustBeginWithLowerCaseLetter
								bGotIt = true;
#pragma warning restore SA1312 // VariableNamesMustBeginWithLowerCaseLetter
							}

							retVal = null;
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// <para>not null: this is the second or later success</para>
		/// </param>
		/// <param name="bGotIt">is set to true if lastFoundChild was found</param>
		/// <returns>First found visual child or null.</returns>
		public static ComboBox FindVisualComboBoxFrom(Visual parent, ComboBox lastFoundChild, ref bool bGotIt)
		{
			ComboBox retVal = null;

			int count = VisualTreeHelper.GetChildrenCount(parent);

			for (int i = 0; i < count; i++)
			{
				var child = (Visual)VisualTreeHelper.GetChild(parent, i);

				if (child is ComboBox == false)
				{
					retVal = FindVisualComboBoxFrom(child, lastFoundChild, ref bGotIt);
				}
				else
				{
					retVal = (ComboBox)child;
				}

				if (retVal != null)
				{
					if (lastFoundChild == null)
					{// this call is the first call - return first occurance
						break;
					}
					else
					{// second or later occurance
						if (bGotIt == true)
						{// return the occurance after lastFoundChild
							break;
						}
						else
						{
							// Matches up to and including lastFoundChild are dropped, and the next
							// ComboBox in tree order is returned.
							if (retVal == lastFoundChild)
							{
#pragma warning disable SA1312 // VariableNamesMustBeginWithLowerCaseLetter
								bGotIt = true;
#pragma warning restore SA1312 // VariableNamesMustBeginWithLowerCaseLetter
							}

							retVal = null;
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// <para>not null: this is the second or later success</para>
		/// </param>
		/// <param name="bGotIt">is set to true if lastFoundChild was found</param>
		/// <returns>First found visual child or null.</returns>
		public static System.Windows.Controls.Primitives.DataGridCellsPresenter FindVisualCellsPresenterFrom(
									Visual parent,
									System.Windows.Controls.Primitives.DataGridCellsPresenter lastFoundChild,
									ref bool bGotIt)
		{
			System.Windows.Controls.Primitives.DataGridCellsPresenter retVal = null;

			int count = VisualTreeHelper.GetChildrenCount(parent);

			for (int i = 0; i < count; i++)
			{
				var child = (Visual)VisualTreeHelper.GetChild(parent, i);

				if (child is System.Windows.Controls.Primitives.DataGridCellsPresenter == false)
				{
					retVal = FindVisualCellsPresenterFrom(child, lastFoundChild, ref bGotIt);
				}
				else
				{
					retVal = (System.Windows.Controls.Primitives.DataGridCellsPresenter)child;
				}

				if (retVal != null)
				{
					if (lastFoundChild == null)
					{// this call is the first call - return first occurance
						break;
					}
					else
					{// second or later occurance
						if (bGotIt == true)
						{// return the occurance after lastFoundChild
							break;
						}
						else
						{
							// Matches up to and including lastFoundChild are dropped, and the next
							// cells presenter is returned.
							if (retVal == lastFoundChild)
							{
#pragma warning disable SA1312 // VariableNamesMustBeginWithLowerCaseLetter
								bGotIt = true;
#pragma warning restore SA1312 // VariableNamesMustBeginWithLowerCaseLetter
							}

							retVal = null;
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// <para>not null: this is the second or later success</para>
		/// </param>
		/// <param name="bGotIt">is set to true if lastFoundChild was found</param>
		/// <returns>First found visual child or null.</returns>
		public static System.Windows.Controls.Primitives.ScrollBar FindVisualScrollBarFrom(Visual parent, System.Windows.Controls.Primitives.ScrollBar lastFoundChild, ref bool bGotIt)
		{
			System.Windows.Controls.Primitives.ScrollBar retVal = null;

			int count = VisualTreeHelper.GetChildrenCount(parent);

			for (int i = 0; i < count; i++)
			{
				var child = (Visual)VisualTreeHelper.GetChild(parent, i);

				if (child is System.Windows.Controls.Primitives.ScrollBar == false)
				{
					retVal = FindVisualScrollBarFrom(child, lastFoundChild, ref bGotIt);
				}
				else
				{
					retVal = (System.Windows.Controls.Primitives.ScrollBar)child;
				}

				if (retVal != null)
				{
					if (lastFoundChild == null)
					{// this call is the first call - return first occurance
						break;
					}
					else
					{// second or later occurance
						if (bGotIt == true)
						{// return the occurance after lastFoundChild
							break;
						}
						else
						{
							// Matches up to and including lastFoundChild are dropped, and the next
							// ScrollBar in tree order is returned.
							if (retVal == lastFoundChild)
							{
#pragma warning disable SA1312 // VariableNamesMustBeginWithLowerCaseLetter
								bGotIt = true;
#pragma warning restore SA1312 // VariableNamesMustBeginWithLowerCaseLetter
							}

							retVal = null;
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// </param>
		/// <returns>First found visual child or null.</returns>
		public static TextBlock FindNextVisualTextBlock(Visual parent, TextBlock lastFoundChild)
		{
			// The flag must start false for each new search. Reusing a true flag would return the
			// first match instead of the one after lastFoundChild.
			bool bGotIt = false;
			return FindVisualTextBlockFrom(parent, lastFoundChild, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// </param>
		/// <returns>First found visual child or null.</returns>
		public static CheckBox FindNextVisualCheckBox(Visual parent, CheckBox lastFoundChild)
		{
			// A fresh false flag ensures the CheckBox after lastFoundChild is returned rather than
			// the first one.
			bool bGotIt = false;
			return FindVisualCheckBoxFrom(parent, lastFoundChild, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// </param>
		/// <returns>First found visual child or null.</returns>
		public static TextBox FindNextVisualTextBox(Visual parent, TextBox lastFoundChild)
		{
			// A fresh false flag ensures the TextBox after lastFoundChild is returned rather than
			// the first one.
			bool bGotIt = false;
			return FindVisualTextBoxFrom(parent, lastFoundChild, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// </param>
		/// <returns>First found visual child or null.</returns>
		public static System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter FindNextVisualColumnHeadersPresenter(
									Visual parent,
									System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter lastFoundChild)
		{
			// A fresh false flag makes the presenter after lastFoundChild the result.
			bool bGotIt = false;
			return FindVisualColumnHeadersPresenterFrom(parent, lastFoundChild, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// </param>
		/// <returns>First found visual child or null.</returns>
		public static ComboBox FindNextVisualComboBox(Visual parent, ComboBox lastFoundChild)
		{
			// A fresh false flag makes the ComboBox after lastFoundChild the result.
			bool bGotIt = false;
			return FindVisualComboBoxFrom(parent, lastFoundChild, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// </param>
		/// <returns>First found visual child or null.</returns>
		public static System.Windows.Controls.Primitives.DataGridCellsPresenter FindNextVisualCellsPresenter(
									Visual parent,
									System.Windows.Controls.Primitives.DataGridCellsPresenter lastFoundChild)
		{
			// A fresh false flag makes the cells presenter after lastFoundChild the result.
			bool bGotIt = false;
			return FindVisualCellsPresenterFrom(parent, lastFoundChild, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <param name="lastFoundChild">Kind of element
		/// <para>null: this call is the initial one</para>
		/// </param>
		/// <returns>First found visual child or null.</returns>
		public static System.Windows.Controls.Primitives.ScrollBar FindNextVisualScrollBar(Visual parent, System.Windows.Controls.Primitives.ScrollBar lastFoundChild)
		{
			// A fresh false flag makes the ScrollBar after lastFoundChild the result.
			bool bGotIt = false;
			return FindVisualScrollBarFrom(parent, lastFoundChild, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <returns>First found visual child or null.</returns>
		public static TextBlock FindFirstVisualTextBlock(Visual parent)
		{
			bool bGotIt = false;
			// A null lastFoundChild makes the walk stop at the first match, so the flag value does
			// not matter here.
			return FindVisualTextBlockFrom(parent, null, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <returns>First found visual child or null.</returns>
		public static CheckBox FindFirstVisualCheckBox(Visual parent)
		{
			bool bGotIt = false;
			return FindVisualCheckBoxFrom(parent, null, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <returns>First found visual child or null.</returns>
		public static TextBox FindFirstVisualTextBox(Visual parent)
		{
			bool bGotIt = false;
			return FindVisualTextBoxFrom(parent, null, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <returns>First found visual child or null.</returns>
		public static System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter FindFirstVisualColumnHeadersPresenter(Visual parent)
		{
			bool bGotIt = false;
			return FindVisualColumnHeadersPresenterFrom(parent, null, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <returns>First found visual child or null.</returns>
		public static ComboBox FindFirstVisualComboBox(Visual parent)
		{
			bool bGotIt = false;
			return FindVisualComboBoxFrom(parent, null, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <returns>First found visual child or null.</returns>
		public static System.Windows.Controls.Primitives.DataGridCellsPresenter FindFirstVisualCellsPresenter(Visual parent)
		{
			bool bGotIt = false;
			return FindVisualCellsPresenterFrom(parent, null, ref bGotIt);
		}

		/// <summary>
		/// Depth-first search for visual children of the specified type.
		/// </summary>
		/// <param name="parent">The parent visual.</param>
		/// <returns>First found visual child or null.</returns>
		public static System.Windows.Controls.Primitives.ScrollBar FindFirstVisualScrollBar(Visual parent)
		{
			bool bGotIt = false;
			return FindVisualScrollBarFrom(parent, null, ref bGotIt);
		}
	}
}
