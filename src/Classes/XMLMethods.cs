using System.Xml.Serialization;
using Folder_Sync_Lord.Data;
using System.IO;
using System.Windows.Forms;

namespace Folder_Sync_Lord.Classes
{
    /// <summary>
    /// Saves and loads AppData as XML in the file Data\app.xml under the application's startup
    /// folder.
    /// </summary>
    class XMLMethods
    {

        /// <summary>
        /// Overwrites the file each time. The Data folder must already exist, or opening the writer
        /// throws.
        /// </summary>
        public void SerializeToXMLSingle(AppData dta)
        {

            string file = Application.StartupPath + "\\Data\\app.xml";



            XmlSerializer SerializerObj = new XmlSerializer(typeof(AppData));

            // Create a new file stream for writing characters
            TextWriter WriteFileStream = new StreamWriter(file);

            // Serialize the object, and close the TextWriter

            SerializerObj.Serialize(WriteFileStream, dta);
            WriteFileStream.Close();


        }

        /// <summary>
        /// Throws if the file is missing or its XML does not match AppData. No exception is caught
        /// here.
        /// </summary>
        public AppData DeserializeFromXMLSingle()
        {
            string filename = Application.StartupPath + "\\Data\\app.xml";

            XmlSerializer serializer = new XmlSerializer(typeof(AppData));

            // The reader is closed even when the XML does not match AppData.
            using (TextReader reader = new StreamReader(filename))
            {
                return (AppData)serializer.Deserialize(reader);
            }
        }
    }
}
