using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using EVRIVIK.Library.Model;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.ViewModel;
using DeviceTypeSubSystem = EVRIVIK.Utilities.DeviceTypeSubSystem;
using SubsystemTypes = EVRIVIK.Utilities.SubsystemTypes;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// The device part of the subsystem and subsystem element properties windows. It is shown
    /// while the window's view model adds its subsystem or element to the library (DeviceVisible)
    /// and takes that subsystem or element from the view model's message. Add writes it to the
    /// open library as a new device of the chosen manufacturer, category and group, with one use
    /// case holding its data, and hands it back (SBAddToLibClose or EleAddToLibClose); cancel
    /// hands it back unchanged (Step3DevicePropClose). Either closes the panel.
    /// </summary>
    public partial class Device_properties : UserControl
    {
        private readonly Action<object> actAddToLibrary;

        public Device_properties()
        {
            InitializeComponent();
            actAddToLibrary = param =>
            {
                LibraryComponent = param;
                Subsystem subsystem = param as Subsystem;
                Element element = param as Element;
                DeviceName_TextBox.Text = subsystem != null ? subsystem.Name : element != null ? element.Name : string.Empty;
                Manufacturer_ComboBox.ItemsSource = LibraryManagerDA.Manufacturers;
            };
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

        private void Manufacturer_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Manufacturer manufacturer = Manufacturer_ComboBox.SelectedItem as Manufacturer;
            Category_ComboBox.ItemsSource = manufacturer == null ? null :
                LibraryManagerDA.GetAllCategoriesByManufactureId(manufacturer.ManufaturerId.ToString(CultureInfo.InvariantCulture));
        }

        private void Category_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Category category = Category_ComboBox.SelectedItem as Category;
            Group_ComboBox.ItemsSource = category == null ? null :
                LibraryManagerDA.GetAllGroupsByCategoryId(category.CategoryId.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Needs a manufacturer, a group and a name. The use case takes the component's use case
        /// name and is read back by the type table of the component's mode (1 or 4 for a
        /// subsystem, 2 or 3 for an element), as the property view models read library data.
        /// </summary>
        private void OnClick_Add(object sender, RoutedEventArgs e)
        {
            Subsystem subsystem = LibraryComponent as Subsystem;
            Element element = LibraryComponent as Element;
            Manufacturer manufacturer = Manufacturer_ComboBox.SelectedItem as Manufacturer;
            Subgroup group = Group_ComboBox.SelectedItem as Subgroup;
            if ((subsystem == null && element == null) || manufacturer == null || group == null || string.IsNullOrEmpty(DeviceName_TextBox.Text.Trim()))
            {
                return;
            }

            bool iso = subsystem != null ? subsystem.ISOStandard : element.IsoStandard;
            Device device = new Device
            {
                DeviceName = DeviceName_TextBox.Text.Trim(),
                Identifier = DeviceName_TextBox.Text.Trim(),
                Version = "000.000.001",
                PartNumber = string.Empty,
                Revision = string.Empty,
                Description = string.Empty,
                ManufatureId = manufacturer.ManufaturerId,
                CategoryId = group.CategoryId,
                SubgroupId = group.SubgroupId,
                IsSubsystem = (int)(subsystem != null ? DeviceTypeSubSystem.SS : DeviceTypeSubSystem.Element),
                SafetyStandard = (int)(iso ? EVRIVIK.Utilities.Std.ISO : EVRIVIK.Utilities.Std.IEC),
                Channelcount = subsystem != null ? subsystem.ChannelCount : 0,
                Status = true
            };
            string deviceId = LibraryManagerDA.AddDevice(device);
            if (string.IsNullOrEmpty(deviceId))
            {
                return;
            }
            device.DeviceId = Convert.ToInt32(deviceId, CultureInfo.InvariantCulture);

            string usecaseName = subsystem != null ? subsystem.UsecaseName : element.UsecaseName;
            Usecase usecase = new Usecase
            {
                DeviceId = device.DeviceId,
                UsecaseName = string.IsNullOrEmpty(usecaseName) ? Localization.Custom_Usecase : usecaseName,
                Description = string.Empty,
                Version = device.Version,
                Info = string.Empty,
                Children = string.Empty,
                DeviceType = subsystem != null ? (subsystem.IsoModeType == (int)EVRIVIK.Utilities.ISOModeType.ByFaultExclusion ? 4 : 1)
                    : (element.Mode == (int)EVRIVIK.Utilities.ItemModes.Calculated ? 3 : 2),
                InputFunction = subsystem != null && (subsystem.SSType == SubsystemTypes.Input || subsystem.SSType == SubsystemTypes.Sensor),
                LogicFunction = subsystem != null && subsystem.SSType == SubsystemTypes.Logic,
                OutputFunction = subsystem != null && (subsystem.SSType == SubsystemTypes.Output || subsystem.SSType == SubsystemTypes.Actuator)
            };
            LibraryManagerDA.AddUsecase(usecase);

            LibraryManagerHelper.UpdateLibInfo((PropertyBase)LibraryComponent, device, true);
            var languages = LibraryManagerDA.GetAllSupportedLanguages().Keys;
            if (subsystem != null)
            {
                subsystem.Usecase = usecase.UsecaseId.ToString(CultureInfo.InvariantCulture);
                object table = LibraryManagerHelper.ConvertSubSystemsToTypeTables(subsystem, deviceId, languages);
                if (table is TypeTable1)
                    LibraryManagerDA.AddSubSystemTypeTable1((TypeTable1)table);
                else
                    LibraryManagerDA.AddSubSystemTypeTable4((TypeTable4)table);
            }
            else
            {
                element.Usecase = usecase.UsecaseId.ToString(CultureInfo.InvariantCulture);
                object table = LibraryManagerHelper.ConvertSSEToTypeTable(element, deviceId, languages);
                if (table is TypeTable3)
                    LibraryManagerDA.AddSubSystemElementTypeTable3((TypeTable3)table);
                else
                    LibraryManagerDA.AddSubSystemElementTypeTable2((TypeTable2)table);
            }

            UpdateParentVersion(device, LibraryManagerDA.GetLibraryinfo(), manufacturer, true);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.UpdateLibrary, LibraryComponent);
            Notifier.Instance.NotifyChange(subsystem != null ? EVRIVIKMessages.SBAddToLibClose : EVRIVIKMessages.EleAddToLibClose, LibraryComponent);
        }

        private void OnClick_Cancel(object sender, RoutedEventArgs e)
        {
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Step3DevicePropClose, LibraryComponent);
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
