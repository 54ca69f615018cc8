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
        /// m_ErrorType is never assigned in this class, so it holds the first member,
        /// eOutOfRangeDistances, until a derived class sets it.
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
            return false;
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
