using System.Windows;
using System.Windows.Forms;

using System.Collections;

using System.Xml;
using System.Xml.Serialization;

namespace Folder_Sync_Lord.Data
{
    /// <summary>
    /// Settings record serialized with XmlSerializer; the element names fix the stored XML, so
    /// renaming them breaks reading saved files.
    /// </summary>
    public class SrcTrg
    {
        [XmlElement("A1STSource")]//also u can [XmlIgnore()]
        public string A1STSource { get; set; }

        [XmlElement("A2STTargets")]//also u can [XmlIgnore()]
        public ArrayList A2STTargets { get; set; }

        [XmlElement("A3STFilters")]//also u can [XmlIgnore()]
        public ArrayList A3STFilters { get; set; }

        [XmlElement("A4STTotalFiles")]//also u can [XmlIgnore()]
        public int A4STTotalFiles { get; set; }

        [XmlElement("A5STTotalFolders")]//also u can [XmlIgnore()]
        public int A5STTotalFolders { get; set; }

        [XmlElement("A6STTotalSize")]//also u can [XmlIgnore()]
        public long A6STTotalSize { get; set; }

        public SrcTrg()
        {

        }

    }
}
