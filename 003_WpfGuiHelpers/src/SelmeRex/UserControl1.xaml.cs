/*
 * Declares a partial class with a public parameterless constructor that performs no work.
 */
namespace SelmeRex
{
    public partial class UserControl1
    {
        public UserControl1()
        {
        }
    }
}
