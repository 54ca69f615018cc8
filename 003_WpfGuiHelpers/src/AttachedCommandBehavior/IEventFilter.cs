namespace AttachedCommandBehavior
{
    /// <summary>
    /// Decides whether an event, by its sender and arguments, should run the bound command.
    /// </summary>
    public interface IEventFilter
    {
        bool IsMatchingEvent(object sender, object eventArgs);
    }
}
