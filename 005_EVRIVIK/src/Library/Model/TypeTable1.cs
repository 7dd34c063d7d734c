/*
 * Flat parameter record for one type, tied to a device and a use case by DeviceId and UsecaseId,
 * and read or written by XmlSerializer as the attributes of one element. Numeric attributes go
 * through XmlConvert's culture-independent format, so 0.5 must appear in the file as "0.5" and not
 * "0,5". Text that the parser rejects makes deserialization throw. The four Guid keys are left out
 * of XML.
 */
using System;
using System.Xml.Serialization;

namespace EVRIVIK.Library.Model
{
    public class TypeTable1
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

       /// <summary>
       /// Double attributes are always written, even when they are zero, because value types have
       /// no null to omit; string attributes left null are skipped.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public double PFHD { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double MTTFd { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double HFT { get; set; }
       /// <summary>
       /// SFF is stored as a string here, whereas TypeTable2 and TypeTable3 hold an attribute of
       /// the same name as a double, so values must be converted before they can be copied across.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public string SFF { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double CCFScore { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string CCFtableISO { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string CCFtableIEC { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double CCFfactor { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string T2 { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double TM { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double T1 { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string DC { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string Category { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string EffectiveCategory { get; set; }
       /// <summary>
       /// A plain int; nothing in this class checks it against any channel list.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public int ChannelCount { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public int ISOSubsystemMode { get; set; }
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
       /// <summary>
       /// Bool attributes accept true, false, 1 or 0 when read, and are written back as true or
       /// false.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public bool ISOStandard { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string Requirements { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public bool LinkPFHd { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public int T2index { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public bool ManualCCF { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public bool ExtendedMTTFd { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public bool Symmetrization { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public bool SimplifiedPFHd { get; set; }

        /// <summary>
        /// Each _Key Guid pairs with a string attribute of the same prefix only through its name;
        /// no code in this class links the two.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Guid TypeName_Key { get; set; }
        [System.Xml.Serialization.XmlIgnore()]
        public Guid Description_Key { get; set; }
        [System.Xml.Serialization.XmlIgnore()]
        public Guid DocFileName_Key { get; set; }
        [System.Xml.Serialization.XmlIgnore()]
        public Guid Uri_Key { get; set; }
    }
}
