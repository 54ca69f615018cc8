/*
 * Adds a number, given as the converter parameter, to a double or subtracts it; the class derives
 * from DependencyObject so that Operation can be set by binding or style.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace WpfGuiHelpers
{
	[ValueConversion(typeof(Double), typeof(Double))]
	public sealed class ArithmeticHelperConverter : DependencyObject, IValueConverter
	{
		public enum OperationType
		{
			Add = 1,
			Subtract = 2,
            SubtractNoNegative = 3
		};

		/// <summary>
		/// The property is registered without metadata, so Operation defaults to 0, which matches
		/// no member and makes Convert return the input unchanged.
		/// </summary>
		public static DependencyProperty OperationProperty = DependencyProperty.Register("Operation", typeof(OperationType), typeof(ArithmeticHelperConverter));

		public OperationType Operation
		{
			get
			{
				return (OperationType)GetValue (OperationProperty);
			}
			set
			{
				SetValue (OperationProperty, value);
			}
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			Double widthOrHeight = (Double)value;
			Double number = 0;
			// The parameter must be non-null, and text that does not parse under the current
			// culture leaves number at 0. For example, 22 with "4" gives 18 under
			// SubtractNoNegative, and 3 with "4" gives 0 rather than -1.
			Double.TryParse(parameter.ToString(), out number);
			if (this.Operation == OperationType.Add)
				return number + widthOrHeight;
			else if (this.Operation == OperationType.Subtract)
				return widthOrHeight - number;
            else if (this.Operation == OperationType.SubtractNoNegative)
            {
                Double newVal = widthOrHeight - number;
                return (newVal > 0 ? newVal : 0);
            }
			else
				return widthOrHeight;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
