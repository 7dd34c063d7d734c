/*
 * Builds report data for the current project. It makes one Step3ViewModel per safety function
 * whose ID falls in a given range, collects them in Step3VMS, and renumbers each function's
 * subsystems. DrawImages then invokes every subsystem block's callback, and Unregister unregisters
 * each view model's messages and empties its subsystem list.
 */
using EVRIVIK.Model;
using System.Collections.ObjectModel;
using System;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.ViewModel
{
    public class ReportImage : ViewModelBase
    {
        #region FIelds
        /// <summary>
        /// Created in the constructor and exposed as Step3Design; it is never added to Step3VMS.
        /// </summary>
        private Step3ViewModel s3vm;
        private ObservableCollection<ViewModelBase> step3VMS ;
        private EVRIVIK.Controller.ProjectController controller = EVRIVIK.Controller.ProjectController.GetInstance;
        #endregion FIelds
        public ReportImage(int startsf, int endsf)
        {
            // A failure while building is logged and leaves a partial or empty list.
            try
            {
                s3vm = new Step3ViewModel();
                EVRIVIK.Model.Project prj = controller.CurrentProject;
                foreach (Zone zone in prj.Zones)
                {
                    foreach (SafetyFunction sf in zone.SafetyFunctions)
                    {
                        // The start is exclusive and the end inclusive: startsf 2 and endsf 5
                        // select IDs 3, 4 and 5.
                        if (sf.ID.SFID > startsf && sf.ID.SFID <= endsf)
                        {

                            int i = 1;
                            Step3ViewModel smodel = new Step3ViewModel();
                            smodel.CurrentSafetyFunction = sf;
                            // Iso is set only for ISO13849_1; any other standard sets Iec.
                            smodel.Iso = (prj.ProjectStandard == Utilities.Standard.ISO13849_1) ? true : false;
                            smodel.Iec = (prj.ProjectStandard == Utilities.Standard.ISO13849_1) ? false : true;
                            smodel.IsExpert = prj.IsExpertMode;
                            Step3VMS.Add(smodel);
                            // Subsystems are renumbered 1..n under this function's ID and
                            // re-parented to it, which changes the project model itself. Since i
                            // ends at n+1, "i > 1" means at least one subsystem exists.
                            foreach (Subsystem ss in sf.Subsystems)
                            {
                                ss.ID = new ItemID(sf.ID.SFID, i);
                                ss.OwningContainer = sf;
                                i++;
                            }
                            if (i > 1) smodel.AddExistingSubsystem(true, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(ex.StackTrace, ex.Message);
            }
        }

        public Step3ViewModel Step3Design
        {
            get { return s3vm; }
        }
        

        #region Properties
        /// <summary>
        /// Created on first read, so it is never null.
        /// </summary>
        public ObservableCollection<ViewModelBase> Step3VMS
        {
            get
            {
                if (step3VMS == null)
                {
                    step3VMS = new ObservableCollection<ViewModelBase>();
                }
                return step3VMS;
            }
        }

        /// <summary>
        /// Raises the change notification so bindings read the collection again.
        /// </summary>
        public void Update()
        {
            OnPropertyChanged("Step3VMS");
        }

        #endregion Properties

        #region Methods
        public void DrawImages()
        {
            // Reads through the property, so an empty list is created if none exists yet.
            foreach (Step3ViewModel step3VM in Step3VMS)
            {
                foreach (ViewModelBase item in step3VM.SubsystemsList)
                {
                    // Entries that are not SSBlockViewModel, or that have no callback, are
                    // skipped; each callback gets null.
                    SSBlockViewModel ss = item as SSBlockViewModel;
                    if (ss != null)
                    {
                        if (ss.Callback != null)
                            ss.Callback(null);
                    }
                }
            }
        }

        /// <summary>
        /// Both steps run for each view model, and the collection itself is kept.
        /// </summary>
        public void Unregister()
        {
            foreach (Step3ViewModel step3VM in Step3VMS)
            {
                 step3VM.UnregisterMessages();

                 step3VM.SubsystemsList.Clear();
            }
           
        }
        #endregion Methods
    }
}
