/*
 * Converts a library database file to language-dependent texts. UpgradeLibrary opens a DataContext
 * on the file, runs the schema scripts, and registers the given language for the library row with
 * id 1. It then moves each entity's plain text fields into language texts: every manufacturer,
 * category, group, device, use case, the four type tables and the library metadata rows. Each
 * field is passed to AddLanguageDependentText, and the returned Key is written back to the entity
 * before its keys are saved. All helper methods share the _context field set by UpgradeLibrary, so
 * they only work during that call; at the end the target version is recorded and the connection
 * closed.
 */
using System;
using EVRIVIK.Utilities;
using System.Data.SqlServerCe;
using System.Collections.ObjectModel;
using EVRIVIK.Library.Model;
using EVRIVIK.LibraryManager;
using Category = EVRIVIK.Library.Model.Category;

namespace EVRIVIK.GallaDor
{
    /// <summary>
    /// This class represents the implementaion of upgrading DRAVEVIO Library
    /// </summary>
    public class Upgrade : IUpgrade
    {
        #region IUpgrade Members
        /// <summary>
        /// Set by UpgradeLibrary and read by every helper below. It stays null until that call, and
        /// its connection is closed in the finally block, so the helpers cannot be used on their
        /// own.
        /// </summary>
        private DataContext _context;

        public Upgrade()
        {
        }

        /// <summary>
        /// This method performs the actual upgrading of the library
        /// </summary>
        public void UpgradeLibrary(string fileName, string languagecode, string targetversion)
        {
            // An UpgradeFailedException is logged and rethrown unchanged; any other exception is
            // logged and rethrown as a new UpgradeFailedException carrying only the message.
            try
            {
                // If this constructor throws, _context keeps its earlier value (null on a new
                // instance), which the finally block checks before closing.
                _context = new DataContext(fileName);
                // The three scripts run in this order, new tables, then standard language codes,
                // then text types, and all of them run before the language lookup below.
                _context.RunStatements(EVRIVIK.LibraryManager.SQLQueries.UpgradeCreateNewTables);
                _context.RunStatements(EVRIVIK.LibraryManager.SQLQueries.InsertStandardLanguageCodes);
                _context.RunStatements(EVRIVIK.LibraryManager.SQLQueries.InsertTypesIntoLanguageTextType);
                // libUpgradeDA and _context.LibraryDA are reads of the same property; both forms
                // are used below.
                LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
                int languageId = _context.LibraryDA.GetLanguageIdentifier(languagecode);

                LibraryMetaData libMetaData = null;
                // A negative id is treated as an unknown code. For example, a lookup returning -1
                // throws UpgradeFailedException, which the first catch logs and rethrows.
                if (languageId >= 0)
                {
                    // Only the library metadata row fetched with id 1 gets the language added as
                    // supported, whatever other library rows exist.
                    libMetaData = _context.LibraryDA.GetFSDT10LibraryById(1); ;
                    _context.LibraryDA.AddSupportedLanguage(languageId, libMetaData.LibraryID);
                }
                else
                {
                    throw new UpgradeFailedException("Language Id is not valid");
                }
                // A temporary key of text type 1, with an empty text in the chosen language, is
                // added before the alter and upgrade scripts run and deleted at the very end. If
                // any step in between throws, that delete is skipped.
                Guid languageKey = libUpgradeDA.AddLanguageTextKey(new LanguageTextKey { LanguageTextTypeId = 1 });

                LanguageText text = new LanguageText()
                {
                    Key = languageKey,
                    LanguageId = languageId,
                    Text = String.Empty
                };
                libUpgradeDA.AddLanguageText(text);
                // The alter and table upgrade scripts run after the temporary text exists and
                // before any entity is converted.
                _context.RunStatements(EVRIVIK.LibraryManager.SQLQueries.AlterStatements);
                _context.RunStatements(EVRIVIK.LibraryManager.SQLQueries.UpgradeTables);
                // The conversion steps run in this fixed order, each reading entities through
                // _context and writing back new text keys. UpgradeAllManufacturers throws on a
                // null list, while the others skip it and the upgrade goes on.
                UpgradeAllManufacturers(languagecode);
                UpgradeAllCategories(languagecode);
                UpgradeAllGroups(languagecode);
                UpgradeAllDevices(languagecode);
                UpgradeAllUsecases(languagecode);
                UpgradeTypes(languagecode);
                UpdateLibraryData(languagecode, languageId);

                // Both the schema version and the product version are set to targetversion; it is
                // only recorded after every conversion step succeeded.
                InternalProductInformation prInfo = new InternalProductInformation()
                {
                    DatabaseSchemaVersion = targetversion,
                    ProductVersion = targetversion
                };
                _context.InternalPrdctInfoUpgradeDA.AddSchemaInformation(prInfo);

                // Reached only when every earlier step succeeded.
                libUpgradeDA.DeleteLanguageKey(languageKey);
            }
            catch (UpgradeFailedException upEx)
            {
                ErrorLog.WriteLog(upEx.StackTrace, upEx.Message);
                throw;
            }
            catch (Exception ex)
            {
                // The original stack trace goes to the log only; the UpgradeFailedException thrown
                // to the caller carries just the message.
                String message = ex.Message;
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
                throw new UpgradeFailedException(message);
            }
            finally
            {
                // Runs on success and on every exception path; it is skipped only when _context is
                // still null.
                if (_context != null)
                {
                    _context.CloseConnection();
                }
            }
        }

