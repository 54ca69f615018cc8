/*
 * Stores one control's persisted state for XML serialization: its Uid as an attribute and a list
 * of property settings. The live control instance is left out of the XML, and lookups search the
 * list by property Uid.
 */
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;

namespace WpfGuiPersistence
{
	public class ControlSetting
	{
        [XmlIgnore]
        public UIElement controlInstance;

		[XmlAttribute]
		public string ControlUid;

		public List<PropertySetting> PropertySettings;

		public ControlSetting()
		{
			PropertySettings = new List<PropertySetting>();
        }

        public ControlSetting(ControlSetting toCopy)
        {
        }

		public bool HasPropertySetting(string propertyUid)
		{
            return GetPropertySetting(propertyUid) != null;
        }

		/// <summary>
		/// Returns the first setting whose PropertyUid equals the argument by ordinal string
		/// comparison. It returns null when nothing matches or when the list is null.
		/// </summary>
		public PropertySetting GetPropertySetting(string propertyUid)
		{
            var propertySettings = PropertySettings;
            if (propertySettings != null)
            {
                foreach (var item in propertySettings)
                {
                    if (item.PropertyUid == propertyUid)
                        return item;
                }
            }

            return null;
		}
	}
}
