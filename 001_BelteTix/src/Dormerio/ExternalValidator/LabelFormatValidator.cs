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
        private bool m_IsValid = true;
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
            return Validate(data);
        }

        /// <summary>
        /// Format type 0 takes a numeric label (digits only, e.g. "12"); any other format type a
        /// label of letters only (e.g. "AB").
        /// </summary>
        public virtual bool Validate(object data)
        {
            string text = (data == null) ? string.Empty : data.ToString().Trim();
            m_IsValid = (text.Length > 0)
                     && System.Linq.Enumerable.All(text, c => (m_FormatType == 0) ? char.IsDigit(c) : char.IsLetter(c));
            return m_IsValid;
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

            title = "Label format";
            message = (m_FormatType == 0) ? "The label must consist of digits." : "The label must consist of letters.";
            return true;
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
