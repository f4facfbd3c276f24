// Stand-in for the Infragistics.Shared Office XP item colours: highlight colours blended from the system colours, and an HLS colour maker.
using System;
using System.Drawing;

namespace Infragistics.Shared
{
    public static class XPItemColor
    {
        public static Color HighlightBorder { get { return SystemColors.Highlight; } }

        public static Color HighlightMouseOver { get { return Blend(SystemColors.Highlight, SystemColors.Window, 0.3f); } }

        public static Color HighlightMouseDown { get { return Blend(SystemColors.Highlight, SystemColors.Window, 0.5f); } }

        public static Color HighlightStateToolPressed { get { return Blend(SystemColors.Highlight, SystemColors.Window, 0.2f); } }

        public static Color MenuDroppedBackColor { get { return Blend(SystemColors.Control, SystemColors.Window, 0.5f); } }

        public static Color MenuDroppedBorder { get { return SystemColors.ControlDark; } }

        /// <summary>The colour with the hue (degrees), lightness and saturation (0 to 1; out of range values are clamped).</summary>
        public static Color ColorFromHLS(float hue, float lightness, float saturation)
        {
            float l = Math.Max(0f, Math.Min(1f, lightness));
            float s = Math.Max(0f, Math.Min(1f, saturation));
            float h = ((hue % 360f) + 360f) % 360f / 360f;
            if (s == 0f)
                return Color.FromArgb(ToByte(l), ToByte(l), ToByte(l));
            float q = l < 0.5f ? l * (1f + s) : l + s - l * s;
            float p = 2f * l - q;
            return Color.FromArgb(ToByte(Channel(p, q, h + 1f / 3f)), ToByte(Channel(p, q, h)), ToByte(Channel(p, q, h - 1f / 3f)));
        }

        private static float Channel(float p, float q, float t)
        {
            if (t < 0f) t += 1f;
            if (t > 1f) t -= 1f;
            if (t < 1f / 6f) return p + (q - p) * 6f * t;
            if (t < 0.5f) return q;
            if (t < 2f / 3f) return p + (q - p) * (2f / 3f - t) * 6f;
            return p;
        }

        private static int ToByte(float value) { return (int)Math.Round(Math.Max(0f, Math.Min(1f, value)) * 255f); }

        private static Color Blend(Color color, Color with, float share)
        {
            return Color.FromArgb(
                (int)(color.R * share + with.R * (1f - share)),
                (int)(color.G * share + with.G * (1f - share)),
                (int)(color.B * share + with.B * (1f - share)));
        }
    }
}
