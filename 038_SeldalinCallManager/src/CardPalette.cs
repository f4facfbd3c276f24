/*
 * Fixed RGB colours shared by the card windows. CardWindow paints its header background, title
 * text, header rule and fallback border from these fields. Header glyph buttons take MutedColor.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager
{
	[StandardModule]
	public sealed class CardPalette
	{
		public static readonly Color ActBlue = Color.FromArgb(0, 85, 143);

		public static readonly Color SuccessGreen = Color.FromArgb(0, 136, 122);

		public static readonly Color TextColor = Color.FromArgb(42, 53, 61);

		public static readonly Color MutedColor = Color.FromArgb(135, 155, 167);

		/// <summary>
		/// Used for the header rule and, packed as R | G&lt;&lt;8 | B&lt;&lt;16, as the DWM window
		/// border colour.
		/// </summary>
		public static readonly Color BorderColor = Color.FromArgb(202, 210, 217);

		public static readonly Color FallbackBorder = Color.FromArgb(200, 206, 212);

		public static readonly Color InputBorder = Color.FromArgb(170, 180, 188);

		public static readonly Color DangerRed = Color.FromArgb(161, 17, 17);

		public static readonly Color HeaderBg = Color.FromArgb(244, 245, 247);

		public static readonly Color PillBg = Color.FromArgb(221, 225, 227);

		public static readonly Color RecOrange = Color.FromArgb(254, 80, 0);
	}
}
