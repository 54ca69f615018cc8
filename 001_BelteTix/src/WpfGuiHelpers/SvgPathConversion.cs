/*
 * Declares the argument objects for GUI events: an object being closed, a toggle button click, a
 * request to load or save favorites, a search filter request and a palette persistence request.
 * Each constructor only copies its arguments into public mutable fields. Fields marked
 * VisibleToNativeHandlers are numbered from 1 within their class, and bool constructor parameters
 * are marshalled as one byte.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;

namespace WpfGuiHelpers
{
    #region Event arguments
    public class GuiObjectClosedArgs : System.EventArgs
    {
        [VisibleToNativeHandlers(1)]
        public string GuiObjectCodeName;
        [VisibleToNativeHandlers(2)]
        public bool IsChildObjectNotification;

        public GuiObjectClosedArgs(string guiObjectCodeName, [MarshalAs(UnmanagedType.U1)] bool isChildObjectNotification)
        {
            GuiObjectCodeName = guiObjectCodeName;
            IsChildObjectNotification = isChildObjectNotification;
        }
    }

    public class DormerioToggleButtonClickEventArgs : System.EventArgs
    {
        [VisibleToNativeHandlers(1)]
        public bool IsChecked;

        public DormerioToggleButtonClickEventArgs([MarshalAs(UnmanagedType.U1)] bool isChecked)
        {
            this.IsChecked = isChecked;
        }
    }

    public class LoadSaveFavoritesRequestArgs : System.EventArgs
    {
        [VisibleToNativeHandlers(1)]
        public bool IsSaveRequired;
        /// <summary>
        /// FilePath and FileFilterIndex are passed through as given, with no checks.
        /// </summary>
        [VisibleToNativeHandlers(2)]
        public string FilePath;
        [VisibleToNativeHandlers(3)]
        public int FileFilterIndex;

        public LoadSaveFavoritesRequestArgs([MarshalAs(UnmanagedType.U1)] bool isSaveRequired, string filePath, int fileFilterIndex)
        {
            IsSaveRequired = isSaveRequired;
            FilePath = filePath;
            FileFilterIndex = fileFilterIndex;
        }
    }

    public class SearchFilterRequestArgs : System.EventArgs
    {
        [VisibleToNativeHandlers(1)]
        public string SearchString;
        /// <summary>
        /// The only field in these classes without a VisibleToNativeHandlers number.
        /// </summary>
        public DormerioPaletteContentBase DormerioPalette;

        /// <summary>
        /// The palette parameter comes first here, the reverse of the field order.
        /// </summary>
        public SearchFilterRequestArgs(DormerioPaletteContentBase pDormerioPalette, string searchString)
        {
            this.SearchString = searchString;
            DormerioPalette = pDormerioPalette;
        }
    }

    public class PalettePersistenceRequestArgs : System.EventArgs
    {
        [VisibleToNativeHandlers(1)]
        public bool IsSaving;
        [VisibleToNativeHandlers(2)]
        public string FullRegistryPath;

        public PalettePersistenceRequestArgs([MarshalAs(UnmanagedType.U1)] bool isSaving, string fullRegistryPath)
        {
            this.IsSaving = isSaving;
            FullRegistryPath = fullRegistryPath;
        }
    }
    #endregion
}
