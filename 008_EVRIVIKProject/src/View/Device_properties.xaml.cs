using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using EVRIVIK.Library.Model;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.ViewModel;
using DeviceTypeSubSystem = EVRIVIK.Utilities.DeviceTypeSubSystem;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// The device part of the subsystem and subsystem element properties windows. It is shown
    /// while the window's view model adds its subsystem or element to the library (DeviceVisible)
    /// and takes that subsystem or element from the view model's message. Add asks for the use
    /// case on the use-case page (AddToLib mode); its OK writes the component to the open library
    /// as a new device of the chosen manufacturer, category and group, with that use case holding
    /// its data, and hands it back (SBAddToLibClose or EleAddToLibClose); its Cancel goes back to
    /// this panel. Cancel here hands the component back unchanged (Step3DevicePropClose). Either
    /// closes the panel.
    /// </summary>
    public partial class Device_properties : UserControl
    {
        private readonly Action<object> actAddToLibrary;
        private readonly Action<object> actUsecaseAdd;
        private readonly Action<object> actUsecaseClose;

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
            actUsecaseAdd = param =>
            {
                UseCase_Properties.Visibility = Visibility.Collapsed;
                AddToLibrary((Usecase)param);
            };
            actUsecaseClose = param => UseCase_Properties.Visibility = Visibility.Collapsed;
            Notifier.Instance.Register(actUsecaseAdd, EVRIVIKMessages.Usecaseaddtilib);
            Notifier.Instance.Register(actUsecaseClose, EVRIVIKMessages.Usecaseclose);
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
            Notifier.Instance.Unregister(EVRIVIKMessages.Usecaseaddtilib, actUsecaseAdd);
            Notifier.Instance.Unregister(EVRIVIKMessages.Usecaseclose, actUsecaseClose);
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
        /// Needs a manufacturer, a group and a name; then the use case is asked for.
        /// </summary>
        private void OnClick_Add(object sender, RoutedEventArgs e)
        {
            if (LibraryComponent == null || Manufacturer_ComboBox.SelectedItem == null || Group_ComboBox.SelectedItem == null || string.IsNullOrEmpty(DeviceName_TextBox.Text.Trim()))
            {
                return;
            }

            UseCase_properties.currentUC = null;
            UseCase_Properties.ClearUsecaseView();
            UseCase_Properties.SetIsFomLibrary(false, "AddToLib");
            UseCase_Properties.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Writes the component with the use case entered on the page. The use case is read back
        /// by the type table of the component's mode (1 or 4 for a subsystem, 2 or 3 for an
        /// element), as the property view models read library data.
        /// </summary>
        private void AddToLibrary(Usecase usecase)
        {
            Subsystem subsystem = LibraryComponent as Subsystem;
            Element element = LibraryComponent as Element;
            Manufacturer manufacturer = (Manufacturer)Manufacturer_ComboBox.SelectedItem;
            Subgroup group = (Subgroup)Group_ComboBox.SelectedItem;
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

            usecase.DeviceId = device.DeviceId;
            usecase.DeviceType = subsystem != null ? (subsystem.IsoModeType == (int)EVRIVIK.Utilities.ISOModeType.ByFaultExclusion ? 4 : 1)
                : (element.Mode == (int)EVRIVIK.Utilities.ItemModes.Calculated ? 3 : 2);
            LibraryManagerDA.AddUsecase(usecase);

            LibraryManagerHelper.UpdateLibInfo((PropertyBase)LibraryComponent, device, true);
            var languages = LibraryManagerDA.GetAllSupportedLanguages().Keys;
            if (subsystem != null)
            {
                subsystem.Usecase = usecase.UsecaseId.ToString(CultureInfo.InvariantCulture);
                subsystem.UsecaseName = usecase.UsecaseName;
                object table = LibraryManagerHelper.ConvertSubSystemsToTypeTables(subsystem, deviceId, languages);
                if (table is TypeTable1)
                    LibraryManagerDA.AddSubSystemTypeTable1((TypeTable1)table);
                else
                    LibraryManagerDA.AddSubSystemTypeTable4((TypeTable4)table);
            }
            else
            {
                element.Usecase = usecase.UsecaseId.ToString(CultureInfo.InvariantCulture);
                element.UsecaseName = usecase.UsecaseName;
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
