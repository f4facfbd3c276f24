/*
 * Editing actions numbered 1 to 18 with no gaps. No member is 0, so the default value of a
 * MaskedEditAction field matches no named action.
 */
namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum MaskedEditAction
	{
		NextCharacter				= 1,
		PrevCharacter				= 2,
		FirstCharacter				= 3,
		AfterLastCharacter			= 4,
		NextSection					= 5,
		PrevSection					= 6,
		Delete						= 7,
		Backspace					= 8,
		Copy						= 9,
		Cut							= 10,
		Paste						= 11,
		ToggleInsertionMode			= 12,
		SetPivot					= 13,
		SelectSection				= 14,
		UpKeyAction					= 15,
		DownKeyAction				= 16,
		NextControl					= 17,
		PrevControl					= 18,
	}
}
