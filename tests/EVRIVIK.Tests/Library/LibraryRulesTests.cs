/*
 * Tests of library rules, each run against a library folder that LibraryFolder.Create prepares.
 * Every database test first calls LibraryFolder.Create, then adds devices and use cases through
 * the two private helpers, runs one LibraryManagerDA or LibraryManagerHelper operation, and checks
 * what was stored. Sheet, Use and Id come from LibraryJobsTests through the static using. Tests
 * also share the import log file and, in one case, the current culture.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using EVRIVIK.Library.Model;
using EVRIVIK.Utilities;
using Xunit;
using static EVRIVIK.Tests.Library.LibraryJobsTests;

namespace EVRIVIK.Tests.Library
{
    /// <summary>
    /// xUnit does not run tests of one collection in parallel, so these tests cannot overlap with
    /// each other's library folder or with the culture change made below.
    /// </summary>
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
            // The two devices sit in subgroups 1 and 2, so deleting subgroup 1 must leave only B.
            Device first = AddDevice("A", 1), second = AddDevice("B", 2);

            LibraryManagerDA.DeleteDeviceforParent("Subgroup", 1);

            Assert.Equal(new[] { second.DeviceId }, LibraryManagerDA.Devices.Select(d => d.DeviceId));
        }

        [Fact]
        public void UseCaseMovesToAnotherDeviceAndIsCounted()
        {
            LibraryFolder.Create();
            // Both devices share subgroup 1, so only the use case's DeviceId distinguishes them.
            Device first = AddDevice("A", 1), second = AddDevice("B", 1);
            Usecase usecase = AddUsecase(first, "Stop");

            LibraryManagerDA.UpdateUCDevid(usecase.UsecaseId, second.DeviceId);

            Assert.Equal(second.DeviceId, LibraryManagerDA.GetAllUsecasesByUsecaseId(Id(usecase.UsecaseId)).DeviceId);
            // A count of 1 shows that the move changed the existing use case rather than adding a
            // copy.
            Assert.Equal(1, LibraryManagerDA.Getusecasecount());
        }

        [Fact]
        public void SubsystemImportMarksOnlyTheImportedDevices()
        {
            LibraryFolder.Create();
            Device iecOnly = AddDevice("A", 1), imported = AddDevice("B", 1);
            // Device A gets a type table 1 row and is then marked as a subsystem with safety
            // standard 2, with no imported sheet row.
            LibraryManagerDA.AddSubSystemTypeTable1(new TypeTable1 { UsecaseId = AddUsecase(iecOnly, "Stop").UsecaseId, DeviceId = iecOnly.DeviceId, SILCL = "2" });
            LibraryManagerDA.UpdateDeviceIsSubSystem(Id(iecOnly.DeviceId), 1, 2);

            // The sheet's row for B carries PL d, which the last assertion reads back from B's
            // type table 1 row.
            LibraryManagerDA.AddTypetable1datas(Sheet(Use("B", "B", "Stop", "SS: SIL/PL", 7, "d", 8, "1E-7", 9, "3", 10, "20", 11, "65")), new List<Usecase> { AddUsecase(imported, "Stop") });

            // Ordered by identifier, A keeps standard 2 while the imported B gets 1.
            Assert.Equal(new[] { 2, 1 }, LibraryManagerDA.Devices.OrderBy(d => d.Identifier).Select(d => d.SafetyStandard));
            Assert.Equal("d", LibraryManagerDA.GetAllTypeTable1ByDeviceId(Id(imported.DeviceId)).Single().PL);
        }

        /// <summary>
        /// A Channel MTTFd row read under a German culture: MTTFd 12.5 years with category 3 and
        /// DC 60 gives PL c (read as 125, it would give d).
        /// </summary>
        [Fact]
        public void ChannelMttfdImportGivesTheSamePLUnderAnyCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The previous culture is kept so the finally block can restore it and later tests do
            // not run under de-DE.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                LibraryFolder.Create();
                Device device = AddDevice("A", 1);

                LibraryManagerDA.AddTypetable1datas(Sheet(Use("A", "A", "Stop", "SS: SIL/Channel MTTFd", 9, "3", 10, "20", 11, "65", 12, "12.5", 13, "60")), new List<Usecase> { AddUsecase(device, "Stop") });

                TypeTable1 row = LibraryManagerDA.GetAllTypeTable1ByDeviceId(Id(device.DeviceId)).Single();
                Assert.Equal(("c", 12.5), (row.PL, row.MTTFd));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// A library subsystem recalled with one channel (category 2) leaves out its children of
        /// channel 2 instead of failing on the missing channel.
        /// </summary>
        [Fact]
        public void SecondChannelChildIsLeftOutOfAOneChannelSubsystem()
        {
            LibraryFolder.Create();
            Device device = AddDevice("A", 1);
            Usecase child = AddUsecase(device, "Contact");
            // The child is placed on channel 2, which a category 2 subsystem does not have.
            LibraryManagerDA.UpdateUsecasesChannelNo(child.UsecaseId, 2, string.Empty, 2);
            LibraryManagerDA.AddSubSystemElementTypeTable2(new TypeTable2 { UsecaseId = child.UsecaseId, DeviceId = device.DeviceId, MTTFd = 100, TypeName = "K1" });
            Usecase parent = AddUsecase(device, "Stop");
            // The parent receives the child's id in the string argument, where the child's own
            // call passed an empty string.
            LibraryManagerDA.UpdateUsecasesChannelNo(parent.UsecaseId, 0, Id(child.UsecaseId), 1);
            var subsystem = new EVRIVIK.Model.Subsystem { ISOStandard = true, Category = EVRIVIK.Utilities.Category.Category2, Usecase = Id(parent.UsecaseId) };

            EVRIVIK.Project.Common.LibraryManagerHelper.AddelementstoSS(subsystem, true);

            // Single also checks that exactly one channel was built.
            Assert.Empty(subsystem.Channels.Single().Elements);
        }

        /// <summary>
        /// A use-case sheet the import cannot read (here too few columns) is written to the import
        /// log, which the import's closing message points the user at.
        /// </summary>
        [Fact]
        public void FailedUseCaseImportIsWrittenToTheImportLog()
        {
            LibraryFolder.Create();
            AddDevice("A", 1);
            DataTable sheet = Sheet(new[] { "Device" }, new[] { "(text)" }, Use("A", "A", "Stop", "SS: SIL/PL"));
            // Removing index 5 repeatedly drops the sixth column until only five remain.
            while (sheet.Columns.Count > 5)
            {
                sheet.Columns.RemoveAt(5);
            }
            string log = SCTcommon.GetApplicationPath() + "\\ImportLog.txt";
            // The log's earlier text is saved, so the assertion looks only at what this import
            // appends after that length.
            string logged = File.Exists(log) ? File.ReadAllText(log) : string.Empty;

            LibraryManagerDA.AddUsecases(sheet, new Collection<string>());

            Assert.Contains(Localization.ImpUnsucc, File.ReadAllText(log).Substring(logged.Length));
        }

        private static Device AddDevice(string identifier, int group)
        {
            var device = new Device { DeviceName = identifier, Identifier = identifier, Version = "001.000.000", CategoryId = 1, SubgroupId = group, IsSubsystem = 1, ManufatureId = 1, Status = true };
            // AddDevice returns the new id as a string; parsing with the invariant culture keeps
            // the result independent of the culture a test sets.
            device.DeviceId = int.Parse(LibraryManagerDA.AddDevice(device), CultureInfo.InvariantCulture);
            return device;
        }

        private static Usecase AddUsecase(Device device, string name)
        {
            // The use case takes its version from the device, with empty Info and Children.
            var usecase = new Usecase { DeviceId = device.DeviceId, UsecaseName = name, Version = device.Version, DeviceType = 1, Info = "", Children = "" };
            LibraryManagerDA.AddUsecase(usecase);
            return usecase;
        }
    }
}
