/*
 * Drives the diagram and property panes for one safety function. It builds a chain of subsystem
 * blocks separated by arrow slots in SubsystemsList, and keeps the safety function model in step
 * with add, paste, delete and update messages that arrive through the Notifier. It also fills
 * collections of anonymous row objects that the view shows as property grids. Only one pane is
 * active at a time, tracked by updateView (1 safety function, 2 subsystem, 3 element), so
 * UpdateProperties can rebuild whichever pane is showing after the model changes.
 * CurrentSafetyFunction must be set before any handler runs, UpdateWorkSpace registers the
 * model-change handlers, and UnregisterMessages removes every registration and empties the
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using EVRIVIK.Project.Common;
using EVRIVIK.Utilities;
using EVRIVIK.Model;
using EVRIVIK.Controller;
using System.Collections;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// SubsystemsList keeps the shape arrow, block, arrow, ..., arrow, so a chain of n subsystem
    /// blocks holds 2n+1 entries with blocks at odd indexes. The template handlers and
    /// AddExistingSubsystem build that layout, and the delete path depends on it when it removes a
    /// block together with its neighbouring arrow. Iso and Iec select which standard's columns and
    /// result strings are produced throughout.
    /// </summary>
    public class Step3ViewModel : ViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Subscribes to the expert-mode and paste-enabled broadcasts as soon as the view model
        /// exists. Both lambdas unbox the payload directly, so either message must carry a boxed
        /// bool; any other payload, including null, makes the cast throw. The delegates are stored
        /// in fields because UnregisterMessages has to pass the same instances back to Unregister.
        /// </summary>
        public Step3ViewModel()
        {
            disSLA = new Action<object>(o =>
            {
                IsExpert = (bool)o;
            });
            disPasteEnabled = new Action<object>(o =>
            {
                PasteEnabled = (bool)o;
            });
            Notifier.Instance.Register(disSLA, EVRIVIKMessages.IsExpertMode,true);
            Notifier.Instance.Register(disPasteEnabled, EVRIVIKMessages.SSPasteEnabled, true);
        }
        #endregion

        #region member variables

        /// <summary>
        /// The safety function being edited. Nearly every handler dereferences it without a check,
        /// so CurrentSafetyFunction has to be assigned before commands fire or messages arrive.
        /// </summary>
        private SafetyFunction currentSF;
        private ObservableCollection<ViewModelBase> subSystemsList = new ObservableCollection<ViewModelBase>();
        private ObservableCollection<object> ssBreadCrumbsList = new ObservableCollection<object>();
        private bool iso;
        private bool iec;
        private bool isExpert;
        private ObservableCollection<object> sseBreadCrumbsList = new ObservableCollection<object>();
        private RelayCommand slaClicked;
        private RelayCommand iloClicked;
        private RelayCommand siloaClicked;
        private RelayCommand customClicked;
        private RelayCommand sfClicked;
        private RelayCommand zoomOutClicked;
        private RelayCommand zoomInClicked;
        private RelayCommand addNewSubsystemClicked;
        private RelayCommand pasteSubsystemClicked;
        private Visibility sfProperties;
        private Visibility ssProperties;
        private Visibility sseProperties;
        /// <summary>
        /// Starts at zero height, so the properties row stays hidden until SetDiagramView switches
        /// it to star sizing once a diagram exists.
        /// </summary>
        private GridLength rowheight = new GridLength(0);
        private ObservableCollection<object> sfisoDataItems;
        private ObservableCollection<object> sfiecDataItems; 
        /// <summary>
        /// True until the first diagram is built; SetDiagramView sets it to false, which hides the
        /// template choices.
        /// </summary>
        private bool templateVis = true;
        private RelayCommand safetyFunctionClicked;
        private ObservableCollection<object> ssPropertiesData = new ObservableCollection<object>();
        private ObservableCollection<object> sePropertiesData = new ObservableCollection<object>();
        /// <summary>
        /// Name and description shown in the subsystem (ss) and element (se) panes. They start at
        /// Localization.default_string so the setters' Equals calls have a non-null value to
        /// compare against.
        /// </summary>
        string ssDeviceName = Localization.default_string;
        string ssDeviceDesc = Localization.default_string;
        string seDeviceName = Localization.default_string;
        string seDeviceDesc = Localization.default_string; 
         
        
        private RelayCommand editSubSystem;
        private RelayCommand editSSElement;

        private Visibility zoomOutVisible;
        private ObservableCollection<AttachedItem> ssAttachedItems = new ObservableCollection<AttachedItem>();
        private ObservableCollection<URLs> ssUrlList = new ObservableCollection<URLs>();
        private ObservableCollection<AttachedItem> seAttachedItems = new ObservableCollection<AttachedItem>();
        private ObservableCollection<URLs> seUrlList = new ObservableCollection<URLs>();
        /// <summary>
        /// The element block whose properties are shown. ElementClicked sets it, and it is cleared
        /// whenever the safety function or subsystem pane takes over. While it is null,
        /// SubSystemClicked and EditElement do nothing.
        /// </summary>
        private SSEBlockViewModel selSSE;
        private RelayCommand ssClicked;

        /// <summary>
        /// disSLA and disPasteEnabled are registered in the constructor, and the four act fields in
        /// UpdateWorkSpace. All are kept as fields so UnregisterMessages can hand the same
        /// delegates back to the Notifier.
        /// </summary>
        private Action<object> disSLA;
        private Action<object> disPasteEnabled;
        private Action<object> actADDSS;
        private Action<object> actDeleteSS;
        private Action<object> actPasteSS;
        private Action<object> actUpdateSS;

        private string targetSIL = Localization.default_string;
        private string currentSIL = Localization.default_string;
        private string targetPL = Localization.default_string;
        private string currentPL = Localization.default_string;
        private bool gridEnable = true;

        /// <summary>
        /// Identifies the active properties pane: 1 safety function, 2 subsystem, 3 element.
        /// SafetyFunctionBtnHandler, SubsystemSelected and ElementClicked each set it, and
        /// UpdateProperties reads it to choose what to rebuild after a change.
        /// </summary>
        private int updateView = 1;
        /// <summary>
        /// Display name of the last selected subsystem. UpdateProperties uses it to find that
        /// subsystem again in currentSF.Subsystems when it is called without an object.
        /// </summary>
        private string subsysname = string.Empty;
        /// <summary>
        /// Paste starts enabled only when the shared clipboard marker equals "SS". The Iso and Iec
        /// setters and the SSPasteEnabled message update it later.
        /// </summary>
        private bool pasteEnabled = MainViewModel.clipboardObj.Equals("SS");
        #endregion

        #region public properties

        /// <summary>
        /// Plain storage that raises no change notification. Set it before opening the step,
        /// because the handlers read currentSF directly.
        /// </summary>
        public SafetyFunction CurrentSafetyFunction
        {
            get { return currentSF; }
            set { currentSF = value; }
        }

        public bool TemplatesVisibility
        {
            get { return templateVis; }
            set
            {
                if (templateVis != value)
                {
                    templateVis = value;
                    OnPropertyChanged("TemplatesVisibility");
                }
            }
        }
        public ObservableCollection<ViewModelBase> SubsystemsList
        {
            get { return subSystemsList; }
        }

        public ObservableCollection<object> SSBreadCrumbsList
        {
            get { return ssBreadCrumbsList; }
        }

        public ObservableCollection<object> SSEBreadCrumbsList
        {
            get { return sseBreadCrumbsList; }
        }

        public bool Iso
        {
            get { return iso; }

            set
            {
                if (iso != value)
                {
                    iso = value;
                    OnPropertyChanged("Iso");
                    // Paste stays enabled only if a subsystem is on the clipboard and it was not
                    // copied under the other standard. For example, a subsystem copied while
                    // IEC62061 was active disables paste once Iso turns true. Because the Iec
                    // setter recomputes the same flag, whichever of the two setters runs last
                    // decides the value.
                    PasteEnabled = MainViewModel.clipboardObj.Equals("SS") && 
                        MainViewModel.ClipboardStandard!=Standard.IEC62061;
                }
            }
        }

        public bool IsExpert
        {
            get { return isExpert; }

            set
            {
                if (isExpert != value)
                {
                    isExpert = value;
                    OnPropertyChanged("IsExpert");
                }
            }
        }

        public bool Iec
        {
            get { return iec; }

            set
            {
                if (iec != value)
                {
                    iec = value;
                    OnPropertyChanged("Iec");
                    // Mirror of the Iso rule: a clipboard subsystem copied under ISO13849_1 cannot
                    // be pasted while Iec is true.
                    PasteEnabled = MainViewModel.clipboardObj.Equals("SS") &&
                        MainViewModel.ClipboardStandard != Standard.ISO13849_1;
                }
            }
        }


        public Visibility SFProperties
        {
            get { return sfProperties; }

            set
            {
                if (sfProperties != value)
                {
                    sfProperties = value;
                    OnPropertyChanged("SFProperties");
                }
            }
        }

        public Visibility SSProperties
        {
            get { return ssProperties; }

            set
            {
                if (ssProperties != value)
                {
                    ssProperties = value;
                    OnPropertyChanged("SSProperties");
                }
            }
        }

        public Visibility SseProperties
        {
            get { return sseProperties; }

            set
            {
                if (sseProperties != value)
                {
                    sseProperties = value;
                    OnPropertyChanged("SseProperties");
                }
            }
        }


        /// <summary>
        /// The setter stores the value without raising PropertyChanged. SetDiagramView therefore
        /// writes the field and raises "PropertiesRowHeight" itself.
        /// </summary>
        public GridLength PropertiesRowHeight
        {
            get { return rowheight; }

            set
            {
                rowheight = value;
            }
        }


        public ObservableCollection<object> SfisoDataItems
        {
            get
            {
                // Created lazily. Because UnregisterMessages sets the field to null, a later read
                // hands out a fresh empty collection instead of null.
                if (sfisoDataItems == null)
                {
                    sfisoDataItems = new ObservableCollection<object>();
                }
                return sfisoDataItems;
            }
        }

        public ObservableCollection<object> SfiecDataItems
        {
            get
            {
                if (sfiecDataItems == null)
                {
                    sfiecDataItems = new ObservableCollection<object>();
                }
                return sfiecDataItems;
            }
        }

        public ObservableCollection<object> PropertiesData
        {
            get { return ssPropertiesData; }
        }

        public ObservableCollection<object> SSEPropertiesData
        {
            get { return sePropertiesData; }
        }

        public string SSDeviceName
        {
            get
            {
                return ssDeviceName;
            }

            set
            {
                // Each string setter calls Equals on the stored value. After UnregisterMessages
                // has nulled these fields, any further assignment throws NullReferenceException.
                if (!ssDeviceName.Equals(value))
                {
                    ssDeviceName = value;
                    OnPropertyChanged("SSDeviceName");
                }
            }
        }

        public string SSDeviceDescription
        {
            get
            {
                return ssDeviceDesc;
            }

            set
            {
                if (!ssDeviceDesc.Equals(value))
                {
                    ssDeviceDesc = value;
                    OnPropertyChanged("SSDeviceDescription");
                }
            }
        }

        public string SEDeviceName
        {
            get
            {
                return seDeviceName;
            }

            set
            {
                if (!seDeviceName.Equals(value))
                {
                    seDeviceName = value;
                    OnPropertyChanged("SEDeviceName");
                }
            }
        }

        public string SEDeviceDescription
        {
            get
            {
                return seDeviceDesc;
            }

            set
            {
                if (!seDeviceDesc.Equals(value))
                {
                    seDeviceDesc = value;
                    OnPropertyChanged("SEDeviceDescription");
                }
            }
        }


        public Visibility ZoomOutVisible
        {
            get { return zoomOutVisible; }

            set
            {
                if (zoomOutVisible != value)
                {
                    zoomOutVisible = value;
                    OnPropertyChanged("ZoomOutVisible");
                }
            }
        }
        public ObservableCollection<AttachedItem> SSAttachedItems
        {
            get
            {
                return ssAttachedItems;
            }
        }

        public ObservableCollection<URLs> SSURLList
        {
            get
            {
                return ssUrlList;
            }
        }

        public ObservableCollection<AttachedItem> SEAttachedItems
        {
            get
            {
                return seAttachedItems;
            }
        }

        public ObservableCollection<URLs> SEURLList
        {
            get
            {
                return seUrlList;
            }
        }

        public string TargetSIL
        {
            get { return targetSIL; }
            set
            {
                // SafetyFunctionBtnHandler fills the target and current SIL or PL strings from
                // currentSF, writing Localization.default_string when the model value is zero or
                // unset.
                if (!targetSIL.Equals(value))
                {
                    targetSIL = value;
                    OnPropertyChanged("TargetSIL");
                }
            }
        }

        public string CurrentSIL
        {
            get { return currentSIL; }
            set
            {
                if (!currentSIL.Equals(value))
                {
                    currentSIL = value;
                    OnPropertyChanged("CurrentSIL");
                }
            }
        }

        public string TargetPL
        {
            get { return targetPL; }
            set
            {
                if (!targetPL.Equals(value))
                {
                    targetPL = value;
                    OnPropertyChanged("TargetPL");
                }
            }
        }

        public string CurrentPL
        {
            get { return currentPL; }
            set
            {
                if (!currentPL.Equals(value))
                {
                    currentPL = value;
                    OnPropertyChanged("CurrentPL");
                }
            }
        }

        /// <summary>
        /// UpdateWorkSpace sets this to true only when the safety function has a non-zero required
        /// PL or SIL, so the grid is disabled until a target exists.
        /// </summary>
        public bool GridEnable
        {
            get { return gridEnable; }
            set
            {
                if (gridEnable != value)
                {
                    gridEnable = value;
                    OnPropertyChanged("GridEnable");
                }
            }
        }

        public bool PasteEnabled
        {
            get { return pasteEnabled; }
            set
            {
                if (pasteEnabled != value)
                {
                    pasteEnabled = value;
                    OnPropertyChanged("PasteEnabled");
                }
            }
        }

        #endregion

        #region ICommand

        /// <summary>
        /// Each command is created on first read and cached. The RelayCommand lambdas ignore their
        /// parameter and call a parameterless handler.
        /// </summary>
        public ICommand SlaClicked
        {
            get
            {
                if (slaClicked == null)
                {
                    slaClicked = new RelayCommand(param => this.SLABtnHandler());

                }
                return slaClicked;
            }
        }

        public ICommand IloClicked
        {
            get
            {
                if (iloClicked == null)
                {
                    iloClicked = new RelayCommand(param => this.ILOBtnHandler());

                }
                return iloClicked;
            }
        }

        public ICommand SiloaClicked
        {
            get
            {
                if (siloaClicked == null)
                {
                    siloaClicked = new RelayCommand(param => this.SILOABtnHandler());

                }
                return siloaClicked;
            }
        }

        public ICommand CustomClicked
        {
            get
            {
                if (customClicked == null)
                {
                    customClicked = new RelayCommand(param => this.CustomBtnHandler());

                }
                return customClicked;
            }
        }

        public ICommand SFClicked
        {
            get
            {
                if (sfClicked == null)
                {
                    // SFClicked and SafetyFunctionClicked are two cached commands that both run
                    // SafetyFunctionBtnHandler. The breadcrumb buttons built in SubsystemSelected
                    // and ElementClicked bind to SafetyFunctionClicked.
                    sfClicked = new RelayCommand(param => this.SafetyFunctionBtnHandler());

                }
                return sfClicked;
            }
        }

        public ICommand ZoomOutClicked
        {
            get
            {
                if (zoomOutClicked == null)
                {
                    zoomOutClicked = new RelayCommand(param => this.ZoomOutHandler());
                }
                return zoomOutClicked;
            }
        }

        public ICommand ZoomInClicked
        {
            get
            {
                if (zoomInClicked == null)
                {
                    zoomInClicked = new RelayCommand(param => this.ZoomInHandler());
                }
                return zoomInClicked;
            }
        }

        public ICommand AddNewSubsystemClicked
        {
            get
            {
                if (addNewSubsystemClicked == null)
                {
                    addNewSubsystemClicked = new RelayCommand(param => AddNewSubsystem());
                }
                return addNewSubsystemClicked;
            }
        }

        public ICommand PasteSubsystemClicked
        {
            get
            {
                if (pasteSubsystemClicked == null)
                {
                    pasteSubsystemClicked = new RelayCommand(param => PasteSubSystemtoSF());
                }
                return pasteSubsystemClicked;
            }
        }
        public ICommand SafetyFunctionClicked
        {
            get
            {
                if (safetyFunctionClicked == null)
                {
                    safetyFunctionClicked = new RelayCommand(param => this.SafetyFunctionBtnHandler());
                }
                return safetyFunctionClicked;
            }
        }


 
        public ICommand EditSubsystem
        {
            get
            {
                if (editSubSystem == null)
                {
                    // Only broadcasts EditSubsystem with no payload; the Notifier subscriber
                    // decides which subsystem is edited.
                    editSubSystem = new RelayCommand(param => OnEditClicked());
                }
                return editSubSystem;
            }
        }

        public ICommand SSClicked
        {
            get
            {
                if (ssClicked == null)
                {
                    // Used by the subsystem crumb in the element pane's breadcrumb. It returns to
                    // the subsystem pane of the element currently shown.
                    ssClicked = new RelayCommand(param => this.SubSystemClicked());
                }
                return ssClicked;
            }
        }

        public ICommand EditSSElement
        {
            get
            {
                if (editSSElement == null)
                {
                    // Passes the edit request to the selected element block. Nothing happens when
                    // no element is selected.
                    editSSElement = new RelayCommand(param => this.EditElement());
                }
                return editSSElement;
            }
        }
 

        #endregion
        #region Methods
        /// <summary>
        /// Builds a three-subsystem template typed Sensor, Logic and Actuator at indexes 0 to 2.
        /// SetDiagramView runs first, so the templates are hidden and the safety function pane is
        /// rendered before these subsystems exist. The subsystems are added and Calculate runs
        /// before the blocks are built, so the CCF string each NewSSBlock reads reflects the new
        /// calculation.
        /// </summary>
        private void SLABtnHandler()
        {
            SetDiagramView();
            SSArrowViewModel sSArrowViewModel = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel1 = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel2 = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel3 = new SSArrowViewModel();
            // Each new subsystem copies the safety function's CommonCCF together with the current
            // standard and expert flags.
            Subsystem subsystem = new Subsystem
            {
                ISOStandard = iso,
                Index = 0,
                SSType = SubsystemTypes.Sensor,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            Subsystem subsystem1 = new Subsystem
            {
                ISOStandard = iso,
                Index = 1,
                SSType = SubsystemTypes.Logic,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            Subsystem subsystem2 = new Subsystem
            {
                ISOStandard = iso,
                Index = 2,
                SSType = SubsystemTypes.Actuator,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            currentSF.AddSubsystem(subsystem);
            currentSF.AddSubsystem(subsystem1);
            currentSF.AddSubsystem(subsystem2);
            currentSF.Calculate();
            SSBlockViewModel sSBlockViewModel = NewSSBlock(subsystem);
            SSBlockViewModel sSBlockViewModel1 = NewSSBlock(subsystem1);
            SSBlockViewModel sSBlockViewModel2 = NewSSBlock(subsystem2);
            // Seven entries are appended as arrow, block, arrow, block, arrow, block, arrow, which
            // is the n blocks with n+1 arrows layout the rest of the class assumes.
            subSystemsList.Add(sSArrowViewModel);
            subSystemsList.Add(sSBlockViewModel);
            subSystemsList.Add(sSArrowViewModel1);
            subSystemsList.Add(sSBlockViewModel1);
            subSystemsList.Add(sSArrowViewModel2);
            subSystemsList.Add(sSBlockViewModel2);
            subSystemsList.Add(sSArrowViewModel3);
            // Broadcasts Notifications with no payload after the diagram and model have changed.
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
        }

        /// <summary>
        /// Same flow as SLABtnHandler, with subsystems typed Input, Logic and Output. Here the
        /// arrows are created after the model calculation, but the final list order is the same
        /// seven-entry interleave.
        /// </summary>
        private void ILOBtnHandler()
        {
            SetDiagramView();

             
            Subsystem subsystem = new Subsystem
            {
                ISOStandard = iso,
                Index = 0,
                SSType = SubsystemTypes.Input,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            Subsystem subsystem1 = new Subsystem
            {
                ISOStandard = iso,
                Index = 1,
                SSType = SubsystemTypes.Logic,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            Subsystem subsystem2 = new Subsystem
            {
                ISOStandard = iso,
                Index = 2,
                SSType =SubsystemTypes.Output,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            currentSF.AddSubsystem(subsystem);
            currentSF.AddSubsystem(subsystem1);
            currentSF.AddSubsystem(subsystem2);
            currentSF.Calculate();
            SSArrowViewModel sSArrowViewModel = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel1 = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel2 = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel3 = new SSArrowViewModel();
            SSBlockViewModel sSBlockViewModel = NewSSBlock(subsystem);
            SSBlockViewModel sSBlockViewModel1 = NewSSBlock(subsystem1);
            SSBlockViewModel sSBlockViewModel2 = NewSSBlock(subsystem2);
            subSystemsList.Add(sSArrowViewModel);
            subSystemsList.Add(sSBlockViewModel);
            subSystemsList.Add(sSArrowViewModel1);
            subSystemsList.Add(sSBlockViewModel1);
            subSystemsList.Add(sSArrowViewModel2);
            subSystemsList.Add(sSBlockViewModel2);
            subSystemsList.Add(sSArrowViewModel3);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null); 
        }

        /// <summary>
        /// Builds the largest template: Sensor, Input, Logic, Output and Actuator at indexes 0 to
        /// 4. The result is eleven list entries, with five blocks between six arrows.
        /// </summary>
        private void SILOABtnHandler()
        {
            SetDiagramView();
            
            Subsystem subsystem = new Subsystem
            {
                ISOStandard = iso,
                Index = 0,
                SSType = SubsystemTypes.Sensor,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            Subsystem subsystem1 = new Subsystem
            {
                ISOStandard = iso,
                Index = 1,
                SSType = SubsystemTypes.Input,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            Subsystem subsystem2 = new Subsystem
            {
                ISOStandard = iso,
                Index = 2,
                SSType = SubsystemTypes.Logic,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            Subsystem subsystem3 = new Subsystem
            {
                ISOStandard = iso,
                Index = 3,
                SSType = SubsystemTypes.Output,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            Subsystem subsystem4 = new Subsystem
            {
                ISOStandard = iso,
                SSType = SubsystemTypes.Actuator,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };
            // Index is set after the initializer here, but the result is the same as setting it
            // inside it: 4, the last position.
            subsystem4.Index = 4;

            currentSF.AddSubsystem(subsystem);
            currentSF.AddSubsystem(subsystem1);
            currentSF.AddSubsystem(subsystem2);
            currentSF.AddSubsystem(subsystem3);
            currentSF.AddSubsystem(subsystem4);
            currentSF.Calculate();

            SSArrowViewModel sSArrowViewModel = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel1 = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel2 = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel3 = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel4 = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel5 = new SSArrowViewModel();
            SSBlockViewModel sSBlockViewModel = NewSSBlock(subsystem);
            SSBlockViewModel sSBlockViewModel1 = NewSSBlock(subsystem1);
            SSBlockViewModel sSBlockViewModel2 = NewSSBlock(subsystem2);
            SSBlockViewModel sSBlockViewModel3 = NewSSBlock(subsystem3);
            SSBlockViewModel sSBlockViewModel4 = NewSSBlock(subsystem4);
            subSystemsList.Add(sSArrowViewModel);
            subSystemsList.Add(sSBlockViewModel);
            subSystemsList.Add(sSArrowViewModel1);
            subSystemsList.Add(sSBlockViewModel1);
            subSystemsList.Add(sSArrowViewModel2);
            subSystemsList.Add(sSBlockViewModel2);
            subSystemsList.Add(sSArrowViewModel3);
            subSystemsList.Add(sSBlockViewModel3);
            subSystemsList.Add(sSArrowViewModel4);
            subSystemsList.Add(sSBlockViewModel4);
            subSystemsList.Add(sSArrowViewModel5);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null); 
        }

        /// <summary>
        /// Builds a single-subsystem chain of arrow, block, arrow. SSType is not set, so the
        /// subsystem keeps whatever default the Subsystem class gives that property.
        /// </summary>
        private void CustomBtnHandler()
        {
            SetDiagramView();
            Subsystem subsystem = new Subsystem
            {
                ISOStandard = iso,
                Index = 0,
                CommonCCF = currentSF.CommonCCF,
                FromLib = false,
                IsExpertMode = isExpert
            };

            currentSF.AddSubsystem(subsystem);
            currentSF.Calculate();

            SSArrowViewModel sSArrowViewModel = new SSArrowViewModel();
            SSArrowViewModel sSArrowViewModel1 = new SSArrowViewModel();
            SSBlockViewModel sSBlockViewModel = NewSSBlock(subsystem);
            subSystemsList.Add(sSArrowViewModel);
            subSystemsList.Add(sSBlockViewModel);
            subSystemsList.Add(sSArrowViewModel1);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null); 
        }
 
        /// <summary>
        /// Switches the step from template choice to diagram. It hides the templates, opens the
        /// properties row to one star so it takes the remaining space, and renders the safety
        /// function pane. The row height is written to the field and announced explicitly because
        /// the property setter does not notify.
        /// </summary>
        internal void SetDiagramView()
        {
            TemplatesVisibility = false;
            rowheight = new GridLength(1, GridUnitType.Star);
            OnPropertyChanged("PropertiesRowHeight");
            SafetyFunctionBtnHandler();
        }

        /// <summary>
        /// Makes the safety function pane active. It resets updateView to 1, forgets any selected
        /// element, and refreshes the target and current result strings for the active standard. It
        /// then rebuilds the subsystem summary grid for that standard and finishes by raising the
        /// change for the grid that was rebuilt.
        /// </summary>
        internal void SafetyFunctionBtnHandler()
        {
            updateView = 1;
            selSSE = null;
            if (iec)
            {
                // Casts the enum result to int and prints it. For example, a RequiredSIL with
                // underlying value 2 shows as "2", while zero shows Localization.default_string.
                // UpdateWorkSpace formats the same numbers with InvariantCulture, and for single
                // digits both give the same text.
                TargetSIL = currentSF.RequiredSIL == 0 ? Localization.default_string : ((int)currentSF.RequiredSIL).ToString(CultureInfo.CurrentCulture);
                CurrentSIL = currentSF.SILCL == 0 ? Localization.default_string : ((int)currentSF.SILCL).ToString(CultureInfo.CurrentCulture);
            }
            else if (iso)
            {
                // PerformanceLevel._ is treated as unset and replaced by
                // Localization.default_string; any other level is shown by its enum name.
                TargetPL = currentSF.RequiredPL == PerformanceLevel._ ? Localization.default_string : currentSF.RequiredPL.ToString();
                CurrentPL = currentSF.Performancelevel == PerformanceLevel._ ? Localization.default_string : currentSF.Performancelevel.ToString();
            }
            SFProperties = Visibility.Visible;
            SSProperties = Visibility.Collapsed;
            SseProperties = Visibility.Collapsed;
            if (currentSF.Subsystems != null)
            {
                if (iso)
                {
                    SfisoDataItems.Clear();  
                    // In expert mode with grouping, rows are emitted group by group in the fixed
                    // order B, 1, 2, 3, 4, then custom. Each non-empty group gets its own header
                    // row from GenarateXml, and subsystems inside a group keep their order in
                    // Subsystems.
                    if (isExpert && currentSF.EnableGrouping)
                    {
                        // Category B
                        IEnumerable<Subsystem> itemsB = from subsys in currentSF.Subsystems
                                                        where subsys.EffectiveCategory == Category.CategoryB//1
                                                        select subsys;
                        // A LINQ query expression never yields null, so only the Count test
                        // matters here. Each query is enumerated once by Count and again by
                        // GenarateXml.
                        if (itemsB != null && itemsB.Count() > 0)
                        {
                            GenarateXml(itemsB, SfisoDataItems, Category.CategoryB);
                        }
                        // Category 1
                        IEnumerable<Subsystem> itemsC1 = from subsys in currentSF.Subsystems
                                                         where subsys.EffectiveCategory == Category.Category1//2
                                                         select subsys;
                        if (itemsC1 != null && itemsC1.Count() > 0)
                        {
                            GenarateXml(itemsC1, SfisoDataItems, Category.Category1);
                        }
                        // Category 2
                        IEnumerable<Subsystem> itemsC2 = from subsys in currentSF.Subsystems
                                                         where subsys.EffectiveCategory == Category.Category2  //3
                                                         select subsys;
                        if (itemsC2 != null && itemsC2.Count() > 0)
                        {
                            GenarateXml(itemsC2, SfisoDataItems, Category.Category2);
                        }
                        // Category 3
                        IEnumerable<Subsystem> itemsC3 = from subsys in currentSF.Subsystems
                                                         where subsys.EffectiveCategory == Category.Category3//4
                                                         select subsys;
                        if (itemsC3 != null && itemsC3.Count() > 0)
                        {
                            GenarateXml(itemsC3, SfisoDataItems, Category.Category3);
                        }
                        // Category 4
                        IEnumerable<Subsystem> itemsC4 = from subsys in currentSF.Subsystems
                                                         where subsys.EffectiveCategory == Category.Category4 //5
                                                         select subsys;
                        if (itemsC4 != null && itemsC4.Count() > 0)
                        {
                            GenarateXml(itemsC4, SfisoDataItems, Category.Category4);
                        }
                        // Category Custom
                        IEnumerable<Subsystem> itemsCustom = from subsys in currentSF.Subsystems
                                                             where subsys.EffectiveCategory == Category._//0
                                                                && subsys.IsDefined == true
                                                             select subsys;
                        if (itemsCustom != null && itemsCustom.Count() > 0)
                        {
                            GenarateXml(itemsCustom, SfisoDataItems, Category._);
                        }
                    }
                    else
                    {
                        // Non Grouping Data
                        IEnumerable<Subsystem> itemsB = from subsys in currentSF.Subsystems
                                                        where subsys.IsDefined == true
                                                        select subsys;
                        if (itemsB != null && itemsB.Count() > 0)
                        {
                            GenarateXml(itemsB, SfisoDataItems, null);
                        } 
                    }
                }
                else if (iec)
                {
                    // IEC output is never grouped by category; it always takes the defined
                    // subsystems in model order.
                    SfiecDataItems.Clear(); 

                    // Non Grouping Data
                    IEnumerable<Subsystem> itemsB = from subsys in currentSF.Subsystems
                                                    where subsys.IsDefined == true
                                                    select subsys;
                    if (itemsB != null && itemsB.Count() > 0)
                    {
                        GenarateXml(itemsB, SfiecDataItems , null);
                    }
                }
            }
            SetResultProperties();
        }

        /// <summary>
        ///  For generating SSliteral for grouping and non grouping options each xmlinput should be made for each group
        /// </summary>
        /// <param name="CatBSubSytems"></param>
        /// <param name="sfobjects"></param>
        /// <param name="subsyscat"></param>
        private void GenarateXml(IEnumerable<Subsystem> CatBSubSytems, ObservableCollection<object> sfobjects, object subsyscat)
        {
            // A category header is written only under the same three conditions that choose the
            // grouped path in SafetyFunctionBtnHandler. That path always passes a Category, so
            // this cast never sees the null used by the ungrouped calls. The header text is
            // Localization.Category, a space and the label from GetCatvaluefromEnum, and
            // GenerateHeaderElement appends a colon.
            if (isExpert && currentSF.EnableGrouping && iso)
            {
                Category cat = (Category)subsyscat;

                GenerateHeaderElement(sfobjects,
                    Localization.Category + " " + GetCatvaluefromEnum(cat),
                    iso);
            }
            // Each subsystem produces one summary row from GetSSPaneData, which picks the ISO or
            // IEC layout itself. Then, for every channel that has elements, a channel header row
            // (the name with a leading space) is written followed by one row per element.
            foreach (Subsystem item in CatBSubSytems)
            {
                if (iso)
                {
                    GetSSPaneData(item, sfobjects);
                }
                else if (iec)
                {
                     GetSSPaneData(item, sfobjects);
                }
                if (item.Channels != null)
                {
                    int count = item.Channels.Count;
                    if (count > 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            Channel channel = item.Channels[i];
                            if (channel.Elements.Count > 0)
                            {
                                GenerateHeaderElement(sfobjects,
                                    " " + channel.DisplayName,       
                                    iso);
                                #region Add Elements Details
                                foreach (Element element in channel.Elements)
                                {
                                    // The diagnostic coverage string is computed for every
                                    // element. The ISO and IEC rows blank it for excluded
                                    // elements.
                                    string dcstr = SCTcommon.Roundoff(element.DcValue.ToString(CultureInfo.CurrentCulture), 2) + " %";
                                    string namestr = element.Name;
                                    string t1str = !string.IsNullOrEmpty(element.T1str) ? SCTcommon.Roundoff(element.T1str, 2) + " " + Localization.Timeunit_years :
                                        Localization.default_string;
                                    if (iso)
                                    {
                                        // ISO element row with nine columns. col1 indents the
                                        // running ID, col5 shows Localization.FE for an excluded
                                        // element or else MTTFd in years, and col8 carries DC
                                        // except for excluded elements. col3, col4, col7 and col9
                                        // always hold Localization.default_string.
                                        var data = new
                                        {
                                            col1 = "    " + element.RunningID + "  ",
                                            col2 = namestr,
                                            col3 = Localization.default_string,//generation
                                            col4 = Localization.default_string,
                                            col5 = element.Mode == (int)ItemModes.ExcludedMode ? Localization.FE :
                                            !string.IsNullOrEmpty(element.MTTFdStr) ? SCTcommon.Roundoff(element.MTTFdStr, 2) + " " + Localization.Timeunit_years :
                                            Localization.default_string,
                                            col6 = t1str,
                                            col7 = Localization.default_string,//T10d
                                            col8 = element.Mode == (int)ItemModes.ExcludedMode ? Localization.default_string : dcstr,
                                            col9 = Localization.default_string //T2
                                        };
                                        sfobjects.Add(data);
                                    }
                                    else if (iec)
                                    {
                                        // IEC element row with ten columns. col5 is SFF in percent
                                        // and col6 is lambda-D in the "0.##E0" pattern, so
                                        // 0.00000015 becomes "1.5E-7" followed by the unit.
                                        // Excluded elements show Localization.FE in col6 and blank
                                        // SFF and DC.
                                        var data = new
                                        {
                                            col1 = "    " + element.RunningID + "  ",
                                            col2 = namestr,
                                            col3 = Localization.default_string,//generation
                                            col4 = Localization.default_string,
                                            col5 = element.Mode == (int)ItemModes.ExcludedMode ? Localization.default_string :
                                             !string.IsNullOrEmpty(element.SFFstr) ? SCTcommon.Roundoff(element.SFFstr, 2) + " %" :
                                            Localization.default_string,
                                            col6 = element.Mode == (int)ItemModes.ExcludedMode ? Localization.FE :
                                            !string.IsNullOrEmpty(element.LambdaDStr) ? element.LambdaD.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystemElement_Lambda_unit :
                                            Localization.default_string,
                                            col7 = t1str,
                                            col8 = Localization.default_string,//T10d
                                            col9 = element.Mode == (int)ItemModes.ExcludedMode ? Localization.default_string : dcstr,
                                            col10 = Localization.default_string //T2
                                        };
                                        sfobjects.Add(data);
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a single header row whose first column is the text plus a colon. ISO rows use col1
        /// to col9 to match the ISO data rows. Otherwise the row uses named properties (Category,
        /// ChannelID, Generation and the rest) rather than the colN names of the IEC data rows.
        /// </summary>
        private static void GenerateHeaderElement(ObservableCollection<object> sfobjects, string headerString, bool iso)
        {
            if (iso)
            {
                var headerdata = new
                {
                    col1 = headerString + ":",
                    col2 = string.Empty,
                    col3 = string.Empty,
                    col4 = string.Empty,
                    col5 = string.Empty,
                    col6 = string.Empty,
                    col7 = string.Empty,
                    col8 = string.Empty,
                    col9 = string.Empty
                };
                sfobjects.Add(headerdata);
            }
            else
            {
                var headerdata = new //TCatBDataIEC
                {
                    Category = headerString + ":",
                    ChannelID = string.Empty,
                    Generation = string.Empty,
                    Name = string.Empty,
                    SFF = string.Empty,
                    Lambda = string.Empty,
                    T1 = string.Empty,
                    T10d = string.Empty,
                    T2 = string.Empty
                };
                sfobjects.Add(headerdata);
            }
        }

        /// <summary>
        /// Raises a change for whole-collection bindings on the grid that SafetyFunctionBtnHandler
        /// just rebuilt. With neither standard set, nothing is raised.
        /// </summary>
        private void SetResultProperties()
        {
            if (iso)
            {
                OnPropertyChanged("SfisoDataItems");
            }
            else if (iec)
            {
                OnPropertyChanged("SfiecDataItems");
            }
        }

        /// <summary>
        /// Switches the diagram to its zoomed-out look. Every block shows its zoomed-out
        /// presentation, arrows shrink to a button height of 20, and the zoom-out button is hidden
        /// so only zoom-in stays available.
        /// </summary>
        private void ZoomOutHandler()
        {
            if (subSystemsList != null)
            {
                foreach (ViewModelBase ssboject in subSystemsList)
                {
                    SSBlockViewModel ssblkobj = ssboject as SSBlockViewModel;
                    if (ssblkobj != null)
                    {
                        ssblkobj.IsZoomedOut = Visibility.Visible;
                    }
                    else
                    {
                        SSArrowViewModel ssArrowObj = ssboject as SSArrowViewModel;
                        if (ssArrowObj != null)
                        {
                            ssArrowObj.GridVisible = Visibility.Visible;
                            ssArrowObj.ButtonHeight = 20;
                        }
                    }
                }
                ZoomOutVisible = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reverses ZoomOutHandler. Blocks hide their zoomed-out presentation, arrows return to a
        /// button height of 80, and the zoom-out button reappears. Arrow grids remain visible in
        /// both states.
        /// </summary>
        private void ZoomInHandler()
        {
            if (subSystemsList != null)
            {
                foreach (ViewModelBase ssboject in subSystemsList)
                {
                    SSBlockViewModel ssblkobj = ssboject as SSBlockViewModel;
                    if (ssblkobj != null)
                    {
                        ssblkobj.IsZoomedOut = Visibility.Collapsed;
                    }
                    else
                    {
                        SSArrowViewModel ssArrowObj = ssboject as SSArrowViewModel;
                        if (ssArrowObj != null)
                        {
                            ssArrowObj.GridVisible = Visibility.Visible;
                            ssArrowObj.ButtonHeight = 80;
                        }
                    }
                }
                ZoomOutVisible = Visibility.Visible;
            }
        }
        /// <summary>
        /// Runs when an AddSubSystemToSF message arrives. It adds the subsystem to the model,
        /// telling AddSubsystem whether the subsystem already carries channels, then recalculates
        /// and refreshes every block's tooltip because the results may have changed. Notifications
        /// and UpdateProperties run even when the payload is not a Subsystem; in that case
        /// UpdateProperties falls back to the pane state it remembers.
        /// </summary>
        private void AddSubSystemToSF(object subsytem)
        {
            Subsystem subsys = subsytem as Subsystem;
            if (currentSF != null && subsys != null)
            {
                currentSF.AddSubsystem(subsys, subsys.Channels.Count > 0);
                currentSF.Calculate();
                UpdateSSToolTip();
            }
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
            UpdateProperties(subsys);
        }
        /// <summary>
        /// Static, so it touches no instance state. It restores a subsystem from the clipboard and
        /// warns the user when nothing can be deserialized. Otherwise it raises the same
        /// DeviceDraggedOnArrow message a drag would, with no target arrow, and leaves placement to
        /// that message's subscriber.
        /// </summary>
        private static void PasteSubSystemtoSF()
        {
            Subsystem subsys = ProjectTreeViewModel.DeserializeObjectsfromClipboard<Subsystem>();
            if (subsys == null)
            {
                MessageBox.Show(Localization.SubsystemPaste_Validation, Localization.ERR_Type_Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            DiagSlotButtonData data = new DiagSlotButtonData() { CurrentDevice = subsys, ArrowVM = null };
            Notifier.Instance.NotifyChange(EVRIVIKMessages.DeviceDraggedOnArrow, data);
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
            
        }

        private void DeleteSubSystemFromSF(object subsytem)
        {
            Subsystem subsys = subsytem as Subsystem;
            // Check if the System has Only 1 Subsystem
            if (currentSF != null && currentSF.Subsystems.Count == 1)
            {
                MessageBox.Show(Localization.OneSSCompulsion, Localization.ERR_Type_Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (currentSF != null && subsys != null)
            {
                currentSF.DeleteSubsystem(subsys);
                currentSF.Calculate();
                UpdateSSToolTip();
            }
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
            // Re-rendering the safety function pane also resets updateView to 1, so after a delete
            // the subsystem or element pane is never left showing the removed subsystem.
            SafetyFunctionBtnHandler();
            // idx counts list positions while the loop looks for the block that wraps the deleted
            // subsystem. The block is unregistered and removed, and RemoveAt(idx) then removes the
            // entry that slid into its place, which is the arrow that followed it. For example,
            // deleting the second block from [arrow0, block0, arrow1, block1, arrow2] removes
            // block1 at index 3 and then arrow2, leaving [arrow0, block0, arrow1]. The break is
            // needed because the collection must not be enumerated further after it has changed.
            int idx = 0;
            foreach (ViewModelBase model in this.SubsystemsList)
            {
                SSBlockViewModel viewModel = model as SSBlockViewModel;
                if (viewModel != null && viewModel.Subsystem.ID.Equals(subsys.ID))
                {
                    viewModel.UnregisterMessages();
                    SubsystemsList.Remove(viewModel);
                    SubsystemsList.RemoveAt(idx);
                    break;
                }
                idx++;
            }
        }

        /// <summary>
        /// Runs on UpdateSubSystemToSF. It pushes the edited subsystem into the model and
        /// recalculates, then broadcasts Notifications with the safety function's Results as
        /// payload, unlike the add and delete paths, which send null.
        /// </summary>
        private void UpdateSubSystemFromSF(object subsytem)
        {
            Subsystem subsys = subsytem as Subsystem;
            if (currentSF != null && subsys != null)
            {
                currentSF.UpdateSubsystem(subsys);
                currentSF.Calculate();
            }
            Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, currentSF.Results);
            UpdateProperties(subsys);
        }

        /// <summary>
        /// Called when the step becomes the active workspace. It creates and registers the four
        /// model-change handlers and publishes the target and current PL or SIL to other listeners.
        /// It sets GridEnable from whether a required level exists, then rebuilds whichever
        /// properties pane is active.
        /// </summary>
        public override void UpdateWorkSpace()
        {
            base.UpdateWorkSpace();
            actADDSS = new Action<object>(param =>
            {
                AddSubSystemToSF(param);
            });
            actPasteSS = new Action<object>(param =>
            {
                PasteSubSystemtoSF();
            });
            actDeleteSS = new Action<object>(param =>
            {
                DeleteSubSystemFromSF(param);
            });
            actUpdateSS = new Action<object>(param =>
            {
                UpdateSubSystemFromSF(param);
            });
            Notifier.Instance.Register(actADDSS, EVRIVIKMessages.AddSubSystemToSF);
            Notifier.Instance.Register(actPasteSS, EVRIVIKMessages.PasteSubSystemtoSF);
            Notifier.Instance.Register(actDeleteSS, EVRIVIKMessages.DeleteSubSystemFromSF);
            Notifier.Instance.Register(actUpdateSS, EVRIVIKMessages.UpdateSubSystemToSF);
            if (iso)
            {
                Notifier.Instance.NotifyChange(EVRIVIKMessages.TargetPL, currentSF.RequiredPL == PerformanceLevel._ ? Localization.default_string:
                    currentSF.RequiredPL.ToString());
                Notifier.Instance.NotifyChange(EVRIVIKMessages.CurrentPL, currentSF.Performancelevel == PerformanceLevel._ ? Localization.default_string :
                    currentSF.Performancelevel.ToString());
                // GridEnable follows the underlying value of the required level. For example, a
                // required PL whose enum value is 0 disables the grid, and any non-zero value
                // enables it.
                GridEnable = (int)currentSF.RequiredPL != 0;
            }
            else if (iec)
            {
                Notifier.Instance.NotifyChange(EVRIVIKMessages.TargetSIL, currentSF.RequiredSIL == 0 ? Localization.default_string :
                    ((int)currentSF.RequiredSIL).ToString(CultureInfo.InvariantCulture));
                Notifier.Instance.NotifyChange(EVRIVIKMessages.CurrentSIL, currentSF.SILCL == 0 ? Localization.default_string :
                    ((int)currentSF.SILCL).ToString(CultureInfo.InvariantCulture));
                GridEnable = (int)currentSF.RequiredSIL != 0;
            }
            UpdateProperties(null);
        }

        /// <summary>
        /// Asks the DeviceDraggedOnArrow subscriber to start a new subsystem. Neither a device nor
        /// an arrow is given, so the subscriber chooses both.
        /// </summary>
        private static void AddNewSubsystem()
        {
            DiagSlotButtonData data = new DiagSlotButtonData() { CurrentDevice = null, ArrowVM = null };
            Notifier.Instance.NotifyChange(EVRIVIKMessages.DeviceDraggedOnArrow, data);
        }


        /// <summary>
        /// Rebuilds the diagram from subsystems already in the model and renumbers their Index
        /// values to 0..n-1 in list order. Blocks are appended to SubsystemsList without clearing
        /// it, so the arrow and block layout holds only if the list was empty beforehand. An empty
        /// safety function adds no arrow at all. bUpdateProject additionally lets each block set
        /// its icon.
        /// </summary>
        public void AddExistingSubsystem(bool isDummy=false, bool bUpdateProject=false)
        {
            int i = 0;
            foreach (Subsystem subsystem in currentSF.Subsystems)
            {
                subsystem.Index = i;
                SSBlockViewModel sSBlockViewModel = new SSBlockViewModel()
                {
                    Iso = iso,
                    Iec = iec,
                    IsExpert = isExpert,
                    IsEmpty = true,
                    SFCCF = iso ? currentSF.CCFstr : currentSF.CCFstrIEC,
                    Subsystem = subsystem,
                    DummyBlock = isDummy
                };
                sSBlockViewModel.AddSubSystem();
                if (bUpdateProject )
                    {
                        sSBlockViewModel.SetBlockIcon();
                    }
                
                subSystemsList.Add(new SSArrowViewModel());
                subSystemsList.Add(sSBlockViewModel);
                i++;
            }
            if (currentSF.Subsystems.Count > 0)
            {
                subSystemsList.Add(new SSArrowViewModel());
            }
            SetDiagramView();
        }

        /// <summary>
        /// Makes the subsystem pane active. It records the subsystem's display name for later
        /// lookups and builds a breadcrumb of header text, a safety function button that returns to
        /// the safety function pane, and "/" plus the subsystem name. It then fills the name,
        /// description and property collections.
        /// </summary>
        internal void SubsystemSelected(Subsystem subsys)
        {
            updateView = 2;
            selSSE = null;
            SFProperties = Visibility.Collapsed;
            SSProperties = Visibility.Visible;
            SseProperties = Visibility.Collapsed;
            subsysname = subsys.DisplayName;
            TextBlock tb = new TextBlock();
            tb.Text = Localization.Step3_properties_header;
            tb.VerticalAlignment = VerticalAlignment.Center;
            Button bu = new Button();
            // Names longer than 30 characters are cut to their first 30 characters plus "...". A
            // 42-character name therefore shows as 33 characters.
            bu.Content = currentSF.DisplayName.Length > 30 ? currentSF.DisplayName.Substring(0, 30) + "..."
                : currentSF.DisplayName;
            bu.Margin = new Thickness(8, 0, 0, 0);
            bu.Command = SafetyFunctionClicked;
            TextBlock ss = new TextBlock();
            ss.Text = "/" + (subsys.DisplayName.Length > 30 ? subsys.DisplayName.Substring(0, 30) + "..."
                : subsys.DisplayName);
            ss.VerticalAlignment = VerticalAlignment.Center;
            ssBreadCrumbsList.Clear();
            ssBreadCrumbsList.Add(tb);
            ssBreadCrumbsList.Add(bu);
            ssBreadCrumbsList.Add(ss);
            SSDeviceName = subsys.Name;
            // An empty or null description is shown as Localization.default_string.
            SSDeviceDescription = string.IsNullOrEmpty(subsys.Description) ? Localization.default_string : subsys.Description;
            GetSubsystemPropertiesData(subsys);
        }

        /// <summary>
        /// Rebuilds the subsystem pane's single summary row, its attachments (each wrapped in a new
        /// AttachedItem) and its URL list. All three collections are cleared first, so a null
        /// attachment or URL list simply leaves that collection empty.
        /// </summary>
        private void GetSubsystemPropertiesData(Subsystem system)
        {
            ssPropertiesData.Clear();
            GetSSPaneData(system, ssPropertiesData);
            ssAttachedItems.Clear();
            ssUrlList.Clear();
            if (system.AttachmentsList != null)
            {
                foreach (Attachments item in system.AttachmentsList)
                {
                    AttachedItem attachedItem = new AttachedItem(item.FileName, item.FilePath);
                    ssAttachedItems.Add(attachedItem);
                }
            }

            if (system.URLsList != null)
            {
                foreach (URLs item in system.URLsList)
                {
                    ssUrlList.Add(item);
                }
            }
        }

        /// <summary>
        /// Adds one ISO summary row for the subsystem, or delegates to GetSSPaneDataIEC under IEC.
        /// When neither standard is set, nothing is added.
        /// </summary>
        private void GetSSPaneData(Subsystem system, ObservableCollection<object> ssproperties)
        {
            if (!iso)
            {
                if (iec)
                {
                    GetSSPaneDataIEC(system, ssproperties);
                }
                return;
            }
            // Populate Data
            string deviceName = system.Name;
            string cat = GetCatvaluefromEnum(system.EffectiveCategory);
            // MTTFd display is capped at 2500 years for Category 4 and at 100 years for every
            // other category. For example, a Category 3 subsystem with MTTFd 150 shows "100" plus
            // the year unit even though the model holds 150. Below the cap, the rounded MTTFdstr
            // is shown, or Localization.default_string when it is empty.
            float nonlimitmttfd = system.EffectiveCategory == Category.Category4 ? 2500f : 100f;
            string mttfd = (float)system.MTTFd > nonlimitmttfd ? nonlimitmttfd.ToString(CultureInfo.CurrentCulture) + " " + Localization.Timeunit_years :
            !string.IsNullOrEmpty(system.MTTFdstr) ? SCTcommon.Roundoff(system.MTTFdstr, 2) + " " + Localization.Timeunit_years :
            Localization.default_string;
            string avgmttfd = string.Empty;
            // The second MTTFd column shows the uncapped UnlimitMTTFd, but only when MTTFdstr is
            // set. So the 150-year example above shows 100 in one column and 150 in the other.
            if (string.IsNullOrEmpty(system.MTTFdstr))
            {
                avgmttfd = Localization.default_string;
            }
            else
            {
                avgmttfd = SCTcommon.Roundoff(system.UnlimitMTTFd.ToString(), 2) + " " + Localization.Timeunit_years;
            }
            // CCF is suppressed for category B, category 1 and an unset category, and otherwise
            // shows the rounded CCFstr when present.
            string ccf = cat.Equals("B") || cat.Equals("1") || cat.Equals(Localization.default_string) ? Localization.default_string : !string.IsNullOrEmpty(system.CCFstr) ?
                SCTcommon.Roundoff(system.CCFstr, 2) :
            Localization.default_string;
            string pfhd = !string.IsNullOrEmpty(system.PFHdstr) ? system.PFHd.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystem_PFHd_unit :
            Localization.default_string;
            string tmalt = !string.IsNullOrEmpty(system.TMstr) ? SCTcommon.Roundoff(system.TMstr, 2) + " " + Localization.Timeunit_years :
            Localization.default_string;
            string dc = string.Empty;
            // In ByCategory mode DC is shown whenever DCstrISO is set. In the other modes it is
            // also suppressed for category B, category 1 and an unset category, the same rule used
            // for CCF.
            if (system.IsoModeType == (int)ISOModeType.ByCategory)
            {
                dc = !string.IsNullOrEmpty(system.DCstrISO) ? SCTcommon.Roundoff(system.DCstrISO, 2) + " %" : Localization.default_string;
            }
            else
            {
                dc = cat.Equals("B") || cat.Equals("1") || cat.Equals(Localization.default_string) ? Localization.default_string : !string.IsNullOrEmpty(system.DCstrISO) ? SCTcommon.Roundoff(system.DCstrISO, 2) + " %" :
                Localization.default_string;
            }
            // Populate all asset
            string pl = system.PerformanceLevel == PerformanceLevel._ ? Localization.default_string : system.PerformanceLevel.ToString();
            string percentage = Localization.default_string;
            // The percentage is this subsystem's share of the safety function's total PFHd. For
            // example, 2E-8 against 1E-7 gives "20 %". In expert mode it is only computed when the
            // safety function does not use PL directly. A zero total leaves
            // Localization.default_string instead of dividing by zero.
            if (IsExpert)
            {
                if (!currentSF.UtilizePL)
                {
                    if (currentSF.PfhdValue != 0)
                    {
                        percentage = (system.PFHd / currentSF.PfhdValue * 100).ToString("0.##", CultureInfo.CurrentCulture) + " %";
                    }
                }
            }
            else
            {
                if (currentSF.PfhdValue != 0)
                {
                    percentage = (system.PFHd / currentSF.PfhdValue * 100).ToString("0.##", CultureInfo.CurrentCulture) + " %";
                }
            }
            // In Advanced mode, a channel whose elements are all excluded turns both MTTFd columns
            // into Localization.FE. The scan stops at the first such channel, and channels without
            // elements are skipped.
            if (system.IsoModeType == (int)ISOModeType.Advanced)
            {
                if (system.Channels != null && system.Channels.Count > 0)
                {
                    foreach (Channel chan in system.Channels)
                    {
                        if (chan.Elements.Count > 0)
                        {
                            Element ele = chan.Elements.Where(el => el.Mode != (int)ItemModes.ExcludedMode).FirstOrDefault();
                            if (ele == null)
                            {
                                mttfd = Localization.FE;
                                avgmttfd = Localization.FE;
                                break;
                            }
                        }
                    }
                }
            }

            int type = system.IsoModeType;
            // The row shape depends on the mode. SensorCalculator dashes both MTTFd columns and
            // DC, ByCategory dashes only the MTTFd columns, and Simple and Advanced show
            // everything. ByFaultExclusion dashes category, MTTFd, DC and CCF and formats PFHd
            // even when PFHdstr is empty. Any other mode adds no row.
            switch (type)
            {
                case (int)ISOModeType.SensorCalculator:
                    var dataB = new
                    {
                        col1 = " " + system.RunningID + " ", col2 = deviceName, col3 = pl, col4 = cat, col5 = "-",
                        col6 = "-", col7 = tmalt, col8 = pfhd, col9 = "-", col10 = percentage, col11 = ccf
                    };
                    ssproperties.Add(dataB);
                    break;
                case (int)ISOModeType.Simple:
                    var data = new
                    {
                        col1 = " " + system.RunningID + " ", col2 = deviceName, col3 = pl, col4 = cat, col5 = mttfd,
                        col6 = avgmttfd, col7 = tmalt, col8 = pfhd, col9 = dc, col10 = percentage, col11 = ccf
                    };
                    ssproperties.Add(data);
                    break;
                case (int)ISOModeType.Advanced:
                    var dataDetailed = new
                    {
                        col1 = " " + system.RunningID + " ", col2 = deviceName, col3 = pl, col4 = cat, col5 = mttfd,
                        col6 = avgmttfd, col7 = tmalt, col8 = pfhd, col9 = dc, col10 = percentage, col11 = ccf
                    };
                    ssproperties.Add(dataDetailed);
                    break;
                case (int)ISOModeType.ByFaultExclusion:
                    var dummy = new
                    {
                        col1 = " " + system.RunningID + " ",
                        col2 = deviceName,
                        col3 = pl,
                        col4 = "-",
                        col5 = "-",
                        col6 = "-",
                        col7 = tmalt,
                        col8 = system.PFHd.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystem_PFHd_unit,
                        col9 = "-",
                        col10 = percentage,
                        col11 = '-'
                    };
                    ssproperties.Add(dummy);
                    break;
                case (int)ISOModeType.ByCategory:
                    var dataAdvanced = new
                    {
                        col1 = " " + system.RunningID + " ", col2 = deviceName, col3 = pl, col4 = cat, col5 = "-",
                        col6 = "-", col7 = tmalt, col8 = pfhd, col9 = dc, col10 = percentage, col11 = ccf
                    };
                    ssproperties.Add(dataAdvanced);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// IEC counterpart of GetSSPaneData, with twelve columns. It shows SIL, SFF, T1, PFHd, DC,
        /// PFHd share, a value derived from the channel count, CCF and T2. The mode decides whether
        /// the ISO or IEC PFHd and DC values are used.
        /// </summary>
        private void GetSSPaneDataIEC(Subsystem system, ObservableCollection<object> ssproperties)
        {
            // Populate Data
            string deviceName = system.Name;
            string sil = system.SIL != 0 ? ((int)system.SIL).ToString(CultureInfo.CurrentCulture) : Localization.default_string;
            string percentage = Localization.default_string;
            if (currentSF.PfhdValue != 0)
            {
                percentage = (system.PFHd / currentSF.PfhdValue * 100).ToString("0.##", CultureInfo.CurrentCulture) + " %";
            }
            string sff = !string.IsNullOrEmpty(system.SFFstr) ? SCTcommon.Roundoff(system.SFFstr, 2) + " %" : Localization.default_string;
            string pfhd = !string.IsNullOrEmpty(system.PFHdstr) ? system.PFHd.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystem_PFHd_unit :
                Localization.default_string;
            string t1 = !string.IsNullOrEmpty(system.T1str) ? SCTcommon.Roundoff(system.T1str, 2) + " "
                + Localization.Timeunit_years : Localization.default_string;
            // Advanced mode takes DC from the IEC string and every other mode from the ISO string.
            // The unit is appended only when the rounded result is non-empty.
            string dcBasemode = system.IsoModeType == (int)ISOModeType.Advanced ?
                SCTcommon.Roundoff(system.DCstrIEC, 2) : SCTcommon.Roundoff(system.DCstrISO, 2);
            string dc = !string.IsNullOrEmpty(dcBasemode) ? dcBasemode + " %" : Localization.default_string;
            // T2 is converted to hours through GetT2InHrs from the stored value and its unit
            // index. An empty T2str shows a dash instead.
            string t2 = string.IsNullOrEmpty(system.T2str) ? "-" : SCTcommon.GetT2InHrs(system.T2, system.T2Index).ToString(CultureInfo.CurrentCulture) + " " + Localization.Timeunit_hours;
            
            string ccf = !string.IsNullOrEmpty(system.CCFstrIEC) ? SCTcommon.Roundoff(system.CCFstrIEC, 2) + " %" : Localization.default_string;
            // CCF is kept only for two-channel subsystems. The next line maps one channel to "0",
            // two to "1" and any other count to "-".
            ccf = system.ChannelCount == 2 ? ccf : Localization.default_string;
            string chcount = system.ChannelCount == 1 ? "0" : system.ChannelCount == 2 ? "1" : "-";
            int type = system.IsoModeType;
            switch (type)
            {
                case (int)ISOModeType.Simple:
                    var data = new
                    {
                        col1 = " " + system.RunningID + " ",
                        col2 = deviceName,
                        col3 = sil,
                        col4 = sff,
                        col5 = "",
                        col6 = t1,
                        col7 = pfhd,
                        col8 = dc,
                        col9 = percentage,
                        col10 = chcount,
                        col11 = ccf,
                        col12 = t2
                    };
                    ssproperties.Add(data);
                    break;
                case (int)ISOModeType.Advanced:
                    // Advanced mode replaces the share and PFHd with the IEC-specific values and
                    // formats the share with two fixed decimals. For example, 3E-9 against a total
                    // of 1E-8 gives "30.00 %". The same PFHd string fills both col5 and col7.
                    percentage = currentSF.PfhdValue != 0 ? (system.IECPFHd/ currentSF.PfhdValue * 100).ToString("0.00", CultureInfo.CurrentCulture) + " %" : Localization.default_string;
                    pfhd = !string.IsNullOrEmpty(system.IECPFHdstr) ? system.IECPFHd.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.Step3_subsystem_PFHd_unit :
                 Localization.default_string;
                    var dataDetailed = new
                    {
                        col1 = " " + system.RunningID + " ",
                        col2 = deviceName,
                        col3 = sil,
                        col4 = sff,
                        col5 = pfhd,
                        col6 = t1,
                        col7 = pfhd,
                        col8 = dc,
                        col9 = percentage,
                        col10 = chcount,
                        col11 = ccf,
                        col12 = t2
                    };
                    ssproperties.Add(dataDetailed);
                    break;
                // Fault-exclusion rows dash SFF, the col5 value and DC, and show PFHd without a
                // unit. CCF and T2 are filled with the character '-' rather than a string.
                case (int)ISOModeType.ByFaultExclusion:
                    var dummy = new
                    {
                        col1 = " " + system.RunningID + " ",
                        col2 = deviceName,
                        col3 = sil,
                        col4 = "-",
                        col5 = "-",
                        col6 = t1,
                        col7 = system.PFHd.ToString("0.##E0", CultureInfo.CurrentCulture),
                        col8 = "-",
                        col9 = percentage,
                        col10 = chcount,
                        col11 = '-',
                        col12 = '-'
                    };
                    ssproperties.Add(dummy);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Turns a category into its display label. CategoryB gives "B", Category._ gives
        /// Localization.default_string, and every other value gives its underlying number minus
        /// one, so an enum value of 4 is shown as "3".
        /// </summary>
        internal static string GetCatvaluefromEnum(Category categry)
        {
            switch (categry)
            {
                case Category.CategoryB:
                    return "B";
                case Category._:
                    return Localization.default_string;
                default:
                    return ((int)categry - 1).ToString(CultureInfo.InvariantCulture);
            }
        }

        private static void OnEditClicked()
        {
            Notifier.Instance.NotifyChange(EVRIVIKMessages.EditSubsystem, null);           
        }

        /// <summary>
        /// Refreshes the tooltip of every block after a recalculation. Arrows are skipped.
        /// </summary>
        private void UpdateSSToolTip()
        {
            foreach (ViewModelBase ssblk in subSystemsList)
            {
                SSBlockViewModel ssBlkView = ssblk as SSBlockViewModel;
                if (ssBlkView != null)
                {
                    ssBlkView.UpdateToolTip();
                }
            }
        }

        /// <summary>
        /// Lets every block rebuild its own visuals. LanguageChanged uses it to relocalize the
        /// diagram.
        /// </summary>
        private void UpdateSSVisualDetails()
        {
            foreach (ViewModelBase ssblk in subSystemsList)
            {
                SSBlockViewModel ssBlkView = ssblk as SSBlockViewModel;
                if (ssBlkView != null)
                {
                    ssBlkView.UpdateWorkSpace();
                }
            }
        }

        /// <summary>
        /// After a language switch, re-renders the safety function pane (which becomes the active
        /// pane) so its strings come from the new Localization values, then refreshes every block.
        /// </summary>
        internal void LanguageChanged()
        {
            SafetyFunctionBtnHandler();
            UpdateSSVisualDetails();
        }

        /// <summary>
        /// Creates a block for a freshly built subsystem with one channel, an empty state, the
        /// default subsystem header and the subsystem's running ID. The CCF string matches the
        /// active standard. The subsystem is also bound to the project controller's child events.
        /// </summary>
        private SSBlockViewModel NewSSBlock(Subsystem ss)
        {
            SSBlockViewModel block = new SSBlockViewModel()
            {
                Channels = 1,
                Iso = this.iso,
                Iec = this.iec,
                IsExpert = this.isExpert,
                IsEmpty = true,
                Header = Localization.defaultSSname,
                DeviceId = ss.RunningID
            };
            block.SFCCF = iso ? currentSF.CCFstr : currentSF.CCFstrIEC;
            block.SubsystemType = ss.SSType;
            block.Subsystem = ss;
            ProjectController.GetInstance.BindChildEvents(ss);
            return block;
        }


        #region Element Properties
        /// <summary>
        /// Makes the element pane active when the argument is an element block. Anything else,
        /// including null, clears the selected element and leaves the panes as they were. The
        /// breadcrumb has five parts: header, safety function button, "/", subsystem button and "/"
        /// plus the element name, with each name cut to 30 characters.
        /// </summary>
        internal void ElementClicked(object sseblk)
        {
            selSSE = sseblk as SSEBlockViewModel;
            if (selSSE != null)
            {
                updateView = 3;
                SFProperties = Visibility.Collapsed;
                SSProperties = Visibility.Collapsed;
                SseProperties = Visibility.Visible;
                TextBlock tb = new TextBlock();
                tb.Text = Localization.Step3_properties_header;
                tb.VerticalAlignment = VerticalAlignment.Center;
                Button bu = new Button();
                bu.Content = currentSF.DisplayName.Length > 30 ? currentSF.DisplayName.Substring(0, 30) + "..."
                    : currentSF.DisplayName;
                bu.Margin = new Thickness(8, 0, 0, 0);
                bu.Command = SafetyFunctionClicked;
                TextBlock bsep = new TextBlock();
                bsep.Text = "/";
                bsep.VerticalAlignment = VerticalAlignment.Center;

                Button ss = new Button();
                ss.Content = selSSE.CurrentSubSystem.DisplayName.Length > 30 ?
                    selSSE.CurrentSubSystem.DisplayName.Substring(0, 30) + "..."
                    : selSSE.CurrentSubSystem.DisplayName;
                ss.Command = SSClicked;
                TextBlock ssep = new TextBlock();
                ssep.Text = "/" + (selSSE.CurrentElement.DisplayName.Length > 30 ? 
                    selSSE.CurrentElement.DisplayName.Substring(0, 30) + "..."
                    : selSSE.CurrentElement.DisplayName);
                ssep.VerticalAlignment = VerticalAlignment.Center;

                sseBreadCrumbsList.Clear();
                sseBreadCrumbsList.Add(tb);
                sseBreadCrumbsList.Add(bu);
                sseBreadCrumbsList.Add(bsep);
                sseBreadCrumbsList.Add(ss);
                sseBreadCrumbsList.Add(ssep);
                SEDeviceName = string.IsNullOrEmpty(selSSE.CurrentElement.Name) ? Localization.default_string : selSSE.CurrentElement.Name;
                SEDeviceDescription = string.IsNullOrEmpty(selSSE.CurrentElement.Description) ? Localization.default_string : selSSE.CurrentElement.Description;
                GetSSEPropertiesData();
            }
        }
        private void SubSystemClicked()
        {
            // Works only while an element is selected, because the subsystem is taken from that
            // element block.
            if(selSSE!=null )
            {
                this.SubsystemSelected(selSSE.CurrentSubSystem);
            }
        }

        /// <summary>
        /// Rebuilds the element pane's single row and its attachments and URLs from the selected
        /// element. The row's columns depend on the standard and on the element mode. The RDF and
        /// T1 strings are shared by both standards, and an unknown mode adds no row.
        /// </summary>
        private void GetSSEPropertiesData()
        {
            if (selSSE != null)
            {
                string rdf = !string.IsNullOrEmpty(selSSE.CurrentElement.RDFStr) ? SCTcommon.Roundoff(selSSE.CurrentElement.RDFStr, 2) + " %" : Localization.default_string;
                // DC is rounded and given a percent sign with no empty check, unlike the
                // neighbouring values.
                string dc = SCTcommon.Roundoff(selSSE.CurrentElement.DCStr, 2) + " %";
                string t1 = !string.IsNullOrEmpty(selSSE.CurrentElement.T1str) ? SCTcommon.Roundoff(selSSE.CurrentElement.T1str, 2)
                    + " " + Localization.Timeunit_years : Localization.default_string;
                sePropertiesData.Clear();
                if (iso)
                {
                    string mttf = !string.IsNullOrEmpty(selSSE.CurrentElement.MTTFStr) ? SCTcommon.Roundoff(selSSE.CurrentElement.MTTFStr, 2)
                         + " " + Localization.Timeunit_years : Localization.default_string;
                    string avgmttf = !string.IsNullOrEmpty(selSSE.CurrentElement.MTTFdStr) ? SCTcommon.Roundoff(selSSE.CurrentElement.MTTFdStr, 2)
                         + " " + Localization.Timeunit_years : Localization.default_string;
                    // In ISO mode a non-wearing element fills RDF, MTTF, MTTFd, DC and T1. A
                    // calculated element also fills B10, B10d, operations per year and T10d. An
                    // excluded element shows only Localization.FE in col3 and T1.
                    switch(selSSE.CurrentElement.Mode)
                    {
                        case (int)ItemModes.NonWearing:
                    var data = new //ESEDataEn954
                    {
                        col1 = rdf,
                        col2 = mttf,
                        col3 = avgmttf,
                        col4 = dc,
                        col5 = t1,
                        col6 = Localization.default_string,
                        col7 = Localization.default_string,
                        col8 = Localization.default_string,
                        col9 = Localization.default_string
                    };
                    sePropertiesData.Add(data);
                            break;
                        case (int)ItemModes.Calculated:
                            string B10 = !string.IsNullOrEmpty(selSSE.CurrentElement.B10Str) ? SCTcommon.Roundoff(selSSE.CurrentElement.B10Str, 2)
                         + " " + Localization.SubsystemElement_B10d_unit : Localization.default_string;
                            string B10d = !string.IsNullOrEmpty(selSSE.CurrentElement.B10dStr) ? SCTcommon.Roundoff(selSSE.CurrentElement.B10dStr, 2)
                 + " " + Localization.SubsystemElement_B10d_unit : Localization.default_string;
                            // The operations count is converted to a per-year figure by
                            // GetNOPInYrs using the element's unit, then given an " o/" and year
                            // suffix.
                            string noOfOperations = !string.IsNullOrEmpty(selSSE.CurrentElement.NOPstr) ? SCTcommon.GetNOPInYrs(selSSE.CurrentElement.NOPstr,
                                            selSSE.CurrentElement.OperationsUnit) + " o/" + Localization.Timeunit_year : Localization.default_string;
                            string t10d = !string.IsNullOrEmpty(selSSE.CurrentElement.T10dstr) ? SCTcommon.Roundoff(selSSE.CurrentElement.T10dstr, 2) + " " + Localization.Timeunit_years : Localization.default_string;
                            var dataB10 = new //ESEDataEn954
                            {
                                col1 = rdf,
                                col2 = mttf,
                                col3 = avgmttf,
                                col4 = dc,
                                col5 = t1,
                                col6 = B10,
                                col7 = B10d,
                                col8 = noOfOperations,
                                col9 = t10d
                            };
                            sePropertiesData.Add(dataB10);
                            break;
                        case (int)ItemModes.ExcludedMode:
                            var dataFE = new //ESEDataEn954
                            {
                                col1 = Localization.default_string,
                                col2 = Localization.default_string,
                                col3 = Localization.FE,
                                col4 = Localization.default_string,
                                col5 = t1,
                                col6 = Localization.default_string,
                                col7 = Localization.default_string,
                                col8 = Localization.default_string,
                                col9 = Localization.default_string
                            };
                            sePropertiesData.Add(dataFE);
                            break;
                        default:
                            break;
                    }
                }
                else if (iec)
                {
                    // IEC rows swap the MTTF columns for lambda and lambda-D in "0.##E0" notation
                    // and add SFF in col8, giving ten columns.
                    string lambda = !string.IsNullOrEmpty(selSSE.CurrentElement.LambdaStr) ? selSSE.CurrentElement.Lambda.ToString("0.##E0", CultureInfo.CurrentCulture) + " " + Localization.SubsystemElement_lambda_unit : Localization.default_string;
                    string lambdad = !string.IsNullOrEmpty(selSSE.CurrentElement.LambdaDStr) ? selSSE.CurrentElement.LambdaD.ToString("0.##E0", CultureInfo.CurrentCulture)
                         + " " + Localization.SubsystemElement_lambda_unit : Localization.default_string;
                    string sff = !string.IsNullOrEmpty(selSSE.CurrentElement.SFFstr) ? SCTcommon.Roundoff(selSSE.CurrentElement.SFFstr, 2) + " %" : Localization.default_string;
                    switch (selSSE.CurrentElement.Mode)
                    {
                        case (int)ItemModes.NonWearing:
                            var data = new //ESEDataEn954
                            {
                                col1 = rdf,
                                col2 = lambda,
                                col3 = lambdad,
                                col4 = dc,
                                col5 = t1,
                                col6 = Localization.default_string,
                                col7 = Localization.default_string,
                                col8 = sff,
                                col9 = Localization.default_string,
                                col10 = Localization.default_string
                            };
                            sePropertiesData.Add(data);
                            break;
                        case (int)ItemModes.Calculated:
                            string B10 = !string.IsNullOrEmpty(selSSE.CurrentElement.B10Str) ? SCTcommon.Roundoff(selSSE.CurrentElement.B10Str, 2)
                         + " " + Localization.SubsystemElement_B10d_unit : Localization.default_string;
                            string B10d = !string.IsNullOrEmpty(selSSE.CurrentElement.B10dStr) ? SCTcommon.Roundoff(selSSE.CurrentElement.B10dStr, 2)
                 + " " + Localization.SubsystemElement_B10d_unit : Localization.default_string;
                            string noOfOperations = !string.IsNullOrEmpty(selSSE.CurrentElement.NOPstr) ? SCTcommon.GetNOPInYrs(selSSE.CurrentElement.NOPstr, selSSE.CurrentElement.OperationsUnit) + " o/" + Localization.Timeunit_year
                                : Localization.default_string;
                            string t10d = !string.IsNullOrEmpty(selSSE.CurrentElement.T10dstr) ? SCTcommon.Roundoff(selSSE.CurrentElement.T10dstr, 2) + " " +
                                Localization.Timeunit_years : Localization.default_string;
                            var dataB10 = new //ESEDataEn954
                            {
                                col1 = rdf,
                                col2 = lambda,
                                col3 = lambdad,
                                col4 = dc,
                                col5 = t1,
                                col6 = B10,
                                col7 = B10d,
                                col9 = noOfOperations,
                                col8 = sff,
                                col10 = t10d
                            };
                            sePropertiesData.Add(dataB10);
                            break;
                        case (int)ItemModes.ExcludedMode:
                            var dataFE = new //ESEDataEn954
                            {
                                col1 = Localization.default_string,
                                col2 = Localization.default_string,
                                col3 = Localization.FE,
                                col4 = Localization.default_string,
                                col5 = t1,
                                col6 = Localization.default_string,
                                col7 = Localization.default_string,
                                col8 = Localization.default_string,
                                col9 = Localization.default_string,
                                col10 = Localization.default_string
                            };
                            sePropertiesData.Add(dataFE);
                            break;
                        default:
                            break;
                    }
                }

                // Attachments are wrapped in new AttachedItem objects and URLs are added as the
                // same objects. Null lists leave the cleared collections empty.
                seAttachedItems.Clear();
                seUrlList.Clear();
                if (selSSE.CurrentElement.AttachmentsList != null)
                {
                    foreach (Attachments item in selSSE.CurrentElement.AttachmentsList)
                    {
                        AttachedItem attachedItem = new AttachedItem(item.FileName, item.FilePath);
                        seAttachedItems.Add(attachedItem);
                    }
                }

                if (selSSE.CurrentElement.URLsList != null)
                {
                    foreach (URLs item in selSSE.CurrentElement.URLsList)
                    {
                        seUrlList.Add(item);
                    }
                }
            }
        }

        private void EditElement()
        {
            if (selSSE != null)
            {
                selSSE.EditSSElement();            
            }
        }
        #endregion
        
        /// <summary>
        /// Rebuilds whichever pane is active after a model change. For the subsystem pane with no
        /// argument, the subsystem is looked up by the remembered display name, and the first match
        /// wins. If nothing matches, the pane is left as is. An element block argument resolves to
        /// its subsystem.
        /// </summary>
        internal void UpdateProperties(object obj)
        {            
            if(updateView==1)
            {
                SafetyFunctionBtnHandler();                
            }
            else if(updateView == 2)
            {
                if (obj == null && !string.IsNullOrEmpty(subsysname))
                {
                    obj = currentSF.Subsystems.Where(ssobj => ssobj.DisplayName.Equals(subsysname)).FirstOrDefault();
                }
                Subsystem subsys = obj as Subsystem;
                if (subsys == null)
                {
                    SSEBlockViewModel sse = obj as SSEBlockViewModel;
                    if (sse != null)
                    {
                        subsys = sse.CurrentSubSystem;
                        SubsystemSelected(subsys);
                    }
                }
                else
                {
                    SubsystemSelected(subsys);
                }
            }
            else if (updateView == 3)
            {
                // In the element pane, a Subsystem argument switches to that subsystem's pane. Any
                // other argument goes to ElementClicked, which redisplays it if it is an element
                // block and otherwise only clears the selection.
                Subsystem subsys = obj as Subsystem;
                if (subsys == null)
                    ElementClicked(obj);
                else
                {
                    SubsystemSelected(subsys);
                }
            }
        }

        /// <summary>
        /// Tears the step down. Each block and arrow unregisters its own messages, then the six
        /// handlers of this view model are removed. Collections are cleared and set to null, and
        /// the command, string and selection fields are set to null. After this, the string
        /// property setters throw, and anything reading currentSF fails.
        /// </summary>
        public void UnregisterMessages()
        {
            if (subSystemsList != null)
            {
                foreach (ViewModelBase ssblk in subSystemsList)
                {
                    SSBlockViewModel ssBlkView = ssblk as SSBlockViewModel;
                    if (ssBlkView != null)
                    {
                        ssBlkView.UnregisterMessages();
                    }
                    else
                    {
                        SSArrowViewModel ssArrowViewModel = ssblk as SSArrowViewModel;
                        if (ssArrowViewModel != null)
                        {
                            ssArrowViewModel.UnregisterMessages();
                        }
                    }
                }               
            }
            // Every Unregister passes the stored delegate that was registered for the same
            // message, which is why those delegates live in fields.
            Notifier.Instance.Unregister(EVRIVIKMessages.IsExpertMode,disSLA);
            Notifier.Instance.Unregister(EVRIVIKMessages.SSPasteEnabled, disPasteEnabled);
            Notifier.Instance.Unregister(EVRIVIKMessages.AddSubSystemToSF, actADDSS);
            Notifier.Instance.Unregister(EVRIVIKMessages.PasteSubSystemtoSF, actPasteSS);
            Notifier.Instance.Unregister(EVRIVIKMessages.DeleteSubSystemFromSF, actDeleteSS);
            Notifier.Instance.Unregister(EVRIVIKMessages.UpdateSubSystemToSF, actUpdateSS);
            if (ssBreadCrumbsList != null)
            {
                ssBreadCrumbsList.Clear();
                ssBreadCrumbsList = null;
            }

            if (sseBreadCrumbsList != null)
            {
                sseBreadCrumbsList.Clear();
                sseBreadCrumbsList = null;
            }
            if (sfisoDataItems != null)
            {
                sfisoDataItems.Clear();
                sfisoDataItems = null;
            }
            if (sfiecDataItems != null)
            {
                sfiecDataItems.Clear();
                sfiecDataItems = null;
            }
            if (ssPropertiesData != null)
            {
                ssPropertiesData.Clear();
                ssPropertiesData = null;
            }
            if (sePropertiesData != null)
            {
                sePropertiesData.Clear();
                sePropertiesData = null;
            }
            safetyFunctionClicked = null;
            ssDeviceName = null;
            ssDeviceDesc = null;
            seDeviceName = null;
            seDeviceDesc = null;
            editSubSystem = null;
            editSSElement = null;
            if (ssAttachedItems != null)
            {
                ssAttachedItems.Clear();
                ssAttachedItems = null;
            }
            if (ssUrlList != null)
            {
                ssUrlList.Clear();
                ssUrlList = null;
            }
            if (seAttachedItems != null)
            {
                seAttachedItems.Clear();
                seAttachedItems = null;
            }
            if (seUrlList != null)
            {
                seUrlList.Clear();
                seUrlList = null;
            }
            targetSIL = null;
            currentSIL = null;
            targetPL = null;
            currentPL = null;
            selSSE = null;
            ssClicked = null;
            subsysname = null;
            currentSF = null;
        }
        #endregion
    }
}
