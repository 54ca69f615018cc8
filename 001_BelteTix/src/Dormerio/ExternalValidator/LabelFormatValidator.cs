using System;

using Dormerio.BasicIO;
using Dormerio.ExternalValidator;

namespace Dormerio.ExternalValidator
{
    public class LabelFormatValidator : IEditBoxValidator
    {
        #region Private variables

        private string m_PrefixTooltipString;
        private string m_OriginalText;
        private int m_FormatType;
        #endregion
        #region Constructors

        /// <summary>
        /// Construtor
        /// </summary>
        public LabelFormatValidator(string prefixTooltipString)
            : base()
        {
            m_PrefixTooltipString = prefixTooltipString;
            // The format type stays 0 until SetFormatType is called.
            m_FormatType = 0;
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Validate the text in the control
        /// </summary>
        /// <param name="data">Text in the control</param>
        /// <param name="countryCode">Country code.</param>
        /// <returns>True if ok</returns>
        public virtual bool ValidateItem(object data, Guid countryCode)
        {
            // Every input is rejected, whatever the format type.
            return false;
        }

        /// <summary>
        /// Return text which must be placed in the in control
        /// </summary>
        /// <returns>Text in the control</returns>
        public virtual string GetCorrectText(string stringToCorrect)
        {
            return stringToCorrect;
        }
        #endregion

        #region IEditBxValidator Members

        public virtual string GetTooltipText()
        {
            // Returns the constructor's prefix as given, null included.
            return m_PrefixTooltipString;
        }

        public virtual void SetOriginalContent(Object originalContent)
        {
            // Requires a non-null originalContent.
            m_OriginalText = originalContent.ToString();
        }

        #endregion

        /// <summary>
        /// Any int is accepted; there is no range check.
        /// </summary>
        public void SetFormatType(int formatType)
        {
            m_FormatType = formatType;
        }
    }
}
