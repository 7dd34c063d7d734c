/*
 * Lets the user browse and edit device libraries as a chain of lists: library, manufacturer,
 * category, group, device, then use case. Each selection handler stores the chosen id in a static
 * field and fills the next list from LibraryManagerDA. Buttons raise the window's routed events
 * through OnClick_Raise, and the handlers either act at once (delete, lock, group and device edits
 * from the text boxes) or show one property page in Pages_Grid; closing a page reloads the level
 * it saved. Use-case parameters are edited in a modal subsystem or element dialog, and the
 * Notifier messages it sends on saving are written back as type table rows. Imports and the schema
 * update first show a language panel, whose OK runs a stored action; static helpers keep the
 * library list file in step with added, locked and removed libraries.
 */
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
using System.Windows.Input;
using EVRIVIK.GallaDor;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.LibraryLanguages;
using EVRIVIK.Project.MultiLanguage;
using Category = EVRIVIK.Library.Model.Category;
using Element = EVRIVIK.Model.Element;
using Subsystem = EVRIVIK.Model.Subsystem;

namespace EVRIVIK.Project.View
{
    using LibraryManager = EVRIVIK.Project.LibraryBLayer.LibraryManager;

    public partial  class LibraryManagementWindow :UserControl,INotifyPropertyChanged
    {
        /// <summary>
        /// Bubbling routed events raised by OnClick_Raise; the constructor attaches one handler to
        /// each. The button's CommandParameter travels as the event source, which every handler
        /// reads back from OriginalSource as a string.
        /// </summary>
        public static readonly RoutedEvent CloseClickEvent = EventManager.RegisterRoutedEvent("CloseClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent LibraryPropertiesClickEvent = EventManager.RegisterRoutedEvent("LibraryPropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent ManufacturerPropertiesClickEvent = EventManager.RegisterRoutedEvent("ManufacturerPropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent CategoryPropertiesClickEvent = EventManager.RegisterRoutedEvent("CategoryPropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent GroupPropertiesClickEvent = EventManager.RegisterRoutedEvent("GroupPropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent UseCasePropertiesClickEvent = EventManager.RegisterRoutedEvent("UseCasePropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent DevicePropertiesClickEvent = EventManager.RegisterRoutedEvent("DevicePropertiesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));


        /// <summary>
        /// Export and update follow the same pattern, but their handlers do not read the source
        /// string.
        /// </summary>
        public static readonly RoutedEvent ExportClickEvent = EventManager.RegisterRoutedEvent("ExportClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));
        public static readonly RoutedEvent UpdateClickEvent = EventManager.RegisterRoutedEvent("UpdateClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LibraryManagementWindow));

       /// <summary>
       /// Being static, these describe the last library chosen in any instance;
       /// Library_ComboBox_SelectionChanged refreshes them whenever a library with the current
       /// schema is chosen.
       /// </summary>
       internal static string LibID = string.Empty, PreviousLibID = string.Empty, LibraryFileName = string.Empty, FileName = string.Empty,LibraryName = string.Empty;
       internal static string LibraryVersion = string.Empty;
       internal static bool AutoVersion = true;
       internal static string ManufactureID = string.Empty;
       /// <summary>
       /// The ids below are invariant-culture strings set by the selection handlers, and are empty
       /// when nothing is chosen at that level.
       /// </summary>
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
       /// ClearAllEditedcol(LibraryMetaData) removes entries of these lists by a library-id prefix,
       /// so entries are expected to begin with the library id.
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

       /// <summary>
       /// The library chosen in the window; its file is LibraryManagerDA's current library.
       /// </summary>
       private LibraryMetaData selectedLibrary;

       /// <summary>
       /// What an import or update does with the language chosen for it.
       /// </summary>
       private Action<string> languageChosen;

       /// <summary>
       /// The device whose subsystem or element properties the window has open; only then are
       /// their close messages stored in the library.
       /// </summary>
       private Device parametersDevice;

       /// <summary>
       /// The handlers are attached on the control itself, so events raised by any button inside it
       /// bubble up to them. SaveSubsystems and SaveElement are registered for the dialogs' close
       /// messages; they act only while parametersDevice is set.
       /// </summary>
       public LibraryManagementWindow()
       {
           InitializeComponent();
           AddHandler(CloseClickEvent, new RoutedEventHandler(OnCloseClick));
           AddHandler(LibraryPropertiesClickEvent, new RoutedEventHandler(OnLibraryPropertiesClick));
           AddHandler(ManufacturerPropertiesClickEvent, new RoutedEventHandler(OnManufacturerPropertiesClick));
           AddHandler(CategoryPropertiesClickEvent, new RoutedEventHandler(OnCategoryPropertiesClick));
           AddHandler(GroupPropertiesClickEvent, new RoutedEventHandler(OnGroupPropertiesClick));
           AddHandler(DevicePropertiesClickEvent, new RoutedEventHandler(OnDevicePropertiesClick));
           AddHandler(UseCasePropertiesClickEvent, new RoutedEventHandler(OnUseCasePropertiesClick));
           AddHandler(ExportClickEvent, new RoutedEventHandler(OnExportClick));
           AddHandler(UpdateClickEvent, new RoutedEventHandler(OnUpdateClick));
           Notifier.Instance.Register(SaveSubsystems, EVRIVIKMessages.SubSystemPropCloseLibMgr, true);
           Notifier.Instance.Register(SaveElement, EVRIVIKMessages.SSElementPropCloseLibMgr, true);
       }

       private bool IsExpert
       {
           // False whenever the DataContext is not a MainViewModel.
           get { return DataContext is MainViewModel main && main.IsExpertMode; }
       }

       /// <summary>
       /// The buttons raise the window's event in their Tag; their CommandParameter tells the
       /// handler what to do ("NEW", "EDIT", "DELETE", ...).
       /// </summary>
       private void OnClick_Raise(object sender, RoutedEventArgs e)
       {
           // The sender must be a Button whose Tag holds one of the RoutedEvent fields; otherwise
           // a cast exception is thrown. A null CommandParameter becomes an empty string, so the
           // handlers' string cast and comparisons never see null.
           Button button = (Button)sender;
           RaiseEvent(new RoutedEventArgs((RoutedEvent)button.Tag, button.CommandParameter ?? string.Empty));
       }

       private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
       {
           // Only the change to visible matters: any open page is hidden and the library list is
           // read again, so every showing starts from the item lists.
           if ((bool)e.NewValue)
           {
               ShowPage(null);
               LoadLibraries();
           }
       }

       /// <summary>
       /// Lists the libraries and chooses the current one.
       /// </summary>
       private void LoadLibraries()
       {
           string mostRecent;
           // A null result becomes an empty list, so the combo box always gets a collection.
           ObservableCollection<LibraryMetaData> libraries = LibraryManagerDA.GetAllLibraries(out mostRecent) ?? new ObservableCollection<LibraryMetaData>();
           LibraryManagerHelper.ArrangeLibraryVersions(libraries);
           Library_ComboBox.ItemsSource = libraries;
           // Preference order: the library that is LibraryManagerDA's current file, then the first
           // listed one, then nothing when the list is empty.
           Library_ComboBox.SelectedItem = libraries.FirstOrDefault(lib => lib.LibraryFileName == LibraryManagerDA.LibraryFileName) ?? libraries.FirstOrDefault();
       }

       private static string LibraryFile(LibraryMetaData lib)
       {
           // GetDBPath ends with a separator, so a file name "Lib1" becomes the library folder +
           // "Lib1." + Export_abbExtension.
           return GetDBPath() + lib.LibraryFileName + "." + Localization.Export_abbExtension;
       }

       /// <summary>
       /// A library of the first version (schema 1.0) is only listed until it is updated.
       /// </summary>
       private static bool IsOldLibrary(LibraryMetaData lib)
       {
           // The schema version is read from the library file on each call, and the comparison is
           // an exact string match.
           return LibraryManagerDA.GetSchemaVersion(LibraryFile(lib)).DatabaseSchemaVersion == "1.0";
       }

       /// <summary>
       /// Shows one page over the item lists, or none.
       /// </summary>
       private void ShowPage(UIElement page)
       {
           // With a null page, every child is collapsed and so is the grid, which shows the item
           // lists again.
           foreach (UIElement child in Pages_Grid.Children)
           {
               child.Visibility = child == page ? Visibility.Visible : Visibility.Collapsed;
           }

           Pages_Grid.Visibility = page == null ? Visibility.Collapsed : Visibility.Visible;
       }

       private void Library_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
       {
           // The handler is also called with null arguments to refresh, so it reads only the combo
           // box and never the event arguments. The manufacturer list is cleared first; an
           // old-schema library therefore shows no manufacturers until OnUpdateClick updates it.
           selectedLibrary = Library_ComboBox.SelectedItem as LibraryMetaData;
           Manufacturer_ListBox.ItemsSource = null;
           if (selectedLibrary == null || IsOldLibrary(selectedLibrary))
           {
               return;
           }

           // LibraryManagerDA is switched to the chosen file before GetLibraryinfo and
           // Manufacturers are read.
           LibraryManagerDA.LibraryFileName = LibraryFileName = selectedLibrary.LibraryFileName;
           LibID = selectedLibrary.LibraryID.ToString(CultureInfo.InvariantCulture);
           LibraryName = selectedLibrary.LibraryName;
           LibraryVersion = selectedLibrary.LibraryVersion;
           // The lock state is read from the library itself rather than from the list entry.
           LibraryLocked = LibraryManagerDA.GetLibraryinfo().Locked;
           Manufacturer_ListBox.ItemsSource = LibraryManagerDA.Manufacturers;
       }

       private void Manufacturer_ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
       {
           // Replacing the category source clears the category selection, which in turn empties
           // the lists below it.
           Manufacturer manufacturer = Manufacturer_ListBox.SelectedItem as Manufacturer;
           ManufactureID = manufacturer == null ? string.Empty : manufacturer.ManufaturerId.ToString(CultureInfo.InvariantCulture);
           Category_ListBox.ItemsSource = manufacturer == null ? null : LibraryManagerDA.GetAllCategoriesByManufactureId(ManufactureID);
       }

       private void Category_ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
       {
           Category category = Category_ListBox.SelectedItem as Category;
           CategoryID = category == null ? string.Empty : category.CategoryId.ToString(CultureInfo.InvariantCulture);
           Group_ListBox.ItemsSource = category == null ? null : LibraryManagerDA.GetAllGroupsByCategoryId(CategoryID);
       }

       private void Group_ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
       {
           // The group name box mirrors the chosen group, so OnGroupPropertiesClick renames that
           // group unless the text is changed.
           Subgroup group = Group_ListBox.SelectedItem as Subgroup;
           SubgroupID = group == null ? string.Empty : group.SubgroupId.ToString(CultureInfo.InvariantCulture);
           GroupName_TextBox.Text = group == null ? string.Empty : group.SubgroupName;
           ObservableCollection<Device> devices = group == null ? null : LibraryManagerDA.GetAllDevicesByGroupId(SubgroupID);
           LibraryManagerHelper.ArrangeDeviceVersions(devices);
           // With no group chosen, devices is null; the loop then runs over an empty collection
           // and the grid is cleared.
           foreach (Device device in devices ?? new ObservableCollection<Device>())
           {
               // A subsystem shows its channels and their elements in its row details.
               Usecase usecase = LibraryManagerDA.GetAllUsecasesByDeviceId(device.DeviceId.ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
               TypeTable1 type1 = usecase == null ? null : LibraryManagerDA.GetAllTypeTable1ByUsecaseId(usecase.UsecaseId.ToString(CultureInfo.InvariantCulture))?.FirstOrDefault();
               // Only SS and SSE devices that have such a row get channels; for any other device
               // chnlCol is left as the data layer returned it.
               if (type1 != null && (device.IsSubsystem == (int)DeviceTypeSubSystem.SS || device.IsSubsystem == (int)DeviceTypeSubSystem.SSE))
               {
                   Subsystem subsystem = new Subsystem();
                   LibraryManagerHelper.ConvertTypeTablesToSubSystem(type1, subsystem, usecase.UsecaseName, device.IsSubsystem, device.DeviceId);
                   device.chnlCol = new ObservableCollection<object>(subsystem.Channels);
               }
           }

           Device_DataGrid.ItemsSource = devices;
       }

       private void Device_DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
       {
           Device device = Device_DataGrid.SelectedItem as Device;
           DeviceID = device == null ? string.Empty : device.DeviceId.ToString(CultureInfo.InvariantCulture);
           IsSubSystem = device == null ? string.Empty : device.IsSubsystem.ToString(CultureInfo.InvariantCulture);
           DeviceName_TextBox.Text = device == null ? string.Empty : device.DeviceName;
           DeviceIdentifier_TextBox.Text = device == null ? string.Empty : device.Identifier;
           // The kind box has two entries: index 1 for Element and index 0 for every other kind,
           // SS and SSE included.
           DeviceType_ComboBox.SelectedIndex = device != null && device.IsSubsystem == (int)DeviceTypeSubSystem.Element ? 1 : 0;
           // DeviceID is set above before this call, so the use cases come from the device that
           // was just chosen.
           UseCase_ListBox.ItemsSource = device == null ? null : LibraryManagerDA.GetAllUsecasesByDeviceId(DeviceID);
       }

       private void UseCase_ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
       {
           Usecase usecase = UseCase_ListBox.SelectedItem as Usecase;
           UsecaseId = usecase == null ? string.Empty : usecase.UsecaseId.ToString(CultureInfo.InvariantCulture);
       }

       /// <summary>
       /// Deleting needs an unlocked library, an item without items below it (else the refusal
       /// says why) and the user's confirmation.
       /// </summary>
       private static bool ConfirmDelete(bool hasItems, string refusal)
       {
           // A locked library refuses deletion with no message; the check on items below comes
           // second.
           if (LibraryLocked)
           {
               return false;
           }

           if (hasItems)
           {
               MessageBox.Show(refusal, Localization.Caption);
               return false;
           }

           // Only an explicit Yes confirms; No or closing the box keeps the item.
           return MessageBox.Show(Localization.UCErrorLibrary_GroupDeleteConfirmationErrorMessage, Localization.UCErrorLibrary_DeleteConfirmationHeaderErrorMessage, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
       }

       /// <summary>
       /// Sends LibManager=false, which closes the lightbox of the main window.
       /// </summary>
       private void OnCloseClick(object sender, RoutedEventArgs e)
       {
           // Any open page is hidden and libopen is cleared before both messages are sent.
           ShowPage(null);
           libopen = false;
           Notifier.Instance.NotifyChange(EVRIVIKMessages.inLibMgmtWindow, false);
           Notifier.Instance.NotifyChange(EVRIVIKMessages.LibManager, false);
       }

       /// <summary>
       /// "New", "EDIT" and "VERSION" open the library page; "DELETE" removes the library;
       /// "LOCK" locks it and stores its checksum.
       /// </summary>
       private void OnLibraryPropertiesClick(object sender, RoutedEventArgs e)
       {
           // The comparisons are case-sensitive: the library buttons use "New", while the other
           // levels use "NEW".
           string action = (string)e.OriginalSource;
           if (selectedLibrary == null && action != "New")
           {
               return;
           }

           if (action == "DELETE")
           {
               // A library has no items-below check, only the lock check and the confirmation.
               // After removal LoadLibraries can no longer find the removed file, so the first
               // remaining library is chosen.
               if (ConfirmDelete(false, null))
               {
                   Removelibrary(selectedLibrary);
                   LoadLibraries();
               }
           }
           else if (action == "LOCK")
           {
               // Nothing checks whether the library is already locked. The file, the window's
               // entry, the static flag and the list file are each marked, in that order.
               LibraryManagerDA.UpdateLibLockStatusandChechsum(LibraryFile(selectedLibrary));
               selectedLibrary.Locked = LibraryLocked = true;
               UpdateLibraryList(selectedLibrary.LibraryFileName, entry => entry.Locked = true);
           }
           else
           {
               // "New", "EDIT" and "VERSION" all end up here; only "New" opens the page without a
               // library.
               Library_properties.LibraryFlag = action;
               Library_Properties.LoadLibrary(action == "New" ? null : selectedLibrary);
               ShowPage(Library_Properties);
           }
       }

       private void OnManufacturerPropertiesClick(object sender, RoutedEventArgs e)
       {
           string action = (string)e.OriginalSource;
           Manufacturer manufacturer = Manufacturer_ListBox.SelectedItem as Manufacturer;
           // NEW needs only a library; every other action also needs a chosen manufacturer.
           if (selectedLibrary == null || (manufacturer == null && action != "NEW"))
           {
               return;
           }

           if (action == "DELETE")
           {
               // The category list shows the chosen manufacturer's categories, so deletion is
               // refused while it has any items.
               if (ConfirmDelete(Category_ListBox.HasItems, string.Format(CultureInfo.CurrentCulture, Localization.UCErrorLibrary_ManufacturerDeleteErrorMessage, manufacturer.ManufacturerName)))
               {
                   LibraryManagerDA.DeleteManufacturer(manufacturer);
                   // The manufacturer list is reloaded from the library, which also clears the
                   // lists below it.
                   Library_ComboBox_SelectionChanged(null, null);
               }

               return;
           }

           Manufacturer_properties.ManufactureFlag = action;
           Manufacturer_Properties.Selectedlib = selectedLibrary;
           if (action == "NEW")
           {
               Manufacturer_Properties.ClearManufacturerPropertiesView();
           }
           else
           {
               Manufacturer_Properties.LoadCurrentManufacture(manufacturer);
           }

           ShowPage(Manufacturer_Properties);
       }

       private void OnCategoryPropertiesClick(object sender, RoutedEventArgs e)
       {
           string action = (string)e.OriginalSource;
           Manufacturer manufacturer = Manufacturer_ListBox.SelectedItem as Manufacturer;
           Category category = Category_ListBox.SelectedItem as Category;
           // Categories need a chosen manufacturer; EDIT and DELETE also need a chosen category.
           if (manufacturer == null || (category == null && action != "NEW"))
           {
               return;
           }

           if (action == "DELETE")
           {
               if (ConfirmDelete(Group_ListBox.HasItems, Localization.UCErrorLibrary_CategoryDeleteErrorMessage))
               {
                   LibraryManagerDA.DeleteCategory(category);
                   Manufacturer_ListBox_SelectionChanged(null, null);
               }

               return;
           }

           // For NEW the view is cleared and the manufacturer list is loaded. EDIT additionally
           // loads the chosen category; any other action shows the page with whatever it last
           // held.
           Category_properties.CategoryFlag = action;
           Category_Properties.selectedlibrary = selectedLibrary;
           Category_Properties.selectedmanf = manufacturer;
           if (action == "NEW")
           {
               Category_Properties.ClearCategoryView();
           }

           Category_Properties.LoadAllManufactures();
           if (action == "EDIT")
           {
               Category_Properties.LoadCurrentCategory(category);
           }

           ShowPage(Category_Properties);
       }

       /// <summary>
       /// Groups have no page: the name box below the list names a new group or renames the
       /// chosen one.
       /// </summary>
       private void OnGroupPropertiesClick(object sender, RoutedEventArgs e)
       {
           string action = (string)e.OriginalSource;
           Category category = Category_ListBox.SelectedItem as Category;
           Subgroup group = Group_ListBox.SelectedItem as Subgroup;
           // The name is trimmed, and an empty or blank box falls back to
           // Localization.defaultGroup.
           string name = string.IsNullOrEmpty(GroupName_TextBox.Text.Trim()) ? Localization.defaultGroup : GroupName_TextBox.Text.Trim();
           // Unlike the manufacturer and category levels, the lock is checked here before anything
           // else, so every group action is refused on a locked library.
           if (LibraryLocked || category == null || (group == null && action != "NEW"))
           {
               return;
           }

           if (action == "DELETE")
           {
               if (!ConfirmDelete(Device_DataGrid.HasItems, Localization.UCErrorLibrary_GroupDeleteErrorMessage))
               {
                   return;
               }

               LibraryManagerDA.DeleteGroup(group);
           }
           else if (Group_ListBox.Items.Cast<Subgroup>().Any(item => item.SubgroupName == name && item != group))
           {
               MessageBox.Show(Localization.Err_SbGrpexist, Localization.Caption);
               return;
           }
           else if (action == "NEW")
           {
               // New groups go through the business-layer LibraryManager for the chosen library,
               // while renames go straight to LibraryManagerDA.
               new LibraryManager(selectedLibrary).AddGroup(new Subgroup { SubgroupName = name, CategoryId = category.CategoryId });
           }
           else
           {
               group.SubgroupName = name;
               LibraryManagerDA.UpdateGroup(group);
           }

           // This call runs after deletions as well, with a blank Device and false.
           Device_properties.UpdateParentVersion(new Device(), selectedLibrary, (Manufacturer)Manufacturer_ListBox.SelectedItem, false);
           // Reloading the groups clears the group selection and, with it, the device grid.
           Category_ListBox_SelectionChanged(null, null);
       }

       /// <summary>
       /// A device takes its name, product code and kind (subsystem or element) from the boxes
       /// below the list; its use cases and their parameters are given through the use case page.
       /// Deleting a device deletes its use cases.
       /// </summary>
       private void OnDevicePropertiesClick(object sender, RoutedEventArgs e)
       {
           string action = (string)e.OriginalSource;
           Subgroup group = Group_ListBox.SelectedItem as Subgroup;
           Device device = Device_DataGrid.SelectedItem as Device;
           // The same lock rule as for groups applies: nothing is changed on a locked library.
           if (LibraryLocked || group == null || (device == null && action != "NEW"))
           {
               return;
           }

           if (action == "DELETE")
           {
               if (!ConfirmDelete(false, null))
               {
                   return;
               }

               // DeviceID was set by the grid selection, so it names the chosen device. Its use
               // cases and their rows are removed before the device itself.
               foreach (Usecase usecase in LibraryManagerDA.GetAllUsecasesByDeviceId(DeviceID))
               {
                   DeleteUsecase(usecase.UsecaseId);
               }

               LibraryManagerDA.DeleteDevice(DeviceID);
           }
           else
           {
               if (action == "NEW")
               {
                   // Text fields start as empty strings rather than null. The manufacturer,
                   // category and group ids come from the current selection, and the version
                   // starts at "001.000.000".
                   device = new Device { Version = "001.000.000", Description = string.Empty, PartNumber = string.Empty, Revision = string.Empty, IconFileName = string.Empty, DocFileName = string.Empty, URLink = string.Empty,
                       ManufatureId = ((Manufacturer)Manufacturer_ListBox.SelectedItem).ManufaturerId, CategoryId = group.CategoryId, SubgroupId = group.SubgroupId, Status = true };
               }

               // As for groups, a blank name falls back to a default; the product code may stay
               // empty.
               device.DeviceName = string.IsNullOrEmpty(DeviceName_TextBox.Text.Trim()) ? Localization.defaultDevice : DeviceName_TextBox.Text.Trim();
               device.Identifier = DeviceIdentifier_TextBox.Text.Trim();
               // Only two kinds can be chosen here: index 1 stores Element, anything else stores
               // SS.
               device.IsSubsystem = DeviceType_ComboBox.SelectedIndex == 1 ? (int)DeviceTypeSubSystem.Element : (int)DeviceTypeSubSystem.SS;
               if (action == "NEW")
               {
                   new LibraryManager(selectedLibrary).AddDevice(device);
               }
               else
               {
                   LibraryManagerDA.UpdateDevice(device);
               }

               // This runs after an add or an update, not after a delete.
               Device_properties.UpdateParentVersion(device, selectedLibrary, (Manufacturer)Manufacturer_ListBox.SelectedItem, true);
           }

           // The devices of the group are reloaded so that the grid, including subsystem channels,
           // shows the stored state.
           Group_ListBox_SelectionChanged(null, null);
       }

       /// <summary>
       /// Deletes a use case with its parameter rows.
       /// </summary>
       private static void DeleteUsecase(int usecaseId)
       {
           // The parameter rows of all four type tables are removed first, and the use case itself
           // last.
           LibraryManagerDA.DeleteSSTypeTable1(usecaseId);
           LibraryManagerDA.DeleteSSTypeTable4(usecaseId);
           LibraryManagerDA.DeleteSSEType2forusecase(usecaseId);
           LibraryManagerDA.DeleteSSEType3forUsecase(usecaseId);
           LibraryManagerDA.DeleteUsecase(usecaseId);
       }

       private void OnUseCasePropertiesClick(object sender, RoutedEventArgs e)
       {
           string action = (string)e.OriginalSource;
           Device device = Device_DataGrid.SelectedItem as Device;
           Usecase usecase = UseCase_ListBox.SelectedItem as Usecase;
           // Use cases need a chosen device; EDIT and DELETE also need a chosen use case.
           if (device == null || (usecase == null && action != "NEW"))
           {
               return;
           }

           if (action == "DELETE")
           {
               if (ConfirmDelete(false, null))
               {
                   DeleteUsecase(usecase.UsecaseId);
                   // Re-reading the device's use cases drops the deleted one from the list.
                   Device_DataGrid_SelectionChanged(null, null);
               }

               return;
           }

           // The page gets the lower-cased action ("new", "edit"), the device and its listed use
           // cases, plus the stored use case for anything but NEW.
           UseCase_Properties.Open(action.ToLowerInvariant(), device, UseCase_ListBox.ItemsSource as ObservableCollection<Usecase>,
               action == "NEW" ? null : LibraryManagerDA.GetAllUsecasesByUsecaseId(UsecaseId), true);
           UseCase_Properties.SetIsExpert(IsExpert);
           ShowPage(UseCase_Properties);
       }

       /// <summary>
       /// Back to the item list; what a page saved is listed again.
       /// </summary>
       private void OnPageClose(object sender, RoutedEventArgs e)
       {
           // Only the library, manufacturer and category pages trigger a reload; other pages just
           // hide.
           ShowPage(null);
           if (sender == Library_Properties)
           {
               LoadLibraries();
           }
           else if (sender == Manufacturer_Properties)
           {
               Library_ComboBox_SelectionChanged(null, null);
           }
           else if (sender == Category_Properties)
           {
               Manufacturer_ListBox_SelectionChanged(null, null);
           }
       }

       /// <summary>
       /// "UCaddSS" and "UCaddSSE" give the use case its parameters in the subsystem or element
       /// properties; a new use case is stored first.
       /// </summary>
       private void UseCase_Properties_CloseClick(object sender, RoutedEventArgs e)
       {
           string source = (string)e.OriginalSource;
           Usecase usecase = UseCase_properties.currentUC;
           // Parameters are edited only when the page closed with a "UCadd…" source and has a
           // current use case.
           bool parameters = source.StartsWith("UCadd", StringComparison.Ordinal) && usecase != null;
           ShowPage(null);
           // A use case with id 0 has not been stored yet. It is added before its parameters are
           // edited, unless the library is locked.
           if (parameters && usecase.UsecaseId == 0 && !LibraryLocked)
           {
               new LibraryManager(selectedLibrary).AddUsecase(usecase);
           }

           Device_DataGrid_SelectionChanged(null, null);
           // The parameters flag is tested inside the lambda, so a null use case is never
           // dereferenced; without parameters nothing matches.
           Usecase listed = UseCase_ListBox.Items.Cast<Usecase>().FirstOrDefault(item => parameters && item.UsecaseId == usecase.UsecaseId);
           if (listed != null)
           {
               // Selecting the item sets UsecaseId through the selection handler before
               // OpenParameters reads the list's selected index.
               UseCase_ListBox.SelectedItem = listed;
               // "UCaddSS" opens the subsystem dialog; any other "UCadd…" source opens the element
               // dialog.
               OpenParameters(source == "UCaddSS");
           }
       }

       /// <summary>
       /// Opens the subsystem or element properties of the device in library mode at the chosen
       /// use case; saving them sends SubSystemPropCloseLibMgr or SSElementPropCloseLibMgr.
       /// </summary>
       private void OpenParameters(bool subsystem)
       {
           Device device = (Device)Device_DataGrid.SelectedItem;
           Window window;
           if (subsystem)
           {
               // The subsystem view model opens in library mode on the chosen device, with ISO as
               // the starting standard.
               SSPropertiesViewModel properties = new SSPropertiesViewModel { Iso = true, Iec = false, IsExpert = IsExpert, IsEmpty = false, CurrentSubSystem = new Subsystem { ISOStandard = true, FromLib = false, IsExpertMode = IsExpert }, CurrentDevice = device, InLibManagementWindow = true };
               // The dialog is pointed at the use case by its position in the list, so the dialog
               // is expected to list the use cases in the same order.
               properties.UseCaseIndex = UseCase_ListBox.SelectedIndex;
               window = new SubsystemProperties { DataContext = properties };
               // When the view model reports closing, the window is closed unless it has already
               // gone.
               properties.Closed += (s, a) => { if (window.IsVisible) window.Close(); };
           }
           else
           {
               SSEPropertiesViewModel properties = new SSEPropertiesViewModel { ProjectStandard = Localization.Step1_standard_Iso, Iso = true, IsEmpty = false, IsExpert = IsExpert, CurrentElement = new Element { IsoStandard = true, FromLib = false }, CurrentDevice = device, IsLibraryMode = true };
               properties.UsecaseIndex = UseCase_ListBox.SelectedIndex;
               window = new SSElementProperties { DataContext = properties };
               properties.Closed += (s, a) => { if (window.IsVisible) window.Close(); };
           }

           // Owning the dialog by the host window keeps it in front, and ShowDialog blocks until
           // it closes.
           window.Owner = Window.GetWindow(this);
           // parametersDevice is set only while the modal dialog runs, so close messages arriving
           // at any other time are ignored by SaveSubsystems and SaveElement.
           parametersDevice = device;
           window.ShowDialog();
           parametersDevice = null;
           // The dialog's use-case buttons may have added or deleted use cases of the device.
           Device_DataGrid_SelectionChanged(null, null);
       }

       /// <summary>
       /// Stores the subsystems of the use case (one for each standard) as its type table 1 or 4
       /// rows.
       /// </summary>
       private void SaveSubsystems(object param)
       {
           // Messages are stored only while a dialog from OpenParameters is open and the library
           // is unlocked.
           if (parametersDevice == null || LibraryLocked)
           {
               return;
           }

           LibraryManager libraryManager = new LibraryManager(selectedLibrary);
           // The message carries a list with one subsystem for each standard. Each one becomes a
           // type table 1 or 4 row, and its texts use the language codes of
           // GetSupportedLanguageCodes(1).
           foreach (Subsystem subsystem in (List<Subsystem>)param)
           {
               object row = LibraryManagerHelper.ConvertSubSystemsToTypeTables(subsystem, DeviceID, LibraryManagerDA.GetSupportedLanguageCodes(1).Values);
               TypeTable1 type1 = row as TypeTable1;
               TypeTable4 type4 = row as TypeTable4;
               // Any row that is not a TypeTable1 is handled as a TypeTable4.
               if (type1 != null)
               {
                   // A stored row is matched by its ISOStandard value, so a use case keeps at most
                   // one row for each standard. Saving an ISO and an IEC subsystem twice updates
                   // the same two rows by Id instead of adding two more.
                   TypeTable1 stored = LibraryManagerDA.GetAllTypeTable1ByUsecaseId(subsystem.Usecase)?.FirstOrDefault(item => item.ISOStandard == type1.ISOStandard);
                   if (stored == null)
                   {
                       libraryManager.AddSubSystemTypeTable1(type1);
                   }
                   else
                   {
                       type1.Id = stored.Id;
                       LibraryManagerDA.UpdateSubSystemTypeTable1(type1);
                   }
               }
               else
               {
                   TypeTable4 stored = LibraryManagerDA.GetAllTypeTable4ByUsecaseId(subsystem.Usecase)?.FirstOrDefault(item => item.ISOStandard == type4.ISOStandard);
                   if (stored == null)
                   {
                       libraryManager.AddSubSystemTypeTable4(type4);
                   }
                   else
                   {
                       type4.Id = stored.Id;
                       LibraryManagerDA.UpdateSubSystemTypeTable4(type4);
                   }
               }

               // The use case's type follows the row kind, and the standard added to the device
               // follows the subsystem's ISOStandard flag.
               SaveUsecaseType(subsystem.Usecase, type1 != null ? TypeTableType.Type1 : TypeTableType.Type4, subsystem.ISOStandard ? Std.ISO : Std.IEC);
           }
       }

       /// <summary>
       /// Stores the element of the use case as its type table 2 or 3 row.
       /// </summary>
       private void SaveElement(object param)
       {
           if (parametersDevice == null || LibraryLocked)
           {
               return;
           }

           Element element = (Element)param;
           object row = LibraryManagerHelper.ConvertSSEToTypeTable(element, DeviceID, LibraryManagerDA.GetSupportedLanguageCodes(1).Values);
           TypeTable2 type2 = row as TypeTable2;
           TypeTable3 type3 = row as TypeTable3;
           LibraryManager libraryManager = new LibraryManager(selectedLibrary);
           if (type2 != null)
           {
               // An element row is not split by standard: the use case's first stored row of the
               // same table is the one updated.
               TypeTable2 stored = LibraryManagerDA.GetAllTypeTable2ByUsecaseId(element.Usecase)?.FirstOrDefault();
               if (stored == null)
               {
                   libraryManager.AddSubSystemElementTypeTable2(type2);
               }
               else
               {
                   type2.Id = stored.Id;
                   LibraryManagerDA.UpdateSubSystemElementTypeTable2(type2);
               }
           }
           else if (type3 != null)
           {
               TypeTable3 stored = LibraryManagerDA.GetAllTypeTable3ByUsecaseId(element.Usecase)?.FirstOrDefault();
               if (stored == null)
               {
                   libraryManager.AddSubSystemElementTypeTable3(type3);
               }
               else
               {
                   type3.Id = stored.Id;
                   LibraryManagerDA.UpdateSubSystemElementTypeTable3(type3);
               }
           }

           // A null conversion stores nothing, and the use case and device are left unchanged.
           if (row != null)
           {
               SaveUsecaseType(element.Usecase, type2 != null ? TypeTableType.Type2 : TypeTableType.Type3, Std.ISOIEC);
           }
       }

       /// <summary>
       /// The use case keeps the kind of its type table; the device gets the standard of the row
       /// (an element row serves both standards).
       /// </summary>
       private void SaveUsecaseType(string usecaseId, TypeTableType type, Std standard)
       {
           Usecase usecase = LibraryManagerDA.GetAllUsecasesByUsecaseId(usecaseId);
           // Only the type-table kind changes: the use case's channel number is written back as
           // read, and its children are written back too, with null stored as empty.
           LibraryManagerDA.UpdateUsecasesChannelNo(usecase.UsecaseId, usecase.ChannelNo, usecase.Children ?? string.Empty, (int)type);
           // Standard bits are only added here, never cleared, so a device keeps every standard it
           // has ever been saved for.
           parametersDevice.SafetyStandard |= (int)standard;
           // The device's kind is written back unchanged, alongside the merged standard.
           LibraryManagerDA.UpdateDeviceIsSubSystem(DeviceID, parametersDevice.IsSubsystem, parametersDevice.SafetyStandard);
           // parametersDevice is the grid's own Device object, so this call and the grid see the
           // merged standard.
           Device_properties.UpdateParentVersion(parametersDevice, selectedLibrary, (Manufacturer)Manufacturer_ListBox.SelectedItem, true);
       }

       private void OnExportClick(object sender, RoutedEventArgs e)
       {
           if (selectedLibrary != null)
           {
               // The export page is given the library and initialized before it is shown.
               Library_Export.Selectedlib = selectedLibrary;
               Library_Export.DRAVEVIOLibraryExportInitialize();
               ShowPage(Library_Export);
           }
       }

       /// <summary>
       /// Updates a library of the first version to the current schema in the language chosen for
       /// its texts.
       /// </summary>
       private void OnUpdateClick(object sender, RoutedEventArgs e)
       {
           // The library is captured now; the update still targets it even if the selection
           // changes while the language panel is open.
           LibraryMetaData library = selectedLibrary;
           if (library != null && IsOldLibrary(library))
           {
               ChooseLanguage(LibraryLanguages.LibraryLanguages.AvailableLanguages, code =>
               {
                   try
                   {
                       // The file is updated to schema "1.1" in the chosen language. Re-running
                       // the selection handler then no longer treats the library as old and lists
                       // its manufacturers, and its attachments are updated after that.
                       new Upgrade().UpgradeLibrary(LibraryFile(library), code, "1.1");
                       Library_ComboBox_SelectionChanged(null, null);
                       DRAVEVIOLibraryAttachmentUpgrade.UpgradeSelectedLibAttachments(code);
                   }
                   catch (UpgradeFailedException ex)
                   {
                       // Only UpgradeFailedException is caught and shown; any other exception
                       // propagates.
                       MessageBox.Show(ex.Message, Localization.Caption);
                   }
               });
           }
       }

       /// <summary>
       /// Imports a VDMA 66413 file or an Excel template as a new library, in the language chosen
       /// for it.
       /// </summary>
       private void OnClick_Import(object sender, RoutedEventArgs e)
       {
           Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { Filter = Localization.Export_commonFileFilter + " (.xml)|*.xml|Excel (.xls, .xlsx)|*.xls;*.xlsx" };
           if (dialog.ShowDialog() != true)
           {
               return;
           }

           string file = dialog.FileName;
           // The extension test ignores case. Any other chosen file is treated as an Excel
           // template.
           if (file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
           {
               ObservableCollection<string> languages = new ObservableCollection<string>();
               string name = string.Empty, version = string.Empty;
               bool locked = false;
               ImportUniversalLib import = new ImportUniversalLib();
               // The XML import fills the languages found in the file, and the panel is shown only
               // when parsing succeeded; name, version and locked are read into locals but not
               // used further here.
               if (import.importfromXML(file, languages, ref name, ref version, ref locked))
               {
                   ChooseLanguage(LibraryLanguages.LibraryLanguages.CreateLibraryLanguageObjects(languages), code => import.OnClickLanguageok(code, Library_Properties));
               }
           }
           else
           {
               // The Excel import is given the current library list and may choose from all
               // available languages.
               ImportExcelLib import = new ImportExcelLib { LibraryList = (ObservableCollection<LibraryMetaData>)Library_ComboBox.ItemsSource };
               ChooseLanguage(LibraryLanguages.LibraryLanguages.AvailableLanguages, code => import.importFromExcel(file, code, Library_Properties));
           }
       }

       private void ChooseLanguage(IList<LibraryLanguage> languages, Action<string> chosen)
       {
           // Only the latest action is kept; a cancelled choice is simply replaced next time.
           languageChosen = chosen;
           // The first language is preselected; with no languages the code stays null and OK does
           // nothing.
           LanguageSelection_Panel.DataContext = new LibraryLanguageSelectionVM { AvailableLanguages = languages, LanguageCode = languages == null || languages.Count == 0 ? null : languages[0].LanguageCode };
           ShowPage(LanguageSelection_Panel);
       }

       private void OnClick_LanguageOk(object sender, RoutedEventArgs e)
       {
           string code = ((LibraryLanguageSelectionVM)LanguageSelection_Panel.DataContext).LanguageCode;
           // Without a chosen code, OK leaves the panel open.
           if (!string.IsNullOrEmpty(code))
           {
               ShowPage(null);
               // A wait cursor is shown while the action runs, and the libraries are reloaded
               // afterwards so an imported or updated library appears.
               Mouse.OverrideCursor = Cursors.Wait;
               languageChosen(code);
               Mouse.OverrideCursor = null;
               LoadLibraries();
           }
       }

       private void OnClick_LanguageCancel(object sender, RoutedEventArgs e)
       {
           ShowPage(null);
       }

       /// <summary>
       /// Changes the entry of a library in the library list.
       /// </summary>
       internal static void UpdateLibraryList(string libraryFileName, Action<LibraryMetaData> change)
       {
           string mostRecent;
           // The list file is read afresh instead of using the combo box's collection. The change
           // is applied only to the first entry with this file name, and the file is saved with
           // the same most recent library; when there is no such entry, nothing is written.
           ObservableCollection<LibraryMetaData> libraries = LibraryManagerDA.GetAllLibraries(out mostRecent);
           LibraryMetaData entry = libraries == null ? null : libraries.FirstOrDefault(lib => lib.LibraryFileName == libraryFileName);
           if (entry != null)
           {
               change(entry);
               SaveLibraryList(libraries, mostRecent);
           }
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
           // The log sits directly in the application folder.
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
           // A library id of 1 turns into the prefix "1" here.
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
               // The list entry goes first; if deleting the file or folder then fails, the entry
               // is already gone and the error is only logged.
               RemoveCurrentLibraryFromXML(lib.LibraryID.ToString(CultureInfo.InvariantCulture), lib.LibraryName);
               string path = GetDBPath() + lib.LibraryFileName;
               // The SQL connection is closed before the file is deleted, so the open connection
               // does not hold the file.
               LibraryManagerDA.SqlConnectionClose();
               File.Delete(path + "." + Localization.Export_abbExtension);
               if (Directory.Exists(path))
               {
                   // The folder of icons and attachments is deleted recursively.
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

           // An entry must match both id and name, and only the first match is removed.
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
           // The list file name comes from the FSDTLibraryXmlFile app setting and is placed in the
           // library folder.
           string listFile = GetDBPath() + ConfigurationManager.AppSettings["FSDTLibraryXmlFile"];
           Libraries libraries = new Libraries();
           // Entries keep the order of the given collection.
           foreach (LibraryMetaData lib in libraryList)
           {
               libraries.AddLibrary(lib);
           }

           // With an empty most-recent value, no MostRecent element is set; otherwise it holds the
           // file name and that name with the library extension.
           if (!string.IsNullOrEmpty(mostRecent))
           {
               libraries.mostRect = new MostRecent { LibraryName = mostRecent + "." + Localization.Export_abbExtension, LibraryFileName = mostRecent };
           }

           LibraryManagerDA.CreateNewLibrary(listFile, libraries);
       }
    }
}
