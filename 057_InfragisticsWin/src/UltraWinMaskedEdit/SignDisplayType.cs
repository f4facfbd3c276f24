namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Internal only; None is zero, so an unset value reads as None.
	/// </summary>
	internal enum SignDisplayType
	{
		None			= 0,	// We won't accept a prepended sign
		ShowWhenNegative= 1,	// We show a prepend sign only when signed number is negative
		ShowAlways		= 2,	// We prepend a sign,whether the number is positive or negative
	}
}
