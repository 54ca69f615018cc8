/// <summary>
/// Interface that all masked WPF controls must implement.
/// </summary>
public interface INemMaskeWpfControl
{
	string GetText();
	AllWIN_TypeItem GetDormerioType();
	/// <summary>
	/// Double dispatch: each control passes itself to the matching visit overload.
	/// </summary>
	void accept(INemMaskeWpfVisitor pVisitor);
}
