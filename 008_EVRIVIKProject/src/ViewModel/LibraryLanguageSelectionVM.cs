/*
 * Holds a chosen language code and the list of library languages to choose from.
 */
using EVRIVIK.Project.LibraryLanguages;
using System.Collections.Generic;

namespace EVRIVIK.Project.ViewModel
{
    internal class LibraryLanguageSelectionVM
    {
        public string LanguageCode { get; set; }

        public IList<LibraryLanguage> AvailableLanguages { get; set; }
    }
}
