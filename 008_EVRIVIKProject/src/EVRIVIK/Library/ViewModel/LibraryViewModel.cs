/*
 * Keeps the library panel's lists in step with the library data store: the list of libraries, the
 * manufacturers of the chosen library, and a category, subgroup and device tree for the chosen
 * manufacturer. Choosing a library fills the manufacturers and picks the first one. Choosing a
 * manufacturer builds the full tree in AllCategories, and filtering copies the matching devices
 * into VMCategories, which is what the panel shows. Notifier messages drive reloads when the
 * safety standard changes, a library is closed, something is added to a library, or a tree node is
 * expanded or collapsed. Expand state is written back to the full tree so that each rebuilt
 * filtered tree can copy it again.
 */
#region Using directives

using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EVRIVIK.Controller;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.View;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Utilities;
using EVRIVIK.Library.Model;
using Category = EVRIVIK.Library.Model.Category;


#endregion

namespace EVRIVIK.Library.ViewModel
{
    public class LibraryViewModel : ViewModelBase
    {
        #region fields

        /// <summary>
        /// The list is refilled in place with Clear and Add, so anything bound to it keeps the same
        /// collection instance.
        /// </summary>
        private ObservableCollection<LibraryMetaData> libraries = new ObservableCollection<LibraryMetaData>();

        /// <summary>
        /// A null value means no library is chosen, but the property getter replaces null with an
        /// empty LibraryMetaData, so after any read this field is non-null.
        /// </summary>
        LibraryMetaData selectedLibItem;

        Manufacturer selectedManufItem;

        ObservableCollection<Manufacturer> manufacturers = new ObservableCollection<Manufacturer>();

        /// <summary>
        /// This is the tree the panel shows. addFilteredCategories rebuilds it from
        /// allCategoriesViewModel, making new category and subgroup nodes that hold the same Device
        /// objects.
        /// </summary>
        ObservableCollection<CategoryViewModel> filteredCategoriesViewModel = new ObservableCollection<CategoryViewModel>();

        /// <summary>
        /// A scratch list of subgroups: updateOnManufacturerChange fills a fresh instance for each
        /// category, and addFilteredCategories only resets it.
        /// </summary>
        ObservableCollection<SubgroupViewModel> subgroupsViewModel = new ObservableCollection<SubgroupViewModel>();

        /// <summary>
        /// The full tree for the chosen manufacturer, before the standard and option filters.
        /// Filtering reads from it, and it keeps the expand state that updateNodeState copies onto
        /// filtered nodes.
        /// </summary>
        ObservableCollection<CategoryViewModel> allCategoriesViewModel = new ObservableCollection<CategoryViewModel>();

        /// <summary>
        /// The panel starts collapsed, while isLibCollapsed starts at the default Visibility value
        /// (Visible) until the IsLibPanelOpen setter first changes them together.
        /// </summary>
        private Visibility isLibOpen = Visibility.Collapsed;

        /// <summary>
        /// After each rebuild this list starts with the Name and Product Code options. Subsystem
        /// and Elements entries are then added only when a device of that kind is present.
        /// </summary>
        ObservableCollection<LibraryFilterOptionViewModel> filterOptions = new ObservableCollection<LibraryFilterOptionViewModel>();

        /// <summary>
        /// Used as a wildcard pattern against device names or part numbers when the Name or Product
        /// Code option is checked.
        /// </summary>
        string filterText = string.Empty;
        RelayCommand filterCommand;
        RelayCommand clearFilterCommand;
        RelayCommand libraryManagerClicked;
        RelayCommand libraryClicked;
        Visibility isLibCollapsed;

        EVRIVIK.Model.Project proj;
        ProjectController pc;
        /// <summary>
        /// Zero lets devices of every safety standard through. Otherwise it holds the current
        /// project's ProjectStandard as an int.
        /// </summary>
        int selectedstandard = 0;
        bool isFilterTextEnabled = false;
        /// <summary>
        /// Set when the project's standard changes, so that the next addFilteredCategories call
        /// rebuilds the filter options from the devices that still pass. It is reset at the end of
        /// that call.
        /// </summary>
        bool isFilterOptionChanged = false;
        /// <summary>
        /// Becomes true the first time SelectedLibItem changes. Until then,
        /// updateOnListOfLibrariesChanged refreshes the list without selecting a library again.
        /// </summary>
        bool isLibPanelUpdated = false;

        #endregion fields

