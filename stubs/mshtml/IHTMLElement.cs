// Stand-in for Internet Explorer's HTML document model (Microsoft.mshtml): an element of the
// document. HTMLDocument gives none.
namespace mshtml
{
    public interface IHTMLElement
    {
        string innerText { get; set; }

        void setAttribute(string strAttributeName, object AttributeValue, int lFlags);

        object getAttribute(string strAttributeName, int lFlags);
    }
}
