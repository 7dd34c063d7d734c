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
    }
}