        #region constructor
        /// <summary>
        /// LibraryViewModel constructor
        /// </summary>
        /// <param name="isLibMgmtEnabled">Bool</param>
        public LibraryViewModel(bool isLibMgmtEnabled)
        {
            // Each message is routed to a private handler. The handlers that need the message
            // payload receive param.
            Notifier.Instance.Register(param => this.standardChanged(), EVRIVIKMessages.SafetyStandard);
            Notifier.Instance.Register(param => this.expandLibTree(param), EVRIVIKMessages.LibraryTree);
            Notifier.Instance.Register(param => this.filterOpetionChanged(), EVRIVIKMessages.FilterOption);
            Notifier.Instance.Register(param => this.updateOnListOfLibrariesChanged(), EVRIVIKMessages.LibraryClosed);
            Notifier.Instance.Register(param => this.updateExpandCollapseState(param), EVRIVIKMessages.LibTreecollapseExpand);
            Notifier.Instance.Register(param => this.updateOnListOnAddToLibrary(param), EVRIVIKMessages.UpdateLibrary, true);
            // proj is captured here and refreshed in standardChanged, and selectedstandard stays 0
            // until that handler first runs.
            pc = ProjectController.GetInstance;
            proj = pc.CurrentProject;
            IsLibMgmtEnabled = isLibMgmtEnabled;

            Notifier.Instance.Register(param => this.Updateliblist(), EVRIVIKMessages.NotifyLibvmforliblist, true);
        }



        #endregion constructor

        #region private functions
        /// <summary>
        /// This function update the library list based on logged-in user
        /// </summary>
        private void Updateliblist()
        {
            string errorMsg;
            // A null result leaves the current list untouched, while an empty result clears it.
            // The error text is not used.
            ObservableCollection<LibraryMetaData> libmd = LibraryManagerDA.GetAllLibraries(out errorMsg);
            if (libmd == null)
            {
                return;
            }
            libraries.Clear();
            if (libmd.Count > 0)
            {
                foreach (LibraryMetaData item in libmd)
                {
                    libraries.Add(item);
                }
                // Versions are arranged on the bound collection after it has been refilled.
                LibraryManagerHelper.ArrangeLibraryVersions(libraries, true);               
            }
        }
        #endregion private functions

        #region public properties

        /// <summary>
        /// Gets libraries
        /// </summary>
        public ObservableCollection<LibraryMetaData> Libraries
        {
            get
            {             
                return libraries;
            }
        }

        /// <summary>
        /// Gets manufautures
        /// </summary>
        public ObservableCollection<Manufacturer> Manufacturers
        {
            get
            {
                return manufacturers;
            }
        }

        /// <summary>
        /// Gets filteredCategories
        /// </summary>
        public ObservableCollection<CategoryViewModel> VMCategories
        {
            get
            {

                return filteredCategoriesViewModel;
            }
        }

        /// <summary>
        /// Gets all categories
        /// </summary>
        public ObservableCollection<CategoryViewModel> AllCategories
        {
            get
            {
                return allCategoriesViewModel;
            }
        }

        /// <summary>
        /// Gets FilterOptions
        /// </summary>
        public ObservableCollection<LibraryFilterOptionViewModel> FilterOptions
        {
            get
            {
                return filterOptions;
            }
        }

        /// <summary>
        /// Gets or sets isFilter enabled
        /// </summary>
        public bool IsFilterTextEnabled
        {
            get
            {
                return isFilterTextEnabled;
            }
            set
            {
                isFilterTextEnabled = value;
                OnPropertyChanged("IsFilterTextEnabled");

            }
        }

        /// <summary>
        /// Gets or sets filter text
        /// </summary>
        public string FilterText
        {
            get
            {
                return filterText;
            }

            set
            {
                filterText = value;
                OnPropertyChanged("FilterText");

            }
        }
        /// <summary>
        /// Gets or sets selected library item
        /// </summary>
        public LibraryMetaData SelectedLibItem
        {
            get
            {
                // Bindings never see null here. Reading this property also makes later null checks
                // on selectedLibItem succeed.
                if (selectedLibItem == null)
                {
                    selectedLibItem = new LibraryMetaData();
                }

                return selectedLibItem;
            }
            set
            {
                // Setting the same item again does nothing, so no reload and no notifications
                // happen.
                if (selectedLibItem != value)
                {
                    // Also set when the selection becomes null, which lets later library-list
                    // refreshes choose a library again.
                    isLibPanelUpdated = true;
                    selectedLibItem = value;
                    OnPropertyChanged("SelectedLibItem");
                    if (libraries != null && selectedLibItem != null)
                    {
                        // The static file and library names are assigned before the manufacturer
                        // list is reloaded from LibraryManagerDA.
                        LibraryManagerDA.LibraryFileName = selectedLibItem.LibraryFileName;
                        LibraryManagementWindow.LibraryName = selectedLibItem.LibraryName;
                        updateOnLibraryChanged();
                        // updateOnLibraryChanged may have set selectedManufItem directly through
                        // the property chain, so its binding is refreshed here.
                        this.OnPropertyChanged("SelectedManufItem");
                    }
                    else if (selectedLibItem == null)
                    {
                        // With no library, both trees and the manufacturers are emptied. The
                        // filter options and the chosen manufacturer are left as they were.
                        this.manufacturers.Clear();
                        this.VMCategories.Clear();
                        this.AllCategories.Clear();
                    }
                }

            }

        }


