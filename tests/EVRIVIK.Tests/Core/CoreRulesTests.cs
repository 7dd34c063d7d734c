/*
 * Builds safety functions with the CoreBuild helpers, sets subsystem or element inputs as text
 * fields or enum choices, runs the calculation and checks the results it gives: effective
 * category, PL, PFHd, SIL, messages and change notices. The ISO 13849-1 tests cover category
 * fall-back, the category 2 test-rate factor and channel MTTFd caps. The IEC 62061 tests cover SIL
 * from SFF, T2 units and the summed PFHd at a band edge. Most tests set every input before calling
 * Calculate. Two tests also check what changes without a new calculation.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EVRIVIK.CoreCalculation;
using EVRIVIK.Model;
using EVRIVIK.Utilities;
using Xunit;
using static EVRIVIK.Tests.Core.CoreBuild;

namespace EVRIVIK.Tests.Core
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so these run one at a time with the
    /// others of the ProjectController collection.
    /// </summary>
    [Collection("ProjectController")]
    public class CoreRulesTests
    {
        /// <summary>
        /// One ISO subsystem of the asked category in a new function, with MTTFd and DC given as
        /// text after IsoRequirementsMet and the whole function calculated; the function comes back
        /// through sf for tests that need its own results.
        /// </summary>
        private static Subsystem IsoSimple(Category category, string mttfd, string dc, out SafetyFunction sf)
        {
            sf = Function(Standard.ISO13849_1, out _);
            var ss = IsoRequirementsMet(Subsystem(sf, 2, s => s.Category = category));
            ss.DCstrISO = dc;
            ss.MTTFdstr = mttfd;
            Calculate(sf);
            return ss;
        }

        [Theory]
        // Category B stays at its cap of PL b even with an MTTFd past the B column of the table.
        [InlineData(Category.CategoryB, "50", "", Category.CategoryB, PerformanceLevel.b, null)]
        // Category 1 needs MTTFd >= 30, else it falls to B.
        [InlineData(Category.Category1, "20", "", Category.CategoryB, PerformanceLevel.b, "B")]
        // Category 3 needs DCavg >= 60, else it falls to 1 (MTTFd >= 30).
        [InlineData(Category.Category3, "50", "50", Category.Category1, PerformanceLevel.c, "1")]
        public void IsoCategory_FallsBackWhenItsRulesAreNotMet(Category asked, string mttfd, string dc, Category effective, PerformanceLevel pl, string reducedTo)
        {
            var ss = IsoSimple(asked, mttfd, dc, out _);

            Assert.Equal((effective, pl), (ss.EffectiveCategory, ss.PerformanceLevel));
            // SingleOrDefault gives null when no reduction message exists, so a null reducedTo
            // asserts there is none; otherwise the message's last word is the category it fell to.
            var reduced = ss.Results.SingleOrDefault(r => r.MessageID == "Err_Cat_Reduced");
            Assert.Equal(reducedTo, reduced?.Message.Split(' ').Last());
        }

        [Fact]
        public void LibraryCategoryB_WithoutTableRow_GetsPLb()
        {
            float pfhd = 0;
            string pl = null, effcat = null;
            // The channel calculator is called directly; its results come back only through the
            // ref parameters, which start empty.
            new CalcChannelMTTFD().GetPLPFHd("B", 50f, 0f, 0f, ref pfhd, ref pl, ref effcat);

            Assert.Equal(("B", "b"), (effcat, pl));
        }

        [Fact]
        public void IsoCategory2_LowTestRate_RaisesPfhdByTenPercent()
        {
            var ss = IsoSimple(Category.Category2, "50", "60", out _);
            // The first PFHd is kept, then only the test-rate choice changes and only the
            // subsystem is recalculated, so any difference comes from that choice.
            var pfhd = ss.PFHd;
            ss.DemandrateSel = Demandrate.DemandRateLessthan25;
            ss.Calculate();

            Assert.Equal(Category.Category2, ss.EffectiveCategory);
            // Expected 10 % higher, e.g. 2.0E-7 becomes 2.2E-7, within an absolute tolerance of
            // 1e-12.
            Assert.Equal(pfhd * 1.1f, ss.PFHd, 1e-12);
        }

        [Theory]
        // Category 4 keeps channel MTTFd up to 2500 years and reads the extended table.
        [InlineData(Category.Category4, "3000", 2500f, 9.06e-10)]
        [InlineData(Category.Category4, "150", 150f, 1.61e-8)]
        // Category 3 caps it at 100 years.
        [InlineData(Category.Category3, "3000", 100f, 4.29e-8)]
        public void IsoTwoChannels_CapChannelMttfdByCategory(Category category, string elementMttfd, float mttfd, double pfhd)
        {
            var sf = Function(Standard.ISO13849_1, out _);
            var ss = IsoRequirementsMet(Subsystem(sf, 3, s => s.Category = category));
            // Two channels with one element each, same MTTFd and DC 99.
            Element(ss, 1, 1, e => { e.MTTFdStr = elementMttfd; e.DCStr = "99"; });
            Element(ss, 2, 1, e => { e.MTTFdStr = elementMttfd; e.DCStr = "99"; });
            Calculate(sf);

            // UnlimitMTTFd keeps the element value while MTTFd holds the capped one: 3000 against
            // 100 for category 3, 3000 against 2500 for category 4.
            Assert.Equal(float.Parse(elementMttfd), ss.UnlimitMTTFd, 1);
            Assert.Equal(mttfd, ss.MTTFd, 1);
            Assert.Equal(pfhd, ss.PFHd, 1e-12);
            Assert.Equal(PerformanceLevel.e, ss.PerformanceLevel);
        }

        [Fact]
        public void IecTwoChannels_SilFromSffWithFaultTolerance_AndT2InWeeks()
        {
            var sf = Function(Standard.IEC62061, out _);
            var ss = Subsystem(sf, 3, s => s.ChannelCount = 2);
            ss.CCFstrIEC = "1";
            // T2 is a number with a unit index: here 1 with index 0, later 52 with index 2, which
            // the last assertion expects to give the same PFHd.
            ss.T2Index = 0;
            ss.T2str = "1";
            for (int ch = 1; ch <= 2; ch++)
            {
                foreach (var lambdaD in new[] { "1E-07", "2E-07" })
                {
                    // Each channel gets two elements, λD 1E-07 and 2E-07, all with RDF 50 and DC
                    // 90; if half of all failures are dangerous and 90 % of those are detected,
                    // safe plus detected makes 50 + 45 = 95 % SFF.
                    Element(ss, ch, 1, e => { e.RDFStr = "50"; e.DCStr = "90"; e.LambdaDStr = lambdaD; });
                }
            }
            Calculate(sf);
            var pfhdT2OneYear = ss.IECPFHd;
            ss.T2str = "52";
            ss.T2Index = 2;
            Calculate(sf);

            // SFF 95 % with one fault tolerated reaches SIL 3 (one channel: SIL 2).
            Assert.Equal(95f, ss.SFF);
            Assert.Equal(SILCL.SIL3, ss.SIL);
            Assert.Equal(SILCL.SIL3, sf.SILCL);
            // 52 weeks are one year.
            Assert.Equal(pfhdT2OneYear, ss.IECPFHd, 1e-15);
        }

        [Fact]
        public void IecFunction_SummedPfhdOnTheBandEdge_FallsToTheLowerSil()
        {
            var sf = Function(Standard.IEC62061, out _);
            for (int i = 0; i < 2; i++)
            {
                // Two subsystems given SIL 3 and PFHd 5E-08 by hand; only the function is
                // calculated, and their sum of 1E-07 is expected at SIL 2.
                var ss = Subsystem(sf, 2, s => { });
                ss.SIL = SILCL.SIL3;
                ss.PFHdstr = "5E-08";
            }
            sf.Calculate();

            Assert.Equal(SILCL.SIL2, sf.SILCL);
        }

        [Fact]
        public void CommonCcfOff_RemovesOnlyItsOwnMessage()
        {
            var sf = IsoSimpleFunction();
            var changed = new List<string>();
            ((INotifyPropertyChanged)sf).PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            sf.RequiredPL = PerformanceLevel.e;
            sf.CommonCCF = true;
            // Required PL e lies above what this function reaches, adding Err_PL_Not_Met; after
            // two calculations each message is expected once.
            sf.Calculate();
            sf.Calculate();
            Assert.Equal(new[] { "Err_CommonCCF", "Err_PL_Not_Met" }, sf.Results.Select(r => r.MessageID).OrderBy(m => m));

            // No Calculate follows: clearing CommonCCF alone is expected to drop its message and
            // raise a Performancelevel notice.
            sf.CommonCCF = false;

            Assert.Equal("Err_PL_Not_Met", sf.Results.Single().MessageID);
            Assert.Contains("Performancelevel", changed);
        }

        [Fact]
        public void ExpertModeByPL_SubsystemWithoutPL_LeavesTheFunctionWithoutPL()
        {
            var sf = Function(Standard.ISO13849_1, out _);
            // Expert mode with UtilizePL has the function take the PL set by hand on the
            // subsystem.
            sf.IsExpertMode = sf.UtilizePL = true;
            var ss = IsoRequirementsMet(Subsystem(sf, 5, s => s.Category = Category.Category3));
            ss.PerformanceLevel = PerformanceLevel.d;
            Calculate(sf);
            Assert.Equal(PerformanceLevel.d, sf.Performancelevel);

            // The "-" choice of the dialog: the function may not keep the PL it had before.
            ss.PerformanceLevel = PerformanceLevel._;
            Calculate(sf);
            Assert.Equal(PerformanceLevel._, sf.Performancelevel);
        }

        private static SafetyFunction IsoSimpleFunction()
        {
            // Category 3, MTTFd 30, DC 90; only the function is kept.
            IsoSimple(Category.Category3, "30", "90", out var sf);
            return sf;
        }

        [Fact]
        public void SubsystemChangeNotices_NameTheBoundProperty()
        {
            // A bare subsystem with no function around it.
            var ss = new Subsystem();
            var changed = new List<string>();
            ss.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            ss.Welltriedcomponents = true;
            ss.DcValueIEC = 90;

            Assert.Contains("Welltriedcomponents", changed);
            Assert.Contains("DcValueIEC", changed);
            // The IEC DC notice must carry the IEC name, not the shorter DcValue.
            Assert.DoesNotContain("DcValue", changed);
        }
    }
}
