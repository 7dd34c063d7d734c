using System;
using System.Xml;
using System.Xml.Serialization;

namespace EVRIVIK.Project.Common
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UseCaseTypeFunction
    {

        private bool inputFunctionField;

        private bool inputFunctionFieldSpecified;

        private bool logicFunctionField;

        private bool logicFunctionFieldSpecified;

        private bool outputFunctionField;

        private bool outputFunctionFieldSpecified;

        private string invalidinput = string.Empty;

        [System.Xml.Serialization.XmlIgnore]
        public bool InputFunction
        {
            get
            {
                return this.inputFunctionField;
            }
            set
            {
                this.inputFunctionField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("InputFunction")]
        public string InputFunctionstr
        {
            get
            {
                return System.Xml.XmlConvert.ToString(this.inputFunctionField);
            }
            set
            {
                try
                {
                    this.InputFunction = bool.Parse(value);
                }
                catch
                {
                    if (string.IsNullOrEmpty(Invalidinput))
                    {
                        Invalidinput = "InputFunction";
                    }
                }
            }
        }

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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InputFunctionSpecified
        {
            get
            {
                return this.inputFunctionFieldSpecified;
            }
            set
            {
                this.inputFunctionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool LogicFunction
        {
            get
            {
                return this.logicFunctionField;
            }
            set
            {
                this.logicFunctionField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("LogicFunction")]
        public string LogicFunctionStr
        {
            get
            {
                return System.Xml.XmlConvert.ToString(this.logicFunctionField);
            }
            set
            {
                try
                {
                    this.LogicFunction = bool.Parse(value);
                }
                catch
                {
                    if (string.IsNullOrEmpty(Invalidinput))
                    {
                        Invalidinput = "LogicFunction";
                    }
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool LogicFunctionSpecified
        {
            get
            {
                return this.logicFunctionFieldSpecified;
            }
            set
            {
                this.logicFunctionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool OutputFunction
        {
            get
            {
                return this.outputFunctionField;
            }
            set
            {
                this.outputFunctionField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("OutputFunction")]
        public string OutputFunctionStr
        {
            get
            {
                return System.Xml.XmlConvert.ToString(this.outputFunctionField);
            }
            set
            {
                try
                {
                    this.OutputFunction = bool.Parse(value);
                }
                catch
                {
                    if (string.IsNullOrEmpty(Invalidinput))
                    {
                        Invalidinput = "OutputFunction";
                    }
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutputFunctionSpecified
        {
            get
            {
                return this.outputFunctionFieldSpecified;
            }
            set
            {
                this.outputFunctionFieldSpecified = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UseCaseTypeParameter : ParameterType
    {
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public  class DeviceType
    {
        private string identifierField;

        private tKey groupField;

        private tKey nameField;

        private string partNumberField;

        private string revisionField;

        private tKey descriptionField;

        private string iconFileNameField;

        private tKey docFileNameField;

        private UseCaseType[] useCasesField;

        private string versionField;

        private Boolean archiveField;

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

        public string Identifier
        {
            get
            {
                return this.identifierField;
            }
            set
            {
                this.identifierField = value;
            }
        }

        public tKey Group
        {
            get
            {
                return this.groupField;
            }
            set
            {
                this.groupField = value;
            }
        }

        public tKey Name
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

        public string PartNumber
        {
            get
            {
                return this.partNumberField;
            }
            set
            {
                this.partNumberField = value;
            }
        }

        public string Revision
        {
            get
            {
                return this.revisionField;
            }
            set
            {
                this.revisionField = value;
            }
        }

        public tKey Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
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

        public tKey DocFileName
        {
            get
            {
                return this.docFileNameField;
            }
            set
            {
                this.docFileNameField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool Archive
        {
            get
            {
                return this.archiveField;
            }
            set
            {
                this.archiveField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Archive")]
        public string ArchiveStr
        {
            get
            {
                return System.Xml.XmlConvert.ToString(this.archiveField);
            }
            set
            {
                try
                {
                    this.Archive = bool.Parse(value);
                }
                catch
                {
                    if (string.IsNullOrEmpty(Invalidinput))
                    {
                        Invalidinput = "Archive";
                    }
                }
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("UseCase", IsNullable = false)]
        public UseCaseType[] UseCases
        {
            get
            {
                return this.useCasesField;
            }
            set
            {
                this.useCasesField = value;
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
}