        public void UpgradeLibrary(string fileName, string languagecode, string dbSchemaVersion, string targetversion)
        {
        }
        #endregion



        #region Protected methods
        /// <summary>
        /// This method is used to update all manufacturer in the library
        /// </summary>
        /// <param name="languagecode">Language code</param>
        protected void UpgradeAllManufacturers(string languagecode)
        {
            ManufacturerUpgradeDA manUpgradeDA = _context.ManufacturerDA;
            LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
            ObservableCollection<Manufacturer> manCol = manUpgradeDA.GetAllLibManufacturers();
            // A null list aborts the whole upgrade here, which the outer catch logs and rethrows.
            // The other entity steps return quietly in the same case.
            if (manCol == null)
            {
                throw new UpgradeFailedException("No Manufacturers");
            }
            // For each manufacturer, the Description becomes one language text of type
            // Description. The returned Key is stored in Description_Key and saved with
            // UpdateManufacturerKeys, one update per manufacturer.
            foreach (Manufacturer man in manCol)
            {
                //Update description
                LanguageTextInput textInput = new LanguageTextInput()
                {
                    LanguageCode = languagecode,
                    LanguageTextType = "Description",
                    Text = man.Description
                };
                LanguageText text = libUpgradeDA.AddLanguageDependentText(textInput);
                man.Description_Key = text.Key;
                manUpgradeDA.UpdateManufacturerKeys(man);
            }
        }

        /// <summary>
        /// This method is used to upgrade all categories in the library
        /// </summary>
        /// <param name="languagecode">Language code</param>
        protected void UpgradeAllCategories(string languagecode)
        {
            ManufacturerUpgradeDA manUpgradeDA = _context.ManufacturerDA;
            CategoryUpgradeDA catUpgradeDA = _context.CategoryDA;
            LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
            ObservableCollection<Category> catCol = catUpgradeDA.GetAllCategories();
            // Null means nothing to convert; the method returns and UpgradeLibrary continues with
            // groups.
            if (catCol == null)
            {
                return;
            }
            LanguageTextInput textInput = null;
            LanguageText text = null;
            // CategoryName is stored as a Description-type text, and its key goes into
            // CategoryName_Key before UpdateCategoryKeys saves the row. A new LanguageTextInput is
            // built per category, so nothing carries over between calls.
            foreach (Category cat in catCol)
            {
                //Update categoryname
                textInput = new LanguageTextInput()
                {
                    LanguageCode = languagecode,
                    LanguageTextType = "Description",
                    Text = cat.CategoryName
                };
                text = libUpgradeDA.AddLanguageDependentText(textInput);

                cat.CategoryName_Key = text.Key;
                catUpgradeDA.UpdateCategoryKeys(cat);
            }
        }

        /// <summary>
        /// This method is used to update all Groups in the library
        /// </summary>
        /// <param name="languagecode">Language code</param>
        protected void UpgradeAllGroups(string languagecode)
        {
            GroupUpgradeDA groupUpgradeDA = _context.GroupDA;
            LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
            ObservableCollection<Subgroup> groupCol = groupUpgradeDA.GetAllGroups();
            if (groupCol == null)
            {
                return;
            }
            LanguageTextInput textInput = null;
            LanguageText text = null;

            // SubgroupName of each Subgroup becomes a language text; the key is written to
            // SubgroupName_Key and saved with UpdateGroupKeys.
            foreach (Subgroup group in groupCol)
            {
                //Update groupname
                textInput = new LanguageTextInput()
                {
                    LanguageCode = languagecode,
                    LanguageTextType = "Description",
                    Text = group.SubgroupName,
                };
                text = libUpgradeDA.AddLanguageDependentText(textInput);
                group.SubgroupName_Key = text.Key;
                groupUpgradeDA.UpdateGroupKeys(group);
            }
        }

