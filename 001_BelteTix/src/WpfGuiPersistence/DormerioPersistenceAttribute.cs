using System;

namespace WpfGuiPersistence
{
  /// <summary>
  /// Several attributes may sit on one control class, one per persisted property; each names a
  /// property uid and the runtime type its value must have to be saved.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] 
  public sealed class DormerioPersistenceAttribute : System.Attribute
  {
    string m_PropertyUid;
    System.Type m_PropertyType;

    public DormerioPersistenceAttribute(string propertyUid, System.Type propertyType)
    {
      // Not a copy! (An intentional design decision because of the usage pattern 
      // of this attribute class(ie to allow efficient client code)).
      // Here, for convenience sake we require, that the client is friendly, i.e. he does not
      // falsify the property values (m_PropertyUid and m_PropertyType)
      // externally.
      //
      PropertyUid = propertyUid;
      PropertyType = propertyType;
    }

    public string PropertyUid
    {
      get { return m_PropertyUid; }
      set { m_PropertyUid = value; }
    }

    public System.Type PropertyType
    {
      get { return m_PropertyType; }
      set { m_PropertyType = value; }
    }
  }
}
