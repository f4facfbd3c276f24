/*
 * Property ids numbered 1 to 34, with no gaps or repeats. No member has value 0, so a zero id
 * names no property. A new id added at 35 would leave every existing number unchanged.
 */
namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum PropertyIds
	{
		Appearance				= 1,
		Appearances				= 2,
		DisplayChar				= 3,
		DisplayChars			= 4,
		Section					= 5,
		Sections				= 6,
		PadChar					= 7,
		PromptChar				= 8,
		AutoSize				= 9,
		InsertMode				= 10,
		InputMask				= 11,
		Nullable				= 12,
		SelectedTextBackColor	= 13,
		SelectedTextForeColor	= 14,
		BorderStyle				= 15,
		ClipMode				= 16,
		DataMode				= 17,
		DisplayMode				= 18,
		EditAs					= 19,
		Padding					= 20,
		Text					= 21,
		Value					= 22,
		SelectedText			= 23,
		SelectionStart			= 24,
		SelectionLength			= 25,
		MaskLiteralsAppearance	= 26,
		PromptCharacterAppearance	= 27,
		SpinButtonDisplayStyle = 28,
		SpinButtonStyle		= 29,
		DisplayStyle		=30,
		MaxValue			=31,
		MinValue			=32,
		ReadOnly			=33,
		NullText			=34
	}
}