        /// <summary>
        /// This method is used to upgrade all Devices in the library
        /// </summary>
        /// <param name="languagecode">Language code</param>
        protected void UpgradeAllDevices(string languagecode)
        {
            DeviceUpgradeDA deviceUpgradeDA = _context.DeviceDA;
            LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
            ObservableCollection<Device> deviceCol = deviceUpgradeDA.GetAllDevices();
            if (deviceCol == null)
            {
                return;
            }

            LanguageTextInput textInput = null;
            LanguageText text = null;
            // Each device makes four AddLanguageDependentText calls, for Description, DeviceName,
            // DocFileName and URLink, all with text type Description. The four returned keys are
            // then saved in one UpdateDeviceKey call. A fresh LanguageTextInput is built for every
            // field, so no TextKey is carried from one call to the next.
            foreach (Device device in deviceCol)
            {
                //Update description
                textInput = new LanguageTextInput()
                {
                    LanguageCode = languagecode,
                    LanguageTextType = "Description",
                    Text = device.Description
                };
                text = libUpgradeDA.AddLanguageDependentText(textInput);
                device.Description_Key = text.Key;

                //Update devicename
                textInput = new LanguageTextInput()
                {
                    LanguageCode = languagecode,
                    LanguageTextType = "Description",
                    Text = device.DeviceName
                };
                text = libUpgradeDA.AddLanguageDependentText(textInput);
                device.DeviceName_Key = text.Key;

                //Update docfilename
                textInput = new LanguageTextInput()
                {
                    LanguageCode = languagecode,
                    LanguageTextType = "Description",
                    Text = device.DocFileName
                };
                text = libUpgradeDA.AddLanguageDependentText(textInput);
                device.DocFileName_Key = text.Key;

                //Update device urilink
                textInput = new LanguageTextInput()
                {
                    LanguageCode = languagecode,
                    LanguageTextType = "Description",
                    Text = device.URLink
                };
                text = libUpgradeDA.AddLanguageDependentText(textInput);
                device.Uri_Key = text.Key;

                deviceUpgradeDA.UpdateDeviceKey(device);
            }
        }

        /// <summary>
        /// This method is used to upgrade all use cases in the library
        /// </summary>
        /// <param name="languagecode">Language code</param>
        protected void UpgradeAllUsecases(string languagecode)
        {
            LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
            UsecaseUpgradeDA uspUpgradeDA = _context.UseCaseDA; ;
            // Reads the same LibraryDA property as libUpgradeDA; the name text is added through
            // this one and the description through the other.
            LibraryUpgradeDA libUpdateDA = _context.LibraryDA;
            ObservableCollection<Usecase> uspCol = uspUpgradeDA.GetAllUsecases();
            if (uspCol == null)
            {
                return;
            }
            // Each use case gets two texts, first Description, then UsecaseName, before one
            // UpdateUsecaseKeys call saves both keys.
            foreach (Usecase usp in uspCol)
            {
                //Update description
                LanguageTextInput textInput = new LanguageTextInput()
                {
                    LanguageCode = languagecode,
                    LanguageTextType = "Description",
                    Text = usp.Description
                };
                LanguageText text = libUpgradeDA.AddLanguageDependentText(textInput);
                usp.Description_Key = text.Key;

                //Update name
                textInput.Text = usp.UsecaseName;
                textInput.TextKey = null;
                text = libUpdateDA.AddLanguageDependentText(textInput);
                usp.Name_Key = text.Key;
                uspUpgradeDA.UpdateUsecaseKeys(usp);

            }
        }