        /// <summary>
        /// Gets or sets server item
        /// </summary>
        public Manufacturer SelectedManufItem
        {
            get
            {
                // Like SelectedLibItem, a missing manufacturer is replaced with an empty one so
                // bindings and updateOnListOnAddToLibrary always get an object.
                if (selectedManufItem == null)
                {
                    selectedManufItem = new Manufacturer();
                }

                return selectedManufItem;
            }
            set
            {
                // Setting null stores it without raising a notification or rebuilding. Setting a
                // new non-null manufacturer clears the visible tree and rebuilds both trees.
                if (selectedManufItem != value)
                {
                    selectedManufItem = value;
                    if (selectedManufItem != null)
                    {
                        if (filteredCategoriesViewModel != null)
                        {
                            this.filteredCategoriesViewModel.Clear();
                            updateOnManufacturerChange();
                        }
                        OnPropertyChanged("SelectedManufItem");
                    }
                }
            }

        }

        /// <summary>
        /// Gets or sets is library panel open
        /// </summary>
        public Visibility IsLibPanelOpen
        {
            get
            {
                return isLibOpen;
            }
            set
            {
                if (isLibOpen != value)
                {
                    isLibOpen = value;
                    // Any value other than Collapsed, including Hidden, maps to Visible for the
                    // collapsed-state property.
                    this.IsLibPanelCollapsed = isLibOpen == Visibility.Collapsed ? Visibility.Collapsed : Visibility.Visible;
                    OnPropertyChanged("IsLibPanelOpen");
                }
            }
        }

        /// <summary>
        /// Gets or sets is library panel collapsed
        /// </summary>
        public Visibility IsLibPanelCollapsed
        {
            get
            {
                return this.isLibCollapsed;
            }
            set
            {
                this.isLibCollapsed = value;
                OnPropertyChanged("IsLibPanelCollapsed");
                // LibraryTreeCollapsed is broadcast on every set, even when the value did not
                // change: false when the panel is collapsed, true otherwise.
                if (IsLibPanelCollapsed == Visibility.Collapsed)
                {
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.LibraryTreeCollapsed, false);
                }
                else
                {
                   Notifier.Instance.NotifyChange(EVRIVIKMessages.LibraryTreeCollapsed, true);
                }
            }
        }

        bool _isLibMgmtEnabled;

        /// <summary>
        /// Gets or sets is library management button
        /// </summary>
        public bool IsLibMgmtEnabled
        {
            get
            {

                return _isLibMgmtEnabled;
            }
            set
            {
                // The change is raised only for a real change, so the constructor's assignment
                // notifies only when it is true.
                if (_isLibMgmtEnabled != value)
                {
                    _isLibMgmtEnabled = value;
                    OnPropertyChanged("IsLibMgmtEnabled");
                }
            }
        }

        #endregion public properties

        #region commands

        /// <summary>
        /// for filter button click
        /// </summary>
        public ICommand FilterCommand
        {
            get
            {
                // Each command is created on first read and cached, so bindings always get the
                // same instance.
                if (filterCommand == null)
                {
                    filterCommand = new RelayCommand(param => this.FilterClicked());
                }

                return filterCommand;
            }
        }

        /// <summary>
        /// for clear button command 
        /// </summary>
        public ICommand ClearFilterCommand
        {
            get
            {
                if (clearFilterCommand == null)
                {
                    clearFilterCommand = new RelayCommand(param => this.clearFilterClicked());
                }

                return clearFilterCommand;
            }
        }


        /// <summary>
        /// for Library open and Library Manager open button
        /// </summary>
        public ICommand LibraryManagerClicked
        {
            get
            {
                if (libraryManagerClicked == null)
                {
                    libraryManagerClicked = new RelayCommand(param => openLibraryManager());
                }

                return libraryManagerClicked;
            }
        }

