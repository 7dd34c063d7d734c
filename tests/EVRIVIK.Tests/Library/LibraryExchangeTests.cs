/*
 * Runs VDMA 66413 library exchange against the library database: XML import with language files
 * checked by CRC and schema, an export through VDMALanguageExporter and its re-import, reading and
 * importing the Excel template, version and value checks, copying texts to every supported
 * language, and replacing obsolete DC measures. Files are written to a temp folder per test and
 * get their CRC before they are read. Import and Excel replay the import classes' private steps by
 * reflection on named methods and fields, so renaming one of those breaks a test only when it
 * runs. The Write, ReadChecked and Texts helpers are shared by the tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using EVRIVIK.Library.Model;
using EVRIVIK.Project;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.components;
using EVRIVIK.Project.LibraryBLayer;
using EVRIVIK.Project.MultiLanguage;
using EVRIVIK.Project.VDMALanguage;
using EVRIVIK.Utilities;
using Xunit;
using Category = EVRIVIK.Library.Model.Category;
using DeviceType = EVRIVIK.Project.Common.DeviceType;
using ManufacturerType = EVRIVIK.Project.Common.ManufacturerType;

namespace EVRIVIK.Tests.Library
{
    using LibraryManager = EVRIVIK.Project.LibraryBLayer.LibraryManager;

    /// <summary>
    /// Library exchange: VDMA 66413 files with language files, their export, the Excel template,
    /// language texts. The entries (ImportUniversalLib.importfromXML and OnClickLanguageok,
    /// ImportExcelLib.importFromExcel, the ExcelOperations constructor, Library_export) name
    /// MessageBox, Mouse or the Library_properties page, whose assemblies Linux lacks, so the JIT
    /// cannot compile them; the tests take the steps those entries take, through the same calls,
    /// the private ones by reflection.
    /// </summary>
    [Collection("Library")]
    public class LibraryExchangeTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a class instance for each test, so each test gets its own folder, which
        /// Dispose deletes with everything in it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "EVRIVIK-vdma-" + Guid.NewGuid().ToString("N"));

        public LibraryExchangeTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A library file in English and a language file in German for it: the library gets the
        /// manufacturer, device, group, use case and type table with the texts of both languages.
        /// </summary>
        [Fact]
        public void LibraryFileWithItsLanguageFileIsImported()
        {
            // Written as Library_export writes it: the schema classes through XmlSerializer, then the CRC.
            var library = new VDMA66413
            {
                Crc32 = "0x00000000",
                Manufacturer = new ManufacturerType
                {
                    Name = "Acme", Version = "1.2.3", DBFileName = "Acme.xml", Information = Key("Info"),
                    Language = new LanguageType
                    {
                        LanguageKeys = new[] { new tLanguageKey { LanguageKey = "en" } },
                        Informations = new LanguageTypeInformations { Information = Text("Info", "en", "Sensor maker") },
                        Groups = new[] { Name("G1", "en", "Curtains") },
                        Names = new[] { Name("D1", "en", "Light curtain") },
                        Constraints = new[] { Name("U1", "en", "Stop") },
                        Descriptions = new[] { Text("D1", "en", "Type 4 curtain") },
                        DocFiles = new[] { new LanguageUrlType { Key = "D1", Text = new[] { new tURLLanguage { LanguageKey = "en", Value = "http://acme.example/en.pdf" } } } }
                    },
                    Devices = new[] { Device("LC-1", "G1", "D1", UseCase("U1", new ParameterDeviceType1 { PL = tPL.PL_d, PFH_d = "1,5E-8", TM_T1 = "20" })) }
                }
            };
            // Write serializes the object and stamps the CRC into the file.
            string libraryFile = Write(library, "Acme.xml");
            // The language file names the library file, its CRC, manufacturer and version.
            var german = new VDMA66413_Language
            {
                Crc32 = "0x00000000",
                Crc32_Origin = Read<VDMA66413>(libraryFile).Crc32,
                Manufacturer = new EVRIVIK.Project.VDMALanguage.ManufacturerType
                {
                    Name = "Acme", Version_Origin = "1.2.3", DBFileName = "Acme_de.xml", DBFileName_Origin = "Acme.xml",
                    Language = new LanguageType
                    {
                        LanguageKeys = new[] { new tLanguageKey { LanguageKey = "de" } },
                        Informations = new LanguageTypeInformations { Information = Text("Info", "de", "Sensorhersteller") },
                        Groups = new[] { Name("G1", "de", "Vorhänge") },
                        Names = new[] { Name("D1", "de", "Lichtvorhang") },
                        Constraints = new[] { Name("U1", "de", "Halt") },
                        DocFiles = new[] { new LanguageUrlType { Key = "D1", Text = new[] { new tURLLanguage { LanguageKey = "de", Value = "http://acme.example/de.pdf" } } } }
                    }
                }
            };
            string languageFile = Write(german, "Acme_de.xml");

            // Whatever the log held before is kept, so the assert below looks only at the text
            // this import appended.
            string log = SCTcommon.GetApplicationPath() + "\\ImportLog.txt";
            string logged = File.Exists(log) ? File.ReadAllText(log) : string.Empty;
            // English is the library language and the German file is the only language file.
            Import(libraryFile, "en", languageFile);
            // The documents are links, no files to copy: the import log tells of no failed copy.
            Assert.DoesNotContain("acme.example", File.ReadAllText(log).Substring(logged.Length));

            // Texts puts the library language first, so each array reads English, then German.
            Assert.Equal(new[] { "Sensor maker", "Sensorhersteller" }, Texts(LibraryManagerDA.Manufacturers.Single().Description_Key));
            Device device = LibraryManagerDA.Devices.Single();
            Assert.Equal(new[] { "Light curtain", "Lichtvorhang" }, Texts(device.DeviceName_Key));
            // No German description: the default language's text is taken.
            Assert.Equal(new[] { "Type 4 curtain", "Type 4 curtain" }, Texts(device.Description_Key));
            Assert.Equal(new[] { "Curtains", "Vorhänge" }, Texts(LibraryManagerDA.Groups.Single().SubgroupName_Key));
            // The device's only use case is an input function, so it is filed under the Input
            // category.
            Assert.Equal(Localization.DevCategory_Input, LibraryManagerDA.GetAllCategoriesByManufactureId(LibraryJobsTests.Id(device.ManufatureId)).Single(c => c.CategoryId == device.CategoryId).CategoryName);
            // Documents that are no file beside the library file are kept as the device's links.
            Assert.Equal(new[] { "http://acme.example/en.pdf", "http://acme.example/de.pdf" }, Texts(device.Uri_Key).Select(t => LibraryManagerAttachmentHelper.DeSerializeUrlsXml(t).Single().URL));
            // Part number "P1" comes from the Device helper. The device is a subsystem because its
            // use case was stored, and its standard is ISO.
            Assert.Equal(new object[] { "LC-1", "P1", (int)DeviceTypeSubSystem.SS, (int)Std.ISO }, new object[] { device.Identifier, device.PartNumber, device.IsSubsystem, device.SafetyStandard });
            Usecase usecase = LibraryManagerDA.Usecases.Single();
            // The use case name is its first hierarchy with an "H1: " prefix.
            Assert.Equal(new[] { "H1: Stop", "H1: Halt" }, Texts(usecase.Name_Key));
            Assert.True(usecase.InputFunction && !usecase.LogicFunction && !usecase.OutputFunction);
            TypeTable1 type = LibraryManagerDA.GetAllTypeTable1ByUsecaseId(LibraryJobsTests.Id(usecase.UsecaseId)).Single();
            // PFH_d "1,5E-8", written with a comma, is read as 1.5E-8. Category "3" comes from
            // CAT_3, and the type name is the device name.
            Assert.Equal(new object[] { "d", 1.5E-8, 20.0, "3", true, "Light curtain" }, new object[] { type.PL, type.PFHD, type.TM, type.Category, type.ISOStandard, type.TypeName });

            // The import refuses a file changed after its CRC was set.
            File.WriteAllText(libraryFile, File.ReadAllText(libraryFile).Replace("P1", "P2"));
            Assert.Equal(-1, CheckSumWrapper.VerifyCRC(Quoted(libraryFile)));
        }

        /// <summary>
        /// A library in English and German exported as Library_export does (VDMALanguageExporter
        /// for the texts) and imported again has the same texts.
        /// </summary>
        [Fact]
        public void ExportedLibraryImportsBackAsItWas()
        {
            // A new English library, with German added as a supported language by its id.
            LibraryFolder.Create("en");
            int german = LibraryManagerDA.GetLanguageIdsforLanguageCode(new List<string> { "de" })["de"];
            LibraryManagerDA.AddSupportedLanguages(new List<int> { german });
            var man = new Manufacturer { ManufacturerName = "Acme", Version = "1.0.0", Description = "Sensor maker", IconFileName = "", URLink = "", LibId = "1" };
            LibraryManagerDA.AddManufacturer(man);
            LibraryManagerDA.AddCategory(new Category { CategoryName = "Sensors", ManufatureId = man.ManufaturerId });
            var group = new Subgroup { SubgroupName = "Curtains", CategoryId = LibraryManagerDA.Categorys.Single().CategoryId };
            LibraryManagerDA.AddGroup(group);
            // The group is read back so that its SubgroupId and CategoryId are the stored values.
            group = LibraryManagerDA.Groups.Single();
            var dev = new Device { DeviceName = "Light curtain", Description = "Type 4 curtain", Identifier = "LC-1", PartNumber = "P1", Revision = "A", Version = "001.000.000", Status = true, IconFileName = "",
                URLink = Link("http://acme.example/en"), DocFileName = "", ManufatureId = man.ManufaturerId, CategoryId = group.CategoryId, SubgroupId = group.SubgroupId, IsSubsystem = (int)DeviceTypeSubSystem.SS, SafetyStandard = (int)Std.ISO };
            // AddDevice returns the new id as a string, which is parsed with the invariant
            // culture.
            dev.DeviceId = int.Parse(LibraryManagerDA.AddDevice(dev), CultureInfo.InvariantCulture);
            var uc = new Usecase { DeviceId = dev.DeviceId, UsecaseName = "Stop", Description = "", Version = dev.Version, InputFunction = true, Info = "3", DeviceType = 1, Children = "" };
            LibraryManagerDA.AddUsecase(uc);
            // Each key gets its German text here; the English text was written by the add calls
            // above.
            foreach (var text in new[] { (man.Description_Key, "Sensorhersteller"), (group.SubgroupName_Key, "Vorhänge"), (dev.DeviceName_Key, "Lichtvorhang"), (dev.Description_Key, "Typ 4"), (dev.Uri_Key, Link("http://acme.example/de")), (uc.Name_Key, "Halt") })
            {
                LibraryManagerDA.AddLanguageText(text.Item1, german, text.Item2);
            }
            // Snapshot of the texts, English then German, taken before the export and used to
            // compare after the re-import.
            string[][] exported = new[] { man.Description_Key, group.SubgroupName_Key, dev.DeviceName_Key, dev.Description_Key, dev.Uri_Key, uc.Name_Key }.Select(Texts).ToArray();

            // Library_export.exporttoXML: the exporter fills the language part; device and use case refer to its keys.
            var language = new LanguageType();
            // The exporter fills the LanguageType it was given, using the language codes of
            // library 1.
            var exporter = new VDMALanguageExporter(language, LibraryManagerDA.GetSupportedLanguageCodes(1));
            exporter.InitializeLanguageKeys();
            LanguageTextType information = exporter.ExportManufacturer(LibraryManagerDA.Manufacturers.Single());
            language.Informations.Information = information;
            // The array is sized to the group count before ExportGroups fills it; the first
            // group's key is used for the device below.
            language.Groups = new LanguageNameType[LibraryManagerDA.Groups.Count];
            exporter.ExportGroups(LibraryManagerDA.Groups);
            dev = LibraryManagerDA.Devices.Single();
            DeviceVDMAText deviceText = exporter.ExportDeviceAttributes(dev);
            language.Names = new[] { deviceText.NameType };
            language.Descriptions = new[] { deviceText.DescriptionType };
            // A device without document files gets its links as documents.
            Assert.Empty(exporter.ExportDeviceDocFile(dev, Path.Combine(folder, "Acme.xml")));
            // The DocFiles entry is keyed by the device's name key, the key that DocFileName
            // points to below.
            language.DocFiles = new[] { new LanguageUrlType { Key = deviceText.NameType.Key, Text = exporter.GetVDMAURLs(exporter.GetDeviceURLsForLanguages(dev, LibraryManagerDA.GetSupportedLanguageCodes(1).Keys)).ToArray() } };
            UsecaseVDMAText usecaseText = exporter.ExportUsecase(LibraryManagerDA.Usecases.Single());
            language.Constraints = new[] { usecaseText.Constraint };
            // The parameter values are fixed, because only the texts are compared after the
            // re-import.
            var parameter = new ParameterDeviceType1 { PL = tPL.PL_d, PFH_d = "1E-7", TM_T1 = "20" };
            DeviceType device = Device(dev.Identifier, language.Groups[0].Key, deviceText.NameType.Key, UseCase(usecaseText.Constraint.Key, parameter));
            device.Description = Key(deviceText.DescriptionType.Key);
            device.DocFileName = Key(deviceText.NameType.Key);
            var library = new VDMA66413
            {
                Crc32 = "0x00000000",
                Manufacturer = new ManufacturerType { Name = man.ManufacturerName, Version = man.Version, DBFileName = "Acme.xml", Information = Key(information.Key), Language = language, Devices = new[] { device } }
            };
            string file = Write(library, "Acme.xml");

            // There is no language file, because the German texts travel in the library file's own
            // language part.
            Import(file, "en");

            Device imported = LibraryManagerDA.Devices.Single();
            string[][] importedTexts = new[] { LibraryManagerDA.Manufacturers.Single().Description_Key, LibraryManagerDA.Groups.Single().SubgroupName_Key,
                imported.DeviceName_Key, imported.Description_Key, imported.Uri_Key }.Select(Texts).ToArray();
            // The first five keys must match; the use case name is compared separately because the
            // import adds a prefix to it.
            Assert.Equal(exported.Take(5), importedTexts);
            // The use case name comes back composed from its constraint, as "H1: " and the name.
            Assert.Equal(exported[5].Select(name => "H1: " + name), Texts(LibraryManagerDA.Usecases.Single().Name_Key));
        }

        /// <summary>
        /// Library_export's save dialog filter: pairs of a label and its pattern.
        /// </summary>
        [Fact]
        public void ExportDialogFilterPairsLabelsWithPatterns()
        {
            string filter = Localization.Export_commonFileFilter + " (.xml)|*.xml|" + Localization.main_fileFilterAll + " (.*)|*.*";
            // Split on "|", the odd positions are the patterns: "Label (.xml)|*.xml|All (.*)|*.*"
            // gives four parts, and parts 1 and 3 are "*.xml" and "*.*".
            Assert.Equal(new[] { "*.xml", "*.*" }, filter.Split('|').Where((part, i) => i % 2 == 1));
        }

        /// <summary>
        /// Library_export under a German culture: a mission time of 20.54 years is rounded to
        /// "20.5" for the range check, which passes, and written as "20,5".
        /// </summary>
        [Fact]
        public void ExportedMissionTimeIsRoundedTheSameUnderAnyCulture()
        {
            // The culture is restored in finally, so the German culture does not leak into other
            // tests.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Formatted and rounded with the invariant culture, 20.54 becomes "20.5" with a
                // dot, whatever the current culture is.
                string t1 = SCTcommon.Roundoff(20.54.ToString(CultureInfo.InvariantCulture), 1, CultureInfo.InvariantCulture);
                // 20.5 lies within the tYear2 range.
                Assert.True(LibraryManagerHelper.VDMARangeCheck("tYear2", double.Parse(t1, CultureInfo.InvariantCulture)));
                // The German text of the value is the dot replaced by a comma.
                Assert.Equal("20,5", t1.Replace('.', ','));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// An .xlsx workbook filled in as the template asks is read and fills the library.
        /// </summary>
        [Fact]
        public void ExcelTemplateIsImported()
        {
            string file = Path.Combine(folder, "Template.xlsx");
            // The third use case row has PL "x", so it gives no type table row.
            Workbook(file, Template(
                new[] { "Sensors", "1.0.0", "Tester", "Draft", "http://acme.example", "Sensor library", "05.03.2020", "06.03.2020" },
                new[] { "Acme", "Maker", "http://acme.example", "1.2" },
                new[] { new[] { "Light curtain", "LC-1", "1.0", "Subsystem", "Sensors", "Optical", "P1", "A light curtain", "A" }, new[] { "Contactor", "K-1", "1.0", "Element", "Actuators", "Switching", "P2", "A contactor", "B" } },
                new[]
                {
                    LibraryJobsTests.Use("Light curtain", "LC-1", "Stop", "SS: SIL/PL", 7, "d", 8, "1E-7", 9, "3", 10, "20", 11, "65", 14, "ISO data"),
                    LibraryJobsTests.Use("Contactor", "K-1", "Switch", "SE: Wearing", 26, "50", 27, "1000000", 28, "20", 29, "90", 30, "Monitored", 31, "50000"),
                    LibraryJobsTests.Use("Light curtain", "LC-1", "Stray", "SS: SIL/PL", 7, "x", 8, "1E-7", 10, "20")
                }));

            // importFromExcel: the template is read, its library row gives the library, then AddManufacturer adds the rest.
            ExcelOperations excel = Excel();
            // ReadTemplate succeeds only when every sheet and its row 3 header match the template.
            Assert.True(excel.ReadTemplate(file));
            DataRow libdata = excel.GetDataValues("Step 1 Library Content").Rows[2];
            string[] version;
            // Version "1.0.0" comes back padded to three digits per part.
            Assert.True(SCTcommon.ValidateExcellibVersion(libdata.ItemArray[1].ToString().Trim(), out version));
            Assert.Equal(new[] { "Sensors", "001", "000", "000" }, new[] { libdata.ItemArray[0].ToString() }.Concat(version.Take(3)));
            // A fresh library database without a language argument.
            LibraryFolder.Create();
            var import = new ImportExcelLib();
            // excelobj is filled with the already-read template, so AddManufacturer works on it.
            Set(import, "excelobj", excel);
            // The private AddManufacturer is called with the file path and returns true on
            // success.
            Assert.True((bool)Call(import, "AddManufacturer", file));

            Assert.Equal("Acme", LibraryManagerDA.Manufacturers.Single().ManufacturerName);
            Assert.Equal(new[] { "Contactor", "Light curtain" }, LibraryManagerDA.Devices.Select(d => d.DeviceName).OrderBy(n => n));
            // A use case that gave no type table row is removed again.
            Assert.Equal(new[] { "Stop", "Switch" }, LibraryManagerDA.Usecases.Select(uc => uc.UsecaseName).OrderBy(n => n));
            Usecase stop = LibraryManagerDA.Usecases.Single(uc => uc.UsecaseName == "Stop");
            Assert.Equal(new object[] { "d", 1E-7, 20.0 }, LibraryManagerDA.GetAllTypeTable1ByUsecaseId(LibraryJobsTests.Id(stop.UsecaseId)).Select(t => new object[] { t.PL, t.PFHD, t.TM }).Single());
            Usecase wearing = LibraryManagerDA.Usecases.Single(uc => uc.UsecaseName == "Switch");
            // The Switch row's B10d of 1000000 is stored in type table 3.
            Assert.Equal(1E6, LibraryManagerDA.GetAllTypeTable3ByUsecaseId(LibraryJobsTests.Id(wearing.UsecaseId)).Single().B10d);
        }

        /// <summary>
        /// importFromExcel gives the new library the language chosen for it, as OnClickLanguageok
        /// does, before Library_properties.CreateNewLibrary hands it to CreateLibrary. Without a
        /// language CreateLibrary refuses it ("Language code is empty") and the file holds no library.
        /// </summary>
        [Fact]
        public void ExcelLibraryIsCreatedInTheChosenLanguage()
        {
            // Builds metadata for the given name and language, stores it with CreateLibrary in
            // "Import" mode, then reads it back by name.
            Func<string, string, LibraryMetaData> create = (name, language) =>
            {
                var lib = new LibraryMetaData { LibraryName = name, DisplayName = name, LibraryFileName = name, LibraryVersion = "1.0.0", Author = "Tester", ApprovedStatus = "Draft", URLink = "",
                    Description = "Sensor library", CreatedDate = DateTime.Today, ModifiedDate = DateTime.Today, LibraryFormatVersion = "format", CRC = "CRC", Language = language, SelectedLanguageCode = language };
                LibraryManagerDA.CreateLibrary(LibraryFolder.File(name), "Import", null, lib);
                return LibraryManagerDA.GetLibraryMetaData(name);
            };

            // Without a language code nothing is stored, so the metadata read back is null.
            Assert.Null(create("NoLanguage", null));
            Assert.Equal("German", create("German", "de").LibraryName);
            // GetLibraryinfo gives the description and language code of the German library just
            // created.
            Assert.Equal(new[] { "Sensor library", "de" }, new[] { LibraryManagerDA.GetLibraryinfo().Description, LibraryManagerDA.GetLibraryinfo().SelectedLanguageCode });
        }

        /// <summary>
        /// ExcelOperations.ReadTemplate refuses a workbook without one of the template's sheets or
        /// with another header in row 3.
        /// </summary>
        [Fact]
        public void WorkbookUnlikeTheTemplateIsRefused()
        {
            string file = Path.Combine(folder, "Template.xlsx");
            // A template with empty device and use case sheets.
            var sheets = Template(new[] { "Sensors", "1.0.0" }, new[] { "Acme" }, new string[0][], new string[0][]);
            // [2] is the header row and [1] is its second column; a different field name there
            // makes ReadTemplate refuse the workbook.
            sheets["Step 4 Devices"][2][1] = "Identifier";
            Workbook(file, sheets);
            Assert.False(Excel().ReadTemplate(file));

            sheets = Template(new[] { "Sensors", "1.0.0" }, new[] { "Acme" }, new string[0][], new string[0][]);
            // A workbook that lacks one of the template's sheets is refused as well.
            sheets.Remove("Step 3 Categories and groups");
            Workbook(file, sheets);
            Assert.False(Excel().ReadTemplate(file));
        }

        /// <summary>
        /// importUsecasesfromXML stores a use case only with a valid PL, a PFHd within that PL's
        /// range and a mission time from 1 to 99.9 years; a constraint of "#NotApplicable" only
        /// names no use case. A device without a stored use case stays a plain device; one whose
        /// output use case was refused is filed under Input (validatedevicesUCFunctions), its
        /// group moving with it.
        /// </summary>
        [Fact]
        public void UseCasesWithInvalidValuesAreNotImported()
        {
            // pl builds a PL d use case with the PFHd and mission time it is given.
            Func<string, string, string, UseCaseType> pl = (name, pfhd, tm) => UseCase(name, new ParameterDeviceType1 { PL = tPL.PL_d, PFH_d = pfhd, TM_T1 = tm });
            // U3 has a mission time of 120, outside 1 to 99.9 years, and is an output function
            // only. U2's PFHd of 1E-5 lies outside the PL d range; only U1 is valid.
            UseCaseType output = pl("U3", "1E-7", "120");
            output.Function.InputFunction = false;
            output.Function.OutputFunction = true;
            var library = new VDMA66413
            {
                Manufacturer = new ManufacturerType
                {
                    Name = "Acme", Version = "1.0.0",
                    Language = new LanguageType
                    {
                        LanguageKeys = new[] { new tLanguageKey { LanguageKey = "en" } },
                        Groups = new[] { Name("G1", "en", "Curtains"), Name("G2", "en", "Scanners") },
                        Names = new[] { Name("D1", "en", "Light curtain"), Name("D2", "en", "Scanner") },
                        Constraints = new[] { Name("U1", "en", "Stop"), Name("U2", "en", "Slow"), Name("U3", "en", "Muting"), Name("#NotApplicable", "en", "-") }
                    },
                    Devices = new[] { Device("LC-1", "G1", "D1", pl("U1", "1E-7", "20"), pl("U2", "1E-5", "20"), output), Device("SC-1", "G2", "D2", pl("#NotApplicable", "1E-7", "20")) }
                }
            };

            // Write sets a CRC even though this object sets none.
            Import(Write(library, "Acme.xml"), "en");

            // Only U1 is stored.
            Assert.Equal(new[] { "H1: Stop" }, LibraryManagerDA.Usecases.Select(uc => uc.UsecaseName));
            // Ordered by identifier: LC-1 became a subsystem, while SC-1, whose only constraint is
            // "#NotApplicable", stays a plain device.
            Assert.Equal(new[] { (int)DeviceTypeSubSystem.SS, (int)DeviceTypeSubSystem.OnlyDevice }, LibraryManagerDA.Devices.OrderBy(d => d.Identifier).Select(d => d.IsSubsystem));
            Func<int, string> category = id => LibraryManagerDA.Categorys.Single(c => c.CategoryId == id).CategoryName;
            // LC-1 had input and output use cases and was filed as Mixed. Once its output use case
            // was refused it moved to Input, and SC-1 was already Input.
            Assert.Equal(new[] { Localization.DevCategory_Input, Localization.DevCategory_Input }, LibraryManagerDA.Devices.OrderBy(d => d.Identifier).Select(d => category(d.CategoryId)));
            // Each group ends up under the Input category together with its device.
            Assert.Equal(new[] { "Curtains " + Localization.DevCategory_Input, "Scanners " + Localization.DevCategory_Input }, LibraryManagerDA.Groups.Select(g => g.SubgroupName + " " + category(g.CategoryId)).OrderBy(g => g));
        }

        /// <summary>
        /// The library version of a VDMA 66413 file: three numbers, padded to three digits, none
        /// longer than nine.
        /// </summary>
        [Fact]
        public void LibraryVersionNeedsThreeNumbers()
        {
            bool valid = false;
            // Returns the three parts padded to three digits and sets valid through ref.
            Assert.Equal(new[] { "001", "002", "010" }, ImportUniversalLib.ValidateUniversalVersion("1.2.10", ref valid));
            Assert.True(valid);
            // Two parts, a part that is not a number, and a part of ten digits are each rejected.
            ImportUniversalLib.ValidateUniversalVersion("1.2", ref valid);
            Assert.False(valid);
            ImportUniversalLib.ValidateUniversalVersion("1.2.x", ref valid);
            Assert.False(valid);
            ImportUniversalLib.ValidateUniversalVersion("1.2.1234567890", ref valid);
            Assert.False(valid);
        }

        /// <summary>
        /// LibraryManager, as the library pages use it: each text added in the library's language
        /// is added, unchanged, in every other supported language, and updated there too. With
        /// one language only, only that text is written.
        /// </summary>
        [Fact]
        public void TextsAreCopiedToAllSupportedLanguages()
        {
            // An English library with German and French supported.
            LibraryMetaData lib = LibraryFolder.Create("en");
            IDictionary<string, int> ids = LibraryManagerDA.GetLanguageIdsforLanguageCode(new List<string> { "de", "fr" });
            LibraryManagerDA.AddSupportedLanguages(ids.Values.ToList());
            var manager = new LibraryManager(lib);
            var device = new Device { DeviceName = "Valve", Description = "Valve block", Identifier = "V-1", Version = "001.000.000", URLink = "", DocFileName = "", IconFileName = "", CategoryId = 1, SubgroupId = 1, ManufatureId = 1, IsSubsystem = 3, Status = true };
            device.DeviceId = int.Parse(manager.AddDevice(device), CultureInfo.InvariantCulture);
            // Adding through LibraryManager writes the same name in all three languages.
            Assert.Equal(new[] { "Valve", "Valve", "Valve" }, Texts(device.DeviceName_Key));
            Assert.Equal(new[] { "Valve block", "Valve block", "Valve block" }, Texts(device.Description_Key));

            // UsecaseId 1 is used without a use case row being added.
            var type = new TypeTable3 { UsecaseId = 1, DeviceId = device.DeviceId, B10d = 1E6, TypeName = "Valve type", DCDescription = "Monitored", Description = "", DocFileName = "", URLink = "", IECname = "", IECdescription = "" };
            manager.AddSubSystemElementTypeTable3(type);
            // The row is read back so the update carries the stored id and TypeName_Key.
            type = LibraryManagerDA.GetAllTypeTable3ByUsecaseId("1").Single();
            type.TypeName = "Valve type 2";
            manager.UpdateSubSystemElementTypeTable3(type);
            Assert.Equal(new[] { "Valve type 2", "Valve type 2", "Valve type 2" }, Texts(type.TypeName_Key));

            // A new English-only library database; LibraryManager without a library writes the one
            // text.
            LibraryFolder.Create("en");
            var manufacturer = new Manufacturer { ManufacturerName = "Acme", Version = "1.0.0", Description = "Maker", LibId = "1" };
            new LibraryManager().AddManufacturer(manufacturer);
            Assert.Equal(new[] { "Maker" }, Texts(manufacturer.Description_Key));
        }

        /// <summary>
        /// DCMeasureObsoleteValueHandler: type table rows with the obsolete DC measures 29 and 30
        /// become a manual DC; other rows stay as they are.
        /// </summary>
        [Fact]
        public void ObsoleteDCMeasuresBecomeManual()
        {
            // A fresh library database with two type 2 rows and one type 3 row.
            LibraryFolder.Create();
            // DCSelected 29 and 30 are the obsolete measures; 5 is kept.
            LibraryManagerDA.AddSubSystemElementTypeTable2(new TypeTable2 { UsecaseId = 1, DeviceId = 1, MTTFd = 100, TypeName = "Obsolete", DCSelected = 29 });
            LibraryManagerDA.AddSubSystemElementTypeTable2(new TypeTable2 { UsecaseId = 2, DeviceId = 1, MTTFd = 100, TypeName = "Kept", DCSelected = 5 });
            LibraryManagerDA.AddSubSystemElementTypeTable3(new TypeTable3 { UsecaseId = 3, DeviceId = 1, B10d = 1E6, TypeName = "Obsolete", DCSelected = 30 });

            DCMeasureObsoleteValueHandler.UpdateCurrentLibraryElements();

            // Converted rows get DCSelected 0 and DCManual true, and the kept row stays at 5 and
            // false.
            Assert.Equal(new object[] { 0, true, 5, false }, LibraryManagerDA.GetAllTypeTable2().OrderBy(t => t.TypeName).SelectMany(t => new object[] { t.DCSelected, t.DCManual }));
            TypeTable3 type3 = LibraryManagerDA.GetAllTypeTable3().Single();
            Assert.Equal(new object[] { 0, true }, new object[] { type3.DCSelected, type3.DCManual });
        }

        /// <summary>
        /// The import's steps that run without the window, through ImportUniversalLib's own
        /// methods. importfromXML: the files' checks; the languages of the library file, then
        /// those of the language files. OnClickLanguageok: the library (Library_properties.
        /// CreateNewLibrary, here LibraryFolder.Create) with its languages; the manufacturer and the
        /// four import categories; per device its category, texts, group and use cases; the
        /// documents; validatedevicesUCFunctions files the devices again by their stored use cases.
        /// </summary>
        private static void Import(string path, string selected, params string[] languageFiles)
        {
            // Each schema is read from beside the program, and ReadChecked also asserts the CRC.
            VDMA66413 file = ReadChecked<VDMA66413>(path, "VDMA66413_2011-11_XML-Schema.xsd");
            var sides = languageFiles.Select(f => ReadChecked<VDMA66413_Language>(f, "VDMA66413_2011-11_Language_XML-Schema.xsd").Manufacturer.Language).ToList();
            // The codes are the library file's languages followed by those of each language file.
            var codes = new[] { file.Manufacturer.Language }.Concat(sides).SelectMany(l => l.LanguageKeys).Select(k => k.LanguageKey).ToList();
            // The parser gets the language files' parts first and the library file's own part
            // last.
            var parser = new VDMALanguageTextParser(selected, codes, sides.Concat(new[] { file.Manufacturer.Language }).ToList());
            var import = new ImportUniversalLib();
            // These private fields are set as importfromXML would leave them before
            // OnClickLanguageok.
            Set(import, "selectedlanugauekey", selected);
            ((List<string>)Get(import, "_lstLibraryLanguages")).AddRange(codes);
            // The library is created in the selected language; the importer then records every
            // code as supported.
            LibraryMetaData lib = LibraryFolder.Create(selected);
            var importer = new LanguageTextImporter(lib, codes);
            importer.UpdateSupportedLanguagesInformation();

            // Per-language descriptions: the selected one goes into the manufacturer, and
            // AddOtherTexts writes the rest under its key.
            var descriptions = (IDictionary<string, string>)Call(import, "GetAllLangValidManufDescs", parser);
            var manufacturer = new Manufacturer { ManufacturerName = file.Manufacturer.Name, Description = descriptions[selected], Version = "1.0.0", IconFileName = "", URLink = "", LibId = "DRAVEVIO1" };
            LibraryManagerDA.AddManufacturer(manufacturer);
            AddOtherTexts(importer, manufacturer.Description_Key, descriptions, selected);
            var categories = new Dictionary<Guid, string>();
            // The four import categories; their text keys and names go to ImportAllLanguageText
            // together with the selected language.
            foreach (string name in new[] { Localization.DevCategory_Input, Localization.Category_Import_Logic, Localization.DevCategory_Output, Localization.Category_Import_Mixed })
            {
                var category = new Category { CategoryName = name, ManufatureId = manufacturer.ManufaturerId };
                LibraryManagerDA.AddCategory(category);
                categories.Add(category.CategoryName_Key, name);
            }
            importer.ImportAllLanguageText(categories, new List<string> { selected });
            Func<string, int> categoryId = name => LibraryManagerDA.Categorys.Single(c => c.CategoryName == name).CategoryId;

            var identifiers = new List<string>();
            var documents = new Dictionary<string, DeviceDocFile>();
            foreach (DeviceType type in file.Manufacturer.Devices)
            {
                // Input, Logic or Output when every use case has only that function, else Mixed.
                var functions = (type.UseCases ?? new UseCaseType[0]).Where(uc => uc.Function != null).Select(uc => new[] { uc.Function.InputFunction, uc.Function.LogicFunction, uc.Function.OutputFunction }).ToList();
                // For example, all use cases [true,false,false] give 0 (Input); one with input and
                // output counts two flags, so no f matches and the result is -1 (Mixed). No use
                // cases with a Function also gives -1. The default of -1 is needed because 0 is a
                // valid index.
                int only = functions.Count == 0 ? -1 : Enumerable.Range(0, 3).FirstOrDefault(f => functions.All(uc => uc[f] && uc.Count(on => on) == 1), -1);
                string category = only < 0 ? Localization.Category_Import_Mixed : new[] { Localization.DevCategory_Input, Localization.Category_Import_Logic, Localization.DevCategory_Output }[only];
                // Every device starts as a plain device; the test above shows it becomes a
                // subsystem once a use case is stored. Status is the negated Archive flag.
                var device = new Device { Identifier = type.Identifier, PartNumber = type.PartNumber, Revision = type.Revision ?? "", Version = "001.000.000", Status = !type.Archive,
                    IconFileName = "", URLink = "", DocFileName = "", ManufatureId = manufacturer.ManufaturerId, CategoryId = categoryId(category), IsSubsystem = (int)DeviceTypeSubSystem.OnlyDevice };
                var names = (IDictionary<string, string>)Call(import, "GetAllLangValidDeviceNames", parser, type.Name, device);
                var texts = (IDictionary<string, string>)Call(import, "GetAllLangValidDeviceDesc", parser, type.Description, device);
                var groups = (IDictionary<string, string>)Call(import, "GetAllLangValidGpNames", parser, type.Group);
                device.DeviceName = names[selected];
                device.Description = texts[selected];
                var group = new Subgroup { SubgroupName = groups[selected], CategoryId = device.CategoryId };
                // Groups can be null before the first group exists. A group with the same name and
                // category is reused rather than added again.
                Subgroup existing = LibraryManagerDA.Groups == null ? null : LibraryManagerDA.Groups.FirstOrDefault(g => g.SubgroupName == group.SubgroupName && g.CategoryId == group.CategoryId);
                if (existing == null)
                {
                    LibraryManagerDA.AddGroup(group);
                    AddOtherTexts(importer, group.SubgroupName_Key, groups, selected);
                    // Read back to get the SubgroupId the add assigned.
                    existing = LibraryManagerDA.Groups.Single(g => g.SubgroupName == group.SubgroupName && g.CategoryId == group.CategoryId);
                }
                device.SubgroupId = existing.SubgroupId;
                // The identifier is listed before the device is added, and importUsecasesfromXML
                // receives the list.
                identifiers.Add(device.Identifier);
                device.DeviceId = int.Parse(LibraryManagerDA.AddDevice(device), CultureInfo.InvariantCulture);
                LibraryManagerDA.UpdateDeviceAttachments(device);
                AddOtherTexts(importer, device.DeviceName_Key, names, selected);
                AddOtherTexts(importer, device.Description_Key, texts, selected);
                // Only devices with a DocFileName key get an entry; the Device helper always sets
                // one.
                if (type.DocFileName != null)
                {
                    documents.Add(device.Identifier, new DeviceDocFile { DeviceIdentifier = device.Identifier, MapDocFileNames = (IDictionary<string, string>)Call(import, "GetAllLangValidDocNames", parser, type.DocFileName, device) });
                }
                var deviceTexts = new DeviceLanguageText { Device = device, NameText = names, DescriptionText = texts };
                Call(import, "importUsecasesfromXML", type, deviceTexts, identifiers, parser, importer, string.Empty);
            }
            // The devices are read back from the database because the use case import changed
            // them.
            ObservableCollection<Device> imported = LibraryManagerDA.GetAllDevicesByManufactureId(LibraryJobsTests.Id(manufacturer.ManufaturerId));
            new ImportVDMAAttachment(imported, manufacturer, parser, importer).ImportAttachmentsandicons(documents, path, selected);
            Call(import, "validatedevicesUCFunctions", imported, LibraryJobsTests.Id(manufacturer.ManufaturerId), importer);
        }

        private static void AddOtherTexts(LanguageTextImporter importer, Guid key, IDictionary<string, string> texts, string selected)
        {
            // Removes the selected language from the caller's own dictionary, so later users of
            // it, such as deviceTexts, see only the other languages.
            texts.Remove(selected);
            importer.AddLanguageTextToDB(key, texts);
        }

        /// <summary>
        /// Looks up a private instance method by name. A missing method makes GetMethod return null
        /// and the call fail, and an exception inside the method arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static object Call(object target, string method, params object[] arguments)
            => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, arguments);

        private static object Get(object target, string field)
            => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        private static void Set(object target, string field, object value)
            => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>
        /// ExcelOperations as its constructor makes it (Excel, the template); the constructor
        /// itself names MessageBox for the case that Excel does not start.
        /// </summary>
        private static ExcelOperations Excel()
        {
            // GetUninitializedObject skips the constructor, so only the two fields set here hold
            // values.
            var excel = (ExcelOperations)RuntimeHelpers.GetUninitializedObject(typeof(ExcelOperations));
            // excelApp is created from the field's declared type through its parameterless
            // constructor.
            Set(excel, "excelApp", Activator.CreateInstance(typeof(ExcelOperations).GetField("excelApp", BindingFlags.Instance | BindingFlags.NonPublic).FieldType));
            Set(excel, "objtemplate", new Import());
            return excel;
        }

        /// <summary>
        /// The template's sheets: a title row, a hint row, the field names of Import.GetFieldNames
        /// in row 3, then the data rows.
        /// </summary>
        private static Dictionary<string, string[][]> Template(string[] library, string[] manufacturer, string[][] devices, string[][] usecases)
        {
            var data = new Dictionary<string, string[][]>
            {
                { "Step 1 Library Content", new[] { library } }, { "Step 2 Manufacturer", new[] { manufacturer } }, { "Step 3 Categories and groups", new string[0][] },
                { "Step 4 Devices", devices }, { "Step 5 Usecases", usecases }
            };
            var template = new Dictionary<string, string[][]>();
            foreach (KeyValuePair<string, string[][]> sheet in data)
            {
                // Each sheet's header row is 34 columns wide, and each field name is placed at the
                // column its cell reference names.
                var header = new string[34];
                foreach (DictionaryEntry field in new Import().GetFieldNames(sheet.Key))
                {
                    // The keys are row 3 cell references: "B3" gives "B", which is column 2 and
                    // index 1; "AB3" gives "AB", which is 1 × 26 + 2 = 28 and index 27.
                    string cell = ((string)field.Key).TrimEnd('3');
                    header[cell.Aggregate(0, (column, letter) => column * 26 + letter - 'A' + 1) - 1] = (string)field.Value;
                }
                // Rows in order: the sheet name as title, a hint, the header, then the data.
                template.Add(sheet.Key, new[] { new[] { sheet.Key }, new[] { "Fill in below" }, header }.Concat(sheet.Value).ToArray());
            }
            return template;
        }

        /// <summary>Writes the sheets as an .xlsx workbook, every value as text.</summary>
        private static void Workbook(string file, Dictionary<string, string[][]> sheets)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(file, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbook = document.AddWorkbookPart();
                workbook.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook(new Sheets());
                uint id = 1;
                foreach (KeyValuePair<string, string[][]> sheet in sheets)
                {
                    var part = workbook.AddNewPart<WorksheetPart>();
                    // Empty values get no cell; every other value is an inline string at its
                    // column letter and 1-based row.
                    part.Worksheet = new Worksheet(new SheetData(sheet.Value.Select((row, r) => new Row(row.Select((value, c) => string.IsNullOrEmpty(value) ? null : new Cell
                    {
                        CellReference = ColumnName(c) + (r + 1).ToString(CultureInfo.InvariantCulture), DataType = CellValues.InlineString, InlineString = new InlineString(new Text(value))
                    }).Where(cell => cell != null)) { RowIndex = (uint)(r + 1) })));
                    // Sheet ids count from 1 in the dictionary's order.
                    workbook.Workbook.Sheets.Append(new Sheet { Name = sheet.Key, SheetId = id++, Id = workbook.GetIdOfPart(part) });
                }
            }
        }

        private static string ColumnName(int column)
            => column < 26 ? ((char)('A' + column)).ToString() : ColumnName(column / 26 - 1) + (char)('A' + column % 26);

        /// <summary>The texts of a key, the library's language first.</summary>
        private static string[] Texts(Guid key)
        {
            int selected = LibraryManagerDA.GetLibraryinfo().SelectedLanguage_Id;
            // OrderBy on a bool puts false first, so the selected language's text leads and the
            // rest keep their stored order.
            return LibraryManagerDA.GetAllTextForKey(key).OrderBy(t => t.LanguageId != selected).Select(t => t.Text).ToArray();
        }

        /// <summary>Library_export.saveXML, then CheckSumWrapper.SetCRC.</summary>
        private string Write<T>(T content, string name)
        {
            string file = Path.Combine(folder, name);
            // The writer is closed before SetCRC, so the CRC covers the whole file.
            using (var writer = new StreamWriter(file))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, content);
            }
            // SetCRC takes the path in quotes and returns "-1" when it fails.
            Assert.NotEqual("-1", CheckSumWrapper.SetCRC(Quoted(file)));
            return file;
        }

        /// <summary>
        /// What importfromXML and importLanguageFile check before they read a file: its CRC and,
        /// as ValidateSchema does, the schema beside the program (errors with an inner exception
        /// and the fixed Version are let pass).
        /// </summary>
        private static T ReadChecked<T>(string file, string schema)
        {
            // VerifyCRC returns 0 for a file whose CRC matches.
            Assert.Equal(0, CheckSumWrapper.VerifyCRC(Quoted(file)));
            var errors = new List<string>();
            // XmlResolver is null, so loading resolves no external resources.
            var document = new XmlDocument { XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(Path.Combine(LibraryManagerHelper.GetAppPath(), schema)))
            {
                document.Schemas.Add(XmlSchema.Read(reader, null));
            }
            document.Load(file);
            document.Validate((sender, e) =>
            {
                // Errors that carry an inner exception, and the message about the fixed Version,
                // are let through; any other error fails the test.
                if (e.Exception.InnerException == null && e.Exception.Message != "The value of the 'Version' attribute does not equal its fixed value.")
                {
                    errors.Add(e.Message);
                }
            });
            Assert.Empty(errors);
            return Read<T>(file);
        }

        /// <summary>
        /// Deserializes with no CRC or schema check.
        /// </summary>
        private static T Read<T>(string file)
        {
            using (var reader = new StreamReader(file))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        private static string Link(string url)
            => LibraryManagerAttachmentHelper.SerializeUrls(new Collection<URLs> { new URLs { URL = url } });

        private static string Quoted(string file)
            => "\"" + file + "\"";

        private static tKey Key(string key)
            => new tKey { Key = key, Value = string.Empty };

        private static LanguageNameType Name(string key, string language, string text)
            => new LanguageNameType { Key = key, Text = new[] { new LanguageNameTypeText { LanguageKey = language, Value = text } } };

        private static LanguageTextType Text(string key, string language, string text)
            => new LanguageTextType { Key = key, Text = new[] { new LanguageTextTypeText { LanguageKey = language, Value = text } } };

        private static DeviceType Device(string identifier, string group, string name, params UseCaseType[] usecases)
            => new DeviceType { Identifier = identifier, Group = Key(group), Name = Key(name), Description = Key(name), DocFileName = Key(name), PartNumber = "P1", Revision = "A", UseCases = usecases };

        /// <summary>An input use case of category 3 named by its first hierarchy, as Library_export writes one.</summary>
        private static UseCaseType UseCase(string name, object parameter)
        {
            // Only Hierarchy1 is set, and the import turns it into the "H1: " name. The three
            // Specified flags make the serializer write every function flag, with Logic and Output
            // false.
            return new UseCaseType
            {
                Constraints = new UseCaseTypeConstraints { Hierarchy1 = Key(name) },
                Function = new UseCaseTypeFunction { InputFunction = true, InputFunctionSpecified = true, LogicFunctionSpecified = true, OutputFunctionSpecified = true },
                InfoConfig = tInfoConfig.CAT_3,
                Parameter = new UseCaseTypeParameter { Item = parameter }
            };
        }
    }
}
