using System;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Where the palette host registers its key handler: keys that the focused WPF element of a
    /// palette does not keep are passed on to it (PaletteHandling's HandlePaletteKeyDown).
    /// </summary>
    public sealed class PaletteKeyDownRegistration
    {
        private static readonly PaletteKeyDownRegistration s_Instance = new PaletteKeyDownRegistration();

        public static PaletteKeyDownRegistration Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// Gets the virtual-key code and returns the handling result; null while no palette host
        /// is registered.
        /// </summary>
        public Func<uint, int> KeyDownHandler { get; set; }

        /// <summary>
        /// Returns the registered handler's result, or 0 (not handled) without a handler.
        /// </summary>
        public int InvokeOnKeyDown(uint keyId)
        {
            Func<uint, int> handler = KeyDownHandler;
            return (handler != null) ? handler(keyId) : 0;
        }
    }
}
