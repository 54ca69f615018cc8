/*
 * Binding converters: two multi-value converters compare bound values pair by pair and report a
 * visibility or a boolean, and single-value converters handle nullable booleans, a
 * boolean-to-brush choice, negation and pass-through. None of them holds fields; their output
 * depends only on their arguments, and ConvertBack throws NotSupportedException in the comparison
 * and brush converters.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace WpfGuiHelpers
{
	// Converter for MultiBindings
    [ValueConversion(typeof(Boolean), typeof(Visibility))]
	public sealed class EqualsVisibilityConverter : IMultiValueConverter
	{
		/// <summary>
		/// Values are compared as pairs (0,1), (2,3) and so on; all pairs equal gives true, an odd
		/// last value is ignored, and an empty array also gives true. For example, [A, A, 1, 2]
		/// fails on the second pair.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			bool isMatch = true;

			// Loop through each binding
			for (int index = 1; index < values.Length; index += 2)
			{
				object v1 = values[index - 1];
				object v2 = values[index];

				// If either value is null, reference equality decides, so two nulls match and one
				// null does not.
				isMatch = ((v1 != null) && (v2 != null)) ? v1.Equals(v2) : v1 == values[index];

				if (isMatch == false)
					break;		// Exit the loop on the first failing condition so as not to set Visibility to Visible
			}

			// The result of VisibilityConverter for isMatch is returned as is, with the caller's
			// target type, parameter and culture.
			object visibility = new VisibilityConverter().Convert(isMatch, targetType, parameter, culture);
            GC.KeepAlive(this);

			return visibility;
		}

		public object[] ConvertBack (object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
    }


    [ValueConversion(typeof(Boolean), typeof(Boolean))]
	public sealed class EqualsBooleanConverter : IMultiValueConverter
	{
		/// <summary>
		/// Pairs values like the visibility converter, but null entries count as false and the
		/// result is compared with the wanted outcome.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{

            bool? isDesired = true;

            // A parameter, when given, must be a boxed bool; false inverts the result, so the
            // converter reports whether some pair differs.
            if (parameter != null)
                isDesired = (Boolean)parameter;

			bool isMatch = true;

			// Loop through each binding
			for (int index = 1; index < values.Length; index += 2)
			{
                int v1Index = (index - 1);

                // This writes false into the caller's own values array, so [null, false] counts as
                // a match.
                if (values[v1Index] == null)
                    values[v1Index] = false;

                if (values[index] == null)
                    values[index] = false;

                // Equals is called on the boxed values, so 1 and 1.0 of different types do not
                // match.
                isMatch = ((values[v1Index]).Equals(values[index]));

				if (isMatch == false)
					break;		// Exit the loop on the first failing condition
			}

            return (isMatch == isDesired);
		}

		public object[] ConvertBack (object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
    }

    [ValueConversion(typeof(Boolean?), typeof(Boolean))]
	public sealed class NullableBoolConverter : IValueConverter
	{
		/// <summary>
		/// Null becomes false in both directions, and a value that is not a bool makes the cast
		/// throw.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			Boolean? b = default(Boolean?);
			b = (bool?)value;
            
            if (b.HasValue)
                return b.Value;
            else
                return false;
        }

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
            bool? b = (bool?)value;

            if (b.HasValue)
                return b.Value;
            else
                return false;
        }
	}

    [ValueConversion(typeof(Boolean), typeof(Brush))]
    public sealed class BooleanToBrushConverter : IValueConverter
    {
	    /// <summary>
	    /// The parameter holds two brush texts split by '|', the first for true. With no parameter,
	    /// or with text that BrushConverter rejects, null is returned for both cases.
	    /// </summary>
	    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	    {
		    // The brushes are passed in as Binding.ConverterParameter (or Style-setter), e.g. 'Black|#FFAABBCC'
		    Brush desiredBrushOnTrue = null;
		    Brush desiredBrushOnFalse = null;

		    bool isTrue = (bool)value;

		    desiredBrushOnTrue = null;
		    desiredBrushOnFalse = null;

		    if (parameter != null)
		    {
                extractDesiredBrushes (parameter, ref desiredBrushOnTrue, ref desiredBrushOnFalse);
			}

		    return isTrue ? desiredBrushOnTrue : desiredBrushOnFalse;
	    }

	    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	    {
		    throw new NotSupportedException();
		}

        /// <summary>
        /// Fills both brushes and returns true only for a string of exactly two valid brush texts.
        /// A parameter that is not a string leaves them null, and a wrong count, such as 'Red' or
        /// 'Red|Green|Blue', throws FormatException.
        /// </summary>
        private static bool extractDesiredBrushes(object converterParameter, ref Brush brushOnTrue, ref Brush brushOnFalse)
        {
            // Use the BrushConverter
            BrushConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Brush)) as BrushConverter;
            bool successed = false;

            if (converterParameter != null && converterParameter as String != null && converter != null)
            {
                String converterParameterString = converterParameter as String;
                String[] brushStrings = converterParameterString.Split(new Char[] { '|' });

                if (brushStrings.Length == 2)
                {
                    try
                    {
                        if (converter.IsValid(brushStrings[0]) && converter.IsValid(brushStrings[1]))
                        {
                            brushOnTrue = converter.ConvertFromString(brushStrings[0]) as Brush;
                            brushOnFalse = converter.ConvertFromString(brushStrings[1]) as Brush;
                            successed = true;
                        }
                    }
                    catch (NotSupportedException exception)
                    {
                        // A NotSupportedException from the conversion is rethrown as
                        // FormatException, with the original as the inner exception.
                        throw new FormatException("Invalid strings specified as the ConverterParameter. Use e.g. 'Black|#FFAABBCC'.", exception);
                    }
                }
                else
                    throw new FormatException("Invalid strings specified as the ConverterParameter. Use e.g. 'Black|#FFAABBCC'.");
            }

            return successed;
        }
    }

	public class DebugConverter : IValueConverter
    {
        #region IValueConverter Members
        
        /// <summary>
        /// Passes values through unchanged in both directions; both methods are virtual, so a
        /// subclass can override either one.
        /// </summary>
        virtual public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

		virtual public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        #endregion
    }

    [ValueConversion(typeof(Boolean), typeof(Boolean))]
    public sealed class NegationConverter : IValueConverter
	{
		/// <summary>
		/// A value that is not a bool makes the cast throw, and ConvertBack inverts the same way,
		/// so the two directions are symmetric.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
            return !(bool)value;
        }

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
            return !(bool)value;
        }
    }
}
