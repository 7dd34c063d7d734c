using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using EVRIVIK.Utilities;

namespace EVRIVIK.Model
{
    /// <summary>
    /// Zone Class having the properties and methods for zone element.
    /// </summary>
    [Serializable()]
    public class Zone : INotifyPropertyChanged, INotify
    {
        private string name = string.Empty;

        private string description = string.Empty;

        private ObservableCollection<SafetyFunction> safetyFunctions;

        private Collection<Result> results = null;

        /// <summary>
        /// Event for calculating results
        /// </summary>
        public event EventHandler calculate;

        /// <summary>
        /// Event for hooking child element handlers
        /// </summary>
        public event EventHandler addChildElementEventHandlers;

        /// <summary>
        /// Gets the SafetyFunctions 
        /// </summary>
        /// <value>The SafetyFunctions </value>
        public ObservableCollection<SafetyFunction> SafetyFunctions
        {
            get
            {
                if (safetyFunctions == null)
                {
                    safetyFunctions = new ObservableCollection<SafetyFunction>();
                }

                return safetyFunctions;
            }
        }

        /// <summary>
        /// Gets or sets the option selected in the zone tree view.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;

                // A null or empty name is replaced by the localized default, so Name never reads
                // back empty after a set.
                if (String.IsNullOrEmpty(name))
                {
                    name = Localization.ZoneTree_tooltip;
                }
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the details of the zone tree view.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                description = value;
                this.OnPropertyChanged("Description");
            }
        }

        public int ZoneID{get; set; }
        
        /// <summary>
        /// Adds the safety function.
        /// </summary>
        /// <param name="safetyFunction">The safety function.</param>
        public void AddSafetyFunction(SafetyFunction safetyFunction)
        {
            if (safetyFunctions == null)
            {
                safetyFunctions = new ObservableCollection<SafetyFunction>();
            }

            safetyFunctions.Add(safetyFunction);
            // The safety function is stamped with this zone's ID after it is added, so ZoneID
            // should be set before functions are added.
            safetyFunction.ParentZoneID = this.ZoneID;
            // Adding event handlers for the child elements
            if (addChildElementEventHandlers != null)
            {
                addChildElementEventHandlers(safetyFunction, null);
            }

            OnPropertyChanged("SafetyFunctions");
        }

        public void DeleteSafetyFunction(SafetyFunction safetyFunction)
        {
            if (safetyFunctions != null)
            {
                // Removing raises no property notice here; observers see only the collection
                // change.
                safetyFunctions.Remove(safetyFunction);
            }
        }

        /// <summary>
        /// Adds the result.
        /// </summary>
        /// <param name="result">The result.</param>
        public void AddResult(Result result)
        {
            // Null results are ignored, and the result list is created on the first add.
            if (result != null)
            {
                if (results == null)
                {
                    results = new Collection<EVRIVIK.Utilities.Result>();
                }

                results.Add(result);
            }
        }

        // Hook events for each of the child element added
        public void HookChildElementEvents()
        {
            // Like the add path this raises addChildElementEventHandlers only when a subscriber
            // is attached, and does nothing when no safety functions exist yet.
            if (safetyFunctions == null)
            {
                return;
            }

            foreach (SafetyFunction safetyFunction in safetyFunctions)
            {
                if (addChildElementEventHandlers != null)
                {
                    addChildElementEventHandlers(safetyFunction, null);
                }
                // Each safety function then hooks its own children, so the whole tree is wired
                // after a load.
                safetyFunction.HookChildElementEvents();
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
