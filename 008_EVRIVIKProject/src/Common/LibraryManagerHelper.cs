namespace EVRIVIK.Project.Common
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Data;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Xml;
	using EVRIVIK.Library.Model;
	using EVRIVIK.Model;
	using EVRIVIK.Project.View;
	using EVRIVIK.Utilities;
	using java.util.zip;
	using Category = EVRIVIK.Utilities.Category;

	/// <summary>
	/// Class for library manager helper
	/// </summary>
	internal static class LibraryManagerHelper
	{
		/// <summary>
		/// Converts the type tables to subSystem.
		/// </summary>
		/// <param name="typeTableDet">The type table det.</param>
		/// <param name="subSystem">The sub system.</param>
		/// <param name="ucname">The ucname.</param>
		/// <param name="SSType">Type of the SS.</param>
		/// <param name="deviceId">The device id.</param>
		/// <param name="libname">The libname.</param>
		internal static void ConvertTypeTablesToSubSystem(object typeTableDet, EVRIVIK.Model.Subsystem subSystem, string ucname, int SSType = 0, int deviceId = 0, string libname = "", string activeLanguage = "")
		{
			if (subSystem == null)
			{
				subSystem = new EVRIVIK.Model.Subsystem();
			}

			// Events stay suspended while the many properties below are assigned and are enabled
			// again as the last step of the method, so listeners see one finished object rather
			// than each intermediate value.
			subSystem.SuspendEvents = true;
			// typeTableDet must not be null. The match is on the exact runtime type, so a subclass
			// of TypeTable1 or TypeTable4 takes neither branch and only the SuspendEvents toggle
			// runs.
			if (typeTableDet.GetType() == typeof(TypeTable1))
			{
				var typtbl = typeTableDet as TypeTable1;
				subSystem.DeviceId = typtbl.DeviceId.ToString(CultureInfo.InvariantCulture);
				subSystem.IsoModeType = typtbl.ISOSubsystemMode;
				// Only the ByCategory mode ticks the output-part flag; the other modes leave
				// IsOutputPartChecked as it was on the passed subsystem.
				if (typtbl.ISOSubsystemMode == (int)ISOModeType.ByCategory)
				{
					subSystem.IsOutputPartChecked = true;
				}

				subSystem.Usecase = typtbl.UsecaseId.ToString(CultureInfo.InvariantCulture);
				subSystem.UsecaseName = ucname;
				// The IEC use case id is kept only for IEC records; ISO records store 0 there,
				// while Usecase above always holds the id as text.
				subSystem.IECucid = !typtbl.ISOStandard ? typtbl.UsecaseId : 0;
				subSystem.CRC = typtbl.CRC;
				// Only Advanced mode routes PFHd and DC by standard: IEC records fill the IEC
				// fields and ISO records fill the ISO fields. Every other mode writes the ISO
				// fields even for an IEC record, and ConvertSubSystemsToTypeTables reads DCstrISO
				// back in that case.
				if (typtbl.ISOSubsystemMode == (int)ISOModeType.Advanced)
				{
					if (!typtbl.ISOStandard)
					{
						subSystem.IECPFHd = (float)typtbl.PFHD;
						subSystem.DCstrIEC = typtbl.DC;
					}
					else
					{
						subSystem.PFHd = (float)typtbl.PFHD;
						subSystem.DCstrISO = typtbl.DC;
					}
				}
				else
				{
					subSystem.PFHd = (float)typtbl.PFHD;
					subSystem.DCstrISO = typtbl.DC;
				}

				subSystem.PerformanceLevel = GetPerformanceLevel(typtbl.PL);
				subSystem.SIL = GetSILCL(typtbl.SILCL);
				// MTTFd is capped at 2500 when the extended range is on and at 100 otherwise. For
				// example, a stored 150 becomes 100 without the extension and stays 150 with it;
				// UnlimitMTTFd below always keeps the raw 150.
				if (typtbl.ExtendedMTTFd && typtbl.MTTFd > 2500d)
				{
					subSystem.MTTFd = 2500f;
				}
				else if (!typtbl.ExtendedMTTFd && typtbl.MTTFd > 100d)
				{
					subSystem.MTTFd = 100f;
				}
				else
				{
					subSystem.MTTFd = (float)typtbl.MTTFd;
				}

                subSystem.UnlimitMTTFd = (float)typtbl.MTTFd;
                subSystem.SFFstr = typtbl.SFF;
				subSystem.Category = GetCategory(typtbl.Category);
                subSystem.EffectiveCategory = GetCategory(typtbl.EffectiveCategory);
                subSystem.ChannelCount = typtbl.ChannelCount;
				subSystem.Manualccf = typtbl.ManualCCF;
				// A CCF table string with manual CCF off sends the number to the *value property
				// (CCFscorevalue or CCFfactorvalue). Manual CCF, or no table, sets CCFScore or
				// CCFfactor directly, and a zero there also blanks the matching CCF display text.
				if (typtbl.ISOStandard)
				{
					subSystem.CCFtable = typtbl.CCFtableISO;
					if (!string.IsNullOrEmpty(subSystem.CCFtable) && !subSystem.Manualccf)
					{
						subSystem.CCFscorevalue = (float)typtbl.CCFScore;
					}
					else
					{
						subSystem.CCFScore = (float)typtbl.CCFScore;
						if (subSystem.CCFScore == 0)
						{
							subSystem.CCFstr = string.Empty;
						}
					}
				}
				else
				{
					subSystem.CCFtable = typtbl.CCFtableIEC;
					if (!string.IsNullOrEmpty(subSystem.CCFtable) && !subSystem.Manualccf)
					{
						subSystem.CCFfactorvalue = (float)typtbl.CCFfactor;
					}
					else
					{
						subSystem.CCFfactor = (float)typtbl.CCFfactor;
						if (subSystem.CCFfactor == 0)
						{
							subSystem.CCFstrIEC = string.Empty;
						}
					}
				}

				subSystem.TM = (float)typtbl.TM;
				subSystem.T1 = (float)typtbl.T1;
				subSystem.T2str = typtbl.T2;
				subSystem.T2Index = typtbl.T2index;
				// Old channels are removed so a reused subsystem does not keep elements from a
				// previous type; AddelementstoSS below adds fresh ones.
				if (subSystem.Channels != null)
				{
					subSystem.Channels.Clear();
				}

				// The attachment and icon paths are built from the subsystem's
				// DeviceManufacturerId and DeviceId, so DeviceId must already be set, as it is at
				// the top of this branch.
				AssignAttachmentsIntoSubsystems(subSystem, typtbl.DocFileName, subSystem.Usecase, activeLanguage);
				AssignUrlsIntoSubsystems(subSystem, typtbl.URLink);
				subSystem.Name = typtbl.TypeName;
				subSystem.Description = typtbl.Description;
				AssingIconfilepath(subSystem, typtbl.IconFileName, subSystem.Usecase);
				subSystem.ISOStandard = typtbl.ISOStandard;
				subSystem.PFHdlink = typtbl.LinkPFHd;
				subSystem.Symmetrization = typtbl.Symmetrization;
				subSystem.ExtendMTTFd = typtbl.ExtendedMTTFd;
                subSystem.EnableSimplePFHd = typtbl.SimplifiedPFHd;
                // An empty requirement string leaves every requirement flag on the subsystem
                // unchanged.
                ReadRequirementCheckList(typtbl.Requirements, subSystem);
				// Channels and elements are built from the library only for the SS and SSE device
				// types; the shorter overload always passes SSType 0.
				if (SSType == (int)DeviceTypeSubSystem.SS || SSType == (int)DeviceTypeSubSystem.SSE)
				{
					AddelementstoSS(subSystem, subSystem.ISOStandard, libname);
				}

				// TypeTable1 subsystems carry no fault exclusion text, so any previous description
				// is cleared.
				subSystem.FaultExclusionDescription = string.Empty;
			}
			else if (typeTableDet.GetType() == typeof(TypeTable4))
			{
				// A TypeTable4 record is always treated as a fault-exclusion subsystem with PFHd
				// 0. It maps no MTTFd, category, CCF, DC or requirement data, and builds no
				// channels.
				var ttbl = typeTableDet as TypeTable4;
				subSystem.IsoModeType = (int)ISOModeType.ByFaultExclusion;
				subSystem.DeviceId = ttbl.DeviceId.ToString(CultureInfo.InvariantCulture);
				subSystem.Usecase = ttbl.UsecaseId.ToString(CultureInfo.InvariantCulture);
				subSystem.UsecaseName = ucname;
				subSystem.CRC = ttbl.CRC;
				subSystem.SIL = GetSILCL(ttbl.SILCL);
				subSystem.TM = (float)ttbl.TM;
				subSystem.T1 = (float)ttbl.T1;
				subSystem.FaultExclusion = ttbl.FaultExclusion;
				subSystem.FaultExclusionDescription = ttbl.FaultExclusionDescription;
				subSystem.PerformanceLevel = GetPerformanceLevel(ttbl.PL);
				subSystem.PFHd = (float)0;
				AssignAttachmentsIntoSubsystems(subSystem, ttbl.DocFileName, subSystem.Usecase, activeLanguage);
				AssignUrlsIntoSubsystems(subSystem, ttbl.URLink);
				AssingIconfilepath(subSystem, ttbl.IconFileName, subSystem.Usecase);
				subSystem.Name = ttbl.TypeName;
				subSystem.Description = ttbl.Description;
				subSystem.ISOStandard = ttbl.ISOStandard;
				subSystem.ChannelCount = ttbl.ChannelCount;
			}

			subSystem.SuspendEvents = false;
		}

		/// <summary>
		/// Converts the type tables to subSystem.
		/// </summary>
		/// <param name="typeTableDet">The type table det.</param>
		/// <param name="subSystem">The sub system.</param>
		/// <param name="ucname">The ucname.</param>
		internal static void ConvertTypeTablesToSubSystem(object typeTableDet, EVRIVIK.Model.Subsystem subSystem, string ucname, string activeLanguage)
		{
			// Delegates with SSType 0, deviceId 0 and an empty library name, so no elements are
			// built and the current library file stays in use.
			ConvertTypeTablesToSubSystem(typeTableDet, subSystem, ucname, 0, 0, "", activeLanguage);
		}

		/// <summary>
		/// Copies the IECdata.
		/// </summary>
		/// <param name="type1">The type1.</param>
		/// <param name="subSystem">The sub system.</param>
		/// <param name="system2">The system2.</param>
		internal static void CopyIECdata(TypeTable1 type1, EVRIVIK.Model.Subsystem subSystem, EVRIVIK.Model.Subsystem system2)
		{
			// The type table takes precedence and system2 is used only when type1 is null; a null
			// subSystem makes the call do nothing. Copying from system2 takes T2 rather than T2str
			// and leaves PFHd, SFF, DC and SIL untouched.
			if (type1 != null && subSystem != null)
			{
				subSystem.IECPFHd = (float)type1.PFHD;
				subSystem.T1 = (float)type1.T1;
				subSystem.ChannelCount = type1.ChannelCount;
				subSystem.CCFfactor = (float)type1.CCFfactor;
				subSystem.SFFstr = type1.SFF;
				subSystem.DCstrIEC = type1.DC;
				subSystem.SIL = GetSILCL(type1.SILCL);
				subSystem.EnableSimplePFHd = type1.SimplifiedPFHd;
				subSystem.T2str = type1.T2;
				subSystem.T2Index = type1.T2index;
			}
			else if (system2 != null && subSystem != null)
			{
				subSystem.T1 = system2.T1;
				subSystem.T2 = system2.T2;
				subSystem.T2Index = system2.T2Index;
				subSystem.ChannelCount = system2.ChannelCount;
				subSystem.CCFfactor = system2.CCFfactor;
				subSystem.EnableSimplePFHd = system2.EnableSimplePFHd;
			}
		}

		/// <summary>
		/// Copies the ISO data.
		/// </summary>
		/// <param name="type1">The type1.</param>
		/// <param name="subSystem">The sub system.</param>
		/// <param name="system2">The system2.</param>
		internal static void CopyISOdata(TypeTable1 type1, EVRIVIK.Model.Subsystem subSystem, EVRIVIK.Model.Subsystem system2)
		{
			// Follows the same precedence as CopyIECdata: type1 first, then system2, and nothing
			// when subSystem is null. From type1 the requirement flags come from its XML; from
			// system2 they are copied property by property below.
			if (type1 != null && subSystem != null)
			{
				subSystem.PFHd = (float)type1.PFHD;
				subSystem.TM = (float)type1.TM;
				subSystem.Category = GetCategory(type1.Category);
				subSystem.EffectiveCategory = GetCategory(type1.EffectiveCategory);
				subSystem.CCFScore = (float)type1.CCFScore;
				subSystem.MTTFd = (float)type1.MTTFd;
				subSystem.DCstrISO = type1.DC;
				subSystem.PerformanceLevel = GetPerformanceLevel(type1.PL);
				subSystem.Symmetrization = type1.Symmetrization;
				subSystem.ExtendMTTFd = type1.ExtendedMTTFd;
				ReadRequirementCheckList(type1.Requirements, subSystem);
			}
			else if (system2 != null && subSystem != null)
			{
				subSystem.TM = system2.TM;
				subSystem.Category = system2.Category;
				subSystem.EffectiveCategory = system2.EffectiveCategory;
				subSystem.CCFScore = system2.CCFScore;
				subSystem.Symmetrization = system2.Symmetrization;
				subSystem.ExtendMTTFd = system2.ExtendMTTFd;
				// Every requirement flag is copied from the other subsystem, and the demand-rate
				// selection is reset to less than once per month.
				subSystem.Basicsafety = system2.Basicsafety;
				subSystem.Welltriedcomponents = system2.Welltriedcomponents;
				subSystem.Welltriedsafety = system2.Welltriedsafety;
				subSystem.Singlefaulttolerant = system2.Singlefaulttolerant;
				subSystem.Demandrate = system2.Demandrate;
				subSystem.DemandrateSel = Demandrate.DemandRateLessthan100;
				subSystem.Diagnosticcheck = system2.Diagnosticcheck;
				subSystem.MTTFdTE = system2.MTTFdTE;
				subSystem.Faultreaction = system2.Faultreaction;
				subSystem.Accumulatefault = system2.Accumulatefault;
			}
		}

		/// <summary>
		/// Adds the elementstoSS.
		/// </summary>
		/// <param name="ssystem">The SSystem.</param>
		/// <param name="std">if set to <c>true</c> [STD].</param>
		/// <param name="libname">The libname.</param>
		public static void AddelementstoSS(EVRIVIK.Model.Subsystem ssystem, bool std, string libname = "")
		{
			// Builds channel 1, and channel 2 when needed, then fills them with elements taken
			// from the type tables of the child use cases of the subsystem's use case.
			Channel categoryOne = null;
			Channel channelTwo = null;
			Element element = null;
			ObservableCollection<Usecase> children;
			Usecase parent;
			// An explicit libname switches the shared LibraryManagerDA file for all lookups below
			// and is restored at the end and before each early return.
			string sslibname = LibraryManagerDA.LibraryFileName;
			if (!string.IsNullOrEmpty(libname))
			{
				LibraryManagerDA.LibraryFileName = libname;
			}

			// Nothing is built for an IEC subsystem with no channels or an ISO subsystem without a
			// category; the library file name is restored before returning.
			if ((!ssystem.ISOStandard && ssystem.ChannelCount == 0) || (ssystem.ISOStandard && ssystem.Category == Category._))
			{
				LibraryManagerDA.LibraryFileName = sslibname;
				return;
			}

			// Channel 1 is always created past this point. Channel 2 is added for ISO Category 3
			// or 4, or for IEC with ChannelCount 2. For example, ISO Category 2 gives one channel
			// and IEC with ChannelCount 2 gives two.
			categoryOne = new Channel(1);
			categoryOne.SuspendEvents = true;
			ssystem.AddChannel(categoryOne);
			if (ssystem.ISOStandard)
			{
				if (ssystem.Category == Category.Category3 || ssystem.Category == Category.Category4)
				{
					channelTwo = new Channel(2);
					channelTwo.SuspendEvents = true;
					ssystem.AddChannel(channelTwo);
				}
			}
			else if (ssystem.ChannelCount == 2)
			{
				channelTwo = new Channel(2);
				channelTwo.SuspendEvents = true;
				ssystem.AddChannel(channelTwo);
			}

			// The parent use case's Children holds a semicolon-separated list of child use case
			// ids; without a parent or children the subsystem keeps its empty channels.
			parent = LibraryManagerDA.GetAllUsecasesByUsecaseId(ssystem.Usecase);
			if (parent == null || string.IsNullOrEmpty(parent.Children))
			{
				LibraryManagerDA.LibraryFileName = sslibname;
				return;
			}

			// For example, "12;15" looks up use cases 12 and 15. Ids that do not resolve to a use
			// case are skipped, not reported.
			string[] stringTokens = parent.Children.Split(';');
			if (stringTokens != null && stringTokens.Count() > 0)
			{
				children = new ObservableCollection<Usecase>();
			}
			else
			{
				LibraryManagerDA.LibraryFileName = sslibname;
				return;
			}

			foreach (string child in stringTokens)
			{

				Usecase childUC = LibraryManagerDA.GetAllUsecasesByUsecaseId(child);
				if (childUC != null)
				{
					children.Add(childUC);
				}

			}

			// The library info supplies the selected language code, which picks the language
			// folder for every element's attachments.
			LibraryMetaData libinfo = LibraryManagerDA.GetLibraryinfo();
			// mul and di are running element indexes for channel 1 and channel 2, and they
			// continue across children. Two devices of one child and one of the next child, all on
			// channel 1, get indexes 0, 1 and 2.
			int mul = 0;
			int di = 0;
			foreach (var child in children)
			{
				// Children of channel 2 are left out when the subsystem built only one channel.
				if (child.ChannelNo == 2 && channelTwo == null)
				{
					continue;
				}

				// Type2 children produce non-wearing or fault-excluded elements and Type3 children
				// produce calculated ones; any other device type adds nothing.
				switch (child.DeviceType)
				{
					case (int)TypeTableType.Type2:
						int ucid = child.UsecaseId;
						ObservableCollection<TypeTable2> devices = LibraryManagerDA.GetAllTypeTable2ByUsecaseId(ucid.ToString(CultureInfo.InvariantCulture));
						if (devices != null)
						{
							foreach (var device in devices)
							{
								element = new Element();
								// UpdateLibInfo runs before the conversion because the attachment
								// and icon paths built inside ConvertTypetableToSSElement use the
								// element's DeviceManufacturerId and DeviceId, which UpdateLibInfo
								// sets from the device.
								Device dev = GetDevice(device.DeviceId);
								element.Usecase = child.UsecaseId.ToString(CultureInfo.InvariantCulture);
								element.UsecaseName = child.UsecaseName;
								UpdateLibInfo(element, ssystem, dev);
								ConvertTypetableToSSElement(device, element, string.Empty, true, libinfo.SelectedLanguageCode);
								// ConvertTypetableToSSElement ends by enabling events, so they are
								// suspended again here. Setting the standard, the index and the
								// channel membership then raises nothing until IsSubsystemElement
								// has been set.
								element.SuspendEvents = true;
								element.IsoStandard = std;
                                // Elements of children with ChannelNo 2 go to channel two.
                                if (child.ChannelNo == 2)
								{
									element.Index = di;
									channelTwo.AddElement(element);
									di++;
								}
								else
								{
									element.Index = mul;
									categoryOne.AddElement(element);
									mul++;
								}

								element.IsSubsystemElement = true;
								element.SuspendEvents = false;
							}

							devices = null;
						}

						break;
					case (int)TypeTableType.Type3:
						ucid = child.UsecaseId;
						// Calculated devices go through the same steps as the Type2 devices above,
						// sharing the same two index counters.
						ObservableCollection<TypeTable3> subsys = LibraryManagerDA.GetAllTypeTable3ByUsecaseId(ucid.ToString(CultureInfo.InvariantCulture));
						if (subsys != null)
						{
							element = null;
							foreach (var device in subsys)
							{
								element = new Element();
								Device dev = GetDevice(device.DeviceId);
								element.Usecase = child.UsecaseId.ToString(CultureInfo.InvariantCulture);
								element.UsecaseName = child.UsecaseName;
								UpdateLibInfo(element, ssystem, dev);
								element.DeviceId = device.DeviceId.ToString(CultureInfo.InvariantCulture);
								ConvertTypetableToSSElement(device, element, string.Empty, true, libinfo.SelectedLanguageCode);
								element.SuspendEvents = true;
								element.IsoStandard = std;
								element.Index = mul;
                                if (child.ChannelNo == 2)
								{
									element.Index = di;
									channelTwo.AddElement(element);
									di++;
								}
								else
								{
									element.Index = mul;
									categoryOne.AddElement(element);
									mul++;
								}

								element.IsSubsystemElement = true;
								element.SuspendEvents = false;
							}

							subsys = null;
						}

						break;
					default:
						break;
				}
			}

			// The file name only changed when libname was given, so it is restored only in that
			// case; the early returns above restore it unconditionally, which has the same effect.
			if (!string.IsNullOrEmpty(libname))
			{
				LibraryManagerDA.LibraryFileName = sslibname;
			}

			// The T2 check runs after all elements are in place because it looks for elements with
			// a DC value in the first two channels; events on the channels are re-enabled only
			// after it.
			ValidateT2Mandatory(ref ssystem);
			if(ssystem.Channels != null)
			{ 
				foreach (EVRIVIK.Model.Channel och in ssystem.Channels)
				{
					och.SuspendEvents = false;
				}
			}
		}

		/// <summary>
		/// Gets the device.
		/// </summary>
		/// <param name="devid">The devid.</param>
		/// <returns>Device</returns>
		private static Device GetDevice(int devid)
		{
			// The device id must resolve to a device, since the result is used without a null
			// check. The manufacturer name is copied onto the device only when the manufacturer is
			// found; UpdateLibInfo with fromlib false reads that name.
			Device deviceResult = LibraryManagerDA.GetAllDevicesByDeviceId(devid.ToString(CultureInfo.InvariantCulture));
			Manufacturer manufacturer = LibraryManagerDA.GetManufacturer(deviceResult.ManufatureId);
			if (manufacturer != null)
			{
				deviceResult.Manufacturername = manufacturer.ManufacturerName;
			}

			return deviceResult;
		}

		/// <summary>
		/// Converts the sub systems to type tables.
		/// </summary>
		/// <param name="subSystemDet">The sub system det.</param>
		/// <param name="deviceId">The device id.</param>
		/// <returns>object</returns>
		internal static object ConvertSubSystemsToTypeTables(EVRIVIK.Model.Subsystem subSystemDet, string deviceId, ICollection<string> supportedLanguages)
		{
			// Only one of the two tables is returned: ByFaultExclusion produces a TypeTable4 and
			// every other mode produces a TypeTable1.
			TypeTable4 tbltype4 = new TypeTable4();
			TypeTable1 tbltype1 = new TypeTable1();
            if (subSystemDet.IsoModeType != (int)ISOModeType.ByFaultExclusion)
            {
                // An empty device or use case id becomes 0; a non-numeric id throws
                // FormatException from Convert.ToInt32.
                tbltype1.DeviceId = string.IsNullOrEmpty(deviceId) ? 0 : Convert.ToInt32(deviceId, CultureInfo.InvariantCulture);
                tbltype1.UsecaseId = string.IsNullOrEmpty(subSystemDet.Usecase) ? 0 : Convert.ToInt32(subSystemDet.Usecase, CultureInfo.InvariantCulture);
                tbltype1.CRC = subSystemDet.CRC;
                // PL is written as the enum name, which GetPerformanceLevel reads back, for
                // example d to "d" and back to d. SILCL is written as the enum's integer value in
                // text, and GetSILCL on the read side accepts only "1", "2" or "3".
                tbltype1.PL = subSystemDet.ISOStandard ? subSystemDet.PerformanceLevel.ToString() : string.Empty;
                tbltype1.SILCL = ((int)subSystemDet.SIL).ToString(CultureInfo.CurrentCulture);
                tbltype1.PFHD = subSystemDet.PFHd;
                // getDoublevalue prefers the parsed text field and falls back to the float. For
                // example, MTTFdstr "150" gives 150.0, and an empty MTTFdstr gives the MTTFd
                // property.
                tbltype1.MTTFd = getDoublevalue(subSystemDet.MTTFdstr, subSystemDet.MTTFd);
                tbltype1.SFF = subSystemDet.SFFstr;
                tbltype1.CCFScore = subSystemDet.CCFScore;
                tbltype1.CCFfactor = subSystemDet.CCFfactor;
                // The CCF table goes into the slot of the subsystem's standard and the other slot
                // is emptied. For IEC, DC comes from DCstrIEC only in Advanced mode, which matches
                // the read side storing non-Advanced DC in DCstrISO.
                if (subSystemDet.ISOStandard)
                {
                    tbltype1.CCFtableISO = !string.IsNullOrEmpty(subSystemDet.CCFtable) ? subSystemDet.CCFtable : string.Empty;
                    tbltype1.CCFtableIEC = string.Empty;
                    tbltype1.DC = subSystemDet.DCstrISO;
                }
                else
                {
                    tbltype1.CCFtableIEC = !string.IsNullOrEmpty(subSystemDet.CCFtable) ? subSystemDet.CCFtable : string.Empty;
                    tbltype1.CCFtableISO = string.Empty;
                    tbltype1.DC = subSystemDet.IsoModeType == (int)ISOModeType.Advanced ? subSystemDet.DCstrIEC : subSystemDet.DCstrISO;
                }
                tbltype1.TM = getDoublevalue(subSystemDet.TMstr, subSystemDet.TM);
                tbltype1.T1 = getDoublevalue(subSystemDet.T1str, subSystemDet.T1);
                tbltype1.T2 = subSystemDet.T2str;
                tbltype1.T2index = subSystemDet.T2Index;
                // The enum name is turned back into the stored code, for example Category3 becomes
                // "3" and CategoryB becomes "B". Category._ is stored as an empty string, which
                // GetCategory reads back as Category._.
                tbltype1.Category = subSystemDet.Category != Category._ ? GetCategoryValue(subSystemDet.Category.ToString()) : string.Empty;
                tbltype1.EffectiveCategory = subSystemDet.EffectiveCategory != Category._ ? GetCategoryValue(subSystemDet.EffectiveCategory.ToString()) : string.Empty;
                tbltype1.ChannelCount = subSystemDet.ChannelCount;
                tbltype1.ISOSubsystemMode = subSystemDet.IsoModeType;
                DeviceAttachments deviceAttachments = new DeviceAttachments();
                string path = subSystemDet.DeviceManufacturerId + "\\" + deviceId + "\\" + subSystemDet.Usecase;
                IList<string> paths = new List<string>();
                foreach (string alang in supportedLanguages)
                {
                    paths.Add(path + "//" + alang);
                }

                // The copied attachment list is serialized into DocFileName;
                // AssignAttachmentsIntoSubsystems later parses it and prefixes each file path with
                // the database path, library file, this folder and the active language.
                LibraryManagerAttachmentHelper.CopyDeviceAttachmentFiles(deviceAttachments, paths, subSystemDet.AttachmentsList);
                tbltype1.DocFileName = LibraryManagerAttachmentHelper.SerializeAttachments(deviceAttachments);
                tbltype1.URLink = LibraryManagerAttachmentHelper.SerializeUrls(subSystemDet.URLsList);
                tbltype1.TypeName = subSystemDet.Name;
                tbltype1.Description = subSystemDet.Description != null ? subSystemDet.Description : string.Empty;
                // Only the icon's file name is stored, and the file is copied into the use case
                // folder, where AssingIconfilepath finds it by joining that folder and the name.
                tbltype1.IconFileName = !string.IsNullOrEmpty(subSystemDet.IconFilePath) ? Path.GetFileName(subSystemDet.IconFilePath) : string.Empty;
                LibraryManagerAttachmentHelper.CopyIcons(subSystemDet.IconFilePath, path);
                tbltype1.ISOStandard = subSystemDet.ISOStandard;
                tbltype1.Requirements = WriteRequirementList(subSystemDet);
                tbltype1.LinkPFHd = subSystemDet.PFHdlink;
                tbltype1.ManualCCF = subSystemDet.Manualccf;
                // With manual CCF the table slot of the active standard is emptied, so reading the
                // record back sets CCFScore or CCFfactor directly instead of the table-driven
                // value.
                if (subSystemDet.Manualccf)
                {
                    if (subSystemDet.ISOStandard)
                    {
                        tbltype1.CCFtableISO = string.Empty;
                    }
                    else
                    {
                        tbltype1.CCFtableIEC = string.Empty;
                    }
                }

                tbltype1.Symmetrization = subSystemDet.Symmetrization;
                tbltype1.ExtendedMTTFd = subSystemDet.ExtendMTTFd;
                tbltype1.SimplifiedPFHd = subSystemDet.EnableSimplePFHd;
                return tbltype1;
            }
            else
            {
                // The fault-exclusion record writes SILCL only for IEC subsystems. Its attachment
                // folder uses the subsystem's own DeviceId rather than the deviceId argument, and
                // it has no language subfolders.
                tbltype4.DeviceId = string.IsNullOrEmpty(deviceId) ? 0 : Convert.ToInt32(deviceId, CultureInfo.InvariantCulture);
                tbltype4.UsecaseId = string.IsNullOrEmpty(subSystemDet.Usecase) ? 0 : Convert.ToInt32(subSystemDet.Usecase, CultureInfo.InvariantCulture);
                tbltype4.CRC = subSystemDet.CRC;
                tbltype4.PL = subSystemDet.ISOStandard ? subSystemDet.PerformanceLevel.ToString() : string.Empty;
                tbltype4.SILCL = !subSystemDet.ISOStandard ? ((int)subSystemDet.SIL).ToString(CultureInfo.CurrentCulture) : string.Empty;
                tbltype4.TM = getDoublevalue(subSystemDet.TMstr, subSystemDet.TM);
                tbltype4.T1 = getDoublevalue(subSystemDet.T1str, subSystemDet.T1);
                tbltype4.FaultExclusion = subSystemDet.FaultExclusion;
                tbltype4.FaultExclusionDescription = !string.IsNullOrEmpty(subSystemDet.FaultExclusionDescription) ? subSystemDet.FaultExclusionDescription : string.Empty;
                DeviceAttachments deviceAttachments = new DeviceAttachments();
                string path = subSystemDet.DeviceManufacturerId + "\\" + subSystemDet.DeviceId + "\\" + subSystemDet.Usecase;
                LibraryManagerAttachmentHelper.CopyDeviceAttachmentFiles(deviceAttachments, path, subSystemDet.AttachmentsList);
                tbltype4.DocFileName = LibraryManagerAttachmentHelper.SerializeAttachments(deviceAttachments);
                tbltype4.URLink = LibraryManagerAttachmentHelper.SerializeUrls(subSystemDet.URLsList);
                tbltype4.TypeName = subSystemDet.Name;
                tbltype4.Description = !string.IsNullOrEmpty(subSystemDet.Description) ? subSystemDet.Description : string.Empty;
                tbltype4.IconFileName = !string.IsNullOrEmpty(subSystemDet.IconFilePath) ? Path.GetFileName(subSystemDet.IconFilePath) : string.Empty;
                LibraryManagerAttachmentHelper.CopyIcons(subSystemDet.IconFilePath, path);
                tbltype4.ISOStandard = subSystemDet.ISOStandard;
                tbltype4.ChannelCount = subSystemDet.ChannelCount;
                return tbltype4;
            }
		}

		/// <summary>
		/// Converts the typetable to SS element.
		/// </summary>
		/// <param name="typTbl">The typ TBL.</param>
		/// <param name="ele">The ele.</param>
		/// <param name="ucname">The ucname.</param>
		/// <param name="iso">if set to <c>true</c> [iso].</param>
		/// <param name="activeLangCode">Active language code</param>
		internal static void ConvertTypetableToSSElement(object typTbl, Element ele, string ucname = "", bool iso = true, string activeLangCode = "")
		{
			// The as casts leave at most one of the two tables non-null. Any other object leaves
			// the element unchanged except that its events end up enabled.
			TypeTable2 typetbl2 = typTbl as TypeTable2;
			TypeTable3 typetbl3 = typTbl as TypeTable3;
			if (ele == null)
			{
				ele = new Element();
			}

			if (typetbl2 != null)
			{
				ele.Usecase = typetbl2.UsecaseId.ToString(CultureInfo.InvariantCulture);
				ele.UsecaseName = ucname;
				ele.CRC = typetbl2.CRC;
				// A fault-excluded Type2 record becomes an ExcludedMode element carrying only its
				// exclusion text; otherwise it becomes NonWearing with the reliability and DC
				// values copied.
				if (typetbl2.FaultExclusion)
				{
					ele.Mode = (int)ItemModes.ExcludedMode;
					ele.SuspendEvents = true;
					ele.FaultExclusion = true;
					ele.FaultExclusionDescription = typetbl2.FaultExclusionDescription;
				}
				else
				{
					ele.Mode = (int)ItemModes.NonWearing;
					ele.SuspendEvents = true;
					ele.RDF = (float)typetbl2.RDF;
					ele.MTTF = (float)typetbl2.MTTF;
					ele.MTTFd = (float)typetbl2.MTTFd;
					ele.Lambda = (float)typetbl2.Lambda;
					ele.LambdaD = (float)typetbl2.LambdaD;
					ele.SFF = (float)typetbl2.SFF;
					ele.DCDescription = typetbl2.DCDescription;
					ele.DCSelected = typetbl2.DCSelected;
					ele.DcRange = typetbl2.DCRange;
					ele.DcValue = (float)typetbl2.DC;
					ele.ManualDC = typetbl2.DCManual;
				}

				// These fields apply to both Type2 modes. The paths built below use the element's
				// DeviceManufacturerId and DeviceId, so those must be set before this call, as
				// AddelementstoSS does through UpdateLibInfo.
				ele.Name = typetbl2.TypeName;
				ele.Description = typetbl2.Description;
				ele.T1 = (float)typetbl2.T1;
				AssignUrlsIntoSubsystems(ele, typetbl2.URLink);
				AssignAttachmentsIntoSubsystems(ele, typetbl2.DocFileName, ele.Usecase, activeLangCode);
				AssingIconfilepath(ele, typetbl2.IconFileName, ele.Usecase);
				ele.IECname = typetbl2.IECname;
				ele.IECdescription = typetbl2.IECdescription;
				AssigniecUrls(ele, typetbl2.IECurl);
				// IEC documents go to their own list but resolve to the same use case and language
				// folder as the general attachments.
				AssignIECAttachments(ele, typetbl2.IECDoc, ele.Usecase, activeLangCode);
			}
			else if (typetbl3 != null)
			{
				ele.Usecase = typetbl3.UsecaseId.ToString(CultureInfo.InvariantCulture);
				ele.UsecaseName = ucname;
				ele.CRC = typetbl3.CRC;
				// A Type3 record always gives a Calculated element, with its B10, B10d and T10d
				// values and its operating-time and operations-count inputs and units.
				ele.Mode = (int)ItemModes.Calculated;
				ele.SuspendEvents = true;
				ele.RDF = (float)typetbl3.RDF;
				ele.B10 = (float)typetbl3.B10;
				ele.B10d =(float)typetbl3.B10d;
				ele.T10d = typetbl3.T10d;
				ele.MTTF = (float)typetbl3.MTTF;
				ele.MTTFd = (float)typetbl3.MTTFd;
				ele.Lambda = (float)typetbl3.Lambda;
				ele.LambdaD = (float)typetbl3.LambdaD;
				ele.SFF = (float)typetbl3.SFF;
				ele.DCDescription = typetbl3.DCDescription;
				ele.DCSelected = typetbl3.DCSelected;
				ele.DcRange = typetbl3.DCRange;
				ele.DcValue = (float)typetbl3.DC;
				ele.Name = typetbl3.TypeName;
				ele.Description = typetbl3.Description;
				ele.T1 = (float)typetbl3.T1;
				ele.Year = (float)typetbl3.Operationtime;
				ele.Days = (float)typetbl3.Days;
				ele.Hours = (float)typetbl3.Hours;
				ele.ManualNop = typetbl3.ManualNop;
				ele.Opsperyr = typetbl3.Noofoperations;
				ele.NOPstr = typetbl3.nop;
				ele.OperationsUnit = typetbl3.Noofoperationsunit;
				ele.IntervalUnit = typetbl3.Operationtunit;
				ele.ManualDC = typetbl3.DCManual;
				AssignUrlsIntoSubsystems(ele, typetbl3.URLink);
				AssignAttachmentsIntoSubsystems(ele, typetbl3.DocFileName, ele.Usecase, activeLangCode);
				AssingIconfilepath(ele, typetbl3.IconFileName, ele.Usecase);
				ele.IECname = typetbl3.IECname;
				ele.IECdescription = typetbl3.IECdescription;
				AssigniecUrls(ele, typetbl3.IECurl);
				AssignIECAttachments(ele, typetbl3.IECDoc, ele.Usecase, activeLangCode);
			}

			ele.SuspendEvents = false;
		}

		/// <summary>
		/// Converts the SSE to type table.
		/// </summary>
		/// <param name="ele">The ele.</param>
		/// <param name="deviceId">The device id.</param>
		/// <returns></returns>
		internal static object ConvertSSEToTypeTable(EVRIVIK.Model.Element ele, string deviceId, ICollection<string> langCodes)
		{
			// The element's mode picks the output: NonWearing gives TypeTable2, Calculated gives
			// TypeTable3, and ExcludedMode gives TypeTable2 with FaultExclusion set. A null
			// element or any other mode returns null. deviceId and Usecase must be numeric, and an
			// empty string throws FormatException.
			if (ele != null)
			{
				if (ele.Mode == (int)ItemModes.NonWearing)
				{
					TypeTable2 tbltype2 = new TypeTable2();
					tbltype2.DeviceId = Convert.ToInt32(deviceId, CultureInfo.InvariantCulture);
					tbltype2.UsecaseId = Convert.ToInt32(ele.Usecase, CultureInfo.InvariantCulture);
					tbltype2.CRC = ele.CRC;
					tbltype2.MTTF = getDoublevalue(ele.MTTFStr, ele.MTTF);
					tbltype2.MTTFd = getDoublevalue(ele.MTTFdStr, ele.MTTFd);
					tbltype2.Lambda = ele.Lambda;
					tbltype2.LambdaD = ele.LambdaD;
					tbltype2.SFF = ele.SFF;
					tbltype2.DCDescription = string.IsNullOrEmpty(ele.DCDescription) ? string.Empty : ele.DCDescription;
					tbltype2.DCSelected = ele.DCSelected;
					tbltype2.DCRange = string.IsNullOrEmpty(ele.DcRange) ? string.Empty : ele.DcRange;
					tbltype2.DC = ele.DcValue;
					tbltype2.TypeName = ele.Name;
					tbltype2.Description = string.IsNullOrEmpty(ele.Description) ? string.Empty : ele.Description;
					tbltype2.T1 = getDoublevalue(ele.T1str, ele.T1);
					// General and IEC documents are copied in one call into one folder per
					// language code, each made by appending a backslash and the code, and are then
					// serialized into separate fields.
					DeviceAttachments DocAttachments = new DeviceAttachments();
					DeviceAttachments IECAttachment = new DeviceAttachments();
					string path = ele.DeviceManufacturerId + "\\" + ele.DeviceId + "\\" + ele.Usecase;
					IList<string> paths = new List<string>();
					foreach (string alang in langCodes)
					{
						paths.Add(path + "\\" + alang);
					}

					LibraryManagerAttachmentHelper.CopyElementttachmentFiles(DocAttachments, paths, ele.AttachmentsList, IECAttachment, ele.IECAttachmentsList);
					tbltype2.DocFileName = LibraryManagerAttachmentHelper.SerializeAttachments(DocAttachments);
					tbltype2.IECDoc = LibraryManagerAttachmentHelper.SerializeAttachments(IECAttachment);
					tbltype2.URLink = LibraryManagerAttachmentHelper.SerializeUrls(ele.URLsList);
					tbltype2.IECurl = LibraryManagerAttachmentHelper.SerializeUrls(ele.IECurllist);
					tbltype2.IECname = ele.IECname;
					tbltype2.IECdescription = string.IsNullOrEmpty(ele.IECdescription) ? string.Empty : ele.IECdescription;
					tbltype2.IconFileName = !string.IsNullOrEmpty(ele.IconFilePath) ? Path.GetFileName(ele.IconFilePath) : string.Empty;
					LibraryManagerAttachmentHelper.CopyIcons(ele.IconFilePath, path);
					// A non-wearing record has no exclusion, so its description is written empty.
					tbltype2.FaultExclusionDescription = string.Empty;
					tbltype2.ISOStandard = ele.IsoStandard;
					tbltype2.RDF = ele.RDF;
					tbltype2.DCManual = ele.ManualDC;
					return tbltype2;
				}
				else if (ele.Mode == (int)ItemModes.Calculated)
				{
					TypeTable3 tbltype3 = new TypeTable3();
					tbltype3.DeviceId = Convert.ToInt32(deviceId, CultureInfo.InvariantCulture);
					tbltype3.UsecaseId = Convert.ToInt32(ele.Usecase, CultureInfo.InvariantCulture);
					tbltype3.CRC = ele.CRC;
					tbltype3.RDF = ele.RDF;
					// Text fields win over the float values when they parse, so values typed by
					// the user are stored at double precision.
					tbltype3.B10 = getDoublevalue(ele.B10Str, (float)ele.B10);
					tbltype3.B10d = getDoublevalue(ele.B10dStr, ele.B10d);
					tbltype3.T10d = ele.T10d;
					tbltype3.nop = ele.NOPstr;
					tbltype3.MTTF = getDoublevalue(ele.MTTFStr,(float)ele.MTTF);
					tbltype3.MTTFd = getDoublevalue(ele.MTTFdStr, ele.MTTFd);
					tbltype3.Lambda = ele.Lambda;
					tbltype3.LambdaD = ele.LambdaD;
					tbltype3.SFF = ele.SFF;
					tbltype3.DCDescription = string.IsNullOrEmpty(ele.DCDescription) ? string.Empty : ele.DCDescription;
					tbltype3.DCSelected = ele.DCSelected;
					tbltype3.DCRange = string.IsNullOrEmpty(ele.DcRange) ? string.Empty : ele.DcRange;
					tbltype3.DC = ele.DcValue;
					tbltype3.TypeName = ele.Name;
					tbltype3.Description = string.IsNullOrEmpty(ele.Description) ? string.Empty : ele.Description;
					tbltype3.T1 = getDoublevalue(ele.T1str,(float)ele.T1);
					DeviceAttachments DocAttachments = new DeviceAttachments();
					DeviceAttachments IECAttachment = new DeviceAttachments();
					string path = ele.DeviceManufacturerId + "\\" + ele.DeviceId + "\\" + ele.Usecase;
					// Calculated elements copy attachments into the single use case folder with no
					// language subfolders.
					LibraryManagerAttachmentHelper.CopyElementttachmentFiles(DocAttachments, path, ele.AttachmentsList, IECAttachment, ele.IECAttachmentsList);
					tbltype3.DocFileName = LibraryManagerAttachmentHelper.SerializeAttachments(DocAttachments);
					tbltype3.IECDoc = LibraryManagerAttachmentHelper.SerializeAttachments(IECAttachment);
					tbltype3.IconFileName = !string.IsNullOrEmpty(ele.IconFilePath) ? Path.GetFileName(ele.IconFilePath) : string.Empty;
					LibraryManagerAttachmentHelper.CopyIcons(ele.IconFilePath, path);
					tbltype3.URLink = LibraryManagerAttachmentHelper.SerializeUrls(ele.URLsList);
					tbltype3.IECurl = LibraryManagerAttachmentHelper.SerializeUrls(ele.IECurllist);
					tbltype3.IECname = ele.IECname;
					tbltype3.IECdescription = string.IsNullOrEmpty(ele.IECdescription) ? string.Empty : ele.IECdescription;
					tbltype3.ISOStandard = ele.IsoStandard;
					tbltype3.Days = ele.Days;
					tbltype3.Hours = ele.Hours;
					tbltype3.Operationtime = ele.Year;
					tbltype3.Noofoperations = ele.Opsperyr;
					tbltype3.Noofoperationsunit = ele.OperationsUnit;
					tbltype3.Operationtunit = ele.IntervalUnit;
					tbltype3.ManualNop = ele.ManualNop;
					tbltype3.DCManual = ele.ManualDC;
					return tbltype3;
				}
				else if (ele.Mode == (int)ItemModes.ExcludedMode)
				{
					TypeTable2 tbltype2 = new TypeTable2();
					tbltype2.DeviceId = Convert.ToInt32(deviceId, CultureInfo.InvariantCulture);
					tbltype2.UsecaseId = Convert.ToInt32(ele.Usecase, CultureInfo.InvariantCulture);
					tbltype2.CRC = ele.CRC;
					// Only identity, descriptions, T1, DC text and attachments are written; the
					// reliability numbers stay at their TypeTable2 defaults. T1 comes from the
					// float alone, not from T1str.
					tbltype2.FaultExclusion = true;
					tbltype2.FaultExclusionDescription = ele.FaultExclusionDescription;
					tbltype2.TypeName = ele.Name;
					tbltype2.Description = string.IsNullOrEmpty(ele.Description) ? string.Empty : ele.Description;
					tbltype2.T1 = (float)ele.T1;
					tbltype2.DCDescription = string.IsNullOrEmpty(ele.DCDescription) ? string.Empty : ele.DCDescription;
					tbltype2.DCRange = string.IsNullOrEmpty(ele.DcRange) ? string.Empty : ele.DcRange;
					DeviceAttachments DocAttachments = new DeviceAttachments();
					DeviceAttachments IECAttachment = new DeviceAttachments();
					string path = ele.DeviceManufacturerId + "\\" + ele.DeviceId + "\\" + ele.Usecase;
					LibraryManagerAttachmentHelper.CopyElementttachmentFiles(DocAttachments, path, ele.AttachmentsList, IECAttachment, ele.IECAttachmentsList);
					tbltype2.DocFileName = LibraryManagerAttachmentHelper.SerializeAttachments(DocAttachments);
					tbltype2.IECDoc = LibraryManagerAttachmentHelper.SerializeAttachments(IECAttachment);
					tbltype2.IconFileName = !string.IsNullOrEmpty(ele.IconFilePath) ? Path.GetFileName(ele.IconFilePath) : string.Empty;
					LibraryManagerAttachmentHelper.CopyIcons(ele.IconFilePath, path);
					tbltype2.URLink = LibraryManagerAttachmentHelper.SerializeUrls(ele.URLsList);
					tbltype2.IECurl = LibraryManagerAttachmentHelper.SerializeUrls(ele.IECurllist);
					tbltype2.IECname = ele.IECname;
					tbltype2.IECdescription = string.IsNullOrEmpty(ele.IECdescription) ? string.Empty : ele.IECdescription;
					tbltype2.IconFileName = !string.IsNullOrEmpty(ele.IconFilePath) ? Path.GetFileName(ele.IconFilePath) : string.Empty;
					LibraryManagerAttachmentHelper.CopyIcons(ele.IconFilePath, path);
					tbltype2.ISOStandard = ele.IsoStandard;
					tbltype2.DCManual = ele.ManualDC;
					return tbltype2;
				}
			}

			return null;
		}

		/// <summary>
		/// Assigns the urls into subsystems.
		/// </summary>
		/// <param name="comp">The comp.</param>
		/// <param name="urLink">The ur link.</param>
		private static void AssignUrlsIntoSubsystems(PropertyBase comp, string urLink)
		{
			// An empty or null URL string leaves the existing list as it is, unlike the attachment
			// helper, which clears its list in that case.
			if (!string.IsNullOrEmpty(urLink) && comp != null)
			{
				comp.URLsList.Clear();
				ObservableCollection<URLs> urls = LibraryManagerAttachmentHelper.DeSerializeUrlsXml(urLink);
				foreach (URLs url in urls)
				{
					comp.URLsList.Add(url);
				}
			}
		}

		/// <summary>
		/// Assigns the iecurls.
		/// </summary>
		/// <param name="comp">The comp.</param>
		/// <param name="urLink">The ur link.</param>
		private static void AssigniecUrls(Element comp, string urLink)
		{
			// Fills the IEC URL list the same way as AssignUrlsIntoSubsystems, leaving it
			// untouched when the string is empty.
			if (!string.IsNullOrEmpty(urLink) && comp != null)
			{
				comp.IECurllist.Clear();
				ObservableCollection<URLs> urls = LibraryManagerAttachmentHelper.DeSerializeUrlsXml(urLink);
				foreach (URLs url in urls)
				{
					comp.IECurllist.Add(url);
				}
			}
		}

		/// <summary>
		/// Assigns the attachments into subsystems.
		/// </summary>
		/// <param name="comp">The comp.</param>
		/// <param name="docFileName">Name of the doc file.</param>
		/// <param name="Usecase">The usecase.</param>
		private static void AssignAttachmentsIntoSubsystems(PropertyBase comp, string docFileName, string Usecase, string activelanguage)
		{
			// The stored attachment paths are relative file names. Each is prefixed with the
			// database path, library file name, manufacturer, device, use case and language
			// folder, and the list is replaced.
			if (!string.IsNullOrEmpty(docFileName) && comp != null)
			{
				DeviceAttachments deviceAttachments = LibraryManagerAttachmentHelper.DeSerializeAttachmentsXml(docFileName);
				string dbPath = LibraryManagementWindow.GetDBPath();
				// The database path and the library file name are joined with no separator. For
				// example, "D:\Db\", "Lib1", manufacturer 5, device "12", use case "40", language
				// "en" and file "a.pdf" give "D:\Db\Lib1\5\12\40\en\a.pdf".
				string strpath = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}{3}{4}{5}{6}{7}{8}", dbPath, LibraryManagerDA.LibraryFileName, "\\", comp.DeviceManufacturerId, "\\", comp.DeviceId, "\\", Usecase, "\\");
				strpath = strpath + activelanguage + "\\";
				comp.AttachmentsList.Clear();
				if (deviceAttachments != null)
				{
					foreach (Attachments att in deviceAttachments.DeviceAttachmentsList)
					{
						att.FilePath = string.Format(CultureInfo.InvariantCulture, @"{0}{1}", strpath, att.FilePath);
					}

					foreach (Attachments attchment in deviceAttachments.DeviceAttachmentsList)
					{
						comp.AttachmentsList.Add(attchment);
					}
				}
			}

			// No document string means no attachments, so the list is emptied rather than kept.
			if (string.IsNullOrEmpty(docFileName) && comp != null)
			{
				comp.AttachmentsList.Clear();
			}
		}

		/// <summary>
		/// Assigns the IEC attachments.
		/// </summary>
		/// <param name="comp">The comp.</param>
		/// <param name="docFileName">Name of the doc file.</param>
		/// <param name="Usecase">The usecase.</param>
		private static void AssignIECAttachments(Element comp, string docFileName, string Usecase, string activelanguage)
		{
			// Builds the IEC document list with the same folder rule and the same clearing on an
			// empty string as AssignAttachmentsIntoSubsystems.
			if (!string.IsNullOrEmpty(docFileName) && comp != null)
			{
				DeviceAttachments deviceAttachments = LibraryManagerAttachmentHelper.DeSerializeAttachmentsXml(docFileName);
				string dbPath = LibraryManagementWindow.GetDBPath();

				string strpath = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}{3}{4}{5}{6}{7}{8}", dbPath, LibraryManagerDA.LibraryFileName, "\\", comp.DeviceManufacturerId, "\\", comp.DeviceId, "\\", Usecase, "\\");
				strpath = strpath + activelanguage + "\\";
				comp.IECAttachmentsList.Clear();
				if (deviceAttachments != null)
				{
					foreach (Attachments att in deviceAttachments.DeviceAttachmentsList)
					{
						att.FilePath = string.Format(CultureInfo.InvariantCulture, @"{0}{1}", strpath, att.FilePath);
					}

					foreach (Attachments attchment in deviceAttachments.DeviceAttachmentsList)
					{
						comp.IECAttachmentsList.Add(attchment);
					}
				}
			}

			if (string.IsNullOrEmpty(docFileName) && comp != null)
			{
				comp.IECAttachmentsList.Clear();
			}
		}
		/// <summary>
		/// Assings the iconfilepath.
		/// </summary>
		/// <param name="comp">The comp.</param>
		/// <param name="iconFileName">Name of the icon file.</param>
		/// <param name="usecase">The usecase.</param>
		public static void AssingIconfilepath(PropertyBase comp, string iconFileName, string usecase)
		{
			// The icon folder has no language level. The path is set even when the icon name is
			// empty, leaving it pointing at the use case folder with a trailing backslash; comp
			// must not be null.
			string dbPath = LibraryManagementWindow.GetDBPath();
			string strpath = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}{3}{4}{5}{6}{7}{8}", dbPath, LibraryManagerDA.LibraryFileName, "\\", comp.DeviceManufacturerId, "\\", comp.DeviceId, "\\", usecase, "\\");
			comp.IconFilePath = strpath + iconFileName;
		}

		/// <summary>
		/// Gets the performance level.
		/// </summary>
		/// <param name="pl">The pl.</param>
		/// <returns></returns>
		internal static PerformanceLevel GetPerformanceLevel(string pl)
		{
			// Only lower-case letters a to e are recognised; "A", null or "_" map to
			// PerformanceLevel._, which is also what the enum name "_" written by
			// ConvertSubSystemsToTypeTables reads back as.
			switch (pl)
			{
				case "a":
					return PerformanceLevel.a;
				case "b":
					return PerformanceLevel.b;
				case "c":
					return PerformanceLevel.c;
				case "d":
					return PerformanceLevel.d;
				case "e":
					return PerformanceLevel.e;
				default:
					return PerformanceLevel._;
			}
		}

		/// <summary>
		/// Gets the SILCL.
		/// </summary>
		/// <param name="sil">The sil.</param>
		/// <returns></returns>
		internal static SILCL GetSILCL(string sil)
		{
			// Only "1", "2" and "3" are recognised; any other text, including null, gives SILCL._.
			switch (sil)
			{
				case "1":
					return SILCL.SIL1;
				case "2":
					return SILCL.SIL2;
				case "3":
					return SILCL.SIL3;
				default:
					return SILCL._;
			}
		}

		/// <summary>
		/// Gets the category.
		/// </summary>
		/// <param name="cat">The cat.</param>
		/// <returns></returns>
		internal static Category GetCategory(string cat)
		{
			// Codes are case-sensitive, so "b" gives Category._ and only "B" gives CategoryB. This
			// is the inverse of GetCategoryValue.
			switch (cat)
			{
				case "1":
					return Category.Category1;
				case "2":
					return Category.Category2;
				case "3":
					return Category.Category3;
				case "4":
					return Category.Category4;
				case "B":
					return Category.CategoryB;
				default:
					return Category._;
			}
		}

		/// <summary>
		/// Gets the category value.
		/// </summary>
		/// <param name="cat">The cat.</param>
		/// <returns></returns>
		internal static string GetCategoryValue(string cat)
		{
			// Takes the enum member name, as produced by Category.ToString, and returns the short
			// stored code; unknown names give an empty string.
			switch (cat)
			{
				case "Category1":
					return "1";
				case "Category2":
					return "2";
				case "Category3":
					return "3";
				case "Category4":
					return "4";
				case "CategoryB":
					return "B";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Reads the requirement check list.
		/// </summary>
		/// <param name="requirementLst">The requirement LST.</param>
		/// <param name="ssystem">The ssystem.</param>
		private static void ReadRequirementCheckList(string requirementLst, EVRIVIK.Model.Subsystem ssystem)
		{
			// An empty string leaves every requirement flag unchanged. Text that is not XML makes
			// LoadXml throw, and a root other than RequirementList is ignored.
			if (string.IsNullOrEmpty(requirementLst))
			{
				return;
			}
			
			XmlDocument reqDoc = new XmlDocument();
			reqDoc.LoadXml(requirementLst);
			if (reqDoc.DocumentElement.Name.Equals("RequirementList"))
			{
				// The nine flags read here must all be present, since a missing node leaves
				// SelectSingleNode returning null. Convert.ToBoolean accepts the "true" and
				// "false" text that WriteRequirementList produces.
				ssystem.Basicsafety = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("Basicsafety").InnerText, CultureInfo.CurrentCulture);
				ssystem.Welltriedcomponents = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("Welltriedcomponents").InnerText, CultureInfo.CurrentCulture);
				ssystem.Welltriedsafety = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("Welltriedsafety").InnerText, CultureInfo.CurrentCulture);
				ssystem.MTTFdTE = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("MTTFdTE").InnerText, CultureInfo.CurrentCulture);
				ssystem.Demandrate = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("Demandrate").InnerText, CultureInfo.CurrentCulture);
				ssystem.Diagnosticcheck = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("Diagnosticcheck").InnerText, CultureInfo.CurrentCulture);
				ssystem.Faultreaction = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("Faultreaction").InnerText, CultureInfo.CurrentCulture);
				ssystem.Singlefaulttolerant = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("Singlefaulttolerant").InnerText, CultureInfo.CurrentCulture);
                ssystem.Accumulatefault = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("Accumulatefault").InnerText, CultureInfo.CurrentCulture);
                // The selection is parsed case-insensitively by enum name, and text that does not
                // parse falls back to DemandRateLessthan100. Without the node, the selection is
                // set to that value only when Demandrate is true.
                XmlNode node = reqDoc.DocumentElement.SelectSingleNode("DemandrateSelection");
				if (node != null)
				{
					Demandrate demandrateval = Demandrate.DemandRateLessthan100;
					try
					{
						demandrateval = (Demandrate)Enum.Parse(typeof(Demandrate), node.InnerText, true);
					}
					catch (Exception)
					{
					}
					
					ssystem.DemandrateSel = demandrateval;
				}
				else
				{
					////To handle migration from earlier version
					if (ssystem.Demandrate)
					{
						ssystem.DemandrateSel = Demandrate.DemandRateLessthan100;
					}
				}

				// Each of these three flags is reset to false first and read only when its node
				// exists, so older requirement XML without them yields false.
				ssystem.ProvenInUseOrWellTried = false;
				if (reqDoc.DocumentElement.SelectSingleNode("ProvenInUseOrWelltried") != null)
				{
					ssystem.ProvenInUseOrWellTried = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("ProvenInUseOrWelltried").InnerText, CultureInfo.CurrentCulture);
				}

				ssystem.MTTFdTestChannel10Yrs = false;
				if (reqDoc.DocumentElement.SelectSingleNode("MTTFdTestChannel10Yrs") != null)
				{
					ssystem.MTTFdTestChannel10Yrs = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("MTTFdTestChannel10Yrs").InnerText, CultureInfo.CurrentCulture);
				}

				ssystem.T10ProvenInUseData = false;
				if (reqDoc.DocumentElement.SelectSingleNode("T10ProvenInUseData") != null)
				{
					ssystem.T10ProvenInUseData = Convert.ToBoolean(reqDoc.DocumentElement.SelectSingleNode("T10ProvenInUseData").InnerText, CultureInfo.CurrentCulture);
				}
			}
		}

		/// <summary>
		/// Writes the requirement list.
		/// </summary>
		/// <param name="ssystem">The ssystem.</param>
		/// <returns></returns>
		private static string WriteRequirementList(EVRIVIK.Model.Subsystem ssystem)
		{
			// A null subsystem gives an empty string, which ReadRequirementCheckList treats as
			// having no requirements. Booleans are written as "true" or "false" and the demand
			// rate as its enum name, all on one unformatted line.
			string val = string.Empty;
			if (ssystem != null)
			{
				System.Xml.Linq.XDocument reqList = new System.Xml.Linq.XDocument(
						new System.Xml.Linq.XElement("RequirementList", 
								new System.Xml.Linq.XElement("Basicsafety", ssystem.Basicsafety),
								new System.Xml.Linq.XElement("Welltriedcomponents", ssystem.Welltriedcomponents),
								new System.Xml.Linq.XElement("Welltriedsafety", ssystem.Welltriedsafety),
								new System.Xml.Linq.XElement("MTTFdTE", ssystem.MTTFdTE),
								new System.Xml.Linq.XElement("Demandrate", ssystem.Demandrate),
								new System.Xml.Linq.XElement("Diagnosticcheck", ssystem.Diagnosticcheck),
								new System.Xml.Linq.XElement("Faultreaction", ssystem.Faultreaction),
								new System.Xml.Linq.XElement("Singlefaulttolerant", ssystem.Singlefaulttolerant),
								new System.Xml.Linq.XElement("Accumulatefault", ssystem.Accumulatefault),
								new System.Xml.Linq.XElement("DemandrateSelection", ssystem.DemandrateSel),
                                new System.Xml.Linq.XElement("T10ProvenInUseData", ssystem.T10ProvenInUseData),
                                new System.Xml.Linq.XElement("ProvenInUseOrWelltried",ssystem.ProvenInUseOrWellTried),
                                new System.Xml.Linq.XElement("MTTFdTestChannel10Yrs",ssystem.MTTFdTestChannel10Yrs)));

				val = reqList.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
				
			}

			return val;
		}

		/// <summary>
		/// Gets the type of the subsystem.
		/// </summary>
		/// <param name="catName">Name of the cat.</param>
		/// <returns>SubsystemTypes</returns>
		public static SubsystemTypes GetSubsystemType(string catName)
		{
			// The checks run in a fixed order and the first match wins, so a name containing both
			// "Sensor" and "Logic" gives Sensor. The search is case-sensitive, and catName must
			// not be null.
			if (catName.Contains(Localization.Step3_template_sensor) || catName.Contains(Localization.Step3_Sensor) || catName.Contains("sensor") || catName.Contains("Sensor"))
			{
				return SubsystemTypes.Sensor;
			}
			else if (catName.Contains(Localization.Step3_template_actuator) || catName.Contains(Localization.Step3_Actuator) || catName.Contains("Actuator") || catName.Contains("actuator"))
			{
				return SubsystemTypes.Actuator;
			}
			else if (catName.Contains(Localization.Step3_template_input) || catName.Contains(Localization.Step3_Input) || catName.Contains("Input") || catName.Contains("input"))
			{
				return SubsystemTypes.Input;
			}
			else if (catName.Contains(Localization.Step3_template_logic) || catName.Contains(Localization.Step3_Logic) || catName.Contains("Logic") || catName.Contains("logic"))
			{
				return SubsystemTypes.Logic;
			}
            else if (catName.Contains(Localization.Step3_template_output) || catName.Contains(Localization.Step3_Output) || catName.Contains("Output") || catName.Contains("output"))
			{
				return SubsystemTypes.Output;
			}
			else
			{
				return SubsystemTypes.None;
			}
		}

		/// <summary>
		/// Gets the name of the sub group name by ID.
		/// </summary>
		/// <param name="groupID">The group ID.</param>
		/// <param name="catID">The cat ID.</param>
		/// <returns></returns>
		public static string GetSubGroupNameByID(int groupID, int catID)
		{
			// Returns the first subgroup with the id among those of the category, or an empty
			// string when the list is null or has no match.
			ObservableCollection<Subgroup> subgroups = LibraryManagerDA.GetAllGroupsByCategoryId(catID.ToString(CultureInfo.InvariantCulture));
			if (subgroups != null)
			{
				Subgroup subgroup = subgroups.FirstOrDefault(x => x.SubgroupId == groupID);
				if (subgroup != null)
				{
					return subgroup.SubgroupName;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Gets the name of the categoery name by ID.
		/// </summary>
		/// <param name="catID">The cat ID.</param>
		/// <param name="mfgID">The MFG ID.</param>
		/// <returns></returns>
		public static string GetCategoeryNameByID(int catID, int mfgID)
		{
			// Returns the first category with the id among the manufacturer's categories, or an
			// empty string when none matches.
			ObservableCollection<EVRIVIK.Library.Model.Category> categories = LibraryManagerDA.GetAllCategoriesByManufactureId(mfgID.ToString(CultureInfo.InvariantCulture));
			if (categories != null)
			{
				EVRIVIK.Library.Model.Category cat = categories.FirstOrDefault(x => x.CategoryId == catID);
				if (cat != null)
				{
					return cat.CategoryName;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Arranges the library versions.
		/// </summary>
		/// <param name="LibList">The lib list.</param>
		/// <param name="projview">if set to <c>true</c> [main project view].</param>
		public static void ArrangeLibraryVersions(ObservableCollection<LibraryMetaData> LibList, bool projview = false)
		{
			// Libraries that share a LibraryName get "Name Vmajor.minor" as their display name,
			// plus " (Locked)" in the project view. Libraries with a unique name keep whatever
			// DisplayName they already had.
			var duplicates = from s in LibList
							 group s by s.LibraryName into g
							 where g.Count() > 1
							 from l in g
							 select l;
			var duped = duplicates.ToList();
			foreach (var data in LibList)
			{
				foreach (var ti in duped)
				{
					if (data.LibraryID == ti.LibraryID)
					{
						data.DisplayName = data.LibraryName + " V" + SetLibraryVersion(data.LibraryVersion);
						if (projview && data.Locked)
						{
							data.DisplayName = data.DisplayName + " (Locked)";
						}

						break;
					}
				}
			}
		}

		/// <summary>
		/// Sets the library version.
		/// </summary>
		/// <param name="versionVal">The version val.</param>
		/// <returns></returns>
		private static string SetLibraryVersion(string versionVal)
		{
			// The version must have at least two numeric parts; parsing drops leading zeros and
			// ignores later parts, so "01.02.0003" gives "1.2".
			string[] splittedVersion = versionVal.Split('.');
			long major = Convert.ToInt64(splittedVersion[0], CultureInfo.InvariantCulture);
			long minor = Convert.ToInt64(splittedVersion[1], CultureInfo.InvariantCulture);
			return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", major, minor);
		}

		/// <summary>
		/// Arranges the device versions.
		/// </summary>
		/// <param name="devices">The devices.</param>
		public static void ArrangeDeviceVersions(ObservableCollection<Device> devices)
		{
			if (devices != null)
			{
				// Every device's display name is reset to its plain name first. Devices sharing an
				// Identifier then get the version appended, so "2.10.3" and "2.11.0" show as "Name
				// V2.10" and "Name V2.11". UpdateLibInfo sets MultipleVersions when the two names
				// differ.
				var duplicates = from s in devices
								 group s by s.Identifier into g
								 where g.Count() > 1
								 from l in g
								 select l;
				var duped = duplicates.ToList();
				foreach (var data in devices)
				{
					data.DisplayName = data.DeviceName;
					foreach (var ti in duped)
					{
						if (data.DeviceId == ti.DeviceId)
						{
							data.DisplayName = data.DeviceName + " V" + DeviceVersionMajorMinor(data.Version);                            
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the device version.
		/// </summary>
		/// <param name="versionVal">The version val.</param>
		/// <returns></returns>
		public static string DeviceVersion(string versionVal)
		{
			// Needs three numeric parts, each within the Int16 range; "1.02.003" gives "1.2.3",
			// and a part above 32767 throws OverflowException.
			string[] splittedVersion = versionVal.Split('.');
			short major = Convert.ToInt16(splittedVersion[0], CultureInfo.InvariantCulture);
            short minor = Convert.ToInt16(splittedVersion[1], CultureInfo.InvariantCulture);
            short patch = Convert.ToInt16(splittedVersion[2], CultureInfo.InvariantCulture);
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", major, minor, patch);
		}

        /// <summary>
        /// Gets the device version MAJ MIN.
        /// </summary>
        /// <param name="versionVal">The version val.</param>
        /// <returns></returns>
        public static string DeviceVersionMajorMinor(string versionVal)
        {
            // Keeps only major and minor, so "2.10.3" gives "2.10".
            string[] splittedVersion = versionVal.Split('.');
            short major = Convert.ToInt16(splittedVersion[0], CultureInfo.InvariantCulture);
            short minor = Convert.ToInt16(splittedVersion[1], CultureInfo.InvariantCulture);
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", major,minor);
        }
		/// <summary>
		/// Gets the application path.
		/// </summary>
		/// <returns></returns>
		public static string GetAppPath()
		{
			// Returns the folder of the executing assembly without a trailing separator.
			return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
		}

		/// <summary>
		/// Compares the objects.
		/// </summary>
		/// <param name="current">The current.</param>
		/// <param name="prev">The prev.</param>
		/// <param name="objname">The objname.</param>
		/// <returns></returns>
		public static bool CompareObjects(object current, object prev, string objname)
		{
			// Both objects are serialized with the XmlSerializer for the type chosen by objname
			// and compared with XmlDiff. The method returns true when they differ. Because child
			// order is ignored, a reordered list does not count as a change. Any exception returns
			// false, the same as no difference.
			try
			{
				MemoryStream currms = new MemoryStream();
				MemoryStream prevms = new MemoryStream();
				XmlDocument currdoc = new XmlDocument();
				XmlDocument prevdoc = new XmlDocument();
				Microsoft.XmlDiffPatch.XmlDiff diff = new Microsoft.XmlDiffPatch.XmlDiff();
				if (objname == "subsystem")
				{
					System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(EVRIVIK.Model.Subsystem));
					ser.Serialize(currms, current);
					currms.Position = 0;
					currdoc.Load(currms);
					System.Xml.Serialization.XmlSerializer ser1 = new System.Xml.Serialization.XmlSerializer(typeof(EVRIVIK.Model.Subsystem));
					ser1.Serialize(prevms, prev);
					prevms.Position = 0;
					prevdoc.Load(prevms);
				}
				else if (objname == "element")
				{
					System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(EVRIVIK.Model.Element));
					ser.Serialize(currms, current);
					currms.Position = 0;
					currdoc.Load(currms);
					System.Xml.Serialization.XmlSerializer ser1 = new System.Xml.Serialization.XmlSerializer(typeof(EVRIVIK.Model.Element));
					ser1.Serialize(prevms, prev);
					prevms.Position = 0;
					prevdoc.Load(prevms);
				}
				else if (objname == "device")
				{
					System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(EVRIVIK.Library.Model.Device));
					ser.Serialize(currms, current);
					currms.Position = 0;
					currdoc.Load(currms);
					System.Xml.Serialization.XmlSerializer ser1 = new System.Xml.Serialization.XmlSerializer(typeof(EVRIVIK.Library.Model.Device));
					ser1.Serialize(prevms, prev);
					prevms.Position = 0;
					prevdoc.Load(prevms);
				}
				else if (objname == "attachments")
				{
					System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.ObjectModel.Collection<Attachments>));
					ser.Serialize(currms, current);
					currms.Position = 0;
					currdoc.Load(currms);
					System.Xml.Serialization.XmlSerializer ser1 = new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.ObjectModel.Collection<Attachments>));
					ser1.Serialize(prevms, prev);
					prevms.Position = 0;
					prevdoc.Load(prevms);
				}
				else if (objname == "urls")
				{
					System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.ObjectModel.Collection<URLs>));
					ser.Serialize(currms, current);
					currms.Position = 0;
					currdoc.Load(currms);
					System.Xml.Serialization.XmlSerializer ser1 = new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.ObjectModel.Collection<URLs>));
					ser1.Serialize(prevms, prev);
					prevms.Position = 0;
					prevdoc.Load(prevms);
				}

				diff.Options = Microsoft.XmlDiffPatch.XmlDiffOptions.IgnoreChildOrder | Microsoft.XmlDiffPatch.XmlDiffOptions.IgnoreComments | Microsoft.XmlDiffPatch.XmlDiffOptions.IgnoreWhitespace | Microsoft.XmlDiffPatch.XmlDiffOptions.IgnoreXmlDecl | Microsoft.XmlDiffPatch.XmlDiffOptions.IgnoreDtd;
				return !diff.Compare(currdoc.DocumentElement, prevdoc.DocumentElement);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the library version from data base name.
		/// </summary>
		/// <param name="libraryName">Name of the library.</param>
		/// <param name="majorversion">The majorversion.</param>
		/// <param name="minversion">The minversion.</param>
		/// <param name="LibId">The library identifier.</param>
		/// <returns></returns>
		public static string GetLibraryVersionFromName(string libraryName, out string majorversion, out string minversion, out string LibId)
		{
			// The name ends in two nine-digit fields, major then minor, after the library id. For
			// example, "ABC" + "000000002" + "000000013" gives LibId "ABC", major "2", minor "13"
			// and " V2.13". Names shorter than 18 characters give empty results, and non-digit
			// fields throw.
			string strReturnValue = string.Empty;
			majorversion = string.Empty;
			minversion = string.Empty;
			LibId = string.Empty;
			if (libraryName.Length < 18)
			{
				return strReturnValue;
			}

			if (!string.IsNullOrEmpty(libraryName))
			{
				majorversion = libraryName.Substring(libraryName.Length - 18, 9);
				minversion = libraryName.Substring(libraryName.Length - 9, 9);
				int len = libraryName.Length - 18;
				LibId = libraryName.Substring(0, len);
				if (!string.IsNullOrEmpty(majorversion))
				{
					majorversion = int.Parse(majorversion, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
				}

				if (!string.IsNullOrEmpty(minversion))
				{
					minversion = int.Parse(minversion, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
				}

				if (!string.IsNullOrEmpty(majorversion) && !string.IsNullOrEmpty(minversion))
				{
					strReturnValue = " V" + majorversion + "." + minversion;
				}
			}

			return strReturnValue;
		}

		/// <summary>
		/// Updates the library information.
		/// </summary>
		/// <param name="destComponent">The property base.</param>
		/// <param name="dev">The dev.</param>
		public static void UpdateLibInfo(EVRIVIK.Model.PropertyBase destComponent, EVRIVIK.Library.Model.Device srcComponent, bool fromlib = true)
		{
			// With fromlib, full library details are taken from the device. The library file and
			// library name come from the currently open library, and the manufacturer from the
			// cached manufacturer list, left unchanged when not found. MultipleVersions is only
			// ever set to true here, never reset.
			if (destComponent == null || srcComponent == null)
			{
				return;
			}

			if (fromlib)
			{
				destComponent.DeviceVersion = srcComponent.Version;
				destComponent.DeviceId = srcComponent.DeviceId.ToString(CultureInfo.InvariantCulture);
				destComponent.DeviceLibrary = LibraryManagerDA.LibraryFileName;
				destComponent.DeviceLibraryName = LibraryManagementWindow.LibraryName;
				destComponent.Library = srcComponent.Library;
				destComponent.DeviceIdentifier = srcComponent.Identifier;
				destComponent.DeviceName = srcComponent.DeviceName;
				Manufacturer mfg = LibraryManagerDA.Manufacturers.Where(manu => manu.ManufaturerId == srcComponent.ManufatureId).FirstOrDefault();
				if (mfg != null)
				{
					destComponent.DeviceManufacturer = mfg.ManufacturerName;
					destComponent.DeviceManufacturerId = mfg.ManufaturerId;
				}

				destComponent.DeviceCategory = srcComponent.categoryname;
				destComponent.DevicePartNumber = srcComponent.PartNumber;
				destComponent.DeviceGroup = GetSubGroupNameByID(srcComponent.SubgroupId, srcComponent.CategoryId);
				// ArrangeDeviceVersions changes DisplayName only for devices whose Identifier
				// occurs more than once, so a differing display name marks a device with several
				// versions; DeviceName must not be null.
				if (!srcComponent.DeviceName.Equals(srcComponent.DisplayName))
				{
					destComponent.MultipleVersions = true;
				}
			}
			else
			{

				// Outside the library view only version, identifier and manufacturer are updated;
				// the manufacturer name relies on GetDevice having filled Manufacturername.
				destComponent.DeviceVersion = srcComponent.Version;
				destComponent.DeviceIdentifier = srcComponent.Identifier;
				destComponent.DeviceManufacturer = srcComponent.Manufacturername;
				destComponent.DeviceManufacturerId = srcComponent.ManufatureId;
			}
		}

		/// <summary>
		/// Updates the library information.
		/// </summary>
		/// <param name="destComponent">The dest component.</param>
		/// <param name="srcComponent">The source component.</param>
		/// <param name="dev">The development.</param>
		public static void UpdateLibInfo(EVRIVIK.Model.PropertyBase destComponent, EVRIVIK.Model.PropertyBase srcComponent, Device dev)
		{
			// dev must not be null. Library, category, group and manufacturer name come from the
			// source component, which is the owning subsystem in AddelementstoSS; the
			// device-specific id, name, part number, identifier and manufacturer id come from dev.
			if (destComponent == null || srcComponent == null)
			{
				return;
			}

			destComponent.DeviceVersion = dev.Version;  ////Versioning changes, set as per source version
			destComponent.DeviceId = dev.DeviceId.ToString(CultureInfo.InvariantCulture);
			destComponent.DeviceLibrary = srcComponent.DeviceLibrary;
			destComponent.DeviceLibraryName = srcComponent.DeviceLibraryName;
			destComponent.Library = srcComponent.Library;
			destComponent.DeviceName = dev.DeviceName;
			destComponent.DeviceManufacturer = srcComponent.DeviceManufacturer; ////Versioning changes, set as per source version
			destComponent.DeviceManufacturerId = dev.ManufatureId;
			destComponent.DeviceCategory = srcComponent.DeviceCategory;
			destComponent.DevicePartNumber = dev.PartNumber;
			destComponent.DeviceGroup = srcComponent.DeviceGroup;
			destComponent.DeviceIdentifier = dev.Identifier;
		}

		#region Zip/Unzip solution

		/// <summary>
		/// Zips the specified zipfilepath.
		/// </summary>
		/// <param name="zipfilepath">The zipfilepath.</param>
		/// <param name="tmppath">The tmppath.</param>
		/// <param name="scrdirectiry">The scrdirectiry.</param>
		public static bool Zip(string zipfilepath, string tmppath, string scrdirectiry)
		{
			// The zip gets tmppath as its first entry under its bare file name, then every file
			// below scrdirectiry. Those entries are named relative to the parent folder, so
			// "D:\Work\Proj\img\a.png" with source "D:\Work\Proj" becomes "Proj\img\a.png". An
			// existing zip is deleted first.
			bool result = false;
			string filename = zipfilepath;
			string sourcePath = scrdirectiry;
			try
			{
				string[] filearr = null;
				if (Directory.Exists(sourcePath))
				{
					filearr = Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories);
					sourcePath = Path.GetDirectoryName(sourcePath);
				}

				if (File.Exists(filename))
				{
					File.Delete(filename);
				}

				java.io.FileOutputStream ostream = new java.io.FileOutputStream(filename);
				ZipOutputStream zipout = new ZipOutputStream(ostream);
				zipout.setLevel(9);
				java.io.FileInputStream fis = new java.io.FileInputStream(tmppath);
				ZipEntry entry = new ZipEntry(Path.GetFileName(tmppath));
				zipout.putNextEntry(entry);
				sbyte[] dataBufferz = new sbyte[1024];
				int readz;
				// A Java stream read returns -1 at the end, so the loop runs until then and writes
				// only the bytes actually read on each pass.
				while ((readz = fis.read(dataBufferz)) >= 0)
				{
					zipout.write(dataBufferz, 0, readz);
				}

				fis.close();
				if (filearr != null)
				{
					foreach (string FileToZip in filearr)
					{
						java.io.FileInputStream input = new java.io.FileInputStream(FileToZip);
						ZipEntry zipent = new ZipEntry(FileToZip.Replace(sourcePath + "\\", ""));
						zipout.putNextEntry(zipent);
						sbyte[] dataBuffer = new sbyte[1024];
						int read;
						while ((read = input.read(dataBuffer)) >= 0)
						{
							zipout.write(dataBuffer, 0, read);
						}

						input.close();
					}
				}

				zipout.closeEntry();
				zipout.close();
				ostream.close();
				// Unless the target ends with "SafetyProject", the temporary file and the source
				// folder are deleted after a successful zip. All attributes are set to Normal
				// first so read-only items do not block the recursive delete.
				if (!zipfilepath.EndsWith("SafetyProject"))
				{
					File.Delete(tmppath);
					if (Directory.Exists(scrdirectiry))
					{
						DirectoryInfo info = new DirectoryInfo(scrdirectiry);
						info.Attributes = FileAttributes.Normal;
						foreach (FileSystemInfo subItem in info.GetFileSystemInfos())
						{
							subItem.Attributes = FileAttributes.Normal;
						}

						string[] subDirectoriesOfRoot = Directory.GetDirectories(scrdirectiry, "*", SearchOption.AllDirectories);
						foreach (string subDir in subDirectoriesOfRoot)
						{
							DirectoryInfo subDirInfo = new DirectoryInfo(subDir);
							subDirInfo.Attributes = FileAttributes.Normal;
							foreach (FileSystemInfo subItem in subDirInfo.GetFileSystemInfos())
							{
								subItem.Attributes = FileAttributes.Normal;
							}
						}

						Directory.Delete(scrdirectiry, true);
					}
				}

				return true;
			}
			catch
			{
				// On failure the same cleanup rule applies, with its own errors ignored, and the
				// method returns false.
				if (!zipfilepath.EndsWith("SafetyProject"))
				{
					try
					{
						File.Delete(tmppath);
						if (Directory.Exists(scrdirectiry))
						{
							Directory.Delete(scrdirectiry, true);
						}
					}
					catch
					{
						//// In certain file operations exception are expected.
						//// Ignore any exception thrown while clean up operations after zip. 
						//// This can be due to multiple instances of application access to file system at the same time.
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Unzips the specified srczip.
		/// </summary>
		/// <param name="srczip">The srczip.</param>
		/// <param name="destdir">The destdir.</param>
		/// <param name="project">if set to <c>true</c> [project].</param>
		public static bool Unzip(string srczip, string destdir, bool project, ref string extractedfile, int id = 0)
		{
			// An empty archive is refused at once; the rest of the work is inside a try, so
			// failures return false rather than throwing.
			FileInfo info = new FileInfo(srczip);
			if (info.Length == 0)
			{
				return false;
			}

			ZipFile zipFile = null;
			List<ZipEntry> ZipItems = null;
			try
			{
				string filetoremove = string.Empty;
				zipFile = new ZipFile(srczip);
				ZipItems = GetZippedItems(zipFile);
				foreach (ZipEntry entry in ZipItems)
				{
					if (!entry.isDirectory())
					{
						java.io.InputStream stream = zipFile.getInputStream(entry);
						try
						{
							string filename = Path.GetFileName(entry.getName());
							// A file named "…Unzip." followed by the export extension or
							// SafetyProject marks the folder prefix to keep. For example,
							// "ProjUnzip.SafetyProject" gives "Proj". Only root entries or entries
							// under "Proj" are extracted after the marker is seen, and everything
							// is extracted before it.
							if (filename.Contains("Unzip."))
							{
								if (srczip.EndsWith(Localization.Export_abbExtension))
								{
									filetoremove = filename.Replace("Unzip." + Localization.Export_abbExtension, "");
								}
								else
								{
									filetoremove = filename.Replace("Unzip.SafetyProject", "");
								}
							}

							string path = Path.GetDirectoryName(entry.getName());
							if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(filetoremove) || path.StartsWith(filetoremove))
							{
								// A non-zero id puts the files in a numbered subfolder, so destdir
								// must end with a separator; "D:\Out\" with id 7 gives
								// "D:\Out\7\".
								string baseFolder = id != 0 ? destdir + id + "\\" : destdir;
								string npath = id != 0 ? destdir + id + "\\" + path : destdir + path;
								// Entries whose resolved path would land outside the base folder,
								// for example through "..\" segments, are skipped and extraction
								// continues.
								if (!IsInsideFolder(baseFolder, Path.Combine(npath, filename)))
								{
									continue;
								}

								Directory.CreateDirectory(npath);
								java.io.FileOutputStream stream2 = new java.io.FileOutputStream(Path.Combine(npath, filename));
								try
								{
									bool copystatus = CopyStream(stream, stream2);
									if (copystatus)
									{
										// Only the first extracted file is reported, and only when
										// the caller passed an empty string.
										if (string.IsNullOrEmpty(extractedfile))
										{
											extractedfile = Path.Combine(npath, filename);
										}
									}
									else
									{
										// An entry that cannot be read (a damaged archive)
										// refuses the whole archive.
										return false;
									}
								}
								finally
								{
									stream2.close();
								}
							}
						}
						catch
						{
							// Any error on one entry fails the whole call; files already written
							// stay on disk.
							return false;
						}
						finally
						{
							stream.close();
						}
					}
				}

				return true;
			}
			catch (ZipException)
			{
				return false;
			}
			catch
			{
				return false;
			}
			finally
			{
				// The entry list is cleared and the archive is closed on every exit path,
				// including the early returns inside the loop.
				if (ZipItems != null)
				{
					ZipItems.Clear();
				}

				if (zipFile != null)
				{
					zipFile.close();
				}
			}
		}

		/// <summary>
		/// Determines whether the target path resolves to a location under the base folder.
		/// </summary>
		/// <param name="baseFolder">The base folder.</param>
		/// <param name="target">The target path.</param>
		/// <returns></returns>
		private static bool IsInsideFolder(string baseFolder, string target)
		{
			// GetFullPath resolves ".." segments before the prefix test. For example, base
			// "D:\Out\" and target "D:\Out\..\x.txt" resolve to "D:\x.txt", which fails the test.
			// An empty base means the current directory with a trailing separator, with the target
			// combined onto it.
			string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
			if (string.IsNullOrEmpty(baseFolder) && !root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
			{
				root += Path.DirectorySeparatorChar;
			}

			string full = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? Path.Combine(root, target) : target);
			// The target must be strictly longer than the root, so the base folder itself does not
			// count as inside.
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
		}

		/// <summary>
		/// Gets the zipped items.
		/// </summary>
		/// <param name="file">The file.</param>
		/// <returns></returns>
		private static List<ZipEntry> GetZippedItems(ZipFile file)
		{

			// The Java enumeration is copied into a list so Unzip can walk it with foreach and
			// clear it in its finally block.
			List<ZipEntry> ret = new List<ZipEntry>();
			java.util.Enumeration enumerator = file.entries();
			while (enumerator.hasMoreElements())
			{
				ZipEntry item = (ZipEntry)enumerator.nextElement();

				ret.Add(item);
			}

			return ret;
		}

		/// <summary>
		/// Copies the stream.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="destination">The destination.</param>
		private static bool CopyStream(java.io.InputStream source, java.io.OutputStream destination)
		{
			// Copies in 8000-byte chunks. A read returning 0 or -1 ends the copy with true, and
			// any read or write exception returns false, which makes Unzip refuse the archive.
			sbyte[] buffer = new sbyte[8000];
			while (true)
			{
				try
				{
					int i = source.read(buffer, 0, buffer.Length);
					if (i <= 0)
					{
						return true;
					}

					destination.write(buffer, 0, i);
				}
				catch
				{
					return false;
				}
			}
		}

		#endregion
		
		/// <summary>
		/// Validates for ranges of VDMA parameters.
		/// </summary>
		/// <param name="param"></param>
		/// <param name="paramvalue"></param>
		/// <returns></returns>
		public static bool VDMARangeCheck(string param, double paramvalue)
		{
			// Bounds are inclusive and unknown parameter names return false. For example, tYear2
			// accepts 99.9 but not 100, and tRate rejects 0.001 because its upper bound is
			// 0.000999.
			bool returnval = false;

			switch (param)
			{
				case "tRate":
					returnval = (paramvalue >= 0.000000000000001 && paramvalue <= 0.000999) ? true : false;
					break;
				case "tYear7":
					returnval = (paramvalue >= 1 && paramvalue <= 9999999) ? true : false;
					break;
				case "tCycles":
					returnval = (paramvalue >= 0.01 && paramvalue <= 9990000000) ? true : false;
					break;
				case "tYear2":
					returnval = (paramvalue >= 1 && paramvalue <= 99.9) ? true : false;
					break;
				case "tPercent":
					returnval = (paramvalue >= 1 && paramvalue <= 100) ? true : false;
					break;
				default: break;
			}

			return returnval;
		}

		/// <summary>
		/// Gets the doublevalue.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		private static double getDoublevalue(string data, float value)
		{
			// Parsing uses the current culture and falls back to the float when the text is null
			// or does not parse. For example, "1,5" gives 1.5 in German settings but 15 in English
			// ones, where the comma is a thousands separator.
			try
			{
				double returnvalue;
				if (Double.TryParse(data, out returnvalue))
				{
					return returnvalue;
				}
				else
				{
					return value;
				}
			}
			catch
			{
				return value;
			}
		}

		/// <summary>
		/// Deletes the unusedfiles.
		/// </summary>
		/// <param name="srcdir">The source directory.</param>
		public static void DeleteUnusedfiles(string srcdir, Collection<Attachments> attlist, string iconfile = "")
		{
			// Only top-level files of the folder are checked, matched by exact file name. With no
			// attachments and no icon name, every top-level file is deleted, and any error ends
			// the loop silently.
			try
			{
				if (!Directory.Exists(srcdir))
				{
					return;
				}

				string[] files = Directory.GetFiles(srcdir);
				if (files == null || files.Count() == 0)
				{
					return;
				}

				foreach (string file in files)
				{
					Attachments att = null;
					// Files matching neither an attachment name nor the icon name are deleted.
					if (attlist != null && attlist.Count > 0)
					{
						att = attlist.Where(item => Path.GetFileName(item.FilePath).Equals(Path.GetFileName(file))).FirstOrDefault();
					}

					if (att == null)
					{
						if (string.IsNullOrEmpty(iconfile) || !Path.GetFileName(iconfile).Equals(Path.GetFileName(file)))
						{
							File.Delete(file);
						}
					}
				}
			}
			catch
			{
				//// In certain file operations exception are expected.
				//// Ignore any exception thrown while clean up operations. 
				//// This can be due to multiple instances of application access to file system at the same time.
			}
		}

		/// <summary>
		/// Deletes the unusedfiles.
		/// </summary>
		/// <param name="sbcol">The sbcol.</param>
		public static void DeleteUnusedfiles(string devid, List<EVRIVIK.Model.Subsystem> sbcol)
		{
			// Only the first two subsystems are used, and the folder comes from the first one's
			// manufacturer and use case plus devid. A file survives when it matches the first
			// subsystem's attachments by name, the second's by full path, or either icon by name.
			try
			{
				if (sbcol == null || sbcol.Count <= 0)
				{
					return;
				}

				EVRIVIK.Model.Subsystem sbits = sbcol[0];
				EVRIVIK.Model.Subsystem sbits1 = null;
				string dbPath = LibraryManagementWindow.GetDBPath();
				string strpath = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}{4}", dbPath, LibraryManagerDA.LibraryFileName, "\\", sbits.DeviceManufacturerId + "\\" + devid + "\\" + sbits.Usecase, @"\");
				if (sbcol.Count > 1)
				{
					sbits1 = sbcol[1];
				}

				if (!Directory.Exists(strpath))
				{
					return;
				}

				string[] files = Directory.GetFiles(strpath);
				if (files == null || files.Count() == 0)
				{
					return;
				}

				foreach (string file in files)
				{
					Attachments att = null;
					if (sbits.AttachmentsList != null && sbits.AttachmentsList.Count > 0)
					{
						att = sbits.AttachmentsList.Where(item => Path.GetFileName(item.FilePath).Equals(Path.GetFileName(file))).FirstOrDefault();
					}

					if (att == null && sbits1 != null)
					{
						if (sbits1.AttachmentsList != null && sbits1.AttachmentsList.Count > 0)
						{
							att = sbits1.AttachmentsList.Where(item => item.FilePath.Equals(file)).FirstOrDefault();
						}
					}

					if (att == null)
					{
						if (string.IsNullOrEmpty(sbits.IconFilePath) || !Path.GetFileName(sbits.IconFilePath).Equals(Path.GetFileName(file)))
						{
							if (sbits1 == null || string.IsNullOrEmpty(sbits1.IconFilePath) || !Path.GetFileName(sbits1.IconFilePath).Equals(Path.GetFileName(file)))
							{
								File.Delete(file);
							}
						}
					}
				}
			}
			catch
			{
				//// In certain file operations exception are expected.
				//// Ignore any exception thrown while clean up operations. 
				//// This can be due to multiple instances of application access to file system at the same time.
			}
		}

		/// <summary>
		/// Validates the T2 mandatory.
		/// </summary>
		/// <param name="subsystem">The subsystem.</param>
		public static void ValidateT2Mandatory(ref EVRIVIK.Model.Subsystem subsystem)
		{
			// Applies only to subsystems with at least two channels, and Channels must then hold
			// at least two entries. If either of the first two channels is empty, T2 is not
			// mandatory and the IEC results are cleared below.
			if (subsystem == null || subsystem.ChannelCount < 2)
			{
				return;
			}

			bool calcSILFlag = false;
			if (subsystem.Channels[0].Elements != null && subsystem.Channels[0].Elements.Count > 0 
				&& subsystem.Channels[1].Elements != null && subsystem.Channels[1].Elements.Count > 0)
			{
				calcSILFlag = true;
			}
			else
			{
				calcSILFlag = false;
				subsystem.T2Mandatory = false;
			}

			// The first channel with an element whose DC value is above zero makes T2 mandatory,
			// and T2 must then be non-empty and not "0". For example, DC 0.9 with T2str "" clears
			// the results, while T2str "8760" keeps them.
			if (calcSILFlag && subsystem.Channels[0].Elements != null && subsystem.Channels[0].Elements.Count > 0)
			{
				Element ele = subsystem.Channels[0].Elements.Where(item => item.DcValue > 0).FirstOrDefault();
				if (ele != null)
				{
					subsystem.T2Mandatory = true;
					if (string.IsNullOrEmpty(subsystem.T2str))
					{
						calcSILFlag = false;
					}
					else if (subsystem.T2str.Equals("0"))
					{
						calcSILFlag = false;
					}
					else
					{
						calcSILFlag = true;
					}
				}
				else
				{
					if (subsystem.Channels[1].Elements != null && subsystem.Channels[1].Elements.Count > 0)
					{
						ele = subsystem.Channels[1].Elements.Where(item => item.DcValue > 0).FirstOrDefault();
						if (ele != null)
						{
							subsystem.T2Mandatory = true;
							if (string.IsNullOrEmpty(subsystem.T2str))
							{
								calcSILFlag = false;
							}
							else if (subsystem.T2str.Equals("0"))
							{
								calcSILFlag = false;
							}
							else
							{
								calcSILFlag = true;
							}
						}
						else
						{
							subsystem.T2Mandatory = false;
						}
					}
					else
					{
						subsystem.T2Mandatory = false;
					}
				}
			}

			// Only the IEC results are cleared and the subsystem is marked invalid; the ISO values
			// are left untouched.
			if (!calcSILFlag)
			{
				subsystem.IECPFHd = 0;
				subsystem.SFF = 0;
				subsystem.DcValueIEC = 0;
				subsystem.SIL = SILCL._;
				subsystem.SFFstr = string.Empty;
				subsystem.DCstrIEC = string.Empty;
				subsystem.IECPFHdstr = string.Empty;
				subsystem.IsValid = false;
			}
		}
	}
}
