/*
 * Menu item that attaches a caller's click handler when created, keeps the numeric id in Tag, and
 * lets the handler be removed later.
 */
using System.Windows;
using System.Windows.Controls;

public class GridMenuItem : MenuItem
{
	// The constructor
	public GridMenuItem(RoutedEventHandler ClickHandler, string Text, bool bChecked, int id)
	{
		Click          += ClickHandler;
		Header          = Text;
		Tag             = id;
		IsChecked       = bChecked;
	}

	public void RemoveClickHandler(RoutedEventHandler ClickHandler)
	{	Click -= ClickHandler;
	}
}
