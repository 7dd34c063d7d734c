/*
 * View model for the licence activation window. The user picks online or offline activation, with
 * online as the default, then either activates or starts a trial. Both paths change and save the
 * shared Licence passed to the constructor, and they report the outcome through the Close
 * delegate. The owner must assign Close before any command runs, since it is invoked without a
 * null check.
 */
using EVRIVIK.Project.Common;
using EVRIVIK.Project.License;
using EVRIVIK.Project.View;
using EVRIVIK.Utilities;
using System;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace EVRIVIK.Project.ViewModel
{
    internal class LicenseActivationModeVM : ViewModelBase
    {
        #region data members

        /// <summary>
        /// Must be non-null: both the activation and the trial paths write to it and save it.
        /// </summary>
        Licence _licence = null;
        ActivationModes _activationMode;
        RelayCommand _activateClicked;
        RelayCommand _trialBtnClicked;

        #endregion data members

        public LicenseActivationModeVM(Licence licence)
        {
            _licence = licence;
            _activationMode = ActivationModes.online;
        }

        public ActivationModes ActivationMode
        {
            get { return _activationMode; }
            set
            {
                if (_activationMode != value)
                {
                    _activationMode = value;
                    OnPropertyChanged("ActivationMode");
                }
            }
        }

        /// <summary>
        /// Created on first read and reused after that; the command parameter is ignored.
        /// </summary>
        public ICommand ActivateClicked
        {
            get
            {
                if (_activateClicked == null)
                    _activateClicked = new RelayCommand((param) => this.Activate());
                return _activateClicked;
            }
        }

        /// <summary>
        /// If TrialActivate throws, the window stays open; otherwise Close gets its result, so an
        /// expired trial still closes the window, with false.
        /// </summary>
        public ICommand TrialBtnClicked
        {
            get
            {
                if (_trialBtnClicked == null)
                    _trialBtnClicked = new RelayCommand((param) => {
                        //try activate
                        bool success = false;
                        try {
                            success = TrialActivate();
                        }
                        catch (Exception) {
                            return;
                        }
                        //close window
                        Close.Invoke(success);
                        
                    });
                return _trialBtnClicked;
            }
        }

        #region helper methods

        /// <summary>
        /// In online mode a non-empty key is stored, FirstTime is cleared, InstallTime is set to
        /// now in ticks, the licence is saved and Close gets true; an empty key returns without
        /// closing. Offline mode closes only when the dialog returns true. Exceptions from either
        /// path are caught here and leave the window open.
        /// </summary>
        private void Activate()
        {
            bool success = false;
            try
            {
                if (_activationMode==ActivationModes.online)
                {
                    string appkey = ActivateOnline();
                    if (!String.IsNullOrEmpty(appkey))
                    {
                        _licence.Key = appkey;
                        _licence.FirstTime = false;
                        _licence.InstallTime = DateTime.Now.Ticks;
                        _licence.Save();
                        Close.Invoke(true);
                    }
                    return;
                }
                else
                {
                    OfflineLicenseValidationDialog dlg = new OfflineLicenseValidationDialog();
                    bool? valid = dlg.ShowDialog();
                    if (valid.HasValue)
                        success = valid.Value;
                }

                if (success)
                {
                    Close.Invoke(true);
                }

            }
            catch (LicenseRegistrationException ex)
            {
                String error = ex.Message;
            }
            catch (Exception exce)
            {
                String error = exce.Message;
            }
        }

        /// <summary>
        /// An InstallTime of 0 is taken as "trial never started": it is set to now and saved, so
        /// the trial counts from the first trial click. Elapsed time is now minus InstallTime,
        /// compared against the trial length.
        /// </summary>
        private bool TrialActivate()
        {
            long iCurrentTime = _licence.InstallTime;
            long iNow = System.DateTime.Now.Ticks;
            // DateTime ticks are 100 ns each, so 30 days × 86,400 s × 10,000,000 gives
            // 25,920,000,000,000.
            long iTime = 25920000000000; //30 days Trial Period
            long iCTime = DateTime.Now.Ticks;

            if (_licence.InstallTime == 0)
            {
                _licence.InstallTime = iCTime;
                _licence.Save();
                iNow = iCTime;
                iCurrentTime = iCTime;                
            }

            if (iNow - iCurrentTime <= iTime)
            {
                _licence.FirstTime = true;
                _licence.Save();
                // This reduces to InstallTime plus the trial length. For a trial started 10 days
                // ago, the expiry is 20 days from now.
                long iExpireTime = iNow + ((iTime) - (iNow - iCurrentTime));
                DateTime expTime = new DateTime(iExpireTime);

                StringBuilder sb = new StringBuilder();
                sb.AppendLine(Localization.EvaluationPeriod_Active);
                sb.Append(Localization.Expiration);
                sb.Append(" {0}.");
                MessageBox.Show(string.Format(sb.ToString(), expTime.ToShortDateString()), Localization.Caption);
                return true;
            }
            else if((iNow - iCurrentTime) > iTime)
            {
                _licence.FirstTime = true;
                _licence.Save();

                StringBuilder sb = new StringBuilder();
                sb.AppendLine(Localization.Evaluation_Expired);
                sb.Append(Localization.Contact_DRAVEVIO);
                MessageBox.Show(sb.ToString(), Localization.Caption);
                return false;
            }
            else
            {
                _licence.FirstTime = true;
                _licence.Save();
                MessageBox.Show(Localization.Lic_Failed, Localization.Caption);
                return false;
            }
        }

        /// <summary>
        /// An empty dialog result throws the cancellation message, which Activate catches. The
        /// result field is passed by ref to the registration window, so the later checks and the
        /// return value read the field as it stands after that constructor. A failed registration
        /// throws with the key attached.
        /// </summary>
        private static string ActivateOnline()
        {
            ActivationDialog activationDlg = new ActivationDialog();
            activationDlg.Title = "Product activation";
            activationDlg.ShowDialog();
            //result should be exception or validated appkey

            if (string.IsNullOrEmpty(activationDlg.result))
                throw new Exception(Localization.License_Activation_Cancelled);

            // register product in the DRAVEVIO web services
            ActivationWeb regServiceWebApp = new ActivationWeb(ref activationDlg.result);
            regServiceWebApp.Title = "Product Registration";

            regServiceWebApp.ShowDialog();

            if (!regServiceWebApp.IsRegistered())
                throw new LicenseRegistrationException(Localization.Registration_Failed, activationDlg.result);

            return activationDlg.result;
        }

        /// <summary>
        /// Called with true when activation succeeded or the trial is still running.
        /// </summary>
        public Action<bool> Close;

        #endregion helper methods
    }
}
