namespace EVRIVIK.Library.Model
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Globalization;
    using EVRIVIK.Utilities;
    using System.IO;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// The Library Manipulation Methods (other than Library object operation) will be called 
    /// from this Class. The methods which are responsible to perform data manipulation 
    /// activities in Library will be defined inside this class.     
    /// </summary>
    public static class LibraryManagerDA
    {
        #region "Fields"

        /// <summary>
        /// Object for library table data access class
        /// </summary>
        private static LibraryDA libraryDA = new LibraryDA();

        /// <summary>
        /// Object for manufacturer data access class
        /// </summary>
        private static ManufacturerDA manufacturerDA = new ManufacturerDA();

        /// <summary>
        /// Object for category data access class
        /// </summary>
        private static CategoryDA categoryDA = new CategoryDA();

        /// <summary>
        /// Object for Group data access class
        /// </summary>
        private static GroupDA groupDA = new GroupDA();

        /// <summary>
        /// Object for  Device data access class
        /// </summary>
        private static DeviceDA deviceDA = new DeviceDA();

        /// <summary>
        /// Object for  typetable1 data access class
        /// </summary>
        private static TypeTable1DA typeTable1DA = new TypeTable1DA();

        #endregion

        #region "Properties"

        /// <summary>
        /// Stores a value representing current library name
        /// </summary>
        private static string libraryName;

        /// <summary>
        /// Gets or sets library name
        /// </summary>
        public static string LibraryFileName
        {
            get { return libraryName; }
            set{libraryName = value;}
        }

        /// <summary>
        /// Stores a value representing Library Path
        /// </summary>
        private static string libraryPath;

        /// <summary>
        /// Gets Library Folder Path.
        /// </summary>
        public static string LibraryPath
        {
            get
            {
                // The value is read from configuration once and then cached. If the configured
                // value is empty, the cache stays empty and configuration is read again on every
                // access.
                if (string.IsNullOrEmpty(libraryPath))
                {
                    libraryPath = getConfigurationData(ConfigurationField.LibPath);
                }

                return libraryPath;
            }
        }

        /// <summary>
        /// Stores a value representing Library config file Name.
        /// </summary>
        private static string libraryConfigFileName;

        /// <summary>
        /// Gets Library Config file name
        /// </summary>
        internal static string LibraryConfigFileName
        {
            get
            {
                // Same lazy caching as LibraryPath, but this property also has a setter, and the
                // setter overrides the configured file name until it is set back to null or empty.
                if (string.IsNullOrEmpty(libraryConfigFileName))
                {
                    libraryConfigFileName = getConfigurationData(ConfigurationField.LibFile);
                }

                return libraryConfigFileName;
            }

            set
            {
                libraryConfigFileName = value;
            }
        }

        /// <summary>
        /// Gets collection of manufacturer.
        /// </summary>
        public static ObservableCollection<Manufacturer> Manufacturers
        {
            // Each access re-reads the library metadata and every manufacturer row, and returns a
            // new collection. Do not read this property inside a loop.
            get
            {
                // The texts are resolved in the library's selected language at the time of access.
                // Switching languages requires reading the property again.
                LibraryMetaData libdata = GetLibraryinfo();
                ObservableCollection<Manufacturer> lstLibManufacturers = ManufacturerDA.GetAllLibManufacturers();
                if (lstLibManufacturers != null)
                {

                    foreach (Manufacturer manufacturer in lstLibManufacturers)
                    {
                        manufacturer.Description = LanguageTextsDA.GetText(manufacturer.Description_Key, libdata.SelectedLanguage_Id);
                    }

                }

                return lstLibManufacturers;

            }
        }

        /// <summary>
        /// Gets collection of Categories.
        /// </summary>
        public static ObservableCollection<Category> Categorys
        {
            // Each access builds a fresh collection with names in the current selected language.
            // Edits made to a previously returned collection are not kept here.
            get
            {
                LibraryMetaData libdata = GetLibraryinfo();
                ObservableCollection<Category> categories = categoryDA.GetAllCategories();
                if (categories != null)
                {
                    foreach (Category category in categories)
                    {
                        category.CategoryName = LanguageTextsDA.GetText(category.CategoryName_Key, libdata.SelectedLanguage_Id);
                    }
                }

                return categories;
            }
        }

        /// <summary>
        /// Gets collection of sub groups.
        /// </summary>
        public static ObservableCollection<Subgroup> Groups
        {
            get
            {
                LibraryMetaData libdata = GetLibraryinfo();
                ObservableCollection<Subgroup> subgroups = groupDA.GetAllGroups();
                if (subgroups != null)
                {
                    foreach (Subgroup subgroup in subgroups)
                    {
                        subgroup.SubgroupName = LanguageTextsDA.GetText(subgroup.SubgroupName_Key, libdata.SelectedLanguage_Id);
                    }
                }

                return subgroups;
            }
        }

        /// <summary>
        /// Gets collection of devices.
        /// </summary>
        public static ObservableCollection<Device> Devices
        {
            get 
            {
                // The four device texts are looked up separately, so one device costs four text
                // queries.
                LibraryMetaData libdata = GetLibraryinfo();
                ObservableCollection<Device> devices = deviceDA.GetAllDevices();
                if (devices != null)
                {
                    foreach (Device device in devices)
                    {
                        device.Description = LanguageTextsDA.GetText(device.Description_Key, libdata.SelectedLanguage_Id);
                        device.DeviceName = LanguageTextsDA.GetText(device.DeviceName_Key, libdata.SelectedLanguage_Id);
                        device.URLink = LanguageTextsDA.GetText(device.Uri_Key, libdata.SelectedLanguage_Id);
                        device.DocFileName = LanguageTextsDA.GetText(device.DocFileName_Key, libdata.SelectedLanguage_Id);
                    }
                }

                return devices;
            }
        }
       
        /// <summary>
        /// Gets collection of usecases.
        /// </summary>
        public static ObservableCollection<Usecase> Usecases
        {
            get 
            {
                // Each use case needs two text lookups, one for the name and one for the
                // description.
                LibraryMetaData libdata = GetLibraryinfo();
                ObservableCollection<Usecase> usecases = UseCaseDA.GetAllUsecases();
                if (usecases != null)
                {
                    foreach (Usecase usecase in usecases)
                    {
                        usecase.UsecaseName = LanguageTextsDA.GetText(usecase.Name_Key, libdata.SelectedLanguage_Id);
                        usecase.Description = LanguageTextsDA.GetText(usecase.Description_Key, libdata.SelectedLanguage_Id);
                    }
                }

                return usecases;
            }
        }

        #endregion

        #region "Library Methods"

        /// <summary>
        /// This method will create a new library database.
        /// </summary>        
        /// <param name="dbFileName">Name of the library database file</param>
        /// <param name="LibraryFlag">LibraryFlag</param>
        /// <param name="previousFileName">Previous file name</param>
        /// <param name="libdata">Library database metadata</param>
        public static void CreateLibrary(string dbFileName, string LibraryFlag, string previousFileName, LibraryMetaData libdata)
        {
                libraryDA.CreateLibrary(dbFileName, LibraryFlag, previousFileName, libdata);
        }

        /// <summary>
        /// Creates a new version of the library based on the given library name.
        /// </summary>
        /// <param name="dbFileName">Library name</param>
        /// <param name="previousFileName">Previous file name</param>
        /// <param name="libdata">Library database metadata</param>
        /// <returns>LibraryMetaData</returns>
        public static LibraryMetaData CreateNewVersionLibrary(string dbFileName, string previousFileName, LibraryMetaData libdata)
        {
            return libraryDA.CreateNewVersionLibrary(dbFileName, previousFileName, libdata);
        }

        /// <summary>
        /// Creates a New library based on the given file name.
        /// </summary>
        /// <param name="fileName">Library file name</param>
        /// <param name="libraries">Libraries</param>
        public static void CreateNewLibrary(string fileName, Libraries libraries)
        {
            LibraryDA.CreateNewLibrary(fileName, libraries);
        }

        /// <summary>
        ///This method will delte the DB File Name.
        /// </summary>
        /// <param name="dbFileName">dbFileName</param>
        public static void DeleteDBFileName(string dbFileName)
        {
            LibraryDA.DeleteDBFileName(dbFileName);
        }

        /// <summary>
        /// This method will update the Recent Library.
        /// </summary>
        public static void UpdateRecentLibraryName()
        {
            LibraryDA.UpdateRecentLibraryConfiguration();
        }

        /// <summary>
        /// This method will return all library available.
        /// </summary>
        public static ObservableCollection<LibraryMetaData> GetAllLibraries(out string mostRecentLibraryName)
        {
            return LibraryDA.GetAllLibraries(out mostRecentLibraryName);
        }
        /// <summary>
        /// This method will return the checksum of the library .
        /// </summary>
        public static string GetCheckSum(string lib)
        {
            return (libraryDA.GetCheckSum(lib));
        }

        /// <summary>
        /// This method will return the checksum of the library while importing .
        /// </summary>
        public static string GetCheckSumwhileimport(string libpath, LibraryMetaData lib)
        {
            return (libraryDA.GetCheckSumwhileimport(libpath, lib));
        }

        /// <summary>
        /// This method will insert the checksum .
        /// </summary>
        public static void InsertChecksum(string chksum, string lib)
        {
            libraryDA.InsertChecksum(chksum, lib);
        }

        /// <summary>
        /// This method will reset the CRC .
        /// </summary>
        public static void ResetCRC(string lib)
        {
            libraryDA.ResetCRC(lib);
        }

        /// <summary>
        /// This method will return the CRC of the  library .
        /// </summary>
        public static string CalculateChecksum(string dbpath)
        {
            return LibraryDA.CalculateChecksum(dbpath);
        }

        /// <summary>
        ///This method will update the library version.
        /// </summary>
        /// <param name="lib"></param>
        public static void UpdateLibVersion(LibraryMetaData lib)
        {
            LibraryDA.UpdateLibVersion(lib);
        }

        /// <summary>
        /// This method will update the library lock status and checksum.
        /// </summary>
        public static void UpdateLibLockStatusandChechsum(string dbpath)
        {
            libraryDA.UpdateLibLockStatusandChechsum(dbpath);
        }

        /// <summary>
        /// This method will update the library .
        /// </summary>
        /// <param name="lib"></param>
        public static void UpdateLibrary(LibraryMetaData lib)
        {
            // The library settings row is always read with id 1, so a database is expected to hold
            // exactly one library row.
            LibraryMetaData libdata = libraryDA.GetLibraryById(1);
            // The text keys come from the stored row, not from the caller's object. A caller
            // therefore cannot redirect the description or URL texts to other keys.
            lib.Description_Key = libdata.Description_Key;
            lib.URL_Key = libdata.URL_Key;

            // An empty language code keeps the stored language, so the texts below are written
            // under the language that is already selected.
            if (!string.IsNullOrEmpty(lib.SelectedLanguageCode))
            {
                lib.SelectedLanguage_Id = StandardKnownLanguagesDA.GetLanguageIdentifier(lib.SelectedLanguageCode);
            }
            else
            {
                lib.SelectedLanguage_Id = libdata.SelectedLanguage_Id;                    
            }

            // The row is written first so that the text updates below use the language id resolved
            // above, which may be a newly selected language.
            LibraryDA.UpdateLibrary(lib);
            LanguageDependentOperationsDA.UpdateLanguageText(lib.Description_Key, lib.SelectedLanguage_Id, lib.Description);
            LanguageDependentOperationsDA.UpdateLanguageText(lib.URL_Key, lib.SelectedLanguage_Id, lib.URLink);

        }
                
        /// <summary>
        /// This method will return the Library information based on given library name.
        /// </summary>
        /// <param name="libname">Library Name</param>
        /// <returns>LibraryMetaData</returns>
        public static LibraryMetaData GetLibinfo(string libname)
        {
            LibraryMetaData libdata = LibraryDA.GetLibinfo(libname);
            if (libdata != null)
            {
                // The trailing arguments look the texts up in the named library file, not the
                // currently selected one.
                libdata.Description = LanguageTextsDA.GetText(libdata.Description_Key, libdata.SelectedLanguage_Id, libname, true);                              
                libdata.URLink = LanguageTextsDA.GetText(libdata.URL_Key, libdata.SelectedLanguage_Id, libname, true);                
                libdata.SelectedLanguageCode = StandardKnownLanguagesDA.GetLanguageCode(libdata.SelectedLanguage_Id, libname, true);
            }
            return libdata;
        }

        /// <summary>
        /// Only the description and URL texts are switched to the requested language.
        /// SelectedLanguage_Id and SelectedLanguageCode on the returned object still name the
        /// library's own selected language.
        /// </summary>
        public static LibraryMetaData GetLibraryInfoForLanguage(string languageCode)
        {
            LibraryMetaData libdata = LibraryManagerDA.GetLibraryinfo();
            int languageId = StandardKnownLanguagesDA.GetLanguageIdentifier(languageCode);            
            // The language id is resolved even when the library info is null. In that case the
            // method simply returns null.
            if(libdata != null)
            {
                libdata.Description = LanguageTextsDA.GetText(libdata.Description_Key, languageId);
                libdata.URLink = LanguageTextsDA.GetText(libdata.URL_Key, languageId);
            }
            return libdata;
        }
        
        /// <summary>
        /// This method will return the Library information based on selected library name.
        /// </summary>
        /// <returns>LibraryMetaData</returns>
        public static LibraryMetaData GetLibraryinfo(string libname)
        {
            LibraryMetaData libdata = LibraryDA.GetLibraryinfo(libname);
            if (libdata != null)
            {
                libdata.Description = LanguageTextsDA.GetText(libdata.Description_Key, libdata.SelectedLanguage_Id, libname, true);                
                libdata.URLink = LanguageTextsDA.GetText(libdata.URL_Key, libdata.SelectedLanguage_Id, libname, true);
                libdata.SelectedLanguageCode = StandardKnownLanguagesDA.GetLanguageCode(libdata.SelectedLanguage_Id, libname, true);
            }
            return libdata;
        }

        /// <summary>
        /// This method will return the Library information based on selected library name.
        /// </summary>
        /// <returns>LibraryMetaData</returns>
        public static LibraryMetaData GetLibraryinfo()
        {
            // The folder is read from configuration on every call rather than through the cached
            // LibraryPath. Nearly every method in this class calls this, so each call re-reads the
            // settings and the library row.
            string strlibrarypath = getConfigurationData(ConfigurationField.LibPath);
            // Reads metadata from the file named by LibraryFileName. If that name is null, the
            // path becomes folder + "." + extension.
            return GetLibraryinfo(string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}", strlibrarypath, LibraryFileName, ".", Localization.Export_abbExtension));
        }

        /// <summary>
        /// This method will return the Library information based on selected library name.
        /// </summary>
        /// <returns>LibraryMetaData</returns>
        public static LibraryMetaData GetLibraryMetaData(string libName)
        {
            string strlibrarypath = getConfigurationData(ConfigurationField.LibPath);
            return GetLibraryinfo(string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}", strlibrarypath, libName, ".", Localization.Export_abbExtension));
        }

        /// <summary>
        /// This method will open the SqlConnection of  library .
        /// </summary>
        /// <returns></returns>
        internal static SqlCeConnection SqlConnectionOpen(string libname = null)
        {
            try
            {
                string strlibrarypath = getConfigurationData(ConfigurationField.LibPath);
                // Without a library name, this opens the currently selected library
                // (LibraryFileName). The path is folder + name + "." + extension, the same shape
                // GetLibraryinfo builds.
                string dBFilePath = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}", strlibrarypath, !string.IsNullOrEmpty(libname) ? libname : LibraryFileName, ".", Localization.Export_abbExtension);
                // The file path is wrapped in single quotes because the base folder contains
                // spaces. Without the quotes the connection string would split at the first space.
                SqlCeConnection sqlce = new SqlCeConnection(string.Format(CultureInfo.InvariantCulture, "{0}'{1}'{2}", "Data Source=", dBFilePath, ";Persist Security Info=False;"));
                sqlce.Open();
                return sqlce;
            }
            catch (Exception ex)
            {
                //Log the exception 
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                // On any failure, including a missing file, the exception is logged and null is
                // returned instead of thrown. Every caller must check for null before using the
                // connection.
                return null; //connection is null.
            }
        }

        /// <summary>
        /// This method will return the schema version of the library database.
        /// </summary>
        /// <returns>InternalProductInformation</returns>
        public static InternalProductInformation GetSchemaVersion(string filename)
        {
            return libraryDA.GetSchemaVersion(filename);
        }

        /// <summary>
        /// This method will return the checksum details.
        /// </summary>
        /// <returns>string</returns>
        public static string GetCRC(string libpath)
        {
            return LibraryDA.GetCRC(libpath);
        }

        /// <summary>
        /// Method to empty all connection pools in libraryDA.
        /// </summary>
        public static void SqlConnectionClose()
        { 
            libraryDA.SqlConnectionClose();
        }

        /// <summary>
        /// Method to add the supported languages.
        /// </summary>
        public static void AddSupportedLanguages(IList<int> languageIds)
        {
              // Every id is added to the current library's id. Whether duplicates or unknown ids
              // are rejected is left to SupportedLanguagesDA.
              LibraryMetaData libdata = GetLibraryinfo();

              foreach (int languageId  in languageIds)
              { 
                  SupportedLanguagesDA.AddSupportedLanguage(languageId, libdata.LibraryID);
              }          
        }
        
        /// <summary>
        /// Update the language by selecting.
        /// </summary>
        public static void UpdateLanguage(LibraryMetaData lib)
        {
            // An empty language code returns without writing anything, so the stored language
            // stays unchanged.
            if (!string.IsNullOrEmpty(lib.SelectedLanguageCode))
            {
                lib.SelectedLanguage_Id = StandardKnownLanguagesDA.GetLanguageIdentifier(lib.SelectedLanguageCode);
            }
            else
            {            
                return;            
            }

            LibraryDA.UpdateLanguage(lib);   
        }
                
        #endregion

        #region "Manufacturer Methods"

        /// <summary>
        /// This method will add the new manufacturer.
        /// </summary>
        /// <param name="manufacturer"></param>
        /// <returns>result of adding the manufacturer</returns>
        public static bool AddManufacturer(Manufacturer manufacturer)
        {
            // The text is created under the selected language first, so the manufacturer row can
            // be stored with a key that already exists.
            LibraryMetaData libdata = GetLibraryinfo();
            
               LanguageText text = LanguageDependentOperationsDA.AddLanguageDependentText (new LanguageTextInput()
               {
                    LanguageCode = libdata.SelectedLanguageCode,
                    LanguageTextType = "Description",
                    Text = manufacturer.Description
               });

            manufacturer.Description_Key = text.Key;
            return manufacturerDA.AddManufacturer(manufacturer);            
        }

        /// <summary>        
        /// This Method returns all the supported languages of current library and
        /// return it as Dictionary collection where language code as keys and language 
        /// languageID as values.
        /// </summary>
        /// <param name="libraryId">LibraryID</param>
        public static IDictionary<string, int> GetAllSupportedLanguages(int libraryId = 1)
        {
            IDictionary<string, int> usedLanguages = new Dictionary<string, int>();

            // If two language ids map to the same code, the first one wins and later ones are
            // silently skipped. For example, ids 3 and 7 both giving "en" yields {"en": 3}.
            foreach (int currentLanguageId in libraryDA.GetAllSupportedLanguages(libraryId))
            {
                //source language code
                string languageCode = StandardKnownLanguagesDA.GetLanguageCode(currentLanguageId);

                //target language code and Ids
                int mappedLanguageId = 0;

                if (!usedLanguages.TryGetValue(languageCode, out mappedLanguageId))
                {
                    usedLanguages.Add(languageCode, currentLanguageId);
                }
            }
            return usedLanguages;
        }

        /// <summary>        
        /// This Method returns all the supported languages of current library and
        /// return it as Dictionary collection where language code as values and language 
        /// LanguageID as keys.
        /// </summary>
        /// <param name="libraryId">LibraryID</param>
        public static IDictionary<int,string> GetSupportedLanguageCodes(int libraryId = 1)
        {
            IDictionary<int,string> usedLanguages = new Dictionary<int,string>();

            foreach (int currentLanguageId in libraryDA.GetAllSupportedLanguages(libraryId))
            {
                //source language code
                string languageCode = StandardKnownLanguagesDA.GetLanguageCode(currentLanguageId);

                // Unlike GetAllSupportedLanguages, this uses Add with no duplicate check. An id
                // returned twice by the database throws ArgumentException.
                usedLanguages.Add(currentLanguageId,languageCode);                
            }
            return usedLanguages;
        }

        /// <summary>
        /// This Method returns all the language texts for the given key.
        /// </summary>
        /// <param name="key">Language key </param>
        public static IList<LanguageText> GetAllTextForKey(Guid key)
        {
            return LanguageTextsDA.GetAllTextForKey(key);
        }

        /// <summary>
        /// This method will update the manufacturer.
        /// </summary>
        /// <param name="manufacturer">manufacturer</param>
        public static void UpdateManufacturer(Manufacturer manufacturer)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            // Only the text in the current library's selected language is overwritten. Texts in
            // other languages under the same key are kept.
            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText()
            {
                Key = manufacturer.Description_Key,
                LanguageId = libdata.SelectedLanguage_Id,
                Text = manufacturer.Description
            });

            manufacturerDA.UpdateManufacturer(manufacturer);        
        }

        /// <summary>
        /// This method will update the version of the given manufacturer.
        /// </summary>
        /// <param name="manufacturer">manufacturer</param>
        public static void UpdateManufacturerVersion(Manufacturer manufacturer)
        {
            ManufacturerDA.UpdateVersion(manufacturer);
        }
        /// <summary>
        /// Delete Manufacturer.
        /// </summary>
        /// <param name="manufacturer"></param>
        public static void DeleteManufacturer(Manufacturer manufacturer)
        {
            //Delete manufacturer
            manufacturerDA.DeleteManufacturer(manufacturer);

            //Delete the language dependent keys
            LanguageTextKeysDA.DeleteLanguageKey(manufacturer.Description_Key);
        }
        /// <summary>
        /// This method will update the manufacturer version based on the manufacturer ID.
        /// </summary>
        /// <param name="manufatureId">manufatureId</param>
        /// <param name="updatedVersion">updated version</param>
        public static void UpdateManufacturerVersion(string manufatureId, string updatedVersion)
        {
            manufacturerDA.UpdateManufacturerVersion(manufatureId, updatedVersion);
        }
        /// <summary>
        /// This method will Add the Manufactures.
        /// </summary>
        /// <param name="tbl">dataTable</param>
        /// <param name="iconpath">iconpath</param>
        /// <returns>max version</returns>
        public static string AddManufacturers(DataTable tbl, string iconpath)
        {
            return manufacturerDA.AddManufacturers(tbl, iconpath);
        }
        /// <summary>
        /// This method will returm the  manufacturer based on manufacture Id.
        /// </summary>
        /// <param name="manufactureid"></param>
        /// <returns></returns>
        public static Manufacturer GetManufacturer(int manufactureid)
        {
            Manufacturer manufacturer = manufacturerDA.GetManufacturer(manufactureid);

            LibraryMetaData libdata = GetLibraryinfo();

            // If the id matches no manufacturer, GetManufacturer's result is dereferenced here
            // without a null check.
            manufacturer.Description = LanguageTextsDA.GetText(manufacturer.Description_Key, libdata.SelectedLanguage_Id);

            return manufacturer;
        }
        /// <summary>
        /// This method will returm the all manufacturer of the current library.
        /// </summary>
        /// <param name="libname"></param>
        /// <returns></returns>
        public static ObservableCollection<Manufacturer> GetAllManufacturer(string libname)
        {

            // The libname parameter is not used, so this always reads the currently selected
            // library, the same as the Manufacturers property.
            LibraryMetaData libdata = GetLibraryinfo();
            ObservableCollection<Manufacturer> lstLibManufacturers = ManufacturerDA.GetAllLibManufacturers();

            if (lstLibManufacturers != null)
            {

                foreach (Manufacturer manufacturer in lstLibManufacturers)
                {
                    manufacturer.Description = LanguageTextsDA.GetText(manufacturer.Description_Key, libdata.SelectedLanguage_Id);
                }

            }

            return lstLibManufacturers;
        }

        #endregion        

        #region "Category Methods"

        /// <summary>
        /// This method is used to add category
        /// </summary>
        /// <param name="category">category</param>
        public static bool AddCategory(Category category)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            // The key must exist before the category row is inserted, because the row stores
            // CategoryName_Key.
            LanguageText text = LanguageDependentOperationsDA.AddLanguageDependentText(new LanguageTextInput()
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = category.CategoryName
            });

            category.CategoryName_Key = text.Key;

            return categoryDA.AddCategory(category);
        }

        /// <summary>
        /// This method to update  category
        /// </summary>
        /// <param name="category">category</param>
        public static void UpdateCategory(Category category)
        {
            // The row is updated before the text, so a failure in the text update leaves the new
            // row with the old name text.
            categoryDA.UpdateCategory(category);

            LibraryMetaData libdata = GetLibraryinfo();


            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText()
            {
                Key = category.CategoryName_Key,
                LanguageId = libdata.SelectedLanguage_Id,
                Text = category.CategoryName
            });

        }

        /// <summary>
        /// This method to delete a category
        /// </summary>
        /// <param name="category">category</param>
        public static void DeleteCategory(Category category)
        {
            // The row is deleted first and its key afterwards. Because keys are unique to each
            // row, the text goes with it.
            categoryDA.DeleteCategory(category);

            LanguageTextKeysDA.DeleteLanguageKey(category.CategoryName_Key);
        }

        /// <summary>
        /// This method is to delete category for manufacture.
        /// </summary>
        /// <param name="manfid">Manufactureid</param>
        public static void DeleteCategoryforManf(int manfid)
        {
            // Collect all categories keys for language deletion            
            ObservableCollection<Category> categories = categoryDA.GetAllCategoriesByManufactureId(manfid.ToString(CultureInfo.InvariantCulture));

            categoryDA.DeleteCategoryforManf(manfid);

            // Delete all category texts
            if (categories != null && categories.Count > 0)
            { 
                foreach(Category category in categories)
                {
                    LanguageTextKeysDA.DeleteLanguageKey(category.CategoryName_Key);
                }
            }
        }

        /// <summary>
        /// This method return all the categories based on manufactureid.
        /// </summary>
        /// <param name="manufatureId">manufatureId</param>
        /// <returns>all categories</returns>
        public static ObservableCollection<Category> GetAllCategoriesByManufactureId(string manufatureId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<Category> categoryTable = categoryDA.GetAllCategoriesByManufactureId(manufatureId);

            if (categoryTable != null)
            {
                foreach (Category category in categoryTable)
                {
                    category.CategoryName = LanguageTextsDA.GetText(category.CategoryName_Key, libdata.SelectedLanguage_Id);
                }
            }

            return categoryTable;
        }

        /// <summary>
        /// This method is to add category
        /// </summary>
        /// <param name="tbl">DataTable</param>
        /// <param name="manufactureid"></param>
        public static void AddCategories(DataTable tbl, int manufactureid)
        {
            categoryDA.AddCategories(tbl, manufactureid);
        }

        #endregion

        #region "Group Methods - Subgroup"

        /// <summary>
        /// This method is to add group.
        /// </summary>
        /// <param name="subgroup">group</param>
        public static bool AddGroup(Subgroup subgroup)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            LanguageText text = LanguageDependentOperationsDA.AddLanguageDependentText(new LanguageTextInput()
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = subgroup.SubgroupName
            });

            subgroup.SubgroupName_Key = text.Key;

            return groupDA.AddGroup(subgroup);
        }

        /// <summary>
        /// This method is to update the group.
        /// </summary>
        /// <param name="subgroup">group</param>
        public static void UpdateGroup(Subgroup subgroup)
        {
            groupDA.UpdateGroup(subgroup);

            LibraryMetaData libdata = GetLibraryinfo();


            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText()
            {
                Key = subgroup.SubgroupName_Key,
                LanguageId = libdata.SelectedLanguage_Id,
                Text = subgroup.SubgroupName
            });
        }

        /// <summary>
        /// This method is to delete group.
        /// </summary>
        /// <param name="subgroup">subgroup</param>
        public static void DeleteGroup(Subgroup subgroup)
        {
            groupDA.DeleteGroup(subgroup);

            LanguageTextKeysDA.DeleteLanguageKey(subgroup.SubgroupName_Key);
        }

        /// <summary>
        /// This method is to delete group for category.
        /// </summary>
        /// <param name="catid"></param>
        public static void DeleteGroupforCategory(int catid)
        {
            // Collect all group keys for language deletion
            ObservableCollection<Subgroup> subGroups = groupDA.GetAllGroupsByCategoryId(catid.ToString(CultureInfo.InvariantCulture));

            groupDA.DeleteGroupforCategory(catid);

            // Delete all group texts
            if (subGroups != null && subGroups.Count > 0)
            {
                // All keys are collected into one list, so every group text is removed with a
                // single DeleteLanguageKeys call instead of one call per group.
                List<Guid> keyList = new List<Guid>();

                foreach (Subgroup subGroup in subGroups)
                {
                    keyList.Add(subGroup.SubgroupName_Key);
                }

                if (keyList.Count > 0)
                {
                    LanguageTextKeysDA.DeleteLanguageKeys(keyList);
                }
            }
        }
        /// <summary>
        /// This method is to get group based on category.
        /// </summary>
        /// <param name="categoryId">category id</param>
        /// <returns>Group list</returns>
        public static ObservableCollection<Subgroup> GetAllGroupsByCategoryId(string categoryId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<Subgroup> groupTable = groupDA.GetAllGroupsByCategoryId(categoryId);

            if (groupTable != null)
            {
                foreach (Subgroup group in groupTable)
                {
                    group.SubgroupName = LanguageTextsDA.GetText(group.SubgroupName_Key, libdata.SelectedLanguage_Id);
                }
            }

            return groupTable;
        }

        /// <summary>
        /// This method is to get group based on category.
        /// This is for algorithm should be same and not depending on library.
        /// </summary>
        /// <param name="categoryId">category id</param>
        /// <returns>Group list</returns>
        public static ObservableCollection<Subgroup> GetAllGroupsByCategoryIdlI(string categoryId)
        {
            // Returns the raw records with no language lookup. Name fields are left exactly as
            // loaded, so these results do not follow the selected language.
            return groupDA.GetAllGroupsByCategoryId(categoryId);          
        }

        /// <summary>
        /// This method is to get group based on group id.
        /// </summary>
        /// <param name="grpid">group id</param>
        /// <returns>Group</returns>
        public static Subgroup GetAllGroupByGrpId(string grpid)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            Subgroup group = groupDA.GetAllGroupByGrpId(grpid);

            if (group != null)
            {
                group.SubgroupName = LanguageTextsDA.GetText(group.SubgroupName_Key, libdata.SelectedLanguage_Id);
            }

            return group;
        }

        /// <summary>
        /// This method is to add group.
        /// </summary>
        /// <param name="tbl">tbl</param>       
        public static void AddSubgroups(DataTable tbl)
        {
              groupDA.AddSubgroups(tbl);
        }

        #endregion

        #region "Devices Methods"

        /// <summary>
        /// This method will add the new device.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static string AddDevice(Device device)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            List<LanguageTextInput> languageTexts = new List<LanguageTextInput>();

            LanguageTextInput textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = device.DeviceName
            };
            // Each text gets its own new key before any text is stored. The device must carry all
            // four keys when it is inserted at line 1004.
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            device.DeviceName_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = device.DocFileName
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            device.DocFileName_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);
            
            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = device.Description
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            device.Description_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = device.URLink
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            device.Uri_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);           
            
            // All four texts are stored together before the device row. Keys that exist without a
            // row are possible if AddDevice then fails.
            LanguageDependentOperationsDA.AddTexts(languageTexts);

            return deviceDA.AddDevice(device);
        }

        /// <summary>
        /// This method will update the  device.
        /// </summary>
        /// <param name="device"></param>
        public static void UpdateDevice(Device device)
        {
            deviceDA.UpdateDevice(device);            

            LibraryMetaData libdata = GetLibraryinfo();


            // Only the selected language's texts are overwritten, and all four keys must already
            // be set on the device object.
            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText() 
                   { Key = device.Description_Key, LanguageId = libdata.SelectedLanguage_Id, Text = device.Description }); 
            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText() 
                   { Key = device.DeviceName_Key, LanguageId = libdata.SelectedLanguage_Id, Text = device.DeviceName }); 
            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText() 
                   { Key = device.DocFileName_Key, LanguageId = libdata.SelectedLanguage_Id, Text = device.DocFileName }); 
            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText() 
                   { Key = device.Uri_Key, LanguageId = libdata.SelectedLanguage_Id, Text = device.URLink }); 

        }
        /// <summary>
        /// This method will update the  device.This is for algorithm should be same and not depending on library.
        /// </summary>
        /// <param name="device"></param>
        public static void UpdateDevicelI(Device device)
        {
            // Updates only the row. Name, description, document and URL texts are left as they
            // are.
            deviceDA.UpdateDevice(device);          
        }

        /// <summary>
        /// This method will update the Device version.
        /// </summary>
        /// <param name="dev"></param>
        public static void UpdateDevVersion(Device dev)
        {
           DeviceDA.UpdateDevVersion(dev);
        }
        /// <summary>
        /// This method will delete the  device.
        /// </summary>
        /// <param name="deviceid"></param>
        public static void DeleteDevice(string deviceid)
        {            
            // The device is read before deletion so its four text keys are still reachable. An
            // unknown id gives null, and then no texts are removed.
            Device device = deviceDA.GetAllDevicesByDeviceId(deviceid);
            
            deviceDA.DeleteDevice(deviceid);

            if (device != null)
            {
                LanguageTextKeysDA.DeleteLanguageKeys(new List<Guid>() 
                { 
                    device.Description_Key,
                    device.DeviceName_Key,
                    device.DocFileName_Key,
                    device.Uri_Key
                });                
            }
        }

        /// <summary>
        /// This method will delete the device for the parent; based on the parent type passed.
        /// </summary>
        /// <param name="parent">parent type</param>
        /// <param name="parentid">parent id</param>
        public static void DeleteDeviceforParent(string parent, int parentid)
        {
            ObservableCollection<Device> devices = null;

            // Only "Manufacture" and "Category" load the devices whose texts are removed
            // afterwards. Any other parent string still goes to DeleteDeviceforParent, but no
            // texts are deleted.
            switch (parent)
            { 
                case "Manufacture":
                    devices = deviceDA.GetAllDevicesByManufactureId(parentid.ToString(CultureInfo.InvariantCulture));
                    break;
                case "Category":
                    devices = deviceDA.GetAllDevicesByCategory(parentid.ToString(CultureInfo.InvariantCulture));
                    break; 
            }

            deviceDA.DeleteDeviceforParent(parent, parentid);

            if (devices != null)
            { 
                foreach (Device device in devices)
                {
                     LanguageTextKeysDA.DeleteLanguageKeys(new List<Guid>() 
                     { 
                         device.Description_Key,
                         device.DeviceName_Key,
                         device.DocFileName_Key,
                         device.Uri_Key
                     }); 
                }
            }
        }

        /// <summary>
        /// This method will return all the devices based on manufactureId.
        /// </summary>
        /// <param name="manufatureId"></param>
        /// <returns>ObservableCollection<Device>Devices</returns>
        public static ObservableCollection<Device> GetAllDevicesByManufactureId(string manufatureId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<Device> devTable = deviceDA.GetAllDevicesByManufactureId(manufatureId);


            if (devTable  != null)
            {
                
                foreach (Device device in devTable)
                {
                    device.Description = LanguageTextsDA.GetText(device.Description_Key, libdata.SelectedLanguage_Id);
                    device.DeviceName = LanguageTextsDA.GetText(device.DeviceName_Key, libdata.SelectedLanguage_Id);
                    device.URLink = LanguageTextsDA.GetText(device.Uri_Key, libdata.SelectedLanguage_Id);
                    device.DocFileName = LanguageTextsDA.GetText(device.DocFileName_Key, libdata.SelectedLanguage_Id);
                }
            }

            return devTable;
        }

        /// <summary>
        /// This method will return all the devices based on manufactureId.This is for algorithm should be same and not depending on library.
        /// </summary>
        /// <param name="manufatureId"></param>
        /// <returns>ObservableCollection<Device>Devices</returns>
        public static ObservableCollection<Device> GetAllDevicesByManufactureIdLI(string manufatureId)
        {
            // The library metadata read here is not used in the result. The devices are returned
            // without language lookup.
            LibraryMetaData libdata = GetLibraryinfo();

            return deviceDA.GetAllDevicesByManufactureId(manufatureId);         
        }
        /// <summary>
        /// This method will return all the devices based on groupId.
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public static ObservableCollection<Device> GetAllDevicesByGroupId(string groupId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<Device> devTable = deviceDA.GetAllDevicesByGroupId(groupId);


            if (devTable != null)
            {

                foreach (Device device in devTable)
                {
                    device.Description = LanguageTextsDA.GetText(device.Description_Key, libdata.SelectedLanguage_Id);
                    device.DeviceName = LanguageTextsDA.GetText(device.DeviceName_Key, libdata.SelectedLanguage_Id);
                    device.URLink = LanguageTextsDA.GetText(device.Uri_Key, libdata.SelectedLanguage_Id);
                    device.DocFileName = LanguageTextsDA.GetText(device.DocFileName_Key, libdata.SelectedLanguage_Id);
                }
            }

            return devTable;
        }

        /// <summary>
        /// This method will return all the devices based on groupId.This is for algorithm should be same and not depending on library.
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public static ObservableCollection<Device> GetAllDevicesByGroupIdLI(string groupId)
        {
            return deviceDA.GetAllDevicesByGroupId(groupId);        
        }

        /// <summary>
        /// This method will return all the devices based on groupId and status is online.
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public static ObservableCollection<Device> GetAllDevicesByGroupIdandStatus(string groupId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<Device> devTable = deviceDA.GetAllDevicesByGroupIdandStatus(groupId);


            if (devTable != null)
            {

                foreach (Device device in devTable)
                {
                    device.Description = LanguageTextsDA.GetText(device.Description_Key, libdata.SelectedLanguage_Id);
                    device.DeviceName = LanguageTextsDA.GetText(device.DeviceName_Key, libdata.SelectedLanguage_Id);
                    device.URLink = LanguageTextsDA.GetText(device.Uri_Key, libdata.SelectedLanguage_Id);
                    device.DocFileName = LanguageTextsDA.GetText(device.DocFileName_Key, libdata.SelectedLanguage_Id);
                }
            }

            return devTable;

        }
        /// <summary>
        /// This method will return the device based on deviceId of library.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns>Device</returns>
        public static Device GetAllDevicesByDeviceId(string deviceId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            Device dev = deviceDA.GetAllDevicesByDeviceId(deviceId);

            if (dev != null)
            {
                dev.Description = LanguageTextsDA.GetText(dev.Description_Key, libdata.SelectedLanguage_Id);
                dev.DeviceName = LanguageTextsDA.GetText(dev.DeviceName_Key, libdata.SelectedLanguage_Id);
                dev.URLink = LanguageTextsDA.GetText(dev.Uri_Key, libdata.SelectedLanguage_Id);
                dev.DocFileName = LanguageTextsDA.GetText(dev.DocFileName_Key, libdata.SelectedLanguage_Id);
            }

            return dev;
        }
        /// <summary>
        /// This method will return the device name based on deviceId.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns>string</returns>
        public static string GetDeviceName(int deviceId)
        {
            // If no device has this id, the result is an empty string, not null.
            string devName = string.Empty;
            LibraryMetaData libdata = GetLibraryinfo();

            Device dev = deviceDA.GetAllDevicesByDeviceId(deviceId.ToString(CultureInfo.InvariantCulture));
            if (dev != null)
            {
                devName = LanguageTextsDA.GetText(dev.DeviceName_Key, libdata.SelectedLanguage_Id);  
                return devName;
            }

            return devName;
        }

        /// <summary>
        ///This method will update device IssubSystem Standard.
        /// </summary>
        /// <param name="deviceId"></param>
        public static void UpdateDeviceIsSubSystem(string deviceId, int IsSubssystem, int SafetyStandard)
        {
            deviceDA.UpdateDeviceIsSubSystem(deviceId, IsSubssystem, SafetyStandard);
        }

        /// <summary>
        /// This method will update device channels.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="channelcnt"></param>
        public static void UpdateDeviceChannel(int deviceId, int channelcnt)
        {
            deviceDA.UpdateDeviceChannel(deviceId, channelcnt);
        }

        /// <summary>
        /// This method will update the device attachemnt.
        /// </summary>
        public static void UpdateDeviceAttachments(Device dev)
        { 
           // The stored device supplies the document key, so a key missing from the incoming
           // object does not matter. Only the document text is updated; the row itself is not
           // written.
           Device devlib = GetAllDevicesByDeviceId(dev.DeviceId.ToString(CultureInfo.InvariantCulture));
           dev.DocFileName_Key = devlib.DocFileName_Key;
           LibraryMetaData libdata = GetLibraryinfo();
           LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText() 
                { Key = dev.DocFileName_Key, LanguageId = libdata.SelectedLanguage_Id, Text = dev.DocFileName });
        }

        /// <summary>
        /// This method will update device attachemnt and Device icon.
        /// </summary>
        public static void UpdateDeviceIconandAttachments(Device dev)
        {
            deviceDA.UpdateDeviceIconandAttachments(dev);
        }

        /// <summary>
        /// This method will update the device URL.
        /// </summary>
        public static void UpdateDeviceURL(Device dev)
        {
            // Same as UpdateDeviceAttachments, but for the URL text. The key is taken from the
            // stored device, and the row is not written.
            Device devlib = GetAllDevicesByDeviceId(dev.DeviceId.ToString(CultureInfo.InvariantCulture));
            dev.Uri_Key = devlib.Uri_Key;
            LibraryMetaData libdata = GetLibraryinfo();
            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText()
                 { Key = dev.Uri_Key, LanguageId = libdata.SelectedLanguage_Id, Text = dev.URLink });
        }

        /// <summary>
        /// The manufacturer name is accepted but is not passed on to the bulk insert.
        /// </summary>
        public static Collection<string> AddDevices(DataTable tbl, int manufactureid, string manufacturename, string iconpath)
        {

            return deviceDA.AddDevices(tbl, manufactureid, iconpath);
        }

        /// <summary>
        /// This method will update Device ISOstandard.
        /// </summary>
        /// <param name="devid"></param>
        /// <param name="std"></param>
        public static void UpdateDeviceISOstandard(int devid, int std)
        {
            deviceDA.UpdateDeviceISOstandard(devid, std);
        }

        /// <summary>
        /// This method will update Device IsSubsystem.
        /// </summary>
        /// <param name="devid"></param>
        /// <param name="sub"></param>
        public static void UpdateDeviceIsSubsystem(int devid, int sub)
        {
            deviceDA.UpdateDeviceIsSubsystem(devid, sub);
        }
        
        /// <summary>
        /// This method will get the devicecount.
        /// </summary>
        /// <returns></returns>
        public static int Getdevicecount()
        {
           return deviceDA.Getdevicecount();
        }
        #endregion

        #region "Usecases Methods"
        /// <summary>
        /// This method will add the usecase.
        /// </summary>
        /// <param name="usecase"></param>
        public static void AddUsecase(Usecase usecase)
        {
             LibraryMetaData libdata = GetLibraryinfo();

            List<LanguageTextInput> languageTexts = new List<LanguageTextInput>();

            LanguageTextInput textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = usecase.UsecaseName
            };
            // Keys are created before storing the texts so the use case row can reference them on
            // insert.
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            usecase.Name_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = usecase.Description
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            usecase.Description_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);
            
            LanguageDependentOperationsDA.AddTexts(languageTexts);

            UseCaseDA.AddUsecase(usecase);
        }
        /// <summary>
        /// This method will add the multiple usecases.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="diacrdlist"></param>
        public static void AddUsecases(DataTable table, Collection<string> diacrdlist)
        {
            UseCaseDA.AddUsecases(table, diacrdlist);
        }
        /// <summary>
        /// This method will update the usecase.
        /// </summary>
        /// <param name="usecase"></param>
        public static void UpdateUsecase(Usecase usecase)
        {
            // An empty name key means the caller did not load the keys. Both keys are then copied
            // from the stored use case, so the texts do not get written under an empty Guid.
            if (usecase.Name_Key == default(Guid))
            {
                // If the id does not exist, the lookup result is dereferenced without a check.
                Usecase oldUsecase = UseCaseDA.GetAllUsecasesByUsecaseId(usecase.UsecaseId.ToString(CultureInfo.InvariantCulture));
                usecase.Name_Key = oldUsecase.Name_Key;
                usecase.Description_Key = oldUsecase.Description_Key;
            }

            UseCaseDA.UpdateUsecase(usecase);

            LibraryMetaData libdata = GetLibraryinfo();

            LanguageDependentOperationsDA.UpdateLanguageText(usecase.Description_Key, libdata.SelectedLanguage_Id, usecase.Description);
            LanguageDependentOperationsDA.UpdateLanguageText(usecase.Name_Key, libdata.SelectedLanguage_Id, usecase.UsecaseName); 
        
        }
        /// <summary>
        /// This method will update the usecases deviceId based on the UsecaseId.
        /// </summary>
        /// <param name="ucid">UsecaseId</param>
        /// <param name="devid">deviceId</param>
        public static void UpdateUCDevid(int ucid, int devid)
        {
            UseCaseDA.UpdateUCDevid(ucid, devid);
        }
        /// <summary>
        /// This method will update the UC version based on UsecaseId.
        /// </summary>
        /// <param name="ucid">UsecaseId</param>
        /// <param name="version">version</param>
        public static void UpdateUCVersion(int ucid, string version)
        {
            UseCaseDA.UpdateUCVersion(ucid, version);
        }
        /// <summary>
        /// This method will update the UC configinfo based on UsecaseId.
        /// </summary>
        /// <param name="ucid">UsecaseId</param>
        /// <param name="info">info</param>
        public static void UpdateUCInfoconfig(int ucid, string info)
        {
             UseCaseDA.UpdateUCInfoconfig(ucid, info);
        }
        /// <summary>
        /// This method will delete the usecase based on usecaseId.
        /// </summary>
        /// <param name="usecaseid">usecaseid</param>
        public static void DeleteUsecase(int usecaseid)
        {
            // The use case is read before deletion so both of its text keys can still be found.
            Usecase currentItem = UseCaseDA.GetAllUsecasesByUsecaseId(usecaseid.ToString(CultureInfo.InvariantCulture));            

            UseCaseDA.DeleteUsecase(usecaseid);

            if (currentItem != null)
            {
                LanguageTextKeysDA.DeleteLanguageKey(currentItem.Description_Key);
                LanguageTextKeysDA.DeleteLanguageKey(currentItem.Name_Key);
            }           
        }

        /// <summary>
        /// This method will delete all usecases based on deviceId.
        /// </summary>
        /// <param name="devid"></param>
        public static void DeleteallUsecase(int devid)
        {
            // All use cases of the device are read first, because after line 1450 their keys are
            // no longer reachable. Null entries are skipped at line 1457.
            ObservableCollection<Usecase> currentItem = UseCaseDA.GetAllUsecasesByDeviceId(devid.ToString(CultureInfo.InvariantCulture));

            UseCaseDA.DeleteallUsecase(devid);

            //Delete the language dependent strings
            if (currentItem != null && currentItem.Count > 0)
            { 
                foreach(Usecase item in currentItem)
                {
                    if (item != null)
                    {
                        LanguageTextKeysDA.DeleteLanguageKey(item.Name_Key);
                        LanguageTextKeysDA.DeleteLanguageKey(item.Description_Key);
                    }
                }
            }            
        }

        /// <summary>
        /// This method will return all usecases based on deviceId.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public static ObservableCollection<Usecase> GetAllUsecasesByDeviceId(string deviceId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<Usecase> usecaseTable = UseCaseDA.GetAllUsecasesByDeviceId(deviceId);

            if (usecaseTable != null)
            {

                foreach (Usecase currentItem in usecaseTable)
                {
                    currentItem.UsecaseName = LanguageTextsDA.GetText(currentItem.Name_Key, libdata.SelectedLanguage_Id);
                    currentItem.Description = LanguageTextsDA.GetText(currentItem.Description_Key, libdata.SelectedLanguage_Id);
                }

            }

            return usecaseTable;

        }

        /// <summary>
        /// This method will return all usecases based on deviceId.
        /// This is for algorithm should be same and not depending on library.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public static ObservableCollection<Usecase> GetAllUsecasesByDeviceIdlI(string deviceId)
        {
             return UseCaseDA.GetAllUsecasesByDeviceId(deviceId);             
        }

        /// <summary>
        /// This method will return all usecases based on parentUCId.
        /// </summary>
        /// <param name="parentid"></param>
        /// <returns></returns>
        public static ObservableCollection<Usecase> GetAllParentUsecases(int deviceId, int parentid)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<Usecase> usecaseTable = UseCaseDA.GetAllParentUsecases(deviceId, parentid);

            if (usecaseTable != null)
            {

                foreach (Usecase currentItem in usecaseTable)
                {
                    currentItem.UsecaseName = LanguageTextsDA.GetText(currentItem.Name_Key, libdata.SelectedLanguage_Id);
                    currentItem.Description = LanguageTextsDA.GetText(currentItem.Description_Key, libdata.SelectedLanguage_Id);
                }

            }

            return usecaseTable;

        }

        /// <summary>
        /// This method will update the usecases db for update the caluconfig process.
        /// </summary>
        /// <param name="usecaseId"></param>
        /// <param name="ChannelNo"></param>
        /// <param name="Children"></param>
        public static void UpdateUsecasesChannelNo(int usecaseId, int ChannelNo, string Children, int deviceType)
        {
            UseCaseDA.UpdateUsecasesChannelNo(usecaseId, ChannelNo, Children, deviceType);
        }

        /// <summary>
        /// This method will return the usecases by using UsecaseId.
        /// </summary>
        /// <param name="usecaseId"></param>
        /// <returns>Usecase</returns>
        public static Usecase GetAllUsecasesByUsecaseId(string usecaseId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            Usecase currentItem = UseCaseDA.GetAllUsecasesByUsecaseId(usecaseId);

            if (currentItem != null)
            {
                currentItem.UsecaseName = LanguageTextsDA.GetText(currentItem.Name_Key, libdata.SelectedLanguage_Id);
                currentItem.Description = LanguageTextsDA.GetText(currentItem.Description_Key, libdata.SelectedLanguage_Id);
            }

            return currentItem;
        }

        /// <summary>
        /// This method will get the UsecasesByDeviceIdandProjstandard based on DeviceId,ProjStandard and DevType(subsystem/subsystemelement).
        /// </summary>
        ///  <param name="deviceId"></param>
        ///  <param name="projstandard"></param>
        ///  <param name="devtype"></param>
        public static ObservableCollection<Usecase> GetUsecasesByDeviceIdandProjstandard(string deviceId, bool projstandard, int devtype, string libname = null)
        {
            // The language id comes from the current library, but the rows and texts are read from
            // libname when it is given. The named library needs texts under that same language id.
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<Usecase> usecaseTable = UseCaseDA.GetUsecasesByDeviceIdandProjstandard(deviceId, projstandard, devtype, libname);

            if (usecaseTable != null)
            {

                foreach (Usecase currentItem in usecaseTable)
                {
                    currentItem.UsecaseName = LanguageTextsDA.GetText(currentItem.Name_Key, libdata.SelectedLanguage_Id, libname);
                    currentItem.Description = LanguageTextsDA.GetText(currentItem.Description_Key, libdata.SelectedLanguage_Id, libname);
                }

            }

            return usecaseTable;
        }
        /// <summary>
        /// This method return all child usecases for passed ParentUCId
        /// </summary>
        /// <param name="ParentUCId"></param>
        /// <returns></returns>
        public static ObservableCollection<Usecase> GetallchildUC(int ParentUCId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<Usecase> usecaseTable = UseCaseDA.GetallchildUC(ParentUCId);

            if (usecaseTable != null)
            {

                foreach (Usecase currentItem in usecaseTable)
                {
                    currentItem.UsecaseName = LanguageTextsDA.GetText(currentItem.Name_Key, libdata.SelectedLanguage_Id);
                    currentItem.Description = LanguageTextsDA.GetText(currentItem.Description_Key, libdata.SelectedLanguage_Id);
                }

            }

            return usecaseTable;
        }

        /// <summary>
        /// This method will get the usecasescount.
        /// </summary>
        /// <returns></returns>
        public static int Getusecasecount()
        {
           return UseCaseDA.Getusecasecount();
        }
      
        #endregion

        /// <summary>
        /// This function will return all the devices based the given Identifier and standard
        /// </summary>
        /// <param name="Identifier">Specify whether the TypeofComponent</param>
        /// <param name="standard">Specify whether 0 or 1</param>
        /// <param name="libName"> Lib Name</param>
        /// <param name="mfgID">Mfg ID</param>
        /// <returns>ObservableCollection<Device></returns>
        public static ObservableCollection<Device> GetDevicesByIdentifierandStandard(string Identifier, bool standard, string libName, int mfgID)
        {
            // Get the library details to retrieve the selected language id
            LibraryMetaData libInfo = GetLibraryinfo();

            // The rows come from libName, and their texts are looked up in libName using the
            // current library's selected language id.
            ObservableCollection<Device> devicelst = libraryDA.GetDevicesByIdentifierandStandard(Identifier, standard, libName, mfgID);

            if (devicelst != null && devicelst.Count > 0)
            {
                foreach (Device dev in devicelst)
                {
                    dev.Description = LanguageTextsDA.GetText(dev.Description_Key, libInfo.SelectedLanguage_Id, libName);                    
                    dev.DeviceName = LanguageTextsDA.GetText(dev.DeviceName_Key, libInfo.SelectedLanguage_Id, libName);                    
                    dev.URLink = LanguageTextsDA.GetText(dev.Uri_Key, libInfo.SelectedLanguage_Id, libName);                    
                    dev.DocFileName = LanguageTextsDA.GetText(dev.DocFileName_Key, libInfo.SelectedLanguage_Id, libName);   
                }
            }

            return devicelst;
        }

        /// <summary>
        /// Passes straight through. excludedLanguages lists the language ids whose texts are not
        /// copied to the target key.
        /// </summary>
        public static void CopyAllLanguageTextToKeyInDB(Guid keySource, Guid keyTarget, IList<int> excludedLanguages)
        {
            LanguageDependentOperationsDA.CopyAllLanguageTextToKeyInDB(keySource, keyTarget, excludedLanguages);
        }

        #region Subsystem Type table1
        /// <summary>
        /// Method to Add a New Type Table 1
        /// </summary>
        /// <param name="typeTable1">Added TypeTable1 Instance</param>
        public static void AddSubSystemTypeTable1(TypeTable1 typeTable1)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            List<LanguageTextInput> languageTexts = new List<LanguageTextInput>();

            LanguageTextInput textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable1.TypeName
            };
            // Four new keys are created in the order name, document, description and URL, and each
            // is stored on the type table before its text is added.
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable1.TypeName_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable1.DocFileName
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable1.DocFileName_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable1.Description
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable1.Description_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable1.URLink
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable1.Uri_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            LanguageDependentOperationsDA.AddTexts(languageTexts);


            TypeTable1DA.AddSubSystemTypeTable1(typeTable1);
        }

        /// <summary>
        /// This method will Update the Type table1 data.
        /// </summary>
        /// <param name="typeTable1">TypeTable1</param>
        public static void UpdateSubSystemTypeTable1(TypeTable1 typeTable1)
        {
            // An empty name key means the caller's object carries no keys, so all four are
            // reloaded from the stored row by id.
            if (typeTable1.TypeName_Key == default(Guid))
            {
                // There is no null check here, unlike in the type table 4 update. An id that is
                // not found throws when the keys are copied.
                TypeTable1 oldTypetable1 = TypeTable1DA.GetAllTypeTable1ById(typeTable1.Id);

                typeTable1.Description_Key = oldTypetable1.Description_Key;
                typeTable1.DocFileName_Key = oldTypetable1.DocFileName_Key;
                typeTable1.TypeName_Key = oldTypetable1.TypeName_Key;
                typeTable1.Uri_Key = oldTypetable1.Uri_Key;
            }

            // Here the texts are updated before the row, the reverse of the other update methods.
            LibraryMetaData libdata = GetLibraryinfo();


            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText()
            { Key = typeTable1.Description_Key, LanguageId = libdata.SelectedLanguage_Id, Text = typeTable1.Description });
            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText()
            { Key = typeTable1.DocFileName_Key, LanguageId = libdata.SelectedLanguage_Id, Text = typeTable1.DocFileName });
            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText()
            { Key = typeTable1.TypeName_Key, LanguageId = libdata.SelectedLanguage_Id, Text = typeTable1.TypeName });
            LanguageDependentOperationsDA.UpdateLanguageText(new LanguageText()
            { Key = typeTable1.Uri_Key, LanguageId = libdata.SelectedLanguage_Id, Text = typeTable1.URLink }); 

            TypeTable1DA.UpdateSubSystemTypeTable1(typeTable1);
        }

        /// <summary>
        /// Delete the selected typetable1 from database using typetable1id and Delete langaugetextkeys
        /// based on selected typetable1.
        /// </summary>
        /// <param name="Typetable1Id">Typetable1 id</param>
        public static void DeleteSSTypeTable1(string Typetable1Id)
        {
            TypeTable1 typeTable1 = null;

            // A non-numeric id skips the lookup, so the row delete still runs with the raw string
            // but no texts are removed.
            int typetable1id = -1;

            if (int.TryParse(Typetable1Id, out typetable1id))
            {
                typeTable1 = TypeTable1DA.GetAllTypeTable1ById(typetable1id);
            }            

            TypeTable1DA.DeleteSSTypeTable1(Typetable1Id);

            if (typeTable1 != null)
            {
                DeleteSSType1LanguageTexts(new List<TypeTable1>() { typeTable1 });
            }

        }

        /// <summary>
        /// Delete the typetable1 based on the Usecaseid and delete the language texts based on typetable1Id.
        /// </summary>
        /// <param name="UsecaseId">Usecase id</param>
        public static void DeleteSSTypeTable1(int UsecaseId)
        { 
           // The rows are read before they are deleted, so their keys can be gathered for the text
           // cleanup.
           ObservableCollection<TypeTable1> typetable1s = TypeTable1DA.GetAllTypeTable1ByUsecaseId(UsecaseId.ToString(CultureInfo.InvariantCulture));

            TypeTable1DA.DeleteSSTypeTable1(UsecaseId);

            DeleteSSType1LanguageTexts(typetable1s);
        }

        /// <summary>
        /// Delete the language texts based on the selected subsystem type table 1 .......
        /// </summary>
        /// <param name="typetable1lst">List of Typetable1</param>
        private static void DeleteSSType1LanguageTexts(ICollection<TypeTable1> typetable1lst)
        { 
            // Failures are logged and swallowed. The rows are already deleted when this runs, so a
            // failure here can leave their texts behind without the caller knowing.
            try
            {
                // A null or empty list is a no-op, so callers can pass the lookup result straight
                // in.
                if (typetable1lst != null && typetable1lst.Count > 0)
                {
                    List<Guid> keyList = new List<Guid>();

                    foreach (TypeTable1 typetable1 in typetable1lst)
                    {
                        keyList.Add(typetable1.Description_Key);
                        keyList.Add(typetable1.DocFileName_Key);
                        keyList.Add(typetable1.TypeName_Key);
                        keyList.Add(typetable1.Uri_Key);
                    }

                    if (keyList.Count > 0)
                    {
                        LanguageTextKeysDA.DeleteLanguageKeys(keyList);
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception 
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Delete the typetable1 based on the deviceid.
        /// </summary>
        /// <param name="deviceid">deviced</param>
        public static void DeleteallSSTypeTable1bydevid(int deviceid)
        { 
             ObservableCollection<TypeTable1> typetable1lst = TypeTable1DA.GetAllTypeTable1ByDeviceId(deviceid.ToString(CultureInfo.InvariantCulture));

             TypeTable1DA.DeleteallSSTypeTable1bydevid(deviceid);

             DeleteSSType1LanguageTexts(typetable1lst);
        }

        /// <summary>
        /// Method to Get Type Table 1 Details based on the selected usecases
        /// </summary>
        /// <returns>Observable collection of typetable 1</returns>
        public static ObservableCollection<TypeTable1> GetAllTypeTable1ByUsecaseId(string usecaseId, string libname = null)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<TypeTable1>  typetable1Table = TypeTable1DA.GetAllTypeTable1ByUsecaseId(usecaseId, libname);

            if (typetable1Table != null)
            {

                foreach (TypeTable1 t1 in typetable1Table)
                {
                    // The texts are looked up in libname when it is given, but under the current
                    // library's language id.
                    t1.Description = LanguageTextsDA.GetText(t1.Description_Key, libdata.SelectedLanguage_Id, libname);
                    t1.TypeName = LanguageTextsDA.GetText(t1.TypeName_Key, libdata.SelectedLanguage_Id, libname);
                    t1.URLink = LanguageTextsDA.GetText(t1.Uri_Key, libdata.SelectedLanguage_Id, libname);
                    t1.DocFileName = LanguageTextsDA.GetText(t1.DocFileName_Key, libdata.SelectedLanguage_Id, libname);
                }

            }

            return typetable1Table;
        }

        /// <summary>
        /// Method to get Device details of selected library by using device id.
        /// </summary>
        /// <param name="libName">library name</param>
        /// <param name="deviceId">device id</param>
        /// <returns></returns>
        public static Device GetDevicebyDeviceIdofLibrary(string libName, string deviceId)
        { 
          return libraryDA.GetDevicebyDeviceIdofLibrary(libName, deviceId);
        }

        /// <summary>
        /// Method to Get Type Table 1 Details 
        /// </summary>
        /// <returns>Observable collection of typetable 1</returns>
        public static ObservableCollection<TypeTable1> GetAllTypeTable1ByDeviceId(string deviceId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<TypeTable1> typetable1Table = TypeTable1DA.GetAllTypeTable1ByDeviceId(deviceId);

            if (typetable1Table != null)
            {

                foreach (TypeTable1 t1 in typetable1Table)
                {
                    t1.Description = LanguageTextsDA.GetText(t1.Description_Key, libdata.SelectedLanguage_Id);
                    t1.TypeName = LanguageTextsDA.GetText(t1.TypeName_Key, libdata.SelectedLanguage_Id);
                    t1.URLink = LanguageTextsDA.GetText(t1.Uri_Key, libdata.SelectedLanguage_Id);
                    t1.DocFileName = LanguageTextsDA.GetText(t1.DocFileName_Key, libdata.SelectedLanguage_Id);
                }

            }

            return typetable1Table;
        }

        /// <summary>
        /// This function will insert the typetable1 records for the given datatable.
        /// </summary>
        /// <param name="tbl">typetable1 records</param>
        /// <param name="usecases">usecaseslist</param>
        public static void AddTypetable1datas(DataTable tbl, List<Usecase> usecases)
        { 
            typeTable1DA.AddTypetable1datas(tbl, usecases);
        }

        #endregion        

        #region Subsystem Type table2
        
        /// <summary>
        /// This method will add the new subsystem type table2.
        /// </summary>
        /// <param name="typeTable2">typetable2</param>
        public static void AddSubSystemElementTypeTable2(TypeTable2 typeTable2)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            List<LanguageTextInput> languageTexts = new List<LanguageTextInput>();

            LanguageTextInput textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable2.TypeName
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable2.TypeName_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable2.DocFileName
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable2.DocFileName_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable2.Description
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable2.Description_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable2.URLink
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable2.Uri_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable2.IECname
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable2.IECname_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable2.IECdescription
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable2.IECdescription_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable2.DCDescription
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable2.DCDescription_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable2.FaultExclusionDescription
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable2.FaultExclusionDescription_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            
            LanguageDependentOperationsDA.AddTexts(languageTexts);
            

            TypeTable2DA.AddSubSystemElementTypeTable2(typeTable2);
        }

        /// <summary>
        /// This function will insert the typetable2 records for the given datatable.
        /// This is used for 250 records addition.
        /// </summary>
        /// <param name="tbl">typetable2 records</param>
        /// <param name="usecaselst">usecaselst</param>
        public static void AddSElementType2datas(DataTable tbl, List<Usecase> usecaselst)
        { 
            TypeTable2DA.AddTypetable2datas(tbl, usecaselst);
        }

        /// <summary>
        /// This method will update the Typetable2.
        /// </summary>
        /// <param name="typeTable2"></param>
        public static void UpdateSubSystemElementTypeTable2(TypeTable2 typeTable2)
        {
            // The stored keys are taken from the first type table 2 row of the same use case. This
            // assumes each use case has at most one such row. If none is found, the keys stay
            // empty.
            if (typeTable2.TypeName_Key == default(Guid))
            {
                ObservableCollection<TypeTable2> oldTypetable2 = TypeTable2DA.GetAllTypeTable2ByUsecaseId(typeTable2.UsecaseId.ToString(CultureInfo.InvariantCulture));

                if (oldTypetable2 != null && oldTypetable2.Count > 0)
                { 
                    TypeTable2 tt2 = oldTypetable2[0];
                    typeTable2.DCDescription_Key = tt2.DCDescription_Key;
                    typeTable2.Description_Key = tt2.Description_Key;
                    typeTable2.DocFileName_Key = tt2.DocFileName_Key;
                    typeTable2.FaultExclusionDescription_Key = tt2.FaultExclusionDescription_Key;
                    typeTable2.IECdescription_Key = tt2.IECdescription_Key;
                    typeTable2.IECname_Key = tt2.IECname_Key;
                    typeTable2.TypeName_Key = tt2.TypeName_Key;
                    typeTable2.Uri_Key = tt2.Uri_Key;
                }
            }

            // The row is written with the keys resolved above, and the eight texts follow under
            // the selected language.
            TypeTable2DA.UpdateSubSystemElementTypeTable2(typeTable2);

            LibraryMetaData libdata = GetLibraryinfo();

            LanguageDependentOperationsDA.UpdateLanguageText(typeTable2.Description_Key, libdata.SelectedLanguage_Id, typeTable2.Description);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable2.DCDescription_Key, libdata.SelectedLanguage_Id, typeTable2.DCDescription);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable2.DocFileName_Key, libdata.SelectedLanguage_Id, typeTable2.DocFileName);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable2.FaultExclusionDescription_Key, libdata.SelectedLanguage_Id, typeTable2.FaultExclusionDescription);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable2.IECdescription_Key, libdata.SelectedLanguage_Id, typeTable2.IECdescription);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable2.IECname_Key, libdata.SelectedLanguage_Id, typeTable2.IECname);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable2.TypeName_Key, libdata.SelectedLanguage_Id, typeTable2.TypeName);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable2.Uri_Key, libdata.SelectedLanguage_Id, typeTable2.URLink); 

        }

        /// <summary>
        /// this method is to update typetable2 value expect language relative values.
        /// </summary>
        /// <param name="typeTable2"></param>
        public static void UpdateTypeTable2(TypeTable2 typeTable2)
        {
            // Writes only the row. Language texts are not touched.
            TypeTable2DA.UpdateSubSystemElementTypeTable2(typeTable2);
        }

        /// <summary>
        /// This method will delete the subsystem typetable2 based on typetable2 id.
        /// </summary>
        /// <param name="Typetable2Id"></param>
        public static void DeleteSSETypeTable2(string Typetable2Id)
        {
            // The row is read before deletion so its eight keys remain reachable. If the id is
            // unknown, no texts are removed.
            TypeTable2 typeTable2 = TypeTable2DA.GetAllTypeTable2ByTypeTable2Id(Typetable2Id);

            TypeTable2DA.DeleteSSETypeTable2(Typetable2Id);

            if (typeTable2 != null)
            {
                DeleteSSEType2LanguageTexts(new List<TypeTable2>() { typeTable2 });
            }            
        }

        /// <summary>
        /// This method is to delete all subsystemtypetable2 based on devid.
        /// </summary>
        /// <param name="devid"></param>
        public static void DeleteallSSETypeTable2(int devid)
        {
            ObservableCollection<TypeTable2> typetable2lst = TypeTable2DA.GetAllTypeTable2ByDeviceId(devid.ToString(CultureInfo.InvariantCulture));

            TypeTable2DA.DeleteallSSETypeTable2(devid);

            DeleteSSEType2LanguageTexts(typetable2lst);
        }

        /// <summary>
        /// This method will delete the subsystem type table2 language texts.
        /// </summary>
        /// <param name="typetable2lst">typetable2lst</param>
        private static void DeleteSSEType2LanguageTexts(ICollection<TypeTable2> typetable2lst)
        {
            try
            {
                // Type table 2 carries eight keys per row, and all of them go into one delete
                // call. For example, 3 rows give 24 keys.
                if (typetable2lst != null && typetable2lst.Count > 0)
                {
                    List<Guid> keyList = new List<Guid>();

                    foreach (TypeTable2 typetable2 in typetable2lst)
                    {
                        keyList.Add(typetable2.Description_Key);
                        keyList.Add(typetable2.DocFileName_Key);
                        keyList.Add(typetable2.TypeName_Key);
                        keyList.Add(typetable2.Uri_Key);

                        keyList.Add(typetable2.DCDescription_Key);
                        keyList.Add(typetable2.FaultExclusionDescription_Key);
                        keyList.Add(typetable2.IECdescription_Key);
                        keyList.Add(typetable2.IECname_Key);
                    }

                    if (keyList.Count > 0)
                    {
                        LanguageTextKeysDA.DeleteLanguageKeys(keyList);
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception 
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// This method will delete the subsystemtype table2 for usecase.
        /// </summary>
        ///<param name="ucid">usecaseid</param>
        public static void DeleteSSEType2forusecase(int ucid)
        {
            ObservableCollection<TypeTable2> typetable2lst = TypeTable2DA.GetAllTypeTable2ByUsecaseId(ucid.ToString(CultureInfo.InvariantCulture));

            TypeTable2DA.DeleteSSEType2forusecase(ucid);

            // The null check here duplicates the one inside DeleteSSEType2LanguageTexts. Both
            // paths behave the same way.
            if (typetable2lst != null)
            {
                DeleteSSEType2LanguageTexts(typetable2lst);
            }
        }
        /// <summary>
        /// This method will return all the typetable2 based on UsecaseId.
        /// </summary>
        /// <param name="usecaseId"></param>
        /// <returns>ObservableCollection<TypeTable2></returns>
        public static ObservableCollection<TypeTable2> GetAllTypeTable2ByUsecaseId(string usecaseId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<TypeTable2> t2Table = TypeTable2DA.GetAllTypeTable2ByUsecaseId(usecaseId);

            if (t2Table != null)
            {

                foreach (TypeTable2 t2 in t2Table)
                {
                    t2.Description = LanguageTextsDA.GetText(t2.Description_Key, libdata.SelectedLanguage_Id);
                    t2.TypeName = LanguageTextsDA.GetText(t2.TypeName_Key, libdata.SelectedLanguage_Id);
                    t2.URLink = LanguageTextsDA.GetText(t2.Uri_Key, libdata.SelectedLanguage_Id);
                    t2.DocFileName = LanguageTextsDA.GetText(t2.DocFileName_Key, libdata.SelectedLanguage_Id);

                    t2.IECname = LanguageTextsDA.GetText(t2.IECname_Key, libdata.SelectedLanguage_Id);
                    t2.DCDescription = LanguageTextsDA.GetText(t2.DCDescription_Key, libdata.SelectedLanguage_Id);
                    t2.IECdescription = LanguageTextsDA.GetText(t2.IECdescription_Key, libdata.SelectedLanguage_Id);
                    t2.FaultExclusionDescription = LanguageTextsDA.GetText(t2.FaultExclusionDescription_Key, libdata.SelectedLanguage_Id);
                    
                }

            }

            return t2Table;
        }

        /// <summary>
        /// This method will return all the typetable2 based on DeviceId.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns>ObservableCollection<TypeTable2></returns>
        public static ObservableCollection<TypeTable2> GetAllTypeTable2ByDeviceId(string deviceId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<TypeTable2> t2Table = TypeTable2DA.GetAllTypeTable2ByDeviceId(deviceId);

            if (t2Table != null)
            {

                foreach (TypeTable2 t2 in t2Table)
                {
                    t2.Description = LanguageTextsDA.GetText(t2.Description_Key, libdata.SelectedLanguage_Id);
                    t2.TypeName = LanguageTextsDA.GetText(t2.TypeName_Key, libdata.SelectedLanguage_Id);
                    t2.URLink = LanguageTextsDA.GetText(t2.Uri_Key, libdata.SelectedLanguage_Id);
                    t2.DocFileName = LanguageTextsDA.GetText(t2.DocFileName_Key, libdata.SelectedLanguage_Id);

                    t2.IECname = LanguageTextsDA.GetText(t2.IECname_Key, libdata.SelectedLanguage_Id);
                    t2.DCDescription = LanguageTextsDA.GetText(t2.DCDescription_Key, libdata.SelectedLanguage_Id);
                    t2.IECdescription = LanguageTextsDA.GetText(t2.IECdescription_Key, libdata.SelectedLanguage_Id);
                    t2.FaultExclusionDescription = LanguageTextsDA.GetText(t2.FaultExclusionDescription_Key, libdata.SelectedLanguage_Id);
                }
            }

            return t2Table;
        }

        /// <summary>
        /// This method will get the typetable2 based on the typetable2 id.
        /// </summary>
        /// <param name="TypeTable2Id"></param>
        /// <returns></returns>
        public static TypeTable2 GetAllTypeTable2ByTypeTable2Id(string TypeTable2Id)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            TypeTable2 t2 = TypeTable2DA.GetAllTypeTable2ByTypeTable2Id(TypeTable2Id);

            if (t2 != null)
            {

                t2.Description = LanguageTextsDA.GetText(t2.Description_Key, libdata.SelectedLanguage_Id);
                t2.TypeName = LanguageTextsDA.GetText(t2.TypeName_Key, libdata.SelectedLanguage_Id);
                t2.URLink = LanguageTextsDA.GetText(t2.Uri_Key, libdata.SelectedLanguage_Id);
                t2.DocFileName = LanguageTextsDA.GetText(t2.DocFileName_Key, libdata.SelectedLanguage_Id);

                t2.IECname = LanguageTextsDA.GetText(t2.IECname_Key, libdata.SelectedLanguage_Id);
                t2.DCDescription = LanguageTextsDA.GetText(t2.DCDescription_Key, libdata.SelectedLanguage_Id);
                t2.IECdescription = LanguageTextsDA.GetText(t2.IECdescription_Key, libdata.SelectedLanguage_Id);
                t2.FaultExclusionDescription = LanguageTextsDA.GetText(t2.FaultExclusionDescription_Key, libdata.SelectedLanguage_Id);
                 
            }

            return t2;
        }

        /// <summary>
        /// This method will return all the typetable2 based on UsecaseId.
        /// </summary>
        /// <param name="UCid"></param>
        /// <returns>ObservableCollection<TypeTable2></returns>
        public static ObservableCollection<TypeTable2> GetAllTypeTable2ByUsecaseandISOstd(string UCid, bool standard, string libname = null)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            // The standard flag is not passed to the lookup, so only the use case id and libname
            // filter the rows.
            ObservableCollection<TypeTable2> t2Table = TypeTable2DA.GetAllTypeTable2ByUsecaseandISOstd(UCid, libname);

            if (t2Table != null)
            {

                foreach (TypeTable2 t2 in t2Table)
                {
                    t2.Description = LanguageTextsDA.GetText(t2.Description_Key, libdata.SelectedLanguage_Id, libname);
                    t2.TypeName = LanguageTextsDA.GetText(t2.TypeName_Key, libdata.SelectedLanguage_Id, libname);
                    t2.URLink = LanguageTextsDA.GetText(t2.Uri_Key, libdata.SelectedLanguage_Id, libname);
                    t2.DocFileName = LanguageTextsDA.GetText(t2.DocFileName_Key, libdata.SelectedLanguage_Id, libname);

                    t2.IECname = LanguageTextsDA.GetText(t2.IECname_Key, libdata.SelectedLanguage_Id, libname);
                    t2.DCDescription = LanguageTextsDA.GetText(t2.DCDescription_Key, libdata.SelectedLanguage_Id, libname);
                    t2.IECdescription = LanguageTextsDA.GetText(t2.IECdescription_Key, libdata.SelectedLanguage_Id, libname);
                    t2.FaultExclusionDescription = LanguageTextsDA.GetText(t2.FaultExclusionDescription_Key, libdata.SelectedLanguage_Id, libname);
                }
            }
        
            return t2Table;
        }

        /// <summary>
        /// This method will return all the typetable2.
        /// </summary>
        /// <returns>ObservableCollection<TypeTable2></returns>
        public static ObservableCollection<TypeTable2> GetAllTypeTable2()
        {
            // Returns every row without language lookup.
            return TypeTable2DA.GetAllTypeTable2();
        }        

        #endregion

        #region Subsystem element Type table3
        /// <summary>
        /// This method will add the type table3.
        /// </summary>
        /// <param name="typeTable3"></param>
        public static void AddSubSystemElementTypeTable3(TypeTable3 typeTable3)
        {
           LibraryMetaData libdata = GetLibraryinfo();

            // The document and URL texts are always stored as empty strings, whatever DocFileName
            // and URLink hold on the incoming object. Their keys are still created so a later
            // update can fill them.
            string defaultText = string.Empty;

            List<LanguageTextInput> languageTexts = new List<LanguageTextInput>();

            LanguageTextInput textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable3.TypeName
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable3.TypeName_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = defaultText
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable3.DocFileName_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable3.Description
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable3.Description_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = defaultText
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable3.Uri_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable3.IECname
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable3.IECname_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable3.IECdescription
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable3.IECdescription_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable3.DCDescription
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable3.DCDescription_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);
            
            LanguageDependentOperationsDA.AddTexts(languageTexts);
            
          
            TypeTable3DA.AddSubSystemElementTypeTable3(typeTable3);
        }

        /// <summary>
        /// This function will insert the typetable3 records for the given datatable.
        /// This is used for 250 records addition.
        /// </summary>
        /// <param name="tbl">typetable3 records</param>
        /// <param name="usecaselst">usecaselst</param>
        public static void AddSElementType3datas(DataTable tbl, List<Usecase> usecaselst)
        { 
            TypeTable3DA.AddTypetable3datas(tbl, usecaselst);
        }

        /// <summary>
        /// This method will update the Typetable3.
        /// </summary>
        /// <param name="typeTable3"></param>
        public static void UpdateSubSystemElementTypeTable3(TypeTable3 typeTable3)
        {
            // As with type table 2, the keys come from the first stored row for the use case,
            // which assumes one row per use case.
            if (typeTable3.TypeName_Key == default(Guid))
            {
                ObservableCollection<TypeTable3> oldTypetable3 = TypeTable3DA.GetAllTypeTable3ByUsecaseId(typeTable3.UsecaseId.ToString(CultureInfo.InvariantCulture));

                if (oldTypetable3 != null && oldTypetable3.Count > 0)
                { 
                    TypeTable3 tt3 = oldTypetable3[0];
                    typeTable3.DCDescription_Key = tt3.DCDescription_Key;
                    typeTable3.Description_Key = tt3.Description_Key;
                    typeTable3.DocFileName_Key = tt3.DocFileName_Key;
                    typeTable3.IECdescription_Key = tt3.IECdescription_Key;
                    typeTable3.IECname_Key = tt3.IECname_Key;
                    typeTable3.TypeName_Key = tt3.TypeName_Key;
                    typeTable3.Uri_Key = tt3.Uri_Key;
                }
            }

            TypeTable3DA.UpdateSubSystemElementTypeTable3(typeTable3);

            LibraryMetaData libdata = GetLibraryinfo();


            LanguageDependentOperationsDA.UpdateLanguageText(typeTable3.Description_Key, libdata.SelectedLanguage_Id, typeTable3.Description);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable3.DCDescription_Key, libdata.SelectedLanguage_Id, typeTable3.DCDescription);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable3.DocFileName_Key, libdata.SelectedLanguage_Id, typeTable3.DocFileName);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable3.IECdescription_Key, libdata.SelectedLanguage_Id, typeTable3.IECdescription);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable3.IECname_Key, libdata.SelectedLanguage_Id, typeTable3.IECname);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable3.TypeName_Key, libdata.SelectedLanguage_Id, typeTable3.TypeName);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable3.Uri_Key, libdata.SelectedLanguage_Id, typeTable3.URLink); 


        }

        /// <summary>
        /// This method will update typetable3 not relative to language only numerical values.
        /// </summary>
        /// <param name="typeTable3"></param>
        public static void UpdateTypeTable3(TypeTable3 typeTable3)
        {            
            // Writes only the row. The stored texts keep their current values in every language.
            TypeTable3DA.UpdateSubSystemElementTypeTable3(typeTable3);
        }

        /// <summary>
        /// This method will delete the Subsystem Type table3.
        /// </summary>
        /// <param name="Typetable3Id">Typetable3Id</param>
        public static void DeleteSSETypeTable3(string Typetable3Id)
        {
            TypeTable3 type3 = TypeTable3DA.GetAllTypeTable3ByTypeTable3Id(Typetable3Id);

            TypeTable3DA.DeleteSSETypeTable3(Typetable3Id);

            List<TypeTable3> type3s = new List<TypeTable3>();

            if (type3 != null)
            {
                type3s.Add(type3);
                DeleteSSEType3LanguageTexts(type3s);
            }
        }

        /// <summary>
        /// This method will delete the Subsystem Type table3 for device.
        /// </summary>
        /// <param name="devid"></param>
        public static void DeleteallSSETypeTable3(int devid)
        {
            ObservableCollection<TypeTable3> type3 = TypeTable3DA.GetAllTypeTable3ByDeviceId(devid.ToString(CultureInfo.InvariantCulture));

            TypeTable3DA.DeleteallSSETypeTable3(devid);

            DeleteSSEType3LanguageTexts(type3);
        }
        /// <summary>
        /// This method will delete the subsystem type table3 language texts.
        /// </summary>
        /// <param name="type3s">typetable3 list</param>
        private static void DeleteSSEType3LanguageTexts(ICollection<TypeTable3> type3s)
        {
            try
            {
                // Type table 3 has seven keys per row and no fault exclusion text.
                if (type3s != null && type3s.Count > 0)
                {
                    List<Guid> keyList = new List<Guid>();

                    foreach (TypeTable3 type3 in type3s)
                    {
                        keyList.Add(type3.Description_Key);
                        keyList.Add(type3.DocFileName_Key);
                        keyList.Add(type3.TypeName_Key);
                        keyList.Add(type3.Uri_Key);

                        keyList.Add(type3.DCDescription_Key);
                        keyList.Add(type3.IECdescription_Key);
                        keyList.Add(type3.IECname_Key);
                    }

                    if (keyList.Count > 0)
                    {
                        LanguageTextKeysDA.DeleteLanguageKeys(keyList);
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception 
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// This method will delete the subsystemtype table3 for usecase.
        /// </summary>
        ///<param name="ucid">usecaseid</param>
        public static void DeleteSSEType3forUsecase(int ucid)
        {
            ObservableCollection<TypeTable3> type3s = TypeTable3DA.GetAllTypeTable3ByUsecaseId(ucid.ToString(CultureInfo.InvariantCulture));


            TypeTable3DA.DeleteSSEType3forUsecase(ucid);
            DeleteSSEType3LanguageTexts(type3s);
        }

        /// <summary>
        /// This method will get the list of all TypeTable3s based on usecaseid.
        /// </summary>
        /// <param name="usecaseId"></param>
        /// <returns>ObservableCollection<TypeTable3></returns>
        public static ObservableCollection<TypeTable3> GetAllTypeTable3ByUsecaseId(string usecaseId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<TypeTable3> t3Table = TypeTable3DA.GetAllTypeTable3ByUsecaseId(usecaseId);

            if (t3Table != null)
            {

                foreach (TypeTable3 t3 in t3Table)
                {
                    t3.Description = LanguageTextsDA.GetText(t3.Description_Key, libdata.SelectedLanguage_Id);
                    t3.TypeName = LanguageTextsDA.GetText(t3.TypeName_Key, libdata.SelectedLanguage_Id);
                    t3.URLink = LanguageTextsDA.GetText(t3.Uri_Key, libdata.SelectedLanguage_Id);
                    t3.DocFileName = LanguageTextsDA.GetText(t3.DocFileName_Key, libdata.SelectedLanguage_Id);

                    t3.IECname = LanguageTextsDA.GetText(t3.IECname_Key, libdata.SelectedLanguage_Id);
                    t3.DCDescription = LanguageTextsDA.GetText(t3.DCDescription_Key, libdata.SelectedLanguage_Id);
                    t3.IECdescription = LanguageTextsDA.GetText(t3.IECdescription_Key, libdata.SelectedLanguage_Id);
                    
                }

            }

            return t3Table;
        }

        /// <summary>
        /// This method will get the list of all TypeTable3s based on devid.
        /// </summary>
        /// <param name="DeviceId"></param>
        /// <returns>ObservableCollection<TypeTable3></returns>
        public static ObservableCollection<TypeTable3> GetAllTypeTable3ByDeviceId(string DeviceId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<TypeTable3> t3Table = TypeTable3DA.GetAllTypeTable3ByDeviceId(DeviceId);

            if (t3Table != null)
            {

                foreach (TypeTable3 t3 in t3Table)
                {
                    t3.Description = LanguageTextsDA.GetText(t3.Description_Key, libdata.SelectedLanguage_Id);
                    t3.TypeName = LanguageTextsDA.GetText(t3.TypeName_Key, libdata.SelectedLanguage_Id);
                    t3.URLink = LanguageTextsDA.GetText(t3.Uri_Key, libdata.SelectedLanguage_Id);
                    t3.DocFileName = LanguageTextsDA.GetText(t3.DocFileName_Key, libdata.SelectedLanguage_Id);

                    t3.IECname = LanguageTextsDA.GetText(t3.IECname_Key, libdata.SelectedLanguage_Id);
                    t3.DCDescription = LanguageTextsDA.GetText(t3.DCDescription_Key, libdata.SelectedLanguage_Id);
                    t3.IECdescription = LanguageTextsDA.GetText(t3.IECdescription_Key, libdata.SelectedLanguage_Id);

                }

            }

            return t3Table;
        }

        /// <summary>
        /// This method will get the TypeTable3 based on typetable3id.
        /// </summary>
        /// <param name="typeTable3Id"></param>
        /// <returns>TypeTable3</returns>
        public static TypeTable3 GetAllTypeTable3ByTypeTable3Id(string typeTable3Id)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            TypeTable3 t3 = TypeTable3DA.GetAllTypeTable3ByTypeTable3Id(typeTable3Id);

            if (t3 != null)
            {
                t3.Description = LanguageTextsDA.GetText(t3.Description_Key, libdata.SelectedLanguage_Id);
                t3.TypeName = LanguageTextsDA.GetText(t3.TypeName_Key, libdata.SelectedLanguage_Id);
                t3.URLink = LanguageTextsDA.GetText(t3.Uri_Key, libdata.SelectedLanguage_Id);
                t3.DocFileName = LanguageTextsDA.GetText(t3.DocFileName_Key, libdata.SelectedLanguage_Id);

                t3.IECname = LanguageTextsDA.GetText(t3.IECname_Key, libdata.SelectedLanguage_Id);
                t3.DCDescription = LanguageTextsDA.GetText(t3.DCDescription_Key, libdata.SelectedLanguage_Id);
                t3.IECdescription = LanguageTextsDA.GetText(t3.IECdescription_Key, libdata.SelectedLanguage_Id);
            }

            return t3;
        }

        /// <summary>
        ///  This method will get the list of all TypeTable3s based on usecaseid adn is os standard flag.
        /// </summary>
        /// <param name="UCid"></param>
        /// <param name="standard"></param>
        /// <returns>ObservableCollection<TypeTable3></returns>
        public static ObservableCollection<TypeTable3> GetAllTypeTable3ByUsecaseandISOstd(string UCid, bool standard, string libname = null)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<TypeTable3> t3Table = TypeTable3DA.GetAllTypeTable3ByUsecaseandISOstd(UCid, standard, libname);

            if (t3Table != null)
            {

                foreach (TypeTable3 t3 in t3Table)
                {
                    t3.Description = LanguageTextsDA.GetText(t3.Description_Key, libdata.SelectedLanguage_Id, libname);
                    t3.TypeName = LanguageTextsDA.GetText(t3.TypeName_Key, libdata.SelectedLanguage_Id, libname);
                    t3.URLink = LanguageTextsDA.GetText(t3.Uri_Key, libdata.SelectedLanguage_Id, libname);
                    t3.DocFileName = LanguageTextsDA.GetText(t3.DocFileName_Key, libdata.SelectedLanguage_Id, libname);

                    t3.IECname = LanguageTextsDA.GetText(t3.IECname_Key, libdata.SelectedLanguage_Id, libname);
                    t3.DCDescription = LanguageTextsDA.GetText(t3.DCDescription_Key, libdata.SelectedLanguage_Id, libname);
                    t3.IECdescription = LanguageTextsDA.GetText(t3.IECdescription_Key, libdata.SelectedLanguage_Id, libname);

                }

            }

            return t3Table;
        }

        /// <summary>
        /// This method will return all the typetable3.
        /// </summary>
        /// <returns>ObservableCollection<TypeTable3></returns>
        public static ObservableCollection<TypeTable3> GetAllTypeTable3()
        {
            return TypeTable3DA.GetAllTypeTable3();
        }
        
        #endregion

        #region Subsystem element Type table4

        /// <summary>
        /// Method to Add a New Type Table 4
        /// </summary>
        /// <param name="typeTable4"></param>
        public static void AddSubSystemTypeTable4(TypeTable4 typeTable4)
        {

            LibraryMetaData libdata = GetLibraryinfo();

            List<LanguageTextInput> languageTexts = new List<LanguageTextInput>();

            LanguageTextInput textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable4.TypeName
            };
            // Five keys are created, including the fault exclusion description that type table 1
            // does not have.
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable4.TypeName_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable4.DocFileName
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable4.DocFileName_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable4.Description
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable4.Description_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable4.URLink
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable4.Uri_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            textInput = new LanguageTextInput
            {
                LanguageCode = libdata.SelectedLanguageCode,
                LanguageTextType = "Description",
                Text = typeTable4.FaultExclusionDescription
            };
            textInput.TextKey = LanguageTextKeysDA.CreateNewKey(textInput.LanguageTextType);
            typeTable4.FaultExclusionDescription_Key = textInput.TextKey.Key;
            languageTexts.Add(textInput);

            LanguageDependentOperationsDA.AddTexts(languageTexts);


            TypeTable4DA.AddSubSystemTypeTable4(typeTable4);
        }

        /// <summary>
        /// This method will update the Subsystem and element Type table Record
        /// </summary>
        /// <param name="typeTable4">typetable4</param>
        public static void UpdateSubSystemTypeTable4(TypeTable4 typeTable4)
        {

            // This is the only key reload with a null check. If the row is missing, the keys stay
            // empty and the texts below are written under an empty Guid.
            if (typeTable4.TypeName_Key == default(Guid))
            {
                TypeTable4 oldType4 = TypeTable4DA.GetTypeTable4ById(typeTable4.Id);

                if (oldType4 != null)
                {
                    typeTable4.Description_Key = oldType4.Description_Key;
                    typeTable4.DocFileName_Key = oldType4.DocFileName_Key;
                    typeTable4.FaultExclusionDescription_Key = oldType4.FaultExclusionDescription_Key;
                    typeTable4.TypeName_Key = oldType4.TypeName_Key;
                    typeTable4.Uri_Key = oldType4.Uri_Key;
                }
            }

            TypeTable4DA.UpdateSubSystemTypeTable4(typeTable4);

            LibraryMetaData libdata = GetLibraryinfo();

            LanguageDependentOperationsDA.UpdateLanguageText(typeTable4.Description_Key, libdata.SelectedLanguage_Id, typeTable4.Description);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable4.DocFileName_Key, libdata.SelectedLanguage_Id, typeTable4.DocFileName);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable4.FaultExclusionDescription_Key, libdata.SelectedLanguage_Id, typeTable4.FaultExclusionDescription);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable4.TypeName_Key, libdata.SelectedLanguage_Id, typeTable4.TypeName);
            LanguageDependentOperationsDA.UpdateLanguageText(typeTable4.Uri_Key, libdata.SelectedLanguage_Id, typeTable4.URLink); 

        }              
        #endregion

        #region Language Text

        /// <summary>
        /// Give list of language texts with keys, method will add block of language text
        /// </summary>
        /// <param name="texts">Language texts</param>
        public static void AddTexts(IEnumerable<LanguageText> texts)
        {
            LanguageTextsDA.AddTexts(texts);
        }
        
        /// <summary>
        /// add language text for the the given key, language id and text.
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="langaugeId">languageId</param>
        /// <param name="text">text</param>
        public static void AddLanguageText(Guid key, int langaugeId, string text)
        {
            // Adds one text for an existing key. The key itself is not created here.
            LanguageDependentOperationsDA.AddLanguageText(key, langaugeId, text);
        }

        /// <summary>
        /// Method adds the language dependent text and it needs Content context (a uniaque key which binds texts for different languages
        /// </summary>
        /// <param name="input"></param>
        public static LanguageText AddLanguageText(LanguageTextInput input)
        {
           // Creates a new key together with the text and returns it. The key binds the texts of
           // all languages for one value.
           return LanguageDependentOperationsDA.AddLanguageDependentText(input);
        }

        /// <summary>
        /// update langauge text for the  given key, language id and text.
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="langaugeId">language Id</param>
        /// <param name="text">text</param>
        public static void UpdateLanguageText(Guid key, int langaugeId, string text)
        {
            LanguageDependentOperationsDA.UpdateLanguageText(key, langaugeId, text);
        }

        /// <summary>
        /// method to get the language ids from language codes.
        /// </summary>
        /// <param name="lstLanguageCode">list of language codes</param>
        /// <returns>dictionary language code as keys and language id as value</returns>
        public static IDictionary<string, int> GetLanguageIdsforLanguageCode(IList<string> lstLanguageCode)
        {
            return LanguageDependentOperationsDA.GetLanguageIdsforLanguageCode(lstLanguageCode);
        }

        #endregion

        #region Subsytem and subsystemelement Type table4
                
        /// <summary>
        /// Method to Delete a SS SE Type Table 4,using Typetable4id 
        /// </summary>
        /// <param name="Typetable4Id"></param>
        public static void DeleteSSTypeTable4(string Typetable4Id)
        {

            TypeTable4 typetable4 = null;

            // A non-numeric id skips the lookup, so the delete runs but no texts are removed.
            int tableId = -1;

            if (int.TryParse(Typetable4Id, out tableId))
            {
                typetable4 = TypeTable4DA.GetTypeTable4ById(tableId);
            }
            
            TypeTable4DA.DeleteSSTypeTable4(Typetable4Id);

            if (typetable4 != null)
            {
                DeleteSSType4LanguageTexts(new List<TypeTable4>() { typetable4});
            }
        }

        /// <summary>
        /// Method to Delete a SS SE Type Table 4 using usecaseId
        /// </summary>
        /// <param name="UsecaseId"></param>
        public static void DeleteSSTypeTable4(int UsecaseId)
        {

            // A null library name reads from the currently selected library.
            ObservableCollection<TypeTable4> typetable4s = TypeTable4DA.GetAllTypeTable4ByUsecaseId(UsecaseId.ToString(CultureInfo.InvariantCulture), null);
         
            TypeTable4DA.DeleteSSTypeTable4(UsecaseId);

            DeleteSSType4LanguageTexts(typetable4s);
        }

        /// <summary>
        /// This method will delete the Subsystem and element Type table4 based on DeviceId.
        /// </summary>
        /// <param name="devid"></param>
        public static void DeleteallSSTypeTable4(int devid)
        {
            ObservableCollection<TypeTable4> typetable4s = TypeTable4DA.GetAllTypeTable4ByDeviceId(devid.ToString(CultureInfo.InvariantCulture));

            TypeTable4DA.DeleteallSSTypeTable4(devid);

            DeleteSSType4LanguageTexts(typetable4s);
        }

        /// <summary>
        /// Method to delete the language Text specific to the selecte typetable4
        /// </summary>
        /// <param name="t4s">typetable4 list</param>
        private static void DeleteSSType4LanguageTexts(ICollection<TypeTable4> t4s)
        {
            try
            {
                // Each row contributes five keys, so for example 2 rows give 10 keys in one delete
                // call.
                if (t4s != null && t4s.Count > 0)
                {
                    List<Guid> keyList = new List<Guid>();

                    foreach (TypeTable4 typetable4 in t4s)
                    {
                        keyList.Add(typetable4.Description_Key);
                        keyList.Add(typetable4.DocFileName_Key);                        
                        keyList.Add(typetable4.TypeName_Key);
                        keyList.Add(typetable4.Uri_Key);

                        keyList.Add(typetable4.FaultExclusionDescription_Key);
                    }

                    if (keyList.Count > 0)
                    {
                        LanguageTextKeysDA.DeleteLanguageKeys(keyList);
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception 
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        
        }
        /// <summary>
        /// Method To Get the all Subsystem and element Type table4 based on usecase Id.
        /// </summary>
        /// <returns>ObservableCollection<TypeTable4></returns>
        public static ObservableCollection<TypeTable4> GetAllTypeTable4ByUsecaseId(string usecaseId, string libname = null)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<TypeTable4> typetable4Table = TypeTable4DA.GetAllTypeTable4ByUsecaseId(usecaseId, libname);

            if (typetable4Table != null)
            {

                foreach (TypeTable4 type4 in typetable4Table)
                {
                    type4.Description = LanguageTextsDA.GetText(type4.Description_Key, libdata.SelectedLanguage_Id, libname);
                    type4.TypeName = LanguageTextsDA.GetText(type4.TypeName_Key, libdata.SelectedLanguage_Id, libname);
                    type4.URLink = LanguageTextsDA.GetText(type4.Uri_Key, libdata.SelectedLanguage_Id, libname);
                    type4.DocFileName = LanguageTextsDA.GetText(type4.DocFileName_Key, libdata.SelectedLanguage_Id, libname);
                    type4.FaultExclusionDescription = LanguageTextsDA.GetText(type4.FaultExclusionDescription_Key, libdata.SelectedLanguage_Id, libname);
                }

            }

            return typetable4Table;
        }
        /// <summary>
        /// Method To Get the all Subsystem and element Type table4 based on deviceId Id.
        /// </summary>
        /// <returns>ObservableCollection<TypeTable4></returns>
        public static ObservableCollection<TypeTable4> GetAllTypeTable4ByDeviceId(string deviceId)
        {
            LibraryMetaData libdata = GetLibraryinfo();

            ObservableCollection<TypeTable4> typetable4Table = TypeTable4DA.GetAllTypeTable4ByDeviceId(deviceId);

            if (typetable4Table != null)
            {

                foreach (TypeTable4 type4 in typetable4Table)
                {
                    type4.Description = LanguageTextsDA.GetText(type4.Description_Key, libdata.SelectedLanguage_Id);
                    type4.TypeName = LanguageTextsDA.GetText(type4.TypeName_Key, libdata.SelectedLanguage_Id);
                    type4.URLink = LanguageTextsDA.GetText(type4.Uri_Key, libdata.SelectedLanguage_Id);
                    type4.DocFileName = LanguageTextsDA.GetText(type4.DocFileName_Key, libdata.SelectedLanguage_Id);
                    type4.FaultExclusionDescription = LanguageTextsDA.GetText(type4.FaultExclusionDescription_Key, libdata.SelectedLanguage_Id);
                }

            }

            return typetable4Table;
        }

        /// <summary>
        /// This function will insert the typetable4 records for the given datatable.
        /// </summary>
        /// <param name="tbl">typetable4 records</param>
        /// <param name="UClist">usecaseslist</param>
        public static void AddTypetable4datas(DataTable tbl, List<Usecase> UClist)
        {
            TypeTable4DA.AddTypetable4datas(tbl, UClist);
        }
        #endregion

        #region Configuration methods

        /// <summary>
        /// This method will return the general configuration data.
        /// </summary>
        /// <param name="field">configuration field</param>
        /// <returns>String</returns>
        private static string getConfigurationData(ConfigurationField field)
        {
            // An unknown field returns an empty string, not null, so the lazy properties that use
            // this keep re-reading it on every access.
            switch (field)
            {
                case ConfigurationField.LibPath:
                    return SCTcommon.GetLibraryFolder();
                case ConfigurationField.LibFile:
                    return ConfigurationManager.AppSettings["FSDTLibraryXmlFile"];
                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}
