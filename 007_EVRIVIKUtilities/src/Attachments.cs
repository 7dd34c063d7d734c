/*
 * Holds a file's name, description and path as plain settable properties.
 */
namespace EVRIVIK.Utilities
{
    public class Attachments
    {
        public string FileName { get; set; }

        public string AttachmentDescription { get; set; }

        public string FilePath { get; set; }
    }
}
