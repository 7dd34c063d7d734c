/*
 * Gives the tests in the "Library" collection one shared temporary folder for the whole run,
 * written into the executable's appSettings so the library data access code looks there, and
 * deletes it once the collection is done. xUnit builds this fixture once, before the collection's
 * first test, so the folder and settings exist before any test calls Create or File. Create makes
 * numbered libraries through LibraryManagerDA, and File turns a library name into its path in the
 * folder.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using EVRIVIK.Library.Model;
using EVRIVIK.Utilities;
using Xunit;

namespace EVRIVIK.Tests.Library
{
    /// <summary>
    /// One temporary library folder for the test run, named in the settings the library manager
    /// reads (LibrayDBFolder, FSDTLibraryXmlFile); removed at the end.
    /// </summary>
    public sealed class LibraryFolder : IDisposable
    {
        /// <summary>
        /// The trailing separator lets File add a name straight onto the path, and the GUID makes
        /// the folder new for every run.
        /// </summary>
        public static readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "EVRIVIK-lib-" + Guid.NewGuid().ToString("N")) + System.IO.Path.DirectorySeparatorChar;

        /// <summary>
        /// Shared by all Create calls; the first call gives "Lib1", the next "Lib2", so names never
        /// repeat within a run.
        /// </summary>
        private static int count;

        public LibraryFolder()
        {
            Directory.CreateDirectory(Path);
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Removing each key before adding it leaves only this run's value stored.
            config.AppSettings.Settings.Remove("LibrayDBFolder");
            config.AppSettings.Settings.Add("LibrayDBFolder", Path);
            config.AppSettings.Settings.Remove("FSDTLibraryXmlFile");
            config.AppSettings.Settings.Add("FSDTLibraryXmlFile", "Libraries.xml");
            // RefreshSection after Save makes later reads of appSettings load the saved file again
            // instead of cached values.
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Creates a new library in the folder as the application does and makes it the current one.
        /// </summary>
        public static LibraryMetaData Create(string language = "en")
        {
            string name = "Lib" + (++count).ToString(CultureInfo.InvariantCulture);
            var libdata = new LibraryMetaData
            {
                LibraryName = name, LibraryFileName = name, FileName = name, DisplayName = name, LibraryVersion = "1.0.0", Author = "Tester",
                ApprovedStatus = "Draft", CreatedDate = DateTime.Today, ModifiedDate = DateTime.Today, Description = "Test library", URLink = "http://example.org",
                SelectedLanguageCode = language
            };
            // The path comes from File, so the new library is created in the temporary folder.
            LibraryManagerDA.CreateLibrary(File(name), "New", null, libdata);
            return libdata;
        }

        public static string File(string name)
        {
            // For name "Lib1" this gives the folder path, then "Lib1.", then the export extension.
            return Path + name + "." + Localization.Export_abbExtension;
        }

        public void Dispose()
        {
            // Closes the connection before deleting, so no open database file is left in the
            // folder.
            LibraryManagerDA.SqlConnectionClose();
            Directory.Delete(Path, true);
        }
    }

    /// <summary>
    /// Links the fixture to the name used by [Collection("Library")].
    /// </summary>
    [CollectionDefinition("Library")]
    public class LibraryCollection : ICollectionFixture<LibraryFolder>
    {
    }
}
