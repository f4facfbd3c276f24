using System;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// EventArgs for <see cref="UltraMonthViewMulti.InitializeDayToolTip"/>
	/// </summary>
	public class DayToolTipEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraMonthViewMultiBase monthViewMulti = null;
		private Day day = null;
		private string toolTip = String.Empty;
		private DateTime date = DateTime.Today;

		/// <summary>
		/// Only the owner is checked; a null message is stored as given.
		/// </summary>
		public DayToolTipEventArgs(DateTime date, string message, UltraMonthViewMultiBase owningControl)
		{
			if (owningControl == null)
				throw new ArgumentNullException();
			this.date = date;
			this.toolTip = message;
			this.monthViewMulti = owningControl;
		}

		/// <summary>
		/// Gets or sets the ToolTip for the day at the 
		/// specified cell position.  
		/// </summary>
		public string ToolTip
		{
			get { return this.toolTip; }
			set { this.toolTip = value; }
		}

		/// <summary>
		/// Specifies the date for which the tooltip is being generated.
		/// </summary>
		public DateTime Date
		{
			get { return this.date; }
		}

		/// <summary>
		/// Returns the day for whom the tooltip is being generated.
		/// </summary>
		public Day Day
		{
			get
			{
				// The day is looked up only on first access, and then cached, so handlers that
				// never read Day do not create one.
				if (this.day == null)
				{
					//true = createDayIfNecessary
					this.day = monthViewMulti.CalendarInfo.GetDay(date, true);
				}
				return day; 
			}
		}
	}
}
