using System;
using System.Xml;
using System.Xml.Serialization;

namespace EVRIVIK.Project.Common
{
    /// <summary>
    /// Root of a VDMA 66413 library file: one manufacturer with its devices and language texts.
    /// Written by Library_export, read by ImportUniversalLib and checked against
    /// VDMA66413_2011-11_XML-Schema.xsd.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VDMA66413
    {
        private ManufacturerType manufacturerField;

        private string versionField;

        private string crc32Field;

        public VDMA66413()
        {
            this.versionField = "1.0.0";
        }

        public ManufacturerType Manufacturer
        {
            get
            {
                return this.manufacturerField;
            }
            set
            {
                this.manufacturerField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Crc32
        {
            get
            {
                return this.crc32Field;
            }
            set
            {
                this.crc32Field = value;
            }
        }
    }

    /// <summary>
    /// The manufacturer of a library file. The language side file has its own, smaller
    /// ManufacturerType in EVRIVIK.Project.VDMALanguage.
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ManufacturerType
    {
        private string nameField;

        private string dBFileNameField;

        private string uRLField;

        private tKey informationField;

        private string iconFileNameField;

        private LanguageType languageField;

        private DeviceType[] devicesField;

        private string versionField;

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "anyURI")]
        public string DBFileName
        {
            get
            {
                return this.dBFileNameField;
            }
            set
            {
                this.dBFileNameField = value;
            }
        }

        public string URL
        {
            get
            {
                return this.uRLField;
            }
            set
            {
                this.uRLField = value;
            }
        }

        public tKey Information
        {
            get
            {
                return this.informationField;
            }
            set
            {
                this.informationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "anyURI")]
        public string IconFileName
        {
            get
            {
                return this.iconFileNameField;
            }
            set
            {
                this.iconFileNameField = value;
            }
        }

        public LanguageType Language
        {
            get
            {
                return this.languageField;
            }
            set
            {
                this.languageField = value;
            }
        }

        /// <summary>
        /// Empty slots are left out when written.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Device", IsNullable = false)]
        public DeviceType[] Devices
        {
            get
            {
                return this.devicesField;
            }
            set
            {
                this.devicesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }

    /// <summary>
    /// A reference to a text of the language part: Key names the entry, Value is the element's
    /// own text.
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class tKey
    {
        private string keyField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UseCaseType
    {
        private UseCaseTypeConstraints constraintsField;

        private UseCaseTypeFunction functionField;

        private tKey infoField;

        private tInfoConfig infoConfigField;

        private UseCaseTypeParameter parameterField;

        private string invalidinput = string.Empty;

        [System.Xml.Serialization.XmlIgnore]
        public string Invalidinput
        {
            get
            {
                return this.invalidinput;
            }
            set
            {
                this.invalidinput = value;
            }
        }

        public UseCaseTypeConstraints Constraints
        {
            get
            {
                return this.constraintsField;
            }
            set
            {
                this.constraintsField = value;
            }
        }

        public UseCaseTypeFunction Function
        {
            get
            {
                return this.functionField;
            }
            set
            {
                this.functionField = value;
            }
        }

        public tKey Info
        {
            get
            {
                return this.infoField;
            }
            set
            {
                this.infoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public tInfoConfig InfoConfig
        {
            get
            {
                return this.infoConfigField;
            }
            set
            {
                this.infoConfigField = value;
            }
        }

        /// <summary>
        /// A configuration that is not given (0) is not written.
        /// </summary>
        [System.Xml.Serialization.XmlElement("InfoConfig")]
        public string InfoConfigStr
        {
            get
            {
                return (this.infoConfigField == 0) ? null : this.infoConfigField.ToString();
            }
            set
            {
                if (value != null && Enum.IsDefined(typeof(tInfoConfig), value))
                {
                    this.InfoConfig = (tInfoConfig)Enum.Parse(typeof(tInfoConfig), value);
                }
                else if (string.IsNullOrEmpty(Invalidinput))
                {
                    Invalidinput = "InfoConfig";
                }
            }
        }

        public UseCaseTypeParameter Parameter
        {
            get
            {
                return this.parameterField;
            }
            set
            {
                this.parameterField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UseCaseTypeConstraints
    {
        private tKey hierarchy1Field;

        private tKey hierarchy2Field;

        private tKey hierarchy3Field;

        private tKey hierarchy4Field;

        private tKey hierarchy5Field;

        public tKey Hierarchy1
        {
            get
            {
                return this.hierarchy1Field;
            }
            set
            {
                this.hierarchy1Field = value;
            }
        }

        public tKey Hierarchy2
        {
            get
            {
                return this.hierarchy2Field;
            }
            set
            {
                this.hierarchy2Field = value;
            }
        }

        public tKey Hierarchy3
        {
            get
            {
                return this.hierarchy3Field;
            }
            set
            {
                this.hierarchy3Field = value;
            }
        }

        public tKey Hierarchy4
        {
            get
            {
                return this.hierarchy4Field;
            }
            set
            {
                this.hierarchy4Field = value;
            }
        }

        public tKey Hierarchy5
        {
            get
            {
                return this.hierarchy5Field;
            }
            set
            {
                this.hierarchy5Field = value;
            }
        }
    }

    /// <summary>
    /// The parameters of a use case: one of the four device types.
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ParameterType
    {
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("DeviceType1", typeof(ParameterDeviceType1))]
        [System.Xml.Serialization.XmlElementAttribute("DeviceType2", typeof(ParameterDeviceType2))]
        [System.Xml.Serialization.XmlElementAttribute("DeviceType3", typeof(ParameterDeviceType3))]
        [System.Xml.Serialization.XmlElementAttribute("DeviceType4", typeof(ParameterDeviceType4))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }

    /// <summary>
    /// Device type 1: a subsystem given by PL and/or SIL CL with its PFHd and mission time.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ParameterDeviceType1
    {
        private tPL pLField;

        private tSILCL sILCLField;

        private string pFH_dField;

        private string tM_T1Field;

        private string invalidinput = string.Empty;

        [System.Xml.Serialization.XmlIgnore]
        public string Invalidinput
        {
            get
            {
                return this.invalidinput;
            }
            set
            {
                this.invalidinput = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public tPL PL
        {
            get
            {
                return this.pLField;
            }
            set
            {
                this.pLField = value;
            }
        }

        /// <summary>
        /// A PL that is not given (0) is not written.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PL")]
        public string PLStr
        {
            get
            {
                return (this.pLField == 0) ? null : this.pLField.ToString();
            }
            set
            {
                if (value != null && Enum.IsDefined(typeof(tPL), value))
                {
                    this.PL = (tPL)Enum.Parse(typeof(tPL), value);
                }
                else if (string.IsNullOrEmpty(Invalidinput))
                {
                    Invalidinput = "PL";
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public tSILCL SILCL
        {
            get
            {
                return this.sILCLField;
            }
            set
            {
                this.sILCLField = value;
            }
        }

        /// <summary>
        /// A SIL CL that is not given (0) is not written.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SILCL")]
        public string SILCLStr
        {
            get
            {
                return (this.sILCLField == 0) ? null : this.sILCLField.ToString();
            }
            set
            {
                if (value != null && Enum.IsDefined(typeof(tSILCL), value))
                {
                    this.SILCL = (tSILCL)Enum.Parse(typeof(tSILCL), value);
                }
                else if (string.IsNullOrEmpty(Invalidinput))
                {
                    Invalidinput = "SILCL";
                }
            }
        }

        public string PFH_d
        {
            get
            {
                return this.pFH_dField;
            }
            set
            {
                this.pFH_dField = value;
            }
        }

        public string TM_T1
        {
            get
            {
                return this.tM_T1Field;
            }
            set
            {
                this.tM_T1Field = value;
            }
        }
    }

    /// <summary>
    /// Device type 2: an element given by one of MTTF, MTBF, MTTFd or lambda d, with RDF and T1.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ParameterDeviceType2
    {
        private sbyte rDFField;

        private bool rDFFieldSpecified;

        private string itemField;

        private ItemChoiceType itemElementNameField;

        private string tM_T1Field;

        private string invalidinput = string.Empty;

        [System.Xml.Serialization.XmlIgnore]
        public string Invalidinput
        {
            get
            {
                return this.invalidinput;
            }
            set
            {
                this.invalidinput = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public sbyte RDF
        {
            get
            {
                return this.rDFField;
            }
            set
            {
                this.rDFField = value;
            }
        }

        /// <summary>
        /// Written only when RDFSpecified is set. When read, an empty RDF gives Invalidinput
        /// "RDFempty" and a value that is no whole number from -128 to 127 gives "RDF".
        /// </summary>
        [System.Xml.Serialization.XmlElement("RDF")]
        public string RDFStr
        {
            get
            {
                return this.rDFFieldSpecified ? System.Xml.XmlConvert.ToString(this.rDFField) : null;
            }
            set
            {
                this.RDFSpecified = true;
                try
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        if (string.IsNullOrEmpty(Invalidinput))
                        {
                            Invalidinput = "RDFempty";
                        }
                    }
                    else
                    {
                        this.RDF = System.Xml.XmlConvert.ToSByte(value);
                    }
                }
                catch
                {
                    if (string.IsNullOrEmpty(Invalidinput))
                    {
                        Invalidinput = "RDF";
                    }
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool RDFSpecified
        {
            get
            {
                return this.rDFFieldSpecified;
            }
            set
            {
                this.rDFFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Lambda_d", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("MTBF", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("MTTF", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("MTTF_d", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName
        {
            get
            {
                return this.itemElementNameField;
            }
            set
            {
                this.itemElementNameField = value;
            }
        }

        public string TM_T1
        {
            get
            {
                return this.tM_T1Field;
            }
            set
            {
                this.tM_T1Field = value;
            }
        }
    }

    /// <summary>
    /// Device type 3: a wearing element given by B10 or B10d, with RDF and T1.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ParameterDeviceType3
    {
        private sbyte rDFField;

        private bool rDFFieldSpecified;

        private string itemField;

        private ItemChoiceType1 itemElementNameField;

        private string tM_T1Field;

        private string invalidinput = string.Empty;

        [System.Xml.Serialization.XmlIgnore]
        public string Invalidinput
        {
            get
            {
                return this.invalidinput;
            }
            set
            {
                this.invalidinput = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public sbyte RDF
        {
            get
            {
                return this.rDFField;
            }
            set
            {
                this.rDFField = value;
            }
        }

        /// <summary>
        /// Same reading rules as in ParameterDeviceType2.
        /// </summary>
        [System.Xml.Serialization.XmlElement("RDF")]
        public string RDFStr
        {
            get
            {
                return this.rDFFieldSpecified ? System.Xml.XmlConvert.ToString(this.rDFField) : null;
            }
            set
            {
                this.RDFSpecified = true;
                try
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        if (string.IsNullOrEmpty(Invalidinput))
                        {
                            Invalidinput = "RDFempty";
                        }
                    }
                    else
                    {
                        this.RDF = System.Xml.XmlConvert.ToSByte(value);
                    }
                }
                catch
                {
                    if (string.IsNullOrEmpty(Invalidinput))
                    {
                        Invalidinput = "RDF";
                    }
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool RDFSpecified
        {
            get
            {
                return this.rDFFieldSpecified;
            }
            set
            {
                this.rDFFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("B10", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("B10d", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName
        {
            get
            {
                return this.itemElementNameField;
            }
            set
            {
                this.itemElementNameField = value;
            }
        }

        public string TM_T1
        {
            get
            {
                return this.tM_T1Field;
            }
            set
            {
                this.tM_T1Field = value;
            }
        }
    }

    /// <summary>
    /// Device type 4: a subsystem given by PL and/or SIL CL with its mission time only, or a
    /// fault exclusion when both are not applicable.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ParameterDeviceType4
    {
        private tPL pLField;

        private tSILCL sILCLField;

        private string tM_T1Field;

        private string invalidinput = string.Empty;

        [System.Xml.Serialization.XmlIgnore]
        public string Invalidinput
        {
            get
            {
                return this.invalidinput;
            }
            set
            {
                this.invalidinput = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public tPL PL
        {
            get
            {
                return this.pLField;
            }
            set
            {
                this.pLField = value;
            }
        }

        /// <summary>
        /// A PL that is not given (0) is not written.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PL")]
        public string PLStr
        {
            get
            {
                return (this.pLField == 0) ? null : this.pLField.ToString();
            }
            set
            {
                if (value != null && Enum.IsDefined(typeof(tPL), value))
                {
                    this.PL = (tPL)Enum.Parse(typeof(tPL), value);
                }
                else if (string.IsNullOrEmpty(Invalidinput))
                {
                    Invalidinput = "PL";
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public tSILCL SILCL
        {
            get
            {
                return this.sILCLField;
            }
            set
            {
                this.sILCLField = value;
            }
        }

        /// <summary>
        /// A SIL CL that is not given (0) is not written.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SILCL")]
        public string SILCLStr
        {
            get
            {
                return (this.sILCLField == 0) ? null : this.sILCLField.ToString();
            }
            set
            {
                if (value != null && Enum.IsDefined(typeof(tSILCL), value))
                {
                    this.SILCL = (tSILCL)Enum.Parse(typeof(tSILCL), value);
                }
                else if (string.IsNullOrEmpty(Invalidinput))
                {
                    Invalidinput = "SILCL";
                }
            }
        }

        public string TM_T1
        {
            get
            {
                return this.tM_T1Field;
            }
            set
            {
                this.tM_T1Field = value;
            }
        }
    }

    /// <summary>
    /// Which element holds the value of ParameterDeviceType2.Item.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    public enum ItemChoiceType
    {
        MTTF,
        MTBF,
        MTTF_d,
        Lambda_d,
    }

    /// <summary>
    /// Which element holds the value of ParameterDeviceType3.Item.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    public enum ItemChoiceType1
    {
        B10,
        B10d,
    }

    /// <summary>
    /// Performance level. The value 0 has no name: it means "not given".
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    public enum tPL
    {
        PL_a = 1,
        PL_b,
        PL_c,
        PL_d,
        PL_e,
        PL_na,
    }

    /// <summary>
    /// SIL claim limit. The value 0 has no name: it means "not given".
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    public enum tSILCL
    {
        SIL_1 = 1,
        SIL_2,
        SIL_3,
        SIL_na,
    }

    /// <summary>
    /// Category of a use case. The value 0 has no name: it means "not given".
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    public enum tInfoConfig
    {
        CAT_B = 1,
        CAT_1,
        CAT_2,
        CAT_3,
        CAT_4,
        CAT_na,
    }

    /// <summary>
    /// The language part of a library file or of a language side file. Each array is written
    /// without its empty slots.
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LanguageType
    {
        private tLanguageKey[] languageKeysField;

        private LanguageTypeInformations informationsField;

        private LanguageNameType[] groupsField;

        private LanguageNameType[] namesField;

        private LanguageNameType[] constraintsField;

        private LanguageTextType[] descriptionsField;

        private LanguageTextType[] infosField;

        private LanguageUrlType[] docFilesField;

        [System.Xml.Serialization.XmlArrayItemAttribute("LanguageKey", IsNullable = false)]
        public tLanguageKey[] LanguageKeys
        {
            get
            {
                return this.languageKeysField;
            }
            set
            {
                this.languageKeysField = value;
            }
        }

        public LanguageTypeInformations Informations
        {
            get
            {
                return this.informationsField;
            }
            set
            {
                this.informationsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Group", IsNullable = false)]
        public LanguageNameType[] Groups
        {
            get
            {
                return this.groupsField;
            }
            set
            {
                this.groupsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Name", IsNullable = false)]
        public LanguageNameType[] Names
        {
            get
            {
                return this.namesField;
            }
            set
            {
                this.namesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Constraint", IsNullable = false)]
        public LanguageNameType[] Constraints
        {
            get
            {
                return this.constraintsField;
            }
            set
            {
                this.constraintsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Description", IsNullable = false)]
        public LanguageTextType[] Descriptions
        {
            get
            {
                return this.descriptionsField;
            }
            set
            {
                this.descriptionsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Info", IsNullable = false)]
        public LanguageTextType[] Infos
        {
            get
            {
                return this.infosField;
            }
            set
            {
                this.infosField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("DocFile", IsNullable = false)]
        public LanguageUrlType[] DocFiles
        {
            get
            {
                return this.docFilesField;
            }
            set
            {
                this.docFilesField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LanguageTypeInformations
    {
        private LanguageTextType informationField;

        public LanguageTextType Information
        {
            get
            {
                return this.informationField;
            }
            set
            {
                this.informationField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class tLanguageKey
    {
        private string languageKeyField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LanguageKey
        {
            get
            {
                return this.languageKeyField;
            }
            set
            {
                this.languageKeyField = value;
            }
        }
    }

    /// <summary>
    /// A name (device, group, use case constraint) in several languages.
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LanguageNameType
    {
        private LanguageNameTypeText[] textField;

        private string keyField;

        [System.Xml.Serialization.XmlElementAttribute("Text")]
        public LanguageNameTypeText[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LanguageNameTypeText
    {
        private string languageKeyField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LanguageKey
        {
            get
            {
                return this.languageKeyField;
            }
            set
            {
                this.languageKeyField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <summary>
    /// A text (manufacturer information, device description, use case info) in several
    /// languages.
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LanguageTextType
    {
        private LanguageTextTypeText[] textField;

        private string keyField;

        [System.Xml.Serialization.XmlElementAttribute("Text")]
        public LanguageTextTypeText[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LanguageTextTypeText
    {
        private string languageKeyField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LanguageKey
        {
            get
            {
                return this.languageKeyField;
            }
            set
            {
                this.languageKeyField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <summary>
    /// A document of a device in several languages: a file path relative to the library file,
    /// or a URL.
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LanguageUrlType
    {
        private tURLLanguage[] textField;

        private string keyField;

        [System.Xml.Serialization.XmlElementAttribute("Text")]
        public tURLLanguage[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class tURLLanguage
    {
        private string languageKeyField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LanguageKey
        {
            get
            {
                return this.languageKeyField;
            }
            set
            {
                this.languageKeyField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute(DataType = "anyURI")]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
