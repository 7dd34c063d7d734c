using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EVRIVIK.Library.Model;
using EVRIVIK.Project.ViewModel;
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

        /// <summary>
        /// Bubbles, so the library window can return to its item list on OK or Cancel.
        /// </summary>
        public static readonly RoutedEvent CloseClickEvent = EventManager.RegisterRoutedEvent("CloseClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Library_properties));

        /// <summary>
        /// The library the form edits, or starts a new version from; null for a new library.
        /// </summary>
        private LibraryMetaData library;

        public Library_properties()
        {
            InitializeComponent();
        }

        public event RoutedEventHandler CloseClick
        {
            add { AddHandler(CloseClickEvent, value); }
            remove { RemoveHandler(CloseClickEvent, value); }
        }

        /// <summary>
        /// Fills the form for LibraryFlag: a new library starts empty at version 1.0.0 in the
        /// language chosen here; "EDIT" and "VERSION" show the current library, whose language
        /// stays. Only an edit keeps the version, and a locked library is not edited.
        /// </summary>
        public void LoadLibrary(LibraryMetaData lib)
        {
            library = lib;
            LibraryMetaData info = lib == null ? new LibraryMetaData { LibraryName = string.Empty, LibraryVersion = "1.0.0", SelectedLanguageCode = "en" } : LibraryManagerDA.GetLibraryinfo();
            string[] version = info.LibraryVersion.Split('.');
            LibraryName_TextBox.Text = info.LibraryName;
            LibraryVersion_VersionInputControl.Major.Text = version[0];
            LibraryVersion_VersionInputControl.Minor.Text = version[1];
            LibraryVersion_VersionInputControl.Build.Text = version[2];
            LibraryDescription_TextBox.Text = info.Description;
            LibraryURL_TextBox.Text = info.URLink;
            DataContext = new LibraryLanguageSelectionVM { AvailableLanguages = LibraryLanguages.LibraryLanguages.AvailableLanguages, LanguageCode = info.SelectedLanguageCode };
            LibraryLanguage_ComboBox.IsEnabled = lib == null;
            LibraryVersion_VersionInputControl.IsEnabled = !LibraryFlag.Equals("EDIT");
            AutoVersion_CheckBox.IsChecked = LibraryManagementWindow.AutoVersion;
            Close_Button.IsEnabled = !LibraryFlag.Equals("EDIT") || !LibraryManagementWindow.LibraryLocked;
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
        }

        private void OnClick_Close(object sender, RoutedEventArgs e)
        {
            string version = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", LibraryVersion_VersionInputControl.Major.Text.Trim(), LibraryVersion_VersionInputControl.Minor.Text.Trim(), LibraryVersion_VersionInputControl.Build.Text.Trim());
            if (string.IsNullOrEmpty(LibraryName_TextBox.Text.Trim()) || version.Split('.').Any(part => part.Length == 0))
            {
                UCErrorLibrary.ErrorMessage.Text = string.Format(CultureInfo.CurrentCulture, Localization.UCErrorLibrary_MandatoryErrorMessage, string.IsNullOrEmpty(LibraryName_TextBox.Text.Trim()) ? Localization.Library_properties_name : Localization.Library_properties_version);
                return;
            }

            LibraryMetaData lib = library == null ? new LibraryMetaData { Author = string.Empty, ApprovedStatus = string.Empty, CreatedDate = DateTime.Now, LibraryFormatVersion = "format", CRC = "CRC" } : LibraryManagerDA.GetLibraryinfo();
            lib.LibraryName = lib.DisplayName = LibraryName_TextBox.Text.Trim();
            lib.LibraryVersion = version;
            lib.Description = LibraryDescription_TextBox.Text.Trim();
            lib.URLink = LibraryURL_TextBox.Text.Trim();
            lib.Language = lib.SelectedLanguageCode = ((LibraryLanguageSelectionVM)DataContext).LanguageCode;
            lib.ModifiedDate = DateTime.Now;
            LibraryManagementWindow.AutoVersion = AutoVersion_CheckBox.IsChecked == true;
            if (LibraryFlag.Equals("EDIT"))
            {
                lib.LibraryFileName = library.LibraryFileName;
                lib.FileName = library.FileName;
                LibraryManagerDA.UpdateLibrary(lib);
                LibraryManagementWindow.UpdateLibraryList(lib.LibraryFileName, entry => { entry.LibraryName = entry.DisplayName = lib.LibraryName; entry.Description = lib.Description; entry.URLink = lib.URLink; });
            }
            else
            {
                lib.Locked = false;
                if (!CreateNewLibrary(lib, LibraryFlag.Equals("VERSION")))
                {
                    UCErrorLibrary.ErrorMessage.Text = Localization.UCErrorLibrary_GeneralExceptionErrorMessage;
                    return;
                }
            }

            RaiseEvent(new RoutedEventArgs(CloseClickEvent, "close"));
        }

        private void OnClick_Cancel(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(CloseClickEvent, "cancel"));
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
