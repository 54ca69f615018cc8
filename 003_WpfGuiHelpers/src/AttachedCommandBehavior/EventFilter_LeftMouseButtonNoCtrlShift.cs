using System.Windows.Input;

namespace AttachedCommandBehavior
{
	/// <summary>
	/// Matches the mouse event argument to see if the event is a left mouse button
	/// </summary>
	class EventFilter_LeftMouseButtonNoCtrlShift : IEventFilter
	{
		/// <summary>
		/// Determines whether this event filter applies to the V sender and T event
		/// </summary>
		/// <param name="sender">The V sender</param>
		/// <param name="eventArgs">The T event args</param>
		/// <returns>True if the event applies, false otherwise</returns>
		public bool IsMatchingEvent(object sender, object eventArgs)
		{
			// Modifier state is read live from the keyboard, not from the event. Either Ctrl or
			// Shift key held at check time rejects the click.
			return	(eventArgs is MouseButtonEventArgs 
					&& (eventArgs as MouseButtonEventArgs).ChangedButton == MouseButton.Left
					&& (!Keyboard.IsKeyDown(Key.LeftCtrl))
					&& (!Keyboard.IsKeyDown(Key.RightCtrl))
					&& (!Keyboard.IsKeyDown(Key.LeftShift))
					&& (!Keyboard.IsKeyDown(Key.RightShift)));
		}
	}
}
