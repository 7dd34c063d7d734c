/*
 * Checks the core model that CoreBuild builds: element ids after deletes and UpdateIds, a save and
 * open round trip, ISO 13849-1 and IEC 62061 results with their messages, and the PL and DCavg
 * choices for an output subsystem without reliability data. Each test starts a fresh project with
 * its own id.
 */
using System.IO;
using System.Linq;
using EVRIVIK.Controller;
using EVRIVIK.Model;
using EVRIVIK.Utilities;
using Xunit;
using static EVRIVIK.Tests.Core.CoreBuild;

namespace EVRIVIK.Tests.Core
{
    [Collection("ProjectController")]
    public class CoreJobsTests
    {
        [Fact]
        public void BuildProject_IdsAreRenumberedAfterDeletes()
        {
            // The first function stays in zone 1 untouched; zone 2 holds the function under test,
            // so removing zone 1 later shifts its number.
            var first = Function(Standard.ISO13849_1, out var project);
            var zone2 = new Zone();
            project.AddZone(zone2);
            var sf = new SafetyFunction { IsoStandard = true, ID = new ItemID(2) };
            zone2.AddSafetyFunction(sf);
            for (int i = 0; i < 3; i++)
            {
                // Three category 3 subsystems get Index 0, 1 and 2.
                Subsystem(sf, 3, s => s.Category = Category.Category3);
            }
            var ss = sf.Subsystems[1];
            // Both elements go into channel 2 of the second subsystem, which has two channels.
            var e1 = Element(ss, 2, 1, e => e.MTTFdStr = "50");
            var e2 = Element(ss, 2, 1, e => e.MTTFdStr = "60");
            Assert.Equal(new[] { 1, 2 }, project.Zones.Select(z => z.ZoneID));
            Assert.Equal(2, ss.Channels.Count);
            Assert.Equal("2.2.2.2", Id(e2));

            sf.DeleteSubsystem(sf.Subsystems[0]);
            ss.Channels[1].DeleteElement(e1);
            Assert.Equal("2.1.2.1", Id(e2));
            Assert.Equal(0, e2.Index);

            project.DeleteZone(project.Zones[0]);
            project.UpdateIds();
            Assert.Equal(1, zone2.ZoneID);
            Assert.Equal(1, sf.ParentZoneID);
            Assert.Equal(new[] { 0, 1 }, sf.Subsystems.Select(s => s.Index));
            Assert.Equal("1.1.2.1", Id(e2));
        }

        [Fact]
        public void SaveAndOpen_GiveBackTheSameTree()
        {
            var sf = Function(Standard.ISO13849_1, out var project);
            sf.RequiredPL = PerformanceLevel.d;
            var ss = IsoRequirementsMet(Subsystem(sf, 3, s => s.Category = Category.Category4));
            B10dElement(ss, 1, "99");
            Element(ss, 2, 1, e => { e.MTTFdStr = "80"; e.DCStr = "99"; });
            Calculate(sf);
            // The same temp file is used again for the check on a file with no project in it, and
            // it is deleted before the opened tree is compared.
            var path = Path.GetTempFileName();

            Assert.True(Pc.Save(project.ProjectID, path));
            // The saved project is opened before the file is overwritten.
            var opened = ProjectController.Open(path);
            // A file that holds no project opens as null, which the window reports as a failed open.
            File.WriteAllText(path, "<Zone />");
            Assert.Null(ProjectController.Open(path));
            File.Delete(path);

            Assert.Equal(project.ProjectName, opened.ProjectName);
            Assert.Equal(Standard.ISO13849_1, opened.ProjectStandard);
            var osf = opened.Zones.Single().SafetyFunctions.Single();
            Assert.Equal(PerformanceLevel.d, osf.RequiredPL);
            Assert.Equal(sf.Performancelevel, osf.Performancelevel);
            var oss = osf.Subsystems.Single();
            // Category 4 with two elements at DC 99 comes back with PL e.
            Assert.Equal((Category.Category4, 3, PerformanceLevel.e), (oss.Category, oss.IsoModeType, oss.PerformanceLevel));
            Assert.Equal(ss.PFHd, oss.PFHd);
            var elements = oss.Channels.SelectMany(c => c.Elements).ToList();
            // Elements are listed channel by channel: the B10d element (mode 2) from channel 1,
            // then the MTTFd element (mode 1) from channel 2.
            Assert.Equal(new[] { 2, 1 }, elements.Select(e => e.Mode));
            Assert.Equal("2000000", elements[0].B10dStr);
            // The B10d element's MTTFd is derived, so it is compared with the value calculated
            // before the save rather than with a fixed number.
            Assert.Equal(ss.Channels[0].Elements[0].MTTFd, elements[0].MTTFd);
            Assert.Equal(80f, elements[1].MTTFd);
        }

