namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// State for the statemachine for MaskedEdit processing.
	/// </summary>
	internal enum State
	{
		/// <summary>
		/// Initial is zero, so a fresh state value starts the machine at Initial.
		/// </summary>
		Initial			= 0,
		LiteralEscape	= 1,	// next char escaped with \ char
		Date			= 2,	// date mask
		Time			= 3,	// Time char
		DateTime		= 4,	// dat and time (abstract -- not indicated in input mask)
		Number			= 5,	// number
		FractionPart		= 6,	// fractional part of number
	};
}
