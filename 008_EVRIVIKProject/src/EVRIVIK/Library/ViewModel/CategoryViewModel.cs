/*
 * Keeps one category node's state: name, check state, a subgroup list and an expanded flag that is
 * reported to bindings and broadcast through the shared notifier.
 */
using System.Collections.ObjectModel;

using EVRIVIK.Library.Model;
using EVRIVIK.Project.ViewModel;

namespace EVRIVIK.Library.ViewModel
{
    public class CategoryViewModel : ViewModelBase
    {
       
        private bool isChecked;
        private bool expanded;
        private ObservableCollection<SubgroupViewModel> vmSubgroup;
        
        public string Name { get; set; }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        public ObservableCollection<SubgroupViewModel> Groups
        {
            get
            {
                // Created on first read, so Groups is never null and callers can add to it
                // directly.
                if(vmSubgroup == null)
                {
                    vmSubgroup = new ObservableCollection<SubgroupViewModel>();
                }
                return vmSubgroup;
            }
        }

        public bool IsTreeExpanded
        {
            get { return expanded; }
            set
            {
                // Only an actual change raises events, so reassigning the same value sends
                // nothing.
                if (expanded != value)
                {
                    expanded = value;
                    OnPropertyChanged("IsTreeExpanded");
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.LibTreecollapseExpand, this);
                }
            }
        }

        /// <summary>
        /// Changes the field silently, with no PropertyChanged or notifier message, so bound views
        /// keep the old value until a later notification.
        /// </summary>
        public void SetNodeState(bool state)
        {
            this.expanded = state;
        }

        /// <summary>
        /// Refreshes bindings but, unlike the IsTreeExpanded setter, sends no notifier message.
        /// </summary>
        public void SetNodeStateandUpdate(bool state)
        {
            this.expanded = state;
            OnPropertyChanged("IsTreeExpanded");
        }
    }
}
