/*
 * Exposes attachment entries as a plain collection and URLs as an observable one, which raises
 * change notifications.
 */
using System.Collections.ObjectModel;
using EVRIVIK.Utilities;

namespace EVRIVIK.Model
{
    public interface IAttachments
    {
        Collection<Attachments> AttachmentsList { get; }
        ObservableCollection<URLs> URLsList { get; }
    }
}
