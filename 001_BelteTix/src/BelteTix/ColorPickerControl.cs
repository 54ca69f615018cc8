using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Reflection;
using System.Windows.Markup;

using WpfDialogService.Library;

namespace BelteTix
{
	/// <summary>
	/// The template must contain a Button named PART_Button. Without it no click handler is
	/// attached and the control never opens the dialog.
	/// </summary>
	[TemplatePart(Name = "PART_Button", Type = typeof(Button))]
	public class ColorPickerControl : Control
	{
		#region Public fields
		
		/// <summary>
		/// Binds two-way by default, so a colour picked in the dialog reaches the bound source
		/// without setting Mode in markup.
		/// </summary>
		public static DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPickerControl), new FrameworkPropertyMetadata(new Color(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static DependencyProperty MenuLockTypeProperty = DependencyProperty.Register("MenuLockType", typeof(ColorPickerMenuLockType), typeof(ColorPickerControl), new PropertyMetadata(ColorPickerMenuLockType.None));
		public static DependencyProperty UseOvertakeProperty = DependencyProperty.Register("UseOvertake", typeof(bool), typeof(ColorPickerControl));
		#endregion
		#region Public properties

		/// <summary>
		/// Selected color value
		/// </summary>
		public Color SelectedColor
		{
			get 
			{ 
				return (Color)GetValue(SelectedColorProperty); 
			}
			set
			{
				SetValue(SelectedColorProperty, value); 
			}
		}
		/// <summary>
		/// Menu lock type
		/// </summary>
		public ColorPickerMenuLockType MenuLockType
		{
			get
			{
				return (ColorPickerMenuLockType)GetValue(MenuLockTypeProperty);
			}
			set
			{
				SetValue(MenuLockTypeProperty, value);
			}
		}
		/// <summary>
		/// True - overtake button will exist
		/// </summary>
		public bool UseOvertake
		{
			get
			{
				return (bool)GetValue(UseOvertakeProperty);
			}
			set
			{
				SetValue(UseOvertakeProperty, value);
			}
		}
		#endregion
		#region Private fields

		/// <summary>
		/// Loaded once on the first construction and shared by every instance. The resource name
		/// must match the embedded resource, or that first construction throws.
		/// </summary>
		private static ControlTemplate m_ControlTemplate = null;

		#endregion
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the ColorPickerControl class.
		/// </summary>
		public ColorPickerControl()
		{
			if (m_ControlTemplate == null)
				m_ControlTemplate = (ControlTemplate)XamlReader.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("res.ColorPickerControlTemplate.xaml"));
		}

		#endregion

		#region Utility methods

		/// <summary>
		/// Initialize event handling.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Click event from button
			Button button = GetTemplateChild("PART_Button") as Button;
			if (button != null)
				button.Click += new RoutedEventHandler(OnClick);
		}
		#endregion

		#region Protected events

		/// <summary>
		/// Calls when control is initialized - we set the correct template here
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			// Set here, after markup attributes are applied, so this local value replaces any
			// Template given in XAML or a style.
			this.Template = m_ControlTemplate; 
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Event if button clicked - openinig popup with color selection
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Routed event arguments</param>
		private void OnClick(object sender, RoutedEventArgs e)
		{
			int interop_color = 0;
			int menuLockType = 0;

			// The colour crosses to the dialog as an int and comes back through ToWpf.
			interop_color = SelectedColor.ToInterop();
			// None and any unlisted value both map to -1.
			switch (MenuLockType)
			{
				case ColorPickerMenuLockType.None:
					menuLockType = -1;
					break;
				case ColorPickerMenuLockType.Filling:
					menuLockType = 1;
					break;
				case ColorPickerMenuLockType.FillingLine:
					menuLockType = 2;
					break;
				case ColorPickerMenuLockType.PatternHatching:
					menuLockType = 4;
					break;
				default:
					menuLockType = -1;
					break;
			}

			// open popup control
			ColorPickerDialogStarter popup = new ColorPickerDialogStarter(interop_color, menuLockType, UseOvertake);
			// Only a confirmed dialog changes the colour. SetCurrentValue keeps the binding, so
			// the new colour still flows to the source.
			if (popup.ShowDialog())
			{
				SetCurrentValue(SelectedColorProperty, popup.SelectedColor.ToWpf());
			}
		}
		#endregion
	}
}
