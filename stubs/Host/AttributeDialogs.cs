// Stand-in for the host's attribute dialogs assembly: the register of attribute dialogs that 001's
// SerializeSupperClass keeps one helper instance of.
namespace AttributeDialogs
{
    public class AttributeDialogRegister
    {
    }
}
