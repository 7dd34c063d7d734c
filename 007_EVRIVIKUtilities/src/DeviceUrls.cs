using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace EVRIVIK.Utilities
{
    /// <summary>
    /// Class Check for EVRIVIK produdct to prevent the serialization names.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Fields cannot be ordered."), XmlRoot("DeviceUrls")]
    public class DeviceUrls
    {
        /// This property used to Save the device list
        public ObservableCollection<string> DeviceUrlsList { get; set; }
 
        /// <summary>
        /// The list starts empty rather than null so callers and the XML serializer can add to it
        /// at once.
        /// </summary>
        public DeviceUrls()
        {
            DeviceUrlsList = new ObservableCollection<string>();
        }
    }

    /// <summary>
    /// Class Check for EVRIVIK produdct to prevent the serialization names.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Fields cannot be ordered."), XmlRoot("DeviceAttachments")]
    public class DeviceAttachments
    {
        /// <summary>
        /// This property used to save the attachments
        /// </summary>
        public ObservableCollection<Attachments> DeviceAttachmentsList { get; set; }
        
        /// <summary>
        /// initializes the new collection of <see cref="Attachments"/> class.
        /// </summary>
        public DeviceAttachments()
        {
            // Starts as an empty collection so an instance with no attachments still serializes
            // and can be appended to without a null check.
            DeviceAttachmentsList = new ObservableCollection<Attachments>();
        }
    }
}
