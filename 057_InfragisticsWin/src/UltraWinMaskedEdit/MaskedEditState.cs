/*
 * Bit flags for caret and edit state, combined with OR. Bit 0x0080 is skipped between
 * LastCharacterInSection and AfterLastCharacter. The six caret aliases reuse the FirstSection or
 * LastSection bits, so by value they cannot be told apart from those members.
 */
using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	[Flags]
	public enum MaskedEditState
	{
		None					= 0x0000,
		Character				= 0x0001,
		FirstCharacter			= 0x0002,
		LastCharacter			= 0x0004,
		FirstSection			= 0x0008,
		LastSection				= 0x0010,
		FirstCharacterInSection = 0x0020,
		LastCharacterInSection	= 0x0040,
		AfterLastCharacter	= 0x0100,
		Selected				= 0x0200,
		UnInitialized			= 0x0400,
		FirstEditSection =0x0800,
		LastEditSection =0x1000,
		NotInEditMode =0x2000,
		CaretAtSectionStart = FirstSection,
		OnCaretAtSectionStart = FirstSection,
		InEditModeCaretAtSectionStart = FirstSection,
		CaretAtSectionEnd = LastSection,
		OnCaretAtSectionEnd = LastSection,
		InEditModeCaretAtSectionEnd = LastSection,
	}
}
