/*
 * Reads an XML file of numbered web addresses into objects with XmlSerializer and answers lookups
 * by id. WebAddressCollection is the root element: a version string plus a list of
 * AddressDescription entries whose fields are stored as attributes. One shared
 * WebAddressCollectionManager loads the file on first access and keeps the result in memory.
 * getDescriptionItemData then searches that cached list. ClearAddressCollection empties the cache
 * without reading the file again.
 */
using System;
using System.Collections.Generic;

namespace AddressCollectionFile
{
    using System.Collections.Generic;
    using System.Xml.Serialization;


    /// <summary>
    /// IsNullable = false means a null root is not written as an xsi:nil element.
    /// </summary>
    [XmlRoot("WebAddressCollection", IsNullable = false)]
    public class WebAddressCollection
    {
        /// <summary>
        /// A public field with no attribute is written as a child element, not an attribute.
        /// </summary>
        public string VersionNumber;

        /// <summary>
        /// Entries sit inside a WebAddressItems wrapper element, one element per
        /// AddressDescription.
        /// </summary>
        [XmlArray("WebAddressItems")]
        public List<AddressDescription> WebAddressItems;


        public WebAddressCollection()
        {
            // The list is created here, so a collection made as the fallback in
            // InitAddressCollection has an empty list rather than null, and Clear and foreach can
            // run on it.
            this.WebAddressItems = new List<AddressDescription>();
        }
    }


    public class AddressDescription
    {
        [XmlAttribute]
        public Int32 ItemId;

        [XmlAttribute]
        public string DescriptionText;

        [XmlAttribute]
        public string WebAddress;
    }



    public partial class WebAddressCollectionManager
    {
        /// <summary>
        /// Created on the first GetInstance call and then returned by every later call.
        /// </summary>
        private static WebAddressCollectionManager m_AddressCollectionInstance;
        /// <summary>
        /// Stays null until the first GetAddressCollection or InitAddressCollection call.
        /// </summary>
        private WebAddressCollection m_AddressCollectionItems;
        /// <summary>
        /// Cached for the process, so a later change of host language does not change the file
        /// name.
        /// </summary>
        private static string m_LocalizedAddressCollectionFileName;


        public static WebAddressCollectionManager GetInstance()
        {
            if (WebAddressCollectionManager.m_AddressCollectionInstance == null)
            {
                WebAddressCollectionManager.m_AddressCollectionInstance = new WebAddressCollectionManager();
            }
            return WebAddressCollectionManager.m_AddressCollectionInstance;
        }

        public WebAddressCollection GetAddressCollection()
        {
            // Loads lazily: the file is read only while this field is null.
            if (m_AddressCollectionItems != null)
            {
                return this.m_AddressCollectionItems;
            }
            InitAddressCollection();
            return this.m_AddressCollectionItems;
        }

        /// <summary>
        /// Empties the list but keeps the object. Later GetAddressCollection calls return the empty
        /// cache and do not read the file again.
        /// </summary>
        public void ClearAddressCollection()
        {
            if (this.m_AddressCollectionItems != null)
            {
                this.m_AddressCollectionItems.WebAddressItems.Clear();
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Name of the address file in the host's language, e.g. "WebAddressCollection_1.xml" for
        /// language 1; the language is asked once.
        /// </summary>
        public static string LocalisedWebAddressCollectionFileName
        {
            get
            {
                if (m_LocalizedAddressCollectionFileName == null)
                {
                    // The name has no directory, so File.Exists and OpenRead resolve it against
                    // the current working directory.
                    m_LocalizedAddressCollectionFileName = string.Format("WebAddressCollection_{0}.xml", new NativeCallForwarders.LanguageForwarder().GetLanguage());
                }
                return m_LocalizedAddressCollectionFileName;
            }
        }

        /// <summary>
        /// Reads the address file; a missing or unreadable file gives an empty collection.
        /// </summary>
        public void InitAddressCollection()
        {
            WebAddressCollection loadedCollection = null;
            if (System.IO.File.Exists(LocalisedWebAddressCollectionFileName))
            {
                try
                {
                    using (System.IO.FileStream fs = System.IO.File.OpenRead(LocalisedWebAddressCollectionFileName))
                    {
                        // XmlSerializer reports malformed or mismatched XML as
                        // InvalidOperationException, which the catch below logs.
                        loadedCollection = (WebAddressCollection)new XmlSerializer(typeof(WebAddressCollection)).Deserialize(fs);
                    }
                }
                catch (InvalidOperationException ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.Message);
                }
            }
            // After this line the field is not null, so GetAddressCollection will not call this
            // method again.
            this.m_AddressCollectionItems = loadedCollection ?? new WebAddressCollection();

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Copies description and address of the item with the given id into pDescription; false
        /// when the file has no such item, which leaves pDescription unchanged.
        /// </summary>
        public bool getDescriptionItemData(int itemId, AddressDescription pDescription)
        {
            // This is a linear scan. If ids repeat, the first matching entry in file order wins.
            foreach (AddressDescription item in GetAddressCollection().WebAddressItems)
            {
                if (item.ItemId == itemId)
                {
                    pDescription.ItemId = item.ItemId;
                    pDescription.DescriptionText = item.DescriptionText;
                    pDescription.WebAddress = item.WebAddress;
                    GC.KeepAlive(this);
                    return true;
                }
            }

            GC.KeepAlive(this);
            return false;
        }
    }
}
