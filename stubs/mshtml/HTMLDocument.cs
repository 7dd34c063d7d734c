// Stand-in for Internet Explorer's HTML document model (Microsoft.mshtml): the document. It is used
// to read the licence server's activation page, and the licence server always refuses here, so
// the document has no elements: no id is found and no tag name gives an element.
namespace mshtml
{
    public class HTMLDocument
    {
        public IHTMLElement getElementById(string v)
        {
            return null;
        }

        public IHTMLElementCollection getElementsByTagName(string v)
        {
            return new EmptyElementCollection();
        }
    }
}
