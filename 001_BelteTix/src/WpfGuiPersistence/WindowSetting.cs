/*
 * Stores a window's persisted placement for XML serialization: container Uid, position, size and
 * DPI as attributes. It also holds one ControlSetting per control, which GetControlSetting finds
 * by Uid.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WpfGuiPersistence
{
	public class WindowSetting
	{
		#region Life Cycle

		public WindowSetting()
		{
			ControlSettings = new List<ControlSetting>();
		}

        /// <summary>
        /// Copy constructor
        /// </summary>
        public WindowSetting(WindowSetting toCopy)
        {
        }

		#endregion

		#region Variables

        [XmlAttribute]
        public string ContainerUid;

        public List<ControlSetting> ControlSettings;

        [XmlAttribute]
        public double Left;

        [XmlAttribute]
        public double Top;

        [XmlAttribute]
        public double Width;

        [XmlAttribute]
        public double Height;

        [XmlAttribute]
        public double Dpi = 0.0;

        /// <summary>
        /// Runtime-only flag that is never written to XML; it starts false.
        /// </summary>
        [XmlIgnore]
        public bool IsDesiredScreenPositionAndSizeValid = false;


        #endregion

        #region Interface

        public bool HasControlSetting(string controlUid)
		{
			return (GetControlSetting(controlUid) != null);
		}

		/// <summary>
		/// Returns the first ControlSetting whose ControlUid equals the argument. It returns null
		/// when nothing matches or when the list is null.
		/// </summary>
		public ControlSetting GetControlSetting(string controlUid)
		{
			var controlSettings = ControlSettings;
			if(controlSettings != null)
			{
				foreach(var item in controlSettings)
				{
					if(item.ControlUid == controlUid)
						return item;
				}
			}

			return null;
		}
		#endregion
	}
}
