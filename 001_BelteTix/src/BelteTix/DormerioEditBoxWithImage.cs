/*
 * Extends DormerioEditBox with an optional icon from its template, either a bitmap named by an
 * image source string or a vector image chosen by id. The three dependency properties only store
 * values. OnApplyTemplate reads them once, picks one kind of icon, makes the matching template
 * part visible and binds it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ObvoNia.WPF.Essentials;
using WpfCustomControls;
using WpfGuiHelpers;

namespace BelteTix
{
	public class DormerioEditBoxWithImage : DormerioEditBox
	{
		/// <summary>
		/// The properties are registered with plain metadata and no change callbacks, so changes
		/// made after the template is applied do not reach the icon.
		/// </summary>
		static DormerioEditBoxWithImage()
		{
			FrameworkPropertyMetadata lControlPath = new FrameworkPropertyMetadata();
			DormerioEditBoxWithImage.ImageSourceProperty = System.Windows.DependencyProperty.Register("ImageSource", typeof(string), typeof(DormerioEditBoxWithImage), lControlPath);

			FrameworkPropertyMetadata lIconBehindText = new FrameworkPropertyMetadata();
			DormerioEditBoxWithImage.IconBehindTextProperty = DependencyProperty.Register("IconBehindText", typeof(bool), typeof(DormerioEditBoxWithImage), lIconBehindText);

			FrameworkPropertyMetadata lVectorImageId = new FrameworkPropertyMetadata();
			DormerioEditBoxWithImage.VectorImageIdProperty = System.Windows.DependencyProperty.Register("VectorImageId", typeof(string), typeof(DormerioEditBoxWithImage), lVectorImageId);

			// Points the control at its own default style, so the template must supply the parts
			// named "image" and "dormerioImage".
			FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata(typeof(DormerioEditBoxWithImage));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DormerioEditBoxWithImage), metadata);
		}

		public static DependencyProperty ImageSourceProperty;

		public static DependencyProperty IconBehindTextProperty;

		public static DependencyProperty VectorImageIdProperty;

		public string ImageSource
		{
			get
			{
				return (string)this.GetValue(DormerioEditBoxWithImage.ImageSourceProperty);
			}
			set
			{
				this.SetValue(DormerioEditBoxWithImage.ImageSourceProperty, value);
			}
		}

		/// <summary>
		/// This property has only a setter, and the value is stored under a property registered as
		/// bool, so WPF rejects anything that is not a boxed bool.
		/// </summary>
		public ValueType IconBehindText
		{
			set
			{
				this.SetValue(DormerioEditBoxWithImage.IconBehindTextProperty, value);
			}
		}

		public string VectorImageId
		{
			get
			{
				return (string)this.GetValue(DormerioEditBoxWithImage.VectorImageIdProperty);
			}
			set
			{
				this.SetValue(DormerioEditBoxWithImage.VectorImageIdProperty, value);
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// ImageSource takes precedence, and the vector image is used only when ImageSource is
			// null and VectorImageId has non-whitespace text. A missing part is skipped quietly,
			// but a part of another type makes the cast throw.
			if (ImageSource != null)
			{
				var lImage = (Image)this.GetTemplateChild ("image");

				if (lImage != null)
				{
					lImage.Visibility = Visibility.Visible;

					var lImageBinding = new Binding();
					// The string itself is the binding source, with no path, so that fixed string
					// is what reaches Image.Source; later changes to ImageSource are not followed.
					lImageBinding.Source = ImageSource;
					lImage.SetBinding(Image.SourceProperty, lImageBinding);
				}
			}
			else if (!String.IsNullOrWhiteSpace(VectorImageId))
			{
				var lVectorImage = (VectorImage)GetTemplateChild("dormerioImage");

				if (lVectorImage != null)
				{
					lVectorImage.Visibility = Visibility.Visible;
					var lBindingVectorImage = new Binding();
					// The id string is likewise a fixed source, passed through
					// VectorImageIdToDrawingBrushConverter into Fill.
					var vectorImageIdToDrawingBrushConverter = new VectorImageIdToDrawingBrushConverter();
					lBindingVectorImage.Converter = vectorImageIdToDrawingBrushConverter;
					lBindingVectorImage.Source = this.VectorImageId;
					lVectorImage.SetBinding(VectorImage.FillProperty, lBindingVectorImage);

					// One converter instance serves both bindings. Width and height both follow
					// the control's ActualHeight less 4, never below 0, so the icon stays square:
					// ActualHeight 22 gives 18 by 18, and ActualHeight 3 gives 0.
					var lHelpConverter = new ArithmeticHelperConverter();
					lHelpConverter.Operation = ArithmeticHelperConverter.OperationType.SubtractNoNegative;

					var lBindingImageWidth = new Binding();
					lBindingImageWidth.Path = new PropertyPath("ActualHeight");
					lBindingImageWidth.Converter = lHelpConverter;
					lBindingImageWidth.ConverterParameter = "4";
					lBindingImageWidth.Source = this;
					lVectorImage.SetBinding(WidthProperty, lBindingImageWidth);

					var lBindingImageHeight = new Binding();
					lBindingImageHeight.Path = new PropertyPath("ActualHeight");
					lBindingImageHeight.Converter = lHelpConverter;
					lBindingImageHeight.ConverterParameter = "4";
					lBindingImageHeight.Source = this;
					lVectorImage.SetBinding(HeightProperty, lBindingImageHeight);
				}
			}

			GC.KeepAlive(this);
		}
	}
}
