using System.Windows.Input;

namespace AttachedCommandBehavior
{
	/// <summary>
	/// Matches the mouse event argument to see if the event is a double click
	/// </summary>
	class EventFilter_DoubleClick : IEventFilter
	{
		/// <summary>
		/// Determines whether this event filter applies to the V sender and T event
		/// </summary>
		/// <param name="sender">The V sender</param>
		/// <param name="eventArgs">The T event args</param>
		/// <returns>True if the event applies, false otherwise</returns>
		public bool IsMatchingEvent(object sender, object eventArgs)
		{
			// Any mouse button counts. Only a count of exactly 2 matches, so a third rapid click
			// (ClickCount 3) does not fire again.
			return eventArgs is MouseButtonEventArgs && (eventArgs as MouseButtonEventArgs).ClickCount == 2;
		}
	}
}
