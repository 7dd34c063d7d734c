using System.Collections.Generic;
using System.Linq;

namespace EVRIVIK.Project.components
{
    /// <summary>
    /// The names of a use case built from its constraints, keyed by language code, and the texts
    /// of its first hierarchy level.
    /// </summary>
    class UsecaseLanguageText
    {
        public IDictionary<string, string> MapUseCaseNames { get; set; }

        public IDictionary<string, string> MapHierarchy1Names { get; set; }

        /// <summary>
        /// True when the first hierarchy level has a text, and none of its texts is empty.
        /// </summary>
        public bool IsCnstrValidHeirarchyValues()
        {
            return MapHierarchy1Names != null && MapHierarchy1Names.Count > 0
                && MapHierarchy1Names.Values.All(text => !string.IsNullOrEmpty(text));
        }
    }
}
