/*
 * Drives the online-update dialog by walking the current project and building one UpdateOnlineItem
 * for each library-based subsystem or element that has a newer device version. FindUpdates fills
 * UpdatableItems and sets the found/not-found flags that the view binds to. Checking items,
 * directly or through AllChecked, marks them; Close applies every checked item and reports through
 * the Notifier whether any component changed, and Cancel reports no change.
 */
namespace EVRIVIK.Project.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Input;
    using Model;
    using Common;
    using Controller;
    using Library.Model;
    using Utilities;

    /// <summary>
    /// ViewModel for updating library components of the current project
    /// </summary>
    public class UpdateOnlineViewModel : ViewModelBase
    {
        private RelayCommand close;
        private RelayCommand cancel;
        private bool allChecked;
        private bool noUpdatesfound;
        private bool updatesfound = true;
        private ObservableCollection<UpdateOnlineItem> updatableItems;
        private bool showAllVersions;

        #region Properties
        public bool AllChecked
        {
            get
            {
                return this.allChecked;
            }
            set
            {
                if (this.allChecked != value)
                {
                    this.allChecked = value;
                    OnPropertyChanged("AllChecked");
                    // The new state is pushed to every item, each raising its own IsChecked
                    // change.
                    this.UpdateItemsCheck();
                }
            }
        }
        
        public ObservableCollection<UpdateOnlineItem> UpdatableItems
        {
            get
            {
                if (this.updatableItems == null)
                {
                    this.updatableItems = new ObservableCollection<UpdateOnlineItem>();
                }

                return this.updatableItems;
            }
        }

        public bool NoUpdatesfound
        {
            get
            {
                return this.noUpdatesfound;
            }
            set
            {
                if (this.noUpdatesfound != value)
                {
                    this.noUpdatesfound = value;
                    this.OnPropertyChanged("NoUpdatesfound");
                    // Updatesfound is kept as the negation of NoUpdatesfound; it starts true, so
                    // the updates view shows until a search finds nothing.
                    this.Updatesfound = this.noUpdatesfound ? false : true;
                }
            }
        }

        public bool Updatesfound
        {
            get
            {
                return this.updatesfound;
            }
            set
            {
                if (this.updatesfound != value)
                {
                    this.updatesfound = value;
                    this.OnPropertyChanged("Updatesfound");
                }
            }
        }

        public bool ShowAllVersions
        {
            get { return showAllVersions; }
            set
            {
                if (this.showAllVersions != value)
                {
                    this.showAllVersions = value;
                    // Items read IsAllVersions only while UpdateItemDetails runs, so the list is
                    // cleared and rebuilt; this also drops any checked state.
                    this.updatableItems.Clear();
                    this.FindUpdates();
                    this.OnPropertyChanged("ShowAllVersions");
                }
            }
        }
        /// <summary>
        /// Gets Close
        /// </summary>
        public ICommand Close
        {
            get
            {
                return this.close ?? (this.close = new EVRIVIK.Project.Common.RelayCommand(param => this.UpdateComponents()));
            }
        }

        /// <summary>
        /// Gets Cancel
        /// </summary>
        public ICommand Cancel
        {
            get
            {
                return this.cancel ?? (this.cancel = new EVRIVIK.Project.Common.RelayCommand(param => CancelUpdate()));
            }
        }
        #endregion

        #region Command Methods

        /// <summary>
        /// Updates the checked components and hides the View
        /// </summary>
        private void UpdateComponents()
        {
            var isdeviceupdated = false;
            foreach (var item in this.UpdatableItems)
            {
                if (item.IsChecked)
                {
                    // The non-short-circuit OR still runs every checked item after one succeeds,
                    // and the result is true if any update changed its component.
                    isdeviceupdated |= item.UpdateItem();
                }
            }

            // The hide message carries whether any device was updated.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.HideUpdateOnline, isdeviceupdated);
        }

        /// <summary>
        /// Hide the View
        /// </summary>
        private static void CancelUpdate()
        {
            // Hides the dialog and reports that nothing changed.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.HideUpdateOnline, false);
        }
        #endregion

        /// <summary>
        /// Appends to UpdatableItems, so callers clear the list first, as ShowAllVersions does;
        /// with no current project nothing is searched and the flags stay as they are.
        /// </summary>
        internal void FindUpdates()
        {
            var currentproject = ProjectController.GetInstance.CurrentProject;
            if (currentproject != null)
            {
                var isoStandard = currentproject.ProjectStandard == Standard.ISO13849_1;
                
                foreach (EVRIVIK.Model.Zone zone in currentproject.Zones)
                {
                    foreach (EVRIVIK.Model.SafetyFunction sfunc in zone.SafetyFunctions)
                    {
                        foreach (EVRIVIK.Model.Subsystem sysitem in sfunc.Subsystems)
                        {
                            UpdateOnlineItem item;
                            // A library subsystem is offered as a whole, and its channels are not
                            // searched; otherwise each library element in each of its channels
                            // gets its own item.
                            if (sysitem.FromLib)
                            {

                                item = new UpdateOnlineItem(sysitem);
                                item.Name = sysitem.DisplayName;
                                item.IsoStandard = isoStandard;
                            
                                string name;
                                string version;
                                string file;
                            // The details text joins the library name, the value returned from
                            // parsing DeviceLibrary, the device name and the use-case name,
                            // separated by " /".
                            item.LibraryDetails = sysitem.DeviceLibraryName + LibraryManagerHelper.GetLibraryVersionFromName(sysitem.DeviceLibrary, out name, out version, out file) + " /" + sysitem.DeviceName + " /" + sysitem.UsecaseName;
                                item.IsAllVersions = this.ShowAllVersions;
                                var upditem = item;
                                // Items with no newer library or no offered version are dropped.
                                if (upditem.UpdateItemDetails())
                                {
                                    this.UpdatableItems.Add(upditem);
                                }
                            }
                            else
                            {
                                foreach (EVRIVIK.Model.Channel channel in sysitem.Channels)
                                {
                                    foreach (EVRIVIK.Model.Element eleitem in channel.Elements)
                                    {
                                        if (!eleitem.FromLib)
                                        {
                                            continue;
                                        }
                                        item = new UpdateOnlineItem(eleitem);
                                        item.Name = eleitem.DisplayName + ", " + eleitem.DeviceManufacturer + ", " + eleitem.DeviceName;
                                        item.IsoStandard = isoStandard;
                                     
                                        string name;
                                        string version;
                                        string file;
                                item.LibraryDetails = eleitem.DeviceLibraryName + LibraryManagerHelper.GetLibraryVersionFromName(eleitem.DeviceLibrary, out name, out version, out file) + " /" + eleitem.DeviceName + " /" + eleitem.UsecaseName;
                                        item.IsAllVersions = this.ShowAllVersions;
                                        var updelement = item;
                                        if (updelement.UpdateItemDetails())
                                        {
                                            this.UpdatableItems.Add(updelement);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Both flag states are set explicitly, so a rebuild after ShowAllVersions can
                // switch the view either way.
                if (this.UpdatableItems.Count == 0)
                {
                    this.NoUpdatesfound = true;
                }
                else
                {
                    this.NoUpdatesfound = false;
                }
            }
        }
        private void UpdateItemsCheck()
        {
            foreach (var item in this.UpdatableItems)
            {
                item.IsChecked = this.allChecked;
            }
        }
    }
}
