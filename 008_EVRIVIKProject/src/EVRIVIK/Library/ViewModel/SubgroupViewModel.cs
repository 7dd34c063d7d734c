/*
 * Holds a library subgroup's name, ID, device list and expansion flag for binding to a tree node.
 * Setting IsTreeExpanded raises a property change and posts a Notifier message,
 * SetNodeStateandUpdate raises only the property change, and SetNodeState changes the flag
 * silently.
 */
using System.Collections.ObjectModel;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Library.Model;


namespace EVRIVIK.Library.ViewModel
{
    /// <summary>
    /// ViewModel for subgroup entries
    /// </summary>
    public class SubgroupViewModel : ViewModelBase
    {
        /// <summary>
        /// private field for binding of IsTreeExpanded property
        /// </summary>
        private bool expanded;

        public string Name { get; set; }
        public int ID { get; set; }
        private ObservableCollection<Device> devices;

        public ObservableCollection<Device> Devices
        {
            get
            {
                // Created on first read, so Devices never returns null and every read shares one
                // collection.
                if (devices == null)
                    devices = new ObservableCollection<Device>();
                return this.devices;
            }
        }

        /// <summary>
        /// True to expand the Group Node in the Library.
        /// </summary>
        public bool IsTreeExpanded
        {
            get { return expanded; }
            set
            {
                // Skipping equal values avoids repeated change events and Notifier messages.
                if (expanded != value)
                {
                    expanded = value;
                    this.OnPropertyChanged("IsTreeExpanded");
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.LibTreecollapseExpand, this);
                }
            }
        }
        public void SetNodeState(bool state)
        {
            // No event is raised, so bound views keep the old state until IsTreeExpanded is
            // notified.
            expanded = state;
        }

        public void SetNodeStateandUpdate(bool state)
        {
            expanded = state;
            this.OnPropertyChanged("IsTreeExpanded");
        }
    }
}
