/*
 * Imports a manufacturer library XML file in the VDMA 66413 format into the local library
 * database. importfromXML has to run first on the same instance. It validates the file against an
 * XSD beside the application, deserializes it, verifies its CRC and collects language codes from
 * the file and from matching language XML files in the same folder, keeping everything in instance
 * fields. OnClickLanguageok then imports one chosen language. It creates the library metadata, the
 * manufacturer, four fixed categories, groups and devices, and through importUsecasesfromXML the
 * use cases with their type-table rows. Discarded items are written to the import log. The
 * Validate helpers report surplus decimal digits through the shared decimalsvalid field, and
 * callers read it straight after each call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using EVRIVIK.Library.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.components;
using EVRIVIK.Project.LibraryBLayer;
using EVRIVIK.Project.MultiLanguage;
using EVRIVIK.Project.View;
using EVRIVIK.Project.VDMALanguage;
using EVRIVIK.Utilities;
using Category = EVRIVIK.Library.Model.Category;
using InfoConfig = EVRIVIK.Project.Common.tInfoConfig;

namespace EVRIVIK.Project
{

	/// <summary>
	/// One instance carries a parsed file from importfromXML to OnClickLanguageok. Calling
	/// importfromXML again clears the language lists and implangtype, so only the last imported
	/// file is kept.
	/// </summary>
	internal class ImportUniversalLib
	{
		/// <summary>
		/// Maximum number of characters in a use-case description for the selected language. A
		/// longer description is logged and the use case is not imported at all; it is not
		/// shortened.
		/// </summary>
		public const int DESC_MAX_SIZE = 1024;

		/// <summary>
		/// Language block used by getText. importfromXML resets it to null. importLanguageFile
		/// leaves it at the block of the last matching language file, and OnClickLanguageok may
		/// replace it with the manufacturer block or with the first language-file block that holds
		/// the selected code.
		/// </summary>
		private LanguageType implangtype;
		/// <summary>
		/// Created on the first matching language file and only cleared, never replaced, on later
		/// calls. lstLanguages therefore refers to this same list object, and a later import
		/// empties it.
		/// </summary>
		private List<LanguageType> lstlangtypes;
		/// <summary>
		/// Language code chosen in OnClickLanguageok. importUsecasesfromXML uses it to pick the
		/// stored name and description and to strip that language from the translation
		/// dictionaries, and validatedevicesUCFunctions and getText use it as the language tag.
		/// </summary>
		private string selectedlanugauekey = string.Empty;
		/// <summary>
		/// Side result of Validate, Validatedecimalplaces and validateB10d. Each call first resets
		/// it to true and sets it false when the fraction has more digits than allowed. Callers
		/// read it right after the call and only write a warning to the log; the value is still
		/// imported.
		/// </summary>
		private bool decimalsvalid = true;
		/// <summary>
		/// Deserialized manufacturer file. importfromXML sets it, and OnClickLanguageok reads the
		/// name, URL, version, CRC and devices from it.
		/// </summary>
		private VDMA66413 xmllibobj;
		/// <summary>
		/// Language keys declared inside the manufacturer file itself. importfromXML substitutes an
		/// empty array when the file has none, so iterating over it never meets null.
		/// </summary>
		private tLanguageKey[] langkey;
		/// <summary>
		/// Language blocks from separate language files whose origin data matches the manufacturer
		/// file. The value is null when no file matched on the first import of this instance.
		/// </summary>
		private List<LanguageType> lstLanguages;
		/// <summary>
		/// Read-only attribute of the source file as it was before the CRC step touched it. It
		/// becomes the Locked flag of the new library.
		/// </summary>
		private bool isReadonly;        
		/// <summary>
		/// Path of the manufacturer XML. It is passed to the attachment import so icons and
		/// documents can be found relative to it.
		/// </summary>
		private string importxmlpath;
		/// <summary>
		/// Length of ImportLog.txt taken just after the start line is written. At the end, a longer
		/// file means at least one warning or discard was logged during the import.
		/// </summary>
		private long filesize;

		/// <summary>
		/// Every language code found, manufacturer keys first and then language-file keys, without
		/// duplicates. A count above one makes the importer copy device-name translations onto
		/// type-table name keys.
		/// </summary>
		private List<string> _lstLibraryLanguages;
		/// <summary>
		/// Language blocks handed to VDMALanguageTextParser. The language-file blocks come first
		/// and the manufacturer block last.
		/// </summary>
		private List<LanguageType> _listOfLibLanguageTextType;

		/// <summary>
		/// Both lists are created once here and cleared at the start of every importfromXML call,
		/// so languages never add up across files.
		/// </summary>
		public ImportUniversalLib()
		{
			_lstLibraryLanguages = new List<string>();
			_listOfLibLanguageTextType = new List<LanguageType>();
		}

		/// <summary>
		/// Method to check the schema version is valid or not
		/// </summary>
		/// <param name="param">"xml" or "language"</param>
		/// <param name="filepath">source path to the file</param>
		/// <returns>if failed returns false else true</returns>
		private static bool ValidateSchema(string param, string filepath, ref string errmsg)
		{
			string msg = string.Empty;
			bool retval = true;
			string schemafile ;
			// The "language" value selects the language schema and any other value selects the
			// main schema. Both XSD files must sit in the application folder returned by
			// GetAppPath.
			string d = LibraryManagerHelper.GetAppPath();
			schemafile = (param.Equals("language")) ? Path.Combine(d, "VDMA66413_2011-11_Language_XML-Schema.xsd")
				: Path.Combine(d, "VDMA66413_2011-11_XML-Schema.xsd");

			// When the schema file is missing, a message is shown and false is returned without
			// setting errmsg.
			if(!File.Exists(schemafile))
			{
				MessageBox.Show(Localization.Impxml_Schema_Missing);
				return false;
			}
			using(XmlReader r = XmlReader.Create(schemafile))
			{
				XmlSchemaSet v = new XmlSchemaSet();
				// Problems found while reading the XSD go to an empty handler, so they are
				// reported there instead of being thrown from XmlSchema.Read.
				v.Add(XmlSchema.Read(r , (sender, e) =>
				{
				}));
				XmlDocument original = new XmlDocument();
				// With no resolver the document loader does not fetch external resources, such as
				// DTDs or external entities, that the file refers to.
				original.XmlResolver = null;
				original.Schemas = v;
				// Load throws on malformed XML. Nothing here catches it, so it reaches the
				// caller's exception handlers: the general handler in importfromXML, or the
				// catch-all that skips a language file in importLanguageFile.
				original.Load(filepath);                
				// Validation continues through all errors. Errors with an inner exception, such as
				// pattern or length failures, are tolerated. The fixed-value mismatch on the
				// Version attribute is tolerated by exact comparison of its message text. Any
				// other error makes the result false.
				original.Validate((sender, e) =>
				{
				   if((e.Exception.InnerException != null))
					{
						// errors carrying an inner exception, such as pattern and text length failures, are tolerated
					}
					else
					{
						if(! e.Exception.Message.Equals("The value of the 'Version' attribute does not equal its fixed value."))
						{
							// Only the first rejected error message is kept, because retval is
							// already false for every later one.
							if(retval)
							{
								msg = e.Exception.Message;
							}
							retval = false;
						}
					}
				});
			}
			// errmsg is always assigned. On success it receives an empty string.
			errmsg = msg;
			return retval;
		}

		/// <summary>
		/// Method to import the  xml file into the universal library
		/// </summary>
		/// <param name="filepath">path to source xml file</param>
		/// <param name="Languages">supported Languages</param>
		/// <returns>true if success else fail</returns>
		public bool importfromXML(string filepath, ObservableCollection<string> Languages, ref string libname, ref string libversion, ref bool liblock)
		{
			try
			{
				// Clearing the language lists and implangtype first stops codes and blocks from an
				// earlier file on this instance from mixing into this import.
				_listOfLibLanguageTextType.Clear();
				_lstLibraryLanguages.Clear();
				implangtype = null;
				//check the value of readonly attribute in the file
				FileInfo fIfo = new FileInfo(filepath);
				// The read-only state is captured before the CRC step below, which may clear the
				// attribute for a moment.
				isReadonly = fIfo.IsReadOnly;

				string errmsg = string.Empty;
				if(!ValidateSchema("xml", filepath, ref errmsg))
				{
					// The two builders produce one log line of the form ImpFile, space, quote,
					// file name, quote, space, Failed. For "lib.xml" this reads <ImpFile>
					// 'lib.xml' <Failed>, and the validation message follows on the next log line.
					StringBuilder sb = new StringBuilder();
					sb.Append("'");
					sb.Append(" ");
					sb.Append(Localization.Failed);
					StringBuilder sb1 = new StringBuilder();
					sb1.Append(Localization.ImpFile);
					sb1.Append(" ");
					sb1.Append("'");
					SCTcommon.WriteLogdata(sb1.ToString() + Path.GetFileName(filepath) + sb.ToString());
					// The second log line holds the first rejected schema message, followed by the
					// caption text and a fixed "1.2" suffix. The two blank lines after it separate
					// this entry from the next.
					SCTcommon.WriteLogdata(errmsg + " " + Localization.Caption + " " + "1.2");
					SCTcommon.WriteLogdata(" ");
					SCTcommon.WriteLogdata(" ");
					MessageBox.Show(Localization.Err_invalidxml + Environment.NewLine + "Check log file "+ LibraryManagementWindow.GetLogfilePath() +" for details.", Localization.Caption);
					return false;
				}
				// The serializer skips the members listed in CreateOverrider, so their values in
				// the file are not read at this stage.
				XmlSerializer objpatSerializer = CreateOverrider();
				Object objpat;
				using(TextReader objpatReader = new StreamReader(filepath))
				{
					objpat = objpatSerializer.Deserialize(objpatReader);
					objpatReader.Close();
				}

				if(objpat == null)
				{
					MessageBox.Show(Localization.Impxml_err , Localization.Caption);
					return false;
				}

				// Only file format version "1.0.0" is accepted. The comparison is exact string
				// equality, so "1.0" or "1.0.0 " ends the import with the version message.
				xmllibobj = objpat as VDMA66413;
				if(!(xmllibobj.Version.Equals("1.0.0")))
				{
					MessageBox.Show(Localization.Impxml_Verincorrect + xmllibobj.Version , Localization.Caption);
					return false;
				}

				//changes for checksum against file version

						var isset = false;
						// When the file is read-only, the attribute is cleared for the CRC check
						// and set again afterwards. isset records that it was set, and its value
						// is returned to the caller through liblock.
						var fileInfo = new FileInfo(filepath);

						if(fileInfo.IsReadOnly)
						{
							fileInfo.IsReadOnly = false;
							isset = true;
						}
						// The path is wrapped in double quotes before it is handed to VerifyCRC. A
						// result of -1 is treated as a CRC mismatch and stops the import.
						var prevFileCrc = CheckSumWrapper.VerifyCRC('"' + filepath + '"');

						if(prevFileCrc == -1)
						{
							MessageBox.Show(Localization.Library_Import_InvalidCRC , Localization.Caption);
							return false;
						}

						if(isset)
						{
							fileInfo.IsReadOnly = true;
						}
						fileInfo = null;
				
				// A manufacturer section with no Language element stops the import, even if
				// separate language files exist.
				if(xmllibobj.Manufacturer.Language == null)
				{
					MessageBox.Show(Localization.Impxml_NoLanguages , Localization.Caption);
					return false;
				}

				LanguageType objlanguage = xmllibobj.Manufacturer.Language;
				// A missing key list becomes an empty array, so the emptiness check and the loops
				// below can run without null tests.
				langkey = objlanguage.LanguageKeys ?? new tLanguageKey[0];
				// Language files are loaded even when the manufacturer file has its own keys,
				// because both sources are merged. Only when the manufacturer has no keys must the
				// files supply at least one language.
				lstLanguages = importLanguageFile(filepath, xmllibobj);

				// Empty manufacturer keys are allowed only when language files supply languages.
				if((langkey == null) || (langkey.Count() == 0))
				{
					//no language available with manfacturerfile A1, check available language with languagefiles
					if((lstLanguages == null) || (lstLanguages.Count() == 0))
					{
						MessageBox.Show(Localization.Impxml_NoLanguages , Localization.Caption);
						return false;
					}
				}

				// When the caller passes null, a new local collection is made and the caller never
				// sees it, since the parameter is not by reference. A collection that is passed in
				// is cleared and refilled, so its owner sees the merged codes.
				if(Languages == null)
				{
					Languages = new ObservableCollection<string>();
				}
				else
				{
					Languages.Clear();
				}
				// Manufacturer codes are added first and language-file codes after them. Any code
				// seen twice, within one source or across both, aborts the import. For example,
				// manufacturer keys "de" and "en" plus a language file declaring "en" stop at
				// "en".
				foreach(tLanguageKey LanguageKey in langkey)
				{
					if(!Languages.Contains(LanguageKey.LanguageKey))
					{
						Languages.Add(LanguageKey.LanguageKey);
					}
					else
					{
						MessageBox.Show(Localization.Impxml_DupLanguages , Localization.Caption);
						return false;
					}
				}
				if(lstLanguages != null)
				{
					foreach(LanguageType oslang in lstLanguages)
					{
						foreach(tLanguageKey oslangkey in oslang.LanguageKeys)
						{
							if(!Languages.Contains(oslangkey.LanguageKey))
							{
								Languages.Add(oslangkey.LanguageKey);
							}
							else
							{
								MessageBox.Show(Localization.Impxml_DupLanguages , Localization.Caption);
								return false;
							}
						}
					}
				}

				// The path is kept for the attachment import that OnClickLanguageok triggers
				// later.
				importxmlpath = filepath;
				libname = xmllibobj.Manufacturer.Name;
				libversion = xmllibobj.Manufacturer.Version;
				// liblock is true only when the file was read-only before the CRC step, which is
				// the same information stored in isReadonly.
				liblock = isset;
				// The merged codes are copied into the field, so later changes the caller makes to
				// its collection do not affect this import.
				_lstLibraryLanguages.AddRange(Languages);
				if(lstLanguages != null)
				{
					// Language-file blocks go in before the manufacturer block. The parser
					// receives them in this order together with the code list.
					_listOfLibLanguageTextType.AddRange(lstLanguages);
				}
				_listOfLibLanguageTextType.Add(objlanguage);
				// Only the success path resets the cursor here. The failure paths above return
				// without touching Mouse.OverrideCursor.
				Mouse.OverrideCursor = Cursors.Arrow;
				return true;
			}
			catch(InvalidCastException ex)
			{
				// Each of these typed handlers logs the stack trace and message through ErrorLog,
				// shows the general import-failure text and returns false.
				ErrorLog.WriteLog(ex.StackTrace, ex.Message);
				MessageBox.Show(Localization.Err_GenImpFail , Localization.Caption);
				return false;
			}
			catch(NullReferenceException ex)
			{
				ErrorLog.WriteLog(ex.StackTrace, ex.Message);
				MessageBox.Show(Localization.Err_GenImpFail , Localization.Caption);
				return false;
			}
			catch(ArgumentNullException ex)
			{
				ErrorLog.WriteLog(ex.StackTrace, ex.Message);
				MessageBox.Show(Localization.Err_GenImpFail , Localization.Caption);
				return false;
			}
			catch(ArgumentOutOfRangeException ex)
			{
				ErrorLog.WriteLog(ex.StackTrace, ex.Message);
				MessageBox.Show(Localization.Err_GenImpFail , Localization.Caption);
				return false;
			}
			catch(IOException ex)
			{
				// I/O failures, such as a locked or missing file, show the raw exception text and
				// are not written to the error log.
				MessageBox.Show(ex.Message);
				return false;
			}
			catch(Exception ex)
			{
				// Every other exception, including XML syntax errors and serializer errors for
				// content that does not match the model, is logged and reported as an invalid
				// import.
				ErrorLog.WriteLog(ex.StackTrace, ex.Message);
				MessageBox.Show(Localization.Err_InvalidImport , Localization.Caption);
				return false;
			}
		}

		/// <summary>
		/// Method to create XmlSerializer overrider object
		/// </summary>
		/// <returns>object of XmlSerializer</returns>
		private static XmlSerializer CreateOverrider()
		{
			// A single XmlAttributes object marked XmlIgnore is shared by all eight member names.
			// The overrides apply to members with these names on VDMA66413 itself, not to
			// same-named members of nested types such as a device's Archive flag.
			XmlAttributeOverrides overrider = new XmlAttributeOverrides();
			XmlAttributes attrs = new XmlAttributes();
			attrs.XmlIgnore = true;

			overrider.Add(typeof(VDMA66413), "Archive", attrs);

			overrider.Add(typeof(VDMA66413), "InputFunction", attrs);
			overrider.Add(typeof(VDMA66413), "LogicFunction", attrs);
			overrider.Add(typeof(VDMA66413), "OutputFunction", attrs);
			overrider.Add(typeof(VDMA66413), "RDF", attrs);

			overrider.Add(typeof(VDMA66413), "PL", attrs);
			overrider.Add(typeof(VDMA66413), "SILCL", attrs);
			overrider.Add(typeof(VDMA66413), "InfoConfig", attrs);
			// The serializer is built with the overrides for the VDMA66413 root type, which is the
			// only type that importfromXML deserializes.
			return new XmlSerializer(typeof(VDMA66413) , overrider);

		}

		/// <summary>
		/// Method to import the language files from the same location of the input file path
		/// </summary>
		/// <param name="filepath">input file path</param>
		/// <param name="manfobj">manufacture object</param>
		/// <returns>lstlangtypes</returns>
		private List<LanguageType> importLanguageFile(string filepath, VDMA66413 manfobj)
		{
			// Scans every file in the folder of filepath. Only files with an .xml extension,
			// compared case-insensitively, are considered, and the manufacturer file is excluded
			// by string equality of its full path.
			string errmsg = string.Empty;
			DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(filepath));
			FileInfo[] langfiles = di.GetFiles();
			VDMA66413_Language xmllibobjlang = null;
			TextReader objpatReader = null;
			// An existing list is emptied rather than replaced. Callers holding the list from an
			// earlier call therefore see it empty until new matches are added.
			if(lstlangtypes != null)
			{
				lstlangtypes.Clear();
			}
			foreach(FileInfo fileI in langfiles)
			{
				if(fileI.Extension.Equals(".xml", StringComparison.InvariantCultureIgnoreCase) && !(fileI.FullName.Equals(filepath)))
				{
					try
					{
						// A file whose CRC check returns -1 is logged with its full path and
						// skipped. The remaining files are still examined.
						var prevFileCrc = CheckSumWrapper.VerifyCRC('"' + fileI.FullName + '"');
						if(prevFileCrc == -1)
						{
							SCTcommon.WriteLogdata(String.Format(CultureInfo.InvariantCulture , Localization.Library_ImportLanuage_InvalidCRC , fileI.FullName));
							continue;
						}

						objpatReader = new StreamReader(fileI.FullName);
						// Deserializing as the language type throws for XML files of other shapes.
						// The catch below swallows that, so unrelated XML files in the folder are
						// skipped without a log entry.
						XmlSerializer objpatSerializer = new XmlSerializer(typeof(VDMA66413_Language));
						Object objpat = objpatSerializer.Deserialize(objpatReader);
						objpatReader.Close();
						xmllibobjlang = objpat as VDMA66413_Language;

						// A language file belongs to this library only when four values match the
						// manufacturer file: database file name, CRC32, manufacturer name and
						// version. A language file made for version 1.0.1 is therefore ignored
						// when the manufacturer file says 1.0.0.
						if((xmllibobjlang.Manufacturer.DBFileName_Origin.Equals(manfobj.Manufacturer.DBFileName)) &&
							(xmllibobjlang.Crc32_Origin.Equals(manfobj.Crc32)) && (xmllibobjlang.Manufacturer.Name.Equals(manfobj.Manufacturer.Name)) &&
							(xmllibobjlang.Manufacturer.Version_Origin.Equals(manfobj.Manufacturer.Version)))
						{
							// The schema check runs only after the origin data matched. A file
							// that fails it is skipped, and its error message is discarded.
							if(!(ValidateSchema("language", fileI.FullName, ref errmsg)))
							{
								continue;
							}

							if(lstlangtypes == null)
							{
								lstlangtypes = new List<LanguageType>();
							}
							// implangtype ends up holding the block of the last matching file in
							// the order GetFiles returns them.
							implangtype = xmllibobjlang.Manufacturer.Language;
							lstlangtypes.Add(implangtype);
						}
					}
					catch
					{
						// Any exception skips the current file. The reader is closed if one was
						// opened, and the loop continues with the next file.
						if(objpatReader != null)
						{
							objpatReader.Close();
						}

					}
				}
			}

			// Returns null when no file has matched on any call so far. After an earlier match it
			// returns the same list object, which may be empty.
			return lstlangtypes;
		}

		/// <summary>
		/// Method to import the selected language from the language window into universal library
		/// </summary>
		/// <param name="selectedlang">selected language code</param>
		public void OnClickLanguageok(string selectedlang, Library_properties LibraryPropertiesWindow)
		{
			try
			{
				// Relies on the state left by a successful importfromXML on this instance:
				// xmllibobj, langkey, lstLanguages and both language lists. The import then runs
				// in a fixed order: library, manufacturer, categories, devices with groups and use
				// cases, attachments, and finally the category repair.
				selectedlanugauekey = selectedlang;
				var newLibrary = new LibraryMetaData();
				newLibrary.LibraryName = xmllibobj.Manufacturer.Name;
				newLibrary.DisplayName = newLibrary.LibraryName;
				var logfilepath = LibraryManagementWindow.GetLogfilePath();
				// This message points the user to the log file. It is shown when the manufacturer
				// name turns out to be missing.
				var impfaillog = string.Format(CultureInfo.InvariantCulture, Localization.Fail_Import, logfilepath);
				newLibrary.Author = string.Empty;
				newLibrary.Language = selectedlang;
				newLibrary.SelectedLanguageCode = selectedlang;
				newLibrary.ApprovedStatus = string.Empty;
				newLibrary.URLink = (!string.IsNullOrEmpty(xmllibobj.Manufacturer.URL)) ? xmllibobj.Manufacturer.URL : string.Empty;
				// This description from the manufacturer's Information element is later replaced
				// by the selected-language text that the parser returns.
				newLibrary.Description = (xmllibobj.Manufacturer.Information != null ) ? xmllibobj.Manufacturer.Information.ToString() : string.Empty;


				// The manufacturer block is used when its own keys contain the selected code.
				// Otherwise the language files are searched only while implangtype is still null,
				// and a block left there by importLanguageFile is kept as it is.
				if(langkey.Where(l => l.LanguageKey.Equals(selectedlang)).FirstOrDefault() != null)
				{
					implangtype = xmllibobj.Manufacturer.Language;
				}
				if(implangtype == null)
				{
					foreach(LanguageType objlang in lstLanguages)
					{
						if(objlang.LanguageKeys.Where(l => l.LanguageKey.Equals(selectedlang)).FirstOrDefault() != null)
						{
							implangtype = objlang;
							break;
						}
					}
				}
				// No block found for the selected code ends the method silently, with no message,
				// no log entry and no cursor reset.
				if(implangtype == null)
				{
					return;
				}

				var msglimp = new StringBuilder();
				msglimp.Append(" ");
				msglimp.Append(Localization.Started);
				msglimp.Append(" .... -");
				// The start line reads ImpLib, the library name, " Started .... -" and the current
				// time. It is written before the log size is taken, so it does not count as a
				// warning at the end.
				SCTcommon.WriteLogdata(Localization.ImpLib + "  " + newLibrary.LibraryName + msglimp.ToString() + DateTime.Now);
				// ImportLog.txt in the application folder must exist. If it does not,
				// FileInfo.Length throws and the general handler below ends the import with the
				// invalid-import message.
				string impLogfile = SCTcommon.GetApplicationPath() + "\\ImportLog.txt";
				FileInfo fInfo = new FileInfo(impLogfile);
				filesize = fInfo.Length;

				//Set the language based on the language selected
				var textParser = new VDMALanguageTextParser(selectedlang, _lstLibraryLanguages, _listOfLibLanguageTextType);

				//load the available data as default
				IDictionary<string, string> loadtext = null;
				// The result maps language codes to manufacturer descriptions. When the parser
				// reports no information text or throws, every language maps to an empty string
				// instead.
				loadtext = GetAllLangValidManufDescs(textParser);

				string manufdesc = string.Empty;
				if(loadtext != null)
				{
					// TryGetValue sets manufdesc to null when the selected code is missing, which
					// is why the null check follows.
					loadtext.TryGetValue(selectedlang, out manufdesc);
				}

				newLibrary.Description = manufdesc == null ? string.Empty : manufdesc;
				newLibrary.CreatedDate = DateTime.Now;
				newLibrary.ModifiedDate = DateTime.Now;
				newLibrary.LibraryFormatVersion = "format";
				newLibrary.CRC = xmllibobj.Crc32;
				// An empty manufacturer version stops the import. Otherwise
				// ValidateUniversalVersion needs exactly three dot-separated integers and pads
				// short parts, so "1.2.10" becomes "001", "002", "010" and the library version is
				// "001.002.010".
				string versionstr = xmllibobj.Manufacturer.Version;
				if(string.IsNullOrEmpty(versionstr))
				{
					MessageBox.Show(Localization.Impxml_VersionMissing , Localization.Caption);
					Mouse.OverrideCursor = Cursors.Arrow;
					return;
				}
				else
				{
					bool isvalid = true;
					string[] versions = ValidateUniversalVersion(versionstr, ref isvalid);

					if(!isvalid)
					{
						MessageBox.Show(Localization.Impxml_Missing_version , Localization.Caption);
						Mouse.OverrideCursor = Cursors.Arrow;
						return;
					}

					foreach(string version in versions)
					{
						if(version.Length > 9)
						{
							MessageBox.Show(Localization.Impxml_Versiontoolong , Localization.Caption);
							Mouse.OverrideCursor = Cursors.Arrow;
							return;
						}
					}

					// Each part is trimmed before being joined, and the same padded string is
					// later reused as the manufacturer version.
					newLibrary.LibraryVersion = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", versions[0].Trim(), versions[1].Trim(), versions[2].Trim());
				}
				// A library imported from a read-only file is created as locked.
				newLibrary.Locked = isReadonly;
				// The static flag is set before CreateNewLibrary is called, which marks this
				// creation as an import.
				Library_properties.LibraryFlag = "Import";
				LibraryPropertiesWindow.CreateNewLibrary(newLibrary, false);

				// This importer writes every translation below. It is bound to the new library and
				// to the full list of language codes.
				LanguageTextImporter languageImporter = new LanguageTextImporter(newLibrary, _lstLibraryLanguages);
				//To add the Language for library meta data
				languageImporter.UpdateSupportedLanguagesInformation();
				if((loadtext != null) && (loadtext.Count > 0))
				{
					// The selected language is removed, so only the other languages are stored as
					// extra texts for the library description. The same reduced dictionary is
					// reused for the manufacturer description further down.
					loadtext.Remove(selectedlang);
					if(loadtext.Count > 0)
					{
						languageImporter.AddLanguageTextToDB(newLibrary.Description_Key, loadtext);
					}
				}

				// importing manufacturer
				Manufacturer manuf = new Manufacturer();
				manuf.ManufacturerName = xmllibobj.Manufacturer.Name;
				// The manufacturer name is required. Up to 256 characters are accepted, and both
				// failures end the import after a message.
				if(string.IsNullOrEmpty(manuf.ManufacturerName))
				{
					SCTcommon.WriteLogdata(Localization.Impxml_ManfnameMissing);
					MessageBox.Show(impfaillog, Localization.Caption);
					Mouse.OverrideCursor = Cursors.Arrow;
					return;
				}
				else if(manuf.ManufacturerName.Length > 256)
				{
					MessageBox.Show(Localization.Impxml_LongName , Localization.Caption);
					Mouse.OverrideCursor = Cursors.Arrow;
					return;
				}
				manuf.Description = string.IsNullOrEmpty(newLibrary.Description) ? string.Empty : newLibrary.Description;
				if(!string.IsNullOrEmpty(xmllibobj.Manufacturer.IconFileName))
				{
					// GetRelativeFileName drops drive, root and dot-only segments, so the icon is
					// later looked up beneath the import source folder.
					manuf.IconFileName = GetRelativeFileName(xmllibobj.Manufacturer.IconFileName);
				}
				else
				{
					manuf.IconFileName = string.Empty;
				}
				// The manufacturer URL is passed to GetTrimedString with a limit of 255
				// characters, and a missing URL becomes an empty string.
				manuf.URLink = (!string.IsNullOrEmpty(xmllibobj.Manufacturer.URL)) ? SCTcommon.GetTrimedString("Manufacturer URL", xmllibobj.Manufacturer.URL, 255) : string.Empty;
				manuf.Version = newLibrary.LibraryVersion;
				manuf.LibId = "DRAVEVIO1";

				//remove manufacturer and other data added if already exists
				var manfs = LibraryManagerDA.Manufacturers;
				// The collection returned by LibraryManagerDA.Manufacturers is cleared before the
				// new manufacturer is added, so the name lookup below only finds the manufacturer
				// of this import.
				if(manfs != null && manfs.Count > 0)
				{
					manfs.Clear();
				}

				//Adding Manufacturer to Local Library
				LibraryManagerDA.AddManufacturer(manuf);
				//import description
				if((loadtext != null) && (loadtext.Count > 0))
				{
					// loadtext no longer contains the selected language here, so only the other
					// languages are stored for the manufacturer description key.
					languageImporter.AddLanguageTextToDB(manuf.Description_Key, loadtext);
				}

				LibraryManagementWindow.ClearAllEditedcol(newLibrary);

				// The manufacturer is read back by name to get its stored id. If no match is
				// found, the next line throws and the general handler ends the import.
				Manufacturer manufact = (from manufacture in LibraryManagerDA.Manufacturers where manufacture.ManufacturerName.Equals(xmllibobj.Manufacturer.Name) select manufacture).FirstOrDefault();
				//importing category
				Dictionary<Guid, string> category = new Dictionary<Guid, string>();

				// One Category object is renamed and added four times. After each add its
				// CategoryName_Key is paired with the localized name, and ImportAllLanguageText
				// later stores these four names for the selected language only.
				Category objcategory = new Category();
				objcategory.CategoryName = Localization.DevCategory_Input;
				objcategory.ManufatureId = manufact.ManufaturerId;
				LibraryManagerDA.AddCategory(objcategory);
				category.Add(objcategory.CategoryName_Key, Localization.DevCategory_Input);

				objcategory.CategoryName = Localization.Category_Import_Logic;
				LibraryManagerDA.AddCategory(objcategory);
				category.Add(objcategory.CategoryName_Key, Localization.Category_Import_Logic);

				objcategory.CategoryName = Localization.DevCategory_Output;
				LibraryManagerDA.AddCategory(objcategory);
				category.Add(objcategory.CategoryName_Key, Localization.DevCategory_Output);

				objcategory.CategoryName = Localization.Category_Import_Mixed;
				LibraryManagerDA.AddCategory(objcategory);
				category.Add(objcategory.CategoryName_Key, Localization.Category_Import_Mixed);

				List<string> availlang = new List<string>();
				availlang.Add(selectedlang);
				languageImporter.ImportAllLanguageText(category, availlang);

				//Add Devices
				List<string> lstdevnames = new List<string>();

				// Maps a device identifier to its document file names per language. The device
				// loop fills it, and the attachment import consumes it after all devices are
				// added.
				var languageText = new Dictionary<string, DeviceDocFile>();
				foreach(DeviceType devtype in xmllibobj.Manufacturer.Devices)
				{
					Device dev = new Device();
					dev.Identifier = devtype.Identifier;
					// A device whose name dictionary is null, or has no non-empty entry for the
					// selected language, is skipped without any log entry.
					IDictionary<string, string> devnames = GetAllLangValidDeviceNames(textParser, devtype.Name, dev);
					string devname = string.Empty;
					if((devnames != null) && (devnames.TryGetValue(selectedlang, out devname)) && (!string.IsNullOrEmpty(devname)))
					{
						dev.DeviceName = devname;
						dev.PartNumber = devtype.PartNumber;

						// Checks run in this order, and each one logs the reason and skips the
						// device: part number of 256 or more characters, missing identifier,
						// identifier of 256 or more, invalid-input marker from the parser, missing
						// part number, revision of 256 or more, icon path of 256 or more.
						if(dev.PartNumber != null && dev.PartNumber.Length >= 256)
						{
							SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + ": " + Localization.Expxml_devdiscard + ". " + Localization.Impxml_PaerNotoolong);
							continue;
						}

						if(string.IsNullOrEmpty(dev.Identifier))
						{
							SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + Localization.Expxml_devdiscard + ". " + Localization.Impxml_Identifiermissing);
							continue;
						}

						if(dev.Identifier.Length >= 256)
						{
							SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + Localization.Expxml_devdiscard + ". " + Localization.Impxml_Identifiertoolong);
							continue;
						}

						if(!string.IsNullOrEmpty(devtype.Invalidinput))
						{
							SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + ", "
												   + dev.Identifier + " : " + Localization.Expxml_devdiscard + ". "
												   + devtype.Invalidinput + Localization.Impxml_invaliddata);
							continue;
						}

						if(string.IsNullOrEmpty(dev.PartNumber))
						{
							SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + ", "
												   + dev.Identifier + " : " + Localization.Expxml_devdiscard + ". "
												   + Localization.Impxml_PartNomissing);
							continue;
						}

						// A missing revision becomes empty, so the length check below cannot meet
						// null.
						dev.Revision = string.IsNullOrEmpty(devtype.Revision) ? string.Empty : devtype.Revision;
						if(dev.Revision.Length >= 256)
						{
							SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + ", " + dev.Identifier + " : " + Localization.Expxml_devdiscard + ". " + Localization.Impxml_Revtoolong);
							continue;
						}

						string devdesc = string.Empty;
						IDictionary<string, string> devdescs = null;
						devdescs = GetAllLangValidDeviceDesc(textParser, devtype.Description, dev);
						if(devdescs != null)
						{
							devdescs.TryGetValue(selectedlang, out devdesc);
						}
						dev.Description = devdesc == null ? string.Empty : devdesc;
						// Devices marked as archived in the file are stored with Status false.
						dev.Status = (!devtype.Archive);
						//Import Info.Icon,Whatsnew		
						if(!string.IsNullOrEmpty(devtype.IconFileName))
						{
							dev.IconFileName = GetRelativeFileName(devtype.IconFileName);
						}
						else
						{
							dev.IconFileName = string.Empty;
						}

						if(dev.IconFileName.Length >= 256)
						{
							SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + ", " + dev.Identifier + " : " + Localization.Expxml_devdiscard + "." + Localization.Impxml_Icontoolong);
							continue;
						}

						// Every imported device gets this fixed version, regardless of the version
						// in the file.
						dev.Version = "001.000.000";
						dev.URLink = string.Empty;
						dev.ManufatureId = manufact.ManufaturerId;

						dev.DocFileName = string.Empty;

						// Use cases without a Function element are left out of the categorization
						// only. importUsecasesfromXML still receives and logs them.
						var usecases = (devtype.UseCases ?? new UseCaseType[0]).Where(uc => uc.Function != null).ToList();
						var dcategoryI = usecases.Where(uc => (!(uc.Function.InputFunction))).FirstOrDefault();
						var dcategoryO = usecases.Where(uc => (!(uc.Function.LogicFunction))).FirstOrDefault();
						var dcategoryOto4 = usecases.Where(uc => (!(uc.Function.OutputFunction))).FirstOrDefault();
						var dcategoryCto4 = usecases.Where(uc => (uc.Function.InputFunction)).FirstOrDefault();
						var dcategoryCA = usecases.Where(uc => (uc.Function.LogicFunction)).FirstOrDefault();
						var dcategoryEto4 = usecases.Where(uc => (uc.Function.OutputFunction)).FirstOrDefault();

						// Input is chosen when every use case has the input flag and none has
						// logic or output; Logic and Output follow the same pattern. Anything else
						// goes to Mixed, including a device with no use cases. An input-only use
						// case together with an output-only use case gives Mixed.
						if(usecases.Count > 0 && dcategoryI == null && dcategoryCA == null && dcategoryEto4 == null)
						{
							dev.CategoryId = LibraryManagerDA.Categorys.Where(sensorcat => sensorcat.CategoryName.Equals(Localization.DevCategory_Input)).FirstOrDefault().CategoryId;
						}
						else if(usecases.Count > 0 && dcategoryO == null && dcategoryCto4 == null && dcategoryEto4 == null)
						{
							dev.CategoryId = LibraryManagerDA.Categorys.Where(sensorcat => sensorcat.CategoryName.Equals(Localization.Category_Import_Logic)).FirstOrDefault().CategoryId;
						}
						else if(usecases.Count > 0 && dcategoryOto4 == null && dcategoryCto4 == null && dcategoryCA == null)
						{
							dev.CategoryId = LibraryManagerDA.Categorys.Where(sensorcat => sensorcat.CategoryName.Equals(Localization.DevCategory_Output)).FirstOrDefault().CategoryId;
						}
						else
						{
							dev.CategoryId = LibraryManagerDA.Categorys.Where(mixedcat => mixedcat.CategoryName.Equals(Localization.Category_Import_Mixed)).FirstOrDefault().CategoryId;
						}

						// Subgroup names per language come from the group key. A missing key or a
						// parser error gives "Unspecified" for every language.
						Subgroup sbgrp = new Subgroup();
						IDictionary<string, string> devgrpnames = GetAllLangValidGpNames(textParser, devtype.Group);
						string devgrpname = string.Empty;
						// When the selected language has no group entry, the rest of the device
						// import is skipped with no log entry, so the device is not stored.
						if((devgrpnames != null) && (devgrpnames.TryGetValue(selectedlang, out devgrpname)))
						{
							sbgrp.SubgroupName = devgrpname;
							if(string.IsNullOrEmpty(sbgrp.SubgroupName))
							{
								sbgrp.SubgroupName = Localization.Unspecified;
							}
							sbgrp.CategoryId = dev.CategoryId;

							// An existing group is matched on both name and category, so the same
							// group name under two categories gives two groups.
							Subgroup existgrp = null;
							var groups = LibraryManagerDA.Groups;
							if(groups != null)
							{
								existgrp = (from grp in groups where grp.SubgroupName.Equals(sbgrp.SubgroupName) && grp.CategoryId == sbgrp.CategoryId select grp).FirstOrDefault();
							}
							if(existgrp == null)
							{
								LibraryManagerDA.AddGroup(sbgrp);
								Subgroup addedgrp = (from addedgroup in LibraryManagerDA.Groups where addedgroup.SubgroupName.Equals(sbgrp.SubgroupName) && addedgroup.CategoryId == dev.CategoryId select addedgroup).FirstOrDefault();
								// A new group is read back to obtain its id. If it is not found,
								// the device keeps its default SubgroupId.
								if(addedgrp != null) dev.SubgroupId = addedgrp.SubgroupId;


								// Translations are stored only for groups created here. Reusing an
								// existing group does not add its texts again.
								if((devgrpnames != null) && (devgrpnames.Count > 0))
								{
									devgrpnames.Remove(selectedlang);
									if(devgrpnames.Count > 0)
									{
										languageImporter.AddLanguageTextToDB(sbgrp.SubgroupName_Key, devgrpnames);
									}
								}
							}
							else
							{
								dev.SubgroupId = existgrp.SubgroupId;
							}

							//set is Subsystem
							dev.IsSubsystem = (int)(DeviceTypeSubSystem.OnlyDevice);
							// Identifiers must be unique within one import. A later device with an
							// identifier already in lstdevnames is logged and skipped, and
							// identifiers created for split devices are in the same list.
							if(!string.IsNullOrEmpty(lstdevnames.Where(id => id.Equals(dev.Identifier)).FirstOrDefault()))
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + dev.DeviceName + ", " + dev.Identifier + " : " + Localization.Expxml_devdiscard + " " + Localization.Impxml_Identifierexists);
							}
							else
							{
								lstdevnames.Add(dev.Identifier);

								// AddDevice returns the new id as a string, which is converted to
								// set DeviceId before attachments and translations are written.
								dev.DeviceId = Convert.ToInt32(LibraryManagerDA.AddDevice(dev), CultureInfo.InvariantCulture);
								LibraryManagerDA.UpdateDeviceAttachments(dev);

								// The selected language is removed from the name and description
								// dictionaries before they are stored. Split devices created later
								// receive these same reduced dictionaries.
								if((devnames != null) && (devnames.Count > 0))
								{
									devnames.Remove(selectedlang);
									if(devnames.Count > 0)
									{
										languageImporter.AddLanguageTextToDB(dev.DeviceName_Key, devnames);
									}
								}

								if((devdescs != null) && (devdescs.Count > 0))
								{
									devdescs.Remove(selectedlang);
									if(devdescs.Count > 0)
									{
										languageImporter.AddLanguageTextToDB(dev.Description_Key, devdescs);
									}
								}
								IDictionary<string, string> docLanguageText = null;
								// Document names that are not absolute URIs are made relative with
								// GetRelativeFileName, so "docs\..\manual.pdf" becomes
								// "docs\manual.pdf". Absolute web addresses are kept unchanged.
								if(devtype.DocFileName != null)
								{
									docLanguageText = GetAllLangValidDocNames(textParser, devtype.DocFileName, dev);
									if(docLanguageText != null)
									{
										foreach(string dockey in docLanguageText.Keys.ToList())
										{
											string docname = docLanguageText[dockey];
											if(!string.IsNullOrEmpty(docname) && !Uri.IsWellFormedUriString(docname, UriKind.Absolute))
											{
												docLanguageText[dockey] = GetRelativeFileName(docname);
											}
										}
									}
									if((docLanguageText != null) && (docLanguageText.Count > 0))
									{
										DeviceDocFile devdocfile = new DeviceDocFile();
										devdocfile.DeviceIdentifier = dev.Identifier;
										devdocfile.MapDocFileNames = docLanguageText;

										// Add cannot meet a repeated key here, because the
										// duplicate-identifier check above guarantees each
										// identifier reaches this point only once.
										languageText.Add(dev.Identifier, devdocfile);



									}
								}

								// Devices without use cases are marked as plain devices with the
								// ISO standard code.
								if((devtype.UseCases == null) || (devtype.UseCases.Count() == 0))
								{
									LibraryManagerDA.UpdateDeviceIsSubSystem(dev.DeviceId.ToString(CultureInfo.InvariantCulture), (int)DeviceTypeSubSystem.OnlyDevice, (int)Std.ISO);
								}
								else
								{
									//devices having usecases
									DeviceLanguageText deviceLanguageText = new DeviceLanguageText();
									// The name and description dictionaries travel with the
									// device, so a split device created during the use-case import
									// can receive the same translations.
									deviceLanguageText.Device = dev; 
									deviceLanguageText.DescriptionText = devdescs; 
									deviceLanguageText.NameText = devnames;
									var eledevId = string.Empty;
									importUsecasesfromXML(devtype, deviceLanguageText, lstdevnames, textParser, languageImporter, ref eledevId);
									// A split device gets its own entry pointing at the same
									// document dictionary, unless an entry for its identifier
									// already exists.
									if(!string.IsNullOrEmpty(eledevId) && (docLanguageText != null) && (docLanguageText.Count > 0))
									{
										DeviceDocFile devdocfile = new DeviceDocFile();
										devdocfile.DeviceIdentifier = eledevId;
										devdocfile.MapDocFileNames = docLanguageText;
										if(!languageText.ContainsKey(eledevId))
										{
											languageText.Add(eledevId, devdocfile);
										}
									}
								}
							}
						}
					}
				}
				if(lstdevnames != null)
				{
					lstdevnames.Clear();
					lstdevnames = null;
				}
				// The manufacturer object used for the attachment import takes the description key
				// of the stored manufacturer.
				manuf.Description_Key = manufact.Description_Key;
				int manufacid = Convert.ToInt32(manuf.ManufaturerId);
				// Devices are read back from the database by manufacturer id, so devices added by
				// a split are included in the attachment import and the category repair.
				ObservableCollection<Device> objcol = LibraryManagerDA.GetAllDevicesByManufactureId(manufacid.ToString(CultureInfo.InvariantCulture));
				var importvdmattach = new ImportVDMAAttachment(objcol, manuf, textParser, languageImporter);
				// Icons and document files are copied relative to the import file, with the
				// selected language code. The category repair runs only after this step.
				importvdmattach.ImportAttachmentsandicons(languageText, importxmlpath, selectedlanugauekey);

				//check Category and repair if needed 
				validatedevicesUCFunctions(objcol, Convert.ToString(manuf.ManufaturerId, CultureInfo.InvariantCulture), languageImporter);

				if(objcol != null)
				{
					objcol.Clear();
					objcol = null;
				}

				Mouse.OverrideCursor = Cursors.Arrow;

				FileInfo logfileinformation = new FileInfo(impLogfile);

				// The success message mentions the log file only when the log grew during the
				// import, meaning at least one item was logged as discarded or suspect.
				if(logfileinformation.Length > filesize)
				{
					var impsuccesslog = string.Format(CultureInfo.InvariantCulture, Localization.Suc_Implib, logfilepath);
					MessageBox.Show(impsuccesslog, Localization.Caption);
				}
				else
				{
					MessageBox.Show(Localization.Suc_Implib_NoErrmsg, Localization.Caption);
				}

				// The completion line and two blank lines close this import's block in the log.
				SCTcommon.WriteLogdata(Localization.ImpCompAt + ".....  -" + DateTime.Now);
				SCTcommon.WriteLogdata(" ");
				SCTcommon.WriteLogdata(" ");
			}
			catch(UnauthorizedAccessException)
			{
				// Access errors show the import-failure text, and every other exception shows the
				// invalid-import text. Nothing in this method removes the records already added
				// before the failure.
				MessageBox.Show(Localization.Err_Importfail , Localization.Caption);
				Mouse.OverrideCursor = Cursors.Arrow;
				return;
			}
			catch
			{
				MessageBox.Show(Localization.Err_InvalidImport , Localization.Caption);
				Mouse.OverrideCursor = Cursors.Arrow;
				return;
			}
		}

		/// <summary>
		/// Method to correct the device categories and groups based on the use case functions
		/// and to remove the groups without devices
		/// </summary>
		/// <param name="devlst">imported devices</param>
		/// <param name="manfid">manufacturer id</param>
		/// <param name="importer">language text importer</param>
		private void validatedevicesUCFunctions(ObservableCollection<Device> devlst, string manfid, LanguageTextImporter importer)
		{
			try
			{
				// Recomputes each device's category from its stored use cases, then moves the
				// device into a same-named group under that category. Afterwards it deletes groups
				// without devices in the four import categories. Any exception anywhere ends the
				// method silently.
				var categoryobj = LibraryManagerDA.Categorys;
				// The four category ids are found by their localized names, which
				// OnClickLanguageok added during the same import.
				int sensorcatId = (categoryobj.Where(sensorcat => sensorcat.CategoryName.Equals(Localization.DevCategory_Input)).FirstOrDefault()).CategoryId;
				int logiccatId = (categoryobj.Where(sensorcat => sensorcat.CategoryName.Equals(Localization.Category_Import_Logic)).FirstOrDefault()).CategoryId;
				int outputcatId = (categoryobj.Where(sensorcat => sensorcat.CategoryName.Equals(Localization.DevCategory_Output)).FirstOrDefault()).CategoryId;
				int mixedcatId = (categoryobj.Where(sensorcat => sensorcat.CategoryName.Equals(Localization.Category_Import_Mixed)).FirstOrDefault()).CategoryId;

				List<int> categories = new List<int>();
				categories.Add(sensorcatId);
				categories.Add(logiccatId);
				categories.Add(outputcatId);
				categories.Add(mixedcatId);

				if(devlst != null)
				{
					//validate the device category based on the usecases functions
					foreach(Device dev in devlst)
					{
						// The old category and group are remembered so the device is written back
						// only when one of them changes.
						int devcatId = dev.CategoryId;
						int devgrpId = dev.SubgroupId;
						// Use cases are read from the database, so use cases that the import
						// discarded play no part. Devices with no stored use cases keep their
						// category.
						ObservableCollection<Usecase> objusecases = LibraryManagerDA.GetAllUsecasesByDeviceIdlI(dev.DeviceId.ToString());
						if(objusecases.Count > 0)
						{
							Usecase inputusecase = (objusecases.Where(uc => !(uc.InputFunction))).FirstOrDefault();
							Usecase logicusecase = (objusecases.Where(uc => !(uc.LogicFunction))).FirstOrDefault();
							Usecase outputusecase = (objusecases.Where(uc => !(uc.OutputFunction))).FirstOrDefault();
							Usecase inputlogicusecase = (objusecases.Where(uc => (uc.InputFunction))).FirstOrDefault();
							Usecase logicoutputusecase = (objusecases.Where(uc => (uc.LogicFunction))).FirstOrDefault();
							Usecase inputoutputusecase = (objusecases.Where(uc => (uc.OutputFunction))).FirstOrDefault();

							// The same rules as in the device import apply. For example, a device
							// whose only use case has both input and logic flags moves to the
							// mixed category.
							if(inputusecase == null && logicoutputusecase == null && inputoutputusecase == null)
							{
								dev.CategoryId = sensorcatId;
							}
							else if(logicusecase == null && inputlogicusecase == null && inputoutputusecase == null)
							{
								dev.CategoryId = logiccatId;
							}
							else if(outputusecase == null && inputlogicusecase == null && logicoutputusecase == null)
							{
								dev.CategoryId = outputcatId;
							}
							else
							{
								dev.CategoryId = mixedcatId;
							}

							//check if group category is correct or not
							int grpid = dev.SubgroupId;
							// The fetched group object itself receives the new category. If no
							// group with that name exists there yet, this changed object is passed
							// to AddGroup.
							var sbgrp = LibraryManagerDA.GetAllGroupByGrpId(grpid.ToString());
							if(sbgrp.CategoryId != dev.CategoryId)
							{
								sbgrp.CategoryId = dev.CategoryId;
								bool newgroup = false;
								Subgroup grpchk = (from groupmem in LibraryManagerDA.Groups where groupmem.SubgroupName.Equals(sbgrp.SubgroupName) && groupmem.CategoryId == dev.CategoryId select groupmem).FirstOrDefault();
								// A same-named group already in the target category is reused, so
								// two devices from one group end up sharing one group again.
								if(grpchk == null)
								{
									LibraryManagerDA.AddGroup(sbgrp);
									grpchk = (from addedgroup in LibraryManagerDA.Groups where addedgroup.SubgroupName.Equals(sbgrp.SubgroupName) && addedgroup.CategoryId == dev.CategoryId select addedgroup).FirstOrDefault();
									newgroup = true;
								}
								if(grpchk != null)
								{
									dev.SubgroupId = grpchk.SubgroupId;
									// Only newly created groups get their name stored for the
									// selected language.
									if(newgroup)
									{
										Dictionary<Guid, string> devGrpName = new Dictionary<Guid, string>();
										devGrpName.Add(grpchk.SubgroupName_Key, grpchk.SubgroupName);
										var lstlangTags = new List<string>();
										lstlangTags.Add(selectedlanugauekey);
										importer.ImportAllLanguageText(devGrpName, lstlangTags);
									}
								}
							}
							// The database update runs only when the category or the group id
							// changed.
							if(!(devcatId.Equals(dev.CategoryId)) || !(devgrpId.Equals(dev.SubgroupId)))
							{
								LibraryManagerDA.UpdateDevicelI(dev);
							}
						}
					}
				}
				//validate the group category
				List<Subgroup> deletegrp = new List<Subgroup>();
				// Groups are collected first and deleted after all categories are scanned, so no
				// collection is changed while it is being enumerated.
				foreach(int catid in categories)
				{
					ObservableCollection<Subgroup> objgroups = LibraryManagerDA.GetAllGroupsByCategoryIdlI(catid.ToString());
					if(objgroups == null)
					{
						// A category without groups has none to delete.
						continue;
					}

					foreach(Subgroup delgrp in objgroups)
					{
						int grpid = delgrp.SubgroupId;
						// Only a null result from GetAllDevicesByGroupIdLI marks a group for
						// deletion.
						if(LibraryManagerDA.GetAllDevicesByGroupIdLI(grpid.ToString()) == null)
						{
							deletegrp.Add(delgrp);
						}
					}
				}
				if(deletegrp == null)
				{
					return;
				}
				if(deletegrp.Count > 0)
				{
					for(int i = 0; i < deletegrp.Count; i++)
					{
						LibraryManagerDA.DeleteGroup(deletegrp[i]);
					}
				}

				deletegrp.Clear();
				deletegrp = null;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Method to import the use cases of a device, splitting subsystem devices where needed
		/// </summary>
		/// <param name="devtype">device from the xml file</param>
		/// <param name="devLanguageText">imported device with its language texts</param>
		/// <param name="lstdevnames">existing device identifiers</param>
		/// <param name="languageText">language text parser</param>
		/// <param name="importer">language text importer</param>
		/// <param name="eledevId">identifier of the split device</param>
		private void importUsecasesfromXML(DeviceType devtype, DeviceLanguageText devLanguageText, List<string> lstdevnames, VDMALanguageTextParser languageText, LanguageTextImporter importer, ref string eledevId)
		{
			// tmpdev holds the clone made by the first split for this source device. Later use
			// cases that also need a split reuse it instead of creating another clone.
			Device tmpdev = null;

			Device refdev = devLanguageText.Device;
			// Standard code sent with the subsystem update in the first parameter type's PL
			// branch. It is declared outside the loop, so it keeps its value across use cases.
			int devIsSubsys = 0;

			// For each use case: names are resolved, then invalid input, missing function and
			// unmet constraints are rejected. Then it branches on the parameter type: type 1 and
			// type 4 give subsystem rows, types 2 and 3 give element rows, and type 4 with both
			// levels "-" gives an element row as well.
			foreach(UseCaseType objusecase in devtype.UseCases)
			{
				//for usecase
				Usecase newses = new Usecase();
				UseCaseTypeConstraints ucNstrs = objusecase.Constraints;
				// Use-case names per language are derived from the constraint hierarchy. A parser
				// exception gives null, which leaves the name empty and leads to the missing-name
				// discard below.
				var llstNames = GetAllLangValidUseCaseNames(languageText, ucNstrs, refdev);

				IDictionary<string, string> uselanglst = null;
				string ucname = string.Empty;
				if(llstNames != null)
				{
					uselanglst = llstNames.MapUseCaseNames;
					if(uselanglst != null)
					{
						// The selected language's name is read and then removed, so the dictionary
						// holds only the translations stored after the use case is added.
						uselanglst.TryGetValue(selectedlanugauekey, out ucname);
					}
				}

				newses.UsecaseName = ucname;

				//Remove from UClist the name Val
				if(uselanglst != null)
				{
					uselanglst.Remove(selectedlanugauekey);
				}

				// An invalid-input marker on the use case, or on its function, logs the marker
				// text and skips the use case.
				if(!string.IsNullOrEmpty(objusecase.Invalidinput))
				{
					SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , "
										   + refdev.Identifier + " : " + Localization.Impxl_uc + " : "
										   + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard + " as "
										   + objusecase.Invalidinput + Localization.Impxml_invaliddata);
					continue;
				}

				if(objusecase.Function == null || !string.IsNullOrEmpty(objusecase.Function.Invalidinput))
				{
					SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard + " as " + (objusecase.Function == null ? "Function" : objusecase.Function.Invalidinput) + Localization.Impxml_invaliddata);
					continue;
				}

				try
				{
					// A use case is discarded when Hierarchy1 is missing, or when every level
					// present from 1 upwards is "#NotApplicable" and the levels after it are
					// absent. Hierarchy1 "#NotApplicable" followed by Hierarchy2 "X" passes.
					if(ucNstrs.Hierarchy1 == null)
					{
						SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , "
											   + refdev.Identifier + " : " + Localization.Impxl_uc + " : "
											   + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard
											   + Localization.Impxml_UCConstrainnotmet);
						newses = null;
						continue;
					}

					if(ucNstrs.Hierarchy1.Key.Equals("#NotApplicable") && ucNstrs.Hierarchy2 == null && ucNstrs.Hierarchy3 == null
						&& ucNstrs.Hierarchy4 == null && ucNstrs.Hierarchy5 == null)
					{
						SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , "
											   + refdev.Identifier + " : " + Localization.Impxl_uc + " : "
											   + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard
											   + Localization.Impxml_UCConstrainnotmet);
						newses = null;
						continue;
					}

					if(ucNstrs.Hierarchy1.Key.Equals("#NotApplicable") && ucNstrs.Hierarchy2.Key.Equals("#NotApplicable")
						&& ucNstrs.Hierarchy3 == null && ucNstrs.Hierarchy4 == null && ucNstrs.Hierarchy5 == null)
					{
						SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , "
											   + refdev.Identifier + " : " + Localization.Impxl_uc + " : "
											   + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard
											   + Localization.Impxml_UCConstrainnotmet);
						newses = null;
						continue;
					}

					if(ucNstrs.Hierarchy1.Key.Equals("#NotApplicable") && ucNstrs.Hierarchy2.Key.Equals("#NotApplicable")
						&& ucNstrs.Hierarchy3.Key.Equals("#NotApplicable") && ucNstrs.Hierarchy4 == null && ucNstrs.Hierarchy5 == null)
					{
						SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , "
											   + refdev.Identifier + " : " + Localization.Impxl_uc + " : "
											   + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard
											   + Localization.Impxml_UCConstrainnotmet);
						newses = null;
						continue;
					}

					if(ucNstrs.Hierarchy1.Key.Equals("#NotApplicable") && ucNstrs.Hierarchy2.Key.Equals("#NotApplicable")
						&& ucNstrs.Hierarchy3.Key.Equals("#NotApplicable") && ucNstrs.Hierarchy4.Key.Equals("#NotApplicable")
						&& ucNstrs.Hierarchy5 == null)
					{
						SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , "
											   + refdev.Identifier + " : " + Localization.Impxl_uc + " : "
											   + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard
											   + Localization.Impxml_UCConstrainnotmet);
						newses = null;
						continue;
					}

					if(ucNstrs.Hierarchy1.Key.Equals("#NotApplicable") && ucNstrs.Hierarchy2.Key.Equals("#NotApplicable")
						&& ucNstrs.Hierarchy3.Key.Equals("#NotApplicable") && ucNstrs.Hierarchy4.Key.Equals("#NotApplicable")
						&& ucNstrs.Hierarchy5.Key.Equals("#NotApplicable"))
					{
						SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , "
											   + refdev.Identifier + " : " + Localization.Impxl_uc + " : "
											   + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard
											   + Localization.Impxml_UCConstrainnotmet);
						newses = null;
						continue;
					}
				}
				catch
				{
					// A null level in the middle, such as Hierarchy1 "#NotApplicable", Hierarchy2
					// missing and Hierarchy3 present, makes a Key access throw. This handler then
					// discards the use case with the same message.
					SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , "
										   + refdev.Identifier + " : " + Localization.Impxl_uc + " : "
										   + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard + Localization.Impxml_UCConstrainnotmet);
					newses = null;
					continue;
				}


				// "#ConstraintsNotAvailable" as the first level is accepted only when the parser
				// confirms valid hierarchy values. The name must then be non-empty and shorter
				// than 256 characters.
				if((ucNstrs.Hierarchy1.Key.Equals("#ConstraintsNotAvailable")) && (llstNames != null) && (!llstNames.IsCnstrValidHeirarchyValues()))
				{
					SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard + Localization.Impxml_UCinvalidConstraint);
					newses = null;
				}
				else if(string.IsNullOrEmpty(newses.UsecaseName))
				{
					SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard + Localization.Impxml_UCConstraintmissing);
					newses = null;
				}
				else if(newses.UsecaseName.Length >= 256)
				{
					SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : " + Localization.Expxml_ucdiscard + Localization.Impxml_UCnametoolong);
					newses = null;
				}
				else
				{
					newses.InputFunction = objusecase.Function.InputFunction;
					newses.OutputFunction = objusecase.Function.OutputFunction;
					newses.LogicFunction = objusecase.Function.LogicFunction;
					// A use case with none of the three function flags is logged and not added.
					if(!newses.InputFunction && !newses.LogicFunction && !newses.OutputFunction)
					{
						SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : " + Localization.FuncNotSpec);
					}
					else
					{
						// The description texts follow the same pattern as the names: a missing
						// Info key or a parser error gives empty strings, and the selected
						// language is taken out before the translations are stored.
						IDictionary<string, string> usedesclst = GetAllLangValidUsecaseDescs(languageText, objusecase.Info, refdev, newses);
						string ucdesc = string.Empty;
						if(usedesclst != null)
						{
							usedesclst.TryGetValue(selectedlanugauekey, out ucdesc);
						}
						newses.Description = ucdesc;

						//Remove from DCDList the decs Val
						if(usedesclst != null)
						{
							usedesclst.Remove(selectedlanugauekey);
						}

						// Info receives the category text from InfoConfig, for example "3" for
						// CAT_3 or "-" for not applicable.
						newses.Info = getCategoryfromxmldata(objusecase.InfoConfig);

						if(string.IsNullOrEmpty(newses.Description))
						{
							newses.Description = string.Empty;
						}
						else if(newses.Description.Length > DESC_MAX_SIZE)
						{
							SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.Impxml_UCInfotoolong);
							continue;
						}

						newses.DeviceId = refdev.DeviceId;
						newses.Version = refdev.Version;
						newses.Children = string.Empty;
						// The same Usecase object is either saved once in one of the branches
						// below or dropped. The device id it carries may be replaced by the split
						// device's id.
						UseCaseTypeParameter objuspara = objusecase.Parameter;
						bool isSubSys = false;
						// Type 1 holds a PL part and a SIL part. Each valid part stores its own
						// TypeTable1 row for the same use case, and the use case itself is added
						// only once, tracked by isUCAdded.
						if(objuspara.Item is ParameterDeviceType1)
						{
							//if subsystems conveting into non-subsystems
							bool isUCAdded = false;
							// Before this use case, the device is set to plain device status. So a
							// split only happens after an earlier use case made the device an
							// element; this use case then goes to an "SS-" clone.
							if(refdev.IsSubsystem != (int)DeviceTypeSubSystem.SS && refdev.IsSubsystem != (int)DeviceTypeSubSystem.OnlyDevice)
							{
								if(tmpdev == null)
								{
									//split device
									SSDeviceSplit(refdev, out tmpdev, lstdevnames, newses.UsecaseName);
									if(tmpdev != null)
									{
										// NameText is not null here, because the device was only
										// imported after its name dictionary was found. Both
										// dictionaries already lack the selected language.
										if(devLanguageText.NameText.Count > 0) importer.AddLanguageTextToDB(tmpdev.DeviceName_Key, devLanguageText.NameText);
										if((devLanguageText.DescriptionText != null) && (devLanguageText.DescriptionText.Count > 0)) importer.AddLanguageTextToDB(tmpdev.Description_Key, devLanguageText.DescriptionText);
										eledevId = tmpdev.Identifier;
									}

								}
								isSubSys = true;
							}

							ParameterDeviceType1 pfdtype = objuspara.Item as ParameterDeviceType1;
							if(!string.IsNullOrEmpty(pfdtype.Invalidinput))
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + pfdtype.Invalidinput + Localization.Impxml_invaliddata);
								continue;
							}

							TypeTable1 typet11 = new TypeTable1();
							typet11.PL = getPL(pfdtype.PL);
							// The PL part is processed only when the PL value is not the enum's
							// zero member. A mapped value that is empty makes the use case
							// invalid.
							if(((int)(pfdtype.PL)) != 0)
							{
								if(string.IsNullOrEmpty(typet11.PL))
								{
									SCTcommon.WriteLogdata(refdev.DeviceName + " : " + Localization.Usc + " : " + newses.UsecaseName + ": " + Localization.Expxml_ucdiscard + " " + Localization.InvPL);
									newses = null;

									continue;
								}

								//typet1.PFH_d
								if(!(Validate(pfdtype.PFH_d, 2)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.InvPFHd);
									newses = null;
									continue;
								}
								// PFHd has passed Validate with two fraction digits allowed in the
								// mantissa, so "1.234E-7" is accepted but logged for its decimals.
								// It is then range-checked by Checkrange against the PL letter.
								typet11.PFHD = SCTcommon.Convertstringtodouble(pfdtype.PFH_d);
								// Number or record validation for PFHD with maximum double precision
								if(!(SCTcommon.Checkrange("PFHd", typet11.PFHD, typet11.PL, true)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " +
														   refdev.Identifier + " : " + Localization.Impxl_uc + " : " +
														   newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard
														   + ": " + Localization.PFHdID + Localization.Err_Outofrange);
									newses = null;
									continue;
								}
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.PFHdID + Localization.InvlaidDecimaldigits);
								}

								if(!(Validate(pfdtype.TM_T1, 1)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Tmid + Localization.Err_Invalid);
									newses = null;
									continue;
								}
								typet11.TM = SCTcommon.Convertstringtodouble(pfdtype.TM_T1);
								// TM must lie between 1.0 and 99.9 inclusive, so 99.9 passes and
								// 100 discards the use case.
								if(((typet11.TM) < 1.0) || ((typet11.TM) > 99.9))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_TMOutofrange);
									newses = null;
									continue;
								}
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.Tmid + Localization.InvlaidDecimaldigits);
								}

								//typet1.Category
								typet11.Category = getCategoryfromxmldata(objusecase.InfoConfig);
								// Default requirements are taken only when the category letter is
								// not empty. The effective category starts equal to the declared
								// one.
								typet11.Requirements = (!string.IsNullOrEmpty(typet11.Category)) ? SCTcommon.GetdefaultRequirementList(typet11.Category) : string.Empty;
								typet11.EffectiveCategory = typet11.Category;
								if(isSubSys)
								{
									newses.DeviceId = tmpdev.DeviceId;
								}
								// The use case is saved here, before the check for PL "-".
								// isUCAdded then stops the SIL part from saving it a second time.
								LibraryManagerDA.AddUsecase(newses);
								if((uselanglst != null) && (uselanglst.Count > 0))
								{
									importer.AddLanguageTextToDB(newses.Name_Key, uselanglst);
								}
								if((usedesclst != null) && (usedesclst.Count > 0))
								{
									importer.AddLanguageTextToDB(newses.Description_Key, usedesclst);
								}
								isUCAdded = true;
								typet11.UsecaseId = newses.UsecaseId;
								typet11.DeviceId = newses.DeviceId;

								typet11.ISOStandard = true;
								typet11.ISOSubsystemMode = 1;
								typet11.CCFtableIEC = string.Empty;
								typet11.CCFtableISO = string.Empty;
								typet11.CRC = string.Empty;
								typet11.Description = string.Empty;
								typet11.DocFileName = string.Empty;
								typet11.IconFileName = string.Empty;
								typet11.TypeName = string.Empty;
								typet11.URLink = string.Empty;
								typet11.Version = string.Empty;
								typet11.SILCL = string.Empty;

								typet11.TypeName = refdev.DeviceName;

								if(!string.IsNullOrEmpty(typet11.PL) && !typet11.PL.Equals("-"))
								{
									// A TypeTable1 row is stored only for a real PL letter. The
									// final UpdateUsecasesChannelNo argument is 1 for this type, 2
									// for element rows from types 2 and 4, 3 for type 3 and 4 for
									// type 4 subsystem rows.
									LibraryManagerDA.AddSubSystemTypeTable1(typet11);
									var langTags = new List<string>();
									langTags.Add(selectedlanugauekey);
									// Device name translations are copied onto the type-table name
									// key only when the library has more than one language. The
									// selected language is passed as the tag list.
									if(_lstLibraryLanguages.Count > 1)
									{
										importer.CopyAllLanguageTextToKeyInDB(refdev.DeviceName_Key, typet11.TypeName_Key, langTags);
									}

									//Update Usecase for Channel count and Fail safe state
									LibraryManagerDA.UpdateUsecasesChannelNo(newses.UsecaseId, 0, string.Empty, 1);

									if(!isSubSys)
									{
										refdev.IsSubsystem = (int)DeviceTypeSubSystem.SS;
										// Maps the current standard code to the combined code: no
										// standard becomes ISO only, and an existing second code
										// becomes ISO plus IEC. For ISO plus IEC only devIsSubsys
										// changes, and the device's own field stays as it was.
										if(refdev.SafetyStandard == (int)Std.None)
										{
											devIsSubsys = (int)Std.ISO;
											refdev.SafetyStandard = (int)Std.ISO;
										}
										else if(refdev.SafetyStandard == (int)Std.IEC)
										{
											devIsSubsys = (int)Std.ISOIEC;
											refdev.SafetyStandard = (int)Std.ISOIEC;
										}
										else if(refdev.SafetyStandard == (int)Std.ISOIEC)
										{
											devIsSubsys = (int)Std.ISOIEC;
										}
									}
									else
									{
										tmpdev.IsSubsystem = (int)DeviceTypeSubSystem.SS;
										if(tmpdev.SafetyStandard == (int)Std.None)
										{
											devIsSubsys = (int)Std.ISO;
											tmpdev.SafetyStandard = (int)Std.ISO;
										}
										else if(tmpdev.SafetyStandard == (int)Std.IEC)
										{
											devIsSubsys = (int)Std.ISOIEC;
											tmpdev.SafetyStandard = (int)Std.ISOIEC;
										}
										else if(tmpdev.SafetyStandard == (int)Std.ISOIEC)
										{
											devIsSubsys = (int)Std.ISOIEC;
										}
									}

									LibraryManagerDA.UpdateDeviceIsSubSystem(newses.DeviceId.ToString(CultureInfo.InvariantCulture)
									   , (int)DeviceTypeSubSystem.SS, devIsSubsys);

								}
							}

							// A fresh TypeTable1 is used for the SIL part, so no PL values carry
							// over into the IEC row.
							typet11 = new TypeTable1();
							typet11.SILCL = getSIL(pfdtype.SILCL);
							// The SIL part runs only when the SILCL value is not the enum's zero
							// member. If both PL and SIL are zero, the use case is never saved.
							if(((int)(pfdtype.SILCL)) != 0)
							{
								if(string.IsNullOrEmpty(typet11.SILCL))
								{
									SCTcommon.WriteLogdata(refdev.DeviceName + " :  " + Localization.Usc + "  : " + newses.UsecaseName + ": " + Localization.SILCLInv);
									newses = null;
									continue;

								}

								//typet1.PFH_d
								if(!(Validate(pfdtype.PFH_d, 2)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.PFHdID + Localization.Err_Invalid);
									newses = null;
									continue;
								}

								typet11.PFHD = SCTcommon.Convertstringtodouble(pfdtype.PFH_d);
								// The range check receives "SIL " plus the level, for example "SIL
								// 2", in place of a PL letter.
								if(!(SCTcommon.Checkrange("PFHd", typet11.PFHD, "SIL " + typet11.SILCL, true)))
								{
									SCTcommon.WriteLogdata("Device : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_IECPFHdOutofrange);
									newses = null;
									continue;
								}
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.PFHdID + Localization.InvlaidDecimaldigits);
								}

								if(!(Validate(pfdtype.TM_T1, 1)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.T1id + Localization.Err_Invalid);
									newses = null;
									continue;
								}

								typet11.T1 = SCTcommon.Convertstringtodouble(pfdtype.TM_T1);
								if(((typet11.T1) < 1.0) || ((typet11.T1) > 99.9))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_T1Invalid);
									newses = null;
									continue;
								}
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.T1id + Localization.InvlaidDecimaldigits);
								}

								// The use case is saved here only when the PL part did not already
								// save it. The split device's id is used when this use case was
								// moved to it.
								if(!isUCAdded)
								{
									newses.DeviceId = isSubSys ? tmpdev.DeviceId : refdev.DeviceId;
									LibraryManagerDA.AddUsecase(newses);
									if((uselanglst != null) && (uselanglst.Count > 0))
									{
										importer.AddLanguageTextToDB(newses.Name_Key, uselanglst);
									}
									if((usedesclst != null) && (usedesclst.Count > 0))
									{
										importer.AddLanguageTextToDB(newses.Description_Key, usedesclst);
									}
								}

								typet11.Category = string.Empty;
								typet11.EffectiveCategory = string.Empty;
								typet11.ISOStandard = false;
								typet11.ISOSubsystemMode = 2;
								typet11.CCFtableISO = string.Empty;
								typet11.CRC = string.Empty;
								typet11.Description = string.Empty;
								typet11.DocFileName = string.Empty;
								typet11.IconFileName = string.Empty;
								typet11.Requirements = string.Empty;
								typet11.TypeName = string.Empty;
								typet11.URLink = string.Empty;
								typet11.Version = string.Empty;
								typet11.CCFtableIEC = string.Empty;
								typet11.PL = string.Empty;
								typet11.UsecaseId = newses.UsecaseId;
								typet11.DeviceId = newses.DeviceId;
								typet11.TypeName = refdev.DeviceName;
								string noofchannels = getCategoryfromxmldata(objusecase.InfoConfig);

								// Channel count comes from the InfoConfig category: "B", "1" and
								// "2" give 1, "3" and "4" give 2, and "-" or an unmapped value
								// gives 0. CAT_3 therefore gives two channels.
								if(noofchannels.Equals("B") || noofchannels.Equals("1") || noofchannels.Equals("2"))
								{
									typet11.ChannelCount = 1;
								}
								else if(noofchannels.Equals("3") || noofchannels.Equals("4"))
								{
									typet11.ChannelCount = 2;
								}
								else
								{
									typet11.ChannelCount = 0;
								}

								// After the SIL row is stored, the standard code becomes IEC when
								// it was none, and ISO plus IEC in every other case.
								if(!string.IsNullOrEmpty(typet11.SILCL) && !typet11.SILCL.Equals("-"))
								{
									//update the default value to the pl argument
									typet11.PL = string.Empty;
									LibraryManagerDA.AddSubSystemTypeTable1(typet11);
									var langTags = new List<string>();
									langTags.Add(selectedlanugauekey);

									if(_lstLibraryLanguages.Count > 1)
									{
										importer.CopyAllLanguageTextToKeyInDB(refdev.DeviceName_Key, typet11.TypeName_Key, langTags);
									}

									//Update Usecase for Channel count and Fail safe state
									LibraryManagerDA.UpdateUsecasesChannelNo(newses.UsecaseId, 0, string.Empty, 1);

									if(!isSubSys)
									{
										refdev.IsSubsystem = (int)DeviceTypeSubSystem.SS;
										if(refdev.SafetyStandard == (int)Std.None)
										{
											refdev.SafetyStandard = (int)Std.IEC;
										}
										else if(refdev.SafetyStandard == (int)Std.ISO)
										{
											refdev.SafetyStandard = (int)Std.ISOIEC;
										}
										else
										{
											refdev.SafetyStandard = (int)Std.ISOIEC;
										}
										LibraryManagerDA.UpdateDeviceIsSubSystem(newses.DeviceId.ToString(CultureInfo.InvariantCulture)
																				 , refdev.IsSubsystem, refdev.SafetyStandard);
									}
									else
									{
										tmpdev.IsSubsystem = (int)DeviceTypeSubSystem.SS;
										if(tmpdev.SafetyStandard == (int)Std.None)
										{
											tmpdev.SafetyStandard = (int)Std.IEC;
										}
										else if(tmpdev.SafetyStandard == (int)Std.ISO)
										{
											tmpdev.SafetyStandard = (int)Std.ISOIEC;
										}
										else
										{
											tmpdev.SafetyStandard = (int)Std.ISOIEC;
										}
										LibraryManagerDA.UpdateDeviceIsSubSystem(newses.DeviceId.ToString(CultureInfo.InvariantCulture)
																				 , tmpdev.IsSubsystem, tmpdev.SafetyStandard);
									}



								}
							}

						}
						else if(objuspara.Item is ParameterDeviceType4)
						{
							ParameterDeviceType4 pfdtype = objuspara.Item as ParameterDeviceType4;
							if(!string.IsNullOrEmpty(pfdtype.Invalidinput))
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + pfdtype.Invalidinput + Localization.Impxml_invaliddata);
								continue;
							}
							TypeTable4 typet44 = new TypeTable4();
							typet44.PL = getPL(pfdtype.PL);
							typet44.SILCL = getSIL(pfdtype.SILCL);
							// Type 4 with both PL and SIL as "-" is imported as an element with a
							// fault exclusion row. Any other combination is imported as a
							// subsystem with TypeTable4 rows.
							if(((typet44.PL.Equals("-"))) && ((typet44.SILCL.Equals("-"))))
							{
								// A device already marked as subsystem by an earlier use case is
								// split with SSDeviceSplit, so the clone's identifier carries the
								// "SS-" prefix even though it receives an element row.
								if(!(refdev.IsSubsystem == (int)DeviceTypeSubSystem.Element || refdev.IsSubsystem == (int)DeviceTypeSubSystem.OnlyDevice))
								{
									if(tmpdev == null)
									{
										//split device
										SSDeviceSplit(refdev, out tmpdev, lstdevnames, newses.UsecaseName);
										if(tmpdev != null)
										{
											if(devLanguageText.NameText.Count > 0) importer.AddLanguageTextToDB(tmpdev.DeviceName_Key, devLanguageText.NameText);
											if((devLanguageText.DescriptionText != null) && (devLanguageText.DescriptionText.Count > 0)) importer.AddLanguageTextToDB(tmpdev.Description_Key, devLanguageText.DescriptionText);
											eledevId = tmpdev.Identifier;
										}
									}
									isSubSys = true;
								}


								TypeTable2 typet22 = new TypeTable2();
								// The use case is saved before T1 is validated. An invalid T1 then
								// only skips the type-table row and the device updates.
								newses.DeviceId = isSubSys ? tmpdev.DeviceId : refdev.DeviceId;
								LibraryManagerDA.AddUsecase(newses);
								if((uselanglst != null) && (uselanglst.Count > 0))
								{
									importer.AddLanguageTextToDB(newses.Name_Key, uselanglst);
								}

								if((usedesclst != null) && (usedesclst.Count > 0))
								{
									importer.AddLanguageTextToDB(newses.Description_Key, usedesclst);
								}
								typet22.UsecaseId = newses.UsecaseId;
								typet22.DeviceId = newses.DeviceId;
								typet22.ISOStandard = true;
								typet22.CRC = string.Empty;
								typet22.DCDescription = string.Empty;
								typet22.DCRange = string.Empty;
								typet22.Description = string.Empty;

								typet22.DocFileName = string.Empty;
								typet22.FaultExclusion = true;
								// The fault exclusion description is this fixed text. It is stored
								// for the selected language through ImportAllLanguageText.
								typet22.FaultExclusionDescription = "Fault exclusion";
								typet22.IconFileName = string.Empty;
								typet22.TypeName = string.Empty;
								typet22.URLink = string.Empty;
								typet22.Version = string.Empty;
								typet22.TypeName = refdev.DeviceName;
								typet22.IECname = refdev.DeviceName;
								typet22.IECdescription = string.Empty;
								if(!(Validate(pfdtype.TM_T1, 1)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.T1id + Localization.Err_Invalid);

									newses = null;
								}
								else
								{
									typet22.T1 = SCTcommon.Convertstringtodouble(pfdtype.TM_T1.ToString());
									if(((typet22.T1) < 1.0) || ((typet22.T1) > 99.9))
									{
										SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_T1Invalid);
										newses = null;
										continue;
									}
									if(!decimalsvalid)
									{
										SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.T1id + Localization.InvlaidDecimaldigits);
									}

									LibraryManagerDA.AddSubSystemElementTypeTable2(typet22);
									var langTags = new List<string>();
									langTags.Add(selectedlanugauekey);

									if(_lstLibraryLanguages.Count > 1)
									{
										importer.CopyAllLanguageTextToKeyInDB(refdev.DeviceName_Key, typet22.TypeName_Key, langTags);
										importer.CopyAllLanguageTextToKeyInDB(refdev.DeviceName_Key, typet22.IECname_Key, langTags);
									}
									Dictionary<Guid, string> fault = new Dictionary<Guid, string>();
									fault.Add(typet22.FaultExclusionDescription_Key, typet22.FaultExclusionDescription);
									importer.ImportAllLanguageText(fault, langTags);

									// The device receiving the use case is marked as an element
									// with the ISO plus IEC code, and the in-memory device follows
									// so later use cases see the new state.
									LibraryManagerDA.UpdateDeviceIsSubSystem(newses.DeviceId.ToString(CultureInfo.InvariantCulture), (int)DeviceTypeSubSystem.Element, (int)Std.ISOIEC);

									//Update Usecase for Channel count and Fail safe state
									LibraryManagerDA.UpdateUsecasesChannelNo(newses.UsecaseId, 0, string.Empty, 2);

									if(isSubSys)
									{
										tmpdev.IsSubsystem = (int)DeviceTypeSubSystem.Element;
									}
									else
									{
										refdev.IsSubsystem = (int)DeviceTypeSubSystem.Element;
									}
								}
							}
							else
							{
								// A device already marked as element is split, and this subsystem
								// use case goes to the "SS-" clone.
								if(!(refdev.IsSubsystem == (int)DeviceTypeSubSystem.SS || refdev.IsSubsystem == (int)DeviceTypeSubSystem.OnlyDevice))
								{
									if(tmpdev == null)
									{
										//split device
										SSDeviceSplit(refdev, out tmpdev, lstdevnames, newses.UsecaseName);
										if(tmpdev != null)
										{
											if(devLanguageText.NameText.Count > 0) importer.AddLanguageTextToDB(tmpdev.DeviceName_Key, devLanguageText.NameText);
											if((devLanguageText.DescriptionText != null) && (devLanguageText.DescriptionText.Count > 0)) importer.AddLanguageTextToDB(tmpdev.Description_Key, devLanguageText.DescriptionText);
											eledevId = tmpdev.Identifier;
										}
									}
									isSubSys = true;
								}

								// An unmapped PL value discards the use case, while "-" passes and
								// simply produces no ISO row.
								if(string.IsNullOrEmpty(typet44.PL))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_PLOutofrange);
									newses = null; continue;
								}
								if(!(Validate(pfdtype.TM_T1, 1)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Tmid + Localization.Err_Invalid);
									newses = null; continue;
								}
								typet44.TM = SCTcommon.Convertstringtodouble(pfdtype.TM_T1.ToString());
								if(((typet44.TM) < 1.0) || ((typet44.TM) > 99.9))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_TMOutofrange);
									newses = null; continue;
								}
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.Tmid + Localization.InvlaidDecimaldigits);
								}

								if(isSubSys)
								{
									newses.DeviceId = tmpdev.DeviceId;
								}
								// The use case is saved before the SIL part, so a SIL failure
								// below leaves the use case and any ISO row in place.
								LibraryManagerDA.AddUsecase(newses);
								if((uselanglst != null) && (uselanglst.Count > 0))
								{
									importer.AddLanguageTextToDB(newses.Name_Key, uselanglst);
								}
								if((usedesclst != null) && (usedesclst.Count > 0))
								{
									importer.AddLanguageTextToDB(newses.Description_Key, usedesclst);
								}
								typet44.UsecaseId = newses.UsecaseId;
								typet44.DeviceId = newses.DeviceId;
								typet44.FaultExclusion = true;
								typet44.CRC = string.Empty; typet44.Description = string.Empty;
								typet44.DocFileName = string.Empty;
								typet44.FaultExclusionDescription = "Fault exclusion";
								typet44.TypeName = string.Empty;
								typet44.URLink = string.Empty;
								typet44.Version = string.Empty;
								typet44.SILCL = string.Empty;
								typet44.IconFileName = string.Empty;
								typet44.ISOStandard = true;
								typet44.TypeName = refdev.DeviceName;
								// The ISO row is written only for a real PL letter. Its standard
								// mapping is none to ISO, IEC to ISO plus IEC, and anything else
								// to ISO plus IEC.
								if(!string.IsNullOrEmpty(typet44.PL) && !typet44.PL.Equals("-"))
								{
									LibraryManagerDA.AddSubSystemTypeTable4(typet44);
									var langTags = new List<string>();
									langTags.Add(selectedlanugauekey);

									if(_lstLibraryLanguages.Count > 1)
									{
										importer.CopyAllLanguageTextToKeyInDB(refdev.DeviceName_Key, typet44.TypeName_Key, langTags);
									}

									Dictionary<Guid, string> fault = new Dictionary<Guid, string>();
									fault.Add(typet44.FaultExclusionDescription_Key, typet44.FaultExclusionDescription);
									importer.ImportAllLanguageText(fault, langTags);

									LibraryManagerDA.UpdateUsecasesChannelNo(newses.UsecaseId, 0, string.Empty, 4);

									if(!isSubSys)
									{
										refdev.IsSubsystem = (int)DeviceTypeSubSystem.SS;
										if(refdev.SafetyStandard == (int)Std.None)
										{
											refdev.SafetyStandard = (int)Std.ISO;
										}
										else if(refdev.SafetyStandard == (int)Std.IEC)
										{
											refdev.SafetyStandard = (int)Std.ISOIEC;
										}
										else
										{
											refdev.SafetyStandard = (int)Std.ISOIEC;
										}
									}
									else
									{
										tmpdev.IsSubsystem = (int)DeviceTypeSubSystem.SS;
										if(tmpdev.SafetyStandard == (int)Std.None)
										{
											tmpdev.SafetyStandard = (int)Std.ISO;
										}
										else if(tmpdev.SafetyStandard == (int)Std.IEC)
										{
											tmpdev.SafetyStandard = (int)Std.ISOIEC;
										}
										else
										{
											tmpdev.SafetyStandard = (int)Std.ISOIEC;
										}
									}

									// The standard code is taken from whichever device, the split
									// clone or the original, received the use case.
									LibraryManagerDA.UpdateDeviceIsSubSystem(newses.DeviceId.ToString(CultureInfo.InvariantCulture), (int)DeviceTypeSubSystem.SS, isSubSys ? tmpdev.SafetyStandard : refdev.SafetyStandard);
								}

								// The same typet44 object is reused for the SIL row. Its ids carry
								// over, and its PL and ISO flag are reset before it is added again
								// as a second row.
								typet44.SILCL = getSIL(pfdtype.SILCL);
								if(((int)(pfdtype.SILCL)) != 0)
								{
									if(string.IsNullOrEmpty(typet44.SILCL))
									{
										SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.Impxml_SILLOutofrange);
										newses = null;
									}
									else if(!(Validate(pfdtype.TM_T1, 1)))
									{
										SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Tmid + Localization.Err_Invalid);
										newses = null;
									}
									else
									{
										typet44.T1 = SCTcommon.Convertstringtodouble(pfdtype.TM_T1.ToString());
										if(((typet44.T1) < 1.0) || ((typet44.T1) > 99.9))
										{
											SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_T1Invalid);
											newses = null;
											continue;
										}
										if(!decimalsvalid)
										{
											SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.Tmid + Localization.InvlaidDecimaldigits);
										}

										// The standard mapping for the SIL row mirrors the type 1
										// SIL part: none to IEC, every other value to ISO plus
										// IEC.
										typet44.ISOStandard = false;
										string noofchannels = getCategoryfromxmldata(objusecase.InfoConfig);
										if(noofchannels.Equals("B") || noofchannels.Equals("1") || noofchannels.Equals("2"))
										{
											typet44.ChannelCount = 1;
										}
										else if(noofchannels.Equals("3") || noofchannels.Equals("4"))
										{
											typet44.ChannelCount = 2;
										}
										else
										{
											typet44.ChannelCount = 0;
										}

										if(!string.IsNullOrEmpty(typet44.SILCL) && !typet44.SILCL.Equals("-"))
										{
											typet44.PL = string.Empty;
											LibraryManagerDA.AddSubSystemTypeTable4(typet44);

											LibraryManagerDA.UpdateUsecasesChannelNo(newses.UsecaseId, 0, string.Empty, 4);

											if(!isSubSys)
											{
												refdev.IsSubsystem = (int)DeviceTypeSubSystem.SS;
												if(refdev.SafetyStandard == (int)Std.None)
												{
													refdev.SafetyStandard = (int)Std.IEC;
												}
												else if(refdev.SafetyStandard == (int)Std.ISO)
												{
													refdev.SafetyStandard = (int)Std.ISOIEC;
												}
												else
												{
													refdev.SafetyStandard = (int)Std.ISOIEC;
												}
												LibraryManagerDA.UpdateDeviceIsSubSystem(newses.DeviceId.ToString(CultureInfo.InvariantCulture), refdev.IsSubsystem, refdev.SafetyStandard);
											}
											else
											{
												tmpdev.IsSubsystem = (int)DeviceTypeSubSystem.SS;
												if(tmpdev.SafetyStandard == (int)Std.None)
												{
													tmpdev.SafetyStandard = (int)Std.IEC;
												}
												else if(tmpdev.SafetyStandard == (int)Std.ISO)
												{
													tmpdev.SafetyStandard = (int)Std.ISOIEC;
												}
												else
												{
													tmpdev.SafetyStandard = (int)Std.ISOIEC;
												}
												LibraryManagerDA.UpdateDeviceIsSubSystem(newses.DeviceId.ToString(CultureInfo.InvariantCulture), tmpdev.IsSubsystem, tmpdev.SafetyStandard);
											}
										}
									}
								}

							}
						}
						else if(objuspara.Item is ParameterDeviceType2)
						{
							// A device already marked as subsystem is split with SEDeviceSplit,
							// and this element use case goes to the "SE-" clone.
							if(!(refdev.IsSubsystem == (int)DeviceTypeSubSystem.Element || refdev.IsSubsystem == (int)DeviceTypeSubSystem.OnlyDevice))
							{
								if(tmpdev == null)
								{
									//split device
									SEDeviceSplit(refdev, out tmpdev, lstdevnames, newses.UsecaseName);
									if(tmpdev != null)
									{
										if(devLanguageText.NameText.Count > 0) importer.AddLanguageTextToDB(tmpdev.DeviceName_Key, devLanguageText.NameText);
										if((devLanguageText.DescriptionText != null) && (devLanguageText.DescriptionText.Count > 0)) importer.AddLanguageTextToDB(tmpdev.Description_Key, devLanguageText.DescriptionText);
										eledevId = tmpdev.Identifier;
									}
								}

								isSubSys = true;
							}

							if(!(objuspara.Item is ParameterDeviceType2) || ((objuspara.Item as ParameterDeviceType2).Item) == null)
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + " : " + Localization.Impxl_WrongDevtype);
								newses = null;
								continue;
							}
							ParameterDeviceType2 pfdtype = objuspara.Item as ParameterDeviceType2;
							TypeTable2 typet22 = new TypeTable2();

							// The "RDFempty" marker is tolerated, because the use case is then
							// imported with RDF 100. Any other marker discards the use case
							// without clearing newses.
							if(!string.IsNullOrEmpty(pfdtype.Invalidinput) && !pfdtype.Invalidinput.Equals("RDFempty"))
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + pfdtype.Invalidinput + Localization.Impxml_invaliddata);
								continue;
							}

							if(!(Validate(pfdtype.TM_T1, 1)))
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.T1id + Localization.Err_Invalid);
								newses = null;
								continue;
							}
							typet22.T1 = SCTcommon.Convertstringtodouble(pfdtype.TM_T1);
							if(((typet22.T1) < 1.0) || ((typet22.T1) > 99.9))
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_T1Invalid);
								newses = null;
								continue;
							}
							if(!decimalsvalid)
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.T1id + Localization.InvlaidDecimaldigits);
							}

							//RDF is an optional attribute.Assuming rdf value as 100.
							//the RDF value should be between 1 and 100
							if(!pfdtype.Invalidinput.Equals("RDFempty") && pfdtype.RDFSpecified)
							{
								if(!(Validate(pfdtype.RDF.ToString(), 0)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.RDFid + Localization.Err_Invalid);
									newses = null;
									continue;
								}
								typet22.RDF = SCTcommon.Convertstringtodouble(pfdtype.RDF.ToString());
								if(((typet22.RDF) < 1.0) || ((typet22.RDF) > 100.0))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + " : " + Localization.Impxml_RDFOutofrange);
									newses = null;
									continue;
								}
							}
							else
							{
								typet22.RDF = 100.0;
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : " + Localization.Impxml_RDFSet100);
							}

							// Exactly one reliability value is given, and the others are derived
							// from it with RDF as a percentage. An unknown choice leaves all four
							// values unset, and the use case is still saved.
							switch(pfdtype.ItemElementName)
							{
							case ItemChoiceType.MTTF:
								if(!(Validate(pfdtype.Item, 1)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.MTTFid + Localization.Err_Invalid);
									newses = null; continue;
								}
								typet22.MTTF = SCTcommon.Convertstringtodouble(pfdtype.Item);
								if(((typet22.MTTF) < 1.0) || ((typet22.MTTF) > 9.9999999e6))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_MTTFoutofrange);
									newses = null; continue;
								}
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.MTTFid + Localization.InvlaidDecimaldigits);
								}

								// With MTTF 50 and RDF 50, MTTFd is 50 / 0.5 = 100, LambdaD is 1 /
								// (8760 × 100) ≈ 1.14e-6, and Lambda is LambdaD / 0.5 ≈ 2.28e-6.
								typet22.MTTFd = typet22.MTTF / (typet22.RDF / 100);
								typet22.LambdaD = 1 / (8760 * typet22.MTTFd);

								typet22.Lambda = typet22.LambdaD / (typet22.RDF / 100);
								break;
							case ItemChoiceType.MTBF:
								if(!(Validate(pfdtype.Item, 1)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.MTBFid + Localization.Err_Invalid);
									newses = null; continue;
								}
								typet22.MTBF = SCTcommon.Convertstringtodouble(pfdtype.Item);
								if(((typet22.MTBF) < 1.0) || ((typet22.MTBF) > 9.9999999e6))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_MTTFoutofrange);
									newses = null; continue;
								}
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.MTBFid + Localization.InvlaidDecimaldigits);
								}

								// MTBF is taken over as MTTF, and a log line records that MTBF was
								// given. The MTTFd formula then runs twice with the same result.
								typet22.MTTF = typet22.MTBF;
								typet22.MTTFd = typet22.MTTF / (typet22.RDF / 100);

								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : " + Localization.Impxml_MTBFgiven);

								typet22.MTTFd = typet22.MTTF / (typet22.RDF / 100);
								typet22.LambdaD = 1 / (8760 * typet22.MTTFd);

								typet22.Lambda = typet22.LambdaD / (typet22.RDF / 100);

								break;
							case ItemChoiceType.MTTF_d:
								if(!(Validate(pfdtype.Item, 1)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.MTTF_did + Localization.Err_Invalid);
									newses = null; continue;
								}
								// MTTFd accepts 3 to 9.9999999e6. With MTTFd 100 and RDF 50, MTTF
								// becomes 100 × 0.5 = 50, and LambdaD and Lambda are calculated at
								// float precision.
								typet22.MTTFd = SCTcommon.Convertstringtodouble(pfdtype.Item);
								if(((typet22.MTTFd) < 3.0) || ((typet22.MTTFd) > 9.9999999e6))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_MTTFdOutofrange);
									newses = null; continue;
								}
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.MTTFdid + Localization.InvlaidDecimaldigits);
								}
								typet22.MTTF = typet22.MTTFd * (typet22.RDF / 100);

								typet22.LambdaD = (float)(1 / (8760 * typet22.MTTFd));

								typet22.Lambda = (float)typet22.LambdaD / (typet22.RDF / 100);
								break;
							case ItemChoiceType.Lambda_d:
								//check the range for Lambda when the value is passed by the user
								if(!(Validate(pfdtype.Item, 0)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.λdid + Localization.Err_Invalid);
									newses = null; continue;
								}
								// Validate with zero digits only checks that the value parses, so
								// there is no decimal warning for lambda. The accepted range is
								// 1e-15 to 0.000999 inclusive.
								typet22.LambdaD = SCTcommon.Convertstringtodouble(pfdtype.Item);
								if(((typet22.LambdaD) < (1.0E-15)) || ((typet22.LambdaD) > (0.000999)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_λdOutofrange);
									newses = null; continue;
								}
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.λdid + Localization.InvlaidDecimaldigits);
								}
								// With λd 1e-6 and RDF 100, Lambda is 1e-6, MTTFd is 1 / (8760 ×
								// 1e-6) ≈ 114.16, and MTTF is the same, because RDF / 100 is 1.
								typet22.Lambda = typet22.LambdaD / (typet22.RDF / 100);

								typet22.MTTFd = 1 / (8760 * typet22.LambdaD);
								typet22.MTTF = typet22.MTTFd * (typet22.RDF / 100);
								break;
							}

							if(isSubSys)
							{
								newses.DeviceId = tmpdev.DeviceId;
							}
							// The use case is saved before the second T1 check. That check repeats
							// the validation that already passed above.
							LibraryManagerDA.AddUsecase(newses);
							if((uselanglst != null) && (uselanglst.Count > 0))
							{
								importer.AddLanguageTextToDB(newses.Name_Key, uselanglst);
							}
							if((usedesclst != null) && (usedesclst.Count > 0))
							{
								importer.AddLanguageTextToDB(newses.Description_Key, usedesclst);
							}
							typet22.UsecaseId = newses.UsecaseId;
							typet22.DeviceId = newses.DeviceId;

							typet22.ISOStandard = true;
							typet22.CRC = string.Empty;
							typet22.DCDescription = string.Empty;
							typet22.DCRange = string.Empty;
							typet22.Description = string.Empty;

							typet22.DocFileName = string.Empty;
							typet22.FaultExclusionDescription = string.Empty;
							typet22.IconFileName = string.Empty;
							typet22.TypeName = string.Empty;
							typet22.URLink = string.Empty;
							typet22.Version = string.Empty;
							typet22.FaultExclusionDescription = string.Empty;

							typet22.TypeName = refdev.DeviceName;
							typet22.IECname = refdev.DeviceName;
							typet22.IECdescription = string.Empty;
							if(!(Validate(pfdtype.TM_T1, 1)))
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.T1id + Localization.Err_Invalid);
								newses = null;

							}
							else
							{
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.T1id + Localization.InvlaidDecimaldigits);
								}

								LibraryManagerDA.AddSubSystemElementTypeTable2(typet22);
								var langTags = new List<string>();
								langTags.Add(selectedlanugauekey);

								if(_lstLibraryLanguages.Count > 1)
								{
									importer.CopyAllLanguageTextToKeyInDB(refdev.DeviceName_Key, typet22.TypeName_Key, langTags);
									importer.CopyAllLanguageTextToKeyInDB(refdev.DeviceName_Key, typet22.IECname_Key, langTags);
								}
								// The receiving device is marked as an element with the ISO plus
								// IEC code, and the usage channel argument is 2.
								LibraryManagerDA.UpdateDeviceIsSubSystem(newses.DeviceId.ToString(),
																		 (int)(DeviceTypeSubSystem.Element), (int)(Std.ISOIEC));
								LibraryManagerDA.UpdateUsecasesChannelNo(newses.UsecaseId, 0, string.Empty, 2);
								if(!isSubSys)
								{
									refdev.IsSubsystem = (int)(DeviceTypeSubSystem.Element);
								}
								else
								{
									tmpdev.IsSubsystem = (int)(DeviceTypeSubSystem.Element);
								}
							}
						}
						else if(objuspara.Item is ParameterDeviceType3)
						{
							// Type 3 follows the same split rule as type 2, with an "SE-" clone
							// when the device is already a subsystem.
							if(!(refdev.IsSubsystem == (int)DeviceTypeSubSystem.Element || refdev.IsSubsystem == (int)DeviceTypeSubSystem.OnlyDevice))
							{
								if(tmpdev == null)
								{
									//split device
									SEDeviceSplit(refdev, out tmpdev, lstdevnames, newses.UsecaseName);
									if(tmpdev != null)
									{
										if(devLanguageText.NameText.Count > 0) importer.AddLanguageTextToDB(tmpdev.DeviceName_Key, devLanguageText.NameText);
										if((devLanguageText.DescriptionText != null) && (devLanguageText.DescriptionText.Count > 0)) importer.AddLanguageTextToDB(tmpdev.Description_Key, devLanguageText.DescriptionText);
										eledevId = tmpdev.Identifier;
									}

								}
								isSubSys = true;
							}

							if(!(objuspara.Item is ParameterDeviceType3) || ((objuspara.Item as ParameterDeviceType3).Item) == null)
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + " : " + Localization.Impxl_WrongDevtype);
								newses = null;
								continue;
							}
							ParameterDeviceType3 pfdtype = objuspara.Item as ParameterDeviceType3;
							TypeTable3 typet33 = new TypeTable3();
							// RDF defaults to 100 when the marker says "RDFempty" or RDF is not
							// specified. In that case other invalid-input markers are not checked,
							// and in the other case they skip the use case.
							if(pfdtype.Invalidinput.Equals("RDFempty") || !pfdtype.RDFSpecified)
							{
								typet33.RDF = 100.0;
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : " + Localization.Impxml_RDFSet100);
							}
							else
							{
								if(!string.IsNullOrEmpty(pfdtype.Invalidinput))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + pfdtype.Invalidinput + Localization.Impxml_invaliddata);
									continue;
								}



								if(!(Validate(pfdtype.RDF.ToString(), 0)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.RDFid + Localization.Err_Invalid);
									newses = null;
									continue;
								}
								typet33.RDF = SCTcommon.Convertstringtodouble(pfdtype.RDF.ToString());
								if(((typet33.RDF) < 1.0) || ((typet33.RDF) > 100.0))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + " : " + Localization.Impxml_RDFOutofrange);
									newses = null;
									continue;
								}
							}
							// B10 and B10d both accept 0.01 to 9.99e9, and both pass the format
							// rules of validateB10d first.
							switch(pfdtype.ItemElementName)
							{
							case ItemChoiceType1.B10:
								if(!(validateB10d(pfdtype.Item)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.B10id + Localization.Err_Invalid);
									newses = null; continue;
								}
								typet33.B10 = SCTcommon.Convertstringtodouble(pfdtype.Item);
								if(((typet33.B10) < (1.0E-2)) || ((typet33.B10) > (9.99E09)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.B10id + Localization.Err_Outofrange);
									newses = null; continue;
								}
								//Check for maximum allowed decimal digits in input provided
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.B10id + Localization.InvlaidDecimaldigits);
								}



								// B10d is B10 divided by RDF as a fraction, so B10 2e6 with RDF 50
								// gives 4e6. When B10d is given directly, B10 is not derived.
								typet33.B10d = typet33.B10 / (typet33.RDF / 100);
								break;
							case ItemChoiceType1.B10d:
								if(!(validateB10d(pfdtype.Item)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.B10did + Localization.Err_Invalid);
									newses = null; continue;
								}

								typet33.B10d = SCTcommon.Convertstringtodouble(pfdtype.Item);
								// CheckRange for the given range
								if(((typet33.B10d) < (1.0E-2)) || ((typet33.B10d) > (9.99E09)))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.B10did + Localization.Err_Outofrange);
									newses = null; continue;
								}


								//Check for maximum allowed decimal digits in input provided
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.B10did + Localization.InvlaidDecimaldigits);
								}
								break;
							}

							if(isSubSys)
							{
								newses.DeviceId = tmpdev.DeviceId;
							}
							LibraryManagerDA.AddUsecase(newses);
							if((uselanglst != null) && (uselanglst.Count > 0))
							{
								importer.AddLanguageTextToDB(newses.Name_Key, uselanglst);
							}
							if((usedesclst != null) && (usedesclst.Count > 0))
							{
								importer.AddLanguageTextToDB(newses.Description_Key, usedesclst);
							}
							typet33.UsecaseId = newses.UsecaseId;
							typet33.DeviceId = newses.DeviceId;
							typet33.ISOStandard = true;

							// T1 is validated after the use case is saved, so a T1 failure leaves
							// the use case without a TypeTable3 row.
							if(!(Validate(pfdtype.TM_T1, 1)))
							{
								SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.T1id + Localization.Err_Invalid);
								newses = null;
							}
							else
							{
								typet33.T1 = SCTcommon.Convertstringtodouble(pfdtype.TM_T1);
								if(((typet33.T1) < 1.0) || ((typet33.T1) > 99.9))
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " :  : " + Localization.Expxml_ucdiscard + ": " + Localization.Impxml_T1Invalid);
									newses = null;
									continue;
								}
								if(!decimalsvalid)
								{
									SCTcommon.WriteLogdata(Localization.devID + " : " + refdev.DeviceName + " , " + refdev.Identifier + " : " + Localization.Impxl_uc + " : " + newses.UsecaseName + " : : " + Localization.T1id + Localization.InvlaidDecimaldigits);
								}
								typet33.CRC = string.Empty;
								typet33.DCDescription = string.Empty;
								typet33.DCRange = string.Empty;
								typet33.Description = string.Empty;
								typet33.DocFileName = string.Empty;
								typet33.IconFileName = string.Empty;
								typet33.TypeName = refdev.DeviceName;
								typet33.IECname = refdev.DeviceName;
								typet33.IECdescription = string.Empty;
								typet33.URLink = string.Empty;
								typet33.Version = string.Empty;

								typet33.TypeName = refdev.DeviceName;

								// The element row is stored, the device is marked as an element
								// with the ISO plus IEC code, and the usage channel argument is 3.
								LibraryManagerDA.AddSubSystemElementTypeTable3(typet33);

								var langTags = new List<string>();

								langTags.Add(selectedlanugauekey);

								if(_lstLibraryLanguages.Count > 1)
								{
									importer.CopyAllLanguageTextToKeyInDB(refdev.DeviceName_Key, typet33.TypeName_Key, langTags);
								}
								LibraryManagerDA.UpdateDeviceIsSubSystem(newses.DeviceId.ToString(), (int)(DeviceTypeSubSystem.Element), (int)(Std.ISOIEC));
								LibraryManagerDA.UpdateUsecasesChannelNo(newses.UsecaseId, 0, string.Empty, 3);
								if(!isSubSys)
								{
									refdev.IsSubsystem = (int)(DeviceTypeSubSystem.Element);
								}
								else
								{
									tmpdev.IsSubsystem = (int)(DeviceTypeSubSystem.Element);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks the written format of a B10 or B10d value. The result says whether the format is
		/// acceptable, and decimalsvalid carries the decimals warning.
		/// </summary>
		private bool validateB10d(string b10d)
		{
			try
			{
				decimalsvalid = true;
				// With an exponent, at most one digit may precede the separator. "2.5E6" and "2E6"
				// pass, "25.0E5" fails, and "2.555E6" passes but clears decimalsvalid because
				// three digits follow the separator.
				if(b10d.Contains("e") || b10d.Contains("E"))
				{
					int lengthunit=0;
					if(b10d.Contains("."))
					{
						lengthunit = b10d.Substring(0, b10d.IndexOf(".")).Length;
					}
					else if(b10d.Contains(","))
					{
						lengthunit = b10d.Substring(0, b10d.IndexOf(",")).Length;
					}
					if(lengthunit > 1)
					{
						return false;
					}
					int length=0;
					if(b10d.Contains("."))
					{
						length = b10d.Substring(b10d.IndexOf(".") + 1, b10d.IndexOf("e", StringComparison.OrdinalIgnoreCase) - b10d.IndexOf(".") - 1).Length;
					}
					else if(b10d.Contains(","))
					{
						length = b10d.Substring(b10d.IndexOf(",") + 1, b10d.IndexOf("e", StringComparison.OrdinalIgnoreCase) - b10d.IndexOf(",") - 1).Length;
					}
					if(length > 2)
					{
						decimalsvalid=false; //FVSSPIII-61						
					}
				}
				else if(b10d.Contains(".") || b10d.Contains(","))
				{
					// Without an exponent, any '.' or ',' rejects the value, so "200000" passes
					// and "2.5" fails.
					return false;
				}
				return true;

			}
			catch
			{
				// Any exception, for example a null value or an exponent mark placed before the
				// separator, makes the value invalid.
				return false;
			}
		}

		/// <summary>
		/// Method to import the icons and the attachments of the manufacturer and its devices
		/// </summary>
		private static void importAttachmentsandicons(ObservableCollection<Device> devlist, string filename, Manufacturer manufacture, VDMALanguageTextParser languageText, LanguageTextImporter importer, IDictionary<string, DeviceDocFile> mapDocFileName, string activeLangCode)
		{
			// The source folder is the import file's full path with ".xml" removed, so
			// "D:\lib\abc.xml" gives "D:\lib\abc". Only the all-lower or all-upper spelling is
			// recognised; other spellings leave the path unchanged.
			string targname = ".xml";
			if(filename.EndsWith(".XML"))
			{
				targname = ".XML";
			}
			string ZIPSSourcepath = Path.GetFullPath(filename).Replace(targname, "");
			try
			{
				if(!string.IsNullOrEmpty(manufacture.IconFileName))
				{
					// ImportIcons returns "invalidsize" for an oversized icon or an empty string
					// on failure. Both are logged, and the manufacturer is updated with the result
					// either way.
					manufacture.IconFileName = SCTcommon.ImportIcons(ZIPSSourcepath, manufacture.IconFileName, (manufacture.ManufaturerId).ToString(CultureInfo.InvariantCulture) + @"\", LibraryManagerDA.LibraryFileName, true, false);
					if(manufacture.IconFileName.Equals("invalidsize"))
					{
						SCTcommon.WriteLogdata(Localization.Manu + manufacture.ManufacturerName + " " + Localization.Impxml_Iconimpfail + Localization.IconSizeLarge);
						manufacture.IconFileName = string.Empty;
					}
					else if(string.IsNullOrEmpty(manufacture.IconFileName))
					{
						SCTcommon.WriteLogdata(Localization.Manu + manufacture.ManufacturerName + " " + Localization.Impxml_Iconimpfail);
					}
					LibraryManagerDA.UpdateManufacturer(manufacture);
				}
			}
			catch
			{
				SCTcommon.WriteLogdata(Localization.Manu + manufacture.ManufacturerName + " " + Localization.Impxml_Iconimpfail);
			}

			if(devlist == null)
			{
				return;
			}
			// Each device's icon goes under the manufacturer id and device id folder. Its document
			// files go one level deeper, under the language code.
			for(int i = 0; i < devlist.Count; i++)
			{
				Device dev = devlist[i];
				try
				{
					if(!string.IsNullOrEmpty(dev.IconFileName))
					{
						dev.IconFileName = SCTcommon.ImportIcons(ZIPSSourcepath, dev.IconFileName, (manufacture.ManufaturerId).ToString(CultureInfo.InvariantCulture) + @"\" + dev.DeviceId + @"\", LibraryManagerDA.LibraryFileName, true, false);
						if(dev.IconFileName.Equals("invalidsize"))
						{
							SCTcommon.WriteLogdata(Localization.devID + dev.DeviceName + ", " + dev.Identifier + " : " + Localization.Impxml_Iconimpfail + Localization.IconSizeLarge);
							dev.IconFileName = string.Empty;
						}
						else if(string.IsNullOrEmpty(dev.IconFileName))
						{
							SCTcommon.WriteLogdata(Localization.devID + dev.DeviceName + ", " + dev.Identifier + " : " + Localization.Impxml_Iconimpfail);
						}
					}
					string devlangDocname = string.Empty;
					LibraryManagerDA.UpdateDeviceIconandAttachments(dev);
					DeviceDocFile langdocfile = null;
					// Devices without an entry in the document map are skipped after their icon
					// update.
					if(!(mapDocFileName.TryGetValue(dev.Identifier, out langdocfile)))
					{
						continue;
					}
					
					Dictionary<string, string> malformedUrls = new Dictionary<string, string>();
					if(langdocfile.MapDocFileNames != null) {
					foreach(KeyValuePair<string, string> keyval in langdocfile.MapDocFileNames)
						{
						devlangDocname = keyval.Value;
						if(devlangDocname != null)
						{
							string newdocname = SCTcommon.CopyAttachements(filename, devlangDocname,
								(manufacture.ManufaturerId).ToString(CultureInfo.InvariantCulture) + @"\" + dev.DeviceId + @"\" + keyval.Key + @"\", LibraryManagerDA.LibraryFileName);
							// The active language's text is updated in place and other languages
							// are added. A copy that returns empty is collected as a URL instead.
							if(!string.IsNullOrEmpty(newdocname))
							{
									if(string.Compare(keyval.Key, activeLangCode, StringComparison.InvariantCultureIgnoreCase) == 0)
									{
										importer.UpdateLanguageText(dev.DocFileName_Key, keyval.Key, newdocname);
									}
									else
									{
										importer.AddLanguageText(dev.DocFileName_Key, keyval.Key, newdocname);
									}
							}
							else
							{
									// Document names that could not be copied are stored as
									// serialized URL entries under the device's URI key, using the
									// same update-or-add rule per language.
									malformedUrls.Add(keyval.Key, devlangDocname);
							}
						}
					}

						if(malformedUrls.Count > 0)
						{
							foreach(KeyValuePair<string, string> malTuple in malformedUrls)
							{
								if(string.Compare(malTuple.Key, activeLangCode, StringComparison.InvariantCultureIgnoreCase) == 0) {
									URLs tempUrl = new URLs();
									tempUrl.URL = malTuple.Value;
									string urlTosaved = LibraryManagerAttachmentHelper.SerializeUrls(new Collection<URLs>() { tempUrl });
									importer.UpdateLanguageText(dev.Uri_Key, malTuple.Key, urlTosaved);
								}
								else {
									URLs tempUrl = new URLs();
									tempUrl.URL = malTuple.Value;
									string urlTosaved = LibraryManagerAttachmentHelper.SerializeUrls(new Collection<URLs>() { tempUrl });
									importer.AddLanguageText(dev.Uri_Key, malTuple.Key, urlTosaved);
								}
							}
						}
					}
				}
				catch
				{
					SCTcommon.WriteLogdata(Localization.devID + dev.DeviceName + ", " + dev.Identifier + " " + Localization.Impxml_Iconimpfail);
				}
			}
		}

		/// <summary>
		/// Method to split the subsystem device
		/// </summary>
		/// <param name="dev">device will be spilt</param>
		/// <param name="tmpDev">temperory device added</param>
		/// <param name="lstdevnames">existing device list</param> 
		private static void SSDeviceSplit(Device dev, out Device tmpDev, List<string> lstdevnames, string ucname)
		{
			// The clone gets "SS-" prefixed until its identifier is not in lstdevnames, so "D1"
			// with "SS-D1" already taken becomes "SS-SS-D1". It is stored as a new plain device,
			// and its identifier is added to the list.
			tmpDev = dev.Clone() as Device;
			string strdevname = string.Empty;
			var identifier = tmpDev.Identifier;
			do
			{
				identifier = "SS-" + identifier;
				strdevname = (lstdevnames.Where(n => n.Equals(identifier).Equals(true))).FirstOrDefault();
			}
			while(!string.IsNullOrEmpty(strdevname));
			tmpDev.IsSubsystem = (int)(DeviceTypeSubSystem.OnlyDevice);
			tmpDev.Identifier = identifier;
			tmpDev.DeviceId = Int32.Parse(LibraryManagerDA.AddDevice(tmpDev), CultureInfo.InvariantCulture);

			lstdevnames.Add(tmpDev.Identifier);
			SCTcommon.WriteLogdata(Localization.devID + dev.DeviceName + ", " + dev.Identifier +Localization.Usc + "  : " + ucname + " :  " + Localization.SubUscMovTo + " " + tmpDev.Identifier);
		}

		/// <summary>
		/// Method to split the elementary subsystem device
		/// </summary>
		/// <param name="dev">device will be spilt</param>
		/// <param name="tmpDev">temperory device added</param>
		/// <param name="lstdevnames">existing device list</param>  
		private static void SEDeviceSplit(Device dev, out Device tmpDev, List<string> lstdevnames, string ucname)
		{
			// Same as SSDeviceSplit but with the "SE-" prefix, and the clone is stored with
			// element status.
			tmpDev = dev.Clone() as Device;
			string strdevname = string.Empty;
			string identifier = tmpDev.Identifier;
			do
			{
				identifier = "SE-" + identifier;
				strdevname = (lstdevnames.Where(n => n.Equals(identifier).Equals(true))).FirstOrDefault();
			}
			while(!string.IsNullOrEmpty(strdevname));
			tmpDev.IsSubsystem = (int)(DeviceTypeSubSystem.Element);
			tmpDev.Identifier = identifier;
			tmpDev.DeviceId = Int32.Parse(LibraryManagerDA.AddDevice(tmpDev), CultureInfo.InvariantCulture);

			lstdevnames.Add(tmpDev.Identifier);
			SCTcommon.WriteLogdata(Localization.devID + dev.DeviceName + ", " + dev.Identifier + Localization.Usc + "  : " + ucname + " :  " + Localization.EleUscMovTo + " " + tmpDev.Identifier);
		}

		/// <summary>
		/// Returns the file name relative to the source folder, without root, drive or dot-only segments
		/// </summary>
		private static string GetRelativeFileName(string name)
		{
			// Splits on both slash kinds and drops empty segments, segments made only of dots or
			// spaces, and segments containing ':'. "C:\icons\..\a.png" becomes "icons\a.png".
			var parts = name.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries)
				.Where(p => p.Trim().Trim('.').Length > 0 && p.IndexOf(':') < 0);
			return string.Join("\\", parts);
		}

		private static string getCategoryfromxmldata(InfoConfig config)
		{
			// Each category maps to one character, and not applicable maps to "-". Unmapped values
			// give an empty string, which the channel-count logic treats as zero channels.
			switch(config)
			{
			case InfoConfig.CAT_1:
				return "1";
			case InfoConfig.CAT_2:
				return "2";
			case InfoConfig.CAT_3:
				return "3";
			case InfoConfig.CAT_4:
				return "4";
			case InfoConfig.CAT_B:
				return "B";
			case InfoConfig.CAT_na:
				return "-";
			}
			return string.Empty;
		}

		/// <summary>
		/// Looks up the selected language's text for a key in implangtype. Missing entries or
		/// values return an empty string. A key like "Infos" enters the text branch but matches no
		/// case, so it also returns empty.
		/// </summary>
		private string getText(tKey keyvalue, string langtypekey)
		{
			LanguageNameType[] LanguageTextNamelst = null;
			if((keyvalue == null) || (langtypekey == null))
			{
				return string.Empty;
			}

			// "Docfiles" searches the URL list, while "Description" and "Info" search the text
			// lists. Every other key searches the name lists chosen below.
			if(langtypekey.Equals("Docfiles"))
			{
				LanguageUrlType[] LanguageUrllst = implangtype.DocFiles;
				if(LanguageUrllst != null)
				{
					LanguageUrlType lname = (LanguageUrllst).Where(doc => doc.Key.Equals(keyvalue.Key)).FirstOrDefault();
					if(lname == null)
					{
						return string.Empty;
					}
					tURLLanguage result = ((lname.Text).Where(tyetxt => tyetxt.LanguageKey.Equals(selectedlanugauekey)).FirstOrDefault());
					if((result == null) || (result.Value == null))
					{
						return string.Empty;
					}
					return result.Value;
				}
				return string.Empty;
			}
			else if((langtypekey.Equals("Description")) || (langtypekey.StartsWith("Info", StringComparison.InvariantCulture)))
			{
				LanguageTextType[] LanguageTextlst = null;
				switch(langtypekey)
				{
				case "Description":
					LanguageTextlst = implangtype.Descriptions;
					break;
				case "Info":
					LanguageTextlst = implangtype.Infos;
					break;
				}

				if(LanguageTextlst != null)
				{
					LanguageTextType lname = (LanguageTextlst).Where(desc => desc.Key.Equals(keyvalue.Key)).FirstOrDefault();
					if(lname == null)
					{
						return string.Empty;
					}
					LanguageTextTypeText result = ((lname.Text).Where(tyetxt => tyetxt.LanguageKey.Equals(selectedlanugauekey)).FirstOrDefault());
					if((result == null) || (result.Value == null))
					{
						return string.Empty;
					}
					return result.Value;
				}
				return string.Empty;
			}
			else
			{
				switch(langtypekey)
				{
				case "Name":
					LanguageTextNamelst = implangtype.Names;
					break;
				case "Group":
					LanguageTextNamelst = implangtype.Groups;
					break;
				case "Usecase":
					LanguageTextNamelst = implangtype.Constraints;
					break;
				}
				LanguageNameType lname = (LanguageTextNamelst).Where(name => name.Key.Equals(keyvalue.Key)).FirstOrDefault();
				if(lname == null)
				{
					return string.Empty;
				}
				LanguageNameTypeText result = (lname.Text).Where(tyetxt => tyetxt.LanguageKey.Equals(selectedlanugauekey)).FirstOrDefault();
				if((result == null) || (result.Value == null))
				{
					return string.Empty;
				}
				return result.Value;
			}
		}

		/// <summary>
		/// get performance level from xml value
		/// </summary>
		/// <param name="pl">xml value</param>
		/// <returns>performance level</returns>
		private static string getPL(tPL pl)
		{
			// Maps the PL enum to one letter, and not applicable to "-". Unmapped values give an
			// empty string, which the callers treat as invalid.
			switch(pl)
			{
			case tPL.PL_a:
				return "a";
			case tPL.PL_b:
				return "b";
			case tPL.PL_c:
				return "c";
			case tPL.PL_d:
				return "d";
			case tPL.PL_e:
				return "e";
			case tPL.PL_na:
				return "-";
			}
			return string.Empty;
		}

		/// <summary>
		/// Maps the SIL enum to "1" to "3", and not applicable to "-". Unmapped values give an
		/// empty string, which the callers treat as invalid.
		/// </summary>
		private static string getSIL(tSILCL sil)
		{
			switch(sil)
			{
			case tSILCL.SIL_1:
				return "1";
			case tSILCL.SIL_2:
				return "2";
			case tSILCL.SIL_3:
				return "3";
			case tSILCL.SIL_na:
				return "-";
			}
			return string.Empty;
		}

		/// <summary>
		/// Parses with the current culture. When digits is above zero, it counts the fraction
		/// digits of the mantissa before any exponent mark. A parse failure gives false, while too
		/// many digits only clear decimalsvalid; "1.234E-7" with two digits returns true and clears
		/// it.
		/// </summary>
		private bool Validate(string value, int digits = 0)
		{
			string inputstr = value;
			float s1 = 0;
			double s2 = 0;
			decimalsvalid = true;
			try
			{
				if(Double.TryParse(inputstr, out s2))
				{
					if(digits > 0)
					{
						if(value.Contains("E"))
						{
							value = value.Substring(0, value.IndexOf("E"));
						}
						else if(value.Contains("e"))
						{
							value = value.Substring(0, value.IndexOf("e"));
						}

						if(value.Contains("."))
						{
							s1 = value.Substring(value.IndexOf(".") + 1).Length;
						}
						else if(value.Contains(","))
						{
							s1 = value.Substring(value.IndexOf(",") + 1).Length;
						}
						else
						{
							return true;
						}
						if(s1 > digits)
						{
							decimalsvalid = false;
						}
					}
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Like Validate, but the exponent is not cut off first. "1.5E3" with one digit allowed
		/// counts "5E3" as three fraction characters and clears decimalsvalid.
		/// </summary>
		private bool Validatedecimalplaces(string value, int digits = 0)
		{
			string inputstr = value;
			float s1 = 0;
			double s2 = 0;
			decimalsvalid = true;//FVSSPIII-61
			try
			{
				if(Double.TryParse(inputstr, out s2))
				{
					if(digits > 0)
					{
						if(value.Contains("."))
						{
							s1 = value.Substring(value.IndexOf(".") + 1).Length;
						}
						else if(value.Contains(","))
						{
							s1 = value.Substring(value.IndexOf(",") + 1).Length;
						}
						else
						{
							return true;
						}
						if(s1 > digits)
						{
							decimalsvalid = false; //FVSSPIII-61
						}
					}
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Needs exactly three dot-separated parts, each parsing as a long of at most nine
		/// characters. One- and two-character parts are zero-padded to three, so "1.2.10" gives
		/// "001", "002", "010". The array is returned even when isvalid is false.
		/// </summary>
		public static string[] ValidateUniversalVersion(string versionstr, ref bool isvalid)
		{
			isvalid = true;
			string[] versionstrs = versionstr.Split('.');
			if(string.IsNullOrEmpty(versionstr))
			{
				isvalid = false;
			}
			else if(versionstrs.Count() != 3)
			{
				isvalid=false;
			}
			else
			{
				for(int i = 0; i < versionstrs.Count(); i++)
				{
					long tmpnum = 0;
					if(!(long.TryParse(versionstrs[i], out tmpnum)))
					{
						isvalid = false; break;
					}
					else
					{
						if(versionstrs[i].Length == 1)
						{
							versionstrs[i] = "00" + versionstrs[i];
						}
						else if(versionstrs[i].Length == 2)
						{
							versionstrs[i] = "0" + versionstrs[i];

						}
						else if(versionstrs[i].Length > 9)
						{
							isvalid = false; break;
						}
					}
				}
			}
			return versionstrs;
		}

		/// <summary>
		/// A parser exception gives null, which the caller treats as no name in any language.
		/// </summary>
		private UsecaseLanguageText GetAllLangValidUseCaseNames(VDMALanguageTextParser langText, UseCaseTypeConstraints constrain, Device dev)
		{
			UsecaseLanguageText ucLanLst = null;
			try
			{
				ucLanLst = langText.GetAllLangValidUsecaseNames(constrain, dev);
			}
			catch(Exception)
			{
				return null;
			}
			return ucLanLst;
		}

		/// <summary>
		/// A parser exception gives null, which makes OnClickLanguageok skip the device without a
		/// log entry.
		/// </summary>
		private IDictionary<string, string> GetAllLangValidDeviceNames(VDMALanguageTextParser langText, tKey deviceKeyName, Device dev)
		{
			IDictionary<string, string> langLst = null;
			try
			{
				langLst = langText.GetAllLangValidDeviceNames(deviceKeyName, dev);

			}
			catch(Exception)
			{
				return null;
			}
			return langLst;
		}

		/// <summary>
		/// A missing group key or a parser exception gives "Unspecified" for every language, so the
		/// device still gets a group.
		/// </summary>
		private IDictionary<string, string> GetAllLangValidGpNames(VDMALanguageTextParser langText, tKey group)
		{
			IDictionary<string, string> lstLang = null;
			if(group == null)
			{
				lstLang = new Dictionary<string, string>();
				langText.FillDefaultValues(lstLang, Localization.Unspecified);
				return lstLang;
			}

			try
			{
				lstLang = langText.GetAllLangValidGpNames(group);
			}
			catch(Exception)
			{
				lstLang = new Dictionary<string, string>();
				langText.FillDefaultValues(lstLang, Localization.Unspecified);
				return lstLang;
			}
			return lstLang;
		}

		/// <summary>
		/// Without information text, or on a parser exception, every language gets an empty
		/// description instead of null.
		/// </summary>
		private IDictionary<string, string> GetAllLangValidManufDescs(VDMALanguageTextParser langText)
		{
			IDictionary<string, string> lstLang = null;

			if(!langText.IsInformationTextAvailable())
			{
				lstLang = new Dictionary<string, string>();
				langText.FillDefaultValues(lstLang, string.Empty);
				return lstLang;
			}

			try
			{
				lstLang = langText.GetAllLangValidManufDescs();
			}
			catch(Exception)
			{
				lstLang = new Dictionary<string, string>();
				langText.FillDefaultValues(lstLang, string.Empty);
			}
			return lstLang;
		}

		/// <summary>
		/// A missing description key or a parser exception gives an empty description for every
		/// language.
		/// </summary>
		private IDictionary<string, string> GetAllLangValidDeviceDesc(VDMALanguageTextParser langText, tKey desckey, Device dev)
		{
			IDictionary<string, string> desclang = null;
			if(desckey == null)
			{
				desclang = new Dictionary<string, string>();
				langText.FillDefaultValues(desclang, string.Empty);
				return desclang;
			}

			try
			{
				desclang = langText.GetAllLangValidDeviceDesc(desckey, dev);
			}
			catch(Exception)
			{
				desclang = new Dictionary<string, string>();
				langText.FillDefaultValues(desclang, string.Empty);
			}
			return desclang;
		}

		/// <summary>
		/// A missing Info key or a parser exception gives an empty use-case description for every
		/// language.
		/// </summary>
		private IDictionary<string, string> GetAllLangValidUsecaseDescs(VDMALanguageTextParser langText, tKey desckey, Device dev, Usecase uc)
		{
			IDictionary<string, string> ucDescLang = null;
			if(desckey == null)
			{
				ucDescLang = new Dictionary<string, string>();
				langText.FillDefaultValues(ucDescLang, string.Empty);
				return ucDescLang;
			}
			try
			{
				ucDescLang = langText.GetAllLangValidUsecaseDescs(desckey, uc, dev);
			}
			catch(Exception)
			{
				ucDescLang = new Dictionary<string, string>();
				langText.FillDefaultValues(ucDescLang, string.Empty);
			}
			return ucDescLang;
		}

		/// <summary>
		/// A parser exception gives null, and the device is then imported without document entries.
		/// </summary>
		private IDictionary<string, string> GetAllLangValidDocNames(VDMALanguageTextParser langText, tKey docKeyName, Device dev)
		{
			IDictionary<string, string> docfLang = null;
			try
			{
				docfLang = langText.GetAllDocFileNames(dev, docKeyName);
			}
			catch(Exception)
			{
				return null;
			}
			return docfLang;
		}
	}
}
