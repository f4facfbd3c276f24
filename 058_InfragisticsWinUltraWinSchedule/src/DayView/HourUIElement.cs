/*
 * Shows the hour part of a time-slot descriptor's label as text. The day view resolves its
 * appearance first, and the base text element then fills in whatever is still requested. A shared
 * static helper supplies default font values from a small or a large set, used only for font
 * properties that are requested but not yet set.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	public class HourUIElement : Infragistics.Win.TextUIElement
	{
        /// <summary>
        /// The initial text "99" is replaced when TimeSlotDescriptorUIElement.PositionChildElements
        /// assigns Text on each layout pass.
        /// </summary>
        public HourUIElement(UIElement parent) : base(parent, "99")
        {
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The day view resolves first, so its values win; the base call then sees only the
            // flags the day view left requested.
            this.DayView.ResolveHourElementAppearance(ref appearance, ref requestedProps);

            base.InitAppearance (ref appearance, ref requestedProps);
        }

		internal UltraDayView DayView
		{
			get { return (UltraDayView)this.Control; }
		}

        /// <summary>
        /// Each of the six font properties gets its default only if it is requested and not already
        /// set, and its flag is then cleared so later resolvers leave it alone. Example: if
        /// FontName and FontSize are requested but FontSize is already set, only the name gets a
        /// default, only FontName is cleared, and FontSize stays requested.
        /// </summary>
        internal static void SetFontAppearanceDefaults(bool useLargeFont, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if ((requestedProps & AppearancePropFlags.FontName) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
            {
                appearance.FontData.Name = useLargeFont ? TimeSlotDescriptorUIElement.LARGE_FONT_NAME : TimeSlotDescriptorUIElement.SMALL_FONT_NAME;
                requestedProps &= ~AppearancePropFlags.FontName;
            }

            if ((requestedProps & AppearancePropFlags.FontSize) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
            {
                // The cast gives the conditional a float type: 16 points when useLargeFont is
                // true, otherwise 8.
                appearance.FontData.SizeInPoints = useLargeFont ? TimeSlotDescriptorUIElement.LARGE_FONT_SIZE : (float)TimeSlotDescriptorUIElement.SMALL_FONT_SIZE;
                requestedProps &= ~AppearancePropFlags.FontSize;
            }

            if ((requestedProps & AppearancePropFlags.FontBold) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
            {
                appearance.FontData.Bold = useLargeFont ? TimeSlotDescriptorUIElement.LARGE_FONT_BOLD : TimeSlotDescriptorUIElement.SMALL_FONT_BOLD;
                requestedProps &= ~AppearancePropFlags.FontBold;
            }

            if ((requestedProps & AppearancePropFlags.FontItalic) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontItalic))
            {
                appearance.FontData.Italic = useLargeFont ? TimeSlotDescriptorUIElement.LARGE_FONT_ITALIC : TimeSlotDescriptorUIElement.SMALL_FONT_ITALIC;
                requestedProps &= ~AppearancePropFlags.FontItalic;
            }

            if ((requestedProps & AppearancePropFlags.FontUnderline) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline))
            {
                appearance.FontData.Underline = useLargeFont ? TimeSlotDescriptorUIElement.LARGE_FONT_UNDERLINE : TimeSlotDescriptorUIElement.SMALL_FONT_UNDERLINE;
                requestedProps &= ~AppearancePropFlags.FontUnderline;
            }

            if ((requestedProps & AppearancePropFlags.FontStrikeout) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontStrikeout))
            {
                appearance.FontData.Strikeout = useLargeFont ? TimeSlotDescriptorUIElement.LARGE_FONT_STRIKEOUT : TimeSlotDescriptorUIElement.SMALL_FONT_STRIKEOUT;
                requestedProps &= ~AppearancePropFlags.FontStrikeout;
            }
        }
    }
}
