/*
 * Maps to the XML root FSDTOptions, holding one ExportOptions field.
 */
using System.Xml.Serialization;

namespace EVRIVIK.Utilities
{
    [XmlRoot("FSDTOptions")]
    public class FSDTOptions
    {
        public ExportOptions ExportOptions;
    }
}
