/*
 * Holds the program's settings as public read-write properties so XmlSerializer can write and read
 * them. Each value maps to an XML element, and the source, target and filter histories map to XML
 * arrays. The settings test saves and loads every member, including an empty history.
 */
using System.Collections;
using System.Xml.Serialization;

namespace Folder_Sync_Lord.Data
{
    /// <summary>
    /// Settings record saved as Data\app.xml: window placement, options and the combo box
    /// histories.
    /// </summary>
    public class AppData
    {
        [XmlElement("mTop")]
        public double mTop { get; set; }

        [XmlElement("mLeft")]
        public double mLeft { get; set; }

        [XmlElement("mHeigth")]
        public double mHeigth { get; set; }

        [XmlElement("mWidth")]
        public double mWidth { get; set; }

        [XmlElement("mStartUp")]
        public bool mStartUp { get; set; }

        [XmlElement("mFirstRun")]
        public bool mFirstRun { get; set; }

        [XmlElement("mMulti")]
        public bool mMulti { get; set; }

        [XmlElement("mAuto")]
        public bool mAuto { get; set; }

        [XmlElement("mWindowState")]
        public bool mWindowState { get; set; }

        /// <summary>
        /// These are untyped ArrayLists. The settings test round-trips lists of strings through
        /// them, and an empty list loads back empty.
        /// </summary>
        [XmlArray("mSources")]
        public ArrayList mSources { get; set; }

        [XmlArray("mTargets")]
        public ArrayList mTargets { get; set; }

        [XmlArray("mFilters")]
        public ArrayList mFilters { get; set; }

        [XmlElement("mLatestSource")]
        public string mLatestSource { get; set; }

        [XmlElement("mLatestTarget")]
        public string mLatestTarget { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object on load. The
        /// three lists stay null until they are set or loaded.
        /// </summary>
        public AppData()
        {

        }
    }
}
