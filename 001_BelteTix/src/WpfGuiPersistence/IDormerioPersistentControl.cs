namespace WpfGuiPersistence
{
    /// <summary>
    /// A control whose settings DormerioPersistence keeps between sessions: on loading it gets back
    /// each value it gave on saving, under the same property uid.
    /// </summary>
    public interface IDormerioPersistentControl
    {
        /// <summary>
        /// Applies a stored value; returns false when the control cannot use it.
        /// </summary>
        bool OnLoadFromStorage(string propertyUid, object value);

        /// <summary>
        /// Returns the value to store under the property uid.
        /// </summary>
        object OnSaveToStorage(string propertyUid);
    }
}
