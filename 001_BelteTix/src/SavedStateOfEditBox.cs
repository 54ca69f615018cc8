using System.Windows;

/// <summary>
/// Class to save the modifing properties of editbox in order to reset class
/// </summary>
public class SavedStateOfEditBox
{
  public bool m_IsReadOnly = false;
  public bool m_IsSelectionOn = true;
  public bool m_IsAutomaticFocusOn = false;
  public Thickness m_BorderThickness;
  public bool m_IsStateSaved = false;
  public bool m_IsTooltipExtensionRequired = true;
  /// <summary>
  /// Copied once in the constructor; later changes to m_IsTooltipExtensionRequired do not update
  /// this value.
  /// </summary>
  public bool m_TooltipExtensionRequiredInRunTime;

  public SavedStateOfEditBox()
  {
    m_TooltipExtensionRequiredInRunTime = m_IsTooltipExtensionRequired;
    // Thickness is a struct, so these assignments change this field's own copy; all four sides
    // start at zero.
    m_BorderThickness.Left = 0.0;
    m_BorderThickness.Right = 0.0;
    m_BorderThickness.Bottom = 0.0;
    m_BorderThickness.Top = 0.0;
  }
};
