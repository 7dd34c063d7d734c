/*
 * WeakEventManager that carries ResourceTranslateManager.LanguageChanged to IWeakEventListener
 * objects without the source holding strong references to them. One manager per type is looked up
 * through GetCurrentManager, which WPF keeps per thread, and is registered on first use. WPF calls
 * StartListening when the first listener for a source is added and StopListening when the last one
 * is removed. Each raised event then reaches every remaining listener's ReceiveWeakEvent, with
 * this manager's type.
 */
using System;
using System.Windows;

namespace EVRIVIK.Utilities
{
    public class ResourceWeakEventManager : WeakEventManager
    {
        private static ResourceWeakEventManager ResourceEventManager
        {
            get
            {
                System.Type type = typeof(ResourceWeakEventManager);
                // Returns null until SetCurrentManager has registered an instance for this type on
                // the current thread.
                ResourceWeakEventManager manager = (ResourceWeakEventManager)WeakEventManager.GetCurrentManager(type);
                if (manager == null)
                {
                    manager = new ResourceWeakEventManager();
                    WeakEventManager.SetCurrentManager(type, manager);
                }

                return manager;
            }
        }

        public static void AddListener(ResourceTranslateManager localresource, IWeakEventListener weakeventlistener)
        {
            ResourceEventManager.ProtectedAddListener(localresource, weakeventlistener);
        }

        public static void RemoveListener(ResourceTranslateManager localresource, IWeakEventListener weakeventlistener)
        {
            ResourceEventManager.ProtectedRemoveListener(localresource, weakeventlistener);
        }

        /// <summary>
        /// Runs once per source, so the singleton holds only one handler, however many listeners
        /// exist.
        /// </summary>
        protected override void StartListening(object source)
        {
            ((ResourceTranslateManager)source).LanguageChanged += OnLanguageChanged;
        }

        protected override void StopListening(object source)
        {
            ((ResourceTranslateManager)source).LanguageChanged -= OnLanguageChanged;
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // Calls ReceiveWeakEvent with typeof(ResourceWeakEventManager) on each live listener,
            // which is the type LocalizeResource checks for.
            this.DeliverEvent(sender, e);
        }
    }
}
