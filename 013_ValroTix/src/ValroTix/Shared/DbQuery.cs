namespace ValroTix.Shared
{
	/// <summary>
	/// Members after None take implicit sequential values, so inserting or reordering shifts the
	/// numbers of all later operators.
	/// </summary>
	public enum QueryOperatorEnum
	{
		None = 0,
		Contains,
		ContainsData,
		DoesNotContain,
		DoesNotContainData,
		EndsWith,
		EqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		LessThan,
		LessThanOrEqualTo,
		NotEqualTo,
		StartsWith,

		AfterNext,
		DayEquals,
		MonthEquals,
		OlderThan,
		OnOrAfter,
		OnOrBefore,
		WithinLast,
		WithinNext,
		YearEquals,
		CurrentMonth,
		CurrentYear,
		NextMonth,
		LastMonth,
		NextYear,
		LastYear,
	};

	public enum QuerySpecialValues
	{
		/// <summary>
		/// Today is zero, so a default-initialised value means Today.
		/// </summary>
		Today = 0,
		Yesterday,
		Tomorrow,
	}
}
