// Stand-in for Syncfusion DocIO (Syncfusion.DocIO.DLS): the Word document. It is built in memory
// (sections, paragraph styles) and written as an Office Open XML document (.docx) on Save,
// through DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using Syncfusion.DocIO;

namespace Syncfusion.DocIO.DLS
{
    public interface IWordDocument
    {
        IWParagraphStyle AddParagraphStyle(string name);

        IWSection AddSection();
    }

    public sealed class WordDocument : IWordDocument
    {
        internal readonly List<WSection> Sections = new List<WSection>();

        internal readonly List<WParagraphStyle> Styles = new List<WParagraphStyle>();

        public WordDocument()
        {
        }

        /// <summary>
        /// A new paragraph style; one added again under the same name takes the old one's place.
        /// </summary>
        public IWParagraphStyle AddParagraphStyle(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A paragraph style needs a name.", nameof(name));
            }
            Styles.RemoveAll(style => style.Name == name);
            var added = new WParagraphStyle(name);
            Styles.Add(added);
            return added;
        }

        /// <summary>
        /// A new section at the end, A4 portrait with 72 pt margins; it starts on a new page.
        /// </summary>
        public IWSection AddSection()
        {
            var section = new WSection(this);
            Sections.Add(section);
            return section;
        }

        /// <summary>
        /// Writes the document to the file as Office Open XML (.docx), whatever its extension;
        /// an existing file is replaced. Word and LibreOffice tell the format from the content.
        /// </summary>
        public void Save(string fileName)
        {
            DocxWriter.Write(this, fileName);
        }

        /// <summary>Releases the content; the document is empty afterwards.</summary>
        public void Close()
        {
            Sections.Clear();
            Styles.Clear();
        }

        internal WParagraphStyle FindStyle(string name)
        {
            return Styles.Find(style => style.Name == name);
        }
    }
}
