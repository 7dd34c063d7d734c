using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using EVRIVIK.Library.Model;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Library properties page: creates libraries in the library folder and keeps their versions.
    /// </summary>
    public partial class Library_properties : UserControl
    {
        /// <summary>
        /// Handed to LibraryManagerDA.CreateLibrary: "VERSION" and "EditableLib" copy the previous
        /// library; any other value, such as "Import", builds an empty library.
        /// </summary>
        public static string LibraryFlag = string.Empty;

        public Library_properties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the library database, which becomes the current library, and adds the library
        /// to the library list. The library gets the next id of the list and the file name that
        /// LibraryManagerHelper.GetLibraryVersionFromName reads back: the id followed by major and
        /// minor version as nine digits each, so id 3 and version "1.2.0" give
        /// "3000000001000000002". With isNewVersion the current library is the previous file that
        /// "VERSION" and "EditableLib" copy. Returns false when the new library cannot be read.
        /// </summary>
        public bool CreateNewLibrary(LibraryMetaData library, bool isNewVersion)
        {
            string mostRecent;
            ObservableCollection<LibraryMetaData> libraries = LibraryManagerDA.GetAllLibraries(out mostRecent) ?? new ObservableCollection<LibraryMetaData>();
            library.LibraryID = libraries.Count == 0 ? 1 : libraries.Max(lib => lib.LibraryID) + 1;
            string[] version = library.LibraryVersion.Split('.');
            library.LibraryFileName = library.LibraryID.ToString(CultureInfo.InvariantCulture) + version[0].PadLeft(9, '0') + version[1].PadLeft(9, '0');
            library.FileName = library.LibraryFileName + "." + Localization.Export_abbExtension;
            string dbPath = LibraryManagementWindow.GetDBPath();
            string previousFileName = isNewVersion ? dbPath + LibraryManagerDA.LibraryFileName + "." + Localization.Export_abbExtension : null;
            Directory.CreateDirectory(dbPath);
            LibraryManagerDA.CreateLibrary(dbPath + library.FileName, LibraryFlag, previousFileName, library);
            if (LibraryManagerDA.GetLibraryMetaData(library.LibraryFileName) == null)
            {
                return false;
            }

            libraries.Add(library);
            LibraryManagementWindow.SaveLibraryList(libraries, mostRecent);
            return true;
        }

        /// <summary>
        /// Automatic versioning: raises the build number of the library once per session, as for
        /// manufacturers and use cases, in the library database and in the library list.
        /// "001.002.041" becomes "001.002.042"; the build stops at 999999999.
        /// </summary>
        public static void SetAutomaticLibraryVersion(LibraryMetaData library)
        {
            if (LibraryManagementWindow.editedLibcol.Contains(library.LibraryFileName))
            {
                return;
            }

            string[] version = library.LibraryVersion.Split('.');
            int build = int.Parse(version[2], CultureInfo.InvariantCulture);
            if (build < 999999999)
            {
                build++;
            }

            library.LibraryVersion = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", version[0], version[1], build.ToString("0##", CultureInfo.InvariantCulture));
            library.ModifiedDate = DateTime.Now;
            LibraryManagerDA.UpdateLibVersion(library);
            LibraryManagementWindow.editedLibcol.Add(library.LibraryFileName);

            string mostRecent;
            ObservableCollection<LibraryMetaData> libraries = LibraryManagerDA.GetAllLibraries(out mostRecent);
            LibraryMetaData entry = libraries == null ? null : libraries.FirstOrDefault(lib => lib.LibraryFileName == library.LibraryFileName);
            if (entry != null)
            {
                entry.LibraryVersion = library.LibraryVersion;
                entry.ModifiedDate = library.ModifiedDate;
                LibraryManagementWindow.SaveLibraryList(libraries, mostRecent);
            }
        }
    }
}
