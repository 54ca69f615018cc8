using Dormerio.BasicIO;

namespace Dormerio.ExternalValidator
{ 
    /// <summary>
    /// Validator class for property grid items
    /// </summary>
    public class PropertyItemValidator : IEditBoxValidator
    {
        #region Private fields

        private string m_PrefixTooltipString;

        #endregion

        #region Methods

        /// <summary>
        /// Rejects all data unless overridden.
        /// </summary>
        public virtual bool Validate(object data)
        {
            return false;
        }
        /// <summary>
        /// Validates the item through Validate, so it also rejects unless overridden.
        /// </summary>
        public virtual bool ValidateItem(object data, System.Guid propertyItemIdentificator)
        {
            return Validate(data);
        }

        /// <summary>
        /// The base class has no message to give.
        /// </summary>
        public virtual bool GetErrorMessage(ref string title, ref string message)
        {
            return false;
        }

        public virtual string GetCorrectText(string stringToCorrect)
        {
            return stringToCorrect;
        }

        public virtual string GetTooltipText()
        {
            // Returns an empty string, never null.
            return string.Empty;
        }

        /// <summary>
        /// The content is ignored.
        /// </summary>
        public virtual void SetOriginalContent(object originalContent)
        {
        }

        #endregion
    }
}
