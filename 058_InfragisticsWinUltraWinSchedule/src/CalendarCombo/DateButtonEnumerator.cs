/*
 * Wraps the base enumerator over a DateButtonsCollection, so foreach over that collection yields
 * typed DateButton items instead of plain objects.
 */
using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// Summary description for DateButtonEnumerator.
	/// </summary>
	public class DateButtonEnumerator : DisposableObjectEnumeratorBase
	{
        public DateButtonEnumerator(DateButtonsCollection dateButtons) : base(dateButtons)
        {
        }

		public DateButton Current
		{
			get
			{
				// Reads the base enumerator's untyped current item and casts it to DateButton.
				return (DateButton)((IEnumerator)this).Current;
			}
		}
	}
}
