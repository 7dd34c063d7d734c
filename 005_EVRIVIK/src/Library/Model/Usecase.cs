/*
 * Holds one use case record whose values XmlSerializer writes and reads as attributes of a single
 * element, except the two Guid keys, which stay out of XML. Only UsecaseName raises
 * PropertyChanged, so bindings on any other property will not refresh when it is set.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRIVIK.Library.Model
{
    #region Class - Usecase
    public class Usecase : INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// Starts non-null, so a new instance's UsecaseName is never null before anything assigns
        /// it.
        /// </summary>
        private string usecasename = string.Empty;
        #endregion

        #region Properties
        [XmlAttribute]
        public int UsecaseId { get; set; }
        [XmlAttribute]
        public int DeviceId { get; set; }
        [XmlAttribute]
        public string UsecaseName
        {
            get
            {
                return usecasename;
            }
            set
            {
                // Static string.Equals compares ordinally and accepts nulls, so assigning the same
                // text, or null twice, raises no event.
                if (!string.Equals(usecasename, value))
                {
                    usecasename = value;
                    OnPropertyChanged("UsecaseName");
                }
            }
        }
        [XmlAttribute]
        public string Version { get; set; }
        [XmlAttribute]
        public string CRC { get; set; }
        [XmlAttribute]
        public bool InputFunction { get; set; }
        [XmlAttribute]
        public bool LogicFunction { get; set; }
        [XmlAttribute]
        public bool OutputFunction { get; set; }
        [XmlAttribute]
        public string Info { get; set; }
        [XmlAttribute]
        public int DeviceType { get; set; }
        [XmlAttribute]
        public int ParentId { get; set; }
        [XmlAttribute]
        public int ChannelNo { get; set; }
        [XmlAttribute]
        public string Children { get; set; }
        [XmlAttribute]
        public string Description { get; set; }
        /// <summary>
        /// Ignored keys are not saved, so after deserialization both read as Guid.Empty.
        /// </summary>
        [XmlIgnore]
        public Guid Name_Key { get; set; }
        [XmlIgnore]
        public Guid Description_Key { get; set; }
        #endregion

        #region Implement INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(propertyName);
                handler(this, eventArgs);
            }
        }
        #endregion
    }
    #endregion
}
