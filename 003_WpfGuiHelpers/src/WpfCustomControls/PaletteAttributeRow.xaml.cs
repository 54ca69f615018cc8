/*
 * Lays out one labeled attribute row: a title text block with an optional suffix control beside
 * it, and one hosted control placed in a grid. Each dependency property's static change callback
 * forwards to a protected virtual instance method, which updates the named parts from the markup.
 * Changing the hosted control or the label position both end in repositionControls, which sets
 * grid row, column and spans for the Left, Top or None layout. The title's tooltip binding is
 * rebuilt on every size change. Because of the ContentProperty attribute, child content written in
 * XAML becomes AssociatedControl.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using WpfGuiHelpers;

namespace WpfCustomControls
{
	[DesignerCategory("Code"), ContentProperty("AssociatedControl")]
	public partial class PaletteAttributeRow : UserControl
	{
		public PaletteAttributeRow()
		{
			InitializeComponent();
			// The title tooltip is rebound on every resize, so the converter runs again whenever
			// the row's size changes.
			this.SizeChanged += new SizeChangedEventHandler(PaletteAttributeRow_SizeChanged);
		}

		private void PaletteAttributeRow_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// The binding has no path, so the converter receives the title text block itself
			// rather than its text.
			var extendedToolTipBinding = new Binding { Source = txtTitleText, Converter = new ToolTipTextTrimConverter() };
			txtTitleText.SetBinding(FrameworkElement.ToolTipProperty, extendedToolTipBinding);
		}

		#region Dependency Properties

		public static readonly DependencyProperty TitleTextProperty = DependencyProperty.Register(
			"TitleText", typeof(string),
			typeof(PaletteAttributeRow), new PropertyMetadata(onTitleTextChanged));

		public static readonly DependencyProperty LabelSuffixProperty = DependencyProperty.Register(
			"LabelSuffix", typeof(Control),
			typeof(PaletteAttributeRow), new PropertyMetadata(onLabelSuffixChanged));

		public static readonly DependencyProperty AssociatedControlProperty = DependencyProperty.Register(
			"AssociatedControl", typeof(Control),
			typeof(PaletteAttributeRow), new PropertyMetadata(onAssociatedControlChanged));

		/// <summary>
		/// Defaults to true and has no change callback, so setting it does not change the layout
		/// here.
		/// </summary>
		public static readonly DependencyProperty IsAllowedBySearchProperty = DependencyProperty.Register(
			"IsAllowedBySearch", typeof(bool),
			typeof(PaletteAttributeRow), new UIPropertyMetadata(true));

		/// <summary>
		/// The callback fires only when the value changes, so a row left at Left gets its first
		/// layout from AssociatedControlChanged, not from here.
		/// </summary>
		public static readonly DependencyProperty LabelPositionProperty = DependencyProperty.Register(
			"LabelPosition", typeof(LabelPositionType),
			typeof(PaletteAttributeRow), new PropertyMetadata(LabelPositionType.Left, onLabelPositionChanged));

		#endregion

		#region Types

		public enum LabelPositionType
		{
			Left,
			Top,
			None
		};

		#endregion
		
		#region Properties

		public string TitleText
		{
			get { return (string)GetValue(TitleTextProperty); }
			set { SetValue(TitleTextProperty, value); }
		}

		public Control LabelSuffix
		{
			get { return (Control)GetValue(LabelSuffixProperty); }
			set { SetValue(LabelSuffixProperty, value); }
		}

		public Control AssociatedControl
		{
			get { return (Control)GetValue(AssociatedControlProperty); }
			set { SetValue(AssociatedControlProperty, value); }
		}

		public bool IsAllowedBySearch
		{
			get { return (bool)GetValue(IsAllowedBySearchProperty); }
			set { SetValue(IsAllowedBySearchProperty, value); }
		}

		public LabelPositionType LabelPosition
		{
			get { return (LabelPositionType)GetValue(LabelPositionProperty); }
			set { SetValue(LabelPositionProperty, value); }
		}

		private static void onLabelPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			LabelPositionType oldLabelPosition = (LabelPositionType)e.OldValue;
			LabelPositionType newLabelPosition = (LabelPositionType)e.NewValue;

			// Each callback checks the type before casting, so a callback on another kind of
			// object does nothing.
			if (d is PaletteAttributeRow)
				((PaletteAttributeRow)d).LabelPositionChanged(oldLabelPosition, newLabelPosition);
		}

		private static void onTitleTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			string oldTitleText = e.OldValue as string;
			string newTitleText = e.NewValue as string;

			if (d is PaletteAttributeRow)
				((PaletteAttributeRow)d).TitleTextChanged(oldTitleText, newTitleText);
		}

		private static void onLabelSuffixChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Control oldControl = e.OldValue as Control;
			Control newControl = e.NewValue as Control;

			if (d is PaletteAttributeRow)
				((PaletteAttributeRow)d).LabelSuffixChanged(oldControl, newControl);
		}

		private static void onAssociatedControlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Read as UIElement so the values can be removed from and added to the grid's
			// children.
			UIElement oldControl = e.OldValue as UIElement;
			UIElement newControl = e.NewValue as UIElement;

			if (d is PaletteAttributeRow)
				((PaletteAttributeRow)d).AssociatedControlChanged(oldControl, newControl);
		}

		#endregion

		#region Protected Methods

		protected virtual void TitleTextChanged(string oldTitleText, string newTitleText)
		{
			txtTitleText.Text = newTitleText;
		}

		protected virtual void LabelSuffixChanged(Control oldControl, Control newControl)
		{
			labelSuffixContentPresenter.Content = newControl;
			Binding labelSuffixVisibilityBinding = new Binding("Visibility");
			labelSuffixVisibilityBinding.Source = newControl;
			// Ties the presenter's Visibility to the suffix control's, so hiding the suffix also
			// hides its slot.
			labelSuffixContentPresenter.SetBinding(VisibilityProperty, labelSuffixVisibilityBinding);
		}

		protected virtual void AssociatedControlChanged(UIElement oldControl, UIElement newControl)
		{
			if (oldControl != null)
			{
				// The old control is removed first so that a replaced control does not stay in the
				// grid.
				mainGrid.Children.Remove(oldControl);
			}

			if (newControl != null)
			{
				// A null new control only removes the old one and skips repositioning.
				mainGrid.Children.Add(newControl);
				repositionControls();
			}
		}

		protected virtual void LabelPositionChanged(LabelPositionType oldLabelPosition, LabelPositionType newLabelPosition)
		{
			repositionControls();
		}
		#endregion

		#region Private Methods

		private void repositionControls()
		{
			// With no hosted control nothing is placed, and the title keeps whatever layout and
			// visibility it had before.
			if (AssociatedControl == null) return;
			switch (LabelPosition)
			{
				// assuming this content will be at left position
				case LabelPositionType.Left:
					{
						// Left: the title takes column 0 across both rows and the control takes
						// column 1 across both rows, with the title right-aligned toward the
						// control.
						Grid.SetRow(dockPanelTitle, 0);
						Grid.SetColumn(dockPanelTitle, 0);
						Grid.SetRowSpan(dockPanelTitle, 2);
						Grid.SetColumnSpan(dockPanelTitle, 1);
						Grid.SetRow(AssociatedControl, 0);
						Grid.SetColumn(AssociatedControl, 1);
						Grid.SetRowSpan(AssociatedControl, 2);
						Grid.SetColumnSpan(AssociatedControl, 1);
						dockPanelTitle.Visibility = Visibility.Visible;
						txtTitleText.TextAlignment = System.Windows.TextAlignment.Right;
						break;
					}
				// assuming this content will be at top position
				case LabelPositionType.Top:
					{
						// Top: the title spans both columns in row 0 and the control spans both
						// columns in row 1, with the title centered.
						Grid.SetRow(dockPanelTitle, 0);
						Grid.SetColumn(dockPanelTitle, 0);
						Grid.SetRowSpan(dockPanelTitle, 1);
						Grid.SetColumnSpan(dockPanelTitle, 2);
						Grid.SetRow(AssociatedControl, 1);
						Grid.SetColumn(AssociatedControl, 0);
						Grid.SetRowSpan(AssociatedControl, 1);
						Grid.SetColumnSpan(AssociatedControl, 2);
						dockPanelTitle.Visibility = Visibility.Visible;
						txtTitleText.TextAlignment = TextAlignment.Center;
						break;
					}
				// assuming this content will be without a label
				case LabelPositionType.None:
					{
						// None: the control covers all four cells and the title is collapsed; the
						// title's alignment keeps its last value.
						Grid.SetRow(AssociatedControl, 0);
						Grid.SetColumn(AssociatedControl, 0);
						Grid.SetRowSpan(AssociatedControl, 2);
						Grid.SetColumnSpan(AssociatedControl, 2);
						dockPanelTitle.Visibility = Visibility.Collapsed;
						break;
					}
			}
		}

		#endregion
	}
}
