using EVRIVIK.Project.Common;

namespace EVRIVIK.Project.components
{
    /// <summary>
    /// The language texts of one exported device: its name and its description.
    /// </summary>
    class DeviceVDMAText
    {
        public string DeviceId { get; set; }

        public LanguageNameType NameType { get; set; }

        public LanguageTextType DescriptionType { get; set; }
    }
}
