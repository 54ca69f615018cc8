/*
 * Pairs a property's Uid, written as an XML attribute, with its value. The property's runtime type
 * is not serialized.
 */
using System;
using System.Windows.Controls;
using System.Xml.Serialization;

using System.Xml;


using System.Xml.Schema;

namespace WpfGuiPersistence
{
	public class PropertySetting
	{
		[XmlAttribute]
		public string PropertyUid;

		public object PropertyValue;

        [XmlIgnore]
        public Type PropertyDataTypeInControlClass;
	}
}
