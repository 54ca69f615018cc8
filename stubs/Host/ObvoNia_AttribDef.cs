// Stand-ins for the host's managed attribute-definition assembly (namespace ObvoNia_AttribDef): the component
// info and attribute classes that the attribute import control pairs. No member is used.
namespace ObvoNia_AttribDef
{
    public class CN_DormerioBauteilInfoManaged
    {
    }

    public class CN_AttribManaged
    {
    }
}
