// Stand-in for Microsoft's XML Diff and Patch library (XmlDiffPatch.dll): the options of
// XmlDiff.Compare that the callers combine.
using System;

namespace Microsoft.XmlDiffPatch
{
    [Flags]
    public enum XmlDiffOptions
    {
        /// <summary>The children of an element are compared as a multiset, in any order.</summary>
        IgnoreChildOrder = 1,

        /// <summary>Comments are left out.</summary>
        IgnoreComments = 2,

        /// <summary>
        /// Whitespace-only text is left out, and other text is compared with its whitespace runs
        /// made one space and its ends trimmed.
        /// </summary>
        IgnoreWhitespace = 4,

        /// <summary>The XML declaration is left out.</summary>
        IgnoreXmlDecl = 8,

        /// <summary>The document type declaration is left out.</summary>
        IgnoreDtd = 16
    }
}
