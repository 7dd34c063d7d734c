// Stand-in for Microsoft's XML Diff and Patch library (XmlDiffPatch.dll): XmlDiff.Compare tells
// whether two XML nodes are alike under Options. Only the comparison is built; no diffgram is
// written.
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Microsoft.XmlDiffPatch
{
    /// <summary>
    /// Compares two XML nodes as alike or not under Options. Compare turns each node into an Item,
    /// where text, CDATA and whitespace become a string that is collapsed under IgnoreWhitespace,
    /// and passes both Items to a new Comparison. For elements, the Comparison walks both trees
    /// together, matching the namespace and local name, the attributes as a set without the xmlns
    /// declarations, and the child lists. Children builds each list by joining adjacent text and
    /// dropping comments, the declaration and the document type as Options ask. Under
    /// IgnoreChildOrder, children are grouped by an order-free hash and paired greedily. Child
    /// lists and hashes are cached by node reference for one Compare call only.
    /// </summary>
    public class XmlDiff
    {
        private const string XmlnsNamespace = "http://www.w3.org/2000/xmlns/";

        public XmlDiff()
        {
        }

        public XmlDiffOptions Options { get; set; }

        /// <summary>
        /// True when the two nodes are identical under Options: elements of the same name
        /// (namespace and local name) with the same attributes, taken as a set (namespace
        /// declarations are not compared, the names they bind are), and the same children, in
        /// order or, with IgnoreChildOrder, as a multiset; text, comments, processing
        /// instructions, declarations and document types of the same value. Adjacent text and
        /// CDATA count as one text.
        /// </summary>
        public bool Compare(XmlNode sourceNode, XmlNode changedNode)
        {
            if (sourceNode == null)
            {
                throw new ArgumentNullException(nameof(sourceNode));
            }

            if (changedNode == null)
            {
                throw new ArgumentNullException(nameof(changedNode));
            }

            return new Comparison(Options).Equal(Item.Of(sourceNode, Options), Item.Of(changedNode, Options));
        }

        private static bool Has(XmlDiffOptions options, XmlDiffOptions flag)
        {
            return (options & flag) == flag;
        }

        private static bool IsText(XmlNodeType type)
        {
            return type == XmlNodeType.Text || type == XmlNodeType.CDATA
                || type == XmlNodeType.Whitespace || type == XmlNodeType.SignificantWhitespace;
        }

        /// <summary>Whitespace runs made one space, the ends trimmed.</summary>
        private static string Collapse(string text)
        {
            var result = new StringBuilder(text.Length);
            bool space = false;
            foreach (char c in text)
            {
                if (c == ' ' || c == '\t' || c == '\r' || c == '\n')
                {
                    space = result.Length > 0;
                }
                else
                {
                    if (space)
                    {
                        result.Append(' ');
                        space = false;
                    }

                    result.Append(c);
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// A node as compared: a node of the tree, or the text of adjacent text nodes (Node is
        /// then null).
        /// </summary>
        private readonly struct Item
        {
            internal readonly XmlNode Node;

            internal readonly string Text;

            private Item(XmlNode node, string text)
            {
                Node = node;
                Text = text;
            }

            internal static Item Of(XmlNode node, XmlDiffOptions options)
            {
                return IsText(node.NodeType) ? OfText(node.Value ?? string.Empty, options) : new Item(node, null);
            }

            internal static Item OfText(string text, XmlDiffOptions options)
            {
                return new Item(null, Has(options, XmlDiffOptions.IgnoreWhitespace) ? Collapse(text) : text);
            }
        }

        private sealed class Comparison
        {
            private readonly XmlDiffOptions options;

            private readonly Dictionary<XmlNode, List<Item>> children = new Dictionary<XmlNode, List<Item>>(ReferenceEqualityComparer.Instance);

            private readonly Dictionary<XmlNode, ulong> hashes = new Dictionary<XmlNode, ulong>(ReferenceEqualityComparer.Instance);

            internal Comparison(XmlDiffOptions options)
            {
                this.options = options;
            }

            internal bool Equal(Item a, Item b)
            {
                if (a.Node == null || b.Node == null)
                {
                    return a.Node == null && b.Node == null && string.Equals(a.Text, b.Text, StringComparison.Ordinal);
                }

                XmlNode x = a.Node;
                XmlNode y = b.Node;
                if (x.NodeType != y.NodeType)
                {
                    return false;
                }

                switch (x.NodeType)
                {
                    case XmlNodeType.Element:
                        return x.LocalName == y.LocalName && x.NamespaceURI == y.NamespaceURI
                            && SameAttributes(x, y) && SameChildren(x, y);
                    case XmlNodeType.Document:
                    case XmlNodeType.DocumentFragment:
                    case XmlNodeType.EntityReference:
                        return x.Name == y.Name && SameChildren(x, y);
                    case XmlNodeType.DocumentType:
                        var dx = (XmlDocumentType)x;
                        var dy = (XmlDocumentType)y;
                        return dx.Name == dy.Name && dx.PublicId == dy.PublicId && dx.SystemId == dy.SystemId
                            && dx.InternalSubset == dy.InternalSubset;
                    default:
                        // Comments, processing instructions, the XML declaration, attributes.
                        return x.LocalName == y.LocalName && x.NamespaceURI == y.NamespaceURI && x.Value == y.Value;
                }
            }

            private static IEnumerable<XmlAttribute> Attributes(XmlNode element)
            {
                foreach (XmlAttribute attribute in element.Attributes)
                {
                    if (attribute.NamespaceURI != XmlnsNamespace)
                    {
                        yield return attribute;
                    }
                }
            }

            private static bool SameAttributes(XmlNode x, XmlNode y)
            {
                int count = 0;
                foreach (XmlAttribute attribute in Attributes(x))
                {
                    var other = y.Attributes.GetNamedItem(attribute.LocalName, attribute.NamespaceURI);
                    if (other == null || other.Value != attribute.Value)
                    {
                        return false;
                    }

                    count++;
                }

                foreach (XmlAttribute attribute in Attributes(y))
                {
                    count--;
                }

                return count == 0;
            }

            private bool SameChildren(XmlNode x, XmlNode y)
            {
                List<Item> xs = Children(x);
                List<Item> ys = Children(y);
                if (xs.Count != ys.Count)
                {
                    return false;
                }

                if (!Has(options, XmlDiffOptions.IgnoreChildOrder))
                {
                    for (int i = 0; i < xs.Count; i++)
                    {
                        if (!Equal(xs[i], ys[i]))
                        {
                            return false;
                        }
                    }

                    return true;
                }

                // Alike items have the same hash, so each item of x is matched among the unused
                // items of y with its hash. Being alike is an equivalence, so taking the first
                // match found never spoils a later one.
                var candidates = new Dictionary<ulong, List<Item>>();
                foreach (Item item in ys)
                {
                    ulong hash = Hash(item);
                    if (!candidates.TryGetValue(hash, out List<Item> list))
                    {
                        candidates[hash] = list = new List<Item>();
                    }

                    list.Add(item);
                }

                foreach (Item item in xs)
                {
                    if (!candidates.TryGetValue(Hash(item), out List<Item> list))
                    {
                        return false;
                    }

                    int match = list.FindIndex(other => Equal(item, other));
                    if (match < 0)
                    {
                        return false;
                    }

                    list.RemoveAt(match);
                }

                return true;
            }

            /// <summary>
            /// The children as compared: comments, whitespace, the declaration and the document
            /// type left out as Options say, and adjacent texts joined.
            /// </summary>
            private List<Item> Children(XmlNode node)
            {
                if (children.TryGetValue(node, out List<Item> items))
                {
                    return items;
                }

                items = new List<Item>();
                StringBuilder text = null;
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (IsText(child.NodeType))
                    {
                        text = text ?? new StringBuilder();
                        text.Append(child.Value);
                        continue;
                    }

                    if (Skipped(child.NodeType))
                    {
                        continue;
                    }

                    AddText(items, text);
                    text = null;
                    items.Add(Item.Of(child, options));
                }

                AddText(items, text);
                children[node] = items;
                return items;
            }

            private void AddText(List<Item> items, StringBuilder text)
            {
                if (text == null)
                {
                    return;
                }

                Item item = Item.OfText(text.ToString(), options);
                if (item.Text.Length > 0 || !Has(options, XmlDiffOptions.IgnoreWhitespace))
                {
                    items.Add(item);
                }
            }

            private bool Skipped(XmlNodeType type)
            {
                switch (type)
                {
                    case XmlNodeType.Comment:
                        return Has(options, XmlDiffOptions.IgnoreComments);
                    case XmlNodeType.XmlDeclaration:
                        return Has(options, XmlDiffOptions.IgnoreXmlDecl);
                    case XmlNodeType.DocumentType:
                        return Has(options, XmlDiffOptions.IgnoreDtd);
                    default:
                        return false;
                }
            }

            /// <summary>
            /// A hash that alike items share: attributes, and children under IgnoreChildOrder,
            /// are summed, so their order does not count.
            /// </summary>
            private ulong Hash(Item item)
            {
                if (item.Node == null)
                {
                    return Mix(Hash(1, item.Text));
                }

                XmlNode node = item.Node;
                if (hashes.TryGetValue(node, out ulong hash))
                {
                    return hash;
                }

                hash = Hash((ulong)node.NodeType + 2, node.LocalName);
                hash = Hash(hash, node.NamespaceURI);
                if (node.NodeType == XmlNodeType.Element)
                {
                    ulong sum = 0;
                    foreach (XmlAttribute attribute in Attributes(node))
                    {
                        sum += Mix(Hash(Hash(Hash(7, attribute.LocalName), attribute.NamespaceURI), attribute.Value));
                    }

                    hash = Mix(hash ^ sum);
                }
                else if (node.NodeType != XmlNodeType.Document && node.NodeType != XmlNodeType.DocumentFragment
                    && node.NodeType != XmlNodeType.EntityReference && node.NodeType != XmlNodeType.DocumentType)
                {
                    hash = Hash(hash, node.Value);
                }

                if (node.NodeType == XmlNodeType.Element || node.NodeType == XmlNodeType.Document
                    || node.NodeType == XmlNodeType.DocumentFragment || node.NodeType == XmlNodeType.EntityReference)
                {
                    ulong sum = 0;
                    foreach (Item child in Children(node))
                    {
                        ulong childHash = Hash(child);
                        if (Has(options, XmlDiffOptions.IgnoreChildOrder))
                        {
                            sum += childHash;
                        }
                        else
                        {
                            hash = Mix(hash * 31 + childHash);
                        }
                    }

                    hash = Mix(hash ^ sum);
                }

                hashes[node] = hash;
                return hash;
            }

            /// <summary>FNV-1a over the text, from seed; a null text counts as empty.</summary>
            private static ulong Hash(ulong seed, string text)
            {
                ulong hash = 14695981039346656037UL ^ Mix(seed);
                foreach (char c in text ?? string.Empty)
                {
                    hash = (hash ^ c) * 1099511628211UL;
                }

                return hash;
            }

            private static ulong Mix(ulong value)
            {
                value ^= value >> 33;
                value *= 0xff51afd7ed558ccdUL;
                value ^= value >> 33;
                value *= 0xc4ceb93e53ca87e9UL;
                value ^= value >> 33;
                return value;
            }
        }
    }
}
