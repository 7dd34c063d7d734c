// Stand-in for Syncfusion DocIO (Syncfusion.DocIO.DLS): a section, its page setup and its header
// and footer. Each section starts on a new page.
using System.Drawing;

namespace Syncfusion.DocIO.DLS
{
    public interface IWSection
    {
        WTextBody Body { get; }

        WHeadersFooters HeadersFooters { get; }

        WPageSetup PageSetup { get; }

        IWParagraph AddParagraph();

        IWTable AddTable();
    }

    public sealed class WSection : IWSection
    {
        internal WSection(WordDocument document)
        {
            PageSetup = new WPageSetup();
            Body = new HeaderFooter(document, this);
            HeadersFooters = new WHeadersFooters(document, this);
        }

        public WTextBody Body { get; }

        public WHeadersFooters HeadersFooters { get; }

        public WPageSetup PageSetup { get; }

        public IWParagraph AddParagraph()
        {
            return Body.AddParagraph();
        }

        public IWTable AddTable()
        {
            return Body.AddTable();
        }
    }

    /// <summary>
    /// The header and the footer shown on every page of the section. One left empty is written
    /// as none, so Word shows the previous section's (Word's "link to previous").
    /// </summary>
    public sealed class WHeadersFooters
    {
        internal WHeadersFooters(WordDocument document, WSection section)
        {
            Header = new HeaderFooter(document, section);
            Footer = new HeaderFooter(document, section);
        }

        public HeaderFooter Header { get; }

        public HeaderFooter Footer { get; }
    }

    /// <summary>A header, a footer or the section's main text: as wide as the page's text.</summary>
    public sealed class HeaderFooter : WTextBody
    {
        private readonly WSection section;

        internal HeaderFooter(WordDocument document, WSection section)
            : base(document)
        {
            this.section = section;
        }

        internal override float ClientWidth
        {
            get { return section.PageSetup.ClientWidth; }
        }
    }

    /// <summary>
    /// Page size and margins in points. A new section is A4 portrait (595.3 x 841.9 pt) with
    /// 72 pt margins and header and footer 36 pt from the edge. Turning the orientation swaps the
    /// width and the height.
    /// </summary>
    public sealed class WPageSetup
    {
        private PageOrientation orientation = PageOrientation.Portrait;

        internal WPageSetup()
        {
            PageSize = new SizeF(595.3f, 841.9f);
            Margins = new MarginsF { Left = 72, Right = 72, Top = 72, Bottom = 72 };
            HeaderDistance = 36;
            FooterDistance = 36;
        }

        public SizeF PageSize { get; private set; }

        public MarginsF Margins { get; }

        public PageOrientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                if (orientation != value)
                {
                    orientation = value;
                    PageSize = new SizeF(PageSize.Height, PageSize.Width);
                }
            }
        }

        /// <summary>The width between the left and right margins.</summary>
        public float ClientWidth
        {
            get { return PageSize.Width - Margins.Left - Margins.Right; }
        }

        public float HeaderDistance { get; set; }

        public float FooterDistance { get; set; }
    }

    /// <summary>Page margins in points.</summary>
    public sealed class MarginsF
    {
        public float Left { get; set; }

        public float Right { get; set; }

        internal float Top { get; set; }

        internal float Bottom { get; set; }
    }
}
