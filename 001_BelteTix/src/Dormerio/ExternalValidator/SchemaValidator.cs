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
            // Every input is rejected unless a derived class overrides this.
            return false;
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
