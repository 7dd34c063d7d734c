using System;
using System.Windows.Controls;
using EVRIVIK.Library.Model;
using EVRIVIK.Project.ViewModel;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// The device part of the subsystem and subsystem element properties windows. It is shown
    /// while the window's view model adds its subsystem or element to the library (DeviceVisible)
    /// and takes that subsystem or element from the view model's message.
    /// </summary>
    public partial class Device_properties : UserControl
    {
        private readonly Action<object> actAddToLibrary;

        public Device_properties()
        {
            InitializeComponent();
            actAddToLibrary = param => { LibraryComponent = param; };
            Notifier.Instance.Register(actAddToLibrary, EVRIVIKMessages.SubSystemPropAddToLibraryLibMgr);
            Notifier.Instance.Register(actAddToLibrary, EVRIVIKMessages.SSElementPropAddToLibraryLibMgr);
        }

        /// <summary>
        /// The subsystem or element being added to the library.
        /// </summary>
        internal object LibraryComponent { get; private set; }

        /// <summary>
        /// Removes this control's message handlers; the window's block calls it when it is done
        /// with the window.
        /// </summary>
        public void Unregistermessages()
        {
            Notifier.Instance.Unregister(EVRIVIKMessages.SubSystemPropAddToLibraryLibMgr, actAddToLibrary);
            Notifier.Instance.Unregister(EVRIVIKMessages.SSElementPropAddToLibraryLibMgr, actAddToLibrary);
        }

        /// <summary>
        /// Update version no. of corresponding parent manufacturer and library version no.
        /// With automatic versioning the manufacturer's build number is raised once per session
        /// (the key and the rise are those of the manufacturer page) and then the library's. A
        /// device's own version is set by its page; the category page passes an empty device and
        /// false.
        /// </summary>
        internal static void UpdateParentVersion(Device device, LibraryMetaData library, Manufacturer manufacturer, bool isDeviceEdited)
        {
            if (!LibraryManagementWindow.AutoVersion)
            {
                return;
            }

            string[] version;
            string editedManufacturer = Manufacturer_properties.GetNameInEditedManufListIDFormat(library, manufacturer, out version);
            if (version != null && Manufacturer_properties.FirstTimeEditedManufacture(editedManufacturer))
            {
                Manufacturer_properties.UpdateManufBuildVeraion(ref manufacturer, ref version);
                LibraryManagerDA.UpdateManufacturerVersion(manufacturer);
                LibraryManagementWindow.editedManfcol.Add(editedManufacturer);
            }

            Library_properties.SetAutomaticLibraryVersion(library);
        }
    }
}
