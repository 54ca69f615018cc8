using System.Windows.Input;

namespace AttachedCommandBehavior
{
	/// <summary>
	/// Matches the KeyEventArgs event argument to see if it's the Enter key.
	/// </summary>
	class EventFilter_EnterKey : IEventFilter
	{
		/// <summary>
		/// Determines whether this event filter applies to the V sender and T event
		/// </summary>
		/// <param name="sender">The V sender</param>
		/// <param name="eventArgs">The T event args</param>
		/// <returns>True if the event applies, false otherwise</returns>
		public bool IsMatchingEvent(object sender, object eventArgs)
		{
			// Key.Return and Key.Enter are the same value, so the Enter key matches. Mouse and
			// other event args never match.
			return eventArgs is KeyEventArgs && (eventArgs as KeyEventArgs).Key == Key.Return;
		}
	}
}
