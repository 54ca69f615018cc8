/*
 * Slider carrying public IsFirst, IsLast and ItemNr fields, which default to false and zero.
 */
using System.Windows.Controls;

namespace WpfCustomControls
{
    public class SliderItem : Slider
    {
        public bool IsFirst;
        public bool IsLast;
        public int ItemNr;

        public SliderItem()
        {
            IsFirst = IsLast = false;
            ItemNr = 0;
        }
    }
}
