using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EVRIVIK.Library.Model;
using Xunit;
using static EVRIVIK.Tests.Library.LibraryJobsTests;

namespace EVRIVIK.Tests.Library
{
    [Collection("Library")]
    public class LibraryRulesTests
    {
        /// <summary>
        /// A part left in a version box (library, manufacturer, use case) is padded to three
        /// digits; an empty or over-long part becomes "001", so a version never ends in ".".
        /// </summary>
        [Fact]
        public void VersionBoxPartIsPaddedToThreeDigits()
        {
            Assert.Equal(new[] { "007", "012", "123", "001", "001" },
                new[] { "7", "12", "123", "", "1234" }.Select(EVRIVIK.Utilities.SCTcommon.FormatVersion));
        }

        [Fact]
        public void DeletingTheDevicesOfAGroupKeepsOtherGroups()
        {
            LibraryFolder.Create();
            Device first = AddDevice("A", 1), second = AddDevice("B", 2);

            // Only devices whose SubgroupId is 1 are removed.
            LibraryManagerDA.DeleteDeviceforParent("Subgroup", 1);

            Assert.Equal(new[] { second.DeviceId }, LibraryManagerDA.Devices.Select(d => d.DeviceId));
        }

        [Fact]
        public void UseCaseMovesToAnotherDeviceAndIsCounted()
        {
            LibraryFolder.Create();
            Device first = AddDevice("A", 1), second = AddDevice("B", 1);
            Usecase usecase = AddUsecase(first, "Stop");

            LibraryManagerDA.UpdateUCDevid(usecase.UsecaseId, second.DeviceId);

            Assert.Equal(second.DeviceId, LibraryManagerDA.GetAllUsecasesByUsecaseId(Id(usecase.UsecaseId)).DeviceId);
            // Moving a use case does not copy it, so the library still holds exactly one.
            Assert.Equal(1, LibraryManagerDA.Getusecasecount());
        }

        [Fact]
        public void SubsystemImportMarksOnlyTheImportedDevices()
        {
            LibraryFolder.Create();
            Device iecOnly = AddDevice("A", 1), imported = AddDevice("B", 1);
            LibraryManagerDA.AddSubSystemTypeTable1(new TypeTable1 { UsecaseId = AddUsecase(iecOnly, "Stop").UsecaseId, DeviceId = iecOnly.DeviceId, SILCL = "2" });
            // Marks device A as having IEC data only (SafetyStandard 2) before the import.
            LibraryManagerDA.UpdateDeviceIsSubSystem(Id(iecOnly.DeviceId), 1, 2);

            // Only the use cases in the list get rows. Device B becomes ISO (SafetyStandard 1),
            // while A keeps its 2.
            LibraryManagerDA.AddTypetable1datas(Sheet(Use("B", "B", "Stop", "SS: SIL/PL", 7, "d", 8, "1E-7", 9, "3", 10, "20", 11, "65")), new List<Usecase> { AddUsecase(imported, "Stop") });

            Assert.Equal(new[] { 2, 1 }, LibraryManagerDA.Devices.OrderBy(d => d.Identifier).Select(d => d.SafetyStandard));
            Assert.Equal("d", LibraryManagerDA.GetAllTypeTable1ByDeviceId(Id(imported.DeviceId)).Single().PL);
        }

        private static Device AddDevice(string identifier, int group)
        {
            // The version is already in the padded three-digit form.
            var device = new Device { DeviceName = identifier, Identifier = identifier, Version = "001.000.000", CategoryId = 1, SubgroupId = group, IsSubsystem = 1, ManufatureId = 1, Status = true };
            device.DeviceId = int.Parse(LibraryManagerDA.AddDevice(device), CultureInfo.InvariantCulture);
            return device;
        }

        private static Usecase AddUsecase(Device device, string name)
        {
            // The use case takes its version from the device.
            var usecase = new Usecase { DeviceId = device.DeviceId, UsecaseName = name, Version = device.Version, DeviceType = 1, Info = "", Children = "" };
            LibraryManagerDA.AddUsecase(usecase);
            return usecase;
        }
    }
}
