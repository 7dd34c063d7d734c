/*
 * Exercises the library data layer against library databases that LibraryFolder creates. The tests
 * cover creating a library and reading its info, listing libraries in Libraries.xml, and adding,
 * updating and deleting items from manufacturer down to the type tables. They also cover copying
 * language texts, checksum and lock, making a new version from a library, and importing
 * spreadsheet rows. Each test first creates a library, and the LibraryManagerDA calls that take no
 * file then act on it. Sheet, Use and Id build the inputs: 34-column text tables shaped like
 * spreadsheet pages, and ids as invariant-culture strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using EVRIVIK.Library.Model;
using Xunit;

namespace EVRIVIK.Tests.Library
{
    /// <summary>
    /// Shares the Library collection with the update tests, which use the same LibraryPath and
    /// Libraries.xml, so xUnit runs them one at a time.
    /// </summary>
    [Collection("Library")]
    public class LibraryJobsTests
    {
        [Fact]
        public void CreateLibraryAndReadItBack()
        {
            LibraryMetaData created = LibraryFolder.Create();

            // GetLibraryinfo reads the library now open, GetLibinfo a library file by path; the
            // description, link and language checked are those LibraryFolder.Create gave.
            LibraryMetaData info = LibraryManagerDA.GetLibraryinfo();
            LibraryMetaData checkedInfo = LibraryManagerDA.GetLibinfo(LibraryFolder.File(created.LibraryName));
            Assert.Equal(created.LibraryName, info.LibraryName);
            Assert.Equal("Test library", info.Description);
            Assert.Equal("http://example.org", checkedInfo.URLink);
            Assert.Equal("en", checkedInfo.SelectedLanguageCode);
            Assert.Equal("1.1", LibraryManagerDA.GetSchemaVersion(LibraryFolder.File(created.LibraryName)).DatabaseSchemaVersion);

            var libraries = new Libraries();
            libraries.AddLibrary(info);
            // Libraries.xml is written twice from the same Libraries object, the second time with
            // an extra entry holding only a name.
            LibraryManagerDA.CreateNewLibrary(LibraryManagerDA.LibraryPath + "Libraries.xml", libraries);
            libraries.AddLibrary(new LibraryMetaData { LibraryName = "Second" });
            LibraryManagerDA.CreateNewLibrary(LibraryManagerDA.LibraryPath + "Libraries.xml", libraries);
            string mostRecent;
            ObservableCollection<LibraryMetaData> all = LibraryManagerDA.GetAllLibraries(out mostRecent);
            // Exactly two entries in the order added, so the second write replaced the first
            // rather than appending to it.
            Assert.Equal(new[] { created.LibraryName, "Second" }, all.Select(lib => lib.LibraryName));
        }
    
        [Fact]
        public void AddUpdateDeleteEachLibraryItem()
        {
            LibraryFolder.Create();
            // Each item is tied to its parent by id: category to manufacturer, subgroup to
            // category, device to both, use case to device, type rows to use case and device.
            var manufacturer = new Manufacturer { ManufacturerName = "Acme", Version = "1.0.0", Description = "Maker", IconFileName = "", URLink = "", LibId = "1" };
            // AddManufacturer returns true and fills ManufaturerId on the object, which every
            // later step uses.
            Assert.True(LibraryManagerDA.AddManufacturer(manufacturer));
            manufacturer.Description = "Maker of sensors";
            LibraryManagerDA.UpdateManufacturer(manufacturer);
            Assert.Equal("Maker of sensors", LibraryManagerDA.GetManufacturer(manufacturer.ManufaturerId).Description);

            Assert.True(LibraryManagerDA.AddCategory(new Category { CategoryName = "Sensors", ManufatureId = manufacturer.ManufaturerId }));
            // Lookups by parent take the id as a string, hence Id.
            Category category = LibraryManagerDA.GetAllCategoriesByManufactureId(Id(manufacturer.ManufaturerId)).Single();
            category.CategoryName = "Light sensors";
            LibraryManagerDA.UpdateCategory(category);
            Assert.Equal("Light sensors", LibraryManagerDA.Categorys.Single().CategoryName);

            Assert.True(LibraryManagerDA.AddGroup(new Subgroup { SubgroupName = "Optical", CategoryId = category.CategoryId }));
            Subgroup group = LibraryManagerDA.GetAllGroupsByCategoryId(Id(category.CategoryId)).Single();
            group.SubgroupName = "Curtains";
            LibraryManagerDA.UpdateGroup(group);
            Assert.Equal("Curtains", LibraryManagerDA.GetAllGroupByGrpId(Id(group.SubgroupId)).SubgroupName);

            var device = new Device { DeviceName = "LC", Version = "001.000.000", CategoryId = category.CategoryId, SubgroupId = group.SubgroupId, PartNumber = "P1", Revision = "A",
                Description = "Light curtain", DocFileName = "", URLink = "", IconFileName = "", IsSubsystem = 1, ManufatureId = manufacturer.ManufaturerId, Identifier = "LC-1", SafetyStandard = 1, Status = true };
            // AddDevice returns the new id as text; it is parsed into the object so the update and
            // the use case refer to that row.
            string deviceId = LibraryManagerDA.AddDevice(device);
            device.DeviceId = int.Parse(deviceId, CultureInfo.InvariantCulture);
            device.DeviceName = "LC 2";
            LibraryManagerDA.UpdateDevice(device);
            Assert.Equal("LC 2", LibraryManagerDA.GetAllDevicesByDeviceId(deviceId).DeviceName);

            var usecase = new Usecase { DeviceId = device.DeviceId, UsecaseName = "Stop", Version = "001.000.000", InputFunction = true, Info = "3", DeviceType = 1, Children = "", Description = "Stop use" };
            // AddUsecase fills UsecaseId on the object, used for all type-table rows below.
            LibraryManagerDA.AddUsecase(usecase);
            usecase.UsecaseName = "Safe stop";
            LibraryManagerDA.UpdateUsecase(usecase);
            string usecaseId = Id(usecase.UsecaseId);
            Assert.Equal("Safe stop", LibraryManagerDA.GetAllUsecasesByUsecaseId(usecaseId).UsecaseName);

            LibraryManagerDA.AddSubSystemTypeTable1(new TypeTable1 { UsecaseId = usecase.UsecaseId, DeviceId = device.DeviceId, PL = "d", PFHD = 1E-7, TypeName = "T1", ISOStandard = true });
            TypeTable1 type1 = LibraryManagerDA.GetAllTypeTable1ByUsecaseId(usecaseId).Single();
            type1.TypeName = "Type 1";
            type1.TypeName_Key = Guid.Empty;
            LibraryManagerDA.UpdateSubSystemTypeTable1(type1);
            // Selecting name and PL per row and taking Single checks both that one row remains and
            // that the update kept PL d.
            Assert.Equal(new[] { "Type 1", "d" }, LibraryManagerDA.GetAllTypeTable1ByUsecaseId(usecaseId).Select(t => new[] { t.TypeName, t.PL }).Single());
            LibraryManagerDA.DeleteSSTypeTable1(Id(type1.Id));
            // After its last row is deleted, each type-table lookup by use case is expected to
            // return null, not an empty list; groups, categories, manufacturers and a deleted
            // device do the same, while use cases by device come back empty.
            Assert.Null(LibraryManagerDA.GetAllTypeTable1ByUsecaseId(usecaseId));

            LibraryManagerDA.AddSubSystemElementTypeTable2(new TypeTable2 { UsecaseId = usecase.UsecaseId, DeviceId = device.DeviceId, MTTFd = 100, TypeName = "T2" });
            TypeTable2 type2 = LibraryManagerDA.GetAllTypeTable2ByUsecaseId(usecaseId).Single();
            type2.MTTFd = 150;
            type2.TypeName = "Type 2";
            LibraryManagerDA.UpdateSubSystemElementTypeTable2(type2);
            Assert.Equal("Type 2", LibraryManagerDA.GetAllTypeTable2ByTypeTable2Id(Id(type2.Id)).TypeName);
            Assert.Equal(150, LibraryManagerDA.GetAllTypeTable2ByUsecaseId(usecaseId).Single().MTTFd);
            LibraryManagerDA.DeleteSSETypeTable2(Id(type2.Id));
            Assert.Null(LibraryManagerDA.GetAllTypeTable2ByUsecaseId(usecaseId));

            LibraryManagerDA.AddSubSystemElementTypeTable3(new TypeTable3 { UsecaseId = usecase.UsecaseId, DeviceId = device.DeviceId, B10d = 1E6, TypeName = "T3" });
            TypeTable3 type3 = LibraryManagerDA.GetAllTypeTable3ByUsecaseId(usecaseId).Single();
            type3.B10d = 2E6;
            type3.TypeName = "Type 3";
            LibraryManagerDA.UpdateSubSystemElementTypeTable3(type3);
            Assert.Equal(new object[] { "Type 3", 2E6 }, LibraryManagerDA.GetAllTypeTable3ByUsecaseId(usecaseId).Select(t => new object[] { t.TypeName, t.B10d }).Single());
            LibraryManagerDA.DeleteSSETypeTable3(Id(type3.Id));
            Assert.Null(LibraryManagerDA.GetAllTypeTable3ByUsecaseId(usecaseId));

            LibraryManagerDA.AddSubSystemTypeTable4(new TypeTable4 { UsecaseId = usecase.UsecaseId, DeviceId = device.DeviceId, PL = "e", FaultExclusion = true, TypeName = "T4", FaultExclusionDescription = "Excluded" });
            TypeTable4 type4 = LibraryManagerDA.GetAllTypeTable4ByUsecaseId(usecaseId).Single();
            type4.FaultExclusionDescription = "Excluded by design";
            LibraryManagerDA.UpdateSubSystemTypeTable4(type4);
            // Read back by device id rather than use case, so that lookup sees the row too.
            Assert.Equal("Excluded by design", LibraryManagerDA.GetAllTypeTable4ByDeviceId(deviceId).Single().FaultExclusionDescription);
            LibraryManagerDA.DeleteSSTypeTable4(Id(type4.Id));
            Assert.Null(LibraryManagerDA.GetAllTypeTable4ByUsecaseId(usecaseId));

            // Deletion runs from the leaves up, the reverse of creation: use case, device,
            // subgroup, category, manufacturer.
            LibraryManagerDA.DeleteUsecase(usecase.UsecaseId);
            Assert.Empty(LibraryManagerDA.GetAllUsecasesByDeviceId(deviceId));
            LibraryManagerDA.DeleteDevice(deviceId);
            Assert.Null(LibraryManagerDA.GetAllDevicesByDeviceId(deviceId));
            LibraryManagerDA.DeleteGroup(group);
            Assert.Null(LibraryManagerDA.GetAllGroupsByCategoryId(Id(category.CategoryId)));
            LibraryManagerDA.DeleteCategory(category);
            Assert.Null(LibraryManagerDA.GetAllCategoriesByManufactureId(Id(manufacturer.ManufaturerId)));
            LibraryManagerDA.DeleteManufacturer(manufacturer);
            Assert.Null(LibraryManagerDA.Manufacturers);
        }

        [Fact]
        public void LanguageTextsAreCopiedToAnotherKeyAndLanguage()
        {
            // A library in English; German is then added as a supported language.
            LibraryFolder.Create("en");
            // Maps each code to its language id, used by all id-based calls below.
            IDictionary<string, int> ids = LibraryManagerDA.GetLanguageIdsforLanguageCode(new List<string> { "en", "de" });
            LibraryManagerDA.AddSupportedLanguages(new List<int> { ids["de"] });
            Assert.Equal(new[] { "de", "en" }, LibraryManagerDA.GetSupportedLanguageCodes().Values.OrderBy(code => code));

            // The input form creates a new key with a text in the given language; the overload
            // with key and language id adds a language to an existing key.
            LanguageText source = LibraryManagerDA.AddLanguageText(new LanguageTextInput { LanguageCode = "en", LanguageTextType = "Description", Text = "Valve" });
            LibraryManagerDA.AddLanguageText(source.Key, ids["de"], "Ventil");
            LanguageText target = LibraryManagerDA.AddLanguageText(new LanguageTextInput { LanguageCode = "en", LanguageTextType = "Description", Text = "Type" });
            // The target keeps its English "Type" and gains the German "Ventil" but not the
            // English "Valve", so the ids passed name the languages left out of the copy.
            LibraryManagerDA.CopyAllLanguageTextToKeyInDB(source.Key, target.Key, new List<int> { ids["en"] });

            IList<LanguageText> texts = LibraryManagerDA.GetAllTextForKey(target.Key);
            // Ordering by "not English" puts the English text first, since false sorts before
            // true.
            Assert.Equal(new[] { "Type", "Ventil" }, texts.OrderBy(text => text.LanguageId != ids["en"]).Select(text => text.Text));
            Assert.Equal(ids["de"], texts.Single(text => text.Text == "Ventil").LanguageId);
        }

        [Fact]
        public void ChecksumFollowsTheContentAndLockStoresIt()
        {
            LibraryMetaData lib = LibraryFolder.Create();
            // The checksum of a fresh library, stored and read back unchanged, is 32 upper-case
            // hex digits.
            string empty = LibraryManagerDA.GetCheckSum(lib.LibraryName);
            LibraryManagerDA.InsertChecksum(empty, lib.LibraryName);
            Assert.Equal(empty, LibraryManagerDA.GetCheckSum(lib.LibraryName));
            Assert.Matches("^[0-9A-F]{32}$", empty);

            LibraryManagerDA.AddManufacturer(new Manufacturer { ManufacturerName = "Acme", Version = "1.0.0", Description = "Maker", LibId = "1" });
            // Adding a manufacturer changes the checksum, so it follows the content.
            string changed = LibraryManagerDA.GetCheckSum(lib.LibraryName);
            Assert.NotEqual(empty, changed);

            // Locking is expected to set Locked and store the current checksum as CRC in the
            // library info.
            LibraryManagerDA.UpdateLibLockStatusandChechsum(LibraryFolder.File(lib.LibraryName));
            LibraryMetaData locked = LibraryManagerDA.GetLibinfo(LibraryFolder.File(lib.LibraryName));
            Assert.True(locked.Locked);
            Assert.Equal(LibraryManagerDA.GetCheckSum(lib.LibraryName), locked.CRC);
        }

        [Fact]
        public void NewVersionCopiesTheContent()
        {
            LibraryMetaData previous = LibraryFolder.Create();
            LibraryManagerDA.AddManufacturer(new Manufacturer { ManufacturerName = "Acme", Version = "1.0.0", Description = "Maker", LibId = "1" });
            var libdata = new LibraryMetaData { LibraryName = previous.LibraryName + "v2", LibraryFileName = previous.LibraryName + "v2", LibraryVersion = "2.0.0", Author = "Tester",
                CreatedDate = DateTime.Today, ModifiedDate = DateTime.Today, Description = "Second version", URLink = "", SelectedLanguageCode = "en" };

            // Takes the new file, the previous file and the metadata; afterwards the data layer
            // has the new library open with the new description and the manufacturer added to the
            // previous one.
            LibraryMetaData created = LibraryManagerDA.CreateNewVersionLibrary(LibraryFolder.File(libdata.LibraryName), LibraryFolder.File(previous.LibraryName), libdata);

            Assert.Equal(libdata.LibraryName, LibraryManagerDA.LibraryFileName);
            Assert.Equal("2.0.0", created.LibraryVersion);
            Assert.Equal("Second version", LibraryManagerDA.GetLibraryinfo().Description);
            Assert.Equal("Maker", LibraryManagerDA.Manufacturers.Single().Description);
        }

        [Fact]
        public void SpreadsheetImportFillsTheLibrary()
        {
            LibraryFolder.Create();
            // The two leading rows stand where the sheet's heading rows are and, as the assertions
            // show, are not imported; AddManufacturers returns the manufacturer's name, used to
            // find its id.
            string manufacturer = LibraryManagerDA.AddManufacturers(Sheet(new[] { "Name" }, new[] { "Text" }, new[] { "Acme", "Maker", "http://acme.example", "1.2", "" }), LibraryFolder.Path);
            int manufacturerId = LibraryManagerDA.Manufacturers.Single(m => m.ManufacturerName == manufacturer).ManufaturerId;
            DataTable devices = Sheet(
                new[] { "Device", "Identifier", "Version", "Type", "Category", "Group" },
                new[] { "(text)", "(text)", "(text)", "(text)", "(text 2)", "(text 2)" },
                new[] { "Light curtain", "LC-1", "1.0", "Subsystem", "Sensors", "Optical", "P1", "A light curtain", "A", "", "", "" },
                new[] { "Contactor", "K-1", "1.0", "Element", "Actuators", "Switching", "P2", "A contactor", "B", "", "", "" });
            // Categories and subgroups are added from the same device rows before the devices;
            // AddDevices is expected to return an empty collection.
            LibraryManagerDA.AddCategories(devices, manufacturerId);
            LibraryManagerDA.AddSubgroups(devices);
            Assert.Empty(LibraryManagerDA.AddDevices(devices, manufacturerId, manufacturer, LibraryFolder.Path));
            Assert.Equal(new[] { "Contactor", "Light curtain" }, LibraryManagerDA.Devices.Select(d => d.DeviceName).OrderBy(n => n));

            // Use places each value by column index. The type texts map to DeviceType as the
            // lookups below show: "SS: SIL/PL" 1, "SE: Non-wearing" 2, "SE: Wearing" 3, "SS: Fault
            // exclusion" 4.
            var usecases = Sheet(new[] { "Device" }, new[] { "(text)" },
                Use("Light curtain", "LC-1", "Stop", "SS: SIL/PL", 7, "d", 8, "1E-7", 9, "3", 10, "20", 11, "65", 14, "ISO data", 15, "SIL 2", 16, "1E-7", 20, "60", 21, "20", 23, "IEC data"),
                Use("Light curtain", "LC-1", "Muting", "SS: Fault exclusion", 7, "e", 10, "20", 14, "Excluded", 15, "SIL 3", 17, "1", 21, "20", 23, "Excluded IEC"),
                Use("Contactor", "K-1", "Switch", "SE: Non-wearing", 24, "100", 26, "50", 28, "20", 29, "90", 30, "Monitored"),
                Use("Contactor", "K-1", "Switch often", "SE: Wearing", 26, "50", 27, "1000000", 28, "20", 29, "90", 30, "Monitored", 31, "50000"));
            LibraryManagerDA.AddUsecases(usecases, new Collection<string>());
            // Each type table is filled only from the use cases of its own DeviceType.
            Func<int, List<Usecase>> ofType = type => LibraryManagerDA.Usecases.Where(uc => uc.DeviceType == type).ToList();
            LibraryManagerDA.AddTypetable1datas(usecases, ofType(1));
            LibraryManagerDA.AddTypetable4datas(usecases, ofType(4));
            LibraryManagerDA.AddSElementType2datas(usecases, ofType(2));
            LibraryManagerDA.AddSElementType3datas(usecases, ofType(3));

            Assert.Equal(new[] { "Muting", "Stop", "Switch", "Switch often" }, LibraryManagerDA.Usecases.Select(uc => uc.UsecaseName).OrderBy(n => n));
            string stop = Id(ofType(1).Single().UsecaseId);
            // The Stop row gives two type-1 rows, both named after the device, one with PL d and
            // one with empty PL.
            Assert.Equal(new[] { "Light curtain", "Light curtain" }, LibraryManagerDA.GetAllTypeTable1ByUsecaseId(stop).Select(t => t.TypeName));
            Assert.Equal(new[] { "d", "" }, LibraryManagerDA.GetAllTypeTable1ByUsecaseId(stop).Select(t => t.PL));
            Assert.Equal(2, LibraryManagerDA.GetAllTypeTable4ByUsecaseId(Id(ofType(4).Single().UsecaseId)).Count);
            Assert.Equal(95, LibraryManagerDA.GetAllTypeTable2ByUsecaseId(Id(ofType(2).Single().UsecaseId)).Single().SFF);
            TypeTable3 wearing = LibraryManagerDA.GetAllTypeTable3ByUsecaseId(Id(ofType(3).Single().UsecaseId)).Single();
            // 200 fits the ISO 13849-1 formula B10d / (0.1 × nop) with the row's 1000000 and
            // 50000: 1000000 / 5000 = 200.
            Assert.Equal(200, wearing.MTTFd);
            // λD per hour from MTTFd in years: 1 / (8760 × 200) ≈ 5.7E-7, 8760 being the hours of
            // a year.
            Assert.Equal(1 / (8760 * 200.0), wearing.LambdaD);
            Assert.Equal(new[] { 95.0, 20.0 }, new[] { wearing.SFF, wearing.T10d });
            Device curtain = LibraryManagerDA.Devices.Single(d => d.Identifier == "LC-1");
            Assert.Equal(new[] { 1, 3 }, new[] { curtain.IsSubsystem, curtain.SafetyStandard });
        }

        /// <summary>
        /// Invariant culture keeps the digits free of any culture's number formatting.
        /// </summary>
        internal static string Id(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A spreadsheet page as the Excel reader gives it: 34 text columns, rows padded with "".
        /// </summary>
        internal static DataTable Sheet(params string[][] rows)
        {
            var table = new DataTable();
            for (int i = 0; i < 34; i++)
            {
                // Columns F0 to F33, all text.
                table.Columns.Add("F" + i, typeof(string));
            }
            foreach (string[] row in rows)
            {
                // Shorter rows are padded with empty strings; cells past the 34th are dropped.
                table.Rows.Add(Enumerable.Range(0, 34).Select(i => (object)(i < row.Length ? row[i] : string.Empty)).ToArray());
            }
            return table;
        }

        /// <summary>
        /// A use case row: device, identifier, device version 1.0, name, type, then column and value pairs.
        /// </summary>
        internal static string[] Use(string device, string identifier, string name, string type, params object[] cells)
        {
            // Columns 4 and 5 stay empty unless a cell pair names them.
            var row = Enumerable.Repeat(string.Empty, 34).ToArray();
            row[0] = device;
            row[1] = identifier;
            row[2] = "1.0";
            row[3] = name;
            row[6] = type;
            // Cells alternate column index (int) and value (string); the casts throw on any other
            // form, and an odd count fails on cells[i + 1].
            for (int i = 0; i < cells.Length; i += 2)
            {
                row[(int)cells[i]] = (string)cells[i + 1];
            }
            return row;
        }
    }
}
