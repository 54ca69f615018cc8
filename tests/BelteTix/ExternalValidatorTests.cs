/*
 * Checks three edit-box validators only through IEditBoxValidator. A value is rejected by
 * Validate, and only then is GetErrorMessage expected to return true with a non-empty title and a
 * message whose wording the tests match in part. Distances are checked against a spacing passed to
 * the constructor, labels against a format type set afterwards, and entries against a sample given
 * by SetOriginalContent.
 */
using Dormerio.ExternalValidator;
using Xunit;

namespace Tests.BelteTix
{
    /// <summary>
    /// The validators as the edit box uses them: through IEditBoxValidator, with the message
    /// asked after a rejected value.
    /// </summary>
    public class ExternalValidatorTests
    {
        /// <summary>
        /// Asserts the whole rejection sequence and returns only the message, so each check below
        /// can match one word of it.
        /// </summary>
        private static string MessageAfter(IEditBoxValidator validator, string text)
        {
            Assert.False(validator.Validate(text));
            string title = null, message = null;
            Assert.True(validator.GetErrorMessage(ref title, ref message));
            Assert.False(string.IsNullOrEmpty(title));
            return message;
        }

        [Fact]
        public void DistancesAreNumbersAboveZeroAndAtLeastTheAxesSpacing()
        {
            IEditBoxValidator validator = new DistancesValidator(0.5);

            Assert.True(validator.Validate(" 2.5, 3 ,"));
            string title = null, message = null;
            Assert.False(validator.GetErrorMessage(ref title, ref message));

            // 0.2 is above zero but under the 0.5 spacing, so the message names the spacing; -1 is
            // below both, and the message expected for it is the one about zero.
            Assert.Contains("0.5", MessageAfter(validator, "2.5, 0.2"));
            Assert.Contains("greater than 0", MessageAfter(validator, "2.5, -1"));
            Assert.Contains("numbers", MessageAfter(validator, "2.5, x"));
            // A text of only separators has no number and is rejected; GetCorrectText keeps just
            // the entries, so " ,1,2, " becomes "1,2".
            Assert.Contains("numbers", MessageAfter(validator, " , "));
            Assert.Equal("1,2", validator.GetCorrectText(" ,1,2, "));
        }

        [Fact]
        public void ALabelIsDigitsForFormatZeroAndLettersOtherwise()
        {
            LabelFormatValidator validator = new LabelFormatValidator("Label");
            IEditBoxValidator asEditBoxValidator = validator;

            Assert.True(asEditBoxValidator.Validate("12"));
            Assert.Contains("digits", MessageAfter(asEditBoxValidator, "1A"));

            validator.SetFormatType(1);
            Assert.True(asEditBoxValidator.ValidateItem("AB", System.Guid.NewGuid()));
            Assert.Contains("letters", MessageAfter(asEditBoxValidator, "12"));
        }

        [Fact]
        public void AnEntryMustKeepTheSchemaOfTheOriginalContent()
        {
            IEditBoxValidator validator = new SchemaValidator();
            validator.SetOriginalContent("A-01");

            // "B-123" passes against "A-01" although its digit run is longer, while "12-B", with
            // digits and letter swapped, and "AB", with no dash or digits, fail.
            Assert.True(validator.Validate("B-123"));
            Assert.Contains("A-01", MessageAfter(validator, "12-B"));
            Assert.False(validator.Validate("AB"));
        }
    }
}
