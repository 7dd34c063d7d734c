// Stand-in for Syncfusion DocIO (Syncfusion.DocIO): writes the in-memory WordDocument as an Office
// Open XML document (.docx) through DocumentFormat.OpenXml, which Word and LibreOffice open.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Syncfusion.DocIO.DLS;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO
{
    /// <summary>
    /// One save: sections (page size, orientation, margins, header and footer; each starts on a
    /// new page), paragraph styles, paragraphs with their runs, tables (cell widths, horizontal
    /// merges, borders, shading), inline pictures, breaks and page number fields. Lengths go from
    /// points to twips (x 20), font sizes to half points, picture sizes to EMU (x 12700).
    /// </summary>
    internal sealed class DocxWriter
    {
        /// <summary>Cell edges of different rows closer than this (twips) share one grid line.</summary>
        private const int GridSnap = 20;

        private const string DefaultStyleId = "Normal";

        private readonly MainDocumentPart main;

        private readonly Dictionary<WParagraphStyle, string> styleIds = new Dictionary<WParagraphStyle, string>();

        /// <summary>Images already stored in a part (by content hash), to store each only once there.</summary>
        private readonly Dictionary<string, string> imageIds = new Dictionary<string, string>();

        private uint nextDrawingId = 1;

        private DocxWriter(MainDocumentPart main)
        {
            this.main = main;
        }

        internal static void Write(WordDocument document, string path)
        {
            using (WordprocessingDocument package = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = package.AddMainDocumentPart();
                var writer = new DocxWriter(main);
                writer.WriteStyles(document);
                main.Document = new W.Document(writer.WriteBody(document));
            }
        }

        private static string Twips(float points)
        {
            return TwipsOf(points).ToString(CultureInfo.InvariantCulture);
        }

        private static int TwipsOf(float points)
        {
            return (int)Math.Round(points * 20);
        }

        // ---- styles

        /// <summary>
        /// Document defaults: Times New Roman 12 pt, no space between paragraphs. The default
        /// paragraph style is Word's "Normal", empty, so unstyled paragraphs keep these defaults;
        /// a style added as "Normal" is therefore written as "Normal 2".
        /// </summary>
        private void WriteStyles(WordDocument document)
        {
            var styles = new W.Styles(
                new W.DocDefaults(
                    new W.RunPropertiesDefault(new W.RunPropertiesBaseStyle(
                        new W.RunFonts
                        {
                            Ascii = WCharacterFormat.DefaultFontName,
                            HighAnsi = WCharacterFormat.DefaultFontName,
                            ComplexScript = WCharacterFormat.DefaultFontName,
                            EastAsia = WCharacterFormat.DefaultFontName
                        },
                        new W.FontSize { Val = HalfPoints(WCharacterFormat.DefaultFontSize) },
                        new W.FontSizeComplexScript { Val = HalfPoints(WCharacterFormat.DefaultFontSize) })),
                    new W.ParagraphPropertiesDefault(new W.ParagraphPropertiesBaseStyle(
                        new W.SpacingBetweenLines { Before = "0", After = "0", Line = "240", LineRule = W.LineSpacingRuleValues.Auto }))),
                new W.Style(new W.StyleName { Val = "Normal" }, new W.PrimaryStyle())
                {
                    Type = W.StyleValues.Paragraph,
                    StyleId = DefaultStyleId,
                    Default = true
                });

            var usedIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { DefaultStyleId };
            var usedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Normal" };
            foreach (WParagraphStyle style in document.Styles)
            {
                string wantedId = new string(style.Name.Where(char.IsLetterOrDigit).ToArray());
                string id = Unique(wantedId, wantedId.Length > 0 ? wantedId : "Style", usedIds);
                string name = Unique(style.Name, style.Name + " ", usedNames);
                styleIds[style] = id;

                var paragraphProperties = new W.StyleParagraphProperties();
                AppendParagraphFormat(paragraphProperties, style.ParagraphFormat);
                var runProperties = new W.StyleRunProperties();
                AppendCharacterFormat(runProperties, style.CharacterFormat);
                styles.Append(new W.Style(
                    new W.StyleName { Val = name },
                    new W.BasedOn { Val = DefaultStyleId },
                    new W.PrimaryStyle(),
                    paragraphProperties,
                    runProperties)
                {
                    Type = W.StyleValues.Paragraph,
                    StyleId = id,
                    CustomStyle = true
                });
            }

            main.AddNewPart<StyleDefinitionsPart>().Styles = styles;
        }

        /// <summary>wanted, or where it is taken (or empty) prefix followed by 2, 3, ...</summary>
        private static string Unique(string wanted, string prefix, HashSet<string> used)
        {
            string value = wanted;
            for (int n = 2; value.Length == 0 || used.Contains(value); n++)
            {
                value = prefix + n.ToString(CultureInfo.InvariantCulture);
            }
            used.Add(value);
            return value;
        }

        private static string HalfPoints(float points)
        {
            return ((int)Math.Round(points * 2)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Appends what the format sets, in schema order: spacing, ind, jc.</summary>
        private static void AppendParagraphFormat(OpenXmlCompositeElement properties, WParagraphFormat format)
        {
            if (format.BeforeSpacingValue.HasValue || format.AfterSpacingValue.HasValue)
            {
                var spacing = new W.SpacingBetweenLines();
                if (format.BeforeSpacingValue.HasValue)
                {
                    spacing.Before = Twips(format.BeforeSpacingValue.Value);
                }
                if (format.AfterSpacingValue.HasValue)
                {
                    spacing.After = Twips(format.AfterSpacingValue.Value);
                }
                properties.Append(spacing);
            }
            if (format.LeftIndentValue.HasValue)
            {
                properties.Append(new W.Indentation { Left = Twips(format.LeftIndentValue.Value) });
            }
            if (format.HorizontalAlignmentValue.HasValue)
            {
                W.JustificationValues value;
                switch (format.HorizontalAlignmentValue.Value)
                {
                    case HorizontalAlignment.Center:
                        value = W.JustificationValues.Center;
                        break;
                    case HorizontalAlignment.Right:
                        value = W.JustificationValues.Right;
                        break;
                    // Justify and every other alignment but Center and Right is written here as
                    // left; Syncfusion DocIO writes justified text as justified.
                    default:
                        value = W.JustificationValues.Left;
                        break;
                }
                properties.Append(new W.Justification { Val = value });
            }
        }

        /// <summary>Appends what the format sets, in schema order: rFonts, b, i, color, sz, szCs, vertAlign.</summary>
        private static void AppendCharacterFormat(OpenXmlCompositeElement properties, WCharacterFormat format)
        {
            if (format.FontNameValue != null)
            {
                string font = format.FontNameValue;
                properties.Append(new W.RunFonts { Ascii = font, HighAnsi = font, ComplexScript = font, EastAsia = font });
            }
            if (format.BoldValue.HasValue)
            {
                properties.Append(new W.Bold { Val = OnOffValue.FromBoolean(format.BoldValue.Value) });
            }
            if (format.ItalicValue.HasValue)
            {
                properties.Append(new W.Italic { Val = OnOffValue.FromBoolean(format.ItalicValue.Value) });
            }
            if (format.TextColorValue.HasValue && !format.TextColorValue.Value.IsEmpty)
            {
                System.Drawing.Color color = format.TextColorValue.Value;
                properties.Append(new W.Color { Val = string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B) });
            }
            if (format.FontSizeValue.HasValue)
            {
                properties.Append(new W.FontSize { Val = HalfPoints(format.FontSizeValue.Value) });
                properties.Append(new W.FontSizeComplexScript { Val = HalfPoints(format.FontSizeValue.Value) });
            }
            if (format.SubSuperScriptValue.HasValue)
            {
                // Only SubScript lowers the text. SuperScript is written here as baseline, so the
                // text is not raised; Syncfusion DocIO writes superscript text raised.
                properties.Append(new W.VerticalTextAlignment
                {
                    Val = format.SubSuperScriptValue.Value == SubSuperScript.SubScript ? W.VerticalPositionValues.Subscript : W.VerticalPositionValues.Baseline
                });
            }
        }

        // ---- sections

        /// <summary>
        /// The sections one after another. The section properties of each but the last go into a
        /// paragraph of their own after its content (1 pt high, no spacing; LibreOffice ignores
        /// line breaks in the paragraph that carries them); the last section's close the body.
        /// </summary>
        private W.Body WriteBody(WordDocument document)
        {
            var body = new W.Body();
            for (int i = 0; i < document.Sections.Count; i++)
            {
                WSection section = document.Sections[i];
                body.Append(WriteItems(section.Body, main));
                W.SectionProperties properties = WriteSectionProperties(section);
                if (i == document.Sections.Count - 1)
                {
                    body.Append(properties);
                }
                else
                {
                    body.Append(new W.Paragraph(new W.ParagraphProperties(
                        new W.SpacingBetweenLines { Before = "0", After = "0" },
                        new W.ParagraphMarkRunProperties(new W.FontSize { Val = "2" }),
                        properties)));
                }
            }
            if (document.Sections.Count == 0)
            {
                body.Append(new W.Paragraph());
            }
            return body;
        }

        private W.SectionProperties WriteSectionProperties(WSection section)
        {
            var properties = new W.SectionProperties();
            if (section.HeadersFooters.Header.Items.Count > 0)
            {
                HeaderPart part = main.AddNewPart<HeaderPart>();
                part.Header = new W.Header(WriteStory(section.HeadersFooters.Header, part));
                properties.Append(new W.HeaderReference { Type = W.HeaderFooterValues.Default, Id = main.GetIdOfPart(part) });
            }
            if (section.HeadersFooters.Footer.Items.Count > 0)
            {
                FooterPart part = main.AddNewPart<FooterPart>();
                part.Footer = new W.Footer(WriteStory(section.HeadersFooters.Footer, part));
                properties.Append(new W.FooterReference { Type = W.HeaderFooterValues.Default, Id = main.GetIdOfPart(part) });
            }
            WPageSetup setup = section.PageSetup;
            // Every section is written here to start on a new page, whatever its break code says;
            // Syncfusion DocIO writes the section's own break type, such as continuous or new
            // column.
            properties.Append(new W.SectionType { Val = W.SectionMarkValues.NextPage });
            properties.Append(new W.PageSize
            {
                Width = (uint)TwipsOf(setup.PageSize.Width),
                Height = (uint)TwipsOf(setup.PageSize.Height),
                Orient = setup.Orientation == PageOrientation.Landscape ? W.PageOrientationValues.Landscape : W.PageOrientationValues.Portrait
            });
            properties.Append(new W.PageMargin
            {
                Top = TwipsOf(setup.Margins.Top),
                Right = (uint)TwipsOf(setup.Margins.Right),
                Bottom = TwipsOf(setup.Margins.Bottom),
                Left = (uint)TwipsOf(setup.Margins.Left),
                Header = (uint)TwipsOf(setup.HeaderDistance),
                Footer = (uint)TwipsOf(setup.FooterDistance),
                Gutter = 0U
            });
            return properties;
        }

        /// <summary>A header, a footer or a cell: its items, ending with a paragraph as Word requires.</summary>
        private List<OpenXmlElement> WriteStory(WTextBody story, OpenXmlPart part)
        {
            List<OpenXmlElement> content = WriteItems(story, part);
            if (content.Count == 0 || !(content[content.Count - 1] is W.Paragraph))
            {
                content.Add(new W.Paragraph());
            }
            return content;
        }

        private List<OpenXmlElement> WriteItems(WTextBody story, OpenXmlPart part)
        {
            var content = new List<OpenXmlElement>();
            foreach (Entity item in story.Items)
            {
                var paragraph = item as WParagraph;
                if (paragraph != null)
                {
                    content.Add(WriteParagraph(paragraph, part));
                }
                else if (((WTable)item).Rows.Any(row => row.Cells.Count > 0))
                {
                    content.Add(WriteTable((WTable)item, part));
                }
            }
            return content;
        }

        // ---- paragraphs

        private W.Paragraph WriteParagraph(WParagraph paragraph, OpenXmlPart part)
        {
            var result = new W.Paragraph();
            var properties = new W.ParagraphProperties();
            if (paragraph.Style != null)
            {
                properties.Append(new W.ParagraphStyleId { Val = styleIds[paragraph.Style] });
            }
            AppendParagraphFormat(properties, paragraph.ParagraphFormat);
            if (properties.HasChildren)
            {
                result.Append(properties);
            }

            for (int i = 0; i < paragraph.ChildEntities.Count; i++)
            {
                Entity item = paragraph.ChildEntities[i];
                if (item is WTextRange)
                {
                    var range = (WTextRange)item;
                    var run = new W.Run();
                    var runProperties = new W.RunProperties();
                    AppendCharacterFormat(runProperties, range.CharacterFormat);
                    if (runProperties.HasChildren)
                    {
                        run.Append(runProperties);
                    }
                    AppendText(run, range.Text);
                    result.Append(run);
                }
                else if (item is WPicture)
                {
                    var picture = (WPicture)item;
                    if (picture.Bytes != null)
                    {
                        result.Append(new W.Run(WritePicture(picture, part)));
                    }
                }
                else if (item is Break)
                {
                    var lineBreak = new W.Break();
                    if (((Break)item).Type == BreakType.PageBreak)
                    {
                        lineBreak.Type = W.BreakValues.Page;
                    }
                    result.Append(new W.Run(lineBreak));
                }
                else if (item is WField)
                {
                    var field = (WField)item;
                    // Any field that is not FieldPage is written here as SECTIONPAGES; Syncfusion
                    // DocIO writes each field with its own field code.
                    string instruction = field.Type == FieldType.FieldPage ? " PAGE " : " SECTIONPAGES ";
                    var run = new W.Run();
                    AppendText(run, field.Text);
                    result.Append(new W.SimpleField(run) { Instruction = instruction });
                }
            }
            return result;
        }

        /// <summary>Text as w:t, line breaks (\r\n, \n, \r) as w:br, tabs as w:tab; characters XML cannot hold are left out.</summary>
        private static void AppendText(W.Run run, string text)
        {
            var pending = new StringBuilder();
            Action flush = () =>
            {
                if (pending.Length > 0)
                {
                    run.Append(new W.Text(pending.ToString()) { Space = SpaceProcessingModeValues.Preserve });
                    pending.Clear();
                }
            };
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\r' || c == '\n')
                {
                    flush();
                    run.Append(new W.Break());
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                }
                else if (c == '\t')
                {
                    flush();
                    run.Append(new W.TabChar());
                }
                else if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                {
                    pending.Append(c).Append(text[i + 1]);
                    i++;
                }
                else if (XmlConvert.IsXmlChar(c))
                {
                    pending.Append(c);
                }
            }
            flush();
            if (!run.Elements<W.Text>().Any() && !run.Elements<W.Break>().Any() && !run.Elements<W.TabChar>().Any())
            {
                run.Append(new W.Text(string.Empty));
            }
        }

        /// <summary>An inline picture; its image is stored once per part (body, header, footer).</summary>
        private W.Drawing WritePicture(WPicture picture, OpenXmlPart part)
        {
            string contentType = picture.IsJpeg ? "image/jpeg" : "image/png";
            string key = part.Uri + "|" + Convert.ToBase64String(SHA256.HashData(picture.Bytes));
            string relationshipId;
            if (!imageIds.TryGetValue(key, out relationshipId))
            {
                ImagePart image = part.AddNewPart<ImagePart>(contentType, null);
                using (var stream = new System.IO.MemoryStream(picture.Bytes))
                {
                    image.FeedData(stream);
                }
                relationshipId = part.GetIdOfPart(image);
                imageIds[key] = relationshipId;
            }

            uint id = nextDrawingId++;
            long width = (long)Math.Round(picture.Width * 12700);
            long height = (long)Math.Round(picture.Height * 12700);
            string name = "Picture " + id.ToString(CultureInfo.InvariantCulture);
            return new W.Drawing(
                new DW.Inline(
                    new DW.Extent { Cx = width, Cy = height },
                    new DW.EffectExtent { LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L },
                    new DW.DocProperties { Id = id, Name = name },
                    new DW.NonVisualGraphicFrameDrawingProperties(new A.GraphicFrameLocks { NoChangeAspect = true }),
                    new A.Graphic(
                        new A.GraphicData(
                            new PIC.Picture(
                                new PIC.NonVisualPictureProperties(
                                    new PIC.NonVisualDrawingProperties { Id = 0U, Name = name },
                                    new PIC.NonVisualPictureDrawingProperties()),
                                new PIC.BlipFill(
                                    new A.Blip { Embed = relationshipId },
                                    new A.Stretch(new A.FillRectangle())),
                                new PIC.ShapeProperties(
                                    new A.Transform2D(
                                        new A.Offset { X = 0L, Y = 0L },
                                        new A.Extents { Cx = width, Cy = height }),
                                    new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))
                        {
                            Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture"
                        }))
                {
                    DistanceFromTop = 0U,
                    DistanceFromBottom = 0U,
                    DistanceFromLeft = 0U,
                    DistanceFromRight = 0U
                });
        }

        // ---- tables

        /// <summary>A cell as written: a Start cell with the Continue cells it takes in.</summary>
        private sealed class MergedCell
        {
            public WTableCell First;
            public readonly List<WTableCell> Cells = new List<WTableCell>();
            public int Width;
        }

        /// <summary>
        /// A table with fixed column widths (rows without cells, and tables without any, are left
        /// out, as Word takes them for damage). Horizontal merges become one cell spanning grid
        /// columns (a Continue cell's content is kept unless it is only empty paragraphs); the grid
        /// is made from the cell edges of all rows.
        /// </summary>
        private W.Table WriteTable(WTable table, OpenXmlPart part)
        {
            var rows = new List<List<MergedCell>>();
            var tableRows = table.Rows.Where(row => row.Cells.Count > 0).ToList();
            foreach (WTableRow row in tableRows)
            {
                var cells = new List<MergedCell>();
                foreach (WTableCell cell in row.Cells)
                {
                    MergedCell open = cells.Count > 0 ? cells[cells.Count - 1] : null;
                    // Only horizontal merges are taken in. A cell's vertical merge setting is not
                    // written here, so cells meant to merge down stay separate; Syncfusion DocIO
                    // writes vertical merges.
                    if (cell.CellFormat.HorizontalMerge == CellMerge.Continue && open != null
                        && open.First.CellFormat.HorizontalMerge == CellMerge.Start)
                    {
                        open.Cells.Add(cell);
                    }
                    else
                    {
                        open = new MergedCell { First = cell };
                        open.Cells.Add(cell);
                        cells.Add(open);
                    }
                }
                foreach (MergedCell merged in cells)
                {
                    merged.Width = Math.Max(0, TwipsOf(merged.Cells.Sum(c => c.Width)));
                }
                rows.Add(cells);
            }

            // Grid lines: every cell's right edge, those closer than GridSnap taken as one.
            var edges = new SortedSet<int>();
            foreach (List<MergedCell> cells in rows)
            {
                int x = 0;
                foreach (MergedCell merged in cells)
                {
                    x += merged.Width;
                    edges.Add(x);
                }
            }
            var grid = new List<int> { 0 };
            foreach (int edge in edges)
            {
                if (edge - grid[grid.Count - 1] >= GridSnap)
                {
                    grid.Add(edge);
                }
            }
            Func<int, int> gridIndex = x =>
            {
                int best = 0;
                for (int i = 1; i < grid.Count; i++)
                {
                    if (Math.Abs(grid[i] - x) < Math.Abs(grid[best] - x))
                    {
                        best = i;
                    }
                }
                return best;
            };

            var result = new W.Table();
            Borders borders = table.TableFormat.Borders;
            result.Append(new W.TableProperties(
                new W.TableWidth { Width = grid[grid.Count - 1].ToString(CultureInfo.InvariantCulture), Type = W.TableWidthUnitValues.Dxa },
                new W.TableBorders(
                    Line<W.TopBorder>(borders.Top.BorderType),
                    Line<W.LeftBorder>(borders.Left.BorderType),
                    Line<W.BottomBorder>(borders.Bottom.BorderType),
                    Line<W.RightBorder>(borders.Right.BorderType),
                    Line<W.InsideHorizontalBorder>(borders.Horizontal.BorderType),
                    Line<W.InsideVerticalBorder>(borders.Vertical.BorderType)),
                new W.TableLayout { Type = W.TableLayoutValues.Fixed },
                new W.TableCellMarginDefault(
                    new W.TableCellLeftMargin { Width = 108, Type = W.TableWidthValues.Dxa },
                    new W.TableCellRightMargin { Width = 108, Type = W.TableWidthValues.Dxa })));
            var gridElement = new W.TableGrid();
            for (int i = 1; i < grid.Count; i++)
            {
                gridElement.Append(new W.GridColumn { Width = (grid[i] - grid[i - 1]).ToString(CultureInfo.InvariantCulture) });
            }
            result.Append(gridElement);

            for (int r = 0; r < rows.Count; r++)
            {
                var rowElement = new W.TableRow();
                Borders rowBorders = tableRows[r].RowFormat.Borders;
                int x = 0;
                int column = 0;
                for (int c = 0; c < rows[r].Count; c++)
                {
                    MergedCell merged = rows[r][c];
                    x += merged.Width;
                    int end = Math.Max(gridIndex(x), column + 1);
                    var cellProperties = new W.TableCellProperties(
                        new W.TableCellWidth { Width = merged.Width.ToString(CultureInfo.InvariantCulture), Type = W.TableWidthUnitValues.Dxa });
                    if (end - column > 1)
                    {
                        cellProperties.Append(new W.GridSpan { Val = end - column });
                    }
                    column = end;

                    // Borders set on the row: top and bottom of each cell, left of the first, right of the last.
                    var cellBorders = new W.TableCellBorders();
                    if (rowBorders.Top.Style.HasValue)
                    {
                        cellBorders.Append(Line<W.TopBorder>(rowBorders.Top.Style.Value));
                    }
                    if (c == 0 && rowBorders.Left.Style.HasValue)
                    {
                        cellBorders.Append(Line<W.LeftBorder>(rowBorders.Left.Style.Value));
                    }
                    if (rowBorders.Bottom.Style.HasValue)
                    {
                        cellBorders.Append(Line<W.BottomBorder>(rowBorders.Bottom.Style.Value));
                    }
                    if (c == rows[r].Count - 1 && rowBorders.Right.Style.HasValue)
                    {
                        cellBorders.Append(Line<W.RightBorder>(rowBorders.Right.Style.Value));
                    }
                    if (cellBorders.HasChildren)
                    {
                        cellProperties.Append(cellBorders);
                    }

                    System.Drawing.Color shade = merged.First.CellFormat.BackColor;
                    if (!shade.IsEmpty && shade.A != 0)
                    {
                        cellProperties.Append(new W.Shading
                        {
                            Val = W.ShadingPatternValues.Clear,
                            Color = "auto",
                            Fill = string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}", shade.R, shade.G, shade.B)
                        });
                    }

                    var cellElement = new W.TableCell(cellProperties);
                    var content = new List<OpenXmlElement>();
                    foreach (WTableCell cell in merged.Cells)
                    {
                        if (cell == merged.First || cell.Items.Any(item => !(item is WParagraph) || ((WParagraph)item).ChildEntities.Count > 0))
                        {
                            content.AddRange(WriteItems(cell, part));
                        }
                    }
                    if (content.Count == 0 || !(content[content.Count - 1] is W.Paragraph))
                    {
                        content.Add(new W.Paragraph());
                    }
                    cellElement.Append(content);
                    rowElement.Append(cellElement);
                }
                result.Append(rowElement);
            }
            return result;
        }

        /// <summary>None and Cleared: no line; Single: ½ pt; Hairline: ¼ pt, the thinnest Word draws.</summary>
        private static T Line<T>(BorderStyle style) where T : W.BorderType, new()
        {
            var line = new T { Color = "auto", Space = 0U };
            switch (style)
            {
                case BorderStyle.Single:
                    line.Val = W.BorderValues.Single;
                    line.Size = 4U;
                    break;
                case BorderStyle.Hairline:
                    line.Val = W.BorderValues.Single;
                    line.Size = 2U;
                    break;
                case BorderStyle.Cleared:
                    line.Val = W.BorderValues.Nil;
                    break;
                // Any other border style, such as double or dotted lines, is written here as no
                // line; Syncfusion DocIO draws those styles.
                default:
                    line.Val = W.BorderValues.None;
                    break;
            }
            return line;
        }
    }
}
