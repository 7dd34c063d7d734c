/*
 * Builds one row of the online-update dialog for a project subsystem or element that came from a
 * device library, and applies the chosen update to it. UpdateItemDetails must run first:
 * GetLibraries picks the newest matching library file, GetNewVersions collects device versions
 * from it, and selecting the first version makes the VersionSelected setter load that version's
 * use cases through GetNewUsecases. The version and use-case combo selections are the shared state
 * that UpdateItem later reads. It switches on the use case's device type to convert the library's
 * type-table data into the component. It then stamps the new device id, library and version onto
 * the component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace EVRIVIK.Project.ViewModel
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    /// <summary>
    /// View model item for a library component that can be updated
    /// </summary>
    public class UpdateOnlineItem : INotifyPropertyChanged
    {
        private bool isChecked;
        private UpdatedComboItem versionSelected;
        private UpdatedComboItem usecaseSelected;

        private ObservableCollection<UpdatedComboItem> newVersions;
        private ObservableCollection<UpdatedComboItem> newUsecases;

        private EVRIVIK.Project.Common.RelayCommand onVersionChanged;

        /// <summary>
        /// The project object this row updates; UpdateItem writes the converted type-table data and
        /// the new device fields straight into it.
        /// </summary>
        private Model.PropertyBase component;
        /// <summary>
        /// Library files to search for newer device versions, filled by GetLibraries; it holds at
        /// most one file name and stays empty when no suitable library is found.
        /// </summary>
        private Collection<string> LibstoCheck;
        /// <summary>
        /// The component's current device version split into numbers; GetNewVersions compares each
        /// library device version against major, minor and build in that order.
        /// </summary>
        private int major;
        private int minor;
        private int build;
        /// <summary>
        /// Display label "&lt;library name&gt; V&lt;version&gt;" for the library chosen in
        /// GetLibraries, copied into every version item and later onto the updated component.
        /// </summary>
        private string libnameandVersion;

        public UpdateOnlineItem(Model.PropertyBase comp)
        {
            this.component = comp;
            // DeviceVersion must have at least three numeric dot-separated parts, otherwise
            // indexing or Convert.ToInt32 throws; for example "2.1.5" gives major 2, minor 1,
            // build 5.
            var Version = this.component.DeviceVersion.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            this.major = System.Convert.ToInt32(Version[0], System.Globalization.CultureInfo.InvariantCulture);
            this.minor = Convert.ToInt32(Version[1], System.Globalization.CultureInfo.InvariantCulture);
            this.build = Convert.ToInt32(Version[2], System.Globalization.CultureInfo.InvariantCulture);
        }

        #region Properties

        /// <summary>
        /// Set by the view model before UpdateItemDetails; when true, GetNewVersions also offers
        /// versions that are equal to or older than the current one.
        /// </summary>
        public bool IsAllVersions { get; set; }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // Notifies only on a real change, so setting the same value from the "check all"
                // box raises no event.
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        /// <summary>
        /// True when the project standard is ISO 13849-1; it filters devices, use cases and
        /// type-table rows to that standard.
        /// </summary>
        public bool IsoStandard { get; set; }

        public string Name { get; set; }

        public string CurrentVersion { get; set; }

        public string LibraryDetails { get; set; }

        public string UsecaseDetails { get; set; }

        /// <summary>
        /// Changing the version reloads the use cases and preselects the first one, so the use case
        /// shown always belongs to the selected version; if the new version has no use cases, no
        /// use case is selected.
        /// </summary>
        public UpdatedComboItem VersionSelected
        {
            get
            {
                return this.versionSelected;
            }
            set
            {
                if (this.versionSelected != value)
                {
                    this.versionSelected = value;
                    this.OnPropertyChanged("VersionSelected");
                    this.GetNewUsecases();

                    if (this.NewUsecases.Count > 0)
                    {
                        this.UsecaseSelected = this.NewUsecases[0];
                    }
                    else
                    {
                        this.UsecaseSelected = null;
                    }
                }
            }
        }

        public UpdatedComboItem UsecaseSelected
        {
            get
            {
                return this.usecaseSelected;
            }
            set
            {
                if (this.usecaseSelected != value)
                {
                    this.usecaseSelected = value;
                    this.OnPropertyChanged("UsecaseSelected");
                }
            }
        }

        public ObservableCollection<UpdatedComboItem> NewVersions
        {
            get
            {
                if (this.newVersions == null)
                {
                    this.newVersions = new ObservableCollection<UpdatedComboItem>();
                }

                return this.newVersions;
            }
        }

        public ObservableCollection<UpdatedComboItem> NewUsecases
        {
            get
            {
                if (this.newUsecases == null)
                {
                    this.newUsecases = new ObservableCollection<UpdatedComboItem>();
                }

                return this.newUsecases;
            }
        }

        /// <summary>
        /// Lazily created command bound to the version combo; it routes the chosen item through the
        /// VersionSelected setter so the use cases reload.
        /// </summary>
        public System.Windows.Input.ICommand SelectedVersion
        {
            get
            {
                return this.onVersionChanged ?? (this.onVersionChanged = new EVRIVIK.Project.Common.RelayCommand(param => this.VersionChanged(param)));
            }
        }
        #endregion
        #region Command Methods
        private void VersionChanged(object param)
        {
            // A parameter that is not an UpdatedComboItem becomes a null selection.
            this.VersionSelected = param as UpdatedComboItem;
        }
        #endregion

        /// <summary>
        /// Returns true only when a newer library file and at least one offered version were found,
        /// which is the condition for the row to appear in the dialog.
        /// </summary>
        internal bool UpdateItemDetails()
        {
            this.CurrentVersion = "v" + this.component.DeviceVersion;

            // GetLibraries must run before GetNewVersions, which iterates LibstoCheck and would
            // fail on the unset collection.
            this.GetLibraries();

            if (this.LibstoCheck.Count <= 0)
            {
                return false;
            }

            this.GetNewVersions();

            if (this.NewVersions.Count <= 0)
            {
                return false;
            }

            // Selecting the first version through the property setter also loads its use cases and
            // preselects the first one.
            this.VersionSelected = this.NewVersions[0];
            return true;
        }

        private void GetLibraries()
        {
            var errorMessageLibs = string.Empty;
            this.LibstoCheck = new Collection<string>();
            // The error message from loading all libraries is not checked; a null list simply
            // leaves LibstoCheck empty.
            var lstAllLibraries = EVRIVIK.Library.Model.LibraryManagerDA.GetAllLibraries(out errorMessageLibs);
            errorMessageLibs = string.Empty;
            string libname;
            string libVersion;
            string libFile;
            // Splits the component's DeviceLibrary into libname, libVersion and libFile parts;
            // without a libFile part no library is searched and the item is later rejected.
            var result = Common.LibraryManagerHelper.GetLibraryVersionFromName(this.component.DeviceLibrary, out libname, out libVersion, out libFile);

            if (string.IsNullOrEmpty(libFile))
            {
                return;
            }
            
            if (lstAllLibraries != null)
            {
                // libFile must parse as a whole number, otherwise long.Parse throws.
                long fileext = long.Parse(libFile, System.Globalization.CultureInfo.InvariantCulture);
                errorMessageLibs = this.component.DeviceLibraryName;
                // The library must exist under exactly the component's library name; the filter
                // below also accepts names differing only in case.
                if (lstAllLibraries.Where(lib => lib.LibraryName.Equals(this.component.DeviceLibraryName)).FirstOrDefault() == null)
                {
                    return;
                }

                var locmajor = 0;
                var locminor = 0;
                // libname and libVersion are read as the current library's major and minor
                // numbers; if either is missing the baseline stays 0.0, so every library entry
                // counts as newer.
                if (!string.IsNullOrEmpty(libname) && !string.IsNullOrEmpty(libVersion))
                {
                    locmajor = System.Convert.ToInt32(libname, System.Globalization.CultureInfo.InvariantCulture);
                    locminor = System.Convert.ToInt32(libVersion, System.Globalization.CultureInfo.InvariantCulture);
                }

                List<Library.Model.LibraryMetaData> listlibs =
                 lstAllLibraries.Where(lib => lib.LibraryName.Equals(this.component.DeviceLibraryName, StringComparison.OrdinalIgnoreCase)).ToList();
                var filenamestocheck = string.Empty;
                var tempfile = string.Empty;
                foreach (var la in listlibs)
                {
                    // Each library version needs at least two numeric parts.
                    var version = la.LibraryVersion.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                    var dbmajor = System.Convert.ToInt32(version[0], System.Globalization.CultureInfo.InvariantCulture);
                    var dbminor = System.Convert.ToInt32(version[1], System.Globalization.CultureInfo.InvariantCulture);

                    // Keeps the highest major.minor strictly above the moving baseline, while an
                    // entry equal to the baseline is kept in tempfile as a fallback. Example with
                    // baseline 2.1 and entries 2.1, 2.3, 3.0: 2.1 goes to tempfile, 2.3 raises the
                    // baseline, then 3.0 raises it again and its file is chosen.
                    if ((dbmajor > locmajor) || ((dbmajor == locmajor) && (dbminor > locminor)))
                    {
                        locmajor = dbmajor;
                        locminor = dbminor;
                        filenamestocheck = la.LibraryFileName;
                        this.libnameandVersion = this.component.DeviceLibraryName + " V" + la.LibraryVersion;
                    }
                    else if ((dbmajor == locmajor) && (dbminor == locminor))
                    {
                        tempfile = la.LibraryFileName;
                        this.libnameandVersion = this.component.DeviceLibraryName + " V" + la.LibraryVersion;
                    }
                }

                // A strictly newer library wins; otherwise the library at the same version is
                // searched, so newer device versions inside the current library can still be
                // found.
                if (!string.IsNullOrEmpty(filenamestocheck))
                {
                    this.LibstoCheck.Add(filenamestocheck);
                }
                else if (!string.IsNullOrEmpty(tempfile))
                {
                    this.LibstoCheck.Add(tempfile);
                }
            }
        }

        private void GetNewVersions()
        {
            // LibstoCheck holds at most one library, so this loop runs at most once.
            foreach (var lib in this.LibstoCheck)
            {
                Library.Model.Manufacturer fMan = null;
                var lman = Library.Model.LibraryManagerDA.GetAllManufacturer(lib);
                if (lman != null)
                {
                    // The manufacturer is matched by exact name against the component's
                    // DeviceManufacturer.
                    fMan = lman.FirstOrDefault(x => x.ManufacturerName.Equals(this.component.DeviceManufacturer));
                }

                if (fMan == null)
                {
                    // Without a matching manufacturer the search stops and NewVersions stays as it
                    // is, so UpdateItemDetails rejects the item if nothing was added before.
                    return;
                }

                // Devices are looked up by the component's identifier, the project standard, the
                // library file and the manufacturer's id.
                Collection<Library.Model.Device> ldevices =
                                                Library.Model.LibraryManagerDA.GetDevicesByIdentifierandStandard(this.component.DeviceIdentifier, this.IsoStandard, lib, fMan.ManufaturerId);
                if (ldevices.Count > 0)
                {
                    foreach (Library.Model.Device dev in ldevices)
                    {
                        // Device versions need three numeric parts.
                        var version = dev.Version.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                        var currmajor = Convert.ToInt32(version[0], System.Globalization.CultureInfo.InvariantCulture);
                        var currminor = Convert.ToInt32(version[1], System.Globalization.CultureInfo.InvariantCulture);
                        var currbuild = Convert.ToInt32(version[2], System.Globalization.CultureInfo.InvariantCulture);
                        if (!this.IsAllVersions)
                        {
                            // Strictly newer by major, then minor, then build. With a current
                            // version of 2.1.5, the device version 2.1.6 and 3.0.0 are offered,
                            // while 2.1.5 and 2.0.9 are not.
                            if ((currmajor > this.major) ||
                                    ((currmajor == this.major) && (currminor > this.minor)) ||
                                    ((currmajor == this.major) && (currminor == this.minor) && (currbuild > this.build)))
                            {
                            // LibraryName and DeviceType let GetNewUsecases query the right
                            // library for this device; the items keep the order returned by the
                            // data access, and the first one is preselected.
                            this.NewVersions.Add(new UpdatedComboItem()
                            {
                                Id = dev.DeviceId,
                                Name = "v" + dev.Version,
                                LibraryName = lib,
                                DeviceType = dev.IsSubsystem,
                                DeviceVersion = dev.Version,
                                DeviceName = dev.DeviceName + " V" + Common.LibraryManagerHelper.DeviceVersion(dev.Version),
                                LibNameAndVersion = this.libnameandVersion
                            });
                            }
                        }
                        else
                        {
                        this.NewVersions.Add(new UpdatedComboItem()
                        {
                            Id = dev.DeviceId,
                            Name = "v" + dev.Version,
                            LibraryName = lib,
                            DeviceType = dev.IsSubsystem,
                            DeviceVersion = dev.Version,
                            DeviceName = dev.DeviceName + " V" + Common.LibraryManagerHelper.DeviceVersion(dev.Version),
                            LibNameAndVersion = this.libnameandVersion
                        });
                    }
                }
            }
            }
        }

        private void GetNewUsecases()
        {
            // With no version selected, the previous use-case list is left untouched.
            if (this.VersionSelected != null)
            {
                // Clearing first keeps use cases of an earlier version out of the list.
                this.NewUsecases.Clear();
                var lusecases = Library.Model.LibraryManagerDA.GetUsecasesByDeviceIdandProjstandard(this.versionSelected.Id.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                                                                                this.IsoStandard,
                                                                                                                this.versionSelected.DeviceType,
                                                                                                                this.versionSelected.LibraryName);
                if (lusecases != null)
                {
                    if (lusecases.Count > 0)
                    {
                        foreach (Library.Model.Usecase use in lusecases)
                        {
                            // Each use case takes the selected version's library name and its own
                            // DeviceType; UpdateItem switches on that DeviceType to pick the type
                            // table.
                            var item = new UpdatedComboItem()
                            {
                                Id = use.UsecaseId,
                                Name = use.UsecaseName,
                                LibraryName = this.VersionSelected.LibraryName,
                                DeviceType = use.DeviceType
                            };
                            this.NewUsecases.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the selected use case to the component and returns true only when matching
        /// type-table data was found and converted; with no use case selected, the component is
        /// left unchanged.
        /// </summary>
        internal bool UpdateItem()
        {

            var ISDEVICEUPDATED = false;
            if (this.usecaseSelected != null)
            {
                // The library metadata supplies the language code passed to every conversion.
                var libMetaData = Library.Model.LibraryManagerDA.GetLibraryMetaData(this.usecaseSelected.LibraryName);
                var deviceType1 = this.usecaseSelected.DeviceType;

                // Cases 1 and 4 convert into a subsystem, and cases 2 and 3 convert into an
                // element; any other value, or a component of the wrong kind, leaves the result
                // false.
                switch (deviceType1)
                {
                    case 1:
                        {
                            var subsystem = this.component as Model.Subsystem;
                            var usecaseId = this.usecaseSelected.Id;
                            var datatypeTable1 =
                                Library.Model.LibraryManagerDA.GetAllTypeTable1ByUsecaseId(usecaseId.ToString(System.Globalization.CultureInfo.InvariantCulture), this.usecaseSelected.LibraryName);
                            if (datatypeTable1 != null && subsystem != null)
                            {
                                // Only the first row for the project's standard is used.
                                var data = datatypeTable1.Where(dat => dat.ISOStandard.Equals(this.IsoStandard)).FirstOrDefault();
                                if (data != null)
                                {
                                    ISDEVICEUPDATED = true;
                                    // The name is saved and written back after the conversion, so
                                    // the component keeps the name it had before, whatever the
                                    // conversion sets.
                                    var name = subsystem.Name;

                                    // In Advanced ISO mode, with a use-case library other than
                                    // LibraryManagerDA.LibraryFileName, the library name is passed
                                    // on; otherwise an empty string is passed.
                                    if (subsystem.IsoModeType == (int)Utilities.ISOModeType.Advanced && !Library.Model.LibraryManagerDA.LibraryFileName.Equals(this.usecaseSelected.LibraryName))
                                    {
                                        Common.LibraryManagerHelper.ConvertTypeTablesToSubSystem(data, subsystem, this.usecaseSelected.Name, this.versionSelected.DeviceType, this.versionSelected.Id, this.usecaseSelected.LibraryName, libMetaData.SelectedLanguageCode);
                                    }
                                    else
                                    {
                                        Common.LibraryManagerHelper.ConvertTypeTablesToSubSystem(data, subsystem, this.usecaseSelected.Name, this.versionSelected.DeviceType, this.versionSelected.Id, string.Empty, libMetaData.SelectedLanguageCode);
                                    }
                                    subsystem.Name = name;
                                    // The new device id, library and version are stamped onto the
                                    // component, so the next search compares against the version
                                    // just applied.
                                    subsystem.DeviceId = this.versionSelected.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    subsystem.DeviceLibrary = this.versionSelected.LibraryName;
                                    subsystem.DeviceVersion = this.versionSelected.DeviceVersion;
                                    subsystem.DeviceName = this.versionSelected.DeviceName;
                                    subsystem.Library = this.versionSelected.LibNameAndVersion;
                                }
                            }
                        }

                        break;
                    case 2:
                        {
                            var element = this.component as Model.Element;

                            if (element == null)
                            {
                                // A component that is not an Element makes the case exit without
                                // changes.
                                break;
                            }

                            var usecaseId = this.usecaseSelected.Id;
                            var typeTable2Data =
                                Library.Model.LibraryManagerDA.GetAllTypeTable2ByUsecaseandISOstd(usecaseId.ToString(System.Globalization.CultureInfo.InvariantCulture), this.IsoStandard, this.usecaseSelected.LibraryName);
                            if (typeTable2Data != null)
                            {
                                var data = typeTable2Data.Where(type2 => type2.ISOStandard.Equals(this.IsoStandard)).FirstOrDefault();
                                if (data != null)
                                {
                                    var name = element.Name;
                                    Common.LibraryManagerHelper.ConvertTypetableToSSElement(data, element, this.usecaseSelected.Name, true, libMetaData.SelectedLanguageCode);
                                    ISDEVICEUPDATED = true;
                                    element.Name = name;
                                    element.DeviceId = this.versionSelected.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    element.DeviceLibrary = this.versionSelected.LibraryName;
                                    element.DeviceVersion = this.versionSelected.DeviceVersion;
                                    element.DeviceName = this.versionSelected.DeviceName;
                                    element.Library = this.versionSelected.LibNameAndVersion;
                                }
                            }
                        }

                        break;
                    case 3:
                        {
                            var element = this.component as Model.Element;

                            if (element == null)
                            {
                                break;
                            }

                            var usecaseId = this.usecaseSelected.Id;
                            var typeTable3Data =
                                Library.Model.LibraryManagerDA.GetAllTypeTable3ByUsecaseandISOstd(usecaseId.ToString(System.Globalization.CultureInfo.InvariantCulture), this.IsoStandard, this.usecaseSelected.LibraryName);
                            if (typeTable3Data != null)
                            {
                                var data = typeTable3Data.Where(type3 => type3.ISOStandard.Equals(this.IsoStandard)).FirstOrDefault();
                                if (data != null)
                                {
                                    var name = element.Name;
                                    Common.LibraryManagerHelper.ConvertTypetableToSSElement(data, element, this.usecaseSelected.Name, true, libMetaData.SelectedLanguageCode);
                                    ISDEVICEUPDATED = true;
                                    element.Name = name;
                                    element.DeviceId = this.versionSelected.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    element.DeviceLibrary = this.versionSelected.LibraryName;
                                    element.DeviceVersion = this.versionSelected.DeviceVersion;
                                    element.DeviceName = this.versionSelected.DeviceName;
                                    element.Library = this.versionSelected.LibNameAndVersion;
                                }
                            }
                        }

                        break;
                    case 4:
                        {
                            var subsystem = this.component as Model.Subsystem;
                            var usecaseId = this.usecaseSelected.Id;
                            var dataTypeTable4HazardousEvent =
                                Library.Model.LibraryManagerDA.GetAllTypeTable4ByUsecaseId(usecaseId.ToString(System.Globalization.CultureInfo.InvariantCulture), this.usecaseSelected.LibraryName);
                            if (dataTypeTable4HazardousEvent != null && subsystem != null)
                            {
                                var data = dataTypeTable4HazardousEvent.Where(dat => dat.ISOStandard.Equals(this.IsoStandard)).FirstOrDefault();
                                if (data != null)
                                {
                                    var name = subsystem.Name;

                                    // Type table 4 uses the shorter conversion overload, without
                                    // the device type, device id or library arguments.
                                    Common.LibraryManagerHelper.ConvertTypeTablesToSubSystem(data, subsystem, this.usecaseSelected.Name, libMetaData.SelectedLanguageCode);
                                    subsystem.Name = name;
                                    subsystem.DeviceId = this.versionSelected.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    subsystem.DeviceLibrary = this.versionSelected.LibraryName;
                                    subsystem.DeviceVersion = this.versionSelected.DeviceVersion;
                                    subsystem.DeviceName = this.versionSelected.DeviceName;
                                    subsystem.Library = this.versionSelected.LibNameAndVersion;
                                    ISDEVICEUPDATED = true;
                                }
                            }
                        }

                        break;
                }
            }

            return ISDEVICEUPDATED;
        }
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Event for Property change
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// OnPropertyChanged
        /// </summary>
        /// <param name="propertyName">PropertyName</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler tempHandler = this.PropertyChanged;
            if (tempHandler != null)
            {
                PropertyChangedEventArgs val = new PropertyChangedEventArgs(propertyName);
                tempHandler(this, val);
            }
        }
        #endregion
    }
}