        /// <summary>
        /// This method is responsible for updating the 4 types in the library
        /// </summary>
        /// <param name="languagecode">Language code</param>
        protected void UpgradeTypes(string languagecode)
        {
            TypeTableUpgrade typeUpgradeDA = _context.TypeDA;
            // The four type tables are read and converted in order, 1 to 4. A null collection for
            // one table skips only that table.
            ObservableCollection<TypeTable1> TypeTable1Col = typeUpgradeDA.GetAllTypeTable1();
            ObservableCollection<TypeTable2> TypeTable2Col;
            ObservableCollection<TypeTable3> TypeTable3Col;
            ObservableCollection<TypeTable4> TypeTable4Col;
            //Update description
            if (TypeTable1Col != null)
            {
                foreach (TypeTable1 type1 in TypeTable1Col)
                {
                    UpgradeType1(type1, languagecode);
                }
            }

            //Update description
            TypeTable2Col = typeUpgradeDA.GetAllTypeTable2();
            if (TypeTable2Col != null)
            {
                foreach (TypeTable2 type2 in TypeTable2Col)
                {
                    UpgradeType2(type2, languagecode);
                }
            }

            //Update description
            TypeTable3Col = typeUpgradeDA.GetAllTypeTable3();
            if (TypeTable3Col != null)
            {
                foreach (TypeTable3 type3 in TypeTable3Col)
                {
                    UpgradeType3(type3, languagecode);
                }
            }
            // Table 4 is read only after every row of table 3 has been converted and saved.
            TypeTable4Col = typeUpgradeDA.GetAllTypeTable4();
            if (TypeTable4Col != null)
            {
                foreach (TypeTable4 type4 in TypeTable4Col)
                {
                    UpgradeType4(type4, languagecode);
                }
            }
        }

