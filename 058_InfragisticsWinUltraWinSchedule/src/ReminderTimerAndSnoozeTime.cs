using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Globalization;
using System.Diagnostics;  // Assertions

using Microsoft.Win32;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Shared static timer that raises TimeElapsed once the earliest pending reminder time is
	/// reached.
	/// </summary>
	internal class TimerServer
	{
		private static event TimeElapsedEventHandler TimeElapsed = null;

		private static Timer timer = null;
		private static DateTime nextReminder = DateTime.MaxValue;
		private static DateTime nextReminderDefault = DateTime.MaxValue;
		private const int intervalDefault = 60000;
		private const int intervalMin = 1000;

		static TimerServer()
		{
			timer = Utilities.CreateTimer();
			timer.Interval = TimerServer.intervalDefault;
			TimerServer.nextReminder = TimerServer.nextReminderDefault;
			timer.Tick += new EventHandler(OnTimerElapsed);
			// A system clock change re-checks immediately, since the remaining interval no longer
			// matches wall-clock time.
			Microsoft.Win32.SystemEvents.TimeChanged += new EventHandler(OnSystemTimeChanged);
		}

		public static void Attach(DateTime reminderTime, TimeElapsedEventHandler timeElapsedHandler)
		{
			// if the reminder time is before our next recorded reminder time,
			// then we need to reset our timer
			if (reminderTime < TimerServer.nextReminder || TimerServer.nextReminder == DateTime.MinValue)
			{
				TimerServer.nextReminder = reminderTime;
				// Interval is recomputed from the new earliest time; a later reminder time leaves
				// the schedule unchanged.
				timer.Interval = TimerServer.GetInterval();
			}
			TimerServer.TimeElapsed += timeElapsedHandler;
			if (!timer.Enabled)
			{
				timer.Enabled = true;
			}
		}

		public static DateTime NextNotification 
		{
			get { return TimerServer.nextReminder; }
			set
			{
				// If we already have a reminder scheduled for an earlier time (no need to add a new one),
				// just return
				if ( value >= TimerServer.nextReminder && TimerServer.nextReminder != DateTime.MinValue && timer.Enabled)
					return;

				TimerServer.nextReminder = value;
				// if the reminder time is before our current one, update the interval
				timer.Interval = TimerServer.GetInterval();
				if (!timer.Enabled)
					timer.Enabled = true;
			}
		}

		public static void Detach(TimeElapsedEventHandler timeElapsedHandler)
		{
			TimerServer.TimeElapsed -= timeElapsedHandler;
			if (TimerServer.TimeElapsed == null)
			{
				// With no listeners left, the timer stops; nextReminder is kept as it was.
				timer.Enabled = false;
			}
		}

		private static void OnTimerElapsed(object sender, EventArgs e)
		{
			TimerServer.InternalTimeElapsed();
		}

		private static void OnSystemTimeChanged(object sender, EventArgs e)
		{
			// we use the time elapsed check because the timer may not yet be stopped,
			// so if we act too quickly, we might get two notifications.
			TimerServer.InternalTimeElapsed();
		}

		// this handles the current time elapsed event
		// by firing our delegate
		private static void InternalTimeElapsed()
		{
			// are we enabled? If not, then we must be starting up, setting our current time, or shutting down
			// just return and do nothing
			if (!timer.Enabled)
				return;

			// Stopping first keeps another tick from re-entering while the handlers run.
			timer.Stop();

			// if noone is listening, then just return
			if (TimerServer.TimeElapsed == null)
				return;

			DateTime currentDateTime = DateTime.Now;
			if (TimerServer.nextReminder <= currentDateTime)
			{
				// Handlers report their next due times through the event args, which then replace
				// nextReminder.
				TimerServer.FireTimeElapsedEvent(currentDateTime);
			}

			// When no handler reports a time after now, nextReminder stays at or before now and
			// the timer stays stopped until Attach or NextNotification restarts it.
			if (TimerServer.nextReminder > currentDateTime)
			{
				timer.Interval = TimerServer.GetInterval();
				timer.Start();
			}
		}

		private static int GetInterval()
		{
			int interval = TimerServer.intervalMin;
			// Interval is clamped to between 1000 ms and Int32.MaxValue ms (about 24.8 days); a
			// due time already past gives 1000 ms.
			TimeSpan diff = TimerServer.nextReminder.Subtract(DateTime.Now);
			if (diff.TotalMilliseconds > Int32.MaxValue)
			{
				interval = Int32.MaxValue;
			}
			else if (diff.TotalMilliseconds < TimerServer.intervalMin)
			{
				// never wait less than the minimum interval
				interval = TimerServer.intervalMin;
			}
			else
			{
				interval = (int)diff.TotalMilliseconds;
			}
			return interval;
		}

		// raises a time elapsed event
		private static void FireTimeElapsedEvent(DateTime signalTime)
		{
			TimeElapsedEventArgs e = new TimeElapsedEventArgs(signalTime);
			TimeElapsed.Invoke(null, e);
			// If no handler sets NextNotification, this stores MinValue, which NextNotification's
			// setter treats as nothing scheduled.
			TimerServer.nextReminder = e.NextNotification;
		}
	}

	/// <summary>
	/// Collects from all handlers the earliest due time after the signal time.
	/// </summary>
	internal class TimeElapsedEventArgs : EventArgs
	{
		DateTime signalTime;
		DateTime nextDueTime = DateTime.MinValue;

		internal TimeElapsedEventArgs(DateTime signalTime) : base()
		{
			this.signalTime = signalTime;
		}

		// Note that this sets the next due time to the earliest reminder time that's
		// not before the signal time.
		public DateTime NextNotification 
		{
			get { return nextDueTime; }
			set
			{
				// if we dont have a time yet, take any time after the signal time
				if (this.nextDueTime < this.signalTime)
				{
					// The first time accepted must be strictly after the signal time.
					if (value > this.signalTime)
					{
						this.nextDueTime = value;
					}
				}
				else if ((value < this.nextDueTime) && (value >= this.signalTime))
				{
					this.nextDueTime = value;
				}
			}
		}

		public DateTime SignalTime { get { return signalTime; } }
	}

	// The SnoozeTimeItem structure is used to define a snooze time
	internal struct SnoozeTimeItem
	{
		// The unit of time for snooze. We assume either minutes, hours, days, or months.
		private SnoozeIntervalUnits snoozeIntervalUnits;

		// The amount of time to snooze. 1 hour is interval = 1 units = SnoozeIntervalUnits.Hours.
		// Interval must not be negative.
		private int interval;

		static SnoozeTimeItem()
		{
		}

		static string Pattern
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				// Matches digits with an optional decimal part, optional spaces, a localized unit word plus any trailing
				// letters, then an optional localized before marker; the match may start anywhere
				// in the input.
				sb.Append(@"(?<interval>([0-9]([0-9])*)(");
				sb.Append(Regex.Escape(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
				sb.Append(@"[0-9]+)?)(\s)*");
				sb.Append(@"(?<unittype>");
				sb.Append(SnoozeTimeItem.MinuteUnit);
				sb.Append('|');
				sb.Append(SnoozeTimeItem.HourUnit);
				sb.Append('|');
				sb.Append(SnoozeTimeItem.DayUnit);
				sb.Append('|');
				sb.Append(SnoozeTimeItem.WeekUnit);
				sb.Append('|');
				sb.Append(SnoozeTimeItem.MonthUnit);
				sb.Append(@")(\w)*(\s)*");
				sb.Append(@"(?<beforeafter>(");
				sb.Append(SnoozeTimeItem.BeforeIndicator);
				sb.Append(@")?)");
				return sb.ToString();
			}
		}
		static string MinuteUnit
		{
			get
			{
				return SR.GetString("ReminderSnoozeTimeMinuteUnit");
			}
		}
		static string HourUnit
		{
			get
			{
				return SR.GetString("ReminderSnoozeTimeHourUnit");
			}
		}
		static string DayUnit
		{
			get
			{
				return SR.GetString("ReminderSnoozeTimeDayUnit");
			}
		}
		static string WeekUnit
		{
			get
			{
				return SR.GetString("ReminderSnoozeTimeWeekUnit");
			}
		}
		static string MonthUnit
		{
			get
			{
				return SR.GetString("ReminderSnoozeTimeMonthUnit");
			}
		}
		static string BeforeIndicator
		{
			get
			{
				return SR.GetString("ReminderSnoozeTimeBeforeAppointmentIndicator");
			}
		}

		// 1 day
		private static string DayBeforeStart { get { return SR.GetString("ReminderSnoozeTimeDayBeforeStart"); } }
		private static string DayAfterStart { get { return SR.GetString("ReminderSnoozeTimeDayAfterStart"); } }

		// n days
		private static string DaysBeforeStart { get { return SR.GetString("ReminderSnoozeTimeDaysBeforeStart"); } }
		private static string DaysAfterStart { get { return SR.GetString("ReminderSnoozeTimeDaysAfterStart"); } }

		// 1 hour
		private static string HourBeforeStart { get { return SR.GetString("ReminderSnoozeTimeHourBeforeStart"); } }
		private static string HourAfterStart { get { return SR.GetString("ReminderSnoozeTimeHourAfterStart"); } }

		// n hours
		private static string HoursBeforeStart { get { return SR.GetString("ReminderSnoozeTimeHoursBeforeStart"); } }
		private static string HoursAfterStart { get { return SR.GetString("ReminderSnoozeTimeHoursAfterStart"); } }

		// 1 minute
		private static string MinuteBeforeStart { get { return SR.GetString("ReminderSnoozeTimeMinuteBeforeStart"); } }
		private static string MinuteAfterStart { get { return SR.GetString("ReminderSnoozeTimeMinuteAfterStart"); } }

		// n minutes
		private static string MinutesBeforeStart { get { return SR.GetString("ReminderSnoozeTimeMinutesBeforeStart"); } }
		private static string MinutesAfterStart { get { return SR.GetString("ReminderSnoozeTimeMinutesAfterStart"); } }

		// 1 week
		private static string WeekBeforeStart { get { return SR.GetString("ReminderSnoozeTimeWeekBeforeStart"); } }
		private static string WeekAfterStart { get { return SR.GetString("ReminderSnoozeTimeWeekAfterStart"); } }

		// n weeks
		private static string WeeksBeforeStart { get { return SR.GetString("ReminderSnoozeTimeWeeksBeforeStart"); } }
		private static string WeeksAfterStart { get { return SR.GetString("ReminderSnoozeTimeWeeksAfterStart"); } }

		// 1 month
		private static string MonthBeforeStart { get { return SR.GetString("ReminderSnoozeTimeMonthBeforeStart"); } }
		private static string MonthAfterStart { get { return SR.GetString("ReminderSnoozeTimeMonthAfterStart"); } }

		// n months
		private static string MonthsBeforeStart { get { return SR.GetString("ReminderSnoozeTimeMonthsBeforeStart"); } }
		private static string MonthsAfterStart { get { return SR.GetString("ReminderSnoozeTimeMonthsAfterStart"); } }

		// Constructor.
		internal SnoozeTimeItem(SnoozeIntervalUnits snoozeIntervalUnits, int interval)
		{
			// The interval must be non-negative.
			if (interval >= 0)
				this.interval = interval;
			else
				this.interval = 0;

			this.snoozeIntervalUnits = snoozeIntervalUnits;
		}

		// Constructor.
		internal SnoozeTimeItem(DisplayIntervalUnits displayIntervalUnits, int interval)
		{
			// The interval must be non-negative.
			if (interval >= 0)
				this.interval = interval;
			else
				this.interval = 0;

			// Initialize the unit of time we will use (before or after)
			switch (displayIntervalUnits)
			{
				case DisplayIntervalUnits.Days:
					this.snoozeIntervalUnits = SnoozeIntervalUnits.DaysBefore;
					break;
				case DisplayIntervalUnits.Hours:
					this.snoozeIntervalUnits = SnoozeIntervalUnits.HoursBefore;
					break;
				case DisplayIntervalUnits.Months:
					this.snoozeIntervalUnits = SnoozeIntervalUnits.MonthsBefore;
					break;
				case DisplayIntervalUnits.Minutes:
				default:
					this.snoozeIntervalUnits = SnoozeIntervalUnits.MinutesBefore;
					break;
			}
		}

		// Property methods
		internal SnoozeIntervalUnits SnoozeIntervalUnits
		{
			get{return this.snoozeIntervalUnits;}
			set {this.snoozeIntervalUnits = value;}
		}

		internal int Interval
		{
			get{return this.interval;}
			set
			{
				if (value >= 0)
					this.interval = value;
			}
		}

		public static explicit operator SnoozeTimeItem(string snooze)
		{
			Regex rx = new Regex(SnoozeTimeItem.Pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			Match match = null;
			try
			{
				match = rx.Match(snooze);
			}
			catch (Exception e)
			{
				throw new InvalidCastException(SR.GetString("LER_Exception_366", snooze), e);
			}
			if (match.Success)
			{
				SnoozeIntervalUnits snoozeIntervalUnits = SnoozeIntervalUnits.Minutes;
				// Apart from the half-day case, int.Parse fails with OverflowException on digit
				// runs beyond Int32 range rather than InvalidCastException.
				int interval;
				bool before = (match.Groups["beforeafter"].Length > 0);
				string measurement = match.Groups["unittype"].Value;

				// Handle an edge case. We would like to get the SnoozeTimeItem that was
				// constructed according to a display value of 1/2 Day. ("1/2 day" should
				// be treated as "12 hours")
				if (measurement == SnoozeTimeItem.DayUnit && Double.Parse(match.Groups["interval"].Value) == 0.5)
				{
					measurement = SnoozeTimeItem.HourUnit;
					interval = 12;
				}
				else if (match.Groups["interval"].Value.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) >= 0)
				{
					// Other fractions cannot be held in whole units.
					throw new InvalidCastException(SR.GetString("LER_Exception_366", snooze));
				}
				else
				{
					interval = int.Parse(match.Groups["interval"].Value);
				}

				if (measurement == SnoozeTimeItem.MinuteUnit)
				{
					if (before)
						snoozeIntervalUnits = SnoozeIntervalUnits.MinutesBefore;
					else
						snoozeIntervalUnits = SnoozeIntervalUnits.Minutes;
				}
				else if (measurement == SnoozeTimeItem.HourUnit)
				{
					if (before)
						snoozeIntervalUnits = SnoozeIntervalUnits.HoursBefore;
					else
						snoozeIntervalUnits = SnoozeIntervalUnits.Hours;
				}
				else if (measurement == SnoozeTimeItem.DayUnit)
				{
					if (before)
						snoozeIntervalUnits = SnoozeIntervalUnits.DaysBefore;
					else
						snoozeIntervalUnits = SnoozeIntervalUnits.Days;
				}
				else if (measurement == SnoozeTimeItem.WeekUnit)
				{
					if (before)
						snoozeIntervalUnits = SnoozeIntervalUnits.DaysBefore;
					else
						snoozeIntervalUnits = SnoozeIntervalUnits.Days;

					// There are seven days in a week.
					interval = interval * 7;
				}
				else if (measurement == SnoozeTimeItem.MonthUnit)
				{
					if (before)
						snoozeIntervalUnits = SnoozeIntervalUnits.MonthsBefore;
					else
						snoozeIntervalUnits = SnoozeIntervalUnits.Months;
				}
				return new SnoozeTimeItem(snoozeIntervalUnits, interval);
			}
			throw new InvalidCastException(SR.GetString("LER_Exception_366", snooze));
		} //operator SnoozeTimeItem

		// This is called to get the snooze interval from a SnoozeTimeItem structure instance
		internal void GetDisplayIntervals(out DisplayIntervalUnits displayUnits, out int interval)
		{
			interval = this.interval;

			switch (this.snoozeIntervalUnits)
			{
				case SnoozeIntervalUnits.Months:
				case SnoozeIntervalUnits.MonthsBefore:
					displayUnits = DisplayIntervalUnits.Months;
					break;
				case SnoozeIntervalUnits.Days:
				case SnoozeIntervalUnits.DaysBefore:
					displayUnits = DisplayIntervalUnits.Days;
					break;
				case SnoozeIntervalUnits.Hours:
				case SnoozeIntervalUnits.HoursBefore:
					displayUnits = DisplayIntervalUnits.Hours;
					break;
				case SnoozeIntervalUnits.Minutes:
				case SnoozeIntervalUnits.MinutesBefore:
				default:
					displayUnits = DisplayIntervalUnits.Minutes;
					break;
			}
		}

		internal DateTime GetReminderTimeFromDate(DateTime date)
		{
			bool isBefore;
			switch (this.snoozeIntervalUnits)
			{
				case SnoozeIntervalUnits.MinutesBefore:
				case SnoozeIntervalUnits.HoursBefore:
				case SnoozeIntervalUnits.DaysBefore:
				case SnoozeIntervalUnits.MonthsBefore:
					isBefore = true;
					break;
				default:
					isBefore = false;
					break;
			}

			switch (this.snoozeIntervalUnits)
			{
				case SnoozeIntervalUnits.Months:
				case SnoozeIntervalUnits.MonthsBefore:
					// Before-units subtract the interval and the others add it, e.g. 2 HoursBefore
					// from 10:00 gives 08:00.
					return date.AddMonths(this.interval * (isBefore ? -1 : 1));
				case SnoozeIntervalUnits.Days:
				case SnoozeIntervalUnits.DaysBefore:
					return date.AddDays(this.interval * (isBefore ? -1 : 1));
				case SnoozeIntervalUnits.Hours:
				case SnoozeIntervalUnits.HoursBefore:
					return date.AddHours(this.interval * (isBefore ? -1 : 1));
				case SnoozeIntervalUnits.Minutes:
				case SnoozeIntervalUnits.MinutesBefore:
				default:
					return date.AddMinutes(this.interval * (isBefore ? -1 : 1));
			}
		}

		public override string ToString()
		{
			return this.ToString("r");
		} //ToString

		// Specifying 'G' or 'g' in the formatString will return a value in simplified units. Specifying
		// 'R' or 'r' will return ToString() without simplification of units.
		public string ToString(string format)
		{
			bool relative = true;
			bool isBefore;
			SnoozeIntervalUnits intervalUnits = this.snoozeIntervalUnits;
			int interval = this.interval;

			string str = string.Empty;

			// Starting message indicator.
			switch (intervalUnits)
			{
				case SnoozeIntervalUnits.MinutesBefore:
				case SnoozeIntervalUnits.HoursBefore:
				case SnoozeIntervalUnits.DaysBefore:
				case SnoozeIntervalUnits.MonthsBefore:
					isBefore = true;
					break;
				default:
					isBefore = false;
					break;
			}

			// The format supplied.
			if (format.ToUpper(CultureInfo.CurrentCulture).IndexOf("G") != -1) // our format string is contains "G"
				relative = false;

			if (!relative)
			{
				if (intervalUnits == SnoozeIntervalUnits.Minutes || intervalUnits == SnoozeIntervalUnits.MinutesBefore)
				{
					// For 60 minutes or more, step down to hours.
					if (interval >= 60)
					{
						intervalUnits = (isBefore ? SnoozeIntervalUnits.HoursBefore : SnoozeIntervalUnits.Hours);
						// Integer division truncates, e.g. 90 minutes shows as 1 hour.
						interval = (int)((double)interval / 60);
					}
				}

				if (intervalUnits == SnoozeIntervalUnits.Hours || intervalUnits == SnoozeIntervalUnits.HoursBefore)
				{
					// For more than 24 hours, step down to days.
					if (interval > 24)
					{
						intervalUnits = (isBefore ? SnoozeIntervalUnits.DaysBefore : SnoozeIntervalUnits.Days);
						interval = (int)((double)interval / 24);
					}
				}

				if (intervalUnits == SnoozeIntervalUnits.Days || intervalUnits == SnoozeIntervalUnits.DaysBefore)
				{
					// For 30 days or more, step down to months.
					if (interval >= 30)
					{
						intervalUnits = (isBefore ? SnoozeIntervalUnits.MonthsBefore : SnoozeIntervalUnits.Months);
						// Months are approximated as 30 days, e.g. 45 days shows as 1 month.
						interval = (int)((double)interval / 30);
					}
					// For 7 days or more, step down to weeks.
					else if (interval >= 7)
					{
						// Use a single week unit if the days round to one week.
						if (Math.Round((double)interval / 7) < 1.5)
						{
							str = String.Format(isBefore ? WeekBeforeStart : WeekAfterStart, 1);
						}
						else
						{
							// Convert to whole weeks.
							str = String.Format(isBefore ? WeeksBeforeStart : WeeksAfterStart, (int)((double)interval / 7));
						}

						// Weeks complete the conversion. Return.
						return str;
					}
				}
			}  // end if !relative;

			// The conversion.
			switch (intervalUnits)
			{
				case SnoozeIntervalUnits.Days:
				case SnoozeIntervalUnits.DaysBefore:
					if (interval != 1)
					{
						str = String.Format(isBefore ? DaysBeforeStart : DaysAfterStart, interval);
					}
					else
					{
						str = String.Format(isBefore ? DayBeforeStart : DayAfterStart, interval);
					}
					break;
				case SnoozeIntervalUnits.Minutes:
				case SnoozeIntervalUnits.MinutesBefore:
					if (interval != 1)
					{
						str = String.Format(isBefore ? MinutesBeforeStart : MinutesAfterStart, interval);
					}
					else
					{
						str = String.Format(isBefore ? MinuteBeforeStart : MinuteAfterStart, interval);
					}
					break;
				case SnoozeIntervalUnits.Months:
				case SnoozeIntervalUnits.MonthsBefore:
					if (interval != 1)
					{
						str = String.Format(isBefore ? MonthsBeforeStart : MonthsAfterStart, interval);
					}
					else
					{
						str = String.Format(isBefore ? MonthBeforeStart : MonthAfterStart, interval);
					}
					break;
				case SnoozeIntervalUnits.Hours:
				case SnoozeIntervalUnits.HoursBefore:
					// Tests the stored interval, not the simplified one, so 12 stored minutes or
					// 12 hours shown as hours both print as half a day.
					if (this.interval == 12) // 1/2 days
					{
						str = String.Format(isBefore ? DaysBeforeStart : DaysAfterStart, 0.5);
					}
					else
					{
						// Hours
						if (interval != 1)
						{
							str = String.Format(isBefore ? HoursBeforeStart : HoursAfterStart, interval);
						}
						else
						{
							str = String.Format(isBefore ? HourBeforeStart : HourAfterStart, interval);
						}
					}
					break;
			}

			// Send back our string.
			return str;
		} //ToString

	} //struct SnoozeTimeItem

} // namespace Infragistics.Win.UltraWinSchedule
