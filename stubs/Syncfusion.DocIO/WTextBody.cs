// Stand-in for Syncfusion DocIO (Syncfusion.DocIO.DLS): a run of paragraphs and tables, the text
// of a section, a header, a footer or a table cell.
using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS
{
    public abstract class WTextBody
    {
        internal readonly WordDocument Document;

        /// <summary>The paragraphs and tables, in order.</summary>
        internal readonly List<Entity> Items = new List<Entity>();

        internal WTextBody(WordDocument document)
        {
            Document = document;
        }

        /// <summary>The width a new table shares out among its columns, in points.</summary>
        internal abstract float ClientWidth { get; }

        public IWParagraph AddParagraph()
        {
            var paragraph = new WParagraph(Document);
            Items.Add(paragraph);
            return paragraph;
        }

        /// <summary>A new table without cells; ResetCells gives it rows and columns.</summary>
        public IWTable AddTable()
        {
            var table = new WTable(this);
            Items.Add(table);
            return table;
        }
    }
}
