// Stand-in for the host's ObvoNia_UtilityGeneralNET assembly: its XML file serializer, used by 003's
// toolbar to keep the display scales, doing the real work over System.Xml.Serialization.
using System.IO;

namespace ObvoNia_UtilityGeneralNET
{
    public static class XmlSerializer
    {
        public static T Deserialize<T>(string path, FileAccess access)
        {
            using (var stream = new FileStream(path, FileMode.Open, access, FileShare.Read))
                return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public static void Serialize<T>(string path, T data)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(stream, data);
        }
    }
}
