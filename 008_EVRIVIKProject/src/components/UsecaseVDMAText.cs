using EVRIVIK.Project.Common;

namespace EVRIVIK.Project.components
{
    /// <summary>
    /// The language texts of one exported use case: its name, written as a constraint, and its
    /// description.
    /// </summary>
    class UsecaseVDMAText
    {
        public int UseCaseId { get; set; }

        public LanguageNameType Constraint { get; set; }

        public LanguageTextType DescriptionType { get; set; }
    }
}
