using System;

namespace WpfGuiHelpers
{
    /// <summary>
    /// A GUI object (palette content, presenter) that tells its observers when it or one of its
    /// children closes.
    /// </summary>
    public interface IObservableGuiObject
    {
        event EventHandler<GuiObjectClosedArgs> GuiObjectClosed;

        string GuiObjectCodeName { get; }

        void OnClosed();

        void OnChildClosed(string childCodeName);
    }
}
