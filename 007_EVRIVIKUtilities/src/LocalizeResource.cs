/*
 * Binding source for a single resource key. Each read of TranslateResValue asks the
 * ResourceTranslateManager singleton afresh, so the result follows the current translator and
 * culture. The constructor subscribes through ResourceWeakEventManager, so LanguageChanged reaches
 * this object without the singleton holding a strong reference to it. On each change it raises
 * PropertyChanged for TranslateResValue, and WPF bindings then read the property again. Only an
 * explicit Dispose removes the subscription.
 */
using System;
using System.Resources;
using System.Windows;
using System.ComponentModel;

namespace EVRIVIK.Utilities
{
    public class LocalizeResource : INotifyPropertyChanged, IWeakEventListener, IDisposable
    {
        private string resourceKey;

        public static LocalizeResource localresource;

        public LocalizeResource(string resKey)
        {
            resourceKey = resKey;
            ResourceWeakEventManager.AddListener(ResourceTranslateManager.GetInstance, this);
        }

        /// <summary>
        /// The value is not cached, so a later read after a language change returns the new
        /// translation.
        /// </summary>
        public object TranslateResValue
        {
            get
            {
                return ResourceTranslateManager.GetInstance.Translate(resourceKey);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns true only for events delivered by ResourceWeakEventManager, which are the only
        /// ones handled here.
        /// </summary>
        public bool ReceiveWeakEvent(System.Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(ResourceWeakEventManager))
            {
                OnLanguageChanged(sender, e);
                return true;
            }

            return false;
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            if (PropertyChanged != null)
            {
                // The property name must match TranslateResValue exactly, or bindings will not
                // re-read the value.
                this.PropertyChanged(this, new PropertyChangedEventArgs("TranslateResValue"));
            }
        }

        /// <summary>
        /// Dispose(false) does no work here; only Dispose(true) removes the listener.
        /// </summary>
        ~LocalizeResource()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // The listener is already removed at this point, so the finalizer does not need to
            // run.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ResourceWeakEventManager.RemoveListener(ResourceTranslateManager.GetInstance, this);
            }
        }
    }

}
