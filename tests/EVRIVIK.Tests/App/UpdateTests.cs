using System;
using System.Globalization;
using System.IO;
using System.Linq;
using EVRIVIK.Library.Model;
using EVRIVIK.Model;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Tests.Core;
using EVRIVIK.Tests.Library;
using EVRIVIK.Utilities;
using Xunit;

namespace EVRIVIK.Tests.App
{
    using Project = EVRIVIK.Model.Project;

    [Collection("Library")]
    public class UpdateTests
    {
        private const string Name = "Acme devices";

        /// <summary>
        /// Library version 1.0 holds a light curtain (subsystem) and a contactor (element) in
        /// version 1.0.0; library version 2.0, a copy, adds both in 2.0.0. The project has a light
        /// curtain from each library and a subsystem of its own with a contactor 1.0.0. The update
        /// search lists the older light curtain as a whole and the contactor on its own, each with
        /// the newer device from the newest library and its use case; with all versions shown it
        /// offers every version, the current light curtain included. Applying the update
        /// (UpdateOnlineItem.UpdateItem) needs the library window and cannot run here.
        /// </summary>
        [Fact]
        public void UpdateSearchOffersTheNewerDeviceVersions()
        {
            string list = LibraryManagerDA.LibraryPath + "Libraries.xml";
            File.Delete(list);
            try
            {
                LibraryMetaData v1 = Library("1000000001000000000", "1.0.0", null);
                var manufacturer = new Manufacturer { ManufacturerName = "Acme", Version = "1.0.0", Description = "Maker", LibId = "1" };
                LibraryManagerDA.AddManufacturer(manufacturer);
                Device(manufacturer.ManufaturerId, "001.000.000", Curtain);
                Device(manufacturer.ManufaturerId, "001.000.000", Contactor);
                LibraryMetaData v2 = Library("2000000002000000000", "2.0.0", v1);
                Device(manufacturer.ManufaturerId, "002.000.000", Curtain);
                Device(manufacturer.ManufaturerId, "002.000.000", Contactor);
                var libraries = new Libraries();
                libraries.AddLibrary(v1);
                libraries.AddLibrary(v2);
                LibraryManagerDA.CreateNewLibrary(list, libraries);

                SafetyFunction sf = CoreBuild.Function(Standard.ISO13849_1, out Project project);
                CoreBuild.Subsystem(sf, 1, ss => { ss.FromLib = true; FromLibrary(ss, v1, "001.000.000", Curtain); });
                CoreBuild.Subsystem(sf, 1, ss => { ss.FromLib = true; FromLibrary(ss, v2, "002.000.000", Curtain); });
                Subsystem own = CoreBuild.Subsystem(sf, 3, ss => ss.FromLib = false);
                CoreBuild.Element(own, 1, 1, e => { e.FromLib = true; FromLibrary(e, v1, "001.000.000", Contactor); });

                var vm = new UpdateOnlineViewModel();
                vm.FindUpdates();
                Assert.False(vm.NoUpdatesfound);
                Assert.Equal(2, vm.UpdatableItems.Count);
                foreach (UpdateOnlineItem item in vm.UpdatableItems)
                {
                    Assert.Equal("v001.000.000", item.CurrentVersion);
                    Assert.Equal(new[] { "v002.000.000" }, item.NewVersions.Select(v => v.Name));
                    Assert.Equal(v2.LibraryFileName, item.VersionSelected.LibraryName);
                    Assert.Equal("Stop", item.UsecaseSelected.Name);
                }
                Assert.Equal(new[] { 1, 2 }, vm.UpdatableItems.Select(item => item.UsecaseSelected.DeviceType));

                vm.ShowAllVersions = true;
                Assert.Equal(3, vm.UpdatableItems.Count);
                Assert.All(vm.UpdatableItems, item => Assert.Equal(new[] { "v001.000.000", "v002.000.000" }, item.NewVersions.Select(v => v.Name).OrderBy(n => n)));
            }
            finally
            {
                File.Delete(list);
            }
        }

        /// <summary>With no library of the component's name installed there is nothing to offer.</summary>
        [Fact]
        public void NoInstalledLibraryMeansNoUpdates()
        {
            File.Delete(LibraryManagerDA.LibraryPath + "Libraries.xml");
            SafetyFunction sf = CoreBuild.Function(Standard.ISO13849_1, out Project project);
            CoreBuild.Subsystem(sf, 1, ss => { ss.FromLib = true; FromLibrary(ss, new LibraryMetaData { LibraryName = Name, LibraryFileName = "1000000001000000000" }, "001.000.000", Curtain); });

            var vm = new UpdateOnlineViewModel();
            vm.FindUpdates();
            Assert.True(vm.NoUpdatesfound);
            Assert.False(vm.Updatesfound);
        }

        /// <summary>A library database named as the library window names it: id, then major and minor version in nine digits each.</summary>
        private static LibraryMetaData Library(string file, string version, LibraryMetaData previous)
        {
            var lib = new LibraryMetaData
            {
                LibraryName = Name, LibraryFileName = file, FileName = file + "." + Localization.Export_abbExtension, DisplayName = Name, LibraryVersion = version,
                Author = "Tester", ApprovedStatus = "Draft", CreatedDate = DateTime.Today, ModifiedDate = DateTime.Today, Description = "Devices", URLink = "", SelectedLanguageCode = "en"
            };
            LibraryManagerDA.CreateLibrary(LibraryFolder.File(file), previous == null ? "New" : "VERSION", previous == null ? null : LibraryFolder.File(previous.LibraryFileName), lib);
            return lib;
        }

        private const string Curtain = "LC-1";
        private const string Contactor = "K-1";

        /// <summary>A light curtain (subsystem, use case type 1) or contactor (element, use case type 2) with its ISO use case "Stop".</summary>
        private static void Device(int manufacturer, string version, string identifier)
        {
            bool subsystem = identifier == Curtain;
            var device = new Device { DeviceName = identifier, Identifier = identifier, Version = version, CategoryId = 1, SubgroupId = 1, IsSubsystem = subsystem ? 1 : 3, SafetyStandard = 1, ManufatureId = manufacturer, Status = true };
            device.DeviceId = int.Parse(LibraryManagerDA.AddDevice(device), CultureInfo.InvariantCulture);
            var usecase = new Usecase { DeviceId = device.DeviceId, UsecaseName = "Stop", Version = version, DeviceType = subsystem ? 1 : 2, Info = "", Children = "" };
            LibraryManagerDA.AddUsecase(usecase);
            if (subsystem)
            {
                LibraryManagerDA.AddSubSystemTypeTable1(new TypeTable1 { UsecaseId = usecase.UsecaseId, DeviceId = device.DeviceId, PL = "d", PFHD = 1E-7, TypeName = identifier, ISOStandard = true, ISOSubsystemMode = 1 });
            }
            else
            {
                LibraryManagerDA.AddSubSystemElementTypeTable2(new TypeTable2 { UsecaseId = usecase.UsecaseId, DeviceId = device.DeviceId, MTTFd = 100, TypeName = identifier, ISOStandard = true });
            }
        }

        /// <summary>The library reference a subsystem or element dragged from the library carries.</summary>
        private static void FromLibrary(PropertyBase component, LibraryMetaData lib, string version, string identifier)
        {
            component.DeviceLibrary = lib.LibraryFileName;
            component.DeviceLibraryName = lib.LibraryName;
            component.DeviceVersion = version;
            component.DeviceIdentifier = identifier;
            component.DeviceManufacturer = "Acme";
            component.DeviceName = identifier;
        }
    }
}
