/*
 * Record of one subgroup written as XML attributes; its CategoryId has the same name as
 * Device.CategoryId, and SubgroupName_Key stays in memory only.
 */
using System;
using System.Xml.Serialization;

namespace EVRIVIK.Library.Model
{
    public class Subgroup
    {
       [System.Xml.Serialization.XmlAttribute()]
       public int SubgroupId { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public string SubgroupName { get; set; }
       [System.Xml.Serialization.XmlAttribute()]
       public int CategoryId { get; set; }
       [System.Xml.Serialization.XmlIgnore()]
       public Guid SubgroupName_Key { get; set; }
    }
}
