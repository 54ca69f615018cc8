using System.Windows.Input;
namespace AttachedCommandBehavior
{
	/// <summary>
	/// Matches the mouse event argument to see if the event is a left mouse button
	/// </summary>
	class EventFilter_LeftMouseButton : IEventFilter
	{
		/// <summary>
		/// Determines whether this event filter applies to the V sender and T event
		/// </summary>
		/// <param name="sender">The V sender</param>
		/// <param name="eventArgs">The T event args</param>
		/// <returns>True if the event applies, false otherwise</returns>
		public bool IsMatchingEvent(object sender, object eventArgs)
		{
			// Only the button that changed state counts, so a right click made while the left
			// button is held does not match. Key events never match.
			return eventArgs is MouseButtonEventArgs && (eventArgs as MouseButtonEventArgs).ChangedButton == MouseButton.Left;
		}
	}
}
