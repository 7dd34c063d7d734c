using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Serialization;
using EVRIVIK.LibraryManager;
using EVRIVIK.Project.ViewModel;
using System.ComponentModel;
using System.Windows.Resources;
using System.Runtime.CompilerServices;
using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using EVRIVIK.Library.Model;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.View
{
    public partial  class LibraryManagementWindow :UserControl,INotifyPropertyChanged
    {
        /// <summary>
        /// Bubble routing carries these events from the control up through its ancestors, so a
        /// hosting window can handle them without a reference to this control. Each name may be
        /// registered only once per owner type; reusing one throws at type initialisation.
        /// </summary>
        public static readonly RoutedEvent CloseClickEvent = EventManager.RegisterRoutedEvent("CloseClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent LibraryPropertiesClickEvent = EventManager.RegisterRoutedEvent("LibraryPropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent ManufacturerPropertiesClickEvent = EventManager.RegisterRoutedEvent("ManufacturerPropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent CategoryPropertiesClickEvent = EventManager.RegisterRoutedEvent("CategoryPropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent GroupPropertiesClickEvent = EventManager.RegisterRoutedEvent("GroupPropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent UseCasePropertiesClickEvent = EventManager.RegisterRoutedEvent("UseCasePropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent DevicePropertiesClickEvent = EventManager.RegisterRoutedEvent("DevicePropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));


        /// <summary>
        /// Export and update use the same bubbling routing as the property events.
        /// </summary>
        public static readonly RoutedEvent ExportClickEvent = EventManager.RegisterRoutedEvent("ExportClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent UpdateClickEvent = EventManager.RegisterRoutedEvent("UpdateClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));

       /// <summary>
       /// These fields are static, so every instance and every caller in the assembly shares one
       /// copy. Values set here outlive the control and are seen by any later instance. Each starts
       /// as an empty string rather than null.
       /// </summary>
       internal static string LibID = string.Empty, PreviousLibID = string.Empty, LibraryFileName = string.Empty, FileName = string.Empty,LibraryName = string.Empty;
       internal static string LibraryVersion = string.Empty;
       /// <summary>
       /// Starts as true for the whole process until something sets it.
       /// </summary>
       internal static bool AutoVersion = true;
       internal static string ManufactureID = string.Empty;
       internal static string CategoryID = string.Empty;
       internal static string SubgroupID = string.Empty;
       internal static string DeviceID = string.Empty;
       internal static string UsecaseId = string.Empty;
       internal static string TypeTable1Id = string.Empty;
       internal static string TypeTable2Id = string.Empty;
       internal static string TypeTable3Id = string.Empty;
       internal static string TypeTable4Id = string.Empty;
       internal static string IsSubSystem = string.Empty;
       internal static string SelectedChannelNo = string.Empty;
       internal static string Menuaction = string.Empty;
       /// <summary>
       /// Each is one list shared process-wide. List allows duplicate entries, and clearing a list
       /// affects every reader.
       /// </summary>
       internal static List<string> editedDevicecol = new List<string>();
       internal static List<string> editedManfcol = new List<string>();
       internal static List<string> editedeUCcol = new List<string>();
       /// <summary>
       /// Libraries whose build number automatic versioning has already raised in this session,
       /// keyed by library file name.
       /// </summary>
       internal static List<string> editedLibcol = new List<string>();

       /// <summary>
       /// Whether the open library is locked; the pages then disable their inputs.
       /// </summary>
       internal static bool LibraryLocked;
       /// <summary>
       /// Set when the library manager is opened from the library panel.
       /// </summary>
       internal static bool libopen;
       /// <summary>
       /// Set when a device node is clicked; a click inside a device's row details clears it.
       /// </summary>
       internal static bool Deviceclick;

       public event PropertyChangedEventHandler PropertyChanged;

       public LibraryManagementWindow()
       {
           InitializeComponent();
       }

       /// <summary>
       /// The library folder, ending with a separator, so a library file name can be appended
       /// directly.
       /// </summary>
       internal static string GetDBPath()
       {
           return LibraryManagerDA.LibraryPath;
       }

       /// <summary>
       /// The import log that SCTcommon.WriteLogdata writes.
       /// </summary>
       internal static string GetLogfilePath()
       {
           return SCTcommon.GetApplicationPath() + "\\ImportLog.txt";
       }

       /// <summary>
       /// The export log, beside the import log.
       /// </summary>
       internal static string GetExpLogfilePath()
       {
           return SCTcommon.GetApplicationPath() + "\\ExportLog.txt";
       }

       /// <summary>
       /// Starts a new session for every library: automatic versioning raises each version again
       /// on its next edit.
       /// </summary>
       internal static void ClearAllEditedcol()
       {
           editedDevicecol.Clear();
           editedManfcol.Clear();
           editedeUCcol.Clear();
           editedLibcol.Clear();
       }

       /// <summary>
       /// Starts a new session for one library only: its entries begin with its library id.
       /// </summary>
       internal static void ClearAllEditedcol(LibraryMetaData lib)
       {
           string id = lib.LibraryID.ToString(CultureInfo.InvariantCulture);
           editedDevicecol.RemoveAll(item => item.StartsWith(id, StringComparison.Ordinal));
           editedManfcol.RemoveAll(item => item.StartsWith(id, StringComparison.Ordinal));
           editedeUCcol.RemoveAll(item => item.StartsWith(id, StringComparison.Ordinal));
           editedLibcol.Remove(lib.LibraryFileName);
       }

       /// <summary>
       /// Removes a library: its entry in the library list, its database file and its folder of
       /// icons and attachments. Errors are only logged.
       /// </summary>
       internal static void Removelibrary(LibraryMetaData lib)
       {
           try
           {
               RemoveCurrentLibraryFromXML(lib.LibraryID.ToString(CultureInfo.InvariantCulture), lib.LibraryName);
               string path = GetDBPath() + lib.LibraryFileName;
               LibraryManagerDA.SqlConnectionClose();
               File.Delete(path + "." + Localization.Export_abbExtension);
               if (Directory.Exists(path))
               {
                   Directory.Delete(path, true);
               }
           }
           catch (Exception ex)
           {
               ErrorLog.WriteLog("Removelibrary", ex.Message);
           }
       }

       /// <summary>
       /// Removes the entry with this id and name from the library list.
       /// </summary>
       internal static void RemoveCurrentLibraryFromXML(string libID, string libName)
       {
           string mostRecent;
           ObservableCollection<LibraryMetaData> libraries = LibraryManagerDA.GetAllLibraries(out mostRecent);
           if (libraries == null)
           {
               return;
           }

           LibraryMetaData lib = libraries.FirstOrDefault(item => item.LibraryID.ToString(CultureInfo.InvariantCulture) == libID && item.LibraryName == libName);
           if (lib != null)
           {
               libraries.Remove(lib);
               SaveLibraryList(libraries, mostRecent);
           }
       }

       /// <summary>
       /// Writes the library list file anew, keeping the most recent library.
       /// </summary>
       internal static void SaveLibraryList(ObservableCollection<LibraryMetaData> libraryList, string mostRecent)
       {
           string listFile = GetDBPath() + ConfigurationManager.AppSettings["FSDTLibraryXmlFile"];
           Libraries libraries = new Libraries();
           foreach (LibraryMetaData lib in libraryList)
           {
               libraries.AddLibrary(lib);
           }

           if (!string.IsNullOrEmpty(mostRecent))
           {
               libraries.mostRect = new MostRecent { LibraryName = mostRecent + "." + Localization.Export_abbExtension, LibraryFileName = mostRecent };
           }

           LibraryManagerDA.CreateNewLibrary(listFile, libraries);
       }
    }
}
