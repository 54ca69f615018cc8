/*
 * Shows a templated label that opens a popup once the pointer has rested on it for 175 ms, and
 * closes the popup when the pointer leaves. OnApplyTemplate finds the named label and popup parts
 * in the control template, hooks the label's mouse enter and leave events, and gives the popup the
 * PlacePopup placement callback. One DispatcherTimer is shared by the handlers: entering starts
 * it, its tick stops it and opens the popup, and leaving stops it and closes the popup. So a
 * pointer that leaves within the delay never opens the popup. Images, sizes, texts, popup width
 * and icon type are stored as dependency properties so that XAML can set and bind them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace WpfCustomControls
{
	/// <summary>
	/// These attributes declare the parts the template is expected to supply; OnApplyTemplate finds
	/// them by name, and a part that is missing or of another type comes back as null.
	/// </summary>
	[TemplatePart(Name = LabelPartName, Type = typeof(Label))]
	[TemplatePart(Name = PopupPartName, Type = typeof(Popup))]
	public class InfoIcon : Control
	{
		private const string LabelPartName = "PART_Label"; // code convention: must match x:Name value in XAML for the element to be bound here
		private const string PopupPartName = "PART_Popup";

		/// <summary>
		/// The d suffix makes the default 311 a double, matching the registered type; WPF rejects a
		/// default value whose type differs from the property type.
		/// </summary>
		public static readonly DependencyProperty PopupWidthProperty = DependencyProperty.Register("PopupWidth", typeof(double), typeof(InfoIcon),
			   new PropertyMetadata(311d));

		/// <summary>
		/// Metadata with no default value gives 0.0 for each double property here and null for the
		/// brush and string properties.
		/// </summary>
		public static readonly DependencyProperty ToolTipVectorImageWidthProperty = DependencyProperty.Register("ToolTipVectorImageWidth", typeof(double), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipVectorImageHeightProperty = DependencyProperty.Register("ToolTipVectorImageHeight", typeof(double), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipVectorImageProperty = DependencyProperty.Register("ToolTipVectorImage", typeof(System.Windows.Media.DrawingBrush), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipVectorImageWidth2Property = DependencyProperty.Register("ToolTipVectorImageWidth2", typeof(double), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipVectorImageHeight2Property = DependencyProperty.Register("ToolTipVectorImageHeight2", typeof(double), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipVectorImage2Property = DependencyProperty.Register("ToolTipVectorImage2", typeof(System.Windows.Media.DrawingBrush), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipVectorImageWidth3Property = DependencyProperty.Register("ToolTipVectorImageWidth3", typeof(double), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipVectorImageHeight3Property = DependencyProperty.Register("ToolTipVectorImageHeight3", typeof(double), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipVectorImage3Property = DependencyProperty.Register("ToolTipVectorImage3", typeof(System.Windows.Media.DrawingBrush), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register("ToolTipText", typeof(string), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipText1Property = DependencyProperty.Register("ToolTipText1", typeof(string), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipText2Property = DependencyProperty.Register("ToolTipText2", typeof(string), typeof(InfoIcon),
			   new PropertyMetadata());

		public static readonly DependencyProperty ToolTipText3Property = DependencyProperty.Register("ToolTipText3", typeof(string), typeof(InfoIcon),
			   new PropertyMetadata());

		/// <summary>
		/// With no default given, IconType starts at the enum's zero value.
		/// </summary>
		public static readonly DependencyProperty IconTypeProperty = DependencyProperty.Register("IconType", typeof(IconTypeEnum), typeof(InfoIcon),
			   new PropertyMetadata());

		private Label _label;
		private Popup _popup;
		/// <summary>
		/// Created once per instance and shared by the enter, tick and leave handlers, so there is
		/// at most one pending open at a time.
		/// </summary>
		private readonly DispatcherTimer _popupDelayTimer;

		static InfoIcon()
		{
			// Makes WPF look up the default style by the InfoIcon type instead of the Control
			// style; without it the parts would not be found unless a style is applied by other
			// means.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(InfoIcon), new FrameworkPropertyMetadata(typeof(InfoIcon)));
		}

		public InfoIcon()
		{
			// DispatcherTimer raises Tick on the dispatcher thread that created it, so the tick
			// handler can set Popup.IsOpen directly.
			_popupDelayTimer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 175) };
			_popupDelayTimer.Tick += PopupDelayTimer_Tick;
		}

		/// <summary>
		/// LengthConverter lets XAML give the width with units such as px, in, cm or pt, or as
		/// Auto, which becomes NaN.
		/// </summary>
		[TypeConverter(typeof(System.Windows.LengthConverter))]
		public double PopupWidth
		{
			get { return (double)GetValue(PopupWidthProperty); }
			set { SetValue(PopupWidthProperty, value); }
		}


		public double ToolTipVectorImageWidth
		{
			get { return (double)GetValue(ToolTipVectorImageWidthProperty); }
			set { SetValue(ToolTipVectorImageWidthProperty, value); }
		}


		public double ToolTipVectorImageHeight
		{
			get { return (double)GetValue(ToolTipVectorImageHeightProperty); }
			set { SetValue(ToolTipVectorImageHeightProperty, value); }
		}


		public System.Windows.Media.DrawingBrush ToolTipVectorImage
		{
			get { return (System.Windows.Media.DrawingBrush)GetValue(ToolTipVectorImageProperty); }
			set { SetValue(ToolTipVectorImageProperty, value); }
		}

		public double ToolTipVectorImageWidth2
		{
			get { return (double)GetValue(ToolTipVectorImageWidth2Property); }
			set { SetValue(ToolTipVectorImageWidth2Property, value); }
		}


		public double ToolTipVectorImageHeight2
		{
			get { return (double)GetValue(ToolTipVectorImageHeight2Property); }
			set { SetValue(ToolTipVectorImageHeight2Property, value); }
		}


		public System.Windows.Media.DrawingBrush ToolTipVectorImage2
		{
			get { return (System.Windows.Media.DrawingBrush)GetValue(ToolTipVectorImage2Property); }
			set { SetValue(ToolTipVectorImage2Property, value); }
		}

		public double ToolTipVectorImageWidth3
		{
			get { return (double)GetValue(ToolTipVectorImageWidth3Property); }
			set { SetValue(ToolTipVectorImageWidth3Property, value); }
		}


		public double ToolTipVectorImageHeight3
		{
			get { return (double)GetValue(ToolTipVectorImageHeight3Property); }
			set { SetValue(ToolTipVectorImageHeight3Property, value); }
		}


		public System.Windows.Media.DrawingBrush ToolTipVectorImage3
		{
			get { return (System.Windows.Media.DrawingBrush)GetValue(ToolTipVectorImage3Property); }
			set { SetValue(ToolTipVectorImage3Property, value); }
		}

		public string ToolTipText
		{
			get { return (string)GetValue(ToolTipTextProperty); }
			set { SetValue(ToolTipTextProperty, value); }
		}

		public string ToolTipText1
		{
			get { return (string)GetValue(ToolTipText1Property); }
			set { SetValue(ToolTipText1Property, value); }
		}

		public string ToolTipText2
		{
			get { return (string)GetValue(ToolTipText2Property); }
			set { SetValue(ToolTipText2Property, value); }
		}

		public string ToolTipText3
		{
			get { return (string)GetValue(ToolTipText3Property); }
			set { SetValue(ToolTipText3Property, value); }
		}


		public IconTypeEnum IconType
		{
			get { return (IconTypeEnum)GetValue(IconTypeProperty); }
			set { SetValue(IconTypeProperty, value); }
		}

		/// <summary>
		/// WPF calls this with the popup and target sizes and uses the returned placements in
		/// order, falling back to the next when one does not fit on screen. The first puts the
		/// popup 288 units left of the target and 19 units down (0 + 5 + 7 + 7). The second puts it
		/// above the target. For example, a popup height of 120.4 rounds to 120, giving y = -126,
		/// so the popup's bottom edge sits 6 units above the target's top. Math.Round rounds
		/// midpoints to even, so a height of 120.5 also gives 120.
		/// </summary>
		public CustomPopupPlacement[] PlacePopup(Size popupSize, Size targetSize, Point offset)
		{
			var placeHorizontal = new CustomPopupPlacement(new Point(-1 * 288, 0 + 5 + +7 + 7), PopupPrimaryAxis.Horizontal);
			var placeHorizontalTop = new CustomPopupPlacement(new Point(-1 * 288, -1 * (Math.Round(popupSize.Height) + 6)), PopupPrimaryAxis.Horizontal);
			var placements = new CustomPopupPlacement[] { placeHorizontal, placeHorizontalTop };
			return placements;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			_label = GetTemplateChild(LabelPartName) as Label; // code convention: must match value assigned to x:Name attribute in XAML
			// If the template has no Label with this name, no hover handlers are attached and the
			// popup never opens from hovering.
			if (_label != null)
			{
				_label.MouseEnter += Label_MouseEnter;
				_label.MouseLeave += Label_MouseLeave;
			}

			_popup = GetTemplateChild(PopupPartName) as Popup;
			if (_popup != null)
			{
				// This callback only takes effect when the template sets the popup's Placement to
				// Custom.
				_popup.CustomPopupPlacementCallback = PlacePopup;
			}
		}

		private void Label_MouseEnter(object sender, MouseEventArgs e)
		{
			_popupDelayTimer.Start();
		}

		private void PopupDelayTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes the timer fire once per hover; a running timer would set IsOpen
			// again every 175 ms.
			_popupDelayTimer.Stop();
			_popup.IsOpen = true; // Open the Popup
		}

		private void Label_MouseLeave(object sender, MouseEventArgs e)
		{
			// Stopping here cancels a pending open when the pointer leaves before the 175 ms delay
			// has passed.
			_popupDelayTimer.Stop();
			_popup.IsOpen = false; // Close the popup
		}
	}
}
