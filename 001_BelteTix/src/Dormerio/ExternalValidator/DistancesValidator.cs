using System;
using System.Linq;

using Dormerio.BasicIO;
using Dormerio.Formatter;

namespace Dormerio.ExternalValidator
{
    public class DistancesValidator : IEditBoxValidator
    {
        #region Protected variables
        protected ErrorType m_ErrorType;
        #endregion
        /// <summary>
        /// Set by each validation that fails; GetErrorMessage reports the last one.
        /// </summary>
        public enum ErrorType
        {

            eOutOfRangeDistances,
            eOutOfRangeAxes,
            eIncorectInputString
        };

        #region Private variables

        private string m_PrefixTooltipString;
        private string m_OriginalText;
        private bool m_IsVisibleOriginalTextInTooltip;
        private double m_MinimalAxesSpacing;
        private bool m_IsValid = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="minimalAxesSpacing">Minimal axes spacing</param>
        public DistancesValidator(double minimalAxesSpacing)
            : base()
        {
            // This constructor leaves the prefix null, so the tooltip has no prefix text.
            m_IsVisibleOriginalTextInTooltip = false;
            m_MinimalAxesSpacing = minimalAxesSpacing;
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="minimalAxesSpacing">Minimal axes spacing</param>
        /// <param name="prefixTooltipString">Prefix for tooltip</param>
        public DistancesValidator(string prefixTooltipString, bool isVisibleOriginalTextInTooltip, double minimalAxesSpacing)
            : base()
        {
            m_PrefixTooltipString = prefixTooltipString;
            m_IsVisibleOriginalTextInTooltip = isVisibleOriginalTextInTooltip;
            m_MinimalAxesSpacing = minimalAxesSpacing;
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Validate item
        /// </summary>
        /// <param name="data">Data to validate</param>
        /// <param name="countryCode">Contry code</param>
        /// <returns>True if validation is correct</returns>
        public virtual bool ValidateItem(object data, Guid countryCode)
        {
            return Validate(data);
        }

        /// <summary>
        /// The text lists the distances between neighbouring axes, separated by commas and written
        /// with a decimal point, e.g. "2.5, 3, 4.25". Each must be a number above 0 and at least the
        /// minimal axes spacing.
        /// </summary>
        public virtual bool Validate(object data)
        {
            m_IsValid = false;
            string text = (data == null) ? string.Empty : StringPreprocess(data.ToString());
            if (text.Length == 0)
            {
                m_ErrorType = ErrorType.eIncorectInputString;
                return false;
            }

            foreach (string item in text.Split(','))
            {
                double distance;
                if (!double.TryParse(item.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out distance))
                {
                    m_ErrorType = ErrorType.eIncorectInputString;
                    return false;
                }
                if (distance <= 0.0)
                {
                    m_ErrorType = ErrorType.eOutOfRangeDistances;
                    return false;
                }
                if (distance < m_MinimalAxesSpacing)
                {
                    m_ErrorType = ErrorType.eOutOfRangeAxes;
                    return false;
                }
            }

            m_IsValid = true;
            return true;
        }

        /// <summary>
        /// Returns the text without the leading and trailing spaces and commas.
        /// </summary>
        public virtual string GetCorrectText(string stringToCorrect)
        {
            return (stringToCorrect == null) ? null : StringPreprocess(stringToCorrect);
        }

        /// <summary>
        /// Gives the reason of the last failed validation; false after a successful one.
        /// </summary>
        public virtual bool GetErrorMessage(ref string title, ref string message)
        {
            if (m_IsValid)
            {
                return false;
            }

            title = "Distances";
            switch (m_ErrorType)
            {
                case ErrorType.eOutOfRangeDistances:
                    message = "Each distance must be greater than 0.";
                    break;
                case ErrorType.eOutOfRangeAxes:
                    message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "The axes must be at least {0} apart.", m_MinimalAxesSpacing);
                    break;
                default:
                    message = "Enter the distances as numbers separated by commas.";
                    break;
            }
            return true;
        }

        #endregion
        #region IEditBxValidator Members

        public virtual string GetTooltipText()
        {
            // With the flag set, prefix and original text are joined by a newline. For example,
            // "Spacing" and "1,2" give "Spacing\n1,2". If SetOriginalContent was never called, the
            // text is null and the result is "Spacing\n".
            if (!m_IsVisibleOriginalTextInTooltip)
            {
                return m_PrefixTooltipString;
            }
            else
            {
                string postfixText = m_OriginalText;
                return m_PrefixTooltipString + "\n" + postfixText;
            }
        }

        public virtual void SetOriginalContent(Object originalContent)
        {
            m_OriginalText = originalContent.ToString();
        }

        #endregion
        /// <summary>
        /// Get dimension settings
        /// </summary>
        /// <returns>Dimension settings</returns>
        protected virtual unsafe DimensionSettings* GetDimensionSettings(DimensionSettings* dimensionSettings)
        {
            // Returns the same pointer it was given.
            NotReachedCode.Assert(dimensionSettings);
            return dimensionSettings;
        }
        /// <summary>
        /// Removes unnecessary characters from edit control input strings
        /// </summary>
        /// <param name="input">String to process</param>
        /// <returns>Processed string</returns>
        private string StringPreprocess(string input)
        {
            // Spaces are trimmed before commas, each only once. " ,1,2, " becomes "1,2", but ", 1
            // ," becomes " 1 " because spaces exposed after comma trimming stay. A null input
            // throws.
            input = input.TrimStart(new char[] { ' ' });
            input = input.TrimEnd(new char[] { ' ' });
            input = input.TrimStart(new char[] { ',' });
            input = input.TrimEnd(new char[] { ',' });
            return input;
        }
    }
}
