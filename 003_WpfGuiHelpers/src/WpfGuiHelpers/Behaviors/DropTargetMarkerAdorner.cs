using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WpfGuiHelpers.Behaviors
{
  /// <summary>
  /// This is an adorner indicating that the element it marks is the drag&drop operation target 
  /// the user is currently pointing at with his mouse.
  /// Markers may be nested(thus they must not block mouse events from reaching the element below).
  /// </summary>
  internal class DropTargetMarkerAdorner : Adorner
  {
    #region ctors
    /// <summary>
    /// Lets a theme style for this type supply CustomTemplate.
    /// </summary>
    static DropTargetMarkerAdorner ()
    {
      DefaultStyleKeyProperty.OverrideMetadata (typeof (DropTargetMarkerAdorner), new FrameworkPropertyMetadata (typeof (DropTargetMarkerAdorner)));
    }

    public DropTargetMarkerAdorner (UIElement adornedElement) : base (adornedElement)
    {
      this.IsHitTestVisible = false;
      this.Initialized += DropTargetMarkerAdorner_Initialized;
    }

    /// <summary>
    /// The inner Control is created on Initialized and takes the template from CustomTemplate; a
    /// later CustomTemplate change does not reach it.
    /// </summary>
    private void DropTargetMarkerAdorner_Initialized (object sender, System.EventArgs e)
    {
      if (_rootElement == null)
      {
        _rootElement = new Control();
        AddVisualChild (_rootElement);
      }

      _rootElement.Template = this.CustomTemplate;
    }
    #endregion

    #region attached properties accessors
    public static readonly DependencyProperty CustomTemplateProperty = DependencyProperty.Register ("CustomTemplate",
                                                                       typeof (ControlTemplate),
                                                                       typeof (DropTargetMarkerAdorner));

    public ControlTemplate CustomTemplate
    {
      get { return (ControlTemplate) GetValue (CustomTemplateProperty); }
      set { SetValue (CustomTemplateProperty, value); }
    }
    #endregion

    #region Adorner override methods
    /// <summary>
    /// Arranging to the full adorned size makes the template frame cover the whole marked element.
    /// </summary>
    protected override Size ArrangeOverride (Size finalSize)
    {
      // the marker fills up the whole area of the element it marks
      var contentRect = new Rect (new Point (0, 0), finalSize);
      _rootElement.Arrange (contentRect);

      return finalSize;
    }

    protected override Visual GetVisualChild (int index)
    {
      return _rootElement;
    }

    protected override int VisualChildrenCount
    {
      get { return 1; }
    }
    #endregion

    #region private members
    private Control _rootElement;
    #endregion
  }
}