        [Fact]
        public void IsoAnalysis_SubsystemsFromCategoryMttfdAndDc_GiveTheFunctionPL()
        {
            var sf = Function(Standard.ISO13849_1, out _);
            sf.RequiredPL = PerformanceLevel.c;
            var one = IsoRequirementsMet(Subsystem(sf, 3, s => s.Category = Category.Category1));
            // DC 0 on a single category 1 element.
            var ele = B10dElement(one, 1, "0");
            var two = IsoRequirementsMet(Subsystem(sf, 3, s => s.Category = Category.Category4));
            B10dElement(two, 1, "99");
            B10dElement(two, 2, "99");
            Calculate(sf);

            // 2000000 / 211200 = 9.47 years to T10d, MTTFd ten times that.
            Assert.Equal(9.4697, ele.T10d, 3);
            Assert.Equal(94.697f, ele.MTTFd, 2);
            Assert.Equal((Category.Category1, PerformanceLevel.c), (one.EffectiveCategory, one.PerformanceLevel));
            // 8760 hours a year × 94.697 years is 829546 hours, so the PFHd is about 1.21e-6 per
            // hour.
            Assert.Equal(1 / (8760 * 94.697), one.PFHd, 1e-9);
            Assert.Equal((Category.Category4, PerformanceLevel.e), (two.EffectiveCategory, two.PerformanceLevel));
            Assert.Equal(2.63e-8, two.PFHd, 1e-10);
            // The function PFHd is the sum of its subsystems' PFHd, and its PL c meets the
            // required PL c, so the function has no result messages.
            Assert.Equal(one.PFHd + two.PFHd, sf.PfhdValue, 1e-10);
            Assert.Equal(PerformanceLevel.c, sf.Performancelevel);
            Assert.Empty(sf.Results);
            // T10d under the 20-year mission time is reported on the element.
            Assert.Equal(ResultStatus.Warning, ele.Results.Single(r => r.MessageID == "Err_Low_T10dTM").Status);
        }

        [Fact]
        public void IsoAnalysis_ReportsMissingAndOutOfRangeInput()
        {
            var sf = Function(Standard.ISO13849_1, out _);
            // Mode 2 takes DC, MTTFd and mission time as direct entries. With these values the
            // subsystem gets no PL ("_"), and the 10-year mission time is reported as a warning.
            var simple = IsoRequirementsMet(Subsystem(sf, 2, s => s.Category = Category.Category3));
            simple.DCstrISO = "90";
            simple.MTTFdstr = "2";
            simple.TMstr = "10";
            // This subsystem does not go through IsoRequirementsMet. Only channel 1 of the
            // category 4 subsystem gets an element, and the subsystem reports Err_No_Elements as
            // an error.
            var empty = Subsystem(sf, 3, s => s.Category = Category.Category4);
            B10dElement(empty, 1, "99");
            Calculate(sf);

            Assert.Equal(PerformanceLevel._, simple.PerformanceLevel);
            Assert.Equal(ResultStatus.Warning, simple.Results.Single(r => r.MessageID == "Err_Low_TM").Status);
            Assert.Equal(ResultStatus.Error, empty.Results.Single(r => r.MessageID == "Err_No_Elements").Status);
            // One subsystem without a PL leaves the function without one, and the only result
            // message is SF_NoCalculate.
            Assert.Equal(PerformanceLevel._, sf.Performancelevel);
            Assert.Equal("SF_NoCalculate", sf.Results.Single().MessageID);
        }

