/*
 * Reads an XML data file that sits next to the running assembly and deserializes it into a
 * BootstrapperApplicationData object. Nothing is cached, so every call rereads the file.
 */
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using CSBA.DataTypes;
using NeverTranslateNS;

namespace CSBA.Helpers
{
    public class BootstrapperApplicationDataLoader
    {
        public static BootstrapperApplicationData Load()
        {
            string dataFileLocation = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), NeverTranslateClass.NeverTranslate("BootstrapperApplicationData.xml"));
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(BootstrapperApplicationData));
            // A missing or malformed file surfaces as an exception to the caller, and the reader
            // is disposed either way.
            using (StreamReader streamReader = new StreamReader(dataFileLocation))
            {
                return (BootstrapperApplicationData) xmlSerializer.Deserialize(streamReader);
            }
        }

    }
}
