namespace EVRIVIK.Project.ViewModel
{
    using System.ComponentModel;

    /// <summary>
    /// View Model Base
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Event notification for subscribing the notification changed for property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #region Methods

        /// <summary>
        /// Method Called when PropertyChanged event is raised
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that a listener detaching between the null check
            // and the call cannot leave a null delegate.
            PropertyChangedEventHandler changeEvent = PropertyChanged;
            if (changeEvent != null)
            {
                PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(propertyName);
                changeEvent(this, eventArgs);
            }
        }

        /// <summary>
        /// PropertyChangedEvent to dispose the class
        /// </summary>
        public virtual void Dispose()
        {
            // This drops every subscriber so that bound views no longer keep this object alive
            // through the event. It does not implement IDisposable.
            PropertyChanged = null;
        }

        /// <summary>
        /// Update work space occurred
        /// </summary>
        public virtual void UpdateWorkSpace()
        {
        }
        #endregion
    }
}
