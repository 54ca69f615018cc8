using System;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Decides which palette takes the keyboard focus when the host hands the focus to the
    /// palettes: normally the one registered in SetFocusHandler; after
    /// SetFocusForLibrariesPalettesOneShot the next request goes once to the libraries palette.
    /// </summary>
    public sealed class FocusDistributor
    {
        private static readonly FocusDistributor s_Instance = new FocusDistributor();
        private bool m_LibrariesPalettesOneShot;

        public static FocusDistributor Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// Sets the focus into the palette that currently takes it; returns whether it did.
        /// </summary>
        public Func<bool> SetFocusHandler { get; set; }

        /// <summary>
        /// Sets the focus into the libraries palette; returns whether it did.
        /// </summary>
        public Func<bool> LibrariesPalettesSetFocusHandler { get; set; }

        public void SetFocusForLibrariesPalettesOneShot()
        {
            m_LibrariesPalettesOneShot = true;
        }

        /// <summary>
        /// Returns false when no registered handler took the focus.
        /// </summary>
        public bool InvokeSetFocus()
        {
            Func<bool> handler = SetFocusHandler;
            if (m_LibrariesPalettesOneShot)
            {
                m_LibrariesPalettesOneShot = false;
                if (LibrariesPalettesSetFocusHandler != null)
                    handler = LibrariesPalettesSetFocusHandler;
            }
            return (handler != null) && handler();
        }
    }
}
