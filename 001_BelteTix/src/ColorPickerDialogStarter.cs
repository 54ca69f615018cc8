using WpfDialogService.Library;

/// <summary>
/// SelectedColor starts at the colour passed in, so the dialog shows it; the dialog changes it only
/// when the user confirms.
/// </summary>
internal class ColorPickerDialogStarter : NativeDialogStarter
{
	#region Public properties

	/// <summary>
	/// Current Color
	/// </summary>
	public int SelectedColor
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	#endregion
	#region Private fields
	private int m_Color;

	private int m_DefaultColor;
	private int m_MenuLockType;
	private bool m_UseOvertake;

	#endregion

	#region Constructor

	public ColorPickerDialogStarter(int defaultColor, int menuLockType, bool useOvertake)
	{
		m_DefaultColor	= defaultColor;
		m_Color = defaultColor;
		m_MenuLockType = menuLockType;
		m_UseOvertake = useOvertake;
	}

	#endregion
}
