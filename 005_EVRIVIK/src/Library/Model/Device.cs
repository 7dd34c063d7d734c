/*
 * Describes one device record that XmlSerializer reads and writes as a single element: its scalar
 * properties become XML attributes, and properties marked XmlIgnore exist only in memory.
 * IsSubsystem, DisplayName and Expand raise PropertyChanged through OnPropertyChanged so bound
 * views can refresh, while the other properties change without notice. Clone gives a shallow copy
 * that shares every reference-typed member with the original.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EVRIVIK.Library.Model
{
    public class Device : ICloneable, INotifyPropertyChanged
    {
        private string devicename = string.Empty;
        private string displayname = string.Empty;

       [System.Xml.Serialization.XmlAttribute()]
        public int DeviceId { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string DeviceName { get; set; }

       [System.Xml.Serialization.XmlAttribute()]
       public string Version { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public int CategoryId { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public int SubgroupId { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string PartNumber { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string Revision { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string Description { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string IconFileName { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string DocFileName { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string URLink { get; set; }

       /// <summary>
       /// Backing field for IsSubsystem; the setter compares against it, so assigning 1 when it
       /// already holds 1 raises no PropertyChanged.
       /// </summary>
       private int issubsystem;
       [System.Xml.Serialization.XmlAttribute()]
       public int IsSubsystem
       {
           get { return issubsystem; }
           set
           {
               if (issubsystem != value)
               { 
                   issubsystem = value;
                   OnPropertyChanged("IsSubsystem");
               }
           }
       }

       [System.Xml.Serialization.XmlAttribute()]
        public int ManufatureId { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public int ParentId { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public string Identifier { get; set; }
        /// <summary>
        /// This property has neither XmlAttribute nor XmlIgnore, so XmlSerializer writes it as a
        /// child element instead of an attribute, and leaves it out when it is null.
        /// </summary>
        public string DeviceTypeImage { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public int SafetyStandard { get; set; }
        [System.Xml.Serialization.XmlIgnore()]
        public string categoryname { get; set; }
        [System.Xml.Serialization.XmlIgnore()]
        public ObservableCollection<object> chnlCol { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public string DisplayName
        {
            get { return displayname; }
            // Unlike IsSubsystem, this setter raises PropertyChanged on every assignment, even
            // when the value does not change.
            set
            {
                displayname = value;
                OnPropertyChanged("DisplayName");
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int Channelcount { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public string Manufacturername { get; set; }

        
        private bool expand;
        [System.Xml.Serialization.XmlIgnore()]
        public bool Expand
        {
            get { return expand; }
            set
            {
                expand = value;
                OnPropertyChanged("Expand");
            }
        }

       public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is read into a local first, so a subscriber removed on another thread
            // between the null test and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool Status { get; set; }

        private string lib = string.Empty;
        [System.Xml.Serialization.XmlIgnore()]
        public string Library
        {
            get
            {
                return lib;
            }
            set
            {
                lib = value;
            }
        }

        /// <summary>
        /// The Guid key properties are neither read from nor written to XML, so a deserialized
        /// Device holds only what code assigns to them afterwards.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Guid DeviceName_Key{ get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public Guid Description_Key { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public Guid DocFileName_Key { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public Guid Uri_Key { get; set; }
        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone also copies the PropertyChanged delegate, so handlers attached to the
        /// original are notified by changes made on the clone as well.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
