// Stand-in for Syncfusion DocIO (Syncfusion.DocIO.DLS): tables, their rows and cells, cell
// widths and shading, horizontal merges and borders.
using System.Collections.Generic;
using System.Drawing;

namespace Syncfusion.DocIO.DLS
{
    public interface IWTable
    {
        WTableCell this[int row, int column] { get; }

        IReadOnlyList<WTableRow> Rows { get; }

        /// <summary>The borders of the whole table.</summary>
        RowFormat TableFormat { get; }

        /// <summary>The first row's width: the sum of its cells' widths, in points.</summary>
        float Width { get; }

        /// <summary>Drops all rows and makes rows x columns empty cells of equal width.</summary>
        void ResetCells(int rows, int columns);
    }

    /// <summary>
    /// A table. A new one has single ½ pt borders all round and between the cells; its cells share
    /// the width of the text they stand in (the page's text, or the cell holding the table).
    /// </summary>
    public sealed class WTable : Entity, IWTable
    {
        private readonly WTextBody owner;

        private readonly List<WTableRow> rows = new List<WTableRow>();

        internal WTable(WTextBody owner)
        {
            this.owner = owner;
            TableFormat = new RowFormat(BorderStyle.Single);
        }

        public WTableCell this[int row, int column]
        {
            get { return rows[row].Cells[column]; }
        }

        public IReadOnlyList<WTableRow> Rows
        {
            get { return rows; }
        }

        public RowFormat TableFormat { get; }

        public float Width
        {
            get
            {
                float width = 0;
                if (rows.Count > 0)
                {
                    foreach (WTableCell cell in rows[0].Cells)
                    {
                        width += cell.Width;
                    }
                }
                return width;
            }
        }

        public void ResetCells(int rows, int columns)
        {
            this.rows.Clear();
            float width = columns > 0 ? owner.ClientWidth / columns : 0;
            for (int r = 0; r < rows; r++)
            {
                var row = new WTableRow();
                for (int c = 0; c < columns; c++)
                {
                    row.CellList.Add(new WTableCell(owner.Document, width));
                }
                this.rows.Add(row);
            }
        }
    }

    public sealed class WTableRow
    {
        internal readonly List<WTableCell> CellList = new List<WTableCell>();

        internal WTableRow()
        {
            RowFormat = new RowFormat(null);
        }

        public IReadOnlyList<WTableCell> Cells
        {
            get { return CellList; }
        }

        /// <summary>Borders set here override the table's for this row's cells.</summary>
        public RowFormat RowFormat { get; }
    }

    public sealed class WTableCell : WTextBody
    {
        internal WTableCell(WordDocument document, float width)
            : base(document)
        {
            Width = width;
            CellFormat = new CellFormat();
        }

        /// <summary>Points.</summary>
        public float Width { get; set; }

        public CellFormat CellFormat { get; }

        internal override float ClientWidth
        {
            get { return Width; }
        }
    }

    public sealed class CellFormat
    {
        internal CellFormat()
        {
            BackColor = Color.Empty;
        }

        /// <summary>The shading; Color.Empty (the default) is none.</summary>
        public Color BackColor { get; set; }

        public CellMerge HorizontalMerge { get; set; }
    }

    /// <summary>The format of a table (TableFormat) or of one row (RowFormat): its borders.</summary>
    public sealed class RowFormat
    {
        internal RowFormat(BorderStyle? style)
        {
            Borders = new Borders(style);
        }

        public Borders Borders { get; }
    }

    public sealed class Borders
    {
        private BorderStyle? borderType;

        internal readonly Border Top;
        internal readonly Border Horizontal;
        internal readonly Border Vertical;

        /// <summary>style null: no side is set, so the table's borders show.</summary>
        internal Borders(BorderStyle? style)
        {
            borderType = style;
            Top = new Border(style);
            Left = new Border(style);
            Bottom = new Border(style);
            Right = new Border(style);
            Horizontal = new Border(style);
            Vertical = new Border(style);
        }

        public Border Left { get; }

        public Border Right { get; }

        public Border Bottom { get; }

        /// <summary>Sets every side and the lines between the cells.</summary>
        public BorderStyle BorderType
        {
            get
            {
                return borderType ?? BorderStyle.None;
            }
            set
            {
                borderType = value;
                foreach (Border border in new[] { Top, Left, Bottom, Right, Horizontal, Vertical })
                {
                    border.BorderType = value;
                }
            }
        }
    }

    public sealed class Border
    {
        internal BorderStyle? Style;

        internal Border(BorderStyle? style)
        {
            Style = style;
        }

        public BorderStyle BorderType
        {
            get { return Style ?? BorderStyle.None; }
            set { Style = value; }
        }
    }
}
