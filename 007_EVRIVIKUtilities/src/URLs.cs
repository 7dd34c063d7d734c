/*
 * Holds one URL string and raises PropertyChanged when it changes, so bound views can refresh.
 * Null, empty and a lone backspace character are all stored as empty.
 */
using System.ComponentModel;

namespace EVRIVIK.Utilities
{
    public class URLs : INotifyPropertyChanged
    {
        #region Fields

        private string url = string.Empty;

        #endregion Fields

        #region Properties

        public string URL
        {
            get { return url; }
            set
            {
                if (!url.Equals(value))
                {
                    url = string.IsNullOrEmpty(value) || value.Equals("\b") ? string.Empty : value;
                    OnPropertyChanged("URL");
                }
            }
        }

        #endregion Properties

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps an unsubscribe on another thread from nulling
            // it between the check and the call.
            var pch = PropertyChanged;
            if (pch != null)
                pch(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Events
    }
}
