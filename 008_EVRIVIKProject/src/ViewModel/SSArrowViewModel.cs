/*
 * Backs one arrow slot where a subsystem can be added or pasted. Both commands pack a device and
 * this view model into a DiagSlotButtonData and publish it through the Notifier singleton as
 * DeviceDraggedOnArrow, leaving the insertion to whoever subscribes. PasteEnabled starts from the
 * shared clipboard marker and is then updated by SSPasteEnabled messages, which the constructor
 * subscribes to. UnregisterMessages removes that subscription and drops the cached commands.
 */
using System;
using System.Windows;
using System.Windows.Input;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.View;
using EVRIVIK.Model;
using EVRIVIK.Library.Model;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// This is the ViewModel class for Subsystem Arrow
    /// </summary>
    public class SSArrowViewModel : ViewModelBase
    {
        #region Fields
        private RelayCommand addNewSubsystemClicked = null;
        private RelayCommand pasteSubsystemClicked = null;
        /// <summary>
        /// Read once, when the instance is created; after that only SSPasteEnabled messages change
        /// it.
        /// </summary>
        private bool pasteEnabled = MainViewModel.clipboardObj.Equals("SS");
        private int buttonHeight = 80;
        private Visibility gridVisible;
        /// <summary>
        /// Kept in a field so the same delegate given to Register can be handed back to Unregister.
        /// </summary>
        private Action<object> sspaste;
        #endregion // Fields

        #region Properties        

        /// <summary>
        /// This property gets/sets the value of button's height.
        /// </summary>
        public int ButtonHeight
        {
            get
            {
                return buttonHeight;
            }
            set
            {
                // Change notification is raised only when the value actually differs, so repeated
                // assignments of the same height cause no binding update.
                if (buttonHeight != value)
                {
                    buttonHeight = value;
                    OnPropertyChanged("ButtonHeight");
                }
            }
        }

        public Visibility GridVisible
        {
            get
            {
                return gridVisible;
            }
            set
            {
                if (gridVisible != value)
                {
                    gridVisible = value;
                    OnPropertyChanged("GridVisible");
                }
            }
        }

        /// <summary>
        /// Gets/Sets the value based on which paste enabling or disabling is decided.
        /// </summary>
        public Boolean PasteEnabled
        {
            get
            {
                return pasteEnabled;
            }
            set
            {
                if (pasteEnabled != value)
                {
                    pasteEnabled = value;
                    OnPropertyChanged("PasteEnabled");
                }
            }
        }
        #endregion // Properties

        #region ICommand Members        

        /// <summary>
        /// This property gets called when "Add New Device/Subsystem" option is clicked.
        /// Handles the event.
        /// </summary>
        public ICommand AddNewSubsystemClicked
        {
            get
            {
                if (addNewSubsystemClicked == null)
                {
                    // Created lazily on first access and then reused; it passes a null device, so
                    // subscribers get a DiagSlotButtonData whose CurrentDevice is null.
                    addNewSubsystemClicked = new RelayCommand(param => AddSubsystem(null));
                }

                return addNewSubsystemClicked;
            }
        }

        /// <summary>
        /// To Paste the copied Subsystem.
        /// </summary>
        public ICommand PasteSubsystemClicked
        {
            get
            {
                if (pasteSubsystemClicked == null)
                {
                    pasteSubsystemClicked = new RelayCommand(param => PasteSubsystem());
                }

                return pasteSubsystemClicked;
            }
        }

        #endregion // ICommand Members

        #region Methods        

        /// <summary>
        /// Notifies that a subsystem is to be added at this arrow.
        /// </summary>
        public void AddSubsystem(Device device)
        {
            // The arrow reference lets the subscriber know which slot the device belongs to.
            DiagSlotButtonData buttonData = new DiagSlotButtonData();

            buttonData.CurrentDevice = device;
            buttonData.ArrowVM = this;

            Notifier.Instance.NotifyChange(EVRIVIKMessages.DeviceDraggedOnArrow, buttonData);
        }

        public void PasteSubsystem()
        {
            //Deserialize all the Objects stored in clipboard as string
            Subsystem subsystem = ProjectTreeViewModel.DeserializeObjectsfromClipboard<Subsystem>();
            // If deserialization returns null, nothing is published and the paste does nothing.
            if (subsystem != null)
            {
                DiagSlotButtonData buttonData = new DiagSlotButtonData();
                buttonData.CurrentDevice = subsystem;
                buttonData.ArrowVM = this;

                // Reuses the add message, so a pasted subsystem goes through the same handling as
                // a device dropped on the arrow.
                Notifier.Instance.NotifyChange(EVRIVIKMessages.DeviceDraggedOnArrow, buttonData);

                // A second, general notification with no payload follows the paste.
                Notifier.Instance.NotifyChange(EVRIVIKMessages.Notifications, null);
            }            

        }

        public void UnregisterMessages()
        {
            Notifier.Instance.Unregister(EVRIVIKMessages.SSPasteEnabled, sspaste);
            // After this, the next getter access builds new RelayCommand instances.
            addNewSubsystemClicked = null;
            pasteSubsystemClicked = null;
         }
        #endregion // Methods


        #region Constructor
        public SSArrowViewModel()
        {            
            // The message payload must be a boolean; any other type makes the cast throw.
            sspaste = o => { PasteEnabled = (bool)o; };
            Notifier.Instance.Register(sspaste, EVRIVIKMessages.SSPasteEnabled, true);
        }
        #endregion //Constructor


    }
}
