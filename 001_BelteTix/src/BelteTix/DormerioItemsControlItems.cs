/*
 * Defines the data objects behind three kinds of items-control entries: a symbol, a folder and a
 * document. Each class exposes bindable properties whose setters do nothing when the new value
 * equals the stored one. Otherwise a setter stores the value, calls the base's
 * notifyPropertyChanged with the property name, and then calls onVisualAspectsChanged.
 * GetDataTemplateName returns the template key for the item, and only the symbol item picks among
 * several keys based on its own state.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelteTix
{
    /// <summary>
    /// Item for one symbol of the symbol dialog.
    /// This class defines the data for an item control data and the visualization of with the overriden function GetDataTemplateName().
    /// </summary>
    public sealed class DormerioItemsControlSymbolItem : DormerioItemsControlOwnerDrawItem
    {
        /// <summary>
        /// Set the data for the symbol image and tooltip
        /// </summary>
        /// <param name="initObject">Init object with DormerioDocID</param>
        public void SetInitObject(WpfControlInitObject initObject)
        {
            // A null init object is ignored. An unchanged document ID also skips the refresh, so
            // repeated calls with the same ID cost nothing. The ID is not reported through
            // notifyPropertyChanged; only onVisualAspectsChanged is called.
            if (initObject != null && m_DocID != initObject.DormerioDocID)
            {
                m_DocID = initObject.DormerioDocID;
                onVisualAspectsChanged();
            }
        }

        /// <summary>
        /// Return the data template depending to the Symbol ID and the BitmapID (dynamic symbols)
        /// </summary>
        /// <returns>Return the data template</returns>
        public sealed override string GetDataTemplateName 
        (
        )
        {
            // A negative symbol number means there is no regular symbol, so the bitmap ID decides
            // the template. For example, SymbolNumber -1 with BitmapId 5 gives the bitmap
            // template, and SymbolNumber -1 with BitmapId 0 gives the text-only one.
            if (m_SymbolNumber < 0)
            {
                if (m_BitmapId > 0)
                    return "dormerioSymbolAsBitmapItemDataTemplate";
                else
                    return "dormerioSymbolItemOnlyTextDataTemplate";
            }

            // Any symbol number of zero or more lands here whatever the bitmap ID is, including
            // the default 0 of a freshly created item.
            return "dormerioSymbolItemDataTemplate";
        }

        /// <summary>
        /// Every setter below follows the same pattern: compare, store, notify, then refresh
        /// visuals. The string passed to notifyPropertyChanged is the property's own name, so keep
        /// the two identical when renaming. String values are compared by content, so assigning an
        /// equal string raises nothing.
        /// </summary>
        public System.String ItemName
        {
            get
            {
                return m_ItemName;
            }
            set
            {
                if (m_ItemName != value)
                {
                    m_ItemName = value;
                    notifyPropertyChanged("ItemName");
                    onVisualAspectsChanged();
                }
            }
        }
        public System.Int32 SymbolBehaviour
        {
            get
            {
                return m_SymbolBehaviour;
            }
            set
            {
                if (m_SymbolBehaviour != value)
                {
                    m_SymbolBehaviour = value;
                    notifyPropertyChanged("SymbolBehaviour");
                    onVisualAspectsChanged();
                }
            }
        }
        /// <summary>
        /// The template selection never reads this flag; it is only stored and reported.
        /// </summary>
        public System.Boolean OR_Filter
        {
            get
            {
                return m_OR_Filter;
            }
            set
            {
                if (m_OR_Filter != value)
                {
                    m_OR_Filter = value;
                    notifyPropertyChanged("OR_Filter");
                    onVisualAspectsChanged();
                }
            }
        }
        /// <summary>
        /// The left and right flags are independent, and nothing here prevents both being true or
        /// both false.
        /// </summary>
        public System.Boolean ShowSymbolID_Left
        {
            get
            {
                return m_ShowSymbolID_Left;
            }
            set
            {
                if (m_ShowSymbolID_Left != value)
                {
                    m_ShowSymbolID_Left = value;
                    notifyPropertyChanged("ShowSymbolID_Left");
                    onVisualAspectsChanged();
                }
            }
        }
        public System.Boolean ShowSymbolID_Right
        {
            get
            {
                return m_ShowSymbolID_Right;
            }
            set
            {
                if (m_ShowSymbolID_Right != value)
                {
                    m_ShowSymbolID_Right = value;
                    notifyPropertyChanged("ShowSymbolID_Right");
                    onVisualAspectsChanged();
                }
            }
        }
        public DormerioSymbolComboBox.SymbolResourceEnum SymbolResource
        {
            get
            {
                return m_SymbolResource;
            }
            set
            {
                if (m_SymbolResource != value)
                {
                    m_SymbolResource = value;
                    notifyPropertyChanged("SymbolResource");
                    onVisualAspectsChanged();
                }
            }
        }
        /// <summary>
        /// Changing this can switch the template returned by GetDataTemplateName between the symbol
        /// template and one of the negative-number templates.
        /// </summary>
        public System.Int32 SymbolNumber
        {
            get
            {
                return m_SymbolNumber;
            }
            set
            {
                if (m_SymbolNumber != value)
                {
                    m_SymbolNumber = value;
                    notifyPropertyChanged("SymbolNumber");
                    onVisualAspectsChanged();
                }
            }
        }
        /// <summary>
        /// For the template choice this value only matters while SymbolNumber is negative; there,
        /// any value above zero selects the bitmap template.
        /// </summary>
        public System.Int32 BitmapId
        {
            get
            {
                return m_BitmapId;
            }
            set
            {
                if (m_BitmapId != value)
                {
                    m_BitmapId = value;
                    notifyPropertyChanged("BitmapId");
                    onVisualAspectsChanged();
                }
            }
        }
        /// <summary>
        /// The document ID has no public accessor and is only written by SetInitObject, so it stays
        /// 0 until a non-null init object with a different ID arrives.
        /// </summary>
        private System.Int32 m_DocID;
        private System.String m_ItemName;
        private System.Int32 m_SymbolBehaviour;
        private System.Boolean m_OR_Filter;
        private System.Boolean m_ShowSymbolID_Left;
        private System.Boolean m_ShowSymbolID_Right;
        private DormerioSymbolComboBox.SymbolResourceEnum m_SymbolResource;
        /// <summary>
        /// Starts at 0, so a new item uses the regular symbol template until a negative number is
        /// assigned.
        /// </summary>
        private System.Int32 m_SymbolNumber;
        private System.Int32 m_BitmapId;
    }

    /// <summary>
    /// Item for one folder of the resource selection.
    /// This class defines the data for an item control data and the visualization of with the overriden function GetDataTemplateName().
    /// </summary>
    public sealed class DormerioItemsControlFolderItem : DormerioItemsControlItemBase
    {
        /// <summary>
        /// Return the data template (only for folders)
        /// </summary>
        /// <returns>Return the data template</returns>
        public sealed override string GetDataTemplateName
        (
        )
        {
            // Folders always use one fixed template, regardless of their properties.
            return "dormerioFolderItemDataTemplate";
        }

        /// <summary>
        /// Thickness is a struct, so the inequality check compares the four side values rather than
        /// references.
        /// </summary>
        public System.Windows.Thickness Spaces
        {
            get
            {
                return m_Spaces;
            }
            set
            {
                if (m_Spaces != value)
                {
                    m_Spaces = value;
                    notifyPropertyChanged("Spaces");
                    onVisualAspectsChanged();
                }
            }
        }
        /// <summary>
        /// Unlike in the symbol item, this bitmap ID has no effect on which template is chosen.
        /// </summary>
        public System.Int32 BitmapId
        {
            get
            {
                return m_BitmapId;
            }
            set
            {
                if (m_BitmapId != value)
                {
                    m_BitmapId = value;
                    notifyPropertyChanged("BitmapId");
                    onVisualAspectsChanged();
                }
            }
        }
        public System.String ItemName
        {
            get
            {
                return m_ItemName;
            }
            set
            {
                if (m_ItemName != value)
                {
                    m_ItemName = value;
                    notifyPropertyChanged("ItemName");
                    onVisualAspectsChanged();
                }
            }
        }
        /// <summary>
        /// These back the properties above and keep their defaults (zero thickness, 0, null) until
        /// the setters assign them.
        /// </summary>
        private System.Windows.Thickness m_Spaces;
        private System.Int32 m_BitmapId;
        private System.String m_ItemName;
    }

    /// <summary>
    /// Item for one document of the resource selection.
    /// This class defines the data for an item control data and the visualization of with the overriden function GetDataTemplateName().
    /// </summary>
    public sealed class DormerioItemsControlDocumentItem : DormerioItemsControlItemBase
    {
        /// <summary>
        /// Return the data template (only for documents)
        /// </summary>
        /// <returns>Return the data template</returns>
        public sealed override string GetDataTemplateName
        (
        )
        {
            // Documents always use one fixed template.
            return "dormerioDocumentItemDataTemplate";
        }

        public System.String DocumentName
        {
            get
            {
                return m_DocumentName;
            }
            set
            {
                if (m_DocumentName != value)
                {
                    m_DocumentName = value;
                    notifyPropertyChanged("DocumentName");
                    onVisualAspectsChanged();
                }
            }
        }
        /// <summary>
        /// The number is held as a string, so change detection compares text. For example, "01" and
        /// "1" count as different values and both raise a notification.
        /// </summary>
        public System.String DocumentNr
        {
            get
            {
                return m_DocumentNr;
            }
            set
            {
                if (m_DocumentNr != value)
                {
                    m_DocumentNr = value;
                    notifyPropertyChanged("DocumentNr");
                    onVisualAspectsChanged();
                }
            }
        }
        public System.Int32 BitmapId
        {
            get
            {
                return m_BitmapId;
            }
            set
            {
                if (m_BitmapId != value)
                {
                    m_BitmapId = value;
                    notifyPropertyChanged("BitmapId");
                    onVisualAspectsChanged();
                }
            }
        }
        /// <summary>
        /// These back the document properties; both strings start as null and the bitmap ID starts
        /// as 0.
        /// </summary>
        private System.String m_DocumentName;
        private System.String m_DocumentNr;
        private System.Int32 m_BitmapId;
    }
}
