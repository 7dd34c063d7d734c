namespace EVRIVIK.Controller
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using EVRIVIK.Analyser;
    using EVRIVIK.Model;
    using EVRIVIK.Utilities;

    /// <summary>
    /// This singleton class is used to control the SAT tool.
    /// </summary>
    public class ProjectController : INotifyPropertyChanged, IDisposable
    {
        #region class Variables and Properties

        /// <summary>
        ///  Project Collecton variable
        /// </summary>
        private HybridDictionary projects;

        /// <summary>
        /// This variable is used to calculate the Safety Analysis of Safety Functions
        /// </summary>
        private SafetyAnalyser safetyAnalyser = null;

        /// <summary>
        /// This variable is used to control number of open projects
        /// </summary>
        private int openProjects;

        /// <summary>
        ///  This variable is used to create instance of Project Controller
        /// </summary>
        private static ProjectController getInstance = null;

        /// <summary>
        /// This variable represents the controller or plc name
        /// </summary>
        private string controllerName;

        /// <summary>
        /// This variable is used to control current project
        /// </summary>
        private static Project currentProject = null;

        /// <summary>
        /// Gets and sets the name of the controller
        /// </summary>
        public string ControllerName
        {
            get
            {
                return this.controllerName;
            }

            set
            {
                this.controllerName = value;
                this.OnPropertyChanged("ControllerName");
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ProjectController class. 
        /// </summary>
        private ProjectController()
        {
            this.projects = new HybridDictionary();    
        }
        #endregion     

        #region Properties
        /// <summary>
        /// Gets instance of Project Controller
        /// </summary>
        public static ProjectController GetInstance
        {
            get
            {
                if (getInstance == null)
                {
                    getInstance = new ProjectController();
                }

                return getInstance;
            }
        }
    
        /// <summary>
        /// Gets and sets Projects from project controller
        /// </summary>
        public HybridDictionary Projects
        {
            get
            {
                return this.projects;
            }

            set
            {
                this.projects = value;
            }
        }

        /// <summary>
        /// Gets and sets current project
        /// </summary>
        public Project CurrentProject
        {
            get
            {
                return currentProject;
            }

            set
            {
                currentProject = value;
                this.OnPropertyChanged("CurrentProject");
            }
        }
        #endregion
      
        #region Controller
        /// <summary>
        /// Adds the Project in to the project collection
        /// and creates the analyser for it
        /// </summary>
        /// <param name="projectObj">this is an instance of the project class</param>
        public void AddProject(Project projectObj)
        {
            // ProjectID is the key, so adding a project whose ID is already present throws
            // ArgumentException before any state changes.
            this.projects.Add(projectObj.ProjectID, projectObj);
            // The single analyser field is replaced on every add, so it always belongs to the
            // project added last; BindEventsonOpen and BindChildEvents hook whichever analyser is
            // current at the time of the call.
            this.safetyAnalyser = new SafetyAnalyser(projectObj);
            // Goes through the property rather than the field so that listeners receive a
            // CurrentProject change notification.
            CurrentProject = projectObj;
            // Writes the field directly, so no ControllerName change notification is raised here.
            this.controllerName = "contname";
            this.openProjects++;
        }

        /// <summary>
        /// This method is used to bind the events on open
        /// </summary>
        /// <param name="objproject">This is the project that should be iterated</param>
        public void BindEventsonOpen(Project objproject)
        {
            // Both the null check and the empty check are needed, because a deserialized project
            // may carry no zone collection at all.
            if (objproject.Zones != null && objproject.Zones.Count > 0)
            {
                foreach (Zone zone in objproject.Zones)
                {
                    // Each call adds another subscription, so binding the same project twice makes
                    // every event reach the analyser twice. If no project has been added yet, the
                    // analyser is null and this line throws NullReferenceException.
                    zone.calculate += this.safetyAnalyser.SafetyCalculation;
                    zone.addChildElementEventHandlers += this.safetyAnalyser.HookEvents;
                    if (zone.SafetyFunctions != null && zone.SafetyFunctions.Count > 0)
                    {
                        foreach (SafetyFunction sf in zone.SafetyFunctions)
                        {
                            sf.calculate += this.safetyAnalyser.SafetyCalculation;
                            sf.addChildElementEventHandlers += this.safetyAnalyser.HookEvents;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  This function is used to bind child events
        /// </summary>
        /// <param name="baseobject">it is the property base class that holds the child events</param>
        public void BindChildEvents(PropertyBase baseobject)
        {
            // The analyser must already exist here, otherwise this throws NullReferenceException.
            baseobject.calculate += this.safetyAnalyser.SafetyCalculation;
            baseobject.addChildElementEventHandlers += this.safetyAnalyser.HookEvents;
        }

        /// <summary>
        /// Deletes the Project from Project Controller 
        /// </summary>
        /// <param name="projectObj">this is an instance of the project class</param>
        public void DeleteProject(Project projectObj)
        {
            // Removing an unknown ID does nothing, but the count below is still decremented, so
            // openProjects can drift below the real number of entries, even under zero.
            this.projects.Remove(projectObj.ProjectID);
            // CurrentProject is left unchanged, so it can still point at the project that was just
            // removed.
            this.openProjects--;
        }

        /// <summary>
        /// Sets the calculation standard for the analyser
        /// </summary>
        public void SetCalculationStandard()
        {
            // Unlike the overload below, this one does not create an analyser, so it needs
            // AddProject to have run first.
            this.safetyAnalyser.SeticalculationStandard();
        }

        /// <summary>
        ///  Sets the calculation standard for the analyser
        /// </summary>
        /// <param name="calcstd">This is the calculation standard</param>
        public void SetCalculationStandard(Standard calcstd)
        {
            // Lets a standard be chosen before any project exists. A later AddProject replaces
            // this analyser, though, so a standard set here is not carried over.
            if (this.safetyAnalyser == null)
            {
                this.safetyAnalyser = new SafetyAnalyser();
            }

            this.safetyAnalyser.SeticalculationStandard(calcstd);
        }

        /// <summary>
        /// Saves the selected project to the file 
        /// </summary>
        /// <param name="projectID">This is the project id that should be saved</param>
        /// <param name="filePath">Path of the file where the selected project will be saved</param>
        /// <returns>True if saves correctly else otherwise</returns>
        public bool Save(int projectID, string filePath)
        {
            try
            {
                // When serialization throws, Close is never reached and the file handle stays open
                // until finalization; the file may also be left empty or partly written.
                TextWriter writer = new StreamWriter(filePath);
                // An unknown ID gives null through the as-cast and no exception is thrown here, so
                // the outcome depends on how the serializer handles a null root.
                var modelObj = this.projects[projectID] as Project;
                XmlSerializer xs = new XmlSerializer(typeof(Project));
                xs.Serialize(writer, modelObj);
                writer.Close();

                return true;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (NullReferenceException)
            {
                return false;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }                            
        }

        /// <summary>
        /// Exports the Project to xml
        /// </summary>
        /// <typeparam name="T">This is the object that should be exported</typeparam>
        /// <param name="item">item that should be exported</param>
        /// <param name="FilePath">This is the path of the file into which it should be exported</param>
        public static void SerializeObjectToXML<T>(T item, string FilePath)
        {
            // Unlike Save, this method catches nothing and passes every failure to the caller, but
            // the using block still closes the file.
            XmlSerializer serializer = new XmlSerializer(typeof(T)); 
            using (StreamWriter writer = new StreamWriter(FilePath))
            {
                serializer.Serialize(writer, item);
            }
        }

        /// <summary>
        /// Opens the Project from the file
        /// </summary>
        /// <param name="filePath">Path of the file that should be opened</param>
        /// <returns>Returns the opened object</returns> 
        public static Project Open(string filePath)
        {
            try
            {
                // A missing file gives null and not an exception, the same result as a failed
                // read, so callers cannot tell the two apart.
                if (!File.Exists(filePath))
                {
                    return null;
                }
          
                object openObj = null;

                //// Open the File       
                using (TextReader reader = new StreamReader(filePath))
                {             
                    XmlSerializer xs = new XmlSerializer(typeof(Project));
                    // The DTD is ignored and no resolver is set, so external entities and
                    // references inside the file are never fetched while it is parsed.
                    XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                    {
                        // Malformed XML or a different root makes Deserialize throw
                        // InvalidOperationException, which is caught below and gives null.
                        openObj = xs.Deserialize(xmlReader);
                    }

                    // Redundant with the enclosing using block, which closes the reader anyway.
                    reader.Close();
                }

                // A successfully read project is not added to the collection and gets no event
                // bindings; the caller has to call AddProject and BindEventsonOpen.
                return openObj as Project;
            }
            catch (IOException)
            {
                return null;
            }
            catch (NullReferenceException)
            {
                return null;
            }
            catch (ArgumentNullException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Switches between the projects
        /// Used while the project is open.
        /// </summary>
        /// <param name="projID">This is the new project ID</param>
        public void SwitchProject(int projID)
        {
            // Scans the values rather than looking up the key, so the dictionary is never indexed
            // directly. An ID with no match leaves CurrentProject unchanged and raises no
            // notification.
            foreach (Project project in this.projects.Values)
            {
                if (project.ProjectID == projID)
                {
                    CurrentProject = project;
                }
            }
        }
        #endregion  

        #region IDiposable Implementation
        /// <summary>
        /// This event is raised when a property value changes,
        /// implementing the INotifyPropertyChanged interface.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
      
        /// <summary>
        /// This method fires the PropertyChanged event
        /// from INotifyPropertyChanged interface.
        /// </summary>
        /// <param name="propertyName">This represents the property name
        /// that is passed while firing the event</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // A local copy is taken so a handler removed on another thread between the check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        /// <summary>
        /// Garbage collection method to dispose the close the tool
        /// and dispose the unused resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Method to dispose the tool
        /// </summary>
        /// <param name="disposing">Disposes objects</param>
        protected virtual void Dispose(bool disposing)
        {           
            // Only the latest analyser is disposed; earlier ones were replaced by AddProject and
            // are not disposed here.
            if (disposing && this.safetyAnalyser != null)
            {
                this.safetyAnalyser.Dispose();
            }                            
        }
        #endregion
    }
}
