namespace EVRIVIK.Project.VDMALanguage
{
    using System;
    using System.Xml.Serialization;
    using EVRIVIK.Project.Common;

    /// <summary>
    /// Languages class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class VDMA66413_Language
    {
        #region Fields

        /// <summary>
        /// The manufacturer varaible
        /// </summary>
        private ManufacturerType manufacturerField;

        /// <summary>
        /// The version varaible
        /// </summary>
        private string versionField;

        /// <summary>
        /// CRC32 variable
        /// </summary>
        private string crc32Field;

        /// <summary>
        /// Crc variable
        /// </summary>
        private string crc32_OriginField;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VDMA66413_Language"/> class.
        /// </summary>
        public VDMA66413_Language()
        {
            this.versionField = "1.0.0";
        }
        #endregion

        #region Properites

        /// <summary>
        ///  Gets or sets the Manufacturer type
        /// </summary>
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

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the CRC32.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the CRC32_ origin.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Crc32_Origin
        {
            get
            {
                return this.crc32_OriginField;
            }

            set
            {
                this.crc32_OriginField = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Manufacturer type class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ManufacturerType
    {
        #region Attribute

        /// <summary>
        ///  Name Variable
        /// </summary>
        private string nameField;

        /// <summary>
        ///  dbfile name variable
        /// </summary>
        private string dBFileNameField;

        /// <summary>
        /// DBfile name_origin variable
        /// </summary>
        private string dBFileName_OriginField;

        /// <summary>
        /// The language field variable
        /// </summary>
        private LanguageType languageField;

        /// <summary>
        /// The version field variable
        /// </summary>
        private string versionField;

        /// <summary>
        /// The version_ origin field variable.
        /// </summary>
        private string version_OriginField;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the DBFile name.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "anyURI")]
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

        /// <summary>
        /// Gets or sets the DBFile name_ origin.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "anyURI")]
        public string DBFileName_Origin
        {
            get
            {
                return this.dBFileName_OriginField;
            }

            set
            {
                this.dBFileName_OriginField = value;
            }
        }

        /// <summary>
        /// Gets or sets the Language field.
        /// </summary>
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
        /// Gets or sets the version.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the Version_ origin.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version_Origin
        {
            get
            {
                return this.version_OriginField;
            }

            set
            {
                this.version_OriginField = value;
            }
        }
        #endregion
    }
}