        /// <summary>
        /// for Library Open
        /// </summary>
        public ICommand LibraryClicked
        {
            get
            {
                if (libraryClicked == null)
                {
                    libraryClicked = new RelayCommand(param => this.openLibrary());
                }

                return libraryClicked;
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// filter button
        /// </summary>
        private void FilterClicked()
        {
            // cnt counts the options actually applied. A checked Name or Product Code option is
            // skipped while the filter text is empty, because it needs a pattern. For example,
            // with only Name checked and empty text, cnt stays 0 and every device passing the
            // standard filter is shown.
            int cnt = 0;
            filteredCategoriesViewModel.Clear();
            foreach (LibraryFilterOptionViewModel item in this.FilterOptions)
            {
                if (item.IsChecked)
                {
                    if (!string.IsNullOrEmpty(filterText) || item.Option.Equals(Localization.LIB_Subsystem) || item.Option.Equals(Localization.LIB_Elements))
                    {
                        // When several options are applied, their results are merged, because
                        // addFilteredCategories reuses existing nodes by name and skips devices
                        // already present. The result is the union of the matches.
                        addFilteredCategories(item);
                        cnt++;
                    }
                }
            }
            if (cnt == 0)
            {

                addFilteredCategories(null);
            }
            // Devices are sorted before expand state is copied from the full tree onto the new
            // filtered nodes.
            arrangeFilteredCategories();
            updateNodeState();

        }

        /// <summary>
        /// To update on safety standard change
        /// </summary>
        private void standardChanged()
        {
            // The project is read again because the standard belongs to the current project, which
            // may have changed since construction.
            proj = pc.CurrentProject;
            if (proj != null)
            {
                // Only a real change of standard flags the options for rebuilding and disables the
                // text box. Losing the project only resets the standard to 0.
                if (selectedstandard != (int)proj.ProjectStandard)
                {
                    isFilterOptionChanged = true;
                    IsFilterTextEnabled = false;
                }
                this.selectedstandard = (int)proj.ProjectStandard;

            }
            else
                selectedstandard = (int)0;

            // After a standard change the visible tree is rebuilt unfiltered, ignoring any options
            // that were checked.
            filteredCategoriesViewModel.Clear();
            addFilteredCategories(null);
            arrangeFilteredCategories();
            updateNodeState();
        }

        /// <summary>
        /// To add filtered Categories
        /// </summary>
        /// <param name="filtervm">LibraryFilterOptionViewModel</param>
        private void addFilteredCategories(LibraryFilterOptionViewModel filtervm)
        {
            // Builds the visible tree by walking the full tree and copying devices that pass both
            // the standard test and the given option. A null option means no option filter.
            this.subgroupsViewModel = new ObservableCollection<SubgroupViewModel>();
            CategoryViewModel catVM;
            SubgroupViewModel grpVM;
            bool isCat;
            bool isgroup;

            if (isFilterOptionChanged)
            {
                // On a standard change the options are reset to Name and Product Code. Subsystem
                // and Elements are added back below only for devices that pass.
                this.FilterOptions.Clear();
                LibraryFilterOptionViewModel libFilterOption = new LibraryFilterOptionViewModel();
                libFilterOption.IsChecked = false;
                libFilterOption.Option = Localization.LIB_Name;
                filterOptions.Add(libFilterOption);

                libFilterOption = new LibraryFilterOptionViewModel();
                libFilterOption.Option = Localization.LIB_ProductCode;
                filterOptions.Add(libFilterOption);
            }

            foreach (CategoryViewModel cvm in this.AllCategories)
            {
                isCat = false;
                // Categories are matched by name, so repeated calls, one for each checked option,
                // add to the same visible nodes instead of duplicating them.
                catVM = filteredCategoriesViewModel.FirstOrDefault(x => x.Name.Equals(cvm.Name));
                if (catVM == null)
                {
                    catVM = new CategoryViewModel();
                    catVM.Name = cvm.Name;
                    isCat = true;
                }

                subgroupsViewModel.Clear();

                foreach (SubgroupViewModel svm in cvm.Groups)
                {
                    isgroup = false;
                    // Within a category, subgroups are matched by name, and a new subgroup copies
                    // both the name and the ID that the expand-state code keys on.
                    grpVM = catVM.Groups.FirstOrDefault(x => x.Name.Equals(svm.Name));
                    if (grpVM == null)
                    {
                        grpVM = new SubgroupViewModel();
                        grpVM.Name = svm.Name;
                        grpVM.ID = svm.ID;
                        isgroup = true;
                    }
                    foreach (Device dev in svm.Devices)
                    {
                        // A device passes if its SafetyStandard is 3, equals the project's
                        // standard, or if no standard is set. For example, with selectedstandard
                        // 1, devices with 1 or 3 stay and devices with 2 are dropped.
                        if (dev.SafetyStandard == 3 || dev.SafetyStandard == this.selectedstandard || selectedstandard == 0)
                        {
                            if (isSelectable(filtervm, dev))
                            {
                                if (dev.IsSubsystem != 4) //not to display sil module
                                {
                                    // The DeviceId check prevents a device matched by two options
                                    // from appearing twice in one subgroup.
                                    if (grpVM.Devices.FirstOrDefault(x => x.DeviceId == dev.DeviceId) == null)
                                    {
                                        grpVM.Devices.Add(dev);

                                        if (isFilterOptionChanged)
                                        {
                                            updateFilterOptions(dev);
                                        }
                                    }
                                }
                            }
                        }

                    }
                    // Only a newly made subgroup that received devices is attached, because an
                    // existing one already sits in catVM. A new category is added to the visible
                    // list once, on its first attached subgroup, so categories with no matching
                    // devices never appear.
                    if (grpVM.Devices.Count > 0 & isgroup)
                    {
                        catVM.Groups.Add(grpVM);
                        if (isCat)
                        {
                            filteredCategoriesViewModel.Add(catVM);
                            isCat = false;
                        }
                    }
                }


            }

            // Only the first pass after a standard change rebuilds the options.
            isFilterOptionChanged = false;

        }

        /// <summary>
        /// To clear Filter
        /// </summary>
        public void clearFilterClicked()
        {
            // Unchecks every option and clears the text through the property so the text box
            // updates. The tree is then rebuilt unfiltered.
            this.filteredCategoriesViewModel.Clear();
            foreach (LibraryFilterOptionViewModel filteroption in this.FilterOptions)
            {
                filteroption.IsChecked = false;
            }
            FilterText = string.Empty;
            addFilteredCategories(null);
            arrangeFilteredCategories();
            updateNodeState();

        }

        /// <summary>
        /// To arrange filtered Categories
        /// </summary>
        private void arrangeFilteredCategories()
        {
            // Each visible subgroup's devices are sorted by DeviceName. Categories and subgroups
            // keep their build order.
            foreach (CategoryViewModel catvm in filteredCategoriesViewModel)
            {
                foreach (SubgroupViewModel grp in catvm.Groups)
                {

                    IOrderedEnumerable<Device> lstDevices = grp.Devices.OrderBy(item => item.DeviceName);
                    ObservableCollection<Device> orderedDevices = new ObservableCollection<Device>();

                    // The sorted sequence is copied into a separate list first, because OrderBy
                    // runs lazily over grp.Devices and would see an empty source after Clear.
                    foreach (Device item in lstDevices)
                    {
                        orderedDevices.Add(item);
                    }

                    grp.Devices.Clear();

                    foreach (Device dev in orderedDevices)
                    {
                        grp.Devices.Add(dev);
                    }

                }
            }
        }

        /// <summary>
        /// To select  Categories
        /// </summary>
        /// <param name="lovm">LibraryFilterOptionViewModel</param>
        /// <param name="dev">Device</param>
        private bool isSelectable(LibraryFilterOptionViewModel lovm, Device dev)
        {
            // A null option accepts every device. Name and Product Code match the filter text as a
            // wildcard pattern against DeviceName and PartNumber, Subsystem accepts SS and SSE
            // devices, Elements accepts Element devices, and any other option accepts nothing.
            if (lovm == null)
            {
                return true;
            }
            if (lovm.Option.Equals(Localization.LIB_Name))
            {
                return SCTcommon.MatchWildcardString(this.filterText, dev.DeviceName);

            }
            else if (lovm.Option.Equals(Localization.LIB_ProductCode))
            {
                return SCTcommon.MatchWildcardString(this.filterText, dev.PartNumber);
            }
            else if (lovm.Option.Equals(Localization.LIB_Subsystem))
            {

                if (dev.IsSubsystem == (int)DeviceTypeSubSystem.SS ||
                    dev.IsSubsystem == (int)DeviceTypeSubSystem.SSE)
                {

                    return true;
                }
                else
                    return false;
            }
            else if (lovm.Option.Equals(Localization.LIB_Elements))
            {
                if (dev.IsSubsystem == (int)DeviceTypeSubSystem.Element)
                {

                    return true;
                }
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// To update Library Changed
        /// </summary>
        private void updateOnListOfLibrariesChanged(bool fromAddtoLib = false)
        {
            string err;
            // Same reload as Updateliblist. A null result keeps the current list.
            ObservableCollection<LibraryMetaData> libmd = LibraryManagerDA.GetAllLibraries(out err);
            if (libmd == null)
            {
                return;
            }
            libraries.Clear();
            foreach (LibraryMetaData lmd in libmd)
            {
                this.Libraries.Add(lmd);

            }

            if (libraries != null)
            {
                LibraryManagerHelper.ArrangeLibraryVersions(libraries, true);
                foreach (LibraryMetaData item in libraries)
                {
                    // Finds the library whose file is currently set in LibraryManagerDA.
                    if (item.LibraryFileName.Equals(LibraryManagerDA.LibraryFileName))
                    {
                        // Before the user has chosen a library, a plain list refresh stops here. A
                        // refresh triggered by an add to the library still selects the match.
                        if (!isLibPanelUpdated && !fromAddtoLib)
                        {
                            return;
                        }

                        LibraryManagerDA.LibraryFileName = item.LibraryFileName;
                        LibraryManagementWindow.LibraryName = item.LibraryName;
                        // The setter reloads manufacturers and trees only when this item differs
                        // from the current selection.
                        this.SelectedLibItem = item;
                        break;
                    }
                }

            }
        }      


        /// <summary>
        /// To update list on Add To Library
        /// </summary>
        private void updateOnListOnAddToLibrary(object component)
        {
            // Runs after something is added to a library. A null payload is ignored.
            if (component == null)
            {
                return;
            }
            
                // The library list is refreshed when no library has been chosen yet or the chosen
                // one is not the file LibraryManagerDA currently uses.
                if (!isLibPanelUpdated || !this.SelectedLibItem.LibraryFileName.Equals(LibraryManagerDA.LibraryFileName))
                {
                    updateOnListOfLibrariesChanged(true);
                }

            
            // update list which is already open
            PropertyBase device = component as PropertyBase;
            if (device == null)
            {
                return;
            }

            // ensure a selected manufacturer exists
            Manufacturer manuf = this.SelectedManufItem;

            // get all manufacturers
            ObservableCollection<Manufacturer> mans = LibraryManagerDA.Manufacturers;

            // clear manufacturers and categories
            this.Manufacturers.Clear();
            // Both lists are emptied before refilling, so a null manufacturer list leaves the
            // panel empty.
            this.VMCategories.Clear();
            if (mans != null)
            {
                // populate manufacturers
                foreach (Manufacturer man in mans)
                {
                    this.Manufacturers.Add(man);
                }

                if (manufacturers.Count > 0)
                {
                    // Picks the manufacturer of the added device, so that device's tree is the one
                    // shown.
                    Manufacturer newManf = manufacturers.FirstOrDefault(x => x.ManufaturerId == device.DeviceManufacturerId);
                    if (newManf != null)
                    {
                        // The setter rebuilds only when the manufacturer differs. The explicit
                        // call below still rebuilds both trees when it is already selected.
                        this.SelectedManufItem = newManf;
                        this.updateOnManufacturerChange();
                        int categoryId = 0;
                        int subCategoryId = 0;
                        if (!string.IsNullOrEmpty(device.DeviceCategory))
                        { 
                            // Category and group arrive as numeric ID strings. An empty string
                            // gives 0, and non-numeric text makes int.Parse throw a
                            // FormatException, which is not caught here.
                            categoryId = int.Parse(device.DeviceCategory);
                        }

                        if (!string.IsNullOrEmpty(device.DeviceGroup))
                        {
                            subCategoryId = int.Parse(device.DeviceGroup);
                        }
   

                        // The IDs on the passed object are replaced with names, and the group name
                        // is looked up with the category ID. Later lookups in this method compare
                        // against these names.
                        device.DeviceCategory = LibraryManagerHelper.GetCategoeryNameByID(categoryId, device.DeviceManufacturerId);
                        device.DeviceGroup = LibraryManagerHelper.GetSubGroupNameByID(subCategoryId, categoryId);
                        // select and expand category
                        CategoryViewModel cateBase = VMCategories.FirstOrDefault(x => x.Name.Equals(device.DeviceCategory));
                        if (cateBase != null)
                        {
                            cateBase.SetNodeStateandUpdate(true);
                            // select and expand group
                            SubgroupViewModel grpBase = cateBase.Groups.FirstOrDefault(x => x.Name.Equals(device.DeviceGroup));
                            if (grpBase != null)
                            {
                                grpBase.SetNodeStateandUpdate(true);
                            }
                        }
                    }
                    else
                    {
                        // If the device's manufacturer is not in the list, the first manufacturer
                        // is chosen instead.
                        this.SelectedManufItem = this.manufacturers[0];
                    }
                }

                else
                {
                    // With no manufacturers, the full tree is emptied as well, since the visible
                    // tree was already cleared above.
                    AllCategories.Clear();
                }
            }
            else
            {
                AllCategories.Clear();
            }
        }

        /// <summary>
        /// To update On Library Changed
        /// </summary>
        private void updateOnLibraryChanged()
        {
            // A wait cursor is shown during the reload. The finally block puts back the arrow on
            // every path, and an exception ends the method with whatever was filled so far.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                ObservableCollection<Manufacturer> temppManufacturer = LibraryManagerDA.Manufacturers;
                this.Manufacturers.Clear();
                this.VMCategories.Clear();
                if (temppManufacturer != null)
                {
                    // populate manufacturers

                    foreach (Manufacturer manuf in temppManufacturer)
                    {
                        Manufacturers.Add(manuf);
                    }



                    if (Manufacturers.Count > 0)
                    {
                        // Choosing the first manufacturer through the property triggers the tree
                        // build in updateOnManufacturerChange when it differs from the current
                        // one.
                        this.SelectedManufItem = manufacturers[0];
                    }
                }
                else
                {
                    AllCategories.Clear();
                }
                Mouse.OverrideCursor = Cursors.Arrow;
            }
            catch (Exception)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                return;
            }
            finally
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// To update On Manufacturer Change
        /// </summary>
        private void updateOnManufacturerChange()
        {
            // Both fields are usually non-null, because their getters create empty objects, so
            // this guard mainly stops calls before any selection exists.
            if (selectedLibItem == null || selectedManufItem == null)
            {
                return;
            }

            // Categories are fetched before anything is cleared.
            ObservableCollection<Category> cats = getCateories();
            this.VMCategories.Clear();
            this.AllCategories.Clear();

            ObservableCollection<Subgroup> groups;
            ObservableCollection<Device> devices;
            SubgroupViewModel grpVM;

            if (cats != null)
            {
                // The options are reset to Name and Product Code, then extended with Subsystem or
                // Elements as matching devices are loaded.
                filterOptions.Clear();
                LibraryFilterOptionViewModel lfov = new LibraryFilterOptionViewModel();
                lfov.IsChecked = false;
                lfov.Option = Localization.LIB_Name;
                filterOptions.Add(lfov);

                lfov = new LibraryFilterOptionViewModel();
                lfov.Option = Localization.LIB_ProductCode;
                filterOptions.Add(lfov);
                
                foreach (Category cat in cats)
                {
                    // A new scratch list for each category collects only subgroups that have
                    // devices.
                    this.subgroupsViewModel = new ObservableCollection<SubgroupViewModel>();
                    groups = getSubGroups(cat.CategoryId);

                    if (groups != null)
                    {
                        foreach (Subgroup grp in groups)
                        {
                            // A subgroup with a null device list is skipped, and one with an empty
                            // list never gets a view model added.
                            devices = getDevices(grp.SubgroupId);
                            if (devices != null)
                            {
                                grpVM = new SubgroupViewModel();
                                grpVM.Name = grp.SubgroupName;
                                grpVM.ID = grp.SubgroupId;
                                foreach (Device device in devices)
                                {

                                    // Each device is tagged with its category name and a library
                                    // label. For example, LibraryName "Main" and LibraryVersion
                                    // "1.2" give "Main V1.2".
                                    device.categoryname = cat.CategoryName;
                                    device.Library = this.SelectedLibItem.LibraryName + " V" + SelectedLibItem.LibraryVersion;
                                    // Every device goes into the full tree whatever its standard.
                                    // The standard test applies only to the filter options here
                                    // and to the visible tree in addFilteredCategories.
                                    grpVM.Devices.Add(device);
                                    if (this.selectedstandard == 0 || device.SafetyStandard == 3 || this.selectedstandard == device.SafetyStandard)
                                    {
                                        updateFilterOptions(device);
                                    }
                                }

                                if (grpVM.Devices.Count > 0)
                                {
                                    this.subgroupsViewModel.Add(grpVM);
                                }
                            }

                        }

                        CategoryViewModel catVM = new CategoryViewModel();
                        catVM.Name = cat.CategoryName;
                        // A category with no non-empty subgroups is left out of the full tree.
                        if (this.subgroupsViewModel.Count > 0)
                        {
                            foreach (SubgroupViewModel svm in this.subgroupsViewModel)
                            {
                                catVM.Groups.Add(svm);
                            }
                            this.allCategoriesViewModel.Add(catVM);
                        }

                    }


                }

                // Builds the visible tree from the new full tree, using whichever options are now
                // checked.
                FilterClicked();

                return;
            }
            else
            {
                // With no categories, the filter options are cleared too. Both trees were already
                // emptied above.
                this.filterOptions.Clear();
            }
        }

        /// <summary>
        /// To update Filter Options
        /// </summary>
        /// <param name="dev">Device</param>
        private void updateFilterOptions(Device dev)
        {
            // SS and SSE devices map to the Subsystem option and Element devices to Elements. Any
            // other device maps to no option and adds nothing.
            string option = string.Empty;
            if (dev.IsSubsystem == (int)DeviceTypeSubSystem.SS
                    || dev.IsSubsystem == (int)DeviceTypeSubSystem.SSE)
            {
                option = Localization.LIB_Subsystem;
            }
            else if (dev.IsSubsystem == (int)DeviceTypeSubSystem.Element)
            {
                option = Localization.LIB_Elements;
            }

            // Each option is added only once, unchecked, no matter how many devices map to it.
            LibraryFilterOptionViewModel lovm = this.filterOptions.FirstOrDefault(x => x.Option == option);
            if (lovm == null && !string.IsNullOrEmpty(option))
            {
                lovm = new LibraryFilterOptionViewModel();
                lovm.IsChecked = false;
                lovm.Option = option;
                this.FilterOptions.Add(lovm);
            }

        }

        /// <summary>
        /// To update Filter Option Changed
        /// </summary>
        private void filterOpetionChanged()
        {
            // The filter text box is enabled only when Name or Product Code is checked. For
            // example, with only Elements checked it is disabled.
            bool name = false;
            bool productcode = false;

            foreach (LibraryFilterOptionViewModel item in this.FilterOptions)
            {
                if (item.Option.Equals(Localization.LIB_Name))
                {
                    name = item.IsChecked;
                }

                else if (item.Option.Equals(Localization.LIB_ProductCode))
                {
                    productcode = item.IsChecked;
                }
            }
            IsFilterTextEnabled = productcode || name;
        }

        /// <summary>
        /// To get categories
        /// </summary>
        private ObservableCollection<Category> getCateories()
        {
            // IDs are passed to the data layer as invariant-culture strings, as in the two helpers
            // below.
            return LibraryManagerDA.GetAllCategoriesByManufactureId(this.selectedManufItem.ManufaturerId.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// To get Sub Groups
        /// </summary>
        /// <param name="categoryID">int</param>
        private static ObservableCollection<Subgroup> getSubGroups(int categoryID)
        {
            return LibraryManagerDA.GetAllGroupsByCategoryId(categoryID.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// To get devices
        /// </summary>
        /// <param name="subgrpId">int</param>
        private ObservableCollection<Device> getDevices(int subgrpId)
        {
            // Devices are fetched, their versions arranged, and their icon names turned into full
            // paths, in that order, once for each fetch.
            ObservableCollection<Device> devices = LibraryManagerDA.GetAllDevicesByGroupIdandStatus(subgrpId.ToString(CultureInfo.InvariantCulture));
            LibraryManagerHelper.ArrangeDeviceVersions(devices);
            appendDeviceIcon(devices);
            return devices;
        }

        /// <summary>
        /// To Open Library Manager
        /// </summary>
        private static void openLibraryManager()
        {
            // The static flag is set before the two notifications are sent.
            LibraryManagementWindow.libopen = true;
            Notifier.Instance.NotifyChange(EVRIVIKMessages.LibManager, true);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.inLibMgmtWindow, true);
        }

        /// <summary>
        /// To Open Library 
        /// </summary>
        private void openLibrary()
        {
            // Toggles the panel: a collapsed panel opens, an open one collapses.
            if (IsLibPanelOpen == Visibility.Collapsed)
            {
                IsLibPanelOpen = Visibility.Visible;
            }
            else
            {
                IsLibPanelOpen = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Expand Library Tree
        /// </summary>
        /// <param name="obj">object</param>
        private void expandLibTree(object obj)
        {
            // The payload must be a bool. Null is ignored, and any other type makes the cast
            // throw.
            if (obj == null)
            {
                return;
            }
            if ((bool)obj)
            {
                this.IsLibPanelOpen = Visibility.Visible;
            }

            else
            {
                this.IsLibPanelOpen = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// To update expand/collapse state
        /// </summary>
        /// <param name="obj">object</param>
        private void updateExpandCollapseState(object obj)
        {
            if (obj == null)
            {
                return;
            }

            // Only exact types match, not subclasses. The node's expand state is copied into the
            // full tree so it survives the next rebuild of the visible tree.
            if (obj.GetType() == typeof(CategoryViewModel))
            {
                CategoryViewModel catobj = obj as CategoryViewModel;
                // Categories are matched by name, since the visible tree holds copies rather than
                // the same nodes.
                CategoryViewModel catNew = allCategoriesViewModel.FirstOrDefault(x => x.Name.Equals(catobj.Name));

                if (catNew != null)
                {
                    catNew.SetNodeState(catobj.IsTreeExpanded);
                }
            }
            else if (obj.GetType() == typeof(SubgroupViewModel))
            {
                SubgroupViewModel grpobj = obj as SubgroupViewModel;
                SubgroupViewModel grpVM;
                foreach (CategoryViewModel cat in allCategoriesViewModel)
                {

                    // Subgroups are matched by ID across all categories, and the first match wins.
                    grpVM = cat.Groups.FirstOrDefault(x => x.ID == grpobj.ID);
                    if (grpVM != null)
                    {
                        grpVM.SetNodeState(grpobj.IsTreeExpanded);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// To update node state
        /// </summary>
        private void updateNodeState()
        {
            // Each new visible node takes the expand state of its match in the full tree:
            // categories by name, and subgroups by ID within that category.
            CategoryViewModel cvm;
            SubgroupViewModel svm;
            foreach (CategoryViewModel catvm in filteredCategoriesViewModel)
            {

                cvm = this.allCategoriesViewModel.FirstOrDefault(x => x.Name.Equals(catvm.Name));
                if (cvm != null)
                {
                    catvm.IsTreeExpanded = cvm.IsTreeExpanded;

                    foreach (SubgroupViewModel sgvm in catvm.Groups)
                    {
                        svm = cvm.Groups.FirstOrDefault(x => x.ID == sgvm.ID);
                        if (svm != null)
                        {
                            sgvm.IsTreeExpanded = svm.IsTreeExpanded;
                        }
                    }
                }

            }

        }

        

        private void appendDeviceIcon(ObservableCollection<Device> devices)
        {
            // Icon paths are built as dbPath, then the library file name, the manufacturer ID, the
            // device ID and the icon name, joined by backslashes, with no separator added after
            // dbPath. This uses the selected library and manufacturer fields, so it must run after
            // both are set.
            string dbPath = LibraryManagementWindow.GetDBPath();
            string iconFilename = string.Empty;

            if (devices != null)
            {

                foreach (Device dev in devices)
                {
                    string[] subs = dev.Version.Split( new char[]{'.'} );
                    if (subs == null)
                        continue;
                    iconFilename = dbPath + selectedLibItem.LibraryFileName + "\\" + selectedManufItem.ManufaturerId +
                                    "\\" + dev.DeviceId + "\\" + dev.IconFileName;
                    dev.IconFileName = iconFilename;
                }
            }
        }

        #endregion public methods


    }
}
