namespace ObvoNia.MVVM
{
    /// <summary>
    /// Provides global services relating to the operating system and our MVVM platform.
    /// </summary>
    public static class Platform
    {
        /// <summary>
        /// Gets the UI dispatcher used for synchronizing calls between the UI and non-UI threads.
        /// </summary>
        public static IUIDispatcher? Dispatcher { get; private set; }

        /// <summary>
        /// Configures the UI dispatcher used for synchronizing calls between the UI and non-UI threads.
        /// </summary>
        /// <param name="dispatcher">The dispatcher to use.</param>
        /// <remarks>
        /// >**Note**: The intention is for the dispatcher to be only configured once and before any access.
        /// In other words, on application startup. Before any calls to any dispatcher, the code should
        /// ensure that at least one call is make to this method.
        /// </remarks>
        public static void ConfigureDispatcher(IUIDispatcher dispatcher)
        {
            // A later call replaces the earlier dispatcher. While this is unset, callers such as
            // BindableCollection run their notifications directly on whichever thread raises them.
            Dispatcher = dispatcher;
        }
    }
}
