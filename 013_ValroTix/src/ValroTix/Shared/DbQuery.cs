/*
 * Defines numbered operators for query filters and named date anchors for query values. Operator
 * numbers follow declaration order from None = 0, so text and comparison operators come first,
 * then date operators; each alias reuses an existing number rather than adding one.
 */
namespace ValroTix.Shared
{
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

		/// <summary>
		/// Date operators continue the numbering: AfterNext is 13 because StartsWith, the
		/// thirteenth member, is 12.
		/// </summary>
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
		// Operators only 014's query engines name, after the others so that no number changes.
		IsDaysFromNow,
		ThisWeek,
		LastWeek,

		// The same operators under the spellings of 014's LookupEngine and QueryEngineOLD.
		EqualExact = EqualTo,
		Equal = EqualTo,
		Equals = EqualTo,
		NotEqualExact = NotEqualTo,
		NotEquals = NotEqualTo,
		ContainsText = Contains,
		NotContainsText = DoesNotContain,
		DoesntContain = DoesNotContain,
		BeginsWithText = StartsWith,
		EndsWithText = EndsWith,
		IsEmpty = DoesNotContainData,
		EmptyDate = DoesNotContainData,
		IsNotEmpty = ContainsData,
		NotEmptyDate = ContainsData,
		Earlier = LessThan,
		EarlierOrEqual = LessThanOrEqualTo,
		LessThanEqualTo = LessThanOrEqualTo,
		Later = GreaterThan,
		LaterOrEqual = GreaterThanOrEqualTo,
		GreaterThanEqualTo = GreaterThanOrEqualTo,
		EqualOrEarlier = OnOrBefore,
		EqualOrLater = OnOrAfter,
		ThisCalendarMonth = CurrentMonth,
		Thismonth = CurrentMonth,
		LastCalendarMonth = LastMonth,
		NextCalendarMonth = NextMonth,
		ThisCalendarYear = CurrentYear,
		ThisYear = CurrentYear,
		LastCalendarYear = LastYear,
		NextCalendarYear = NextYear,
		NDaysFromNowEnds = WithinLast,
		IsLessThanXdaysAgo = WithinLast,
		NDaysFromNowBegins = WithinNext,
		IsGreaterThanXdaysAgo = WithinNext,
		OverForNDays = OlderThan,
	};

	/// <summary>
	/// Today is 0, so a default QuerySpecialValues means Today.
	/// </summary>
	public enum QuerySpecialValues
	{
		Today = 0,
		Yesterday,
		Tomorrow,
	}
}
