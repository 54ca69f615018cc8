/*
 * Holds an XML-serializable pair of a measurement unit and a precision, both written as XML
 * attributes, with a Dispose pattern that releases nothing.
 */
using System.Xml.Serialization;

namespace PrecisionCollectionHandler
{
	public class PrecisionPrescription : System.IDisposable
	{
	   /// <summary>
	   /// Values count up from zero in declared order, grouped by kind; UndefinedUnitType (-1) and
	   /// EndOfUnitType bound the valid range.
	   /// </summary>
	   public enum MeasurementUnitTypeEnum
	   {
		   UndefinedUnitType = -1,
		   // longitudinal units
		   longitudinal_mm = 0,
		   longitudinal_cm,
		   longitudinal_dm,
		   longitudinal_m,
		   longitudinal_km,
		   longitudinal_inch,
		   longitudinal_feet,

		   // area units
		   area_mm,
		   area_cm,
		   area_dm,
		   area_m,
		   area_km,
		   area_inch,
		   area_feet,

		   // volume units
		   volume_mm,
		   volume_cm,
		   volume_dm,
		   volume_m,
		   volume_km,
		   volume_inch,
		   volume_feet,

		   // angle units
		   angle_deg,
		   angle_rad,
		   angle_gon,

		   // gradient units
		   gradient_angle,
		   gradient_ratio,
		   gradient_percent,
		   gradient_promile,
		   EndOfUnitType
	   }

	   [XmlAttribute]
       public MeasurementUnitTypeEnum    UnitId = MeasurementUnitTypeEnum.UndefinedUnitType;
       [XmlAttribute]
       public int                         UnitPrecision = 4;
		
	   public PrecisionPrescription()
       {

       }

       /// <summary>
       /// Empty override point; disposing marks a call from Dispose().
       /// </summary>
       protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
       {
       }

       public void Dispose()
	   {
   		this.Dispose(true);
   		// Called after Dispose(true) so a finalizer, if any, would not run again.
   		System.GC.SuppressFinalize(this);
	   }
	}
}
