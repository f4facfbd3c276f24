// Stand-in for DevExpress.XtraRichEdit.CharacterFormattingDetailedOptions: which character properties may be changed.
using System;
using DevExpress.Utils.Controls;
namespace DevExpress.XtraRichEdit {
	public class CharacterFormattingDetailedOptions : BaseOptions {
		[Flags]
		public enum Mask { UseNone = 0, UseFontName = 1, UseFontSize = 2, UseFontBold = 4, UseFontItalic = 8, UseFontUnderline = 16, UseForeColor = 32, UseBackColor = 64, UseAll = 127 }
		protected internal virtual Mask Val { get; set; } = Mask.UseAll;
		public bool IsAllowed(Mask mask) { return (Val & mask) == mask; }
	}
}
