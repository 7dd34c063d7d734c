/*
 * Parameter record for one type, linked to a device and a use case by DeviceId and UsecaseId, and
 * serialized as XML attributes; its five Guid keys are kept in memory only. It shares PL, SILCL
 * and ChannelCount with TypeTable1 and the fault-exclusion pair with TypeTable2, but there is no
 * common base type, so a change to one class does not reach the others.
 */
using System;
using System.Xml.Serialization;

namespace EVRIVIK.Library.Model
{
    public class TypeTable4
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
       public string PL { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string SILCL { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double TM { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double T1 { get; set; }
       /// <summary>
       /// The flag and its description are independent attributes; setting FaultExclusion to false
       /// leaves any description text in place, and that text is still serialized.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public bool FaultExclusion { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string FaultExclusionDescription { get; set; }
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
       /// An int, so it is always written, as 0 when it was never set.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public int ChannelCount { get; set; }

       [System.Xml.Serialization.XmlIgnore()]
       public Guid TypeName_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid Description_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid DocFileName_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid Uri_Key { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid FaultExclusionDescription_Key { get; set; }
    }
}
