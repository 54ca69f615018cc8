/*
 * Holds one ready-made instance each of the address collection, dialog register, and window,
 * control and property setting types in readonly fields, plus two persistence fields.
 */
using AddressCollectionFile;
using AttributeDialogs;

using WpfGuiPersistence;

public class SerializeSupperClass
{
    //****  variables   *****************************************************
    public   readonly WebAddressCollection        HelperAddressCollection          = new WebAddressCollection();
	public   readonly AttributeDialogRegister     HelperDialogRegister             = new AttributeDialogRegister();

    public   readonly WindowSetting               HelperWindowSetting              = new WindowSetting();
    public   readonly ControlSetting              HelperControlSetting             = new ControlSetting();
    public   readonly PropertySetting             HelperPropertySetting            = new PropertySetting();

    /// <summary>
    /// Unlike the fields above, these two are not readonly and stay null until something assigns
    /// them.
    /// </summary>
    public   DormerioPersistenceAttribute          HelperDormerioPersistenceAttribute = null;
    public   DormerioPersistence                   HelperDormerioPersistence          = null;
}
