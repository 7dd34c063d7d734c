// Stand-in for Syncfusion DocIO (Syncfusion.DocIO.DLS): paragraphs and what they hold: text runs,
// pictures, breaks and page number fields.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Syncfusion.DocIO.DLS
{
    /// <summary>A part of a document: a paragraph, a table, or an item of a paragraph.</summary>
    public abstract class Entity
    {
        internal Entity()
        {
        }
    }

    /// <summary>The items of a paragraph, in order.</summary>
    public sealed class EntityCollection
    {
        internal readonly List<Entity> Items = new List<Entity>();

        internal EntityCollection()
        {
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public Entity this[int index]
        {
            get { return Items[index]; }
        }

        public void Insert(int index, Entity entity)
        {
            if (entity is WParagraph || entity is WTable)
            {
                throw new ArgumentException("A paragraph holds only text, pictures, breaks and fields.", nameof(entity));
            }
            Items.Insert(index, entity);
        }
    }

    public interface IStyleHolder
    {
        /// <summary>Gives the paragraph the style added under that name by AddParagraphStyle.</summary>
        void ApplyStyle(string styleName);
    }

    public interface IWParagraph : IStyleHolder
    {
        WordDocument Document { get; }

        WParagraphFormat ParagraphFormat { get; }

        IWTextRange AppendText(string text);

        IWPicture AppendPicture(Image image);

        IWPicture AppendPicture(byte[] imageBytes);

        Break AppendBreak(BreakType breakType);

        WField AppendField(string fieldName, FieldType fieldType);
    }

    public sealed class WParagraph : Entity, IWParagraph
    {
        internal WParagraphStyle Style;

        internal WParagraph(WordDocument document)
        {
            Document = document;
            ChildEntities = new EntityCollection();
            ParagraphFormat = new WParagraphFormat(() => Style == null ? null : Style.ParagraphFormat);
        }

        public WordDocument Document { get; }

        public EntityCollection ChildEntities { get; }

        /// <summary>What is set here overrides the paragraph style.</summary>
        public WParagraphFormat ParagraphFormat { get; }

        /// <summary>
        /// A run of text in the paragraph's style. Line breaks in the text ("\n", "\r\n") become
        /// line breaks, tabs become tabs; null adds an empty run.
        /// </summary>
        public IWTextRange AppendText(string text)
        {
            var range = new WTextRange(this, text ?? string.Empty);
            ChildEntities.Items.Add(range);
            return range;
        }

        /// <summary>The image, stored as PNG, at its size in points (pixels at its resolution).</summary>
        public IWPicture AppendPicture(Image image)
        {
            var picture = new WPicture(Document);
            picture.LoadImage(image);
            ChildEntities.Items.Add(picture);
            return picture;
        }

        /// <summary>A PNG or JPEG image file's bytes, stored as they are.</summary>
        public IWPicture AppendPicture(byte[] imageBytes)
        {
            var picture = new WPicture(Document);
            picture.LoadImage(imageBytes);
            ChildEntities.Items.Add(picture);
            return picture;
        }

        public Break AppendBreak(BreakType breakType)
        {
            var added = new Break(Document, breakType);
            ChildEntities.Items.Add(added);
            return added;
        }

        /// <summary>
        /// A page number field; fieldName is the text shown until Word or LibreOffice works the
        /// field out (they do so for every page).
        /// </summary>
        public WField AppendField(string fieldName, FieldType fieldType)
        {
            var field = new WField(fieldName ?? string.Empty, fieldType);
            ChildEntities.Items.Add(field);
            return field;
        }

        public void ApplyStyle(string styleName)
        {
            WParagraphStyle style = Document.FindStyle(styleName);
            if (style == null)
            {
                throw new ArgumentException("The document has no paragraph style named '" + styleName + "'.", nameof(styleName));
            }
            Style = style;
        }
    }

    public interface IWTextRange
    {
        WCharacterFormat CharacterFormat { get; }
    }

    public sealed class WTextRange : Entity, IWTextRange
    {
        internal readonly string Text;

        internal WTextRange(WParagraph paragraph, string text)
        {
            Text = text;
            CharacterFormat = new WCharacterFormat(() => paragraph.Style == null ? null : paragraph.Style.CharacterFormat);
        }

        /// <summary>What is set here overrides the paragraph style.</summary>
        public WCharacterFormat CharacterFormat { get; }
    }

    public sealed class WField : Entity
    {
        internal readonly string Text;
        internal readonly FieldType Type;

        internal WField(string text, FieldType type)
        {
            Text = text;
            Type = type;
        }
    }

    public sealed class Break : Entity
    {
        internal readonly BreakType Type;

        public Break(IWordDocument document, BreakType breakType)
        {
            Type = breakType;
        }
    }
}
