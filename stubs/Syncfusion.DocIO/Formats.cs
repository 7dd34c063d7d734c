// Stand-in for Syncfusion DocIO (Syncfusion.DocIO.DLS): character and paragraph formats and the
// paragraph styles that carry them. A format keeps only what was set on it; reading an unset value
// gives the value of its base (a paragraph's style) or the document default.
using System;
using System.Drawing;

namespace Syncfusion.DocIO.DLS
{
    public sealed class WCharacterFormat
    {
        internal const string DefaultFontName = "Times New Roman";
        internal const float DefaultFontSize = 12;

        private readonly Func<WCharacterFormat> getBase;

        internal bool? BoldValue;
        internal bool? ItalicValue;
        internal string FontNameValue;
        internal float? FontSizeValue;
        internal Color? TextColorValue;
        internal SubSuperScript? SubSuperScriptValue;

        internal WCharacterFormat(Func<WCharacterFormat> getBase)
        {
            this.getBase = getBase;
        }

        private WCharacterFormat Base
        {
            get { return getBase == null ? null : getBase(); }
        }

        public bool Bold
        {
            get { return BoldValue ?? (Base != null && Base.Bold); }
            set { BoldValue = value; }
        }

        public bool Italic
        {
            get { return ItalicValue ?? (Base != null && Base.Italic); }
            set { ItalicValue = value; }
        }

        public string FontName
        {
            get { return FontNameValue ?? (Base != null ? Base.FontName : DefaultFontName); }
            set { FontNameValue = value; }
        }

        /// <summary>Points.</summary>
        public float FontSize
        {
            get { return FontSizeValue ?? (Base != null ? Base.FontSize : DefaultFontSize); }
            set { FontSizeValue = value; }
        }

        /// <summary>Color.Empty is the automatic colour.</summary>
        public Color TextColor
        {
            get { return TextColorValue ?? (Base != null ? Base.TextColor : Color.Empty); }
            set { TextColorValue = value; }
        }

        public SubSuperScript SubSuperScript
        {
            get { return SubSuperScriptValue ?? (Base != null ? Base.SubSuperScript : SubSuperScript.None); }
            set { SubSuperScriptValue = value; }
        }
    }

    public sealed class WParagraphFormat
    {
        private readonly Func<WParagraphFormat> getBase;

        internal float? AfterSpacingValue;
        internal float? BeforeSpacingValue;
        internal HorizontalAlignment? HorizontalAlignmentValue;
        internal float? LeftIndentValue;

        internal WParagraphFormat(Func<WParagraphFormat> getBase)
        {
            this.getBase = getBase;
        }

        private WParagraphFormat Base
        {
            get { return getBase == null ? null : getBase(); }
        }

        /// <summary>Points after the paragraph; the document default is 0.</summary>
        public float AfterSpacing
        {
            get { return AfterSpacingValue ?? (Base != null ? Base.AfterSpacing : 0); }
            set { AfterSpacingValue = value; }
        }

        /// <summary>Points before the paragraph; the document default is 0.</summary>
        public float BeforeSpacing
        {
            get { return BeforeSpacingValue ?? (Base != null ? Base.BeforeSpacing : 0); }
            set { BeforeSpacingValue = value; }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return HorizontalAlignmentValue ?? (Base != null ? Base.HorizontalAlignment : HorizontalAlignment.Left); }
            set { HorizontalAlignmentValue = value; }
        }

        /// <summary>Points.</summary>
        public float LeftIndent
        {
            get { return LeftIndentValue ?? (Base != null ? Base.LeftIndent : 0); }
            set { LeftIndentValue = value; }
        }
    }

    public interface IWParagraphStyle
    {
        WCharacterFormat CharacterFormat { get; }

        WParagraphFormat ParagraphFormat { get; }
    }

    /// <summary>A paragraph style made by WordDocument.AddParagraphStyle, found by its name.</summary>
    internal sealed class WParagraphStyle : IWParagraphStyle
    {
        internal readonly string Name;

        internal WParagraphStyle(string name)
        {
            Name = name;
            CharacterFormat = new WCharacterFormat(null);
            ParagraphFormat = new WParagraphFormat(null);
        }

        public WCharacterFormat CharacterFormat { get; }

        public WParagraphFormat ParagraphFormat { get; }
    }
}
