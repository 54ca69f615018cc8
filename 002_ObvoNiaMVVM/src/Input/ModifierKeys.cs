using System;

namespace ObvoNia.MVVM.Input
{
    /// <summary>
    /// Specifies modifier keys that can be pressed in conjuction with other regular abilities.
    /// </summary>
    [Flags]
    public enum ModifierKeys
    {
        /// <summary>
        /// No modifier key pressed.
        /// </summary>
        None = 0,

        /// <summary>
        /// The Alt key.
        /// </summary>
        Alt = 1 << 0,

        /// <summary>
        /// The Ctrl key.
        /// </summary>
        Control = 1 << 1,

        /// <summary>
        /// The Shift key.
        /// </summary>
        Shift = 1 << 2,

        /// <summary>
        /// The Windows logo key. On Microsoft Natural Keyboards, this is the key with the Windows logo, located between
        /// the `ctrl` and Alt keys.
        /// </summary>
        Windows = 1 << 3
    }
}
