// The VB project's My.Resources: the toolbar and field glyphs. The images are not in the first commit: each is a blank 16x16 placeholder.
using System.Drawing;

namespace Seldalin.CallManager.My.Resources
{
    internal static class Resources
    {
        internal static Bitmap _call => Blank();
        internal static Bitmap addMember => Blank();
        internal static Bitmap answer => Blank();
        internal static Bitmap company => Blank();
        internal static Bitmap contactIcon => Blank();
        internal static Bitmap end_Call => Blank();
        internal static Bitmap gear => Blank();
        internal static Bitmap holdCall => Blank();
        internal static Bitmap line => Blank();
        internal static Bitmap line1 => Blank();
        internal static Bitmap opportunity => Blank();
        internal static Bitmap phone_black => Blank();
        internal static Bitmap phone_field => Blank();
        internal static Bitmap phone_field_hover => Blank();
        internal static Bitmap phone_green => Blank();
        internal static Bitmap phone_white => Blank();
        internal static Bitmap recordCall => Blank();
        internal static Bitmap resumeCall => Blank();
        internal static Bitmap text_black => Blank();
        internal static Bitmap text_blue => Blank();
        internal static Bitmap text_field => Blank();
        internal static Bitmap text_field_hover => Blank();
        internal static Bitmap text_green => Blank();
        internal static Bitmap text_white => Blank();

        private static Bitmap Blank() => new Bitmap(16, 16);
    }
}