        [Fact]
        public void IecAnalysis_SubsystemPfhdSffAndSil_GiveTheFunctionSil()
        {
            var sf = Function(Standard.IEC62061, out _);
            sf.RequiredSIL = SILCL.SIL3;
            // One channel, holding two elements with an RDF of 50 and a DC of 90.
            var ss = Subsystem(sf, 3, s => s.ChannelCount = 1);
            foreach (var lambdaD in new[] { "1E-07", "2E-07" })
            {
                Element(ss, 1, 1, e => { e.RDFStr = "50"; e.DCStr = "90"; e.LambdaDStr = lambdaD; });
            }
            Calculate(sf);

            // PFHd = sum of lambdaD * (1 - DC); SFF = (safe + detected) / total = 95 %.
            Assert.Equal(3e-8, ss.IECPFHd, 1e-12);
            // With an RDF of 50, half of each rate is dangerous: 50 % safe plus 90 % of the
            // dangerous 50 % detected gives 95.
            Assert.Equal(95f, ss.SFF);
            // PFHd alone would give SIL 3; SFF 95 % without fault tolerance caps it at SIL 2.
            Assert.Equal(SILCL.SIL2, ss.SIL);
            // SIL 2 is below the required SIL 3, so the function reports Err_Sil_NotMet.
            Assert.Equal(SILCL.SIL2, sf.SILCL);
            Assert.Equal(3e-8, sf.PfhdValue, 1e-12);
            Assert.Contains(sf.Results, r => r.MessageID == "Err_Sil_NotMet");
        }

        [Fact]
        public void OutputWithoutReliabilityData_PLAndDCavgChoices_SetTheSubsystem()
        {
            var sf = Function(Standard.ISO13849_1, out _);
            // Mode 5 is the output subsystem without reliability data.
            var ss = IsoRequirementsMet(Subsystem(sf, 5, s => s.Category = Category.Category3));
            var pls = PLPFHdOutputWOReliablity.GetAllCategoryPLs(ss.Category);
            var dcs = DCAvgStandardType.GetAllTypeItems();
            // For category 3 the choices stop at PL d, and "-" comes first.
            Assert.Equal(new[] { "-", "a", "b", "c", "d" }, pls.Select(p => p.PerformanceLevelS));
            Assert.Equal(new[] { 0f, 60f, 90f, 99f }, dcs.Select(d => d.Value));
            // The recommended PL for category B is b.
            Assert.Equal(PerformanceLevel.b, PLPFHdOutputWOReliablity.GetRecommendedPL(Category.CategoryB));

            // As the subsystem dialog does: the recommended PL writes PL and PFHd, the DC choice writes DC.
            var pl = pls.Single(p => p.PerformanceLevel == PLPFHdOutputWOReliablity.GetRecommendedPL(ss.Category));
            ss.PerformanceLevel = pl.PerformanceLevel;
            ss.PFHdstr = pl.PFHDstr;
            ss.DcValue = dcs[1].Value;
            Calculate(sf);

            // The subsystem's PFHd string came from the PL d row, so the function PFHd equals that
            // table value exactly, and the function PL is d.
            Assert.Equal(PLPFHdOutputWOReliablity.GetPFHDValue(PerformanceLevel.d), sf.PfhdValue);
            Assert.Equal(PerformanceLevel.d, sf.Performancelevel);
            // Low DCavg (60) is enough for category 3 but not for category 4.
            ss.Category = Category.Category4;
            Assert.False(ss.DCinlimit);
            ss.Category = Category.Category3;
            Assert.True(ss.DCinlimit);
        }
    }
}
