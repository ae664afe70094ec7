/*
 * Holds one compared file's name, path, size, times and display colour, all as strings, with
 * XmlElement names set for XmlSerializer.
 */
using System.Xml.Serialization;

namespace Folder_Sync_Lord.Data
{
    public class FileSL
    {
       
        [XmlElement("AFSL1Name")]
        public string AFSL1Name { get; set; }

        /// <summary>
        /// Serialized under the element name A2STTargets rather than the property name, so XML must
        /// use that name.
        /// </summary>
        [XmlElement("A2STTargets")]
        public string AFSL2FullName { get; set; }

        [XmlElement("AFSL3Length")]
        public string AFSL3Length { get; set; }

        [XmlElement("AFSL4LastAccessTime")]
        public string AFSL4LastAccessTime { get; set; }

        [XmlElement("AFSL5LastWriteTime")]
        public string AFSL5LastWriteTime { get; set; }

        [XmlElement("AFSL6CreationTime")]
        public string AFSL6CreationTime { get; set; }

        [XmlElement("AFSL7Brush")]
        public string AFSL7Brush { get; set; }
    }
}
