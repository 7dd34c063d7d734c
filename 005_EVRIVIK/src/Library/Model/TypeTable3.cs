/*
 * Parameter record for one type, linked to a device and a use case by DeviceId and UsecaseId,
 * whose values XmlSerializer reads and writes as the attributes of one element. It holds each
 * numeric field as an independent value and computes none from the others, so any code that fills
 * an instance is responsible for keeping related fields consistent. Seven Guid keys sit beside
 * text fields and are excluded from XML.
 */
using System;
using System.Xml.Serialization;

namespace EVRIVIK.Library.Model
{
    public class TypeTable3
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
       public double RDF { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double B10 { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double B10d { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double T1 { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double DC { get; set; }
       /// <summary>
       /// Days, Hours and Time are separate doubles with no conversion between them in this class;
       /// changing one leaves the others as they were.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public double Days { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double Hours { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double Time { get; set; }
       /// <summary>
       /// Held as text rather than as a number, so a value like 10 round-trips as the string "10"
       /// and is not range-checked here; ManualNop is a separate flag.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public string nop { get; set; }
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
       /// Both are stored as given; the class neither validates them nor derives any other field
       /// from them.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public int DCSelected { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string DCRange { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double Lambda { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double LambdaD { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double SFF { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double T10d { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double MTTFd { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double MTTF { get; set; }
       /// <summary>
       /// Operationtime and Noofoperations are doubles, while Operationtunit and Noofoperationsunit
       /// are ints stored beside them; no property in this class scales a value by its unit.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public double Operationtime { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public double Noofoperations { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public int Operationtunit { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public int Noofoperationsunit { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public bool ManualNop { get; set; }
       /// <summary>
       /// The IEC-prefixed text attributes sit beside TypeName, Description, DocFileName and
       /// URLink, with no copying between the sets; IECname_Key and IECdescription_Key pair with
       /// them by name only.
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
       /// XmlSerializer ignores every Guid key, so writing an instance back out after reading it
       /// leaves them out of the file.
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
    }
}
