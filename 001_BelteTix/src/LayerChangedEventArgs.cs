using System;

/// <summary>
/// Pen, stroke and color values taken over from the layer
/// </summary>
public class LayerChangedEventArgs : EventArgs
{
  public int penFromLayer;
  public int strokeFromlayer;
  public int colorFromLayer;

  /// <summary>
  /// The values are stored as given, with no range check.
  /// </summary>
  public LayerChangedEventArgs(int pen, int stroke, int color)
  {
    penFromLayer = pen;
    strokeFromlayer = stroke;
    colorFromLayer = color;
  }
}
