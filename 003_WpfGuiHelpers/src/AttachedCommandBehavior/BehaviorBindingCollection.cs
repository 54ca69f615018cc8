using System.Windows;

namespace AttachedCommandBehavior
{
	/// <summary>
	/// Holds the bindings for one element; Owner is only stored here, never set.
	/// </summary>
	public class BehaviorBindingCollection : FreezableCollection<BehaviorBinding>
	{
		/// <summary>
		/// Gets or sets the owner.
		/// </summary>
		/// <value>The owner.</value>
		public DependencyObject Owner { get; set; }
	}
}
