/*
 * A WPF MenuItem that carries a number, set at construction and publicly writable.
 */
using System.Windows.Controls;

namespace BelteTix
{
    public class NumberedContextMenuItem : MenuItem
    {
        public int Number;

        public NumberedContextMenuItem(int number)
        {
            Number = number;
        }
    }

}
