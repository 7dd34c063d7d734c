using System.Windows;
using System.Windows.Input;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// Contains all methods and properties related to Diagnostic Window. Property name includes the 
    /// values for diagnostic coverage in percentage form 
    /// </summary>
    public class DCViewModel : ViewModelBase
    {
        #region Properties
       
        /// <summary>
        /// One flag per diagnostic coverage row, 1 to 34. The number in each name matches the value
        /// stored in Selection and the case in UpdateSelection, so a new row needs a field, a
        /// property, a case and a clearing step in the default branch.
        /// </summary>
        private bool dc1Checked;
        private bool dc2Checked;
        private bool dc3Checked;
        private bool dc4Checked;
        private bool dc5Checked;
        private bool dc6Checked;
        private bool dc7Checked;
        private bool dc8Checked;
        private bool dc9Checked;
        private bool dc10Checked;
        private bool dc11Checked;
        private bool dc12Checked;
        private bool dc13Checked;
        private bool dc14Checked;
        private bool dc15Checked;
        private bool dc16Checked;
        private bool dc17Checked;
        private bool dc18Checked;
        private bool dc19Checked;
        private bool dc20Checked;
        private bool dc21Checked;
        private bool dc22Checked;
        private bool dc23Checked;
        private bool dc24Checked;
        private bool dc25Checked;
        private bool dc26Checked;
        private bool dc27Checked;
        private bool dc28Checked;
        private bool dc29Checked;
        private bool dc30Checked;
        private bool dc31Checked;
        private bool dc32Checked;
        private bool dc33Checked;
        private bool dc34Checked;
        /// <summary>
        /// Shown until a row is checked. Unchecking a row never resets it, so it keeps the text of
        /// the last checked row.
        /// </summary>
        private string dcresult = Localization.default_string;
        private string dcdesc = string.Empty;
        private RelayCommand closeClicked;
        /// <summary>
        /// Zero means no row is selected. Any value outside 1 to 34 sends UpdateSelection to its
        /// clearing branch.
        /// </summary>
        private int selection;

        /// <summary>
        /// Check property for Diagnostic Coverage Row1. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC1Checked
        {
            get
            {
                return dc1Checked;
            }
            set
            {
                // The field is stored and notified before Selection changes. Selection then calls
                // UpdateSelection, which sets DC1Checked = true again. Because selection already
                // equals 1 on that second pass, Selection does not call UpdateSelection again, and
                // the loop ends after one repeat.
                dc1Checked = value;
                OnPropertyChanged("DC1Checked");
                // Only a true value updates Selection, DCResult and DCDescription. Setting false
                // clears this flag alone, so Selection keeps 1 and the result and description stay
                // as they were.
                if (dc1Checked)
                {
                    // Selection is set before the texts. A change of row therefore reaches
                    // UpdateSelection before DCResult and DCDescription are written here.
                    Selection=1;
                    // The coverage is stored as display text, not as a number, because some rows
                    // give a range such as "0..99%".
                    DCResult = "90%";
                    DCDescription = Localization.DC_1;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row2. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC2Checked
        {
            get
            {
                return dc2Checked;
            }
            set
            {
                // Same sequence as DC1Checked: store, notify, then select row 2, which re-enters
                // this setter once through UpdateSelection.
                dc2Checked = value;
                OnPropertyChanged("DC2Checked");
                if (dc2Checked)
                {
                    Selection = 2;
                    DCResult = "99%";
                    DCDescription = Localization.DC_2;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row3. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC3Checked
        {
            get
            {
                return dc3Checked;
            }
            set
            {
                dc3Checked = value;
                OnPropertyChanged("DC3Checked");
                if (dc3Checked)
                {
                    Selection = 3;
                    // A range string: the coverage for this row can be anywhere from 0 to 99
                    // percent, so a single number could not stand in for it.
                    DCResult = "0..99%";
                    DCDescription = Localization.DC_3;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row4. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC4Checked
        {
            get
            {
                return dc4Checked;
            }
            set
            {
                dc4Checked = value;
                OnPropertyChanged("DC4Checked");
                if (dc4Checked)
                {
                    Selection = 4;
                    DCResult = "90%";
                    DCDescription = Localization.DC_4;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row5. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC5Checked
        {
            get
            {
                return dc5Checked;
            }
            set
            {
                dc5Checked = value;
                OnPropertyChanged("DC5Checked");
                if (dc5Checked)
                {
                    Selection = 5;
                    DCResult = "99%";
                    DCDescription = Localization.DC_5;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row6. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC6Checked
        {
            get
            {
                return dc6Checked;
            }
            set
            {
                dc6Checked = value;
                OnPropertyChanged("DC6Checked");
                if (dc6Checked)
                {
                    Selection = 6;
                    // A range string giving a lower bound of 90 and an upper bound of 99 percent.
                    DCResult = "90..99%";
                    DCDescription = Localization.DC_6;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row7. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC7Checked
        {
            get
            {
                return dc7Checked;
            }
            set
            {
                dc7Checked = value;
                OnPropertyChanged("DC7Checked");
                if (dc7Checked)
                {
                    Selection = 7;
                    DCResult = "99%";
                    DCDescription = Localization.DC_7;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row8. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC8Checked
        {
            get
            {
                return dc8Checked;
            }
            set
            {
                dc8Checked = value;
                OnPropertyChanged("DC8Checked");
                if (dc8Checked)
                {
                    Selection = 8;
                    DCResult = "0..99%";
                    DCDescription = Localization.DC_8;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row9. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC9Checked
        {
            get
            {
                return dc9Checked;
            }
            set
            {
                dc9Checked = value;
                OnPropertyChanged("DC9Checked");
                if (dc9Checked)
                {
                    Selection = 9;
                    // Single-value rows use one of "0%", "60%", "90%" or "99%". Range rows use
                    // "0..99%", "60..90%" or "90..99%".
                    DCResult = "60%";
                    DCDescription = Localization.DC_9;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row10. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC10Checked
        {
            get
            {
                return dc10Checked;
            }
            set
            {
                dc10Checked = value;
                OnPropertyChanged("DC10Checked");
                if (dc10Checked)
                {
                    Selection = 10;
                    DCResult = "90..99%";
                    DCDescription = Localization.DC_10;
                }
            }
        }
        /// <summary>
        /// Check property for Diagnostic Coverage Row11. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC11Checked
        {
            get
            {
                return dc11Checked;
            }
            set
            {
                dc11Checked = value;
                OnPropertyChanged("DC11Checked");
                if (dc11Checked)
                {
                    Selection = 11;
                    DCResult = "99%";
                    DCDescription = Localization.DC_11;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row12. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC12Checked
        {
            get
            {
                return dc12Checked;
            }
            set
            {
                dc12Checked = value;
                OnPropertyChanged("DC12Checked");
                if (dc12Checked)
                {
                    Selection = 12;
                    DCResult = "60%";
                    DCDescription = Localization.DC_12;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row13. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC13Checked
        {
            get
            {
                return dc13Checked;
            }
            set
            {
                dc13Checked = value;
                OnPropertyChanged("DC13Checked");
                if (dc13Checked)
                {
                    Selection = 13;
                    DCResult = "90%";
                    DCDescription = Localization.DC_13;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row14. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC14Checked
        {
            get
            {
                return dc14Checked;
            }
            set
            {
                dc14Checked = value;
                OnPropertyChanged("DC14Checked");
                if (dc14Checked)
                {
                    Selection = 14;
                    DCResult = "90%";
                    DCDescription = Localization.DC_14;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row15. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC15Checked
        {
            get
            {
                return dc15Checked;
            }
            set
            {
                dc15Checked = value;
                OnPropertyChanged("DC15Checked");
                if (dc15Checked)
                {
                    Selection = 15;
                    DCResult = "90%";
                    DCDescription = Localization.DC_15;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row16. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC16Checked
        {
            get
            {
                return dc16Checked;
            }
            set
            {
                dc16Checked = value;
                OnPropertyChanged("DC16Checked");
                if (dc16Checked)
                {
                    Selection = 16;
                    DCResult = "99%";
                    DCDescription = Localization.DC_16;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row17. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC17Checked
        {
            get
            {
                return dc17Checked;
            }
            set
            {
                dc17Checked = value;
                OnPropertyChanged("DC17Checked");
                if (dc17Checked)
                {
                    Selection = 17;
                    DCResult = "90%";
                    DCDescription = Localization.DC_17;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row18. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC18Checked
        {
            get
            {
                return dc18Checked;
            }
            set
            {
                dc18Checked = value;
                OnPropertyChanged("DC18Checked");
                if (dc18Checked)
                {
                    Selection = 18;
                    DCResult = "99%";
                    DCDescription = Localization.DC_18;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row19. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC19Checked
        {
            get
            {
                return dc19Checked;
            }
            set
            {
                dc19Checked = value;
                OnPropertyChanged("DC19Checked");
                if (dc19Checked)
                {
                    Selection = 19;
                    DCResult = "60%";
                    DCDescription = Localization.DC_19;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row20. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC20Checked
        {
            get
            {
                return dc20Checked;
            }
            set
            {
                dc20Checked = value;
                OnPropertyChanged("DC20Checked");
                if (dc20Checked)
                {
                    Selection = 20;
                    DCResult = "60%";
                    DCDescription = Localization.DC_20;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row21. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC21Checked
        {
            get
            {
                return dc21Checked;
            }
            set
            {
                dc21Checked = value;
                OnPropertyChanged("DC21Checked");
                if (dc21Checked)
                {
                    Selection = 21;
                    DCResult = "99%";
                    DCDescription = Localization.DC_21;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row22. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC22Checked
        {
            get
            {
                return dc22Checked;
            }
            set
            {
                dc22Checked = value;
                OnPropertyChanged("DC22Checked");
                if (dc22Checked)
                {
                    Selection = 22;
                    // The only row whose range runs from 60 to 90 percent.
                    DCResult = "60..90%";
                    DCDescription = Localization.DC_22;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row23. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC23Checked
        {
            get
            {
                return dc23Checked;
            }
            set
            {
                dc23Checked = value;
                OnPropertyChanged("DC23Checked");
                if (dc23Checked)
                {
                    Selection = 23;
                    DCResult = "90..99%";
                    DCDescription = Localization.DC_23;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row24. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC24Checked
        {
            get
            {
                return dc24Checked;
            }
            set
            {
                dc24Checked = value;
                OnPropertyChanged("DC24Checked");
                if (dc24Checked)
                {
                    Selection = 24;
                    DCResult = "0..99%";
                    DCDescription = Localization.DC_24;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row25. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC25Checked
        {
            get
            {
                return dc25Checked;
            }
            set
            {
                dc25Checked = value;
                OnPropertyChanged("DC25Checked");
                if (dc25Checked)
                {
                    Selection = 25;
                    DCResult = "0..99%";
                    DCDescription = Localization.DC_25;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row26. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC26Checked
        {
            get
            {
                return dc26Checked;
            }
            set
            {
                dc26Checked = value;
                OnPropertyChanged("DC26Checked");
                if (dc26Checked)
                {
                    Selection = 26;
                    DCResult = "0..99%";
                    DCDescription = Localization.DC_26;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row27. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC27Checked
        {
            get
            {
                return dc27Checked;
            }
            set
            {
                dc27Checked = value;
                OnPropertyChanged("DC27Checked");
                if (dc27Checked)
                {
                    Selection = 27;
                    DCResult = "90%";
                    DCDescription = Localization.DC_27;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row28. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC28Checked
        {
            get
            {
                return dc28Checked;
            }
            set
            {
                dc28Checked = value;
                OnPropertyChanged("DC28Checked");
                if (dc28Checked)
                {
                    Selection = 28;
                    DCResult = "99%";
                    DCDescription = Localization.DC_28;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row29. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC29Checked
        {
            get
            {
                return dc29Checked;
            }
            set
            {
                dc29Checked = value;
                OnPropertyChanged("DC29Checked");
                if (dc29Checked)
                {
                    Selection = 29;
                    // The only row with a coverage of zero.
                    DCResult = "0%";
                    DCDescription = Localization.DC_29;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row30. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC30Checked
        {
            get
            {
                return dc30Checked;
            }
            set
            {
                dc30Checked = value;
                OnPropertyChanged("DC30Checked");
                if (dc30Checked)
                {
                    Selection = 30;
                    DCResult = "90%";
                    DCDescription = Localization.DC_30;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row31. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC31Checked
        {
            get
            {
                return dc31Checked;
            }
            set
            {
                dc31Checked = value;
                OnPropertyChanged("DC31Checked");
                if (dc31Checked)
                {
                    Selection = 31;
                    DCResult = "99%";
                    DCDescription = Localization.DC_31;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row32. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC32Checked
        {
            get
            {
                return dc32Checked;
            }
            set
            {
                dc32Checked = value;
                OnPropertyChanged("DC32Checked");
                if (dc32Checked)
                {
                    Selection = 32;
                    DCResult = "90..99%";
                    DCDescription = Localization.DC_32;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row33. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC33Checked
        {
            get
            {
                return dc33Checked;
            }
            set
            {
                dc33Checked = value;
                OnPropertyChanged("DC33Checked");
                if (dc33Checked)
                {
                    Selection = 33;
                    DCResult = "0..99%";
                    DCDescription = Localization.DC_33;
                }
            }
        }

        /// <summary>
        /// Check property for Diagnostic Coverage Row34. Based on this property true and false, respective activities are performed.
        /// </summary>
        public bool DC34Checked
        {
            get
            {
                return dc34Checked;
            }
            set
            {
                dc34Checked = value;
                OnPropertyChanged("DC34Checked");
                if (dc34Checked)
                {
                    Selection = 34;
                    DCResult = "99%";
                    DCDescription = Localization.DC_34;
                }
            }
        }

        /// <summary>
        /// DCResult property has been used to set selected value
        /// </summary>
        public string DCResult
        {
            get
            {
                return dcresult;
            }
            set
            {
                dcresult = value;
                OnPropertyChanged("DCResult");
            }
        }

        /// <summary>
        /// Selection property holds the number of the selected diagnostic coverage row
        /// </summary>
        public int Selection
        {
            get
            {
                return selection;
            }
            set
            {
                // This comparison ends the round trip with the row setters. Without it, DCnChecked
                // would set Selection, Selection would set DCnChecked, and the calls would repeat
                // until the stack overflowed.
                if (Selection != value)
                {
                    // The backing field must be assigned before UpdateSelection runs. The switch
                    // reads selection, and the row setter it triggers compares against this value
                    // to stop the recursion.
                    selection = value;
                    UpdateSelection();
                }
            }
        }

        /// <summary>
        /// DCDescription property has been used to set selected value
        /// </summary>
        public string DCDescription
        {
            get
            {
                return dcdesc;
            }
            set
            {
                dcdesc = value;
                OnPropertyChanged("DCDescription");
            } 
        }

        /// <summary>
        /// The command is created on first access and then reused, so every binding receives the
        /// same instance.
        /// </summary>
        public ICommand CloseClicked
        {
            get
            {
                if (closeClicked == null)
                    closeClicked = new RelayCommand(param => Close());
                return closeClicked;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// This method notifies the messenger to close SSE DC tool
        /// </summary>
        private static void Close()
        {
           // The null payload means listeners for HideSSEDC act on the message alone.
           Notifier.Instance.NotifyChange(EVRIVIKMessages.HideSSEDC, null);
        }



        #endregion Methods

       
        /// <summary>
        /// Brings the row flags in line with selection. Values 1 to 34 check the matching row; that
        /// row's setter writes selection again with the same value, so it returns without coming
        /// back here. Any other value, such as 0 or 35, unchecks every row that is currently
        /// checked.
        /// </summary>
        private void UpdateSelection()
        {
            switch (selection)
            {
                case 1:
                    // Setting the flag runs the full row setter, so DCResult and DCDescription are
                    // filled in here as well.
                    DC1Checked = true;
                    break;
                case 2:
                    DC2Checked = true;
                    break;
                case 3:
                    DC3Checked = true;
                    break;
                case 4:
                    DC4Checked = true;
                    break;
                case 5:
                    DC5Checked = true;
                    break;
                case 6:
                    DC6Checked = true;
                    break;
                case 7:
                    DC7Checked = true;
                    break;
                case 8:
                    DC8Checked = true;
                    break;
                case 9:
                    DC9Checked = true;
                    break;
                case 10:
                    DC10Checked = true;
                    break;
                case 11:
                    DC11Checked = true;
                    break;
                case 12:
                    DC12Checked = true;
                    break;
                case 13:
                    DC13Checked = true;
                    break;
                case 14:
                    DC14Checked = true;
                    break;
                case 15:
                    DC15Checked = true;
                    break;
                case 16:
                    DC16Checked = true;
                    break;
                case 17:
                    DC17Checked = true;
                    break;
                case 18:
                    DC18Checked = true;
                    break;
                case 19:
                    DC19Checked = true;
                    break;
                case 20:
                    DC20Checked = true;
                    break;
                case 21:
                    DC21Checked = true;
                    break;
                case 22:
                    DC22Checked = true;
                    break;
                case 23:
                    DC23Checked = true;
                    break;
                case 24:
                    DC24Checked = true;
                    break;
                case 25:
                    DC25Checked = true;
                    break;
                case 26:
                    DC26Checked = true;
                    break;
                case 27:
                    DC27Checked = true;
                    break;
                case 28:
                    DC28Checked = true;
                    break;
                case 29:
                    DC29Checked = true;
                    break;
                case 30:
                    DC30Checked = true;
                    break;
                case 31:
                    DC31Checked = true;
                    break;
                case 32:
                    DC32Checked = true;
                    break;
                case 33:
                    DC33Checked = true;
                    break;
                case 34:
                    DC34Checked = true;
                    break;
                // Reached for 0, negatives and anything above 34. Setting a row to false leaves
                // selection, DCResult and DCDescription untouched, so the last result text stays
                // on screen.
                default:
                    // The check skips rows that are already false, so PropertyChanged is raised
                    // only for rows that actually change.
                    if (DC1Checked)
                    {
                        DC1Checked = false;
                    }
                    if (DC2Checked)
                    {
                        DC2Checked = false;
                    }
                    if (DC3Checked)
                    {
                        DC3Checked = false;
                    }
                    if (DC4Checked)
                    {
                        DC4Checked = false;
                    }
                    if (DC5Checked)
                    {
                        DC5Checked = false;
                    }
                    if (DC6Checked)
                    {
                        DC6Checked = false;
                    }
                    if (DC7Checked)
                    {
                        DC7Checked = false;
                    }
                    if (DC8Checked)
                    {
                        DC8Checked = false;
                    }
                    if (DC9Checked)
                    {
                        DC9Checked = false;
                    }
                    if (DC10Checked)
                    {
                        DC10Checked = false;
                    }
                    if (DC11Checked)
                    {
                        DC11Checked = false;
                    }
                    if (DC12Checked)
                    {
                        DC12Checked = false;
                    }
                    if (DC13Checked)
                    {
                        DC13Checked = false;
                    }
                    if (DC14Checked)
                    {
                        DC14Checked = false;
                    }
                    if (DC15Checked)
                    {
                        DC15Checked = false;
                    }
                    if (DC16Checked)
                    {
                        DC16Checked = false;
                    }
                    if (DC17Checked)
                    {
                        DC17Checked = false;
                    }
                    if (DC18Checked)
                    {
                        DC18Checked = false;
                    }
                    if (DC19Checked)
                    {
                        DC19Checked = false;
                    }
                    if (DC20Checked)
                    {
                        DC20Checked = false;
                    }
                    if (DC21Checked)
                    {
                        DC21Checked = false;
                    }
                    if (DC22Checked)
                    {
                        DC22Checked = false;
                    }
                    if (DC23Checked)
                    {
                        DC23Checked = false;
                    }
                    if (DC24Checked)
                    {
                        DC24Checked = false;
                    }
                    if (DC25Checked)
                    {
                        DC25Checked = false;
                    }
                    if (DC26Checked)
                    {
                        DC26Checked = false;
                    }
                    if (DC27Checked)
                    {
                        DC27Checked = false;
                    }
                    if (DC28Checked)
                    {
                        DC28Checked = false;
                    }
                    if (DC29Checked)
                    {
                        DC29Checked = false;
                    }
                    if (DC30Checked)
                    {
                        DC30Checked = false;
                    }
                    if (DC31Checked)
                    {
                        DC31Checked = false;
                    }
                    if (DC32Checked)
                    {
                        DC32Checked = false;
                    }
                    if (DC33Checked)
                    {
                        DC33Checked = false;
                    }
                    if (DC34Checked)
                    {
                        DC34Checked = false;
                    }
                    break;
            }
        }       
    }
}
