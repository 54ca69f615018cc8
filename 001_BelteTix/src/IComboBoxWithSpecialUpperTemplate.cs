/// <summary>
/// Lets a combo box supply the name of its special upper template.
/// </summary>
public interface IComboBoxWithSpecialUpperTemplate
{
	string GetSpecialUpperTemplateName();
}
