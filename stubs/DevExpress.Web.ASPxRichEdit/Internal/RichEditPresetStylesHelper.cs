// Stand-in for the web rich edit's RichEditPresetStylesHelper: the character styles the style gallery offers (Word's built-in Strong and Emphasis) and the size of its preview images.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public static class RichEditPresetStylesHelper {
		public const int PresetStyleItemWidth = 64;
		public const int PresetTableStyleItemHeight = 48;
		static ReadOnlyCollection<CharacterStyle> presetCharacterStyles;
		public static ReadOnlyCollection<CharacterStyle> PresetCharacterStyles {
			get {
				if (presetCharacterStyles == null) {
					DocumentModel model = new DocumentModel();
					CharacterStyle strong = new CharacterStyle(model, "Strong");
					strong.CharacterProperties.Info.FontBold = true;
					CharacterStyle emphasis = new CharacterStyle(model, "Emphasis");
					emphasis.CharacterProperties.Info.FontItalic = true;
					presetCharacterStyles = new ReadOnlyCollection<CharacterStyle>(new List<CharacterStyle> { strong, emphasis });
				}
				return presetCharacterStyles;
			}
		}
	}
}
