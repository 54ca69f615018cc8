/*
 * An owner-draw item base that adds three dependency properties shared by the colour, line
 * thickness and line type items. The static constructor registers them once per type, and the
 * instance constructor then writes starting values through SetValue so each instance has local
 * values. Since no metadata or change callback is registered, these properties reach bindings only
 * through the dependency property system and call neither onVisualAspectsChanged nor
 * VisualAspectsChanged when they change.
 */
using System.Windows;

/// <summary>
/// Declared outside the BelteTix namespace. Its three values are dependency properties, so changes
/// reach bindings through the dependency property system and not through PropertyChanged or
/// onVisualAspectsChanged.
/// </summary>
public class DormerioItemsControlByLayerItem : BelteTix.DormerioItemsControlOwnerDrawItem
{
  /// <summary>
  /// Static and set only by the static constructor; each is registered for this class and all its
  /// derived items share it.
  /// </summary>
  public static DependencyProperty IsConvertedIDProperty, ConvertedIDProperty, ChangeOfThisVariableFiresImageRedrawProperty;

  // *********************************************************************************
  // C'tor ... (depedency property is set) ...
  // *********************************************************************************
  public DormerioItemsControlByLayerItem()
  {
    // These values equal the defaults the registration would give (false and 0) but are stored as
    // local values on the instance.
    IsConvertedID = false;
    ConvertedID = 0;
    ChangeOfThisVariableFiresImageRedraw = false;
  }
  // *********************************************************************************

  // ***************************************************************
  // Proper attribute ...
  // ***************************************************************
  public bool IsConvertedID
  {
    get { return (bool)GetValue(IsConvertedIDProperty); }
    set { SetValue(IsConvertedIDProperty, value); }
  }
  // ***************************************************************


  // ***************************************************************
  // Proper attribute ...
  // ***************************************************************
  public int ConvertedID
  {
    get { return (int)GetValue(ConvertedIDProperty); }
    set { SetValue(ConvertedIDProperty, value); }
  }
  // ***************************************************************

  // ***************************************************************
  // Proper attribute ...
  // ***************************************************************
  public bool ChangeOfThisVariableFiresImageRedraw
  {
    get { return (bool)GetValue(ChangeOfThisVariableFiresImageRedrawProperty); }
    set { SetValue(ChangeOfThisVariableFiresImageRedrawProperty, value); }
  }
  // ***************************************************************

  // *********************************************************************************
  // Static c'tor - the dependency property is set ...
  // *********************************************************************************
  static DormerioItemsControlByLayerItem()
  {
    // Each name must stay unique for this owner type, since registering the same name twice for
    // one type fails.
    IsConvertedIDProperty     = DependencyProperty.Register("IsConvertedID", typeof(bool), 
                                                            typeof(DormerioItemsControlByLayerItem));
    ConvertedIDProperty       = DependencyProperty.Register("ConvertedID", typeof(int), 
                                                            typeof(DormerioItemsControlByLayerItem));
    ChangeOfThisVariableFiresImageRedrawProperty = DependencyProperty.Register("ChangeOfThisVariableFiresImageRedraw", 
                                                                               typeof(bool), 
                                                                               typeof(DormerioItemsControlByLayerItem));
  }
  // *********************************************************************************
}
