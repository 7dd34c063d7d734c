/*
 * Parameter record for one type, linked to a device and a use case by DeviceId and UsecaseId, and
 * serialized by XmlSerializer mostly as attributes. Channels is the one member written as a child
 * element, holding a list of strings. The Guid keys for eight text fields, including the
 * IEC-prefixed ones, stay in memory only.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EVRIVIK.Library.Model
{
    public class TypeTable2
    {
       [System.Xml.Serialization.XmlAttribute()]
       public int Id { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public int UsecaseId { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public int DeviceId { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string Version { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string CRC { get; set; }

       [System.Xml.Serialization.XmlAttribute()]
       public double MTTFd { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double MTTF { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double MTBF { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double RDF { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double T1 { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double DC { get; set; }
       /// <summary>
       /// FaultExclusion and FaultExclusionDescription are separate attributes; setting the flag
       /// neither clears nor fills the description.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public bool FaultExclusion { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string FaultExclusionDescription { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double Lambda { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double LambdaD { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string DCDescription { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string DocFileName { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string URLink { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string TypeName { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string Description { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string IconFileName { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public bool ISOStandard { get; set; }
       /// <summary>
       /// DCSelected is an int and DCRange a string; this class stores both as given and does not
       /// check one against the other.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public int DCSelected { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string DCRange { get; set; }
       /// <summary>
       /// Held as a double here, while TypeTable1 keeps its SFF attribute as a string.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public double SFF { get; set; }
       /// <summary>
       /// Set at construction, so Channels is never null. Because the property has no setter,
       /// XmlSerializer fills this same collection by calling Add for each item it reads, and
       /// callers must edit the collection in place rather than replace it.
       /// </summary>
       private ObservableCollection<string> channels = new ObservableCollection<string>();
       public ObservableCollection<string> Channels
        {
          
               get { return channels; }
          
            
        }

       /// <summary>
       /// The IEC-prefixed strings are attributes of their own beside TypeName, Description,
       /// DocFileName and URLink; nothing here copies values between the two sets.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public string IECname { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string IECdescription { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string IECDoc { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string IECurl { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public bool DCManual { get; set; }

       /// <summary>
       /// Each _Key Guid pairs with a text property by name only and is excluded from XML, so after
       /// a file is read these keys hold only what code assigns later.
       /// </summary>
       [System.Xml.Serialization.XmlIgnore()]
       public Guid TypeName_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid Description_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid DocFileName_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid Uri_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid IECname_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid IECdescription_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid DCDescription_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid FaultExclusionDescription_Key { get; set; }


    }
}
