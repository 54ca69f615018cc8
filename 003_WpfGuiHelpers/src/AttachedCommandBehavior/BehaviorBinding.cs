using System.Windows;

namespace AttachedCommandBehavior
{
    /// <summary>
    /// One event-to-command binding of an element, kept in a BehaviorBindingCollection.
    /// </summary>
    public class BehaviorBinding : Freezable
    {
        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorBinding();
        }
    }
}
