/*
 * Applies IEC 61508 analysis and calculation to a model tree of safety functions, subsystems,
 * channels and elements. Calculate(Element) derives an element's failure rate and SFF.
 * Calculate(Subsystem) combines the channels into PFHd, SFF and DC through the CoreCalculation
 * helpers and derives a SIL. Calculate(SafetyFunction) analyses each defined subsystem and
 * combines their PFHd into the function's SIL. Each Analyse overload rebuilds the object's
 * Results: old messages are marked Deleted, updateResult revives or adds the ones still raised,
 * and the rest are removed. IsLambdaUnspecified reads the LambdaD that Calculate(Element) sets,
 * and the function reads the PFHd and SIL that Calculate(Subsystem) sets, so elements come before
 * subsystems and subsystems before the function.
 */
namespace EVRIVIK.Analyser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using CoreCalculation;
    using Model;
    using Utilities;

    /// <summary>
    /// IEC61508 Calculation Implementation class
    /// </summary>
    public class IECCalculation : ICalculationStandard, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Calculate SFF object
        /// </summary>
        private EVRIVIK.CoreCalculation.CalculateSFF calcSFF;

        /// <summary>
        /// Created on the first read of ISOcalc and used by Calculate(Element) for elements that
        /// are not IsoStandard. Dispose(bool) disposes it only if it was created.
        /// </summary>
        private ISOCalculation isocalc;

        private bool fromISO;
        #endregion Member Variables

        #region Public Methods

        /// <summary>
        /// Gets or sets ISOcalc
        /// </summary>
        public ISOCalculation ISOcalc
        {
            get
            {
                // The first read creates the instance, so the getter never returns null. If null
                // is assigned through the setter, the next read creates a fresh instance.
                if (this.isocalc == null)
                {
                    this.isocalc = new ISOCalculation();
                }

                return this.isocalc;
            }

            set
            {
                // Dispose(bool) disposes whichever instance is held at that time.
                this.isocalc = value;
            }
        }

        public bool FromISO
        {
            get
            {
                return this.fromISO;
            }

            set
            {
                this.fromISO = value;
            }
        }

        /// <summary>
        /// Analyse Safety Function to check for Errors based on IEC61508 standard.
        /// </summary>
        /// <param name="safetyFunction">Safety Function object. Should not be null.</param>
        /// <param name="hasundefinedsb">Specifies if Safety Function has atleast one undefined subsystem. Defaults to false.</param>
        public void Analyse(SafetyFunction safetyFunction, bool hasundefinedsb = false)
        {
            // Every old message is marked Deleted first. updateResult below sets the ones still
            // raised back to Existing, and the final RemoveAll drops the rest. A cleared problem
            // therefore disappears, while a persisting one keeps its Result object.
            if (safetyFunction.Results != null)
            {
                safetyFunction.Results.AssignAll(x => x.Msgstate = MsgState.Deleted);
            }

            if (safetyFunction.CommonCCF)
            {
                // The CommonCCF warning is independent of the checks below and can appear together
                // with any of them.
                updateResult(safetyFunction, "Err_CommonCCF", ResultStatus.Warning, safetyFunction.DisplayName + " : " + Localization.Err_CommonCCF);
            }

            if (safetyFunction.Subsystems.Count == 0)
            {
                // The three checks are exclusive and tried in order. No subsystems is an error.
                // Next, the undefined-subsystem flag, passed as true by Calculate(SafetyFunction),
                // suppresses the SIL comparison. Only after that is RequiredSIL compared with the
                // computed SILCL.
                updateResult(safetyFunction, "Err_No_Subsystems", ResultStatus.Error, safetyFunction.DisplayName + " : " + Localization.Err_No_Subsystems);
            }
            else if (hasundefinedsb)
            {
                updateResult(safetyFunction, "SF_NoCalculate", ResultStatus.Warning, safetyFunction.DisplayName + " : " + Localization.SF_NoCalculate);
            }
            else if (safetyFunction.RequiredSIL > safetyFunction.SILCL)
            {
                updateResult(safetyFunction, "Err_Sil_NotMet", ResultStatus.Warning, safetyFunction.DisplayName + " : " + Localization.Err_Sil_NotMet);
            }

            // Drops the messages that were not re-raised in this pass.
            safetyFunction.Results.RemoveAll(x => x.Msgstate == MsgState.Deleted);
        }

        /// <summary>
        /// Analyse Subsystem to check for Errors based on IEC61508 standard.
        /// </summary>
        /// <param name="subsystem">Subsystem object. Should not be null.</param>
        public void Analyse(Subsystem subsystem)
        {
            // Set when any channel of a mode 3 subsystem has no elements. It then keeps
            // IsFaultexcluded and the SIL comparison from being updated.
            bool channelNoelements = false;
            // A NullReferenceException or ArgumentOutOfRangeException anywhere in this block ends
            // the analysis silently. The removal of Deleted messages and the HasWarnings update at
            // the end are then skipped.
            try
            {
                if (subsystem.Results != null)
                {
                    subsystem.Results.AssignAll(x => x.Msgstate = MsgState.Deleted);
                }

                Result result;
                // Only IsoModeType values 2, 3 and 4 get mode-specific checks. Any other value
                // goes straight to the DC-versus-SFF check below.
                switch (subsystem.IsoModeType)
                {
                    case 2:
                        // Mode 2 subsystems are never fault-excluded. The SIL check reads
                        // RequiredSIL from the owning container, which is cast to SafetyFunction.
                        subsystem.IsFaultexcluded = false;

                        if (subsystem.SIL < ((SafetyFunction)subsystem.OwningContainer).RequiredSIL)
                        {
                            updateResult(subsystem, "Err_SB_SIL_Not_Met", ResultStatus.Warning, subsystem.DisplayName + " : " + Localization.Err_SB_SIL_Not_Met);
                        }

                        break;
                    case 4:
                        // Mode 4 is always treated as fault-excluded. A missing exclusion
                        // description only raises an Info message, which does not set HasWarnings.
                        if (string.IsNullOrEmpty(subsystem.FaultExclusionDescription))
                        {
                            updateResult(subsystem, "Err_No_FaultDescription", ResultStatus.Info, subsystem.DisplayName + " : " + Localization.Err_No_FaultDescription);
                        }

                        subsystem.IsFaultexcluded = true;

                        if (subsystem.SIL < ((SafetyFunction)subsystem.OwningContainer).RequiredSIL)
                        {
                            updateResult(subsystem, "Err_SB_SIL_Not_Met", ResultStatus.Warning, subsystem.DisplayName + " : " + Localization.Err_SB_SIL_Not_Met);
                        }

                        break;
                    case 3:
                        // Calculate(Subsystem) sets T2Mandatory for two-channel subsystems whose
                        // elements have DC. A missing T2 then raises a warning.
                        if (subsystem.T2Mandatory && string.IsNullOrEmpty(subsystem.T2str))
                        {
                            updateResult(subsystem, "Err_T2Missing", ResultStatus.Warning, subsystem.DisplayName + " : " + Localization.Err_T2Missing);
                        }

                        if (subsystem.IsExpertMode && subsystem.EnableSimplePFHd)
                        {
                            updateResult(subsystem, "Err_PFHd_Simple", ResultStatus.Error, subsystem.DisplayName + " : " + Localization.Err_PFHd_Simple);
                        }

                        // Stops at the first channel whose Elements is null or empty. One such
                        // channel is enough to raise Err_No_Elements once.
                        foreach (Channel channel in subsystem.Channels)
                        {
                            if (channel.Elements == null || channel.Elements.Count == 0)
                            {
                                channelNoelements = true;
                                break;
                            }
                        }

                        if (channelNoelements)
                        {
                            updateResult(subsystem, "Err_No_Elements", ResultStatus.Warning, subsystem.DisplayName + " : " + Localization.Err_No_Elements);
                        }

                        // Starts true and turns false at the first element whose Mode is not 3.
                        // The subsystem counts as fault-excluded only when every element in every
                        // channel is Mode 3; with no channels at all, the flag stays true.
                        bool isfaultexcluded = true;

                        foreach (Channel channel in subsystem.Channels)
                        {
                            foreach (Element element in channel.Elements)
                            {
                                // The two element messages owned by this subsystem check are
                                // removed from each element before being re-evaluated. The
                                // element's other messages are left alone.
                                result = element.Results.FirstOrDefault(x => x.MessageID.Equals("Err_SEIEC_LowT1"));
                                if (result != null)
                                {
                                    result.Msgstate = MsgState.Deleted;
                                }

                                result = element.Results.FirstOrDefault(x => x.MessageID.Equals("Err_Low_T10d"));
                                if (result != null)
                                {
                                    result.Msgstate = MsgState.Deleted;
                                }

                                element.Results.RemoveAll(x => x.Msgstate == MsgState.Deleted);

                                // An element whose T1 is below the subsystem's T1 is an error, and
                                // the message includes the element's T1.
                                if (element.T1 < subsystem.T1)
                                {
                                    updateResult(element, "Err_SEIEC_LowT1", ResultStatus.Error, element.DisplayName + " : " + Localization.Err_SEIEC_LowT1 + " " + element.T1 + " " + Localization.Years);
                                }

                                if (element.Mode != 3)
                                {
                                    isfaultexcluded = false;
                                }

                                // For mode 2 elements, a T10d (set in Calculate(Element) as B10d
                                // over operations per year) below the subsystem's T1 is an error.
                                // For example, B10d 1,000,000 at 20,000 operations per year gives
                                // T10d 50, which fails against a T1 of 60. The ResultContext
                                // stores the element and its name with the message.
                                if (element.Mode == 2 && element.T10d < subsystem.T1)
                                {
                                    ResultContext cntxt = new ResultContext();
                                    cntxt.NameofEntity = element.DisplayName;
                                    cntxt.ValueOfEntity = element;
                                    updateResult(element, "Err_Low_T10d", ResultStatus.Error, element.DisplayName + " : " + Localization.Err_Low_T10d + " " + SCTcommon.Roundoff(element.T10dstr, 2) + " " + Localization.Years, cntxt);
                                }

                                // Calculate(Element) sets LambdaD for mode 2 elements from B10d,
                                // so a non-positive value is only a warning here.
                                // IsLambdaUnspecified uses the same test to stop the subsystem
                                // calculation.
                                if (element.Mode == 2 && element.LambdaD <= 0)
                                {
                                    updateResult(element, "Err_Ele_Not_Spec", ResultStatus.Warning, element.DisplayName + " : " + Localization.Err_Ele_Not_Spec);
                                }
                            }
                        }

                        // Fault exclusion and the SIL comparison are updated only when every
                        // channel has elements. A fault-excluded subsystem has its SFF and IEC DC
                        // values and strings cleared.
                        if (!channelNoelements)
                        {
                            subsystem.IsFaultexcluded = isfaultexcluded;

                            if (subsystem.IsFaultexcluded)
                            {
                                subsystem.SFF = 0;
                                subsystem.SFFstr = string.Empty;
                                subsystem.DcValueIEC = 0;
                                subsystem.DCstrIEC = string.Empty;
                            }

                            // While a mandatory T2 is missing, the SIL comparison is skipped and
                            // only Err_T2Missing is raised.
                            if (!subsystem.T2Mandatory || !string.IsNullOrEmpty(subsystem.T2str))
                            {
                                if (subsystem.SIL < ((SafetyFunction)subsystem.OwningContainer).RequiredSIL)
                                {
                                    updateResult(subsystem, "Err_SB_SIL_Not_Met", ResultStatus.Warning, subsystem.DisplayName + " : " + Localization.Err_SB_SIL_Not_Met);
                                }
                            }
                        }

                        break;
                }

                // Applies to every mode: a DcValue above SFF raises a warning.
                if (subsystem.DcValue > subsystem.SFF)
                {
                    updateResult(subsystem, "Err_Low_SFFthanDC", ResultStatus.Warning, subsystem.DisplayName + " : " + Localization.Err_Low_SFFthanDC);
                }

                subsystem.Results.RemoveAll(x => x.Msgstate == MsgState.Deleted);

                // Only Warning results set HasWarnings; Error and Info results do not.
                result = subsystem.Results.Where(res => res.Status.Equals(ResultStatus.Warning)).FirstOrDefault();
                subsystem.HasWarnings = result != null;
            }
            catch (NullReferenceException)
            {
                // do nothing.
            }
            catch (ArgumentOutOfRangeException)
            {
                ////do nothing
            }
        }

        /// <summary>
        /// Analyse Channel to check for Errors based on IEC61508 standard.
        /// </summary>
        /// <param name="channel">Channel object. Should not be null.</param>
        public void Analyse(Channel channel)
        {
        }

        /// <summary>
        /// Analyse Element to check for Errors based on IEC61508 standard.
        /// </summary>
        /// <param name="element">Element object. Should not be null.</param>
        public void Analyse(Element element)
        {
            try
            {
                // Uses the same Deleted, Existing and New cycle as the other Analyse overloads.
                // The only element check is a missing description on a Mode 3 element.
                if (element.Results != null)
                {
                    element.Results.AssignAll(x => x.Msgstate = MsgState.Deleted);
                }

                if (element.Mode == 3 && string.IsNullOrEmpty(element.FaultExclusionDescription))
                {
                    // This message ID, No_FaultDescription, differs from the subsystem's
                    // Err_No_FaultDescription, although both show the same localized text.
                    updateResult(element, "No_FaultDescription", ResultStatus.Info, element.DisplayName + " : " + Localization.Err_No_FaultDescription);
                }

                element.Results.RemoveAll(x => x.Msgstate == MsgState.Deleted);

                Result result = element.Results.Where(res => res.Status.Equals(ResultStatus.Warning)).FirstOrDefault();
                element.HasWarnings = result != null;
            }
            catch (NullReferenceException)
            {
                // do nothing.
            }
            catch (ArgumentOutOfRangeException)
            {
                ////do nothing
            }
        }

        /// <summary>
        /// Calculate IEC61508 for SafetyFunction
        /// </summary>
        /// <param name="safetyFunction">Safety Function object. Should not be null.</param>
        /// <param name="self">Calculate full SafetyFunction</param>
        public void Calculate(SafetyFunction safetyFunction, bool self)
        {
            // sfSil tracks the lowest SIL among defined subsystems. count records whether the
            // first one has been taken, so the SILCL._ starting value is never compared.
            SILCL sfSil = SILCL._;
            int count = 0;

            // With no subsystems, the function's stored PFHd and SIL stay as they were and no
            // analysis runs.
            if (safetyFunction.Subsystems.Count == 0)
            {
                return;
            }

            // Make subsystem and safetyfunction define.
            foreach (Subsystem subsystem in safetyFunction.Subsystems)
            {
                // Only defined subsystems are analysed and contribute to sfSil. sfSil is used
                // below only when every subsystem is fault-excluded.
                if (subsystem.IsDefined)
                {
                    this.Analyse(subsystem);

                    if (count == 0)
                    {
                        sfSil = subsystem.SIL;
                        count++;
                    }
                    else if (sfSil > subsystem.SIL)
                    {
                        sfSil = subsystem.SIL;
                    }
                }
            }

            // Check for undefined or not assigned subsystem and element, if true set PFHd and SIL to zero.
            bool hasundefinedsb = false;
            // A subsystem counts as incomplete when it is undefined, or when it is mode 3 and its
            // first channel has no elements. With ChannelCount 2, an empty second channel also
            // counts. The loop stops at the first such subsystem.
            foreach (Subsystem subsystem in safetyFunction.Subsystems)
            {
                if (!subsystem.IsDefined)
                {
                    hasundefinedsb = true;
                    break;
                }

                if (subsystem.IsoModeType == 3)
                {
                    if (subsystem.Channels[0].Elements == null || subsystem.Channels[0].Elements.Count <= 0)
                    {
                        hasundefinedsb = true;
                        break;
                    }

                    if (subsystem.ChannelCount == 2 && (subsystem.Channels[1].Elements == null || subsystem.Channels[1].Elements.Count <= 0))
                    {
                        hasundefinedsb = true;
                        break;
                    }
                }
            }

            // Any incomplete subsystem clears the function's PFHd and SIL. The analysis then runs
            // with the flag that reports SF_NoCalculate instead of a SIL comparison.
            if (hasundefinedsb)
            {
                safetyFunction.PfhdValue = 0;
                safetyFunction.SILCL = SILCL._;
                safetyFunction.PFHdstr = string.Empty;
                this.Analyse(safetyFunction, true);
                return;
            }

            // If everything subsystem is Fault Excluded, SF SIL will be mininum SIL of all subsystems.
            Subsystem subsys = safetyFunction.Subsystems.Where(sub => !sub.IsFaultexcluded).FirstOrDefault();
            // When no subsystem is left that is not fault-excluded, PFHd is zero and the SIL comes
            // from sfSil rather than from a PFHd lookup.
            if (subsys == null)
            {
                safetyFunction.SILCL = sfSil;
                safetyFunction.PfhdValue = 0;
                safetyFunction.PFHdstr = 0.ToString("0.##E0", CultureInfo.CurrentCulture);
            }
            else if (safetyFunction.Subsystems.Count > 0)
            {
                IList<float> pfhdarray = new List<float>();
                // Mode 3 subsystems contribute their IEC PFHd and all others their PFHd, each only
                // when its string form is non-empty. A subsystem whose calculation was reset to
                // empty strings is therefore left out.
                foreach (Subsystem subsysytem in safetyFunction.Subsystems)
                {
                    if (subsysytem.IsoModeType == 3)
                    {
                        if (!string.IsNullOrEmpty(subsysytem.IECPFHdstr))
                        {
                            pfhdarray.Add(subsysytem.IECPFHd);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(subsysytem.PFHdstr))
                        {
                            pfhdarray.Add(subsysytem.PFHd);
                        }
                    }
                }

                if (pfhdarray.Count > 0)
                {
                    // CalculatePFHd.GetPFHd combines the collected values, and GetSILfromPFHd maps
                    // the result to a SIL by its thresholds.
                    float pfhd = EVRIVIK.CoreCalculation.CalculatePFHd.GetPFHd(pfhdarray);
                    safetyFunction.PfhdValue = pfhd;
                    safetyFunction.SILCL = GetSILfromPFHd(pfhd);
                }
                else
                {
                    // With no usable PFHd at all, the function is cleared and the method returns
                    // without running Analyse, so its messages stay as they were.
                    safetyFunction.PfhdValue = 0;
                    safetyFunction.PFHdstr = string.Empty;
                    safetyFunction.SILCL = SILCL._;
                    return;
                }

                // The SIL found from the combined PFHd is capped by the lowest SIL across all
                // subsystems, fault-excluded ones included.
                SILCL minSIL = safetyFunction.Subsystems.Min(sl => sl.SIL);

                if (safetyFunction.SILCL > minSIL)
                {
                    safetyFunction.SILCL = minSIL;
                }
            }
            else
            {
                safetyFunction.PfhdValue = 0;
                safetyFunction.SILCL = SILCL._;
                safetyFunction.PFHdstr = string.Empty;
            }

            // Messages are refreshed last, so Err_Sil_NotMet compares RequiredSIL with the SILCL
            // just computed.
            this.Analyse(safetyFunction, false);
        }

        /// <summary>
        /// Calculate IEC61508 for Subsystem
        /// </summary>
        /// <param name="subsystem">Subsystem object. Should not be null.</param>
        /// <param name="analyse">Analyse the Subsystem if true.</param>
        public void Calculate(Subsystem subsystem, bool analyse)
        {
            // The CoreCalculation PFHd methods fill these through ref parameters with each
            // channel's total failure rate.
            float tmpChannel1Lambda = 0, tmpChannel2Lambda = 0;
            // With analyse set, only the message checks run and no values are recalculated.
            if (analyse)
            {
                this.Analyse(subsystem);
                return;
            }

            // Only IsoModeType 3 subsystems are calculated from their elements here; other modes
            // keep their values.
            if (subsystem.IsoModeType != 3)
            {
                return;
            }

            if (subsystem.Channels != null)
            {
                // The SFF calculator is created once and reused. Its channel failure rates are
                // overwritten on each call before they are used.
                if (this.calcSFF == null)
                {
                    this.calcSFF = new CoreCalculation.CalculateSFF();
                }

                switch (subsystem.ChannelCount)
                {
                    case 1:
                        // One channel is calculated only when it has elements and none of its mode
                        // 2 elements lacks a positive LambdaD. Otherwise all result values are
                        // cleared, SIL is set to SILCL._ and IsValid to false. The method then
                        // returns before the SIL steps.
                        if (subsystem.Channels[0].Elements != null && subsystem.Channels[0].Elements.Count != 0)
                        {
                            if (!this.IsLambdaUnspecified(subsystem.Channels[0].Elements))
                            {
                                // The ref parameter returns the channel's total failure rate.
                                // calcSFF must receive it before GetSFFforOneChannel is called.
                                subsystem.IECPFHd = CoreCalculation.CalculatePFHd.IECSingleChanlPFHd(subsystem, ref tmpChannel1Lambda);
                                this.calcSFF.C1totFailrate = tmpChannel1Lambda;
                                // SFF and DC are scaled by 100 and rounded to two decimals, so
                                // 0.98765 becomes 98.77. This matches the percentage thresholds in
                                // GetSILfromSFF.
                                subsystem.SFF = (float)Math.Round(this.calcSFF.GetSFFforOneChannel(subsystem) * 100, 2);
                                subsystem.DcValueIEC = (float)Math.Round(CoreCalculation.CalculateDCaverage.GetDCavgIECOnechanl(subsystem) * 100, 2);

                                // A zero result gets an explicit "0" string. Non-zero values leave
                                // DCstrIEC and SFFstr untouched in this method.
                                if (subsystem.DcValueIEC == 0)
                                {
                                    subsystem.DCstrIEC = "0";
                                }

                                if (subsystem.SFF == 0)
                                {
                                    subsystem.SFFstr = "0";
                                }
                            }
                            else
                            {
                                subsystem.IECPFHd = 0;
                                subsystem.SFF = 0;
                                subsystem.DcValueIEC = 0;
                                subsystem.SIL = SILCL._;
                                subsystem.SFFstr = string.Empty;
                                subsystem.DCstrIEC = string.Empty;
                                subsystem.IECPFHdstr = string.Empty;
                                subsystem.IsValid = false;
                                return;
                            }
                        }
                        else
                        {
                            subsystem.IECPFHd = 0;
                            subsystem.SFF = 0;
                            subsystem.DcValueIEC = 0;
                            subsystem.SIL = SILCL._;
                            subsystem.SFFstr = string.Empty;
                            subsystem.DCstrIEC = string.Empty;
                            subsystem.IECPFHdstr = string.Empty;
                            subsystem.IsValid = false;
                            return;
                        }

                        break;
                    case 2:
                        // Two channels need a Channels list of exactly two entries, both with
                        // elements.
                        if (subsystem.Channels.Count == 2)
                        {
                            bool isElementspresent = false;
                            if (subsystem.Channels[0].Elements != null && subsystem.Channels[0].Elements.Count > 0 && subsystem.Channels[1].Elements != null && subsystem.Channels[1].Elements.Count > 0)
                            {
                                isElementspresent = true;
                            }
                            else
                            {
                                isElementspresent = false;
                                // Without elements in both channels, T2 is not required.
                                subsystem.T2Mandatory = false;
                            }

                            // T2Mandatory becomes true when any channel 1 element has DC above
                            // zero, or, failing that, any channel 2 element does. A required but
                            // empty T2str then blocks the calculation.
                            if (isElementspresent && subsystem.Channels[0].Elements != null && subsystem.Channels[0].Elements.Count > 0)
                            {
                                if (subsystem.Channels[0].Elements.Where(ele => ele.DcValue > 0).FirstOrDefault() != null)
                                {
                                    subsystem.T2Mandatory = true;
                                    if (string.IsNullOrEmpty(subsystem.T2str))
                                    {
                                        isElementspresent = false;
                                    }
                                    else
                                    {
                                        isElementspresent = true;
                                    }
                                }
                                else if (subsystem.Channels[1].Elements != null && subsystem.Channels[1].Elements.Count > 0)
                                {
                                    if (subsystem.Channels[1].Elements.Where(ele => ele.DcValue > 0).FirstOrDefault() != null)
                                    {
                                        subsystem.T2Mandatory = true;
                                        if (string.IsNullOrEmpty(subsystem.T2str))
                                        {
                                            isElementspresent = false;
                                        }
                                        else
                                        {
                                            isElementspresent = true;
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

                            // Each channel is checked for a mode 2 element with no positive
                            // LambdaD. The second channel is checked only if the first passed.
                            if (isElementspresent)
                            {
                                if (subsystem.Channels[0].Elements != null && subsystem.Channels[0].Elements.Count > 0)
                                {
                                    isElementspresent = !this.IsLambdaUnspecified(subsystem.Channels[0].Elements);
                                }

                                if (isElementspresent && subsystem.Channels[1].Elements != null && subsystem.Channels[1].Elements.Count > 0)
                                {
                                    isElementspresent = !this.IsLambdaUnspecified(subsystem.Channels[1].Elements);
                                }
                            }

                            if (isElementspresent)
                            {
                                // Both channel failure rates must be handed to calcSFF before
                                // GetSFFforTwoChannel runs.
                                subsystem.IECPFHd = CoreCalculation.CalculatePFHd.IECTwoChanlPFHd(subsystem, ref tmpChannel1Lambda, ref tmpChannel2Lambda);
                                this.calcSFF.C1totFailrate = tmpChannel1Lambda;
                                this.calcSFF.C2totFailrate = tmpChannel2Lambda;
                                subsystem.SFF = (float)Math.Round(this.calcSFF.GetSFFforTwoChannel(subsystem) * 100, 2);
                                subsystem.DcValueIEC = (float)Math.Round(CoreCalculation.CalculateDCaverage.GetDCavgIECTwochanl(subsystem) * 100, 2);

                                if (subsystem.DcValueIEC == 0)
                                {
                                    subsystem.DCstrIEC = "0";
                                }

                                if (subsystem.SFF == 0)
                                {
                                     subsystem.SFFstr = "0";
                                }
                            }
                            else
                            {
                                subsystem.IECPFHd = 0;
                                subsystem.SFF = 0;
                                subsystem.DcValueIEC = 0;
                                subsystem.SIL = SILCL._;
                                subsystem.SFFstr = string.Empty;
                                subsystem.DCstrIEC = string.Empty;
                                subsystem.IECPFHdstr = string.Empty;
                                subsystem.IsValid = false;
                                return;
                            }
                        }
                        else
                        {
                            subsystem.IECPFHd = 0;
                            subsystem.SFF = 0;
                            subsystem.DcValueIEC = 0;
                            subsystem.SIL = SILCL._;
                            subsystem.SFFstr = string.Empty;
                            subsystem.DCstrIEC = string.Empty;
                            subsystem.IECPFHdstr = string.Empty;
                            subsystem.IsValid = false;
                            return;
                        }

                        break;
                    default:
                        // Any ChannelCount other than 1 or 2 clears the subsystem and marks it
                        // invalid.
                        subsystem.IECPFHd = 0;
                        subsystem.SFF = 0;
                        subsystem.DcValueIEC = 0;
                        subsystem.SIL = SILCL._;
                        subsystem.SFFstr = string.Empty;
                        subsystem.DCstrIEC = string.Empty;
                        subsystem.IECPFHdstr = string.Empty;
                        subsystem.IsValid = false;
                        return;
                }
            }

            // Reached after a successful calculation, or directly when Channels is null. The SIL
            // is the lower of the PFHd-based and SFF-based levels.
            GetSubsystemSIL(subsystem);

            // Mode 3 elements then override the SIL. This switch is on Channels.Count, while the
            // one above is on ChannelCount.
            if (subsystem.IsoModeType == 3 && subsystem.Channels != null)
            {
                switch (subsystem.Channels.Count)
                {
                    case 1:
                        if (subsystem.Channels[0].Elements.Count > 0)
                        {
                            Element noneFaultexludedele = subsystem.Channels[0].Elements.Where(ele => ele.Mode != 3).FirstOrDefault();
                            // One channel whose elements are all Mode 3 gets SIL2 with zero PFHd.
                            // A channel mixing Mode 3 with other elements is capped at SIL2.
                            if (noneFaultexludedele == null)
                            {
                                subsystem.SIL = SILCL.SIL2;
                                subsystem.IECPFHd = 0;
                                subsystem.IECPFHdstr = 0.ToString("0.##E0", CultureInfo.CurrentCulture);
                            }
                            else
                            {
                                Element faultexludedele = subsystem.Channels[0].Elements.Where(ele => ele.Mode == 3).FirstOrDefault();
                                if (faultexludedele != null)
                                {
                                    if (subsystem.SIL > SILCL.SIL2)
                                    {
                                        subsystem.SIL = SILCL.SIL2;
                                    }
                                }
                            }
                        }

                        break;
                    case 2:
                        if (subsystem.Channels[0].Elements.Count > 0)
                        {
                            Element noneFaultexludedele = subsystem.Channels[0].Elements.Where(ele => ele.Mode != 3).FirstOrDefault();
                            Element channel2Noneelement = null;
                            if (subsystem.Channels[1].Elements.Count > 0)
                            {
                                channel2Noneelement = subsystem.Channels[1].Elements.Where(ele => ele.Mode != 3).FirstOrDefault();
                            }

                            // Two channels whose elements are all Mode 3 get SIL3 with zero PFHd,
                            // and an empty second channel counts as all Mode 3 here. Mixed
                            // channels keep the SIL from GetSubsystemSIL.
                            if (noneFaultexludedele == null && channel2Noneelement == null)
                            {
                                subsystem.SIL = SILCL.SIL3;
                                subsystem.IECPFHd = 0;
                                subsystem.IECPFHdstr = 0.ToString("0.##E0", CultureInfo.CurrentCulture);
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Calculate IEC61508 for Channel
        /// </summary>
        /// <param name="channel">Channel object. Should not be null.</param>
        /// <param name="self">Calculate full Channel</param>
        public void Calculate(Channel channel, bool self)
        {
        }

        /// <summary>
        /// Calculate IEC61508 for Element
        /// </summary>
        /// <param name="element">Element object. Should not be null.</param>
        /// <param name="analyse">Analyse the element if true.</param>
        public void Calculate(Element element, bool analyse)
        {
            // With analyse set, only the element's messages are refreshed.
            if (analyse)
            {
                this.Analyse(element);
                return;
            }

            // Any out-of-range mode 2 input clears LambdaD and SFF. The method then returns before
            // the ISO calculation runs.
            if (!Checkranges(element))
            {
                element.LambdaD = 0;
                element.LambdaDStr = string.Empty;
                element.SFF = 0;
                element.SFFstr = string.Empty;
                return;
            }

            // IsoStandard elements take LambdaD from MTTFd; other mode 2 elements derive it from
            // B10d and the operating rate.
            if (element.IsoStandard)
            {
                calcLambdad(element);
            }
            else
            {
                if (element.Mode == 2)
                {
                    if (!element.ManualNop)
                    {
                        // Only a positive Year is used. Operating seconds per year (days × hours ×
                        // 3600) are divided by the value from ISOCalculation.convertUnitstoSec to
                        // give Nop, and OperationsUnit is reset to 0.
                        if (element.Year != 0 && element.Year > 0)
                        {
                            element.Nop = (float)((element.Days * element.Hours * 3600) / ISOCalculation.convertUnitstoSec(element.IntervalUnit, element.Year));
                            element.OperationsUnit = 0;

                            if (element.Nop != 0)
                            {
                                // T10d is B10d over Nop, and LambdaD is Nop / (10 × B10d) spread
                                // over 8760 hours. For example, Nop 8760 and B10d 1,000,000 give
                                // T10d about 114.2 and LambdaD 1e-7. A zero Nop leaves both
                                // unchanged, and a zero B10d leaves LambdaD unchanged.
                                element.T10d = element.B10d / element.Nop;
                                if (element.B10d != 0)
                                {
                                    element.LambdaD = (1f / 8760f) * (element.Nop / (10f * element.B10d));
                                }
                            }
                        }
                    }
                    else
                    {
                        // With a manual Nop, operations per year come from
                        // ISOCalculation.convertUnitstoYr. Since 87600 is 8760 × 10, LambdaD =
                        // Opsperyr / (10 × B10d × 8760), the same form as above.
                        element.Opsperyr = ISOCalculation.convertUnitstoYr(element.OperationsUnit, element.Nop);

                        if (element.Nop != 0)
                        {
                            element.T10d = element.B10d / element.Opsperyr;
                            if (element.B10d != 0)
                            {
                                element.LambdaD = (float)(element.Opsperyr / (87600f * element.B10d));
                            }
                        }
                    }
                }
            }

            // RDF 0 and 100 only set SFFstr: 0 gives "99" and 100 copies the DC string. Other
            // values compute SFF = 100 × (1 − RDF/100 × (1 − DC/100)), so RDF 50 and DC 90 as
            // fractional values give 95.
            if (element.RDF == 0)
            {
                element.SFFstr = "99";
            }
            else if (element.RDF == 100)
            {
                element.SFFstr = element.DCStr;
            }
            else
            {
                element.SFF = (float)Math.Round((1 + (element.RDF / 100) * ((element.DcValue / 100) - 1)) * 100, 2);

                // An SFF above 100 only changes SFFstr to "100"; SFF keeps its computed value.
                if (element.SFF > 100)
                {
                    element.SFFstr = "100";
                }
            }

            // Non-ISO elements also go through the ISO calculation, using the lazily created
            // ISOcalc, after their IEC values are set.
            if (!element.IsoStandard)
            {
                this.ISOcalc.Calculate(element, false);
            }
        }

        #endregion Public Methods

        #region Private Method

        /// <summary>
        /// Checks Lambda Unspecifeid
        /// </summary>
        /// <param name="elements">Observable collection of elements object. Should not be null.</param>
        /// <returns>returns if element LambdaD Unspecifeid</returns>
        private bool IsLambdaUnspecified(System.Collections.ObjectModel.ObservableCollection<Element> elements)
        {
            // Returns true when any mode 2 element has no positive LambdaD. Elements in other
            // modes are ignored, and an empty collection gives false.
            if (elements.Count > 0)
            {
                IEnumerable<Element> nonstandardelement = elements.Where(ele => ele.Mode == 2 && ele.LambdaD <= 0);
                if (nonstandardelement != null && nonstandardelement.Count() > 0)
                {
                   return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Calculate the LambdaD for element
        /// </summary>
        /// <param name="ele">Element object. Should not be null.</param>
        private static void calcLambdad(Element ele)
        {
            // With 8760 hours per year, an MTTFd in years becomes a per-hour rate; MTTFd 100 gives
            // about 1.14e-6. A zero MTTFd leaves LambdaD unchanged.
            if (ele.MTTFd != 0.0f)
            {
                ele.LambdaD = (float)(1 / (8760 * ele.MTTFd));
            }
        }

        /// <summary>
        /// Calculate Subsystem SIL
        /// </summary>
        /// <param name="subsystem">Subsystem object. Should not be null.</param>
        private static void GetSubsystemSIL(Subsystem subsystem)
        {
            // The result is whichever of the PFHd-based and SFF-based levels has the smaller
            // underlying enum value. For example, IECPFHd 5e-8 gives SIL3 and a one-channel SFF of
            // 85 gives SIL1, and the smaller of the two is kept.
            SILCL pfhdSIL = SILCL._;
            SILCL sffSIL = SILCL._;
            int channelCount = subsystem.ChannelCount;
            pfhdSIL = GetSILfromPFHd(subsystem.IECPFHd);
            sffSIL = GetSILfromSFF(subsystem.SFF, channelCount);

            subsystem.SIL = (SILCL)Math.Min((int)pfhdSIL, (int)sffSIL);
        }

        /// <summary>
        /// Get SIL level by PFHD
        /// </summary>
        /// <param name="pfhdTotal">pfhd Value</param>
        /// <returns>SIL level</returns>
        private static SILCL GetSILfromPFHd(float pfhdTotal)
        {
            // Zero, and any value of 1e-5 or more, map to SILCL._. Otherwise below 1e-7 is SIL3,
            // below 1e-6 is SIL2 and below 1e-5 is SIL1, so 5e-7 gives SIL2.
            if (pfhdTotal != 0)
            {
                if (pfhdTotal < (float)Math.Pow(10, -7))
                {
                    return SILCL.SIL3;
                }
                else if (pfhdTotal < (float)Math.Pow(10, -6))
                {
                    return SILCL.SIL2;
                }
                else if (pfhdTotal < (float)Math.Pow(10, -5))
                {
                    return SILCL.SIL1;
                }
            }

            return SILCL._;
        }

        /// <summary>
        /// Get SIL level by SFF
        /// </summary>
        /// <param name="sffvalue">SFFvalue Value</param>
        /// <param name="channel">Subsystem channel count</param>
        /// <returns>SIL level</returns>
        private static SILCL GetSILfromSFF(double sffvalue, int channel)
        {
            // One channel: below 60 gives SILCL._, 60 up to 90 SIL1, 90 up to 99 SIL2, and 99 or
            // more falls through to the third branch for SIL3. Two channels: below 60 SIL1, 60 up
            // to 90 SIL2, 90 or more SIL3. Other channel counts give SILCL._.
            switch (channel)
            {
                case 1:
                    if (sffvalue >= 60 && sffvalue < 90)
                    {
                        return SILCL.SIL1;
                    }
                    else if (sffvalue >= 90 && sffvalue < 99)
                    {
                        return SILCL.SIL2;
                    }
                    else if (sffvalue >= 90)
                    {
                        return SILCL.SIL3;
                    }

                    return SILCL._;
                case 2:
                    if (sffvalue < 60)
                    {
                        return SILCL.SIL1;
                    }

                    if (sffvalue >= 60 && sffvalue < 90)
                    {
                        return SILCL.SIL2;
                    }
                    else if (sffvalue >= 90 && sffvalue < 99)
                    {
                        return SILCL.SIL3;
                    }
                    else if (sffvalue >= 99)
                    {
                        return SILCL.SIL3;
                    }

                    return SILCL._;
                default:
                    return SILCL._;
            }
        }

        /// <summary>
        /// Update Results of Subsystem, Channel or Element
        /// </summary>
        /// <param name="modelObj">Model Object Sub, Ch or Ele</param>
        /// <param name="MsgId">Message Id</param>
        /// <param name="status">Status of Msg-Information,Fatal,Warning</param>
        /// <param name="msg">Actual Msg</param>
        /// <param name="cntxt">Result Context</param>
        private static void updateResult(PropertyBase modelObj, string MsgId, ResultStatus status, string msg, ResultContext cntxt = null)
        {
            // Messages are matched by MessageID only. An existing one is marked Existing and its
            // text and context replaced, but its Status stays as first set; a new one is added
            // with state New.
            Result result = modelObj.Results.FirstOrDefault(x => x.MessageID.Equals(MsgId));
            if (result != null)
            {
                result.Msgstate = MsgState.Existing;
                result.Message = msg;
                result.Context = cntxt;
            }
            else
            {
                result = new Result();
                result.Status = status;
                result.MessageID = MsgId;
                result.Msgstate = MsgState.New;
                result.Message = msg;
                result.Context = cntxt;
                modelObj.AddResult(result);
            }
        }

        private static void updateResult(SafetyFunction sf, string MsgId, ResultStatus status, string msg)
        {
            // Uses the same MessageID matching as the overload above, for a SafetyFunction and
            // without a context.
            Result result = sf.Results.FirstOrDefault(x => x.MessageID.Equals(MsgId));
            if (result != null)
            {
                result.Msgstate = MsgState.Existing;
                result.Message = msg;
            }
            else
            {
                result = new Result();
                result.Status = status;
                result.MessageID = MsgId;
                result.Msgstate = MsgState.New;
                result.Message = msg;
                sf.AddResult(result);
            }
        }

        private static bool Checkranges(Element ele)
        {
            // Only mode 2 elements are range-checked, in this order, stopping at the first
            // failure. Hours, Days and Year are checked only when Nop is not entered manually.
            if (ele.Mode == 2)
            {
                if (!SCTcommon.Checkrange("RDF", ele.RDF, string.Empty))
                {
                    return false;
                }

                if (!SCTcommon.Checkrange("B10", ele.B10, string.Empty))
                {
                    return false;
                }

                if (!SCTcommon.Checkrange("B10d", ele.B10d, string.Empty))
                {
                    return false;
                }

                if (!ele.ManualNop)
                {
                    if (!SCTcommon.Checkrange("Hours", ele.Hours, string.Empty))
                    {
                        return false;
                    }

                    if (!SCTcommon.Checkrange("Days", ele.Days, string.Empty))
                    {
                        return false;
                    }

                    if (!SCTcommon.Checkrange("Year", ele.Year, string.Empty))
                    {
                        return false;
                    }
                }

                if (!SCTcommon.Checkrange("DC", ele.DcValue, string.Empty))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion Private Method

        #region IDisposable Members

        /// <summary>
        /// Release the managed/unmanaged memory 
        /// </summary>
        public void Dispose()
        {
            // Releases managed resources through Dispose(bool), then suppresses finalization.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release the managed/unmanaged memory 
        /// </summary>
        /// <param name="disposing">Flag to relase memory</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the ISOCalculation is disposed, and only if it has been created.
            if (disposing)
            {
                // Dispose managed resources.
                if (this.isocalc != null)
                {
                    this.isocalc.Dispose();
                }
            }
        }

        #endregion
    }
}
