/*
 * Holds a device's name, type id and an untyped type table, together with attachment and URL
 * lists.
 */
using System.Collections.ObjectModel;
using EVRIVIK.Utilities;

namespace EVRIVIK.Model
{
    public class DeviceObject : IAttachments
    {
        public string DeviceName { get; set; }

        public int TypeId { get; set; }

        public object TypeTable { get; set; }

        /// <summary>
        /// Backing fields for the lists below, left null until the matching getter first runs.
        /// </summary>
        private ObservableCollection<URLs> urlsList;

        private Collection<Attachments> attachmentsList;

        /// <summary>
        /// Gets the attachments list.
        /// </summary>
        /// <value>The attachments list.</value>
        public Collection<Attachments> AttachmentsList
        {
            // Each list is created empty on first read, so callers always get a usable collection;
            // that one instance is kept and shared by every later caller.
            get
            {
                if (attachmentsList == null)
                {
                    this.attachmentsList = new Collection<Attachments>();
                }

                return this.attachmentsList;
            }
        }

        public ObservableCollection<URLs> URLsList
        {
            get
            {
                if (urlsList == null)
                {
                    urlsList = new ObservableCollection<URLs>();
                }

                return this.urlsList;
            }
        }
    }
}
