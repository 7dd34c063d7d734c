/*
 * Record of one manufacturer, written by XmlSerializer as attributes of a single element;
 * Description_Key stays in memory only.
 */
using System;
using System.Xml.Serialization;

namespace EVRIVIK.Library.Model
{
    public class Manufacturer
    {
       [System.Xml.Serialization.XmlAttribute()]
       public int ManufaturerId { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string ManufacturerName { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string Version { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string Description { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string IconFileName { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string URLink { get; set; }

       /// <summary>
       /// Unlike ManufaturerId, LibId is held as a string, so no numeric parsing happens when it is
       /// read.
       /// </summary>
       [System.Xml.Serialization.XmlAttribute()]
       public string LibId { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid Description_Key { get; set; }
    }
}
