/*
 * Mask modes numbered 0 to 4. IncludeBoth is 3, which equals IncludeLiterals plus
 * IncludePromptChars, although the enum has no Flags attribute.
 */
namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum MaskMode
	{
		Raw						= 0,
		IncludeLiterals			= 1,
		IncludePromptChars		= 2,
		IncludeBoth				= 3,
		IncludeLiteralsWithPadding = 4,
	}
}
