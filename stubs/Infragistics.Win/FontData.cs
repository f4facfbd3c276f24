// Stand-in for the Infragistics.Win font data: the font settings of an appearance (name, size, styles), each left unset to take the base font's.
using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win
{
    public class FontData : SubObjectBase, ICloneable
    {
        private string name;
        private float sizeInPoints;
        private DefaultableBoolean bold, italic, strikeout, underline;

        public string Name
        {
            get { return this.name; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = null;
                if (this.name == value)
                    return;
                this.name = value;
                this.NotifyPropChange(FontDataPropIds.Name);
            }
        }

        /// <summary>The size in points; 0 takes the base font's size.</summary>
        public float SizeInPoints
        {
            get { return this.sizeInPoints; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (this.sizeInPoints == value)
                    return;
                this.sizeInPoints = value;
                this.NotifyPropChange(FontDataPropIds.Size);
            }
        }

        public DefaultableBoolean Bold { get { return this.bold; } set { this.Set(ref this.bold, value, FontDataPropIds.Bold); } }

        public DefaultableBoolean Italic { get { return this.italic; } set { this.Set(ref this.italic, value, FontDataPropIds.Italic); } }

        public DefaultableBoolean Strikeout { get { return this.strikeout; } set { this.Set(ref this.strikeout, value, FontDataPropIds.Strikeout); } }

        public DefaultableBoolean Underline { get { return this.underline; } set { this.Set(ref this.underline, value, FontDataPropIds.Underline); } }

        private void Set(ref DefaultableBoolean field, DefaultableBoolean value, FontDataPropIds id)
        {
            if (field == value)
                return;
            field = value;
            this.NotifyPropChange(id);
        }

        /// <summary>The appearance flags of the settings that are set.</summary>
        public AppearancePropFlags NonDefaultSettings
        {
            get
            {
                AppearancePropFlags flags = AppearancePropFlags.NotSet;
                if (this.name != null) flags |= AppearancePropFlags.FontName;
                if (this.sizeInPoints > 0) flags |= AppearancePropFlags.FontSize;
                if (this.bold != DefaultableBoolean.Default) flags |= AppearancePropFlags.FontBold;
                if (this.italic != DefaultableBoolean.Default) flags |= AppearancePropFlags.FontItalic;
                if (this.strikeout != DefaultableBoolean.Default) flags |= AppearancePropFlags.FontStrikeout;
                if (this.underline != DefaultableBoolean.Default) flags |= AppearancePropFlags.FontUnderline;
                return flags;
            }
        }

        public bool ShouldSerialize() { return this.NonDefaultSettings != AppearancePropFlags.NotSet; }

        public void Reset()
        {
            this.name = null;
            this.sizeInPoints = 0;
            this.bold = this.italic = this.strikeout = this.underline = DefaultableBoolean.Default;
            this.NotifyPropChange(FontDataPropIds.Name);
        }

        object ICloneable.Clone() { return this.Clone(); }

        public FontData Clone()
        {
            FontData copy = new FontData();
            copy.name = this.name;
            copy.sizeInPoints = this.sizeInPoints;
            copy.bold = this.bold;
            copy.italic = this.italic;
            copy.strikeout = this.strikeout;
            copy.underline = this.underline;
            return copy;
        }

        public Font CreateFont(Font baseFont) { return this.CreateFont(baseFont, 1f); }

        /// <summary>A new font: the base font with the settings that are set, its size times the scaling factor.</summary>
        public Font CreateFont(Font baseFont, float scalingFactor)
        {
            if (baseFont == null)
                baseFont = System.Windows.Forms.Control.DefaultFont;
            return new Font(this.ResolveName(baseFont), this.ResolveSize(baseFont) * scalingFactor, this.ResolveStyle(baseFont), GraphicsUnit.Point);
        }

        /// <summary>True when a setting that is set differs from the base font.</summary>
        public bool IsFontDifferentThanBase(Font baseFont)
        {
            return !this.Matches(baseFont, baseFont, 1f);
        }

        public bool IsSameFont(FontData other)
        {
            return other != null && this.name == other.name && this.sizeInPoints == other.sizeInPoints && this.bold == other.bold
                && this.italic == other.italic && this.strikeout == other.strikeout && this.underline == other.underline;
        }

        /// <summary>True when the font these settings make from the base font is the font given.</summary>
        public bool IsSameFont(Font baseFont, Font font, float scalingFactor) { return this.Matches(baseFont, font, scalingFactor); }

        /// <summary>True when both settings make the same font from the base font.</summary>
        public bool IsSameFont(Font baseFont, FontData other)
        {
            return other != null && this.ResolveName(baseFont) == other.ResolveName(baseFont)
                && this.ResolveSize(baseFont) == other.ResolveSize(baseFont) && this.ResolveStyle(baseFont) == other.ResolveStyle(baseFont);
        }

        private bool Matches(Font baseFont, Font font, float scalingFactor)
        {
            if (baseFont == null || font == null)
                return baseFont == font && this.NonDefaultSettings == AppearancePropFlags.NotSet;
            return string.Equals(this.ResolveName(baseFont), font.FontFamily.Name, StringComparison.OrdinalIgnoreCase)
                && Math.Abs(this.ResolveSize(baseFont) * scalingFactor - font.SizeInPoints) < 0.01f
                && this.ResolveStyle(baseFont) == font.Style;
        }

        private string ResolveName(Font baseFont) { return this.name ?? baseFont.FontFamily.Name; }

        private float ResolveSize(Font baseFont) { return this.sizeInPoints > 0 ? this.sizeInPoints : baseFont.SizeInPoints; }

        private FontStyle ResolveStyle(Font baseFont)
        {
            FontStyle style = baseFont.Style;
            style = Apply(style, FontStyle.Bold, this.bold);
            style = Apply(style, FontStyle.Italic, this.italic);
            style = Apply(style, FontStyle.Strikeout, this.strikeout);
            return Apply(style, FontStyle.Underline, this.underline);
        }

        private static FontStyle Apply(FontStyle style, FontStyle flag, DefaultableBoolean value)
        {
            if (value == DefaultableBoolean.True)
                return style | flag;
            if (value == DefaultableBoolean.False)
                return style & ~flag;
            return style;
        }
    }
}
