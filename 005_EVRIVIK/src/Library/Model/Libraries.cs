/*
 * Root object written as a Libraries element, holding the library metadata list and an optional
 * most-recent entry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EVRIVIK.Library.Model
{
    [System.Xml.Serialization.XmlRoot("Libraries")]
    public class Libraries
    {
        public ObservableCollection<LibraryMetaData> LibraryList;
        public MostRecent mostRect { get; set; }
        public Libraries()
        {
            LibraryList = new ObservableCollection<LibraryMetaData>();
        }

        public void AddLibrary(LibraryMetaData library)
        {
            LibraryList.Add(library);
        }

        /// <summary>
        /// Matches by reference, since LibraryMetaData does not override Equals; an item that is
        /// not in the list is ignored.
        /// </summary>
        public void RemoveLibrary(LibraryMetaData library)
        {
            LibraryList.Remove(library);
        }
    }
}