        /// <summary>
        /// This method is responsible for updating the LibMetaData Tabe
        /// </summary>
        /// <param name="languagecode">Language code</param>
        /// <param name="langId">Current language Identifier</param>
        protected void UpdateLibraryData(string languagecode, int langId)
        {
            LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
            // The result of GetLibraryData is copied into a new ObservableCollection with no null
            // check. A null result makes that constructor throw ArgumentNullException, which
            // UpgradeLibrary wraps as UpgradeFailedException.
            ObservableCollection<LibraryMetaData> libList = new ObservableCollection<LibraryMetaData>(libUpgradeDA.GetLibraryData());
            foreach (LibraryMetaData data in libList)
            {
                //Update description
                LanguageTextInput textInput = new LanguageTextInput()
                {
                    LanguageCode = languagecode,
                    LanguageTextType = "Description",
                    Text = data.Description
                };
                LanguageText text = libUpgradeDA.AddLanguageDependentText(textInput);
                data.Description_Key = text.Key;

                //Update url
                textInput.TextKey = null;
                textInput.Text = data.URLink;
                text = libUpgradeDA.AddLanguageDependentText(textInput);
                data.URL_Key = text.Key;
                // Every library row gets the id of the language passed to UpgradeLibrary as its
                // selected language, saved together with the two new keys in one UpdateLibrary
                // call.
                data.SelectedLanguage_Id = langId;
                libUpgradeDA.UpdateLibrary(data);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// This method upgrades all 4th level Type tables
        /// </summary>
        /// <param name="type4">Model object that represents the Type TT_004_SubSubSystemType instance</param>
        /// <param name="languagecode">Language code</param>
        protected void UpgradeType4(TypeTable4 type4, string languagecode)
        {
            // Five fields become texts: Description, DocFileName, TypeName, URLink and
            // FaultExclusionDescription, each with text type Description. They share one textInput
            // whose TextKey is cleared before every reuse, and the five keys are saved in one
            // UpdateSubSystemTypeTable4Keys call.
            LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
            TypeTableUpgrade typeUpgradeDA = _context.TypeDA;

            //Update description
            LanguageTextInput textInput = new LanguageTextInput()
            {
                LanguageCode = languagecode,
                LanguageTextType = "Description",
                Text = type4.Description
            };
            LanguageText text = libUpgradeDA.AddLanguageDependentText(textInput);
            type4.Description_Key = text.Key;

            //Update docfilename
            textInput.Text = type4.DocFileName;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type4.DocFileName_Key = text.Key;

            //Update TypeName
            textInput.Text = type4.TypeName;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type4.TypeName_Key = text.Key;

            //Update URI Link
            textInput.Text = type4.URLink;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type4.Uri_Key = text.Key;

            //Update FaultExclusionDescription
            textInput.Text = type4.FaultExclusionDescription;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type4.FaultExclusionDescription_Key = text.Key;
            typeUpgradeDA.UpdateSubSystemTypeTable4Keys(type4);
        }

        /// <summary>
        /// This method upgrades all 3rd level Type tables
        /// </summary>
        /// <param name="type3">Model object that represents the Type TT_003_SubSystemType instance</param>
        /// <param name="languagecode">Language code</param>
        protected void UpgradeType3(TypeTable3 type3, string languagecode)
        {
            // Seven fields become texts: Description, DocFileName, TypeName, URLink,
            // DCDescription, IECname and IECdescription. The shared textInput has its TextKey
            // cleared before each reuse, and the keys are saved in one
            // UpdateSubSystemTypeTable3Keys call.
            LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
            TypeTableUpgrade typeUpgradeDA = _context.TypeDA;

            //Update description
            LanguageTextInput textInput = new LanguageTextInput()
            {
                LanguageCode = languagecode,
                LanguageTextType = "Description",
                Text = type3.Description
            };
            LanguageText text = libUpgradeDA.AddLanguageDependentText(textInput);
            type3.Description_Key = text.Key;

            //Update docfilename
            textInput.Text = type3.DocFileName;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type3.DocFileName_Key = text.Key;

            //Update TypeName
            textInput.Text = type3.TypeName;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type3.TypeName_Key = text.Key;

            //Update URI Link
            textInput.Text = type3.URLink;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type3.Uri_Key = text.Key;

            //Update DC Description
            textInput.Text = type3.DCDescription;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type3.DCDescription_Key = text.Key;

            //Update IEC Name
            textInput.Text = type3.IECname;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type3.IECname_Key = text.Key;

            //Update IEC Description
            textInput.Text = type3.IECdescription;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type3.IECdescription_Key = text.Key;
            typeUpgradeDA.UpdateSubSystemTypeTable3Keys(type3);
        }

        /// <summary>
        /// This method upgrades all 2nd level Type tables
        /// </summary>
        /// <param name="type2">Model object that represents the Type TT_002_Subsystem instance</param>
        /// <param name="languagecode">Language code</param>
        protected void UpgradeType2(TypeTable2 type2, string languagecode)
        {
            // Eight fields become texts: the seven handled for table 3 plus
            // FaultExclusionDescription. Each reuse of textInput clears TextKey first, and all
            // eight keys are saved in one UpdateSubSystemTypeTable2Keys call.
            LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
            TypeTableUpgrade typeUpgradeDA = _context.TypeDA;

            //Update description
            LanguageTextInput textInput = new LanguageTextInput()
            {
                LanguageCode = languagecode,
                LanguageTextType = "Description",
                Text = type2.Description
            };
            LanguageText text = libUpgradeDA.AddLanguageDependentText(textInput);
            type2.Description_Key = text.Key;

            //Update docfilename
            textInput.Text = type2.DocFileName;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type2.DocFileName_Key = text.Key;

            //Update TypeName
            textInput.Text = type2.TypeName;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type2.TypeName_Key = text.Key;

            //Update URI Link
            textInput.Text = type2.URLink;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type2.Uri_Key = text.Key;

            //Update DC Description
            textInput.Text = type2.DCDescription;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type2.DCDescription_Key = text.Key;

            //Update IEC Name
            textInput.Text = type2.IECname;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type2.IECname_Key = text.Key;

            //Update IEC Description
            textInput.Text = type2.IECdescription;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type2.IECdescription_Key = text.Key;

            //Update FaultExclusionDescription
            textInput.Text = type2.FaultExclusionDescription;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type2.FaultExclusionDescription_Key = text.Key;
            typeUpgradeDA.UpdateSubSystemTypeTable2Keys(type2);
        }

        /// <summary>
        /// This method upgrades all 1st level Type tables
        /// </summary>
        /// <param name="type1">Model object that represents the Type TT_001_System instance</param>
        /// <param name="languagecode">Language code</param>
        protected void UpgradeType1(TypeTable1 type1, string languagecode)
        {
            // Four fields become texts: Description, DocFileName, TypeName and URLink. TextKey is
            // cleared before each reuse, and the keys are saved with
            // UpdateSubSystemTypeTable1Keys.
            LibraryUpgradeDA libUpgradeDA = _context.LibraryDA;
            TypeTableUpgrade typeUpgradeDA = _context.TypeDA;

            //Update description
            LanguageTextInput textInput = new LanguageTextInput()
            {
                LanguageCode = languagecode,
                LanguageTextType = "Description",
                Text = type1.Description
            };
            LanguageText text = libUpgradeDA.AddLanguageDependentText(textInput);
            type1.Description_Key = text.Key;

            //Update docfilename
            textInput.Text = type1.DocFileName;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type1.DocFileName_Key = text.Key;

            //Update TypeName
            textInput.Text = type1.TypeName;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type1.TypeName_Key = text.Key;

            //Update URI Link
            textInput.Text = type1.URLink;
            textInput.TextKey = null;
            text = libUpgradeDA.AddLanguageDependentText(textInput);
            type1.Uri_Key = text.Key;
            typeUpgradeDA.UpdateSubSystemTypeTable1Keys(type1);
        }
        #endregion
    }
}
