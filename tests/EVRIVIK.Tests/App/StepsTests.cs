/*
 * Drives the Step 2 view model, the CCF checklist and the DC list the way the main window would,
 * and checks what each writes back into the SafetyFunction or Subsystem. Step2 builds a fresh
 * function and its view model, and Choose fills the IEC risk lists. The tests then flip view-model
 * properties and read the results straight off the model objects. No window is shown.
 */
using EVRIVIK.Model;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Tests.Core;
using EVRIVIK.Utilities;
using Xunit;

namespace EVRIVIK.Tests.App
{
    using Project = EVRIVIK.Model.Project;

    /// <summary>
    /// xUnit runs test classes that share a collection name one after another, so these tests never
    /// overlap with ProjectFilesTests.
    /// </summary>
    [Collection("ProjectController")]
    public class StepsTests
    {
        /// <summary>Step 2 of a new function, created as the main window creates it.</summary>
        private static Step2ViewModel Step2(Standard standard, out SafetyFunction sf)
        {
            Project project;
            sf = CoreBuild.Function(standard, out project);
            bool iso = standard == Standard.ISO13849_1;
            // Object initializers assign in the order written, so the standard and mode flags are
            // in place before CurrentSF hands the function over.
            return new Step2ViewModel { IsZonesEnabled = false, IsExpertMode = true, IsoChecked = iso, IecChecked = !iso, CurrentSF = sf };
        }

        /// <summary>The IEC choices by list index, item text first, as the main window restores them.</summary>
        private static void Choose(Step2ViewModel vm, int s, int f, int p, int pa)
        {
            vm.SILSText = SCTcommon.ConvertSevirityIndexToString(s);
            // The F text is converted with the view model's current SILFChecked, so the duration
            // box must already hold its intended state. EstimatedSILReopensAsSaved sets it only
            // afterwards and still expects the same SIL.
            vm.SILFText = SCTcommon.ConvertFrequencyIndexToString(f, vm.SILFChecked);
            vm.SILPText = SCTcommon.ConvertProbabilityIndexToString(p);
            vm.SILPAText = SCTcommon.ConvertLimitingHarmIndexToString(pa);
            // The indices are set after all four texts, matching the order of the main window's
            // restore.
            vm.SILSSelected = s;
            vm.SILFSelected = f;
            vm.SILPSelected = p;
            vm.SILPASelected = pa;
        }

        [Fact]
        public void RiskGraphSetsRequiredPL()
        {
            SafetyFunction sf;
            Step2ViewModel vm = Step2(Standard.ISO13849_1, out sf);
            vm.EstimatedPLChecked = true;
            // The risk graph S=1, F=0, P=1 is asserted to give PL d and the d PFHd text, and the
            // three indices are stored on the function.
            vm.SSelected = 1;
            vm.FSelected = 0;
            vm.PSelected = 1;
            Assert.Equal(PerformanceLevel.d, sf.RequiredPL);
            Assert.Equal(Localization.Step2_PFHd_d, vm.PFHDText);
            Assert.Equal(new[] { 1, 0, 1 }, new[] { sf.S1, sf.F1, sf.P1 });

            // An index of -1 means "no choice", and the required PL falls back to the empty level.
            vm.FSelected = -1;
            Assert.Equal(PerformanceLevel._, sf.RequiredPL);

            vm.EstimatedPLChecked = false;
            // Unticking the estimate leaves the function's EstimatedPL flag set.
            Assert.True(sf.EstimatedPL);

            vm.ManualPLChecked = true;
            // Manual list index 4 is asserted to map to PL e.
            vm.PLSelectedItem = 4;
            Assert.Equal(PerformanceLevel.e, sf.RequiredPL);
        }

        [Fact]
        public void ClassScoreSetsRequiredSIL()
        {
            SafetyFunction sf;
            Step2ViewModel vm = Step2(Standard.IEC62061, out sf);
            vm.EstimatedSILChecked = true;
            // Severity 0, frequency 2, probability 2 and avoidance 1 are asserted to score 10,
            // which gives SIL2.
            Choose(vm, 0, 2, 2, 1);
            Assert.Equal(10, vm.SILScore);
            Assert.Equal(SILCL.SIL2, sf.RequiredSIL);
            Assert.Equal(Localization.Step2_PFHd_2, vm.SILPFHD);
            Assert.Equal(new[] { 0, 2, 2, 1 }, new[] { sf.Severity, sf.Frequency, sf.Occurance, sf.Avoiding });
            vm.SILPASelected = -1;
            Assert.Equal(SILCL._, sf.RequiredSIL);

            vm.ManualSILChecked = true;
            // Manual SIL list index 2 is asserted to map to SIL3.
            vm.SILSelectedItem = 2;
            Assert.Equal(SILCL.SIL3, sf.RequiredSIL);
        }

        /// <summary>
        /// An estimated SIL picked with the duration box unticked, then the function restored as
        /// the main window reopens it (its choices, then SILFChecked from Duration): the same SIL
        /// and duration come back, and the F list stays enabled.
        /// </summary>
        [Fact]
        public void EstimatedSILReopensAsSaved()
        {
            SafetyFunction sf;
            Step2ViewModel vm = Step2(Standard.IEC62061, out sf);
            vm.EstimatedSILChecked = true;
            Choose(vm, 1, 1, 1, 0);
            Assert.False(sf.Duration);
            Assert.Equal(SILCL.SIL3, sf.RequiredSIL);

            var reopened = new Step2ViewModel { IsZonesEnabled = false, IsExpertMode = true, IsoChecked = false, IecChecked = true, CurrentSF = sf };
            Choose(reopened, sf.Severity, sf.Frequency, sf.Occurance, sf.Avoiding);
            reopened.SILFChecked = sf.Duration;
            Assert.False(sf.Duration);
            Assert.Equal(SILCL.SIL3, sf.RequiredSIL);
            Assert.True(reopened.SILFComboEnable);
        }

