/*
 * One language entry: LanguageCode comes from an XML attribute, DisplayLanguageID from a child
 * element, and DisplayName is filled at run time, not from XML.
 */
using System.Xml.Serialization;

namespace EVRIVIK.Project.LibraryLanguages
{
    [System.Serializable]
    public class LibraryLanguage
    {
        [XmlAttribute]
        public string LanguageCode
        {
            get;
            set;
        }

        
        public string DisplayLanguageID
        {
            get;
            set;
        }
        [XmlIgnore]
        public string DisplayName
        {
            get;
            set;
        }
    }
}
