/// <summary>
/// Validation works on plain objects, with a Guid to pick one item. GetErrorMessage takes ref
/// strings, so callers must assign title and message before the call.
/// </summary>
public interface IEditBoxValidator
{
	/// <summary>
	/// Validate the whole ContentControl 
	/// </summary>
	bool Validate(object objectToValidate);

	/// <summary>
	/// Validate only a property (transfere a ContentControl and a guid/propertyName to identity the field to validate)
	/// </summary>
	bool ValidateItem(object objectToValidate, System.Guid propertyItemIdentificator);

	/// <summary>
	/// Returns the correct value
	/// </summary>
	string GetCorrectText(string stringToCorrect);

	/// <summary>
	/// Returns the tooltip for the ContentControll or for the property
	/// </summary>
	string GetTooltipText();

	/// <summary>
	/// These values will be used for a messagebox or to display the errormessage in any other way
	/// </summary>
	bool GetErrorMessage(ref string title, ref string message);

	/// <summary>
	/// Initialize the validator with the orignal data 
	/// </summary>
	void SetOriginalContent(object originalContent);
}
