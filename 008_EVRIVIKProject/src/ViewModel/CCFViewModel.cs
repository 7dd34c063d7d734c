/*
 * Keeps one CCF checklist of weighted yes/no items for either a safety function or a subsystem,
 * loading it from that object's stored XML and writing it back there. Iso or Iec has to be set
 * before CurrentSafetyFunction or CurrentSubSystem is assigned, because those setters use the
 * flags to pick the empty template and the item set to clear. Each item setter adds or subtracts
 * its weight on CCFScore. The CCFScore setter marks the checklist as changed and derives a
 * pass/fail text when iso is true, or a beta-factor text otherwise. The close command saves the
 * items plus either the score or the factor, but only if something changed since loading, and then
 * sends a hide message through Notifier.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// Holds one checklist at a time. Assigning a new target replaces the loaded item states and
    /// the score; OnPropertyChanged comes from ViewModelBase.
    /// </summary>
    public class CCFViewModel : ViewModelBase
    {
        #region Members

        /// <summary>
        /// Selects the ISO item set. With both flags true, loading, clearing, scoring and the shape
        /// of the saved XML all take the ISO branch, though WriteCheckList still stores a factor
        /// when iec is also true.
        /// </summary>
        private bool iso;

        /// <summary>
        /// Selects the IEC item set and gates storing the beta factor on save. CCFScore calls
        /// CalculateBeta whenever iso is false, whether or not this flag is set.
        /// </summary>
        private bool iec;

        /// <summary>
        /// Running sum of the weights of the items that are on. It stays equal to that sum only
        /// while the bool fields change through their setters, or after the callers reset it to 0
        /// around clearall.
        /// </summary>
        private int ccfScore;

        /// <summary>
        /// Subsystem whose CCFtable is edited. It is used for saving and hiding only when no safety
        /// function is set.
        /// </summary>
        private Subsystem currentSS;

        /// <summary>
        /// Safety function whose CCFlist is edited. When both targets are set, it takes precedence
        /// over currentSS in WriteCheckList.
        /// </summary>
        private SafetyFunction currentSF;

        private bool editable=true;

        /// <summary>
        /// Pass/fail text for the ISO score. It starts empty rather than null, so the Equals call
        /// in the CCFResult setter has a receiver.
        /// </summary>
        private string ccfresult = string.Empty;

        /// <summary>
        /// Beta-factor text such as "5% (0.05)". WriteCheckList parses the integer before the last
        /// "%" from it, and Localization.default_string stands for "no factor yet".
        /// </summary>
        private string betaFactor = Localization.default_string;

        /// <summary>
        /// The trailing number in each item name matches the weight its setter adds to CCFScore.
        /// The eight ISO weights sum to 100.
        /// </summary>
        private bool isoSeparationContent15;

        private bool isoDiversityContent20;

        private bool isoDesignContent15;

        private bool isoDesignContent5;

        private bool isoAssessmentContent5;

        private bool isoCompetenceContent5;

        private bool isoEnvironmentContent25;

        private bool isoEnvironmentContent10;

        /// <summary>
        /// The fourteen IEC weights sum to 105, so a fully checked IEC list scores above the top
        /// range in CalculateBeta.
        /// </summary>
        private bool iecSeparation1Content5;

        private bool iecSeparationContent10;

        private bool iecSeparation2Content5;

        private bool iecSeparation3Content5;

        private bool iecDiversityContent8;

        private bool iecDiversity1Content10;

        private bool iecDiversity2Content10;

        private bool iecDiversity3Content10;

        private bool iecComplexityContent2;

        private bool iecAssessment1Content9;

        private bool iecAssessment2Content9;

        private bool iecCompetenceContent4;

        private bool iecEnvironmental1Content9;

        private bool iecEnvironmental2Content9;

        /// <summary>
        /// Last parsed checklist. It is replaced on every ReadCCFCheckList call and read only
        /// inside that call.
        /// </summary>
        private XmlDocument ccfCheckList;


        /// <summary>
        /// Assigning a safety function loads its saved checklist, or an all-false template if none
        /// is saved. It then leaves updated false, so closing without edits writes nothing back.
        /// </summary>
        public SafetyFunction CurrentSafetyFunction
        {
            get
            {
                return currentSF;
            }

            set
            {
                    // Stored before loading so that later WriteCheckList calls target it.
                    // Assigning null only drops the reference and leaves the items, score and
                    // updated flag as they were.
                    currentSF = value;
                    if (currentSF != null)
                    {
                        // Resets the score before loading. If the score is already 0, the setter
                        // does nothing and CCFResult and BetaFactor keep their last text.
                        CCFScore = 0;
                        // A saved list is read as-is. Its root element name, not the iso/iec
                        // flags, decides which item set ReadCCFCheckList fills.
                        if (!string.IsNullOrEmpty(currentSF.CCFlist))
                        {
                            // As in the subsystem path, the fields are cleared first without going
                            // through the setters, so every saved true item adds its weight on top
                            // of the zeroed score.
                            this.clearall();
                            this.ReadCCFCheckList(currentSF.CCFlist);
                        }
                        else
                        {
                            // Without saved data, the all-false template switches off any items
                            // still on from the previous target. Each switch-off subtracts its
                            // weight from the already zeroed score. If neither flag is set, no
                            // template is read and the previous items stay on.
                            if (iso)
                            {
                                this.ReadCCFCheckList("\r\n                                    <CCFCheckListISO>\r\n                                    <SeparationContent15>false</SeparationContent15>\r\n                                    <DiversityContent20>false</DiversityContent20>\r\n                                    <DesignContent15>false</DesignContent15>\r\n                                    <DesignContent5>false</DesignContent5>\r\n                                    <AssessmentContent5>false</AssessmentContent5>\r\n                                    <CompetenceContent5>false</CompetenceContent5>\r\n                                    <EnvironmentContent25>false</EnvironmentContent25>\r\n                                    <EnvironmentContent10>false</EnvironmentContent10>\r\n                                    </CCFCheckListISO>");
                                // Resets the score after the template's subtractions. For example,
                                // one leftover item of weight 20 leaves the score at -20 after the
                                // template, and this line brings it back to 0.
                                CCFScore = 0;
                            }
                            else if (iec)
                            {
                                // Same reset as the ISO template, for the fourteen IEC items. Each
                                // item still on from before raises a change notification as it is
                                // switched off.
                                this.ReadCCFCheckList("\r\n                                    <CCFCheckListIEC>\r\n                                    <Separation1Content5>false</Separation1Content5>\r\n                                    <SeparationContent10>false</SeparationContent10>\r\n                                    <Separation2Content5>false</Separation2Content5>\r\n                                    <Separation3Content5>false</Separation3Content5>\r\n                                    <DiversityContent8>false</DiversityContent8>\r\n                                    <Diversity1Content10>false</Diversity1Content10>\r\n                                    <Diversity2Content10>false</Diversity2Content10>\r\n                                    <Diversity3Content10>false</Diversity3Content10>\r\n                                    <ComplexityContent2>false</ComplexityContent2>\r\n                                    <Assessment1Content9>false</Assessment1Content9>\r\n                                    <Assessment2Content9>false</Assessment2Content9>\r\n                                    <CompetenceContent4>false</CompetenceContent4>\r\n                                    <Environmental1Content9>false</Environmental1Content9>\r\n                                    <Environmental2Content9>false</Environmental2Content9>\r\n                                    </CCFCheckListIEC>");
                                // Brings the score back to 0 after the IEC template has subtracted
                                // the weights of the leftover items.
                                CCFScore = 0;
                            }
                        }

                        // Loading goes through CCFScore, which sets updated to true. Clearing it
                        // here means only edits made after loading mark the checklist for saving.
                        updated = false;
                    }
                }
            }

            /// <summary>
            /// Same loading sequence as CurrentSafetyFunction, but reading CCFtable. WriteCheckList
            /// saves to the subsystem only when no safety function is set.
            /// </summary>
            public Subsystem CurrentSubSystem
            {
                get
                {
                    return currentSS;
                }

                set
                {
                        currentSS = value;
                        if (currentSS != null)
                        {
                            CCFScore = 0;
                            if (!string.IsNullOrEmpty(currentSS.CCFtable))
                            {
                                // Only the item set of the flag in effect is reset. A saved table
                                // whose root belongs to the other set is read onto fields that
                                // were not reset.
                                this.clearall();
                                this.ReadCCFCheckList(currentSS.CCFtable);
                            }
                            else
                            {
                                if (iso)
                                {
                                    // Reading through the setters raises a change notification for
                                    // each item that was still on, so bound views uncheck it.
                                    this.ReadCCFCheckList("\r\n                                    <CCFCheckListISO>\r\n                                    <SeparationContent15>false</SeparationContent15>\r\n                                    <DiversityContent20>false</DiversityContent20>\r\n                                    <DesignContent15>false</DesignContent15>\r\n                                    <DesignContent5>false</DesignContent5>\r\n                                    <AssessmentContent5>false</AssessmentContent5>\r\n                                    <CompetenceContent5>false</CompetenceContent5>\r\n                                    <EnvironmentContent25>false</EnvironmentContent25>\r\n                                    <EnvironmentContent10>false</EnvironmentContent10>\r\n                                    </CCFCheckListISO>");
                                    // Undoes the negative total left by the template's
                                    // subtractions.
                                    CCFScore = 0;
                                }
                                else if (iec)
                                {
                                    // IEC variant of the empty-template reset. It runs only when
                                    // iso is false and iec is true.
                                    this.ReadCCFCheckList("\r\n                                    <CCFCheckListIEC>\r\n                                    <Separation1Content5>false</Separation1Content5>\r\n                                    <SeparationContent10>false</SeparationContent10>\r\n                                    <Separation2Content5>false</Separation2Content5>\r\n                                    <Separation3Content5>false</Separation3Content5>\r\n                                    <DiversityContent8>false</DiversityContent8>\r\n                                    <Diversity1Content10>false</Diversity1Content10>\r\n                                    <Diversity2Content10>false</Diversity2Content10>\r\n                                    <Diversity3Content10>false</Diversity3Content10>\r\n                                    <ComplexityContent2>false</ComplexityContent2>\r\n                                    <Assessment1Content9>false</Assessment1Content9>\r\n                                    <Assessment2Content9>false</Assessment2Content9>\r\n                                    <CompetenceContent4>false</CompetenceContent4>\r\n                                    <Environmental1Content9>false</Environmental1Content9>\r\n                                    <Environmental2Content9>false</Environmental2Content9>\r\n                                    </CCFCheckListIEC>");
                                    CCFScore = 0;
                                }
                            }

                            // Marks the freshly loaded subsystem as unchanged, so closing without
                            // edits leaves CCFtable and the stored score and factor untouched.
                            updated = false;
                        }
                    }
                }

                /// <summary>
                /// Changing the flag does not reload or rescore anything. It only affects later
                /// loads, clears, score updates and saves.
                /// </summary>
                public bool Iso
                {
                    get
                    {
                        return iso;
                    }

                    set
                    {
                        if (iso != value)
                        {
                            iso = value;
                            this.OnPropertyChanged("Iso");
                        }
                    }
                }

                /// <summary>
                /// Like Iso, this takes effect only on later loads and saves. The two flags are
                /// independent and are not kept mutually exclusive here.
                /// </summary>
                public bool Iec
                {
                    get
                    {
                        return iec;
                    }

                    set
                    {
                        if (iec != value)
                        {
                            iec = value;
                            this.OnPropertyChanged("Iec");
                        }
                    }
                }

                public bool IsEditable
                {
                    get
                    {
                        return editable;
                    }

                    set
                    {
                        if (editable != value)
                        {
                            editable = value;
                            this.OnPropertyChanged("IsEditable");
                        }
                    }
                }

                /// <summary>
                /// Every change of the score marks the checklist as updated and recomputes the
                /// derived text. CalculateResult runs when iso is true; otherwise CalculateBeta
                /// runs, even if iec is false.
                /// </summary>
                public int CCFScore
                {
                    get
                    {
                        return ccfScore;
                    }

                    set
                    {
                        // Equal values are ignored, so setting 0 on a score that is already 0
                        // neither sets updated nor refreshes the result text.
                        if (ccfScore != value)
                        {
                            ccfScore = value;
                            updated = true;
                            this.OnPropertyChanged("CCFScore");
                            if (iso)
                            {
                                this.CalculateResult();
                            }
                            else
                            {
                                this.CalculateBeta();
                            }
                        }
                    }
                }

                /// <summary>
                /// Filled by CalculateResult from the ISO score. Comparing by string content
                /// suppresses notifications when the same text is set again.
                /// </summary>
                public string CCFResult
                {
                    get
                    {
                        return ccfresult;
                    }

                    set
                    {
                        if (!ccfresult.Equals(value))
                        {
                            ccfresult = value;
                            this.OnPropertyChanged("CCFResult");
                        }
                    }
                }

                /// <summary>
                /// Filled by CalculateBeta. WriteCheckList reads this text back to get the stored
                /// factor, so it must keep an integer before the "%".
                /// </summary>
                public string BetaFactor
                {
                    get
                    {
                        return betaFactor;
                    }

                    set
                    {
                        if (!betaFactor.Equals(value))
                        {
                            betaFactor = value;
                            this.OnPropertyChanged("BetaFactor");
                        }
                    }
                }

                /// <summary>
                /// All 22 item properties follow this pattern: a change stores the field, notifies,
                /// then moves CCFScore by the item's weight. Setting the same value twice does
                /// nothing, so a weight is never counted twice for one item.
                /// </summary>
                public bool IsoSeparationContent15
                {
                    get
                    {
                        return isoSeparationContent15;
                    }

                    set
                    {
                        if (isoSeparationContent15 != value)
                        {
                            isoSeparationContent15 = value;
                            this.OnPropertyChanged("IsoSeparationContent15");
                            // Checking the item adds 15 and unchecking it subtracts 15. For
                            // example, a score of 40 becomes 55 when this item is checked.
                            if (isoSeparationContent15 == true)

                            {
                                CCFScore += 15;
                            }
                            else
                            {
                                CCFScore -= 15;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 20. Together with the 25-point and one 15-point item it makes 60, still
                /// below the ISO pass mark of 65.
                /// </summary>
                public bool IsoDiversityContent20
                {
                    get
                    {
                        return isoDiversityContent20;
                    }

                    set
                    {
                        if (isoDiversityContent20 != value)
                        {
                            isoDiversityContent20 = value;
                            this.OnPropertyChanged("IsoDiversityContent20");
                            if (isoDiversityContent20 == true)

                            {
                                CCFScore += 20;
                            }
                            else
                            {
                                CCFScore -= 20;
                            }
                        }
                    }
                }

                /// <summary>
                /// A second 15-point item. With IsoSeparationContent15 and IsoDiversityContent20 it
                /// gives 50.
                /// </summary>
                public bool IsoDesignContent15
                {
                    get
                    {
                        return isoDesignContent15;
                    }

                    set
                    {
                        if (isoDesignContent15 != value)
                        {
                            isoDesignContent15 = value;
                            this.OnPropertyChanged("IsoDesignContent15");
                            if (isoDesignContent15 == true)

                            {
                                CCFScore += 15;
                            }
                            else
                            {
                                CCFScore -= 15;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 5. From a score of 60, checking this item gives 65, the lowest score
                /// CalculateResult treats as a pass.
                /// </summary>
                public bool IsoDesignContent5
                {
                    get
                    {
                        return isoDesignContent5;
                    }

                    set
                    {
                        if (isoDesignContent5 != value)
                        {
                            isoDesignContent5 = value;
                            this.OnPropertyChanged("IsoDesignContent5");
                            if (isoDesignContent5 == true)

                            {
                                CCFScore += 5;
                            }
                            else
                            {
                                CCFScore -= 5;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 5, the same step as IsoDesignContent5.
                /// </summary>
                public bool IsoAssessmentContent5
                {
                    get
                    {
                        return isoAssessmentContent5;
                    }

                    set
                    {
                        if (isoAssessmentContent5 != value)
                        {
                            isoAssessmentContent5 = value;
                            this.OnPropertyChanged("IsoAssessmentContent5");
                            if (isoAssessmentContent5 == true)

                            {
                                CCFScore += 5;
                            }
                            else
                            {
                                CCFScore -= 5;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 5. The three 5-point ISO items together add 15.
                /// </summary>
                public bool IsoCompetenceContent5
                {
                    get
                    {
                        return isoCompetenceContent5;
                    }

                    set
                    {
                        if (isoCompetenceContent5 != value)
                        {
                            isoCompetenceContent5 = value;
                            this.OnPropertyChanged("IsoCompetenceContent5");
                            if (isoCompetenceContent5 == true)

                            {
                                CCFScore += 5;
                            }
                            else
                            {
                                CCFScore -= 5;
                            }
                        }
                    }
                }

                /// <summary>
                /// The largest ISO weight, 25. With IsoDiversityContent20 and both 15-point items
                /// the score reaches 75, a pass.
                /// </summary>
                public bool IsoEnvironmentContent25
                {
                    get
                    {
                        return isoEnvironmentContent25;
                    }

                    set
                    {
                        if (isoEnvironmentContent25 != value)
                        {
                            isoEnvironmentContent25 = value;
                            this.OnPropertyChanged("IsoEnvironmentContent25");
                            if (isoEnvironmentContent25 == true)

                            {
                                CCFScore += 25;
                            }
                            else
                            {
                                CCFScore -= 25;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 10. ReadCCFCheckList sets this item before IsoEnvironmentContent25, and
                /// the order has no effect because each setter only adds or subtracts its own
                /// weight.
                /// </summary>
                public bool IsoEnvironmentContent10
                {
                    get
                    {
                        return isoEnvironmentContent10;
                    }

                    set
                    {
                        if (isoEnvironmentContent10 != value)
                        {
                            isoEnvironmentContent10 = value;
                            this.OnPropertyChanged("IsoEnvironmentContent10");
                            if (isoEnvironmentContent10 == true)

                            {
                                CCFScore += 10;
                            }
                            else
                            {
                                CCFScore -= 10;
                            }
                        }
                    }
                }

                /// <summary>
                /// IEC items use the same add-or-subtract pattern, but their score goes to
                /// CalculateBeta. For example, this item alone gives 5 and the text "10% (0.1)".
                /// </summary>
                public bool IecSeparation1Content5
                {
                    get
                    {
                        return iecSeparation1Content5;
                    }

                    set
                    {
                        if (iecSeparation1Content5 != value)
                        {
                            iecSeparation1Content5 = value;
                            this.OnPropertyChanged("IecSeparation1Content5");
                            if (iecSeparation1Content5 == true)

                            {
                                CCFScore += 5;
                            }
                            else
                            {
                                CCFScore -= 5;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 10. With IecSeparation1Content5 the score is 15, still in the 1–35 range.
                /// </summary>
                public bool IecSeparationContent10
                {
                    get
                    {
                        return iecSeparationContent10;
                    }

                    set
                    {
                        if (iecSeparationContent10 != value)
                        {
                            iecSeparationContent10 = value;
                            this.OnPropertyChanged("IecSeparationContent10");
                            if (iecSeparationContent10 == true)

                            {
                                CCFScore += 10;
                            }
                            else
                            {
                                CCFScore -= 10;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 5.
                /// </summary>
                public bool IecSeparation2Content5
                {
                    get
                    {
                        return iecSeparation2Content5;
                    }

                    set
                    {
                        if (iecSeparation2Content5 != value)
                        {
                            iecSeparation2Content5 = value;
                            this.OnPropertyChanged("IecSeparation2Content5");
                            if (iecSeparation2Content5 == true)

                            {
                                CCFScore += 5;
                            }
                            else
                            {
                                CCFScore -= 5;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 5. The four separation items together add 25.
                /// </summary>
                public bool IecSeparation3Content5
                {
                    get
                    {
                        return iecSeparation3Content5;
                    }

                    set
                    {
                        if (iecSeparation3Content5 != value)
                        {
                            iecSeparation3Content5 = value;
                            this.OnPropertyChanged("IecSeparation3Content5");
                            if (iecSeparation3Content5 == true)

                            {
                                CCFScore += 5;
                            }
                            else
                            {
                                CCFScore -= 5;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 8, the only weight of 8 in the IEC set.
                /// </summary>
                public bool IecDiversityContent8
                {
                    get
                    {
                        return iecDiversityContent8;
                    }

                    set
                    {
                        if (iecDiversityContent8 != value)
                        {
                            iecDiversityContent8 = value;
                            this.OnPropertyChanged("IecDiversityContent8");
                            if (iecDiversityContent8 == true)

                            {
                                CCFScore += 8;
                            }
                            else
                            {
                                CCFScore -= 8;
                            }
                        }
                    }
                }

                /// <summary>
                /// The first of three 10-point diversity items. All three plus IecDiversityContent8
                /// give 38, which falls in the 36–65 range and shows "5% (0.05)".
                /// </summary>
                public bool IecDiversity1Content10
                {
                    get
                    {
                        return iecDiversity1Content10;
                    }

                    set
                    {
                        if (iecDiversity1Content10 != value)
                        {
                            iecDiversity1Content10 = value;
                            this.OnPropertyChanged("IecDiversity1Content10");
                            if (iecDiversity1Content10 == true)

                            {
                                CCFScore += 10;
                            }
                            else
                            {
                                CCFScore -= 10;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 10.
                /// </summary>
                public bool IecDiversity2Content10
                {
                    get
                    {
                        return iecDiversity2Content10;
                    }

                    set
                    {
                        if (iecDiversity2Content10 != value)
                        {
                            iecDiversity2Content10 = value;
                            this.OnPropertyChanged("IecDiversity2Content10");
                            if (iecDiversity2Content10 == true)

                            {
                                CCFScore += 10;
                            }
                            else
                            {
                                CCFScore -= 10;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 10.
                /// </summary>
                public bool IecDiversity3Content10
                {
                    get
                    {
                        return iecDiversity3Content10;
                    }

                    set
                    {
                        if (iecDiversity3Content10 != value)
                        {
                            iecDiversity3Content10 = value;
                            this.OnPropertyChanged("IecDiversity3Content10");
                            if (iecDiversity3Content10 == true)

                            {
                                CCFScore += 10;
                            }
                            else
                            {
                                CCFScore -= 10;
                            }
                        }
                    }
                }

                /// <summary>
                /// The smallest weight, 2. It can still move a score across a range edge: 34
                /// becomes 36, changing the text from "10% (0.1)" to "5% (0.05)".
                /// </summary>
                public bool IecComplexityContent2
                {
                    get
                    {
                        return iecComplexityContent2;
                    }

                    set
                    {
                        if (iecComplexityContent2 != value)
                        {
                            iecComplexityContent2 = value;
                            this.OnPropertyChanged("IecComplexityContent2");
                            if (iecComplexityContent2 == true)

                            {
                                CCFScore += 2;
                            }
                            else
                            {
                                CCFScore -= 2;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 9.
                /// </summary>
                public bool IecAssessment1Content9
                {
                    get
                    {
                        return iecAssessment1Content9;
                    }

                    set
                    {
                        if (iecAssessment1Content9 != value)
                        {
                            iecAssessment1Content9 = value;
                            this.OnPropertyChanged("IecAssessment1Content9");
                            if (iecAssessment1Content9 == true)

                            {
                                CCFScore += 9;
                            }
                            else
                            {
                                CCFScore -= 9;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 9. The two assessment items together add 18.
                /// </summary>
                public bool IecAssessment2Content9
                {
                    get
                    {
                        return iecAssessment2Content9;
                    }

                    set
                    {
                        if (iecAssessment2Content9 != value)
                        {
                            iecAssessment2Content9 = value;
                            this.OnPropertyChanged("IecAssessment2Content9");
                            if (iecAssessment2Content9 == true)

                            {
                                CCFScore += 9;
                            }
                            else
                            {
                                CCFScore -= 9;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 4.
                /// </summary>
                public bool IecCompetenceContent4
                {
                    get
                    {
                        return iecCompetenceContent4;
                    }

                    set
                    {
                        if (iecCompetenceContent4 != value)
                        {
                            iecCompetenceContent4 = value;
                            this.OnPropertyChanged("IecCompetenceContent4");
                            if (iecCompetenceContent4 == true)

                            {
                                CCFScore += 4;
                            }
                            else
                            {
                                CCFScore -= 4;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 9.
                /// </summary>
                public bool IecEnvironmental1Content9
                {
                    get
                    {
                        return iecEnvironmental1Content9;
                    }

                    set
                    {
                        if (iecEnvironmental1Content9 != value)
                        {
                            iecEnvironmental1Content9 = value;
                            this.OnPropertyChanged("IecEnvironmental1Content9");
                            if (iecEnvironmental1Content9 == true)

                            {
                                CCFScore += 9;
                            }
                            else
                            {
                                CCFScore -= 9;
                            }
                        }
                    }
                }

                /// <summary>
                /// Weighs 9. Checking every IEC item brings the score to 105.
                /// </summary>
                public bool IecEnvironmental2Content9
                {
                    get
                    {
                        return iecEnvironmental2Content9;
                    }

                    set
                    {
                        if (iecEnvironmental2Content9 != value)
                        {
                            iecEnvironmental2Content9 = value;
                            this.OnPropertyChanged("IecEnvironmental2Content9");
                            if (iecEnvironmental2Content9 == true)

                            {
                                CCFScore += 9;
                            }
                            else
                            {
                                CCFScore -= 9;
                            }
                        }
                    }
                }

                #endregion

                #region Commands

                private RelayCommand closeClicked;

                /// <summary>
                /// Becomes true once CCFScore changes after the last load, and WriteCheckList
                /// writes nothing while it is false. Every item has a nonzero weight, so any toggle
                /// sets it, even one that is later undone.
                /// </summary>
                private bool updated;

                /// <summary>
                /// The command is created on first access and reused afterwards. Its parameter is
                /// ignored, and running it saves the checklist if changed and sends the hide
                /// message.
                /// </summary>
                public ICommand CCFCloseClicked
                {
                    get
                    {
                        if (closeClicked == null)
                        {

                            closeClicked = new RelayCommand(param =>
                            {
                                this.WriteCheckList();
                            });
                        }

                        return closeClicked;
                    }
                }
                #endregion


                #region Methods

                /// <summary>
                /// Maps the score to a beta-factor text over contiguous integer ranges: 1–35,
                /// 36–65, 66–85 and 86–100. For example, 70 gives "2% (0.02)". Any nonzero score
                /// outside these ranges, negative or above 100, matches no branch and leaves
                /// BetaFactor as it was.
                /// </summary>
                private void CalculateBeta()
                {
                    if (ccfScore > 0 && ccfScore <= 35)
                        this.BetaFactor = "10% (0.1)";
                    else if (ccfScore >= 36 && ccfScore <= 65)
                        this.BetaFactor = "5% (0.05)";
                    else if (ccfScore >= 66 && ccfScore <= 85)
                        this.BetaFactor = "2% (0.02)";
                    else if (ccfScore >= 86 && ccfScore <= 100)
                        this.BetaFactor = "1% (0.01)";
                    // A score of 0, the value after each load, shows Localization.default_string.
                    // WriteCheckList turns that text into a stored factor of 0.
                    if (ccfScore == 0)
                    {
                        this.BetaFactor = Localization.default_string;
                    }
                }

                /// <summary>
                /// The pass mark is 65. A score of 64 yields the fail text, and 65 or more yields
                /// the success text; both texts come from Localization.
                /// </summary>
                private void CalculateResult()

                {
                    this.CCFResult = ccfScore < 65 ? Localization.CCF_Iso_resultFail : Localization.CCF_Iso_resultSuccess;
                }

                /// <summary>
                /// Sets each item through its property, so the weights add up on CCFScore and views
                /// are notified. A root element with any other name sets nothing. LoadXml throws on
                /// malformed text. A missing child element makes SelectSingleNode return null, so
                /// reading its InnerText throws.
                /// </summary>
                private void ReadCCFCheckList(string CheckList)
                {
                    ccfCheckList = new XmlDocument();
                    ccfCheckList.LoadXml(CheckList);
                    if (ccfCheckList.DocumentElement.Name.Equals("CCFCheckListISO"))
                    {
                        // Convert.ToBoolean accepts "True"/"False" in any case and trims
                        // whitespace. Both the template's "false" and the lowercase values that
                        // XElement writes on save therefore parse here; any other text throws
                        // FormatException.
                        IsoSeparationContent15 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("SeparationContent15").InnerText, CultureInfo.CurrentCulture);
                        IsoDiversityContent20 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("DiversityContent20").InnerText, CultureInfo.CurrentCulture);
                        IsoDesignContent15 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("DesignContent15").InnerText, CultureInfo.CurrentCulture);
                        IsoDesignContent5 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("DesignContent5").InnerText, CultureInfo.CurrentCulture);
                        IsoAssessmentContent5 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("AssessmentContent5").InnerText, CultureInfo.CurrentCulture);
                        IsoCompetenceContent5 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("CompetenceContent5").InnerText, CultureInfo.CurrentCulture);
                        IsoEnvironmentContent10 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("EnvironmentContent10").InnerText, CultureInfo.CurrentCulture);
                        IsoEnvironmentContent25 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("EnvironmentContent25").InnerText, CultureInfo.CurrentCulture);

                    }
                    else if (ccfCheckList.DocumentElement.Name.Equals("CCFCheckListIEC"))
                    {
                        // Elements are looked up by exact name, so these names must match the ones
                        // WriteCheckList writes for the IEC list.
                        IecSeparation1Content5 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("Separation1Content5").InnerText, CultureInfo.CurrentCulture);
                        IecSeparationContent10 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("SeparationContent10").InnerText, CultureInfo.CurrentCulture);
                        IecSeparation2Content5 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("Separation2Content5").InnerText, CultureInfo.CurrentCulture);
                        IecSeparation3Content5 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("Separation3Content5").InnerText, CultureInfo.CurrentCulture);
                        IecDiversityContent8 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("DiversityContent8").InnerText, CultureInfo.CurrentCulture);
                        IecDiversity1Content10 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("Diversity1Content10").InnerText, CultureInfo.CurrentCulture);
                        IecDiversity2Content10 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("Diversity2Content10").InnerText, CultureInfo.CurrentCulture);
                        IecDiversity3Content10 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("Diversity3Content10").InnerText, CultureInfo.CurrentCulture);
                        IecComplexityContent2 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("ComplexityContent2").InnerText, CultureInfo.CurrentCulture);
                        IecAssessment1Content9 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("Assessment1Content9").InnerText, CultureInfo.CurrentCulture);
                        IecAssessment2Content9 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("Assessment2Content9").InnerText, CultureInfo.CurrentCulture);
                        IecCompetenceContent4 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("CompetenceContent4").InnerText, CultureInfo.CurrentCulture);
                        IecEnvironmental1Content9 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("Environmental1Content9").InnerText, CultureInfo.CurrentCulture);
                        IecEnvironmental2Content9 = Convert.ToBoolean(ccfCheckList.DocumentElement.SelectSingleNode("Environmental2Content9").InnerText, CultureInfo.CurrentCulture);
                    }
                }

                /// <summary>
                /// Saves only when a target is set and updated is true. The hide message is sent in
                /// every case, so closing without edits just hides the view.
                /// </summary>
                private void WriteCheckList()
                {
                    XDocument ccflist = new XDocument();
                    if (currentSF != null || currentSS != null)
                    {
                        if (updated)
                        {
                            // The saved element set depends on iso alone. When iso is false, the
                            // IEC list is written even if iec is false too.
                            if (iso)
                            {
                                ccflist = new XDocument(
                     new XElement("CCFCheckListISO",
                       new XElement("SeparationContent15", isoSeparationContent15),
                       new XElement("DiversityContent20", isoDiversityContent20),
                       new XElement("DesignContent15", isoDesignContent15),
                       new XElement("DesignContent5", isoDesignContent5),
                       new XElement("AssessmentContent5", isoAssessmentContent5),
                       new XElement("CompetenceContent5", isoCompetenceContent5),
                       new XElement("EnvironmentContent25", isoEnvironmentContent25),
                       new XElement("EnvironmentContent10", isoEnvironmentContent10)));
                            }
                            else
                            {
                                ccflist = new XDocument(
                     new XElement("CCFCheckListIEC",
                       new XElement("Separation1Content5", iecSeparation1Content5),
                       new XElement("SeparationContent10", iecSeparationContent10),
                       new XElement("Separation2Content5", iecSeparation2Content5),
                       new XElement("Separation3Content5", iecSeparation3Content5),
                       new XElement("DiversityContent8", iecDiversityContent8),
                       new XElement("Diversity1Content10", iecDiversity1Content10),
                       new XElement("Diversity2Content10", iecDiversity2Content10),
                       new XElement("Diversity3Content10", iecDiversity3Content10),
                       new XElement("ComplexityContent2", iecComplexityContent2),
                       new XElement("Assessment1Content9", IecAssessment1Content9),
                       new XElement("Assessment2Content9", IecAssessment2Content9),
                       new XElement("CompetenceContent4", iecCompetenceContent4),
                       new XElement("Environmental1Content9", iecEnvironmental1Content9),
                       new XElement("Environmental2Content9", iecEnvironmental2Content9)));
                            }

                            // A safety function takes precedence: with both targets set, only
                            // currentSF receives the data.
                            if (currentSF != null)
                            {
                                // DisableFormatting writes the XML on one line without
                                // indentation; ReadCCFCheckList parses it back on the next load.
                                currentSF.CCFlist = ccflist.ToString(SaveOptions.DisableFormatting);
                                if (iso)
                                {

                                    // ISO stores the raw score and leaves the factor value as it
                                    // was.
                                    currentSF.CCFscorevalue = ccfScore;
                                }

                                // IEC stores the integer before the last "%". For example, "5%
                                // (0.05)" gives "5", which is stored as factor 5.
                                if (iec && !string.IsNullOrEmpty(betaFactor) && !betaFactor.Equals(Localization.default_string))
                                {
                                    var beta = betaFactor.Substring(0, betaFactor.LastIndexOf("%", StringComparison.CurrentCulture));
                                    currentSF.CCFfactorvalue = Convert.ToInt32(beta, CultureInfo.CurrentCulture);
                                }
                                else if (iec && betaFactor.Equals(Localization.default_string))
                                {
                                    // No factor yet, meaning a score of 0, stores 0.
                                    currentSF.CCFfactorvalue = 0;
                                }
                            }
                            else if (currentSS != null)
                            {
                                // Same save for the subsystem, writing to CCFtable. It is reached
                                // only when no safety function is set.
                                currentSS.CCFtable = ccflist.ToString(SaveOptions.DisableFormatting);
                                if (iso)
                                {
                                    // Stores the raw ISO score on the subsystem.
                                    currentSS.CCFscorevalue = ccfScore;
                                }

                                if (iec && !string.IsNullOrEmpty(betaFactor) && !betaFactor.Equals(Localization.default_string))
                                {

                                    // Same parsing as for the safety function: "1% (0.01)" becomes
                                    // 1.
                                    var beta = betaFactor.Substring(0, betaFactor.LastIndexOf("%", StringComparison.CurrentCulture));
                                    currentSS.CCFfactorvalue = Convert.ToInt32(beta, CultureInfo.CurrentCulture);
                                }
                                else if (iec && betaFactor.Equals(Localization.default_string))
                                {
                                    // Stores 0 while BetaFactor still shows the default text.
                                    currentSS.CCFfactorvalue = 0;
                                }
                            }

                        }
                    }

                    // The hide message follows the same precedence as the save. Notifier runs the
                    // callbacks registered for it synchronously, before this method returns.
                    if (currentSF != null)
                    {
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.HideSFCCF, null);
                    }
                    else if (currentSS != null)
                    {
                        // Sent only when no safety function is set, matching the branch that saved
                        // to the subsystem.
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.HideSSCCF, null);
                    }

                }

                /// <summary>
                /// Writes false straight to the fields of one item set, chosen by iso first and
                /// then iec; with neither flag set, every field stays as it is. No change
                /// notification is raised here, and an item later read back as false raises none
                /// either.
                /// </summary>
                private void clearall()
                {
                    if (iso)
                    {
                        isoSeparationContent15 = false;
                        isoDiversityContent20 = false;
                        isoDesignContent15 = false;
                        isoDesignContent5 = false;
                        isoAssessmentContent5 = false;
                        isoCompetenceContent5 = false;
                        isoEnvironmentContent25 = false;
                        isoEnvironmentContent10 = false;
                    }
                    else if (iec)
                    {
                        iecSeparation1Content5 = false;
                        iecSeparationContent10 = false;
                        iecSeparation2Content5 = false;
                        iecSeparation3Content5 = false;
                        iecDiversityContent8 = false;
                        iecDiversity1Content10 = false;
                        iecDiversity2Content10 = false;
                        iecDiversity3Content10 = false;
                        iecComplexityContent2 = false;
                        iecAssessment1Content9 = false;
                        iecAssessment2Content9 = false;
                        iecCompetenceContent4 = false;
                        iecEnvironmental1Content9 = false;
                        iecEnvironmental2Content9 = false;
                    }

                }

                #endregion

            }
        }
