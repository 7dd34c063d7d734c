using System.Collections.Generic;
using EVRIVIK.Library.Model;

namespace EVRIVIK.Project.components
{
    /// <summary>
    /// An imported device with its names and descriptions keyed by language code, handed on to
    /// any device split from it.
    /// </summary>
    class DeviceLanguageText
    {
        public Device Device { get; set; }

        public IDictionary<string, string> NameText { get; set; }

        public IDictionary<string, string> DescriptionText { get; set; }
    }
}
