/*
 * A repeat button that takes part in the INemMaskeWpfControl interface with fixed answers: empty
 * text, type TypeSpine, and an accept that never calls the visitor.
 */
using System;
using System.Windows.Controls;

namespace BelteTix
{
  /// <summary>
  /// Spin control of Dormerio
  /// </summary>
  public sealed class DormerioSpinControl : System.Windows.Controls.Primitives.RepeatButton, INemMaskeWpfControl
  {
    public DormerioSpinControl()
    {
    }

    #region Public functions

    public void accept(INemMaskeWpfVisitor pVisitor) { }

    public string GetText()
    {
      return String.Empty;
    }

    public AllWIN_TypeItem GetDormerioType()
    {
      return AllWIN_TypeItem.TypeSpine;
    }
    #endregion
  }
}
