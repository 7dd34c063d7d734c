// Stand-in for Internet Explorer's HTML document model (Microsoft.mshtml): the elements found by
// HTMLDocument.getElementsByTagName, walked with foreach. HTMLDocument gives empty ones.
using System.Collections;

namespace mshtml
{
    public interface IHTMLElementCollection : IEnumerable
    {
    }

    internal sealed class EmptyElementCollection : IHTMLElementCollection
    {
        public IEnumerator GetEnumerator()
        {
            return new object[0].GetEnumerator();
        }
    }
}
