/*
 * A checkable filter option: toggling it updates bindings, and for the name and product-code
 * options also sends a filter-option message through the shared notifier.
 */
using System;

using EVRIVIK.Library.Model;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Utilities;


namespace EVRIVIK.Library.ViewModel
{
    public class LibraryFilterOptionViewModel: ViewModelBase
    {
        public string Option { get; set; }

        private bool isChecked;
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");

                    // Other options change only their own state; Option must be set before
                    // IsChecked changes, since Equals on null throws.
                    if (Option.Equals(Localization.LIB_Name) || Option.Equals(Localization.LIB_ProductCode))
                    {
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.FilterOption, null);
                    }

                }
            }
        }
    }
}
