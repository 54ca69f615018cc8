namespace ObvoNia.MVVM
{
    /// <summary>
    /// Specifies the priority with which an operation is queued on the UI dispatcher.
    /// </summary>
    public enum UIDispatcherPriority
    {
        /// <summary>
        /// The lowest priority.
        /// </summary>
        Lowest = 0,

        /// <summary>
        /// The normal priority.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// The highest priority.
        /// </summary>
        Highest = 2
    }
}
