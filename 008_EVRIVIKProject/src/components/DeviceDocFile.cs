using System.Collections.Generic;

namespace EVRIVIK.Project.components
{
    /// <summary>
    /// The document references of one imported device, keyed by language code.
    /// </summary>
    class DeviceDocFile
    {
        public string DeviceIdentifier { get; set; }

        public IDictionary<string, string> MapDocFileNames { get; set; }
    }
}
