/*
 * Swallows one chosen window message at thread level for windows that carry
 * FilterWindowMessageBehavior settings. Changing EatenMessageId hooks the window's
 * SourceInitialized; when that fires, the window is pushed on a stack and its Closed event and
 * ComponentDispatcher.ThreadFilterMessage are hooked. Each thread message is compared with the
 * topmost registered window's message id, wParam and destination window class name, and is marked
 * handled only when all three match. Closing unhooks the thread filter and pops the window if it
 * is on top. The hooks are protected virtual, so a subclass can replace them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System;

namespace WpfGuiHelpers.Behaviors
{
    internal class FilterWindowMessageBehaviorImpl
    {
        #region Public Interface

        // Interface methods & properties needed to appease FilterWindowMessageBehavior calls

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// The 128-character buffer caps the name; Win32 GetClassName truncates longer class names
        /// to fit.
        /// </summary>
        protected virtual string getWindowClassName(IntPtr hWnd)
        {
            StringBuilder className = new StringBuilder(128);
            GetClassName(hWnd, className, className.Capacity);
            return className.ToString();
        }

        public virtual void OnEatenMessageIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is Window)) throw new ArgumentException("FilterWindowMessageBehavior supports Window instances only");
            installSourceInitializedHook(d as Window);
        }

        /// <summary>
        /// Only the most recently initialized window still on the stack supplies the filter values;
        /// other registered windows are not consulted.
        /// </summary>
        public virtual void OnThreadFilterMessage(ref MSG msg, ref bool handled)
        {
            if (m_RegisteredWindows.Count == 0) return;

            Window window = m_RegisteredWindows.Peek();
            if (window == null) return;

            if (FilterWindowMessageBehavior.GetEatenMessageId(window) != msg.message) return;
            if (FilterWindowMessageBehavior.GetEatenMessageWParam(window) != msg.wParam.ToInt32()) return;
            if (FilterWindowMessageBehavior.GetDestWndClassName(window) != getWindowClassName(msg.hwnd)) return;

            // Setting handled tells the dispatcher the message was processed, so it is not
            // dispatched further.
            handled = true;
        }

        public virtual void OnWindowSourceInitialized(object sender, EventArgs e)
        {
            if (!(sender is Window)) throw new ArgumentException("FilterWindowMessageBehavior supports Window instances only");
            Window window = sender as Window;
            installWindowClosedHook(window);
            installThreadFilterMessageHook();
            m_RegisteredWindows.Push(window);
        }

        public virtual void OnWindowClosed(object sender, EventArgs e)
        {
            uninstallThreadFilterMessageHook();
            Window window = sender as Window;
            // A window that is not on top stays in the stack.
            if (m_RegisteredWindows.Count > 0 && window == m_RegisteredWindows.Peek()) m_RegisteredWindows.Pop();
        }

        #endregion

        #region Private functionality

        protected virtual void installSourceInitializedHook(Window window)
        {
            window.SourceInitialized += OnWindowSourceInitialized;
        }

        protected virtual void installWindowClosedHook(Window window)
        {
            window.Closed += OnWindowClosed;
        }

        protected virtual void installThreadFilterMessageHook()
        {
            ComponentDispatcher.ThreadFilterMessage += OnThreadFilterMessage;
        }

        protected virtual void uninstallThreadFilterMessageHook()
        {
            ComponentDispatcher.ThreadFilterMessage -= OnThreadFilterMessage;
        }

        /// <summary>
        /// Ordered by SourceInitialized time; the top is what OnThreadFilterMessage checks.
        /// </summary>
        private Stack<Window> m_RegisteredWindows = new Stack<Window>();

        #endregion
    }
}
