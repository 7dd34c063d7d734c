/*
 * Turns per-language text tables into one text per target language for several kinds of text:
 * manufacturer information, group names, device names and descriptions, use case names and
 * descriptions, and documentation file names. There is one source table, a LanguageType, per
 * input. Each public getter first gathers raw entries from every LanguageType through
 * GetAllTextFromKey, GetInformationTextFromKey or GetAllUseCases. These call GetText,
 * GetInformationText or FillUsecaseHierarchyValues and record a failing table instead of stopping.
 * The getter then settles a default-language text, borrowing the first usable text in _languages
 * order when needed, enforces a length limit by trimming or rejecting, and copies the default into
 * every language that is missing or empty, logging each change through SCTcommon.WriteLogdata. The
 * constructor fixes _languages, _lstLanguageText and _defaultLangCode, which every later call
 * reads, and most getters throw when no language has usable text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Project.Common;
using EVRIVIK.Library.Model;
using EVRIVIK.Project;
using EVRIVIK.Utilities;


namespace EVRIVIK.Project.components
{
    /// <summary>
    /// Each getter rebuilds its result from _lstLanguageText on every call, so after construction
    /// the getters can be called in any order and any number of times.
    /// </summary>
    internal class VDMALanguageTextParser
    {
        /// <summary>
        /// Upper length for description-style texts: manufacturer information, device descriptions
        /// and use case descriptions. Longer texts keep only their first 1024 characters.
        /// Name-style texts use a separate limit of 256 written inline in each method.
        /// </summary>
        public const int DESC_MAX_SIZE = 1024;
        /// <summary>
        /// Target language codes. Their order sets the fallback priority when the default text is
        /// missing: the first other code with usable text donates it. Every code gets an entry in
        /// each map the getters return.
        /// </summary>
        private List<string> _languages;
        /// <summary>
        /// Source tables, one per input. Each is read on its own, and a failure in one is recorded
        /// or logged without stopping the reading of the others.
        /// </summary>
        private List<LanguageType> _lstLanguageText;
        private List<LanguageText> _texts;
        /// <summary>
        /// Language whose text seeds every missing or empty entry. It is chosen in the constructor
        /// and read by every getter for lookups, fallback and log lines.
        /// </summary>
        private string _defaultLangCode;


        /// <summary>
        /// Both lists are kept by reference, so entries the caller adds or removes later are seen
        /// by the getters.
        /// </summary>
        public VDMALanguageTextParser(string selectedLangCode, List<string> languages, List<LanguageType> lstLanguageText)
        {
            _languages = languages;
            _lstLanguageText = lstLanguageText;


            // With an empty language list _defaultLangCode keeps its default null value.
            if (_languages.Count > 0)
            {
                // English is preferred as the default whenever it is listed; otherwise the first
                // listed code is used, e.g. ["de","fr"] gives "de". List.Contains compares strings
                // exactly, so a code written "EN" does not select English.
                if (_languages.Contains("en"))
                {
                    _defaultLangCode = "en";

                }
                else
                {
                    _defaultLangCode = _languages[0];
                }
            }

            _texts = new List<LanguageText>();
           
        }

        /// <summary>
        /// Builds the manufacturer information text for every language. Raw texts come from the
        /// Informations section of every LanguageType. The default-language text is found or
        /// borrowed, cut to DESC_MAX_SIZE, and then copied into each language that lacks text.
        /// </summary>
        public IDictionary<string, string> GetAllLangValidManufDescs()
        {
            List<ParseErrorInformation> errorList = null;
            // errorList stays null when every LanguageType parsed, so the null check below decides
            // whether any parse errors are logged.
            var mapDescriptions = GetInformationTextFromKey(out errorList).Texts;
            // Throws only when the merged map itself is null; an empty map passes and is handled
            // by the fallback search below.
            if (mapDescriptions == null)
                throw new Exception("Error while Parsing Manufacturer Text");

            if (errorList != null)
            {
                LogFileParseExceptions(Localization.Manufacturer_InfoText, errorList);
            }

            string defaultLangText = string.Empty;
            // A missing default entry is added as empty, so missing and empty are treated alike
            // from here on. On a miss TryGetValue sets the out value to null, which the reset to
            // an empty string replaces.
            if (!mapDescriptions.TryGetValue(_defaultLangCode, out defaultLangText))
            {
                defaultLangText = string.Empty;
                mapDescriptions.Add(_defaultLangCode, defaultLangText);
            }

            if (string.IsNullOrEmpty(defaultLangText))
            {
                // The fallback takes the first other language, in _languages order, with non-empty
                // text. Example: languages [de,en,fr], default en, map {de:"A", en:""}: en is
                // skipped, de supplies "A", and the default entry becomes "A".
                foreach (var lang in _languages)
                {
                    // The comparison ignores case, so a differently cased copy of the default code
                    // is also skipped as a donor.
                    if (!lang.Equals(_defaultLangCode, StringComparison.InvariantCultureIgnoreCase))
                    {
                        string langText = string.Empty;
                        if (mapDescriptions.TryGetValue(lang, out langText))
                        {
                            if (!string.IsNullOrEmpty(langText))
                            {
                                defaultLangText = langText;
                                SCTcommon.WriteLogdata(Localization.Manufacturer_InfoText + Localization.MissingText + " " + _defaultLangCode + " " + Localization.CopyText + " " + lang);
                                break;
                            }
                        }
                    }
                }

                // No language has any text, so there is nothing to copy and the whole manufacturer
                // description is rejected.
                if (string.IsNullOrEmpty(defaultLangText))
                    throw new Exception("Empty text found for all languages");
            }

            // Trimming happens after the fallback, so a borrowed text is cut too. A 1500-character
            // text keeps its characters 0 to 1023.
            if (defaultLangText.Length > DESC_MAX_SIZE)
            {
                SCTcommon.WriteLogdata(Localization.ManDescLong +  ".Trimming the string to its allowed Maximum size");
                defaultLangText = defaultLangText.Substring(0, DESC_MAX_SIZE);
            }
            // Writes back the chosen, trimmed text so the default entry matches what is copied
            // into the other languages.
            mapDescriptions[_defaultLangCode] = defaultLangText;

            var langCodes = new List<string>();
            // The second pass fills gaps. Missing and empty entries receive the default text and
            // are collected for logging, and non-empty entries over the limit are trimmed in
            // place. The default entry itself is never collected, because by now it holds
            // non-empty text.
            foreach (var lang in _languages)
            {
                var langText = string.Empty;
                if (!mapDescriptions.TryGetValue(lang, out langText))
                {
                    langCodes.Add(lang);
                    mapDescriptions.Add(lang, defaultLangText);
                }
                else
                {
                    if (string.IsNullOrEmpty(langText))
                    {
                        langCodes.Add(lang);
                        mapDescriptions[lang] = defaultLangText;
                    }
                    else if (langText.Length > DESC_MAX_SIZE)
                    {
                        SCTcommon.WriteLogdata(Localization.ManDescLong + "." + Localization.TrimStringAllowedSize);
                        var temp = mapDescriptions[lang].Substring(0, DESC_MAX_SIZE );
                        mapDescriptions[lang] = temp;
                    }
                }
            }
            // Logging comes after the loop, so each filled language gets one line naming the
            // default language it was copied from.
            if (langCodes.Count > 0)
            {
                langCodes.ForEach(langcode =>
                {
                    SCTcommon.WriteLogdata(Localization.Manufacturer_InfoText + Localization.MissingText + " " + langcode + " " + Localization.CopyDefaultLangText + " " + _defaultLangCode);
                });
            }

            return mapDescriptions;
        }

        /// <summary>
        /// Same flow as the manufacturer text, but for the group name stored under keyvalue. The
        /// limit is 256 characters instead of DESC_MAX_SIZE, and every log line starts with a
        /// context naming the group key.
        /// </summary>
        public IDictionary<string, string> GetAllLangValidGpNames(tKey keyvalue)
        {
            List<ParseErrorInformation> errorList = null;
            // The "Group" key makes GetText read each LanguageType's Groups array and match
            // entries by keyvalue.Key.
            var mapGroupNames = GetAllTextFromKey(keyvalue, "Group", out errorList).Texts;
            if (mapGroupNames == null)
                throw new Exception("Error Parsing Group Name");

            string context = Localization.GroupName_Reference + " : " + keyvalue.Key;
      

            if (errorList != null)
            {
                LogFileParseExceptions(context, errorList);
            }

            string defaultLangText = string.Empty;
            if (!mapGroupNames.TryGetValue(_defaultLangCode, out defaultLangText))
            {
                defaultLangText = string.Empty;
                mapGroupNames.Add(_defaultLangCode, defaultLangText);
            }

            // langCode records which language donated the text, so the single log line after the
            // search can name it.
            if (string.IsNullOrEmpty(defaultLangText))
            {
                string langCode = string.Empty;
                foreach (var lang in _languages)
                {
                    if (!lang.Equals(_defaultLangCode, StringComparison.InvariantCultureIgnoreCase))
                    {
                        string langText = string.Empty;
                        if (mapGroupNames.TryGetValue(lang, out langText))
                        {
                            if (!string.IsNullOrEmpty(langText))
                            {
                                langCode = lang;
                                defaultLangText = langText;
                                break;
                            }
                        }
                    }
                }

                if (string.IsNullOrEmpty(defaultLangText))
                    throw new Exception("Empty Text found for all languages");

                // Written once, after a donor was found; the throw above keeps it from running
                // without a donor.
                SCTcommon.WriteLogdata(context + ":" + Localization.Name_Text + " " + Localization.MissingText + " " + _defaultLangCode + " " + Localization.CopyText + " " + langCode);
            }

            // A default over 256 characters is cut, e.g. a 300-character group name keeps its
            // first 256 characters.
            if (defaultLangText.Length > 256)
            {
                SCTcommon.WriteLogdata(context + ":" + Localization.GroupNameTooLong + " " + Localization.ForLanguage + " " + _defaultLangCode + "." + Localization.TrimStringAllowedSize);
                defaultLangText = defaultLangText.Substring(0, 256);
            }
            mapGroupNames[_defaultLangCode] = defaultLangText;

            var langCodes = new List<string>();
            // Missing or empty names receive the default and are logged together after the loop.
            // Names over 256 characters are cut to 256 rather than replaced.
            foreach (var lang in _languages)
            {
                var langText = string.Empty;
                if (!mapGroupNames.TryGetValue(lang, out langText))
                {
                    langCodes.Add(lang);
                    mapGroupNames.Add(lang, defaultLangText);
                }
                else
                {
                    if (string.IsNullOrEmpty(langText))
                    {
                        langCodes.Add(lang);
                        mapGroupNames[lang] = defaultLangText;
                    }
                    else if (langText.Length > 256)
                    {
                        SCTcommon.WriteLogdata(context + ":" + Localization.GroupNameTooLong + " " + Localization.ForLanguage + " " + lang + "." + Localization.TrimStringAllowedSize);
                        var temp = mapGroupNames[lang].Substring(0, 256);
                        mapGroupNames[lang] = temp;
                    }
                }
            }
            if (langCodes.Count > 0)
            {
                langCodes.ForEach(langcode =>
                {
                    SCTcommon.WriteLogdata(context + ":" + Localization.Name_Text + " " + Localization.MissingText + " " + langcode + "." + Localization.CopyDefaultLangText + " " + _defaultLangCode);
                });
            }

            return mapGroupNames;
        }

        /// <summary>
        /// Writes one log line per recorded error, listing the language codes of the failed
        /// LanguageType, each followed by a comma, e.g. "(de,fr,)". A type without language keys
        /// gives "()", because GetAllLanguageCodes returns an empty array for it.
        /// </summary>
        private void LogFileParseExceptions(string context, List<ParseErrorInformation> errorList)
        {
            errorList.ForEach(error =>
            {
                StringBuilder langcode = new StringBuilder();
                foreach (var txt in error.LanguageCodes)
                {
                    langcode.Append(txt);
                    langcode.Append(",");
                }
                SCTcommon.WriteLogdata(context + " : " + Localization.Error_Parsing_file + " (" + langcode.ToString() + ")");
            });
        }
        /// <summary>
        /// Device names follow a stricter rule than group names: texts over 256 characters are
        /// never trimmed. They count as invalid like empty ones and are replaced by a valid name
        /// from another language, and the device is rejected by exception when no valid name
        /// exists. Unlike the other getters, a null merged map returns null instead of throwing.
        /// </summary>
        public IDictionary<string, string> GetAllLangValidDeviceNames(tKey keyvalue, Device dev)
        { 
            List<ParseErrorInformation> errorList = null;
            var mapDevNames = GetAllTextFromKey(keyvalue, "Name", out errorList).Texts;
            if (mapDevNames == null)
            {
                return null;
            }

            string context = Localization.devID + " : " + dev.Identifier;

            if (errorList != null)
            {
                LogFileParseExceptions(context, errorList);
            }

            string defaultLangText = string.Empty;
            if (!mapDevNames.TryGetValue(_defaultLangCode, out defaultLangText))
            {
                defaultLangText = string.Empty;
                mapDevNames.Add(_defaultLangCode, defaultLangText);
            }
            // The default must be non-empty and at most 256 characters. Otherwise a donor with the
            // same two properties is searched in _languages order.
            if (string.IsNullOrEmpty(defaultLangText) || defaultLangText.Length > 256)
            {
                foreach (var lang in _languages)
                {
                    if (!lang.Equals(_defaultLangCode, StringComparison.InvariantCultureIgnoreCase))
                    {
                        string langText = string.Empty;
                        if (mapDevNames.TryGetValue(lang, out langText))
                        {
                            // Example: the default en has 300 characters and de has 40. de is
                            // taken and logged, while a 300-character fr would have been passed
                            // over.
                            if (!string.IsNullOrEmpty(langText) && langText.Length <= 256)
                            {
                                SCTcommon.WriteLogdata(context + " : " + Localization.MissingOrTooLong + " " + _defaultLangCode + "." + Localization.CopyText + " " + lang);

                                defaultLangText = langText;
                                break;
                            }
                        }
                    }
                }
                // Reached when the default was empty and no donor qualified; the device is
                // discarded after the log line.
                if (string.IsNullOrEmpty(defaultLangText))
                {
                    SCTcommon.WriteLogdata(context + " : " + Localization.Expxml_devdiscard + " " + Localization.Impxml_Namemissing + " " + Localization.OR + " " + Localization.Impxml_Nametoolong);
                    throw new Exception("No Valid Text found for Device Names");
                }
                // Reached when the default was too long and no donor qualified. The search left
                // the original long text in place, and it is rejected here.
                if (defaultLangText.Length > 256)
                {
                    SCTcommon.WriteLogdata(context + " : " + Localization.Expxml_devdiscard + " " + Localization.device + " " + Localization.Impxml_Nametoolong);
                    throw new Exception("Text found for Device Names is too long");
                }
            }
            mapDevNames[_defaultLangCode] = defaultLangText;
            // Each replaced language is logged at once rather than collected. Missing entries,
            // empty entries and entries over 256 characters all receive the default name.
            foreach (var lang in _languages)
            {
                var langText = string.Empty;
                if (!mapDevNames.TryGetValue(lang, out langText))
                {
                    SCTcommon.WriteLogdata(context + " : " + Localization.MissingOrTooLong + " " + lang + "." + Localization.CopyDefaultLangText + " " + _defaultLangCode);
                    mapDevNames.Add(lang, defaultLangText);

                }
                else
                {
                    if (string.IsNullOrEmpty(langText) || langText.Length > 256)
                    {
                        SCTcommon.WriteLogdata(context + " : " + Localization.MissingOrTooLong + " " + lang + "." + Localization.CopyDefaultLangText + " " + _defaultLangCode);
                        mapDevNames[lang] = defaultLangText;
                    }
                }
            }
            return mapDevNames;
        }


        /// <summary>
        /// Device description: same flow as the manufacturer text, but keyed by keyvalue through
        /// each LanguageType's Descriptions array. Texts are trimmed to DESC_MAX_SIZE, and the log
        /// lines carry the device identifier.
        /// </summary>
        public IDictionary<string, string> GetAllLangValidDeviceDesc(tKey keyvalue, Device dev)
        {
            // Without this check GetText would throw for each LanguageType, and the failure would
            // appear only as recorded parse errors instead of stopping the call here.
            if (keyvalue == null)
            {
                throw new Exception("input key value is null");
            }

          
            List<ParseErrorInformation> errorList = null;
            var deviceDescInformation = GetAllTextFromKey(keyvalue, "Description", out errorList).Texts;
            if (deviceDescInformation == null)
                throw new Exception("Error parsing Description");
            
            string context = Localization.devID + " : " + dev.Identifier + " :  : " +Localization.Description_Text;
                
            
            if (errorList != null)
            {
                LogFileParseExceptions(context, errorList);
            }

            string defaultLangText = string.Empty;
            if (!deviceDescInformation.TryGetValue(_defaultLangCode, out defaultLangText))
            {
                defaultLangText = string.Empty;
                deviceDescInformation.Add(_defaultLangCode, defaultLangText);
            }


            // The fallback follows _languages order and logs once, naming the donor language after
            // the search succeeds.
            if (string.IsNullOrEmpty(defaultLangText))
            {
                string langCode = string.Empty;
                foreach (var lang in _languages)
                {
                    if (!lang.Equals(_defaultLangCode, StringComparison.InvariantCultureIgnoreCase))
                    {
                        var langText = string.Empty;
                        if(deviceDescInformation.TryGetValue(lang, out langText))
                        {
                            if(!string.IsNullOrEmpty(langText))
                            {
                                defaultLangText = langText;
                                langCode = lang;
                                break;
                            }
                        }
                    }
                }
                if( string.IsNullOrEmpty(defaultLangText))
                    throw new Exception("Empty string found for all languages");

                SCTcommon.WriteLogdata(context + " " + Localization.MissingText + " " + _defaultLangCode + "." + Localization.CopyText + " " + langCode);

            }

            // Trimmed after any fallback, so a borrowed description is cut as well; a
            // 2000-character text keeps its first 1024.
            if (defaultLangText.Length > DESC_MAX_SIZE)
            {
                SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.Impxml_Desctoolong + " " + Localization.ForLanguage + " " + _defaultLangCode + "." + Localization.TrimStringAllowedSize);
                defaultLangText = defaultLangText.Substring(0, DESC_MAX_SIZE);
            }

            List<string> langCodes = new List<string>();
            deviceDescInformation[_defaultLangCode] = defaultLangText;
            // Missing and empty entries take the default and are logged together after the loop.
            // Entries over DESC_MAX_SIZE are trimmed in place.
            foreach (var lang in _languages)
            {
                string langText = string.Empty;
                if (!deviceDescInformation.TryGetValue(lang, out langText))
                {
                    deviceDescInformation.Add(lang, defaultLangText);
                    langCodes.Add(lang);
                }
                else
                {
                    if (string.IsNullOrEmpty(langText))
                    {
                        deviceDescInformation[lang] = defaultLangText;
                        langCodes.Add(lang);
                    }
                    else if (deviceDescInformation[lang].Length > DESC_MAX_SIZE)
                    {
                        SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.Impxml_Desctoolong + " " + Localization.ForLanguage + " " + lang + "." + Localization.TrimStringAllowedSize);
                        var temp = deviceDescInformation[lang].Substring(0, DESC_MAX_SIZE);
                        deviceDescInformation[lang] = temp;
                    }
                }
            }
            if (langCodes.Count > 0)
            {
                langCodes.ForEach(langcode =>
                {
                    SCTcommon.WriteLogdata(context + " " + Localization.MissingText + " " + langcode + "." + Localization.CopyDefaultLangText + " " + _defaultLangCode);
                });
            }



            return deviceDescInformation;
        }

        /// <summary>
        /// Validates the joined use case names produced by GetAllUseCases. The default name must
        /// exist and be non-empty, or the call throws. A default over 256 characters is replaced by
        /// the first other language with a valid name. Afterwards every listed language must have a
        /// non-empty name, since gaps are not filled here. Names over 256 characters are replaced
        /// by the default.
        /// </summary>
        public UsecaseLanguageText GetAllLangValidUsecaseNames(UseCaseTypeConstraints constrain, Device dev)
        {
            UsecaseLanguageText ucLangText = null;
            IDictionary<string, string> mapUsecaseNames = null;
            ucLangText = GetAllUseCases(constrain, dev);
            mapUsecaseNames = ucLangText.MapUseCaseNames;
            // GetAllUseCases sets MapUseCaseNames to null when a #NotApplicable level is not
            // defined properly, and that case surfaces here as an exception.
            if (mapUsecaseNames == null)
                throw new Exception("Error parsing use case Names");
            string defaultText = string.Empty;
            string temp = string.Empty;
            // Unlike the other getters, no donor is sought for a missing or empty default, because
            // each hierarchy level was already completed by FillMissingUsecaseText.
            if (!mapUsecaseNames.TryGetValue(_defaultLangCode, out defaultText) || string.IsNullOrEmpty(defaultText))
            {
                throw new Exception("Error fetching use case Names");
            }
            // Example: the default en name has 270 characters and de has 120. de becomes the
            // default, and the log line names the hierarchical key list.
            if (defaultText.Length > 256)
            {
                foreach (var lang in _languages)
                {
                    if (!lang.Equals(_defaultLangCode, StringComparison.InvariantCultureIgnoreCase))
                    {
                        string langText = string.Empty;
                        if (mapUsecaseNames.TryGetValue(lang, out langText) && !string.IsNullOrEmpty(langText) && langText.Length <= 256)
                        {
                            temp = GetHierarchicalKeyName(constrain);
                            SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.UsecaseKeyName + "(" + temp + "):" + Localization.Name_TooLong + " " + _defaultLangCode + "." + Localization.CopyText + " " + lang);
                            defaultText = langText;
                            break;
                        }
                    }
                }
                // Still too long means no other language had a usable name, so the use case is
                // discarded.
                if (!string.IsNullOrEmpty(defaultText) && defaultText.Length > 256)
                {
                    SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + " , " + dev.Identifier + " : " +Localization.Impxl_uc + " : " + defaultText + " : " + Localization.Expxml_ucdiscard + Localization.Impxml_UCnametoolong);
                    throw new Exception("Usecase name too long");
                }
            }
            mapUsecaseNames[_defaultLangCode] = defaultText;

            // Set when any language lacks a name. The loop stops at the first gap, and the call
            // throws after it.
            bool isCopyFromDEfaultFailure = false;
            foreach (var lang in _languages)
            {
                var langText = string.Empty;
                if (!mapUsecaseNames.TryGetValue(lang, out langText) || string.IsNullOrEmpty(langText))
                {
                    isCopyFromDEfaultFailure = true;
                    break;
                }
                // Names longer than 256 characters are replaced with the default name rather than
                // trimmed. temp holds the key name only if the fallback search above ran, so it
                // may be empty in this log line.
                if (langText.Length > 256)
                {
                    SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.UsecaseKeyName + "(" + temp + "):" + Localization.Name_TooLong + " " + lang + "." + Localization.CopyDefaultLangText + " " + _defaultLangCode);
                    mapUsecaseNames[lang] = defaultText;
                }
            }
            if (isCopyFromDEfaultFailure)
            {
                throw new Exception("Error fetching use case names for all languages");
            }

            return ucLangText;
        }


        /// <summary>
        /// Use case description: same flow as the device description, reading each LanguageType's
        /// Infos array for keyvalue and trimming to DESC_MAX_SIZE. The log context names the device
        /// identifier and the use case name.
        /// </summary>
        public IDictionary<string, string> GetAllLangValidUsecaseDescs(tKey keyvalue, Usecase uc, Device dev)
        {
            if (keyvalue == null)
            {
                throw new Exception("input key is null");
            }
            List<ParseErrorInformation> errorList = null;
            
            // "Info" selects the Infos array in GetText. Parse errors are logged before the merged
            // map is read.
            var textInformation = GetAllTextFromKey(keyvalue, "Info" , out errorList);
            var context = Localization.devID + " : " + dev.Identifier + " : " + Localization.Impxl_uc + " : " + uc.UsecaseName + " : : " + Localization.Description_Text;
            if (errorList != null)
            {
                LogFileParseExceptions(context, errorList);
            }
            IDictionary<string, string> mapTextInformation = textInformation.Texts;
            string defaultText = string.Empty;
            if (!mapTextInformation.TryGetValue(_defaultLangCode, out defaultText))
            {
                defaultText = string.Empty;
                mapTextInformation.Add(_defaultLangCode, defaultText);
            }


            // The first other language with non-empty text, in _languages order, becomes the
            // default, and one log line names it.
            if (string.IsNullOrEmpty(defaultText))
            {
                string langCode = string.Empty;
                foreach (var lang in _languages)
                {
                    if (!lang.Equals(_defaultLangCode, StringComparison.InvariantCultureIgnoreCase))
                    {
                        string langText = string.Empty;
                        if (mapTextInformation.TryGetValue(lang, out langText))
                        {
                            if (!string.IsNullOrEmpty(langText))
                            {
                                langCode = lang;
                                defaultText = langText;
                                break;
                            }
                        }
                    }
                }
                if (string.IsNullOrEmpty(defaultText))
                    throw new Exception("Empty Text found for all languages");
                
                SCTcommon.WriteLogdata(context + " " + Localization.MissingText + " " + _defaultLangCode + "." + Localization.CopyText + " " + langCode);
            }

            // Trimming after the fallback also cuts a borrowed text to its first 1024 characters.
            if (defaultText.Length > DESC_MAX_SIZE)
            {
                SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.Impxl_uc + " : " + uc.UsecaseName + " : : " + Localization.Impxml_UCInfotoolong + " " + Localization.ForLanguage + " " + _defaultLangCode + "." + Localization.TrimStringAllowedSize);
                defaultText = defaultText.Substring(0, DESC_MAX_SIZE);
            }
            List<string> langCodes = new List<string>();
            mapTextInformation[_defaultLangCode] = defaultText;
            // Missing and empty entries get the default and are logged together after the loop.
            // Over-long entries are trimmed in place with their own log line.
            foreach (var lang in _languages)
            {
                string langText = string.Empty;
                if (!mapTextInformation.TryGetValue(lang, out langText))
                {
                    mapTextInformation.Add(lang, defaultText);
                    langCodes.Add(lang);
                }
                else
                {
                    if (string.IsNullOrEmpty(langText))
                    {
                        mapTextInformation[lang] = defaultText;
                        langCodes.Add(lang);
                    }
                    else if (mapTextInformation[lang].Length > DESC_MAX_SIZE)
                    {
                        SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.Impxl_uc + " : " + uc.UsecaseName + " : : " +Localization.Impxml_UCInfotoolong + " " + Localization.ForLanguage + " " + lang + "." + Localization.TrimStringAllowedSize);
                        var temp = mapTextInformation[lang].Substring(0, DESC_MAX_SIZE);
                        mapTextInformation[lang] = temp;
                    }
                }
            }
            if (langCodes.Count > 0)
            {
                langCodes.ForEach(langcode =>
                {
                    SCTcommon.WriteLogdata(context + " " + Localization.MissingText + " " + langcode + "." + Localization.CopyDefaultLangText + " " + _defaultLangCode );
                });
            }

            return mapTextInformation;
        }

        /// <summary>
        /// Replaces the whole content of the map with one entry per listed language, each holding
        /// defaultvalue. A code listed twice in _languages makes Add throw on its second
        /// occurrence.
        /// </summary>
        public void FillDefaultValues(IDictionary<string, string> mapValues, string defaultvalue) 
        {
            mapValues.Clear();
            foreach (var lang in _languages)
            {
                mapValues.Add(lang, defaultvalue);
            }
        }

        /// <summary>
        /// Merges the Informations texts of every LanguageType into one AllLanguageText. Failures
        /// stay per type: each one is recorded with that type's language codes and the loop moves
        /// on, so one bad table does not hide the others. errorList is created only on the first
        /// failure and stays null when every type parsed.
        /// </summary>
        public AllLanguageText GetInformationTextFromKey(out List<ParseErrorInformation> errorList)
        {
            errorList = null;
            AllLanguageText allLangText = new AllLanguageText();
            IDictionary<string, string> mapInformation = null;
            foreach (var type in _lstLanguageText)
            {
                try
                {
                    mapInformation = GetInformationText(type);
                    if (mapInformation != null)
                    {
                        allLangText.AddText(mapInformation);
                    }
                }
                catch (NullReferenceException)
                {
                    // A LanguageType without Informations reaches this branch, because
                    // GetInformationText throws NullReferenceException for it. No message is
                    // stored for this case.
                    if (errorList == null)
                    {
                        errorList = new List<ParseErrorInformation>();
                    }
                    ParseErrorInformation error = new ParseErrorInformation();
                    error.ErrorCode = VDMALanguageParseErrorCode.NullReference;
                    // A null entry in _lstLanguageText also fails inside GetInformationText; it is
                    // recorded here without language codes.
                    if (type != null)
                    {
                        error.LanguageCodes = GetAllLanguageCodes(type.LanguageKeys);
                    }
                    errorList.Add(error);
                }
                catch (Exception e)
                {
                    // Other failures, such as a language key repeated within one table, keep their
                    // message but are filed under the same NullReference code.
                    if (errorList == null)
                    {
                        errorList = new List<ParseErrorInformation>();
                    }
                    ParseErrorInformation error = new ParseErrorInformation();
                    error.ErrorCode = VDMALanguageParseErrorCode.NullReference;
                    error.ExceptionMessage = e.Message;
                    if (type != null)
                    {
                        error.LanguageCodes = GetAllLanguageCodes(type.LanguageKeys);
                    }
                    errorList.Add(error);
                }
            }

            return allLangText;
        }

        /// <summary>
        /// Same gathering and error recording as GetInformationTextFromKey, but each LanguageType
        /// is read through GetText with the given key and section name, e.g. "Name", "Group",
        /// "Description" or "Info".
        /// </summary>
        public AllLanguageText GetAllTextFromKey(tKey keyvalue, string langtypekey, out List<ParseErrorInformation> errorList)
        {
            errorList = null;
            AllLanguageText allLangText = new AllLanguageText();
            IDictionary<string, string> mapInformation = null;
            foreach (var type in _lstLanguageText)
            {
                try
                {
                    mapInformation = GetText(type, keyvalue, langtypekey);
                    if (mapInformation != null)
                    {
                        allLangText.AddText(mapInformation);
                    }
                }
                catch (NullReferenceException)
                {
                    if (errorList == null)
                    {
                        errorList = new List<ParseErrorInformation>();
                    }
                    ParseErrorInformation error = new ParseErrorInformation();
                    error.ErrorCode = VDMALanguageParseErrorCode.NullReference;
                    if (type != null)
                    {
                        error.LanguageCodes = GetAllLanguageCodes(type.LanguageKeys);
                    }
                    errorList.Add(error);
                }
                catch (Exception e)
                {
                    if (errorList == null)
                    {
                        errorList = new List<ParseErrorInformation>();
                    }
                    ParseErrorInformation error = new ParseErrorInformation();
                    // Failures other than null references still use the NullReference code; only
                    // ExceptionMessage tells them apart.
                    error.ErrorCode = VDMALanguageParseErrorCode.NullReference;
                    error.ExceptionMessage = e.Message;
                    if (type != null)
                    {
                        error.LanguageCodes = GetAllLanguageCodes(type.LanguageKeys);
                    }
                    errorList.Add(error);
                }
            }

            return allLangText;
        }

        /// <summary>
        /// Documentation file names for keyvalue, one per language. Entries from all LanguageTypes
        /// go into one dictionary, and any failure of a type is dropped without a log line. The
        /// default entry is then found or borrowed and copied into the gaps. No length limit
        /// applies to these names.
        /// </summary>
        public IDictionary<string, string> GetAllDocFileNames(Device dev, tKey keyvalue)
        {
            IDictionary<string, string> mapDocFiles = new Dictionary<string, string>();

            foreach (var type in _lstLanguageText)
            {
                try
                {
                    var temp = GetText(type, keyvalue, "Docfiles");
                    if (temp != null)
                    {
                        foreach (KeyValuePair<string, string> kvp in temp)
                        {
                            // Add throws on a language code already taken from an earlier type.
                            // The empty catch then skips the rest of this type's entries.
                            mapDocFiles.Add(kvp);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }


            string context = Localization.devID + " : " + dev.Identifier + " : " + Localization.DocFileName;
            string defaultLangText = string.Empty;
            if (!mapDocFiles.TryGetValue(_defaultLangCode, out defaultLangText))
            {
                defaultLangText = string.Empty;
                mapDocFiles.Add(_defaultLangCode, defaultLangText);
            }
            // The first other language with a non-empty file name donates it; when none has one,
            // the call throws.
            if (string.IsNullOrEmpty(defaultLangText))
            {
                string langTxt = string.Empty;
                foreach (var lang in _languages)
                {
                    if (!lang.Equals(_defaultLangCode, StringComparison.InvariantCultureIgnoreCase))
                    {
                        string txt = string.Empty;
                        if (mapDocFiles.TryGetValue(lang, out txt))
                        {
                            if (!string.IsNullOrEmpty(txt))
                            {
                                langTxt = lang;
                                defaultLangText = txt;
                                break;
                            }
                        }
                    }
                }

                if (string.IsNullOrEmpty(defaultLangText))
                    throw new Exception("Empty Text found for all languages");

                SCTcommon.WriteLogdata(context + " " + Localization.MissingText + " " + _defaultLangCode + "." + Localization.CopyText + " " + langTxt);
            }

            List<string> langCodes = new List<string>();
                // Written before the fill loop, so the default entry is never counted as missing.
                mapDocFiles[_defaultLangCode] = defaultLangText;
            // Missing and empty languages receive the default file name and are logged together
            // after the loop.
            foreach (var lang in _languages)
            {
                string txt = string.Empty;
                if (!mapDocFiles.TryGetValue(lang, out txt))
                {
                    mapDocFiles.Add(lang, defaultLangText);
                    langCodes.Add(lang);
                }
                else
                {
                    if (string.IsNullOrEmpty(txt))
                    {
                        mapDocFiles[lang] = defaultLangText;
                        langCodes.Add(lang);
                    }
                }
            }
            if (langCodes.Count > 0)
            {
                langCodes.ForEach(langcode =>
                {
                    SCTcommon.WriteLogdata(context + " " + Localization. MissingText + " " + langcode + "." + Localization.CopyDefaultLangText + " " + _defaultLangCode);
                });
            }

            return mapDocFiles;
        }


        /// <summary>
        /// Collects up to five hierarchy levels of a use case constraint and joins them into one
        /// name per language. Each LanguageType adds to the level maps. A #NotApplicable level
        /// whose texts are not all "-" discards the use case at once, with MapUseCaseNames set to
        /// null. Other per-type errors are logged and skipped. Each non-empty level is then
        /// completed by FillMissingUsecaseText, and a failure there also discards the use case.
        /// </summary>
        public UsecaseLanguageText GetAllUseCases(UseCaseTypeConstraints constrain ,Device dev)
        {
            IDictionary<string, string> mapUsecaseNames = new Dictionary<string, string>();

            //Hierarchy Names
            IDictionary<string, string> hierarchy1Names = new Dictionary<string, string>();
            IDictionary<string, string> hierarchy2Names = new Dictionary<string, string>();
            IDictionary<string, string> hierarchy3Names = new Dictionary<string, string>();
            IDictionary<string, string> hierarchy4Names = new Dictionary<string, string>();
            IDictionary<string, string> hierarchy5Names = new Dictionary<string, string>();
            UsecaseLanguageText usecaseLanguageText = new UsecaseLanguageText();

            try
            {
                foreach (var type in _lstLanguageText)
                {
                    try
                    {
                        // All levels are read inside one try in order 1 to 5, so an error at level
                        // 2 leaves levels 3 to 5 of this type unread.
                        if (constrain.Hierarchy1 != null)
                        {
                            FillUsecaseHierarchyValues(type, constrain.Hierarchy1, hierarchy1Names);
                            // The check runs after each type is added and looks at the map
                            // gathered so far, so a single text other than "-" from any type fails
                            // it.
                            if (constrain.Hierarchy1.Key.Equals("#NotApplicable", StringComparison.InvariantCultureIgnoreCase) && !IsNotApplicableDefinedProperly(hierarchy1Names))
                                throw new NValidNotApplicableConstraintException(Localization.NotValidValues, constrain.Hierarchy1.Key);
                        }
                        if (constrain.Hierarchy2 != null)
                        {
                            FillUsecaseHierarchyValues(type, constrain.Hierarchy2, hierarchy2Names);
                            if (constrain.Hierarchy2.Key.Equals("#NotApplicable", StringComparison.InvariantCultureIgnoreCase) && !IsNotApplicableDefinedProperly(hierarchy2Names))
                                throw new NValidNotApplicableConstraintException(Localization.NotValidValues, constrain.Hierarchy2.Key);
                        }
                        if (constrain.Hierarchy3 != null)
                        {
                            FillUsecaseHierarchyValues(type, constrain.Hierarchy3, hierarchy3Names);
                            if (constrain.Hierarchy3.Key.Equals("#NotApplicable", StringComparison.InvariantCultureIgnoreCase) && !IsNotApplicableDefinedProperly(hierarchy3Names))
                                throw new NValidNotApplicableConstraintException(Localization.NotValidValues, constrain.Hierarchy3.Key);

                        }
                        if (constrain.Hierarchy4 != null)
                        {
                            FillUsecaseHierarchyValues(type, constrain.Hierarchy4, hierarchy4Names);
                            if (constrain.Hierarchy4.Key.Equals("#NotApplicable", StringComparison.InvariantCultureIgnoreCase) && !IsNotApplicableDefinedProperly(hierarchy4Names))
                                throw new NValidNotApplicableConstraintException(Localization.NotValidValues, constrain.Hierarchy4.Key);
                        }
                        if (constrain.Hierarchy5 != null)
                        {
                            FillUsecaseHierarchyValues(type, constrain.Hierarchy5, hierarchy5Names);
                             if (constrain.Hierarchy5.Key.Equals("#NotApplicable", StringComparison.InvariantCultureIgnoreCase) && !IsNotApplicableDefinedProperly(hierarchy5Names))
                                throw new NValidNotApplicableConstraintException(Localization.NotValidValues, constrain.Hierarchy5.Key);

                        }
                    }
                    catch (NValidNotApplicableConstraintException e)
                    {
                        // Discarding returns at once; types after the failing one are not read.
                        string keyName = GetHierarchicalKeyName(constrain);
                        SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.UsecaseKeyName + "(" + keyName + ") : " + Localization.Expxml_ucdiscard + e.Message);
                        usecaseLanguageText.MapUseCaseNames = null;
                        return usecaseLanguageText;
                    }
                    catch (Exception)
                    {
                        // Any other failure is logged with this type's language codes, and the
                        // loop goes on with the next type. Examples are a constraint key missing
                        // from the type or a language already present in a level map.
                        string[] langcodes =  GetAllLanguageCodes(type.LanguageKeys);
                        StringBuilder langcode = new StringBuilder();
                        foreach (var txt in langcodes)
                        {
                            langcode.Append(txt);
                            langcode.Append(",");
                        }
                        SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.Error_Parsing_file + " (" + langcode.ToString() + ")");
                    }
                }
                // Only levels that received text are completed. An empty level stays empty and
                // drops out of the joined names.
                if (hierarchy1Names.Count != 0)
                {
                    FillMissingUsecaseText(hierarchy1Names, dev, constrain.Hierarchy1);
                }
                if (hierarchy2Names.Count != 0)
                {
                    FillMissingUsecaseText(hierarchy2Names, dev, constrain.Hierarchy2);
                }
                if (hierarchy3Names.Count != 0)
                {
                    FillMissingUsecaseText(hierarchy3Names, dev, constrain.Hierarchy3);
                }
                if (hierarchy4Names.Count != 0)
                {
                    FillMissingUsecaseText(hierarchy4Names, dev, constrain.Hierarchy4);
                }

                if (hierarchy5Names.Count != 0)
                {
                    FillMissingUsecaseText(hierarchy5Names, dev, constrain.Hierarchy5);
                }

                // Joins the levels per language as labelled parts. Example: H1 "Heating", H2
                // absent, H3 "Pump" gives "H1: Heating H3: Pump". A missing language leaves
                // TryGetValue's out value null, and that level is skipped.
                foreach (var lang in _languages)
                {
                    string h1value = string.Empty;
                    hierarchy1Names.TryGetValue(lang, out h1value);

                    string h2value = string.Empty;
                    hierarchy2Names.TryGetValue(lang, out h2value);

                    string h3value = string.Empty;
                    hierarchy3Names.TryGetValue(lang, out h3value);

                    string h4value = string.Empty;
                    hierarchy4Names.TryGetValue(lang, out h4value);

                    string h5value = string.Empty;
                    hierarchy5Names.TryGetValue(lang, out h5value);

                    string text = string.Empty;
                    if (!string.IsNullOrEmpty(h1value))
                    {
                        text = "H1: "+ h1value;
                    }
                    if (!string.IsNullOrEmpty(h2value))
                    {
                        text = text + " H2: "+h2value;
                    }
                    if (!string.IsNullOrEmpty(h3value))
                    {
                        text = text + " H3: "+h3value;
                    }
                    if (!string.IsNullOrEmpty(h4value))
                    {
                        text = text + " H4: "+h4value;
                    }
                    if (!string.IsNullOrEmpty(h5value))
                    {
                        text = text + " H5: "+h5value;
                    }
                    // Add relies on _languages holding each code only once.
                    mapUsecaseNames.Add(lang, text );
                }
                usecaseLanguageText.MapUseCaseNames = mapUsecaseNames;
                // Besides the joined names, only the first level's map is handed out.
                usecaseLanguageText.MapHierarchy1Names = hierarchy1Names;
            }
            catch (UCConstrtaintLongOrMissingException e)
            {
                // Raised by FillMissingUsecaseText when a level has no usable text. Here
                // MapUseCaseNames is not assigned, whereas the #NotApplicable path sets it to null
                // explicitly.
                string keyName = GetHierarchicalKeyName(constrain);
                SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.UsecaseKeyName + "(" + keyName + ") : " + Localization.Expxml_ucdiscard + e.Message);
                return usecaseLanguageText;
            }
            return usecaseLanguageText;
        }

        /// <summary>
        /// True only when every value is "-". All returns true for an empty collection, so a level
        /// with no texts counts as properly defined.
        /// </summary>
        private bool IsNotApplicableDefinedProperly(IDictionary<string,string> mapHierarchy)
        {
            if (mapHierarchy.Values != null)
            {
                if (!mapHierarchy.Values.All((h1) => h1.Equals("-")))
                    return false;
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Reads one LanguageType's information texts into a map keyed by language code. A missing
        /// Informations section throws NullReferenceException on purpose, so the caller records it
        /// under that code. Null entries and null values are skipped, and a repeated language key
        /// makes Add throw.
        /// </summary>
        private IDictionary<string, string> GetInformationText(LanguageType langType)
        {
            IDictionary<string, string> mapDescriptions = new Dictionary<string, string>();
            if (langType.Informations == null)
            {
                throw new NullReferenceException("Manufacturer Information not available");
            }

            foreach (var textInformation in langType.Informations.Information.Text)
            {
                if (textInformation == null || textInformation.Value == null)
                    continue;

                mapDescriptions.Add(textInformation.LanguageKey, textInformation.Value);
            }

            return mapDescriptions;
        }

        /// <summary>
        /// Finds the entry whose Key equals keyvalue.Key in the section that langtypekey selects,
        /// and returns its texts by language. Key matching is ordinal and case-sensitive, and the
        /// first match wins. A missing section array gives an empty map for "Docfiles",
        /// "Description" and "Info", but a present array without the key throws.
        /// </summary>
        private IDictionary<string, string> GetText(LanguageType type,tKey keyvalue,string langtypekey)
        {
            IDictionary<string, string> mapDescriptions = new Dictionary<string, string>();
            LanguageNameType[] names = null;
            if ( keyvalue == null || langtypekey == null)
            {
                throw new Exception("Null Object Exception");
            }

            if (langtypekey.Equals("Docfiles"))
            {
                LanguageUrlType[] docKey = type.DocFiles;
                if (docKey != null)
                {
                    var txtDescriptions = docKey.Where((doc) => doc.Key.Equals(keyvalue.Key)).FirstOrDefault();
                    if (txtDescriptions == null)
                        throw new Exception("Null Object Exception");

                    if (txtDescriptions.Text != null)
                    {
                        foreach (var information in txtDescriptions.Text)
                        {
                            if (information == null || information.Value == null)
                                continue;

                            mapDescriptions.Add(information.LanguageKey, information.Value);
                        }
                    }
                }
                return mapDescriptions;
            }
            else if (langtypekey.Equals("Description") ||
                langtypekey.StartsWith("Info", StringComparison.InvariantCulture))
                {
                LanguageTextType[] LangText = null;
                // Only the exact values "Description" and "Info" pick an array. Any other value
                // starting with "Info" leaves LangText null and returns an empty map.
                switch (langtypekey)
                {
                    case "Description":
                        LangText = type.Descriptions;
                        break;
                    case "Info":
                        LangText = type.Infos;
                        break;
                }
                if (LangText != null)
                {
                    var txtDescriptions = LangText.Where((desc) => desc.Key.Equals(keyvalue.Key)).FirstOrDefault();
                    if (txtDescriptions == null)
                        throw new Exception("Null Object Exception");
                    if (txtDescriptions.Text != null)
                    {
                        foreach (var information in txtDescriptions.Text)
                        {
                            if (information == null || information.Value == null)
                                continue;
                            mapDescriptions.Add(information.LanguageKey, information.Value);
                        }
                    }
                }
                return mapDescriptions;
            }
            else
            {

                // Names, Groups and Constraints share this branch. Any other key leaves names
                // null. A null array, whatever the reason, makes the Where call below throw, and
                // the caller records that as a parse error.
                switch (langtypekey)
                {
                    case "Name":
                        names = type.Names;
                        break;
                    case "Group":
                        names = type.Groups;
                        break;
                    case "Usecase":
                        names = type.Constraints;
                        break;
                }
                
                var txtnames = names.Where((name) => name.Key.Equals(keyvalue.Key)).FirstOrDefault();
                if (txtnames == null)
                    throw new Exception("Null Object Exception");
                if (txtnames.Text != null)
                {
                    foreach (var textname in txtnames.Text)
                    {
                        if (textname == null || textname.Value == null)
                            continue;

                        mapDescriptions.Add(textname.LanguageKey, textname.Value);
                    }
                }

                return mapDescriptions;
            }
        }
        /// <summary>
        /// Adds one LanguageType's texts for a constraint key into a level map that is shared
        /// across types. The key must exist in Constraints or the call throws. Null texts are
        /// skipped, and a language already in the map makes Add throw.
        /// </summary>
        private void FillUsecaseHierarchyValues(LanguageType type, tKey keyvalue, IDictionary<string, string> hierarchy)
        {
            if (keyvalue == null)
            {
                throw new Exception("Null Object Exception");
            }
            var constrains = type.Constraints.Where((constrain) => constrain.Key.Equals(keyvalue.Key)).FirstOrDefault();
            if (constrains == null)
                throw new Exception("Null Object Exception");
            if (constrains.Text != null)
            {

                foreach (var name in constrains.Text)
                {
                    if (name == null || name.Value == null)
                        continue;

                    hierarchy.Add(name.LanguageKey, name.Value);
                }
            }
        }


        /// <summary>
        /// Completes one hierarchy level by the same rule as device names: the default must be
        /// non-empty and at most 256 characters, otherwise the first other language meeting both is
        /// used. Afterwards only missing or empty languages get the default. Texts over 256
        /// characters in other languages are kept, and the joined name is length-checked later by
        /// GetAllLangValidUsecaseNames.
        /// </summary>
        private void FillMissingUsecaseText(IDictionary<string, string> mapUsecaseNames, Device dev, tKey hierarchyKey)
        {
            if (mapUsecaseNames.Count <= 0)
                return;

            string defaultText = string.Empty;
            if (!mapUsecaseNames.TryGetValue(_defaultLangCode, out defaultText))
            {
                defaultText = string.Empty;
                mapUsecaseNames.Add(_defaultLangCode, defaultText);
            }
            if (string.IsNullOrEmpty(defaultText) || defaultText.Length > 256)
            {
                string langCode = string.Empty;
                foreach (var lang in _languages)
                {
                    if (!lang.Equals(_defaultLangCode, StringComparison.InvariantCultureIgnoreCase))
                    {
                        string langText = string.Empty;
                        if (mapUsecaseNames.TryGetValue(lang, out langText))
                        {
                            if (!string.IsNullOrEmpty(langText) && langText.Length <= 256)
                            {
                                defaultText = langText;
                                langCode = lang;
                                break;
                            }
                        }
                    }
                }
                // Throws only when no non-empty text was found. A default over 256 characters with
                // no shorter donor is kept as it is and passes on.
                if (string.IsNullOrEmpty(defaultText))
                {
                    throw new UCConstrtaintLongOrMissingException(Localization.MissingOrTooLong,hierarchyKey.Key);
                }
                SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " +Localization.HierarchyKeyText + ":"+hierarchyKey.Key +":"+ Localization.Name_Text + " " + Localization.MissingText + " " + _defaultLangCode + "." + Localization.CopyText + " " + langCode);
            }

            mapUsecaseNames[_defaultLangCode] = defaultText;

            foreach (var lang in _languages)
            {
                var langText = string.Empty;
                if (!mapUsecaseNames.TryGetValue(lang, out langText))
                {
                    SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.HierarchyKeyText + ":" + hierarchyKey.Key + ":" +Localization.Name_Text + " " + Localization.MissingText + " " + lang + "." + Localization.CopyDefaultLangText + " " + _defaultLangCode);
                    mapUsecaseNames.Add(lang, defaultText);
                }
                else
                {
                    if (string.IsNullOrEmpty(langText))
                    {
                        SCTcommon.WriteLogdata(Localization.devID + " : " + dev.Identifier + " : " + Localization.HierarchyKeyText + ":" + hierarchyKey.Key + ":" + Localization.Name_Text + " " + Localization.MissingText + " " + lang + "." + Localization.CopyDefaultLangText + " " + _defaultLangCode);
                        mapUsecaseNames[lang] = defaultText;
                    }
                }
            }
			
        }

        /// <summary>
        /// True as soon as one LanguageType has an Informations section; false for an empty source
        /// list.
        /// </summary>
        public bool IsInformationTextAvailable()
        {
            bool isInfomationAvailable = false;

            foreach (var type in _lstLanguageText)
            {
                if (type.Informations != null)
                {
                    isInfomationAvailable = true;
                    break;
                }
            }

            return isInfomationAvailable;
        }

        /// <summary>
        /// Maps every listed language to the same URL. A code listed twice makes Add throw.
        /// </summary>
        public IDictionary<string, string> GetAllURLText(string attachmentURL)
        {
            IDictionary<string,string> mapURL = new Dictionary<string, string>();

            _languages.ForEach((langcode) =>
                mapURL.Add(langcode,attachmentURL));

            return mapURL;
        }
		
		  /// <summary>
		  /// Collects the language codes of one LanguageType for error reports. Null keys give an
		  /// empty array.
		  /// </summary>
		  private string[] GetAllLanguageCodes(tLanguageKey[] langKeys)
        {
            List<string> codes = new List<string>();

            if (langKeys != null)
            {
                foreach (var key in langKeys)
                {
                    codes.Add(key.LanguageKey);
                }
            }
            return codes.ToArray();
        }
        /// <summary>
        /// Joins the keys of the levels that are present with commas, for log lines. Example:
        /// levels 1 and 3 set to "A" and "C" give "A,C". When level 1 is absent the result starts
        /// with a comma, e.g. ",B".
        /// </summary>
        private string GetHierarchicalKeyName(UseCaseTypeConstraints constrain)
        {
            var keyName = new StringBuilder();
            if (constrain.Hierarchy1 != null)
            {
                keyName.Append(constrain.Hierarchy1.Key);
            }
            if (constrain.Hierarchy2 != null)
            {
                keyName.Append(",");
                keyName.Append(constrain.Hierarchy2.Key);
            }
            if (constrain.Hierarchy3 != null)
            {
                keyName.Append(",");
                keyName.Append(constrain.Hierarchy3.Key);
            }
            if (constrain.Hierarchy4 != null)
            {
                keyName.Append(",");
                keyName.Append(constrain.Hierarchy4.Key);
            }
            if (constrain.Hierarchy5 != null)
            {
                keyName.Append(",");
                keyName.Append(constrain.Hierarchy5.Key);
            }
            return keyName.ToString();
        }
    }
}
