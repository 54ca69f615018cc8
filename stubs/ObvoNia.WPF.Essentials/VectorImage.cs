// Stand-in for VectorImage of the host's ObvoNia.WPF.Essentials assembly: an element that shows a
// vector icon, given as its Fill brush, stretched to its size.
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ObvoNia.WPF.Essentials
{
    public class VectorImage : Shape
    {
        private static readonly Geometry s_UnitSquare = new RectangleGeometry(new Rect(0.0, 0.0, 1.0, 1.0));

        public VectorImage()
        {
            Stretch = Stretch.Fill;
        }

        protected override Geometry DefiningGeometry
        {
            get { return s_UnitSquare; }
        }
    }
}