        [Fact]
        public void CcfChecklistPassesAtSixtyFiveAndGoesToTheFunction()
        {
            SafetyFunction sf;
            Step2ViewModel vm = Step2(Standard.ISO13849_1, out sf);
            Subsystem ss = CoreBuild.Subsystem(sf, 1, s => { });
            vm.CommonCCF = true;
            vm.CCFClicked.Execute(null);
            CCFViewModel ccf = vm.CCFVM;
            ccf.IsoSeparationContent15 = true;
            ccf.IsoDiversityContent20 = true;
            ccf.IsoDesignContent15 = true;
            ccf.IsoEnvironmentContent10 = true;
            // The four ticks are 15 + 20 + 15 + 10 = 60, which fails. Adding the assessment's 5
            // reaches 65, the pass mark.
            Assert.Equal(60, ccf.CCFScore);
            Assert.Equal(Localization.CCF_Iso_resultFail, ccf.CCFResult);
            ccf.IsoAssessmentContent5 = true;
            Assert.Equal(Localization.CCF_Iso_resultSuccess, ccf.CCFResult);
            ccf.IsoEnvironmentContent10 = false;
            // Swapping environment 10 for 25 gives 65 - 10 + 25 = 80, the score checked after
            // closing.
            ccf.IsoEnvironmentContent25 = true;
            ccf.CCFCloseClicked.Execute(null);

            Assert.Equal(80, sf.CCFScore);
            // Closing with CommonCCF set copies the score into the function and into the
            // subsystem's CCFstr as text.
            Assert.Equal("80", ss.CCFstr);
            Assert.True(sf.CCFinlimit);
            // A new checklist given the function restores both the score and the individual ticks.
            var reopened = new CCFViewModel { Iso = true, CurrentSafetyFunction = sf };
            Assert.Equal(80, reopened.CCFScore);
            Assert.True(reopened.IsoEnvironmentContent25 && !reopened.IsoEnvironmentContent10);

            vm.CommonCCF = false;
            // Turning CommonCCF off clears the function's CCF text, list and score value.
            Assert.Equal(new[] { string.Empty, string.Empty }, new[] { sf.CCFstr, sf.CCFlist });
            Assert.Equal(0, sf.CCFscorevalue);
        }

        /// <summary>IEC beta factor bands of the score (10 % up to 35, 5 % up to 65, 2 % up to 85, else 1 %), kept by the subsystem.</summary>
        [Fact]
        public void IecChecklistGivesTheSubsystemItsBetaFactor()
        {
            Project project;
            SafetyFunction sf = CoreBuild.Function(Standard.IEC62061, out project);
            Subsystem ss = CoreBuild.Subsystem(sf, 1, s => { });
            var ccf = new CCFViewModel { Iso = false, Iec = true };
            ccf.CurrentSubSystem = ss;
            ccf.IecSeparationContent10 = true;
            ccf.IecDiversity1Content10 = true;
            ccf.IecDiversity2Content10 = true;
            ccf.IecSeparation1Content5 = true;
            // These four ticks are 10 + 10 + 10 + 5 = 35, the top of the 10 % band.
            Assert.Equal(35, ccf.CCFScore);
            Assert.Equal("10% (0.1)", ccf.BetaFactor);
            ccf.IecComplexityContent2 = true;
            // Adding 2 gives 37, which moves into the 5 % band.
            Assert.Equal("5% (0.05)", ccf.BetaFactor);
            ccf.IecDiversity3Content10 = true;
            ccf.IecAssessment1Content9 = true;
            ccf.IecAssessment2Content9 = true;
            // Adding 10 + 9 + 9 gives 65, still 5 %. The next 5 makes 70, which is 2 %, and the
            // final 9 + 9 makes 88, which is 1 %.
            Assert.Equal(65, ccf.CCFScore);
            Assert.Equal("5% (0.05)", ccf.BetaFactor);
            ccf.IecSeparation2Content5 = true;
            Assert.Equal("2% (0.02)", ccf.BetaFactor);
            ccf.IecEnvironmental1Content9 = true;
            ccf.IecEnvironmental2Content9 = true;
            Assert.Equal("1% (0.01)", ccf.BetaFactor);
            ccf.CCFCloseClicked.Execute(null);

            // The subsystem keeps the band as the whole percentage, and CCFtable holds the ticked
            // boxes as XML elements.
            Assert.Equal(1, ss.CCFfactor);
            Assert.Contains("<Environmental1Content9>true</Environmental1Content9>", ss.CCFtable);
        }

        /// <summary>
        /// The DC list as the element window opens it (the element's DCSelected) and a measure
        /// chosen in it; selection 0 clears every row.
        /// </summary>
        [Fact]
        public void DcListSelectsOneMeasure()
        {
            var dc = new DCViewModel();
            // Setting Selection ticks the matching row and sets the DC range text.
            dc.Selection = 6;
            Assert.True(dc.DC6Checked);
            Assert.Equal("90..99%", dc.DCResult);

            // Ticking another row moves Selection to it and replaces the result and description.
            dc.DC9Checked = true;
            Assert.Equal(9, dc.Selection);
            Assert.Equal("60%", dc.DCResult);
            Assert.Equal(Localization.DC_9, dc.DCDescription);

            dc.Selection = 0;
            Assert.False(dc.DC6Checked || dc.DC9Checked);
        }
    }
}
