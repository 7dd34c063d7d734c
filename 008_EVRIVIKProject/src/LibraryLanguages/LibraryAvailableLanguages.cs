/*
 * Root object of the AvailableLanguages XML document, whose LanguageCodes list holds the library
 * language entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRIVIK.Project.LibraryLanguages
{
    [XmlRoot("AvailableLanguages")]
    public class LibraryAvailableLanguages
    {
        public List<LibraryLanguage> LanguageCodes;
    }
}
