using System;

using Dormerio.BasicIO;
using Dormerio.ExternalValidator;

namespace Dormerio.ExternalValidator
{
    public class SchemaValidator : IEditBoxValidator
    {
        #region Private variables

        private string m_PrefixTooltipString;
        private string m_OriginalText;
        private bool m_IsValid = true;

        #endregion
        #region Constructors

        /// <summary>
        /// Construtor
        /// </summary>
        public SchemaValidator() : base()
        {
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
        /// The text must follow the schema of the original content: the same order of letter runs,
        /// digit runs and other characters. With the original "A-01", "B-123" is accepted and
        /// "12-B" is not. Before SetOriginalContent any non-empty text is accepted.
        /// </summary>
        public virtual bool Validate(object data)
        {
            string text = (data == null) ? string.Empty : data.ToString();
            m_IsValid = (text.Length > 0)
                     && ((m_OriginalText == null) || (schemaOf(text) == schemaOf(m_OriginalText)));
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

            title = "Schema";
            message = string.Format("The text must follow the schema of \"{0}\".", m_OriginalText);
            return true;
        }

        // Each run of letters becomes "A" and each run of digits "9"; other characters stay.
        private static string schemaOf(string text)
        {
            string schema = System.Text.RegularExpressions.Regex.Replace(text, "[0-9]+", "9");
            return System.Text.RegularExpressions.Regex.Replace(schema, @"[^\W\d_]+", "A");
        }

        /// <summary>
        /// Return text which must be placed in the in control
        /// </summary>
        /// <returns>Text in the control</returns>
        public virtual string GetCorrectText(string stringToCorrect)
        {
            // Text passes through unchanged.
            return stringToCorrect;
        }
        #endregion

        #region IEditBxValidator Members

        public virtual string GetTooltipText()
        {
            // No code in this class assigns the prefix, so this returns null.
            return m_PrefixTooltipString;
        }

        public virtual void SetOriginalContent(Object originalContent)
        {
            // originalContent must be non-null because ToString is called on it directly.
            m_OriginalText = originalContent.ToString();
        }

        #endregion
    }
}
