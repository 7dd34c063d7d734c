/*
 * Names one library by name and file name, both written as attributes of a single XML element.
 */
using System;
using System.Xml.Serialization;
using System.Xml;

namespace EVRIVIK.Library.Model
{
    [Serializable()]
    public class MostRecent
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string LibraryName { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public string LibraryFileName { get; set; }
    }
}
