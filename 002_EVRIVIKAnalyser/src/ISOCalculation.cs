/*
 * Computes and checks safety ratings for a tree of safety functions, subsystems, channels and
 * elements. Element inputs become MTTFd values, and channels combine their elements' MTTFd and DC.
 * Each subsystem gets a PFHd, an effective category and a performance level, and a safety function
 * combines its subsystems. The Calculate overloads produce the numbers, and the Analyse overloads
 * attach localized messages using a mark-and-sweep on each Results list: every result is marked
 * Deleted, each check that still applies re-marks or adds its result through updateResult, and
 * whatever is still Deleted is removed. Table lookups and the IEC figures come from helpers that
 * are created on first use, kept in fields and released by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using EVRIVIK.Model;
using EVRIVIK.Utilities;
using System.Collections.ObjectModel;
using EVRIVIK.CoreCalculation;

namespace EVRIVIK.Analyser
{
    /// <summary>
    /// An instance keeps its lookup tables, its IEC calculator and a scratch safety function
    /// between calls, so one object can serve many calculations. Dispose releases the helpers that
    /// were actually created.
    /// </summary>
    public class ISOCalculation : ICalculationStandard, IDisposable
    {
        /// <summary>
        /// Standard PL table, built on the first GetSubsystemPL call and reused for every later
        /// lookup.
        /// </summary>
        private PLTable pltable;
        /// <summary>
        /// Extended PL table, built on the first GetExtendedPL call and reused afterwards.
        /// </summary>
        private ExtendedPLTable extendpltbl;
        /// <summary>
        /// Scratch safety function reused by Groupcategory. Its Subsystems list is cleared at the
        /// start of each grouping instead of allocating a new object, so it holds one grouping's
        /// subsystems and groups until the next grouping runs.
        /// </summary>
        private SafetyFunction tmpsf;
        /// <summary>
        /// Backing field for IECcalc. It stays null until the property is first read or set.
        /// </summary>
        private IECCalculation ieccalc;
        private bool fromIEC;

        /// <summary>
        /// The getter builds the IEC calculator on first read, and the setter lets a caller supply
        /// one. Assigning null makes the next read build a fresh instance.
        /// </summary>
        public IECCalculation IECcalc
        {
            get
            {
                if (ieccalc == null)
                    ieccalc = new IECCalculation();
                return ieccalc;
            }
            set { ieccalc = value; }
        }

        public bool FromIEC
        {
            get { return fromIEC; }

            set { fromIEC = value; }
        }


        /// <summary>
        ///  Analysis of Element.
        /// </summary>
        /// <param name="element"></param>
        public void Analyse(Element element)
        {
            // Any NullReferenceException inside, such as one from a Results list that is null when
            // RemoveAll runs, is swallowed. HasWarnings then keeps its earlier value.
            try
            {
                //Assign msg state to conext result msgstates
                if (element.Results != null)
                    element.Results.AssignAll(x => { x.Msgstate = MsgState.Deleted; });

                // Only an excluded element with a blank fault-exclusion description gets this Info
                // message. For any other element an earlier No_FaultDescription entry stays
                // Deleted and is dropped by the sweep below.
                if (element.Mode == (int)ItemModes.ExcludedMode
                    && string.IsNullOrEmpty(element.FaultExclusionDescription))
                {
                    updateResult(element, "No_FaultDescription", ResultStatus.Info,
                        element.DisplayName + " : " + Localization.Err_No_FaultDescription);
                }

                // Sweep step: every result that updateResult did not refresh since the marking
                // above is still Deleted and is removed here.
                element.Results.RemoveAll(x => x.Msgstate == MsgState.Deleted);

                // HasWarnings is driven by Error results only. Warning and Info entries leave it
                // false.
                Result Wrn = element.Results.Where(res => res.Status.Equals(ResultStatus.Error)).FirstOrDefault();
                element.HasWarnings = Wrn != null;
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        ///  Analysis of Channel. A channel has no checks of its own; its subsystem reports them.
        /// </summary>
        /// <param name="channel"></param>
        public void Analyse(Channel channel)
        {
        }

        /// <summary>
        ///  Analysis of Subsystem.
        /// </summary>
        /// <param name="subsystem"></param>
        public void Analyse(Subsystem subsystem)
        {
            // The checks run in a fixed order and share one try block. If a NullReferenceException
            // or ArgumentOutOfRangeException escapes a check, the handler skips the later checks,
            // the sweep and the HasWarnings update.
            try
            {
                //Assign msg state to conext result msgstates
                if (subsystem.Results != null)
                    subsystem.Results.AssignAll(x => { x.Msgstate = MsgState.Deleted; });
                #region tm Check.
                // A TM below 20 warns, with TMstr rounded to two decimals in the text. For
                // example, TM 15 warns and TM 20 does not.
                if (subsystem.TM < 20)
                {
                    updateResult(subsystem, "Err_Low_TM", ResultStatus.Warning,
                        subsystem.DisplayName + " : " + Localization.SB_Low_TM + " " + subsystem.TMstr.Roundoff(2)
                        + " " + Localization.Years);
                    // The same warning, worded for the parent, is also written to the owning
                    // container, which is cast to SafetyFunction here.
                    if (subsystem.OwningContainer != null)
                    {
                        string sbwarning = ((SafetyFunction)subsystem.OwningContainer).DisplayName + " : "
                        + Localization.SF_Low_TM_P1 + subsystem.DisplayName + " : "
                            + Localization.SF_Low_TM_P2 + " "
                            + subsystem.TMstr.Roundoff(2) + " " + Localization.Years;
                        updateResult(((SafetyFunction)subsystem.OwningContainer), "Err_Low_TM", ResultStatus.Warning,
                            sbwarning);
                    }

                }
                #endregion
                #region Advanced Mode
                // Expert-mode category 2 subsystems must have both the MTTFdTE flag and the
                // Demandrate flag set. Each missing flag gives its own warning, and the MTTFdTE
                // warning carries a context that names the subsystem.
                if (subsystem.IsExpertMode && subsystem.Category == Category.Category2)
                {

                    if (!subsystem.MTTFdTE)
                    {
                        ResultContext conxt = new ResultContext();
                        conxt.NameofEntity = subsystem.DisplayName;

                        updateResult(subsystem, "Err_SB_MTTFdTE_Not_Set", ResultStatus.Warning,
                            subsystem.DisplayName + " : " + Localization.Err_SB_MTTFdTE_Not_Set, conxt);
                    }

                    if (!subsystem.Demandrate)
                    {
                        updateResult(subsystem, "NotConfirm_Demanadrate", ResultStatus.Warning,
                            subsystem.DisplayName + " : " + Localization.NotConfirm_Demanadrate);
                    }

                }
                #endregion
                #region ISO Mode Type
                // IsoModeType is an int compared against ISOModeType casts. Any value not listed
                // falls to default, where no mode-specific checks run.
                switch (subsystem.IsoModeType)
                {
                    // Fault Exclusion Mode
                    case (int)ISOModeType.ByFaultExclusion:
                        // A fault-excluded subsystem always gets the Err_Fault_Enabled warning,
                        // and also an Error when its description is blank. Setting IsFaultexcluded
                        // here matters to Calculate(SafetyFunction), which looks for subsystems
                        // that are not fault-excluded in non-expert mode.
                        updateResult(subsystem, "Err_Fault_Enabled", ResultStatus.Warning,
                            subsystem.DisplayName + " : " + Localization.Err_Fault_Enabled);
                        if (string.IsNullOrEmpty(subsystem.FaultExclusionDescription))
                        {
                            updateResult(subsystem, "Err_No_FaultDescription", ResultStatus.Error,
                                subsystem.DisplayName + " : " + Localization.Err_No_FaultDescription);
                        }
                        subsystem.IsFaultexcluded = true;
                        // The owner PL check compares the PerformanceLevel enum order against the
                        // safety function's RequiredPL. The same check recurs in every branch
                        // below, except that Advanced mode runs it only when every channel has
                        // elements.
                        if ((subsystem.OwningContainer != null) && (subsystem.PerformanceLevel < ((SafetyFunction)subsystem.OwningContainer).RequiredPL))
                        {
                            updateResult(subsystem, "Err_SB_PL_Not_Met", ResultStatus.Error,
                                subsystem.DisplayName + " : " + Localization.Err_SB_PL_Not_Met);
                        }
                        break;
                    // ByCategory mode
                    case (int)ISOModeType.ByCategory:
                        subsystem.IsFaultexcluded = false;
                        // The CCF message needs a category that has been chosen and a non-empty
                        // CCFstr. For example, CCFScore 50 with CCFstr filled gives Err_CCF_Low,
                        // while an empty CCFstr skips the message at any score.
                        if (subsystem.Category != Category._
                            && !String.IsNullOrEmpty(subsystem.CCFstr) && subsystem.CCFScore < 65)
                        {
                            updateResult(subsystem, "Err_CCF_Low", ResultStatus.Info,
                                subsystem.DisplayName + " : " + Localization.Err_CCF_Low);
                        }

                        if ((subsystem.OwningContainer != null) && (subsystem.PerformanceLevel < ((SafetyFunction)subsystem.OwningContainer).RequiredPL))
                        {
                            updateResult(subsystem, "Err_SB_PL_Not_Met", ResultStatus.Error,
                                subsystem.DisplayName + " : " + Localization.Err_SB_PL_Not_Met);
                        }
                        break;
                    // Advanced Mode - Expert & Simple
                    case (int)ISOModeType.Advanced:
                    case (int)ISOModeType.Simple:
                        subsystem.IsFaultexcluded = false;
                        // Advanced and Simple share this case. Only Advanced inspects channels and
                        // elements, and Simple goes to the else branch further down.
                        if (subsystem.IsoModeType == (int)ISOModeType.Advanced)
                        {
                            int cnt = 0;
                            bool iselement = false;
                            // Haselements is set from the channels here: a single channel with a
                            // null or empty element list is enough to clear it.
                            // Calculate(SafetyFunction) reads this flag right after calling
                            // Analyse, so this assignment must come before that read.
                            foreach (Channel chnls in subsystem.Channels)
                            {
                                if (chnls.Elements == null || chnls.Elements.Count == 0)
                                {
                                    iselement = true;
                                    break;
                                }
                            }
                            if (iselement)
                            {
                                updateResult(subsystem, "Err_No_Elements", ResultStatus.Error,
                                  subsystem.DisplayName + " : " + Localization.Err_No_Elements);
                                subsystem.Haselements = false;
                            }
                            else
                            {
                                subsystem.Haselements = true;
                            }
                            // The total counts elements across all channels and gates the
                            // per-element checks. A subsystem with elements in only one of two
                            // channels still runs them, even though Haselements was cleared above.
                            foreach (Channel ch in subsystem.Channels)
                                cnt += ch.Elements.Count;
                            if (cnt > 0)
                            {
                                // Both flags start true, and any non-excluded element in their
                                // channel clears them, so an empty channel counts as fully
                                // excluded. The counter i is 0 only for the first channel, and
                                // every later channel feeds the second flag.
                                bool chnl1Fltexcldtd = true;
                                bool chnl2Fltexcldtd = true;
                                int i = 0;
                                #region Check for Elements T1 and T10d < TM
                                foreach (Channel ch in subsystem.Channels)
                                {
                                    foreach (Element ele in ch.Elements)
                                    {
                                        // These two element messages are produced only by this
                                        // subsystem check. They are removed outright first and are
                                        // re-added as New results only if their condition still
                                        // holds.
                                        Result rs = ele.Results.FirstOrDefault(x => x.MessageID.Equals("Err_SE_LowT1"));
                                        if (rs != null)
                                            rs.Msgstate = MsgState.Deleted;
                                        rs = ele.Results.FirstOrDefault(x => x.MessageID.Equals("Err_Low_T10dTM"));
                                        if (rs != null)
                                            rs.Msgstate = MsgState.Deleted;
                                        ele.Results.RemoveAll(x => x.Msgstate == MsgState.Deleted);

                                        // An element whose T1 is below the subsystem TM warns. For
                                        // example, T1 10 against TM 20 warns.
                                        if (ele.T1 < subsystem.TM)
                                        {
                                            updateResult(ele, "Err_SE_LowT1", ResultStatus.Warning,
                                                ele.DisplayName + " : " + Localization.Err_SE_LowT1 + " " + ele.T1str.Roundoff(2) + " " + Localization.Years);
                                        }

                                        if (i == 0)
                                        {
                                            if (ele.Mode != (int)ItemModes.ExcludedMode)
                                            {
                                                chnl1Fltexcldtd = false;
                                            }
                                        }
                                        else
                                        {
                                            if (ele.Mode != (int)ItemModes.ExcludedMode)
                                            {
                                                chnl2Fltexcldtd = false;
                                            }
                                        }

                                        // Only Calculated elements are tested for T10d. For
                                        // example, a T10d of 12 years against TM 20 warns, and the
                                        // context carries the element object itself.
                                        if ((ele.Mode == (int)ItemModes.Calculated) && (ele.T10d < subsystem.TM))
                                        {
                                            ResultContext cntxt = new ResultContext();
                                            cntxt.NameofEntity = ele.DisplayName;
                                            cntxt.ValueOfEntity = ele;
                                            updateResult(ele, "Err_Low_T10dTM", ResultStatus.Warning,
                                                ele.DisplayName + " : " + Localization.Err_Low_T10dTM + " " + ele.T10dstr.Roundoff(2) + " " + Localization.Years, cntxt);
                                        }
                                        // MTTFd set check
                                        if (ele.Mode == (int)ItemModes.Calculated && ele.MTTFd <= 0)
                                        {
                                            // A Calculated element with MTTFd at or below 0 is an
                                            // Error here. Calculate treats the same condition as
                                            // unspecified and zeroes the MTTFd and DC of the
                                            // channel or subsystem.
                                            updateResult(ele, "Err_Ele_Not_Spec", ResultStatus.Error,
                                            ele.DisplayName + " : " + Localization.Err_Ele_Not_Spec);
                                        }
                                    }
                                    i++;
                                }
                                #endregion
                                // The subsystem counts as fault-excluded only when both channel
                                // flags stay true.
                                subsystem.IsFaultexcluded = chnl1Fltexcldtd && chnl2Fltexcldtd;
                                // With one channel, the warning and the DC reset need that channel
                                // to have at least one element, with all of them excluded.
                                if (subsystem.Channels.Count == 1)
                                {
                                    if (subsystem.Channels[0].Elements != null && subsystem.Channels[0].Elements.Count > 0 && chnl1Fltexcldtd)
                                    {
                                        updateResult(subsystem, "PLAllelementsFaultexcluded", ResultStatus.Warning,
                                            subsystem.DisplayName + " : " + Localization.PLAllelementsFaultexcluded);
                                        subsystem.DcValue = 0;
                                        subsystem.DCstrISO = string.Empty;
                                    }
                                }
                                else if (subsystem.Channels.Count == 2)
                                {
                                    // With two channels, either channel being non-empty and fully
                                    // excluded warns, but DC is cleared only when both flags hold.
                                    // With three or more channels, neither branch runs.
                                    if (((subsystem.Channels[0].Elements != null && subsystem.Channels[0].Elements.Count > 0 && chnl1Fltexcldtd)
                                        || (subsystem.Channels[1].Elements != null && subsystem.Channels[1].Elements.Count > 0 && chnl2Fltexcldtd)))
                                    {
                                        updateResult(subsystem, "PLAllelementsFaultexcluded", ResultStatus.Warning,
                                            subsystem.DisplayName + " : " + Localization.PLAllelementsFaultexcluded);
                                    }
                                    if (chnl1Fltexcldtd && chnl2Fltexcldtd)
                                    {
                                        subsystem.DcValue = 0;
                                        subsystem.DCstrISO = string.Empty;
                                    }
                                }
                            }

                            // The category messages and the PL check run only when every channel
                            // has elements.
                            if (subsystem.Haselements)
                            {
                                if (subsystem.Category != Category._ && subsystem.EffectiveCategory != Category._
                                    && subsystem.Category != subsystem.EffectiveCategory)
                                {
                                    // Category enum values sit one above the displayed category
                                    // number. CategoryB is shown as "B", and others as value
                                    // minus 1, so Category3 is shown as "3".
                                    string eff = subsystem.EffectiveCategory == Category.CategoryB ? "B" : ((int)subsystem.EffectiveCategory - 1).ToString(CultureInfo.InvariantCulture);
                                    updateResult(subsystem, "Err_Cat_Reduced", ResultStatus.Warning,
                                      subsystem.DisplayName + " : " + Localization.Err_Cat_Reduced + " " + eff);
                                }
                                // Err_NoCat means a category was chosen but the calculation
                                // produced no effective category. Fault-excluded subsystems are
                                // spared this Error in Advanced mode but not in Simple mode.
                                if (!subsystem.IsFaultexcluded

                                    && subsystem.Category != Category._ && subsystem.EffectiveCategory == Category._)
                                {
                                    updateResult(subsystem, "Err_NoCat", ResultStatus.Error,
                                        subsystem.DisplayName + " : " + Localization.Err_NoCat);
                                }

                                if ((subsystem.OwningContainer != null) && (subsystem.PerformanceLevel < ((SafetyFunction)subsystem.OwningContainer).RequiredPL))
                                {
                                    updateResult(subsystem, "Err_SB_PL_Not_Met", ResultStatus.Error,
                                        subsystem.DisplayName + " : " + Localization.Err_SB_PL_Not_Met);
                                }
                            }
                        }
                        else
                        {
                            // Simple mode repeats the category messages and the PL check without
                            // any element or fault-exclusion conditions.
                            if (subsystem.Category != Category._ && subsystem.EffectiveCategory != Category._
                                   && subsystem.Category != subsystem.EffectiveCategory)
                            {
                                string eff = subsystem.EffectiveCategory == Category.CategoryB ? "B" : ((int)subsystem.EffectiveCategory - 1).ToString(CultureInfo.InvariantCulture);
                                updateResult(subsystem, "Err_Cat_Reduced", ResultStatus.Warning,
                                  subsystem.DisplayName + " : " + Localization.Err_Cat_Reduced + " " + eff);
                            }
                            if (subsystem.Category != Category._ && subsystem.EffectiveCategory == Category._)
                            {
                                updateResult(subsystem, "Err_NoCat", ResultStatus.Error,
                                    subsystem.DisplayName + " : " + Localization.Err_NoCat);
                            }

                            if ((subsystem.OwningContainer != null) && (subsystem.PerformanceLevel < ((SafetyFunction)subsystem.OwningContainer).RequiredPL))
                            {
                                updateResult(subsystem, "Err_SB_PL_Not_Met", ResultStatus.Error,
                                    subsystem.DisplayName + " : " + Localization.Err_SB_PL_Not_Met);
                            }
                        }
                        break;
                    // Sensor Calculator
                    case (int)ISOModeType.SensorCalculator:
                        // The sensor calculator mode runs only the owner PL check.
                        if ((subsystem.OwningContainer != null) && (subsystem.PerformanceLevel < ((SafetyFunction)subsystem.OwningContainer).RequiredPL))
                        {
                            updateResult(subsystem, "Err_SB_PL_Not_Met", ResultStatus.Error,
                                subsystem.DisplayName + " : " + Localization.Err_SB_PL_Not_Met);
                        }
                        break;
                    default: break;
                }
                #endregion
                // Sweep of stale subsystem results, then HasWarnings is set from Error entries
                // only, as for elements.
                subsystem.Results.RemoveAll(x => x.Msgstate == MsgState.Deleted);

                Result Wrn = subsystem.Results.Where(res => res.Status.Equals(ResultStatus.Error)).FirstOrDefault();
                subsystem.HasWarnings = Wrn != null;
            }
            catch (NullReferenceException)
            {
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }


        /// <summary>
        ///  Analysis of Safety Function.
        /// </summary>
        /// <param name="safetyFunction"></param>
        public void Analyse(SafetyFunction safetyFunction, bool hasundefinedsb = false)
        {
            // No exception handler surrounds this method, so the final RemoveAll needs a non-null
            // Results list even though this first step tolerates null.
            if (safetyFunction.Results != null)
                safetyFunction.Results.AssignAll(x => { x.Msgstate = MsgState.Deleted; });

            // Common CCF.
            if (safetyFunction.CommonCCF)
            {
                // CommonCCF and EnableGrouping each add a warning whatever the subsystems contain.
                updateResult(safetyFunction, "Err_CommonCCF", ResultStatus.Warning,
                    safetyFunction.DisplayName + " : " + Localization.Err_CommonCCF);
            }

            if (safetyFunction.EnableGrouping)
            {
                updateResult(safetyFunction, "Err_Group_Enabled", ResultStatus.Warning,
                    safetyFunction.DisplayName + " : " + Localization.Err_Group_Enabled);
            }

            // Three outcomes. No subsystems gives a warning. The hasundefinedsb flag passed by
            // Calculate gives SF_NoCalculate as an Error and skips both the PL and test-channel
            // checks. Otherwise the PL is compared.
            if (safetyFunction.Subsystems.Count == 0)
            {
                updateResult(safetyFunction, "Err_No_Subsystems", ResultStatus.Warning,
                    safetyFunction.DisplayName + " : " + Localization.Err_No_Subsystems);
            }
            else if (hasundefinedsb)
            {
                updateResult(safetyFunction, "SF_NoCalculate", ResultStatus.Error,
                    safetyFunction.DisplayName + " : " + Localization.SF_NoCalculate);
            }
            else
            {
                // Required PL not met.
                if (safetyFunction.RequiredPL > safetyFunction.Performancelevel)
                {
                    // A RequiredPL above the achieved Performancelevel in enum order is an Error.
                    // For example, required d against achieved c fails.
                    updateResult(safetyFunction, "Err_PL_Not_Met", ResultStatus.Error,
                        safetyFunction.DisplayName + " : " + Localization.Err_PL_Not_Met);
                }
                else
                {
                    // When the PL is met, an existing Err_PL_Not_Met is removed at once through
                    // DeleteResult instead of waiting for the sweep at the end.
                    if (safetyFunction.Results != null)
                    {
                        var rs = safetyFunction.Results.Where(val => val.MessageID == "Err_PL_Not_Met").FirstOrDefault();
                        if (rs != null)
                            safetyFunction.DeleteResult(rs);
                    }
                }

                //advanced - expert mode.
                if (safetyFunction.IsExpertMode && safetyFunction.EnableGrouping)
                {
                    // This filter uses the declared Category, while Groupcategory groups
                    // subsystems by EffectiveCategory.
                    List<Subsystem> expSbLst = safetyFunction.Subsystems.Where(child => child.Category == Category.Category2).ToList();
                    // A missing test channel is reported only when more than one category 2
                    // subsystem exists, because grouping merges them by test channel.
                    if (expSbLst != null && expSbLst.Count > 1)
                    {
                        // The Err_No_Testchanl warnings go into each subsystem's own Results, not
                        // the safety function's, so this method's sweep does not touch them.
                        foreach (Subsystem sb in expSbLst)
                        {
                            // Testing Channel Enabled but no Test Channel Assigned
                            if (sb.Category == Category.Category2 && string.IsNullOrEmpty(sb.Testchannel))
                            {
                                updateResult(sb, "Err_No_Testchanl", ResultStatus.Warning,
                                    sb.DisplayName + " : " + Localization.Err_No_Testchanl);
                            }
                        }
                    }
                }
            }
            // Sweep of the safety function results that no check refreshed.
            safetyFunction.Results.RemoveAll(x => x.Msgstate == MsgState.Deleted);
        }

        // Grouping subsystems based on category for Expert mode.
        private void Groupcategory(SafetyFunction sf)
        {
            // There is one grouped subsystem per effective category, except category 2, which gets
            // one group per distinct test channel held in catThreeExpList. A non-null catThreeExp
            // only signals that the list was started.
            Subsystem catOne = null, catTwo = null, catThreeExp = null, catFour = null, catFive = null;
            List<Subsystem> catThreeExpList = null;
            // Set when any non-empty channel of the current subsystem holds only excluded
            // elements, and reset after that subsystem is placed in tmpsf.
            bool isAllelementsFltexcluded = false;

            // CategoryResults is emptied so that it lists only the groups built in this run.
            sf.CategoryResults.Clear();
            // to avoid deep copy
            if (tmpsf == null)
                tmpsf = new SafetyFunction();
            else
                tmpsf.Subsystems.Clear();
            #region Advanced Mode
            // Non-Advanced subsystems, and Advanced ones with a fully excluded channel, go into
            // tmpsf unchanged. Other Advanced subsystems have their elements merged into the group
            // for their EffectiveCategory, and a subsystem whose EffectiveCategory matches no case
            // goes into neither tmpsf nor a group.
            foreach (Subsystem sb in sf.Subsystems)
            {
                // Advanced Mode
                if (sb.IsoModeType == (int)ISOModeType.Advanced)
                {
                    // A null Channels list skips the exclusion test and goes straight to grouping.
                    if (sb.Channels != null)
                    {
                        // fault exclusion
                        foreach (var ch in sb.Channels)
                        {
                            // Empty channels are ignored by this test, so only a channel that has
                            // elements, all of them excluded, sets the flag.
                            if (ch.Elements.Count > 0)
                            {
                                if (ch.Elements.Where(ele => ele.Mode != (int)ItemModes.ExcludedMode).FirstOrDefault() == null)
                                {
                                    isAllelementsFltexcluded = true;
                                }
                            }
                        }

                        if (isAllelementsFltexcluded)
                        {
                            // fault excluded subsystem
                            tmpsf.Subsystems.Add(sb);
                            isAllelementsFltexcluded = false;
                            continue;
                        }
                    }

                    // check for group subsystem.
                    switch (sb.EffectiveCategory)
                    {
                        // Each group takes its settings, through copysubsystemdata, from the first
                        // subsystem seen with that effective category, plus fresh channels; later
                        // subsystems only add elements. Elements are added by reference, so the
                        // groups share Element objects with the real subsystems.
                        case Category.CategoryB:
                            if (catOne == null)
                            {
                                catOne = copysubsystemdata(sb);
                                Channel chl = new Channel(1);
                                catOne.Channels.Add(chl);
                            }
                            // Categories B and 1 read only the first channel of each subsystem.
                            foreach (Element ele in sb.Channels[0].Elements)
                            {
                                catOne.Channels[0].Elements.Add(ele);
                            }
                            break;
                        case Category.Category1:
                            if (catTwo == null)
                            {
                                catTwo = copysubsystemdata(sb);
                                Channel chl = new Channel(1);
                                catTwo.Channels.Add(chl);
                            }
                            foreach (Element ele in sb.Channels[0].Elements)
                            {
                                catTwo.Channels[0].Elements.Add(ele);
                            }
                            break;
                        case Category.Category2:
                            {
                                // The first category 2 subsystem starts the list. Later ones join
                                // the group whose Testchannel string equals theirs, or start a new
                                // group. For example, test channels X, Y, X give two groups, the
                                // first holding the elements of the first and third subsystems.
                                if (catThreeExpList == null)
                                {
                                    catThreeExpList = new List<Subsystem>();
                                    catThreeExp = copysubsystemdata(sb);
                                    Channel chl = new Channel(1);
                                    catThreeExp.Channels.Add(chl);

                                    foreach (Element ele in sb.Channels[0].Elements)
                                    {
                                        catThreeExp.Channels[0].Elements.Add(ele);
                                    }
                                    catThreeExpList.Add(catThreeExp);
                                }
                                else
                                {
                                    // Category 2 subsystems sharing a test channel merge into one
                                    // group. Each distinct test channel gets its own group.
                                    Subsystem matchedsb = catThreeExpList.Where(tmpsb => tmpsb.Testchannel == sb.Testchannel).FirstOrDefault();

                                    if (matchedsb != null)
                                    {
                                        // consider as one
                                        foreach (Element ele in sb.Channels[0].Elements)
                                        {
                                            matchedsb.Channels[0].Elements.Add(ele);
                                        }
                                        // This break leaves the switch, so a matched subsystem
                                        // skips the new-group code below.
                                        break;
                                    }
                                    Subsystem newCatThreeExp = copysubsystemdata(sb);
                                    Channel chl = new Channel(1);
                                    newCatThreeExp.Channels.Add(chl);

                                    foreach (Element ele in sb.Channels[0].Elements)
                                    {
                                        newCatThreeExp.Channels[0].Elements.Add(ele);
                                    }
                                    catThreeExpList.Add(newCatThreeExp);
                                }
                            }
                            break;
                        // Categories 3 and 4 merge first channels into the first group channel and
                        // second channels into the second, so each source subsystem must have at
                        // least two channels.
                        case Category.Category3:
                            if (catFour == null)
                            {
                                catFour = copysubsystemdata(sb);
                                Channel chl1 = new Channel(1);
                                Channel chl2 = new Channel(2);
                                catFour.Channels.Add(chl1);
                                catFour.Channels.Add(chl2);
                            }

                            foreach (Element ele in sb.Channels[0].Elements)
                            {
                                catFour.Channels[0].Elements.Add(ele);
                            }

                            foreach (Element ele in sb.Channels[1].Elements)
                            {
                                catFour.Channels[1].Elements.Add(ele);
                            }
                            break;
                        case Category.Category4:
                            if (catFive == null)
                            {
                                catFive = copysubsystemdata(sb);
                                Channel chl1 = new Channel(1);
                                Channel chl2 = new Channel(2);
                                catFive.Channels.Add(chl1);
                                catFive.Channels.Add(chl2);
                            }

                            foreach (Element ele in sb.Channels[0].Elements)
                            {
                                catFive.Channels[0].Elements.Add(ele);
                            }

                            foreach (Element ele in sb.Channels[1].Elements)
                            {
                                catFive.Channels[1].Elements.Add(ele);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    tmpsf.Subsystems.Add(sb);
                }
            }
            #endregion
            #region Calculate and Group
            // Each group gets channel values from channelCalc, then the full subsystem calculation
            // without analysis, then joins both tmpsf and CategoryResults. Calculate may overwrite
            // the channel values through CalculateChannel, which skips excluded elements.
            if (catOne != null)
            {
                Calculatechannels(catOne);
                Calculate(catOne, false);
                tmpsf.Subsystems.Add(catOne);
                sf.CategoryResults.Add(catOne);
            }

            if (catTwo != null)
            {
                Calculatechannels(catTwo);
                Calculate(catTwo, false);
                tmpsf.Subsystems.Add(catTwo);
                sf.CategoryResults.Add(catTwo);
            }

            // A non-null catThreeExp means the list exists, and every category 2 group in it is
            // calculated the same way.
            if (catThreeExp != null)
            {
                foreach (Subsystem sb in catThreeExpList)
                {
                    Calculatechannels(sb);
                    Calculate(sb, false);
                    tmpsf.Subsystems.Add(sb);
                    sf.CategoryResults.Add(sb);
                }
            }

            if (catFour != null)
            {
                Calculatechannels(catFour);
                Calculate(catFour, false);
                tmpsf.Subsystems.Add(catFour);
                sf.CategoryResults.Add(catFour);
            }

            if (catFive != null)
            {
                Calculatechannels(catFive);
                Calculate(catFive, false);
                tmpsf.Subsystems.Add(catFive);
                sf.CategoryResults.Add(catFive);
            }

            // tmpsf now holds the groups plus the subsystems passed through, so the safety
            // function's PL and PFHd come from getSFPL on tmpsf and are copied back. The
            // Subsystems list of sf itself is not changed.
            getSFPL(tmpsf);
            sf.Performancelevel = tmpsf.Performancelevel;
            sf.PfhdValue = tmpsf.PfhdValue;
            sf.PFHdstr = tmpsf.PFHdstr;

            #endregion

            // Clearing empties only the list. The groups stay in CategoryResults and in tmpsf
            // until the next grouping.
            if (catThreeExpList != null)
            {
                catThreeExpList.Clear();
            }

        }

        /// <summary>
        /// Copies the rating settings and check flags into a new subsystem but no channels,
        /// results, MTTFd, DC or PFHd. Every caller then adds one or two fresh channels and fills
        /// them with elements.
        /// </summary>
        private static Subsystem copysubsystemdata(Subsystem sb)
        {
            return new Subsystem
            {
                Category = sb.Category,
                CCFScore = sb.CCFScore,
                TM = sb.TM,
                Testchannel = sb.Testchannel,
                IsExpertMode = sb.IsExpertMode,
                ExtendMTTFd = sb.ExtendMTTFd,
                Symmetrization = sb.Symmetrization,
                EffectiveCategory = sb.EffectiveCategory,
                IsoModeType = sb.IsoModeType,
                ISOStandard = sb.ISOStandard,
                Basicsafety = sb.Basicsafety,
                Welltriedcomponents = sb.Welltriedcomponents,
                Welltriedsafety = sb.Welltriedsafety,
                Singlefaulttolerant = sb.Singlefaulttolerant,
                Demandrate = sb.Demandrate,
                DemandrateSel = sb.DemandrateSel,
                Diagnosticcheck = sb.Diagnosticcheck,
                MTTFdTE = sb.MTTFdTE,
                Faultreaction = sb.Faultreaction,
                Accumulatefault = sb.Accumulatefault
            };

        }

        /// <summary>
        /// Applies channelCalc to every channel using the declared Category, not EffectiveCategory.
        /// </summary>
        private static void Calculatechannels(Subsystem sb)
        {
            foreach (Channel channel in sb.Channels)
            {
                channelCalc(channel, sb.Category);
            }
        }

        // Channel.
        public static void channelCalc(Channel channel, Category cat)
        {
            // Unlike CalculateChannel, this puts every element's MTTFd into the array in order,
            // excluded ones included, and has no unspecified-MTTFd early exit. For categories
            // other than 2, 3 and 4, the DC array is still null when it is passed to GetDCaverage.
            float[] arrayOfDCaverage = null;

            //Intialise and assign to array
            float[] arrayOfMTTFd = new float[channel.Elements.Count];
            int counter = 0;
            foreach (Element element in channel.Elements)

            {
                arrayOfMTTFd[counter] = element.MTTFd;
                counter++;
            }

            //MTTFd Channel
            if (cat == Category.Category2 || cat == Category.Category3 || cat == Category.Category4)
            {
                arrayOfDCaverage = new float[channel.Elements.Count];
                counter = 0;
                foreach (Element element in channel.Elements)
                {
                    arrayOfDCaverage[counter] = element.DcValue;
                    counter++;
                }
            }

            channel.MTTFd = CalculateMTTFd.GetMTTFd(arrayOfMTTFd);

            // DC avg
            channel.DcValue = CalculateDCaverage.GetDCaverage(arrayOfDCaverage, arrayOfMTTFd.ToList());

        }

        //PL for Expert mode.
        private static void CalcUtilizePL(SafetyFunction safetyFunction)
        {
            // Derives a PL without any PFHd. The lowest subsystem PL is kept if few enough
            // subsystems share it, and otherwise drops one level. For example, a lowest d shared
            // by three subsystems gives d and by four gives c, while a lowest b shared by three
            // gives a.
            List<Subsystem> plList = null;

            //calculate convervative pl
            PerformanceLevel pllow = safetyFunction.Subsystems.Min(pl => pl.PerformanceLevel);
            // If the lowest PL is PerformanceLevel._, plList stays null and cnt is 0, and the
            // switch below then falls to its default of no PL.
            if (pllow != PerformanceLevel._)
            {
                plList = safetyFunction.Subsystems.Where(sb => sb.PerformanceLevel == pllow).ToList();
            }

            int cnt;

            if (plList == null)
                cnt = 0;
            else
                cnt = plList.Count;

            // PFHdstr becomes a zero in exponent format, while PfhdValue is left unchanged here.
            safetyFunction.PFHdstr = 0.ToString("0.##E0", CultureInfo.CurrentCulture);
            if (cnt <= safetyFunction.Subsystems.Count)
            {
                switch (pllow)
                {
                    case PerformanceLevel.a:
                        // Up to three subsystems at a keep a, and a fourth gives no PL. Levels b
                        // and c allow two, and d and e allow three, before dropping.
                        safetyFunction.Performancelevel = cnt <= 3 ? PerformanceLevel.a : PerformanceLevel._;
                        break;
                    case PerformanceLevel.b:
                        safetyFunction.Performancelevel = cnt <= 2 ? PerformanceLevel.b : PerformanceLevel.a;
                        break;
                    case PerformanceLevel.c:
                        safetyFunction.Performancelevel = cnt <= 2 ? PerformanceLevel.c : PerformanceLevel.b;
                        break;
                    case PerformanceLevel.d:
                        safetyFunction.Performancelevel = cnt <= 3 ? PerformanceLevel.d : PerformanceLevel.c;
                        break;
                    case PerformanceLevel.e:
                        safetyFunction.Performancelevel = cnt <= 3 ? PerformanceLevel.e : PerformanceLevel.d;
                        break;
                    default:
                        safetyFunction.Performancelevel = PerformanceLevel._;
                        break;
                }
            }
            else
                return;
        }

        //SF level PFHd & PL calculation.
        // if any Subsystem is undefined then SF level PFHd & PL = 0.
        private static void getSFPL(SafetyFunction safetyFunction)
        {
            // When every subsystem is entered in fault-exclusion mode, the count-based
            // CalcUtilizePL decides instead of combining PFHd values.
            if (safetyFunction.Subsystems != null && safetyFunction.Subsystems.Count > 0)
            {
                if (safetyFunction.Subsystems.Where(sb => sb.IsoModeType != (int)ISOModeType.ByFaultExclusion).FirstOrDefault() == null)
                {
                    CalcUtilizePL(safetyFunction);
                    return;
                }
            }
            
            // Only subsystems with a non-empty PFHdstr contribute. For example, three subsystems
            // where one has a blank PFHdstr give a two-value list to GetPFHd.
            IList<float> pfhds = new List<float>();
            foreach (Subsystem subsystem in safetyFunction.Subsystems)
            {
                if (!String.IsNullOrEmpty(subsystem.PFHdstr))
                {
                    pfhds.Add(subsystem.PFHd);
                }
            }
            if (pfhds.Count > 0)
            {
                float tempPfhd = CalculatePFHd.GetPFHd(pfhds);
                safetyFunction.PfhdValue = tempPfhd;
                // PFHdstr is written here only for a zero total, and a non-zero total leaves the
                // string as it was.
                if (tempPfhd == 0)
                {
                    safetyFunction.PFHdstr = 0.ToString("0.##E0", CultureInfo.CurrentCulture);
                }
                safetyFunction.Performancelevel = GetPL(tempPfhd);
            }
            else
            {
                // When no subsystem contributes a PFHd, the safety function gets no PL and an
                // empty PFHd text.
                safetyFunction.PfhdValue = 0;
                safetyFunction.PFHdstr = string.Empty;
                safetyFunction.Performancelevel = PerformanceLevel._;
                return;
            }
            // The PL from PFHd is capped by the weakest subsystem. For example, a combined PFHd of
            // 5E-8 gives e, but a subsystem at d lowers the result to d.
            PerformanceLevel pllow = safetyFunction.Subsystems.Min(pl => pl.PerformanceLevel);
            if (safetyFunction.Performancelevel > pllow)
            {
                safetyFunction.Performancelevel = pllow;
            }
        }

        /// <summary>
        ///   Calculate Safety Function.
        /// </summary>
        /// <param name="safetyFunction"></param>
        /// <param name="self"></param>
        public void Calculate(SafetyFunction safetyFunction, bool self)
        {
            // innerpl ends as the lowest PL among the defined subsystems, seeded from the first
            // defined one. It is used only when no subsystem is left with IsFaultexcluded false in
            // non-expert mode.
            PerformanceLevel innerpl = PerformanceLevel._;
            int i = 0;
            // Analyse runs here before the next loop because it sets Haselements for Advanced
            // subsystems, and that loop reads the flag.
            foreach (Subsystem subsystem in safetyFunction.Subsystems)
            {
                if (subsystem.IsDefined)
                {
                    //Analysis of Subsystem.
                    Analyse(subsystem);

                    //Set SF pl innwe to lowest pl of its SB.
                    if (i == 0)
                    {
                        innerpl = subsystem.PerformanceLevel;
                        i++;
                    }
                    else
                    {
                        if (innerpl > subsystem.PerformanceLevel)
                            innerpl = subsystem.PerformanceLevel;
                    }
                }
            }
            bool hasundefinedsb = false;
            foreach (Subsystem sb in safetyFunction.Subsystems)
            {
                // One undefined subsystem, or an Advanced one with a channel lacking elements,
                // blocks the whole calculation: values are zeroed and Analyse reports
                // SF_NoCalculate.
                if (!sb.IsDefined || ((sb.IsoModeType == (int)ISOModeType.Advanced) && !sb.Haselements))
                {
                    hasundefinedsb = true;
                    break;
                }
            }
            if (hasundefinedsb)
            {
                safetyFunction.PfhdValue = 0;
                safetyFunction.PFHdstr = string.Empty;
                safetyFunction.Performancelevel = PerformanceLevel._;
                Analyse(safetyFunction, true);
                return;
            }

            if (safetyFunction.Subsystems.Count > 0)
            {
                // Expert mode tries grouping first, then the count method when UtilizePL is set,
                // then the PFHd method. Grouping wins when both flags are set.
                if (safetyFunction.IsExpertMode)
                {
                    //grouping Subsystems by category.
                    if (safetyFunction.EnableGrouping)
                    {
                        Groupcategory(safetyFunction);
                    }
                    else if (safetyFunction.UtilizePL)
                    {
                        // PL mentod for Expert mode.
                        CalcUtilizePL(safetyFunction);
                        // The count method produces no PFHd, so the value and its text are cleared
                        // after it runs.
                        safetyFunction.PfhdValue = 0;
                        safetyFunction.PFHdstr = string.Empty;
                    }
                    else
                    {
                        // Standard mentod for Expert mode.
                        getSFPL(safetyFunction);
                    }
                    // Expert mode analyses and returns here, so the branch below applies only
                    // outside expert mode.
                    Analyse(safetyFunction);
                    return;
                }
                else
                {
                    // When no subsystem has IsFaultexcluded false, the PL is the lowest subsystem
                    // PL and PfhdValue is 0. Otherwise the PFHd method runs.
                    if (safetyFunction.Subsystems.FirstOrDefault(sub => !sub.IsFaultexcluded) == null)
                    {
                        safetyFunction.Performancelevel = innerpl;
                        safetyFunction.PfhdValue = 0;
                    }
                    else
                    {
                        // Standard mentod for simple & Advanced Mode.
                        getSFPL(safetyFunction);
                    }
                }
            }
            else
            {
                // With no subsystems, PfhdValue is 0 and there is no PL, and Analyse then reports
                // the missing subsystems.
                safetyFunction.PfhdValue = 0;
                safetyFunction.Performancelevel = (PerformanceLevel._);
            }
            Analyse(safetyFunction);
        }

        /// <summary>
        ///   Calculate Subsystem.
        /// </summary>
        /// <param name="subsystem"></param>
        /// <param name="analyse"></param>
        public void Calculate(Subsystem subsystem, bool analyse)
        {
            // These hold the capped MTTFd of the first and second channels for categories 3 and 4,
            // and stay 0 for every other category.
            float eMTTFdTotal = 0;
            float cMTTFdTotal = 0;

            // Sensor calculator and by-category subsystems get no numbers here. They only copy
            // Category into EffectiveCategory and run Analyse when asked.
            if (subsystem.IsoModeType == (int)ISOModeType.SensorCalculator
                || subsystem.IsoModeType == (int)ISOModeType.ByCategory)
            {
                subsystem.EffectiveCategory = subsystem.Category;
                if (analyse)
                    Analyse(subsystem);
                return;
            }

            // check ranges of input
            if (!Checkranges(subsystem))
            {
                // Failed ranges clear PFHd and PL and return before any analysis, so an
                // out-of-range subsystem keeps its old messages.
                subsystem.PFHd = 0;
                subsystem.PFHdstr = string.Empty;
                subsystem.PerformanceLevel = PerformanceLevel._;
                return;
            }

            //Only Analysis
            if (analyse)
            {
                // With analyse set, only the checks run and no values change.
                Analyse(subsystem);
                return;
            }

            if (subsystem.IsoModeType == (int)ISOModeType.SensorCalculator
                || subsystem.IsoModeType == (int)ISOModeType.ByCategory)
            {
                return;
            }

            // IEC
            if (subsystem.Standard.Equals((int)CalculatorModeType.IEC))
            {
                // Subsystems using the IEC standard are handed over to the IEC calculator whole.
                IECcalc.Calculate(subsystem, false);
                return;
            }

            // Basic safety principels not met means Category"None"
            // Checking else return.
            if (!(subsystem.Standard.Equals((int)CalculatorModeType.IEC))
                && !subsystem.Basicsafety)
            {
                // Without basic safety there is no category, so PFHd and PL are cleared.
                subsystem.PFHd = 0;
                subsystem.PFHdstr = string.Empty;
                subsystem.PerformanceLevel = PerformanceLevel._;
                return;
            }

            bool haselement = true;
            // Checks for Elements
            if (subsystem.IsoModeType == (int)ISOModeType.Advanced)
            {
                // Becomes true when neither of the first two channels has a non-excluded element
                // (see checkElementtypes).
                subsystem.IsFaultexcluded = checkElementtypes(subsystem);

                // No chosen category resets every derived value, including the effective category.
                if (subsystem.Category == Category._)
                {
                    subsystem.PFHd = 0;
                    subsystem.PFHdstr = string.Empty;
                    subsystem.PerformanceLevel = PerformanceLevel._;
                    subsystem.DcValue = 0;
                    subsystem.DCstrISO = string.Empty;
                    subsystem.MTTFd = 0;
                    subsystem.MTTFdstr = string.Empty;
                    subsystem.EffectiveCategory = Category._;
                    return;
                }

                // haselement requires a first channel with elements, and categories 3 and 4 also
                // need a second, non-empty channel. For example, category 3 with one channel gives
                // false. Simple mode never enters this block, so it keeps true.
                if (subsystem.Channels == null)
                {
                    haselement = false;
                }
                else if (subsystem.Channels.Count <= 0)
                {
                    haselement = false;
                }
                else if (subsystem.Channels[0].Elements.Count == 0)
                {
                    haselement = false;
                }
                else if ((subsystem.Category == Category.Category3) || (subsystem.Category == Category.Category4)) //Category 3 & 4 test
                {
                    if (subsystem.Channels.Count == 1)
                    {
                        haselement = false;
                    }
                    else if (subsystem.Channels[1].Elements.Count == 0)
                    {
                        haselement = false;
                    }
                }

                subsystem.Haselements = haselement;
            }

            // A subsystem without usable elements gets every derived value cleared, which the
            // later Analyse turns into Err_No_Elements.
            if (!(haselement))
            {
                subsystem.PFHd = 0;
                subsystem.PFHdstr = string.Empty;
                subsystem.PerformanceLevel = PerformanceLevel._;
                subsystem.DcValue = 0;
                subsystem.DCstrISO = string.Empty;
                subsystem.MTTFd = 0;
                subsystem.MTTFdstr = string.Empty;
                subsystem.EffectiveCategory = Category._;
                return;
            }


            // The switch uses the declared Category, and the category checks inside it decide
            // EffectiveCategory.
            switch (subsystem.Category)
            {
                case Category.CategoryB:
                case Category.Category1:
                    if (!subsystem.Basicsafety)
                    {
                        return;
                    }

                    // Only Advanced mode derives MTTFd and DC from elements. Simple mode keeps the
                    // values typed into the subsystem.
                    if (subsystem.IsoModeType == (int)ISOModeType.Advanced)
                    {
                        //MTTFd & DCavg check for Elements.
                        if (haselement)
                        {
                            // Any Calculated element with MTTFd at or below 0 in any channel stops
                            // the derivation, and MTTFd and DC are zeroed instead.
                            bool ismttfdisvalid = true;
                            foreach (Channel chnl in subsystem.Channels)
                            {
                                if (chnl.Elements != null && chnl.Elements.Count > 0
                                    && IsMTTFdUnspecified(chnl.Elements))
                                {
                                    ismttfdisvalid = false;
                                    break;
                                }
                            }
                            if (ismttfdisvalid)
                            {
                                foreach (Channel chnl in subsystem.Channels)
                                {
                                    CalculateChannel(chnl, subsystem.Category);
                                }
                                // The subsystem values come from the first channel only. MTTFd is
                                // capped at 100 while UnlimitMTTFd keeps the raw figure, so a
                                // channel MTTFd of 150 gives MTTFd 100 and UnlimitMTTFd 150.
                                subsystem.UnlimitMTTFd = subsystem.Channels[0].MTTFd;
                                subsystem.MTTFd = subsystem.UnlimitMTTFd > 100
                                    ? 100
                                    : subsystem.UnlimitMTTFd;
                                subsystem.DcValue = subsystem.Channels[0].DcValue;

                                // For categories B and 1, a zero DC shows as blank. Categories 2
                                // to 4 show it as "0".
                                if (subsystem.DcValue == 0)
                                    subsystem.DCstrISO = string.Empty;
                            }
                            else
                            {
                                subsystem.DcValue = 0;
                                subsystem.DCstrISO = string.Empty;
                                subsystem.UnlimitMTTFd = 0;
                                subsystem.MTTFd = 0;
                                subsystem.MTTFdstr = string.Empty;
                            }
                        }
                        else
                        {
                            subsystem.DCstrISO = string.Empty;
                        }
                    }

                    // PFHd is computed from the capped MTTFd, and the category check that follows
                    // sets EffectiveCategory and may recompute PFHd.
                    subsystem.PFHd = CalculatePFHd.GetPFHd(subsystem.MTTFd);

                    if (subsystem.Category == Category.CategoryB)
                    {
                        categoryBCheck(subsystem);
                    }
                    else
                    {
                        category1Check(subsystem);
                    }
                    break;

                case Category.Category2:
                    if (subsystem.IsoModeType == (int)ISOModeType.Advanced)
                    {
                        //MTTFd & DCavg check for Elements.
                        if (haselement)
                        {
                            bool ismttfdisvalid = true;
                            foreach (Channel chnl in subsystem.Channels)
                            {
                                if (chnl.Elements != null && chnl.Elements.Count > 0
                                    && IsMTTFdUnspecified(chnl.Elements))
                                {
                                    ismttfdisvalid = false;
                                    break;
                                }
                            }
                            // This is the same derivation as for categories B and 1. No PFHd is
                            // computed here; for an effective category 2 it comes later from the
                            // table interpolation in GetSubsystemPL.
                            if (ismttfdisvalid)
                            {
                                foreach (Channel chnl in subsystem.Channels)
                                {
                                    CalculateChannel(chnl, subsystem.Category);
                                }
                                subsystem.UnlimitMTTFd = subsystem.Channels[0].MTTFd;
                                subsystem.MTTFd = subsystem.UnlimitMTTFd > 100
                                        ? 100
                                        : subsystem.UnlimitMTTFd;
                                subsystem.DcValue = subsystem.Channels[0].DcValue;
                                if (subsystem.DcValue == 0)
                                    subsystem.DCstrISO = "0";
                            }
                            else
                            {
                                subsystem.DcValue = 0;
                                subsystem.DCstrISO = string.Empty;
                                subsystem.UnlimitMTTFd = 0;
                                subsystem.MTTFd = 0;
                                subsystem.MTTFdstr = string.Empty;
                            }
                        }
                        else
                        {
                            subsystem.DCstrISO = string.Empty;
                        }
                    }
                    // The category 2 check may fall back to lower categories, which changes
                    // EffectiveCategory and PFHd.
                    category2Check(subsystem);
                    break;

                case Category.Category3:
                case Category.Category4:

                    if ((subsystem.IsoModeType == (int)ISOModeType.Advanced) && haselement)
                    {
                        // The per-channel DC and MTTFd lists skip excluded elements in the same
                        // loop, so the k-th DC always belongs to the k-th MTTFd.
                        IList<float> diagnosticCoverageCh1 = new List<float>();
                        IList<float> diagnosticCoverageCh2 = new List<float>();
                        IList<float> mttfCh1 = new List<float>();
                        IList<float> mttfCh2 = new List<float>();

                        if (subsystem.Channels[0].Elements != null)
                        {
                            foreach (Element ele in subsystem.Channels[0].Elements)
                            {
                                if (ele.Mode != (int)ItemModes.ExcludedMode)
                                {
                                    diagnosticCoverageCh1.Add(ele.DcValue);
                                    mttfCh1.Add(ele.MTTFd);
                                }
                            }
                        }

                        if (subsystem.Channels.Count > 1 && subsystem.Channels[1].Elements != null)
                        {
                            foreach (Element ele in subsystem.Channels[1].Elements)
                            {
                                if (ele.Mode != (int)ItemModes.ExcludedMode)
                                {
                                    diagnosticCoverageCh2.Add(ele.DcValue);
                                    mttfCh2.Add(ele.MTTFd);
                                }
                            }
                        }

                        bool ismttfdisvalid = true;
                        foreach (Channel chnl in subsystem.Channels)
                        {
                            if (chnl.Elements != null && chnl.Elements.Count > 0 &&
                                IsMTTFdUnspecified(chnl.Elements))
                            {
                                ismttfdisvalid = false;
                                break;
                            }
                        }
                        if (ismttfdisvalid)
                        {
                            // The subsystem DC average combines the element lists of both channels
                            // directly, not the channel DC values computed just after.
                            subsystem.DcValue = CalculateDCaverage.GetDCaverage(diagnosticCoverageCh1, diagnosticCoverageCh2, mttfCh1, mttfCh2);
                            if (subsystem.DcValue == 0)
                                subsystem.DCstrISO = "0";
                            if (haselement)
                            {
                                foreach (Channel chnl in subsystem.Channels)
                                {
                                    CalculateChannel(chnl, subsystem.Category);
                                }
                            }

                            if (subsystem.Category == Category.Category4)
                            {
                                // Category 4 caps each channel's MTTFd at 2500 years, while
                                // category 3 caps it at 100. The uncapped channel values go into
                                // UnlimitMTTFd below.
                                eMTTFdTotal = subsystem.Channels[0].MTTFd > 2500 ? 2500 : subsystem.Channels[0].MTTFd;
                                if (subsystem.Channels.Count > 1)
                                {
                                    cMTTFdTotal = subsystem.Channels[1].MTTFd > 2500 ? 2500 : subsystem.Channels[1].MTTFd;
                                }
                            }
                            else
                            {
                                // Category 3 example: channel values of 150 and 40 become 100 and
                                // 40 before combining, while UnlimitMTTFd combines 150 and 40.
                                eMTTFdTotal = subsystem.Channels[0].MTTFd > 100 ? 100 : subsystem.Channels[0].MTTFd;
                                if (subsystem.Channels.Count > 1)
                                {
                                    cMTTFdTotal = subsystem.Channels[1].MTTFd > 100 ? 100 : subsystem.Channels[1].MTTFd;
                                }
                            }
                            // The Symmetrization flag picks which CalculateMTTFd formula combines
                            // the two channels, and the same formula is used for both the capped
                            // and uncapped results.
                            if (subsystem.Symmetrization)
                            {
                                subsystem.MTTFd = CalculateMTTFd.GetMTTFdFromSymmetrization(eMTTFdTotal, cMTTFdTotal);
                                // This reads Channels[1] with no count check, so categories 3 and
                                // 4 depend on the two-channel test made when haselement was set.
                                subsystem.UnlimitMTTFd = CalculateMTTFd.GetMTTFdFromSymmetrization(subsystem.Channels[0].MTTFd, subsystem.Channels[1].MTTFd);
                            }
                            else
                            {
                                subsystem.MTTFd = CalculateMTTFd.GetMTTFdNonsymmetrization(eMTTFdTotal, cMTTFdTotal);
                                subsystem.UnlimitMTTFd = CalculateMTTFd.GetMTTFdNonsymmetrization(subsystem.Channels[0].MTTFd, subsystem.Channels[1].MTTFd);
                            }
                        }
                        else
                        {
                            // An unspecified element MTTFd zeroes DC and MTTFd, which then fail
                            // the MTTFd thresholds in the category checks.
                            subsystem.DcValue = 0;
                            subsystem.DCstrISO = string.Empty;
                            subsystem.UnlimitMTTFd = 0;
                            subsystem.MTTFd = 0;
                            subsystem.MTTFdstr = string.Empty;
                        }
                    }

                    #region Resetting DCstr.
                    if (subsystem.IsoModeType == (int)ISOModeType.Advanced)
                    {
                        bool Chnl1Fltxcld = false;
                        bool Chnl2Fltxcld = false;

                        Chnl1Fltxcld = subsystem.Channels[0].Elements.Where(ele => ele.Mode != (int)ItemModes.ExcludedMode).FirstOrDefault() == null;
                        // This assumes a second channel exists. That holds because categories 3
                        // and 4 cleared haselement and returned earlier when only one channel was
                        // present.
                        Chnl2Fltxcld = subsystem.Channels[1].Elements.Where(ele => ele.Mode != (int)ItemModes.ExcludedMode).FirstOrDefault() == null;

                        // IsFaultexcluded is recomputed here from the two channels, replacing the
                        // value set by checkElementtypes earlier.
                        subsystem.IsFaultexcluded = Chnl1Fltxcld && Chnl2Fltxcld;

                        if (subsystem.IsFaultexcluded)
                        {
                            subsystem.DCstrISO = string.Empty;
                        }
                    }
                    #endregion

                    // The checks for categories 3 and 4 step down. category4Check falls to
                    // category3Check, then to category1Check, then to categoryBCheck, until a rule
                    // holds. That sets EffectiveCategory.
                    if (subsystem.Category == Category.Category4)
                    {
                        category4Check(subsystem);
                    }
                    else
                    {
                        category3Check(subsystem);
                    }

                    break;

                // A declared category outside B to 4 gets no PFHd or PL.
                default:
                    subsystem.PFHd = 0;
                    subsystem.PFHdstr = string.Empty;
                    subsystem.PerformanceLevel = PerformanceLevel._;
                    return;
            }

            // All Elements FaultExcluded reset PFHd, PL.
            if (subsystem.IsoModeType == (int)ISOModeType.Advanced && subsystem.Channels != null)
            {
                // Any non-empty channel with only excluded elements forces PL e and zero PFHd and
                // MTTFd, and returns before the table lookup and the IEC step. One such channel is
                // enough, so a two-channel subsystem whose second channel is fully excluded is
                // rated e.
                foreach (var ch in subsystem.Channels)
                {
                    if (ch.Elements.Count > 0)
                    {
                        if (ch.Elements.Where(ele => ele.Mode != (int)ItemModes.ExcludedMode).FirstOrDefault() == null)
                        {
                            subsystem.PerformanceLevel = PerformanceLevel.e;
                            subsystem.PFHd = 0;
                            subsystem.PFHdstr = 0.ToString("0.##E0", CultureInfo.CurrentCulture);
                            subsystem.MTTFd = 0;
                            subsystem.MTTFdstr = string.Empty;
                            return;
                        }
                    }
                }
            }

            // Only an effective category 4 with MTTFd above 100 years uses the extended table.
            // Every other case goes through the standard table, which caps MTTFd at 100.
            if (subsystem.EffectiveCategory == Category.Category4 && subsystem.MTTFd > 100)
            {
                GetExtendedPL(subsystem);
            }
            else
            {
                GetSubsystemPL(subsystem);
            }

            // In Simple mode the typed MTTFd also serves as the uncapped value.
            if (subsystem.IsoModeType == (int)ISOModeType.Simple)
            {
                subsystem.UnlimitMTTFd = subsystem.MTTFd;
            }

            // For the ISO standard the IEC calculator also runs on the finished subsystem.
            // IEC-standard subsystems were handed over and returned earlier.
            if (subsystem.Standard.Equals((int)CalculatorModeType.ISO))
            {
                IECcalc.Calculate(subsystem, false);
            }
        }

        /// <summary>
        ///   Calculate Channel.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="self"></param>
        public void Calculate(Channel channel, bool self)
        {
            // A channel not owned by a subsystem uses Category._, which gives it a DC of 0.
            Subsystem subsystem = channel.OwningContainer as Subsystem;
            if (subsystem != null)
                CalculateChannel(channel, subsystem.Category);
            else
                CalculateChannel(channel);
        }

        /// <summary>
        /// MTTFd and DCavg Calculation for Channel
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="cat"></param>
        private void CalculateChannel(Channel channel, Category cat = Category._)
        {
            // The MTTFd array has one slot per element, but excluded elements are skipped, so
            // their slots stay 0 at the end. For example, three elements with the second excluded
            // give [m1, m3, 0].
            float[] arrayOfDCaverage = null;

            //Intialization and assign to array
            float[] arrayOfMTTFd = new float[channel.Elements.Count];
            int counter = 0;

            foreach (Element element in channel.Elements)
            {
                if (element.Mode != (int)ItemModes.ExcludedMode)
                {
                    arrayOfMTTFd[counter] = element.MTTFd;
                    counter++;
                }
            }
            // if any element has 0 MTTFd then Unspecified
            if (channel.Elements.Count > 0)
            {
                // A Calculated element with MTTFd at or below 0 makes the whole channel
                // unspecified: MTTFd and DC become 0 and the DC average is skipped.
                IEnumerable<Element> unspecifiedMTTFdElements =
                    channel.Elements.Where(ele => ele.Mode == (int)ItemModes.Calculated && ele.MTTFd <= 0);
                if (unspecifiedMTTFdElements != null)
                {
                    if (unspecifiedMTTFdElements.Count() > 0)
                    {
                        channel.MTTFd = 0;
                        channel.DcValue = 0;
                        return;
                    }
                }
            }
            channel.MTTFd = CalculateMTTFd.GetMTTFd(arrayOfMTTFd);
            #region Calculate DCavg
            switch (cat)
            {
                case Category.Category2:
                case Category.Category3:
                case Category.Category4:
                    {
                        // The DC array is filled with the same skip rule and counter, so it lines
                        // up index by index with the MTTFd array, trailing zeros included.
                        arrayOfDCaverage = new float[channel.Elements.Count];
                        counter = 0;

                        foreach (Element element in channel.Elements)
                        {
                            if (element.Mode != (int)ItemModes.ExcludedMode)
                            {
                                arrayOfDCaverage[counter] = element.DcValue;
                                counter++;
                            }
                        }
                        channel.DcValue = CalculateDCaverage.GetDCaverage(arrayOfDCaverage, arrayOfMTTFd.ToList());
                    }
                    break;

                case Category._:
                    channel.DcValue = 0;
                    break;

                default:
                    channel.DcValue = 0;
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Element Calculation for ISO STD.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="analyse"></param>
        public void Calculate(Element element, bool analyse)
        {
            // With analyse set, only the element checks run and no values change.
            if (analyse)
            {
                Analyse(element);
                return;
            }

            // check ranges of inputs
            if (!Checkranges(element))
            {
                // Out-of-range inputs clear both MTTF values and their texts.
                element.MTTFd = 0;
                element.MTTF = 0;
                element.MTTFdStr = string.Empty;
                element.MTTFStr = string.Empty;

                return;
            }

            // Elements not flagged IsoStandard take MTTFd from LambdaD in calcMTTF. The
            // IsoStandard path uses B10d and the number of operations.
            if (!element.IsoStandard)
            {
                calcMTTF(element);
            }
            else
            {
                switch (element.Mode)
                {
                    case (int)ItemModes.Calculated:
                        if (!(element.ManualNop))
                        {
                            // Nop becomes operations per year: seconds of use per year divided by
                            // the cycle time in seconds. For example, 220 days, 16 hours and a
                            // cycle of 2 in unit 5 give 12,672,000 / 120 = 105,600, and with B10d
                            // 2,000,000 T10d is about 18.9 years and MTTFd about 189.4.
                            // OperationsUnit 0 is the years entry in convertUnitstoYr.
                            if (element.Year != 0 && element.Year > 0)
                            {
                                element.Nop = (float)((element.Days * element.Hours * 3600) / convertUnitstoSec(element.IntervalUnit, element.Year));
                                element.OperationsUnit = 0;
                                if (element.Nop != 0)
                                {
                                    // T10d calc
                                    element.T10d = (double)(element.B10d / element.Nop);
                                    // MTTFd calc
                                    element.MTTFd = (float)(10 * element.B10d / element.Nop);
                                }
                            }
                        }
                        else
                        {
                            // Opertations calc
                            element.Opsperyr = convertUnitstoYr(element.OperationsUnit, element.Nop);
                            // With a manual Nop, Nop is a rate per OperationsUnit and Opsperyr
                            // scales it to a year. For example, 100 per day gives 36,500 per year,
                            // and B10d 1,000,000 then gives T10d about 27.4 and MTTFd about 274.
                            if (element.Nop != 0)
                            {
                                // T10d calc
                                element.T10d = (element.B10d / element.Opsperyr);
                                // MTTFd calc
                                element.MTTFd = (float)(10 * element.B10d / element.Opsperyr);
                            }
                        }
                        // MTTF is derived from RDF divided by 100 together with MTTFd, and is
                        // written only when RDF is above 0 and the new value differs.
                        var mttf = CalculateMTTFd.GetMttf(element.RDF / 100, element.MTTFd);
                        if (element.MTTF != mttf && element.RDF > 0)
                        {
                            element.MTTF = mttf;
                        }
                        break;
                    case (int)ItemModes.ExcludedMode:
                        // Excluded elements clear their SFF value and text and keep their MTTFd.
                        element.SFF = 0;
                        element.SFFstr = string.Empty;
                        break;
                    default: break;
                }
            }
            // IsoStandard elements are also passed to the IEC calculator after the ISO values are
            // set.
            if (element.IsoStandard)
            {
                IECcalc.Calculate(element, false);
            }

        }

        // IEC MTTFd calculation
        private static void calcMTTF(Element ele)
        {
            // A zero LambdaD leaves MTTFd as it was. Otherwise, for example, LambdaD 1E-7 gives 1
            // / 0.000876, about 1141.6.
            if (ele.LambdaD != 0)
                ele.MTTFd = 1 / (8760 * ele.LambdaD);
        }

        /// <summary>
        /// Maps PFHd to a PL by half-open bands: below 1E-7 gives e, below 1E-6 d, below 3E-6 c,
        /// below 1E-5 b and below 1E-4 a, and anything larger gives no PL. For example, 5E-8 gives
        /// e and 2E-6 gives c.
        /// </summary>
        private static PerformanceLevel GetPL(double pfhdTotal)
        {
            if (pfhdTotal < (float)Math.Pow(10, -7))
            {
                return PerformanceLevel.e;
            }
            if (pfhdTotal < (float)Math.Pow(10, -6))
            {
                return PerformanceLevel.d;
            }
            if (pfhdTotal < (float)(3 * Math.Pow(10, -6)))
            {
                return PerformanceLevel.c;
            }
            if (pfhdTotal < (float)Math.Pow(10, -5))
            {
                return PerformanceLevel.b;
            }
            if (pfhdTotal < (float)Math.Pow(10, -4))
            {
                return PerformanceLevel.a;
            }
            return PerformanceLevel._;
        }

        /// <summary>
        /// Get PL of Subsystem
        /// </summary>
        /// <param name="subsystem"></param>
        private void GetSubsystemPL(Subsystem subsystem)
        {
            // The table is built once and reused for every later subsystem.
            if (pltable == null)
            {
                pltable = new PLTable();
            }
            // The lookup uses MTTFd capped at 100, but the cut-off below tests the raw value:
            // MTTFd under 3 clears PL and PFHd.
            float mttfd = subsystem.MTTFd > 100 ? 100 : subsystem.MTTFd;

            if (subsystem.MTTFd < 3)
            {
                subsystem.PerformanceLevel = PerformanceLevel._;
                subsystem.PFHd = 0;
                subsystem.PFHdstr = string.Empty;
                return;
            }

            float? lower;
            float? upper;
            int? lowerPLIndex;
            int? upperPLIndex;
            float? lowerMTTFdRound;
            float? upperMTTFdRound;
            bool? isLowerEqualsUpper;

            // The effective category, capped MTTFd, current PFHd and DC go in. The out values are
            // the two table PFHd values and the rounded MTTFd points that bracket mttfd, plus a
            // flag saying whether they coincide.
            pltable.GetPFHdAndPLValues(
                subsystem.EffectiveCategory,
                mttfd,
                subsystem.PFHd,
                subsystem.DcValue,
                out lower,
                out upper,
                out lowerPLIndex,
                out upperPLIndex,
                out lowerMTTFdRound,
                out upperMTTFdRound,
                out isLowerEqualsUpper);

            // A row counts as found if either PL index came back, and with neither the PL is left
            // to the fallback below.
            if (lowerPLIndex != null || upperPLIndex != null)
            {
                if (subsystem.EffectiveCategory == Category.Category2
                    || subsystem.EffectiveCategory == Category.Category3
                    || subsystem.EffectiveCategory == Category.Category4)
                {
                    if (isLowerEqualsUpper != null)
                    {
                        // Linear interpolation between the bracketing points. For example, bounds
                        // of 20 and 30 years with table PFHd 1.0E-6 and 6.0E-7 give, for mttfd 25,
                        // 1.0E-6 + 5 × (−4.0E-7) / 10 = 8.0E-7. Equal bounds use lower as it is.
                        if (!isLowerEqualsUpper.Value)
                        {
                            // interpolation
                            subsystem.PFHd = 0;
                            subsystem.PFHdstr = string.Empty;
                            double? pfhd = lower
                                        + (((mttfd - lowerMTTFdRound)
                                            * (upper - lower)) / (upperMTTFdRound - lowerMTTFdRound));
                            subsystem.PFHd = (float)pfhd.Value;
                        }
                        else
                        {
                            // Welltriedcomponent "covered".
                            subsystem.PFHd = (float)lower.Value;
                        }
                    }
                }

                // frequent demand rate for category 2 test.
                if (subsystem.EffectiveCategory == Category.Category2 && subsystem.Demandrate && subsystem.DemandrateSel == Demandrate.DemandRateLessthan25)
                {
                    // For category 2 with a confirmed frequent demand rate, the PFHd rises by 10%
                    // before PL is derived. Example: 9.5E-7 becomes 1.045E-6, which moves the PL
                    // from d to c.
                    subsystem.PFHd = subsystem.PFHd * 1.1f;
                }
                // Categories B and 1 keep the PFHd computed earlier from MTTFd, and only their PL
                // comes from it here.
                subsystem.PerformanceLevel = GetPL(subsystem.PFHd);
            }
            else // not able to determne PL
            {
                // With no table row found, only category B gets a fixed PL of b, its cap. Every other
                // category keeps whatever PL it had before.
                if (subsystem.EffectiveCategory == Category.CategoryB)
                {
                    subsystem.PerformanceLevel = PerformanceLevel.b;
                }
            }
        }

        private void GetExtendedPL(Subsystem subsystem)
        {
            // The extended table is built once and reused.
            if (extendpltbl == null)
            {
                extendpltbl = new ExtendedPLTable();
            }

            double mttfLowerRound;
            double mttfUpperRound;
            double lower;
            double upper;
            bool? isLowerEqualsUpper;
            // The lookup uses MTTFd capped at 2500, and a null flag from the lookup leaves PFHd
            // unchanged.
            float mttfd = subsystem.MTTFd > 2500 ? 2500 : subsystem.MTTFd;
            extendpltbl.GetExtendedPFHd(
                mttfd,
                out mttfLowerRound,
                out mttfUpperRound,
                out lower,
                out upper,
                out isLowerEqualsUpper);

            if (isLowerEqualsUpper != null)
            {
                if (!isLowerEqualsUpper.Value)
                {
                    // interpolation
                    double pfhd = lower + ((subsystem.MTTFd - mttfLowerRound) * (upper - lower))
                        / (mttfUpperRound - mttfLowerRound);
                    subsystem.PFHd = (float)pfhd;
                }
                else
                {
                    // Welltriedcomponent "covered".
                    subsystem.PFHd = (float)lower;
                }
            }
            // The extended table is used only for category 4 with MTTFd above 100, so PL e is
            // fixed here whatever PFHd comes out.
            subsystem.PerformanceLevel = PerformanceLevel.e;
        }

        /// <summary>
        /// Returns true when a Calculated element has MTTFd at or below 0. Excluded elements never
        /// count, and an empty collection gives false.
        /// </summary>
        private bool IsMTTFdUnspecified(ObservableCollection<Element> elements)
        {
            if (elements.Count > 0)
            {
                IEnumerable<Element> unspecifiedMTTFdElements =
                    elements.Where(ele => ele.Mode == (int)ItemModes.Calculated && ele.MTTFd <= 0);
                if (unspecifiedMTTFdElements != null)
                {
                    if (unspecifiedMTTFdElements.Count() > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        // Category 4-E
        private static void category4Check(Subsystem subsystem)
        {
            // Advanced subsystems whose channels are all excluded skip the MTTFd, DC and CCF
            // thresholds and need only the four flags plus CCF 65. Failing category 4 falls to
            // category3Check.
            bool result = false;
            if (subsystem.IsoModeType == (int)ISOModeType.Advanced && subsystem.IsFaultexcluded)
            {
                result = subsystem.Basicsafety
                      && subsystem.Welltriedsafety
                      && subsystem.Singlefaulttolerant
                      && subsystem.Accumulatefault;
                if (result)
                {
                    result = subsystem.CCFScore >= 65;
                }
            }
            else
            {
                // Otherwise MTTFd must be at least 30, DC at least 99 and CCF at least 65. For
                // example, MTTFd 50, DC 95 and CCF 70 fail here and are tried as category 3.
                result = subsystem.MTTFd >= 30
                      && subsystem.DcValue >= 99
                      && subsystem.CCFScore >= 65;
                if (result)
                {
                    result = subsystem.Basicsafety
                          && subsystem.Welltriedsafety
                          && subsystem.Singlefaulttolerant
                          && subsystem.Accumulatefault;
                }
            }

            if (!result)
            {
                category3Check(subsystem);
                return;
            }
            subsystem.EffectiveCategory = Category.Category4;

        }
        // Category 3-E 
        private static void category3Check(Subsystem subsystem)
        {
            // Category 3 drops the accumulated-fault flag. Failing it goes to category1Check,
            // skipping category 2.
            bool result = false;
            if (subsystem.IsoModeType == (int)ISOModeType.Advanced && subsystem.IsFaultexcluded)
            {
                result = subsystem.Basicsafety
                      && subsystem.Welltriedsafety
                      && subsystem.Singlefaulttolerant;
                if (result)
                {
                    result = subsystem.CCFScore >= 65;
                }
            }
            else
            {
                // DC must be at least 59.99 and MTTFd at least 3. For example, MTTFd 20, DC 60 and
                // CCF 70 with all three flags give category 3.
                result = subsystem.MTTFd >= 3
                      && subsystem.DcValue >= 59.99
                      && subsystem.CCFScore >= 65;
                if (result)
                {
                    result = subsystem.Basicsafety
                          && subsystem.Welltriedsafety
                          && subsystem.Singlefaulttolerant;
                }
            }

            if (!result)
            {
                category1Check(subsystem);
                return;
            }
            subsystem.EffectiveCategory = Category.Category3;
        }

        // Category 2-E
        private static void category2Check(Subsystem subsystem)
        {
            // Outside expert mode category 2 also needs the Demandrate and MTTFdTE flags. Expert
            // mode leaves them out here, and Analyse reports them as warnings instead. Failing
            // falls to category1Check.
            bool result = false;
            if (subsystem.IsoModeType == (int)ISOModeType.Advanced && subsystem.IsFaultexcluded)
            {
                if (!subsystem.IsExpertMode)
                {
                    result = subsystem.Basicsafety
                          && subsystem.Welltriedsafety
                          && subsystem.Diagnosticcheck
                          && subsystem.Demandrate
                          && subsystem.MTTFdTE
                          && subsystem.Faultreaction;
                }
                else
                {
                    result = subsystem.Basicsafety
                          && subsystem.Welltriedsafety
                          && subsystem.Diagnosticcheck
                          && subsystem.Faultreaction;
                }
                if (result)
                {
                    result = subsystem.CCFScore >= 65;
                }
            }
            else
            {
                // The numeric thresholds match category 3: MTTFd at least 3, DC at least 59.99 and
                // CCF at least 65.
                result = subsystem.MTTFd >= 3
                   && subsystem.DcValue >= 59.99
                   && subsystem.CCFScore >= 65;
                if (result)
                {
                    if (!subsystem.IsExpertMode)
                    {
                        result = subsystem.Basicsafety
                           && subsystem.Welltriedsafety
                           && subsystem.Diagnosticcheck
                           && subsystem.Demandrate
                           && subsystem.MTTFdTE
                           && subsystem.Faultreaction;
                    }
                    else
                    {
                        result = subsystem.Basicsafety
                             && subsystem.Welltriedsafety
                             && subsystem.Diagnosticcheck
                             && subsystem.Faultreaction;
                    }
                }
            }

            if (!result)
            {
                category1Check(subsystem);
                return;
            }
            subsystem.EffectiveCategory = Category.Category2;
        }

        // Category 1-E & 1
        private static void category1Check(Subsystem subsystem)
        {
            bool result = false;
            // Advanced subsystems whose channels are all excluded skip the MTTFd test and need
            // only the three flags.
            if (subsystem.IsoModeType == (int)ISOModeType.Advanced && subsystem.IsFaultexcluded)
            {
                result = subsystem.Basicsafety
                   && subsystem.Welltriedcomponents
                   && subsystem.Welltriedsafety;
            }
            else
            {
                // Otherwise MTTFd must be at least 30. For example, 25 falls to category B even
                // with every flag set.
                result = subsystem.MTTFd >= 30;
                if (result)
                {
                    result = subsystem.Basicsafety
                        && subsystem.Welltriedcomponents
                        && subsystem.Welltriedsafety;
                }
            }

            if (!result)
            {
                categoryBCheck(subsystem);
                return;
            }

            // Category 1 recomputes PFHd from MTTFd, replacing any earlier value.
            subsystem.PFHd = CalculatePFHd.GetPFHd(subsystem.MTTFd);
            subsystem.EffectiveCategory = Category.Category1;
        }

        // Category - 0/B
        private static void categoryBCheck(Subsystem subsystem)
        {
            // Last step of the fall-through. Failing leaves no effective category, but PFHd is
            // still set from MTTFd either way.
            bool result = false;
            if (subsystem.IsoModeType == (int)ISOModeType.Advanced && subsystem.IsFaultexcluded)
            {
                result = subsystem.Basicsafety;
            }
            else
            {
                result = subsystem.MTTFd >= 3;
                if (result)
                {
                    result = subsystem.Basicsafety;
                }
            }
            // With no effective category, GetSubsystemPL finds no table row for it and the PL is
            // left as it was.
            subsystem.EffectiveCategory = result ? Category.CategoryB : Category._;
            subsystem.PFHd = CalculatePFHd.GetPFHd(subsystem.MTTFd);
        }

        //For Subsystem
        private static void updateResult(Subsystem modelobj, string MsgId, ResultStatus status,
            string msg, ResultContext contxt = null)
        {
            // Results are keyed by MessageID. An existing result keeps its original Status and
            // gets state Existing, the new text and the new context, while a missing one is added
            // as New with the given status. A status change for an ID therefore takes effect only
            // after the old result has been swept.
            Result ath = modelobj.Results.FirstOrDefault(x => x.MessageID.Equals(MsgId));
            if (ath != null)
            {
                ath.Msgstate = MsgState.Existing;
                ath.Message = msg;
                ath.Context = contxt;
            }
            else
            {
                ath = new Result();
                ath.Status = status;
                ath.MessageID = MsgId;
                ath.Msgstate = MsgState.New;
                ath.Message = msg;
                ath.Context = contxt;
                modelobj.AddResult(ath);
            }
        }

        private static void updateResult(Element modelobj, string MsgId, ResultStatus status,
            string msg, ResultContext cntxt = null)
        {
            // Same keyed update as the subsystem overload, applied to an element's Results.
            Result ath = modelobj.Results.FirstOrDefault(x => x.MessageID.Equals(MsgId));
            if (ath != null)
            {
                ath.Msgstate = MsgState.Existing;
                ath.Message = msg;
                ath.Context = cntxt;
            }
            else
            {
                ath = new Result();
                ath.Status = status;
                ath.MessageID = MsgId;
                ath.Msgstate = MsgState.New;
                ath.Message = msg;
                ath.Context = cntxt;
                modelobj.AddResult(ath);
            }
        }

        //For Safety Function
        private static void updateResult(SafetyFunction sf, string MsgId, ResultStatus status,
            string msg)
        {
            // The safety function overload stores no context, and like the other overloads keeps
            // the original Status of an existing result.
            Result ath = sf.Results.FirstOrDefault(x => x.MessageID.Equals(MsgId));
            if (ath != null)
            {
                ath.Msgstate = MsgState.Existing;
                ath.Message = msg;
            }
            else
            {
                ath = new Result();
                ath.Status = status;
                ath.MessageID = MsgId;
                ath.Msgstate = MsgState.New;
                ath.Message = msg;
                sf.AddResult(ath);
            }
        }

        private static bool Checkranges(Subsystem sb)
        {
            // Advanced and sensor calculator subsystems skip the range checks. The others need
            // MTTFd of at least 3, DC from 0 to 99, CCF from 0 to 100 and TM from 0 to 100, so DC
            // 99.5 fails.
            if (sb.IsoModeType == (int)ISOModeType.Advanced)
                return true;
            if (sb.IsoModeType == (int)ISOModeType.SensorCalculator)
                return true;
            if (sb.MTTFd < 3)
            {
                return false;
            }
            if (sb.DcValue < 0 || sb.DcValue > 99)
            {
                return false;
            }
            if (sb.CCFScore < 0 || sb.CCFScore > 100)
            {
                return false;
            }
            if (sb.TM < 0 || sb.TM > 100)
            {
                return false;
            }
            return true;
        }

        private static bool Checkranges(Element ele)
        {
            // Only Calculated elements are range-checked. Each value goes to SCTcommon.Checkrange
            // with its field name, and the first failure stops the check.
            if (ele.Mode == (int)ItemModes.Calculated)
            {
                if (!SCTcommon.Checkrange("RDF", ele.RDF, "", false))
                {
                    return false;
                }
                if (!SCTcommon.Checkrange("B10", ele.B10, "", false))
                {
                    return false;
                }
                if (!SCTcommon.Checkrange("B10d", ele.B10d, "", false))
                {
                    return false;
                }
                // The hours, days and cycle-time fields matter only when Nop is derived, so a
                // manual Nop skips their checks.
                if (!(ele.ManualNop))
                {
                    if (!SCTcommon.Checkrange("Hours", ele.Hours, "", false))
                    {
                        return false;
                    }
                    if (!SCTcommon.Checkrange("Days", ele.Days, "", false))
                    {
                        return false;
                    }
                    if (!SCTcommon.Checkrange("Year", ele.Year, "", false))
                    {
                        return false;
                    }
                }

                if (!SCTcommon.Checkrange("DC", ele.DcValue, "", false))
                {
                    return false;
                }
            }
            return true;
        } 

        // Conversion of Units to Sec
        public static double convertUnitstoSec(int unitindex, double value)
        {
            // Converts a value in the unit at unitindex to seconds, counting a month as 30 days
            // and a year as 365. For example, 2 weeks gives 1,209,600. Any index other than 0 to 5
            // treats the value as seconds already.
            double result = 0;
            switch (unitindex)
            {
                case 0: result = (value) * 365 * 24 * 3600; break; //Years
                case 1: result = (value) * 30 * 24 * 3600; break;  //Months
                case 2: result = (value) * 7 * 24 * 3600; break;   //Weeks
                case 3: result = (value) * 24 * 3600; break;       //Days
                case 4: result = (value) * 3600; break;            //Hours
                case 5: result = (value) * 60; break;              //Min
                default: result = value; break;                     //Sec
            }
            return result;
        }
        // Conversion of units to Years/Yr
        public static double convertUnitstoYr(int unitindex, double value)
        {
            // Scales a count per unit up to a count per year, using 52 weeks and 365 days. For
            // example, 10 per hour gives 87,600. Any index other than 0 to 5 treats the value as a
            // count per second.
            double result = 0;
            switch (unitindex)
            {
                case 0: result = value; break;  //Years
                case 1: result = value * 12; break; //Months
                case 2: result = value * 52; break; //Weeks
                case 3: result = value * 365; break; //Days
                case 4: result = value * 365 * 24; break; //Hours
                case 5: result = value * 365 * 24 * 60; break; //Min
                default: result = value * 365 * 24 * 3600; break;//Sec
            }
            return result;
        }
        private bool checkElementtypes(Subsystem subsystem)
        {
            // Returns false as soon as the first or second channel has a non-excluded element.
            // Channels beyond the second are not inspected, and a null or empty element list
            // counts as excluded.
            if (subsystem.Channels != null && subsystem.Channels.Count > 0)
            {
                if (subsystem.Channels[0].Elements != null)
                {
                    if (subsystem.Channels[0].Elements.Where(ele => ele.Mode != (int)ItemModes.ExcludedMode).FirstOrDefault() != null)
                    {
                        return false;
                    }
                }
                if (subsystem.Channels.Count > 1 && subsystem.Channels[1].Elements != null)
                {
                    if (subsystem.Channels[1].Elements.Where(ele => ele.Mode != (int)ItemModes.ExcludedMode).FirstOrDefault() != null)
                    {
                        return false;
                    }
                }
                return true;
            }
            // With no channels the current IsFaultexcluded value is kept.
            return subsystem.IsFaultexcluded;
        }

        #region Dispose
        /// <summary>
        /// Releases the helpers and suppresses finalization for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Reading the fields directly, rather than through IECcalc, avoids creating a
                // calculator just to dispose it. Helpers that were never created stay null and are
                // skipped.
                if (ieccalc != null)
                    ieccalc.Dispose();
                if (pltable != null)
                    pltable.Dispose();
                if (extendpltbl != null)
                    extendpltbl.Dispose();
            }
        }
        #endregion
    }
}
