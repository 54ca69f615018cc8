/*
 * Keeps one in-memory list of precisions per measurement unit, shared through a lazily created
 * manager, and reads or writes it as XML in a file resolved against the current directory.
 * LoadPrecisionCollection replaces the list with the file's contents. When the file is missing or
 * unreadable, it builds a full default list instead. SavePrecisionCollection writes back whatever
 * list is held. Lookups work even before any load: they create an empty collection on demand, the
 * two getters add a default item for any unit they miss, and the setter only changes existing
 * items.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using System.Diagnostics;
using System.IO;

using System.Runtime.Serialization.Formatters;

namespace PrecisionCollectionHandler
{
//~~~~ PrecisionCollection ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~

	[XmlRootAttribute("PrecisionCollectionForMeasurementUnits", IsNullable = false)]
	public class PrecisionCollection : IDisposable
	{
	//****  public variables   *****************************************************
	public string VersionNumber;
	/// <summary>
	/// XmlSerializer writes the items inside an element of this name. The root element's name comes
	/// from the class attribute.
	/// </summary>
	[XmlArray("PrecisionCollectionItemList")]
	public List<PrecisionPrescription> PrecisionCollectionItemList = new List<PrecisionPrescription>();

	//****  constructor  **************************************************************
	public PrecisionCollection() {}

	//***** Dispose pattern  *************************************************************
	  
	// Implement IDisposable     
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
	}
	}
}

namespace PrecisionCollectionHandler
{
	/// <summary>
	/// GetInstance hands out one shared manager. An instance made with new has its own separate
	/// collection, which starts empty.
	/// </summary>
	public class PrecisionCollectionManager
	{
		//****  static variables   ****************************************************
		static PrecisionCollectionManager m_PrecisionCollectionInstance = null;

		//****  normal variables   ****************************************************
		PrecisionCollection     m_PrecisionCollection;
		bool                    m_bIsInitialised;


		//****  variables   ***********************************************************
		private static string m_PrecisonCollectionFileName;

		//****  public static properties   ********************************************
		/// <summary>
		/// The file name of the precision collection file
		/// </summary>
		public static string     PrecisonCollectionFileName
        {
         get
         {
		  // The name is relative, so File.Exists, FileStream and StreamWriter resolve it against
		  // the process's current directory. Only this getter assigns the private field, so the
		  // value is always this default.
		  if(m_PrecisonCollectionFileName == null)
		  { m_PrecisonCollectionFileName = "PrecisionForMeasurementUnits.xml"; }
          return m_PrecisonCollectionFileName;
         }
		}


		//****  variables   ***********************************************************
		private string m_FileNameAndPath;

		//---------------------------------------------------------------------------------
		/// <summary>
		/// Gibt das Instanzobjekt auf das HelperObjekt zurück
		/// </summary>
		public static PrecisionCollectionManager GetInstance()
		{
			// The manager is created on the first call and returned on every later call.
			if(null == m_PrecisionCollectionInstance)
			{
				m_PrecisionCollectionInstance = new PrecisionCollectionManager();
			}

			return m_PrecisionCollectionInstance;
		}

		//---------------------------------------------------------------------------------
		/// <summary>
		/// Returns the precision collection
		/// </summary>
		public PrecisionCollection GetPrecisionCollection()
		{
			// Creates an empty collection if nothing was loaded. It neither reads the file nor
			// adds default items.
			if (m_PrecisionCollection == null)
			{	InitPrecisionCollection(); }

			return m_PrecisionCollection;
		}

		//---------------------------------------------------------------------------------
		/// <summary>
		/// Inits the class PrecisionCollection
		/// </summary>
		public void InitPrecisionCollection()
		{
			// Acts only when no collection exists, so a loaded list is never dropped.
			if(m_PrecisionCollection == null)
			{	m_PrecisionCollection = new PrecisionCollection();

				ClearPrecisionCollection();
			}
		}

		//---------------------------------------------------------------------------------
		/// <summary>
		/// Clears the list of precision prescriptions
		/// </summary>
		public void ClearPrecisionCollection()
		{
			// Empties the list in place. The collection object and its VersionNumber remain.
			if(m_PrecisionCollection != null)
			{	m_PrecisionCollection.PrecisionCollectionItemList.Clear();	}
		}
		
		//---------------------------------------------------------------------------------
		/// <summary>
		/// Loads the precision collection from its file; without a readable file the default
		/// collection is used
		/// </summary>
		public void LoadPrecisionCollection()
		{
			m_FileNameAndPath = PrecisonCollectionFileName;

			PrecisionCollection loadedCollection = null;
			// A missing file is not an error; control falls through to the defaults below.
			if(File.Exists(m_FileNameAndPath))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(PrecisionCollection));
				// Unknown elements or attributes do not stop deserialization. These handlers show
				// one message box per unknown item, and reading then goes on.
				serializer.UnknownNode      += new XmlNodeEventHandler(serializer_UnknownNode);
				serializer.UnknownAttribute += new XmlAttributeEventHandler(serializer_UnknownAttribute);
				try
				{
					// Deserialize reports malformed XML or a mismatched root as
					// InvalidOperationException, and file access problems appear as IOException.
					// Both leave loadedCollection null so the defaults are used; other exception
					// types reach the caller.
					using(FileStream fs = new FileStream(m_FileNameAndPath, FileMode.Open, FileAccess.Read))
					{	loadedCollection = (PrecisionCollection)serializer.Deserialize(fs); }
				}
				catch(InvalidOperationException ex)
				{	Debug.WriteLine(ex.Message); }
				catch(IOException ex)
				{	Debug.WriteLine(ex.Message); }
			}

			// The loaded object replaces the held one outright, so references taken earlier from
			// GetPrecisionCollection still point at the old collection.
			if(loadedCollection != null)
			{	m_PrecisionCollection = loadedCollection; }
			else
			{
				// Clearing first stops the defaults from being appended after items already in the
				// list. If no collection exists yet, this does nothing and
				// _CreateDefaultPrecisionCollection creates one.
				ClearPrecisionCollection();
				_CreateDefaultPrecisionCollection();
			}
		}

		//---------------------------------------------------------------------------------
		/// <summary>
		/// Saves the precision collection to its file
		/// </summary>
		public void SavePrecisionCollection()
		{
			m_FileNameAndPath = PrecisonCollectionFileName;

			// Writes whatever GetPrecisionCollection returns, so saving before a load writes an
			// empty list, or only the items that lookups added. StreamWriter creates the file or
			// overwrites it.
			XmlSerializer serializer = new XmlSerializer(typeof(PrecisionCollection));
			using(StreamWriter writer = new StreamWriter(m_FileNameAndPath))
			{	serializer.Serialize(writer, GetPrecisionCollection()); }
		}

		//---------------------------------------------------------------------------------
		/// <summary>
		/// Get the data of the PrecisionPrescription
		/// </summary>
		public bool  getPrecisionDescriptionItemData(  PrecisionPrescription.MeasurementUnitTypeEnum UnitId, PrecisionPrescription pDescription)
		{
			// Without a prior load the list starts empty, so the first query for each unit takes
			// the not-found branch.
			if (m_PrecisionCollection == null)
			{	InitPrecisionCollection(); }

			bool bFound         = false;
			PrecisionPrescription newItem;

			// Stops at the first item with this unit, so any later duplicate, such as one read
			// from an edited file, is ignored.
			foreach(PrecisionPrescription item in m_PrecisionCollection.PrecisionCollectionItemList)
			{
				if(UnitId == item.UnitId)
				{
					Debug.Assert(pDescription != null);

					pDescription.UnitPrecision  = item.UnitPrecision;
					pDescription.UnitId     = item.UnitId;
					bFound = true;
					break;
				}
			}

			// Unit not found add it
			if(bFound == false)
			{
				// A missing unit is added with its default precision and is also copied into
				// pDescription, so the caller gets a value either way. A false return only means
				// the unit was absent. For example, querying longitudinal_m on an empty list adds
				// an item with precision 5 and returns false; a second query returns true.
				newItem = new PrecisionPrescription();
				newItem.UnitId   = UnitId;
				newItem.UnitPrecision = getDefaultPrecisionPrescription(UnitId);

				m_PrecisionCollection.PrecisionCollectionItemList.Add(newItem);

				pDescription.UnitPrecision  = newItem.UnitPrecision;
				pDescription.UnitId     = newItem.UnitId;
			}
		 
			return bFound;
		}

		//---------------------------------------------------------------------------------
		/// <summary>
		/// Get the data of the PrecisionPrescription
		/// </summary>
		public int  getPrecisionPrescription(PrecisionPrescription.MeasurementUnitTypeEnum UnitId)
		{
			// Same lookup as getPrecisionDescriptionItemData, but it returns the number directly.
			// It also adds a default item for a missing unit, so a read can grow the list that
			// SavePrecisionCollection writes.
			if (m_PrecisionCollection == null)
			{	InitPrecisionCollection(); }

			foreach(PrecisionPrescription item in m_PrecisionCollection.PrecisionCollectionItemList)
			{
				if(UnitId == item.UnitId)
				{
					return item.UnitPrecision;
				}
			}

			// Unit not found add it
			PrecisionPrescription newItem = new PrecisionPrescription();
			newItem.UnitId   = UnitId;
			newItem.UnitPrecision = getDefaultPrecisionPrescription(UnitId);

			m_PrecisionCollection.PrecisionCollectionItemList.Add(newItem);

			return newItem.UnitPrecision;
		}

		//---------------------------------------------------------------------------------
		/// <summary>
		/// Set the precision prescription for the precision prescription item
		/// </summary>
		public bool setPrecisionPrescription(PrecisionPrescription.MeasurementUnitTypeEnum UnitId, int precision)
		{
			// Unlike the getters, this never adds an item. Setting a unit that is not in the list
			// changes nothing and returns false, so call a getter first if the unit may be
			// missing.
			if (m_PrecisionCollection == null)
			{	InitPrecisionCollection(); }

			foreach(PrecisionPrescription item in m_PrecisionCollection.PrecisionCollectionItemList)
			{
				if(UnitId == item.UnitId)
				{
					// Only the first item with this unit is changed.
					item.UnitPrecision = precision;

					return true;
				}
			}

//------------------ Item not found do not add a new one -----------------------------------

			return false;
		}

		//---------------------------------------------------------------------------------
		/// <summary>
		/// Bestimmt die Sprachnummer je nach gegebener Einheiten-ID
		/// UnitDescrNr (Textnummer im Modul UnitsDescr)
		/// </summary>
		public int getUnitTypeDescrTextID(PrecisionPrescription.MeasurementUnitTypeEnum UnitId)
		{
			// Any unit value the switch does not list returns this number.
			int iUnitDescrNr = 3200240; // Default value

			// Die richtige Sprachnummer zu dieser Einheiten_ID ermitteln
            switch(UnitId)
			{
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_mm:   iUnitDescrNr = 300140; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_cm:   iUnitDescrNr = 300141; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_dm:   iUnitDescrNr = 300142; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_m:    iUnitDescrNr = 300143; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_km:   iUnitDescrNr = 300783; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_inch: iUnitDescrNr = 900052; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_feet: iUnitDescrNr = 900081; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_mm:           iUnitDescrNr = 10900079; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_cm:           iUnitDescrNr = 10900080; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_dm:           iUnitDescrNr = 10900081; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_m:            iUnitDescrNr = 900084; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_km:           iUnitDescrNr = 900131; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_inch:         iUnitDescrNr = 900164; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_feet:         iUnitDescrNr = 900176; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_mm:         iUnitDescrNr = 10900082; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_cm:         iUnitDescrNr = 10900083; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_dm:         iUnitDescrNr = 10900084; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_m:          iUnitDescrNr = 1400504; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_km:         iUnitDescrNr = 900149; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_inch:       iUnitDescrNr = 900201; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_feet:       iUnitDescrNr = 900203; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.angle_deg:         iUnitDescrNr = 300145; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.angle_rad:         iUnitDescrNr = 300146; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.angle_gon:         iUnitDescrNr = 300147; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.gradient_angle:    iUnitDescrNr = 100007; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.gradient_ratio:    iUnitDescrNr = 100421; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.gradient_percent:  iUnitDescrNr = 100419; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.gradient_promile:  iUnitDescrNr = 100420; break;
			}

			return iUnitDescrNr;
		}
		//---------------------------------------------------------------------------------
		/// <summary>
		/// Bestimmt die default Precision
		/// </summary>
		public int getDefaultPrecisionPrescription(PrecisionPrescription.MeasurementUnitTypeEnum UnitId)
		{
			// This value covers units the switch does not list, and gradient_angle explicitly.
			const int DefaultPrecision = 4;
			int precision                 = DefaultPrecision;

			// Die Standardgenauigkeit zu dieser Einheiten_ID ermitteln
            switch(UnitId)
			{
				// Length, area and volume share one pattern: mm and inch get 2, cm and feet 3, dm
				// 4, m 5, km 8. Angles and the other three gradient units get 6.
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_mm:   precision = 2; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_cm:   precision = 3; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_dm:   precision = 4; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_m:    precision = 5; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_km:   precision = 8; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_inch: precision = 2; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_feet: precision = 3; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_mm:           precision = 2; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_cm:           precision = 3; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_dm:           precision = 4; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_m:            precision = 5; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_km:           precision = 8; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_inch:         precision = 2; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.area_feet:         precision = 3; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_mm:         precision = 2; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_cm:         precision = 3; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_dm:         precision = 4; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_m:          precision = 5; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_km:         precision = 8; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_inch:       precision = 2; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.volume_feet:       precision = 3; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.angle_deg:         precision = 6; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.angle_rad:         precision = 6; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.angle_gon:         precision = 6; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.gradient_angle:    precision = DefaultPrecision; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.gradient_ratio:    precision = 6; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.gradient_percent:  precision = 6; break;
				case PrecisionPrescription.MeasurementUnitTypeEnum.gradient_promile:  precision = 6; break;
			}

			return precision;
		}

		//---------------------------------------------------------------------------------
		/// <summary>
		/// private function to create the default precision collection
		/// </summary>
		private void _CreateDefaultPrecisionCollection()
		{
			// The loop stops when the unit's integer value reaches this number, not after this
			// many items. It adds one item for each integer from longitudinal_mm's value up to 27,
			// cast to the enum whether or not a member has that value.
			const int NumberOfItems = 28;
			// Formats the constant 1, so the default collection's VersionNumber is the string "1".
			string version     = string.Format("{0}",(int)1);
	     
            // After a failed first load, this is the point where the collection object is created.
            if (m_PrecisionCollection == null)
			{	InitPrecisionCollection(); }

            m_PrecisionCollection.VersionNumber = version;

            PrecisionPrescription newItem;
            // Appends without checking for units already present. LoadPrecisionCollection, the
            // caller in this class, clears the list first to avoid duplicates.
            for(PrecisionPrescription.MeasurementUnitTypeEnum id=PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_mm; (int)id < NumberOfItems; id=id+1)
			{
                newItem = new PrecisionPrescription();
                newItem.UnitId   = id;
                // Uses the same table the getters use for missing units, so a unit's default is
                // the same whichever path creates it.
                newItem.UnitPrecision = getDefaultPrecisionPrescription(id);

                m_PrecisionCollection.PrecisionCollectionItemList.Add(newItem);
			}
		}


		//---------------------------------------------------------------------------
		private void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
		{
			// XmlSerializer raises this during Deserialize in LoadPrecisionCollection, once per
			// unexpected node. The modal message box holds up loading until the user closes it.
			if (e == null)
            { return; }
            
			string Name;
			string Text;

			// Caption shared by both unknown-content message boxes.
			const string message = "PrecisionForMeasurementUnits";

			Text = e.Text.ToString();
			Name = e.Name.ToString();

			System.Windows.MessageBox.Show(String.Format("Unknown Node: \n {0} \n {1}",Name,Text), message, MessageBoxButton.OK, MessageBoxImage.Asterisk) ;

		}

		//---------------------------------------------------------------------------
		private void serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			XmlAttribute attr = e.Attr;
			// Same as the node handler, but for attributes that match no member. A null attribute
			// returns without a message.
			if (attr == null)
            { return; }
            
			string Name;
			string Value;

			const string message = "PrecisionForMeasurementUnits";

			Value = attr.Value.ToString();
			Name  = attr.Name.ToString();

			System.Windows.MessageBox.Show(String.Format("Unknown attribute: \n {0} \n {1}",Name,Value), message, MessageBoxButton.OK, MessageBoxImage.Asterisk) ;
		}
	}
}
