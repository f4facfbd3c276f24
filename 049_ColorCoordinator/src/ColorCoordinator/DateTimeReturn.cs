/*
 * Carries a DateTime value alongside a settable flag marking whether it is valid.
 */
using System;

namespace ColorCoordinator
{
    public class DateTimeReturn
    {
		public bool IsValidDateTime { get; set; }
		public DateTime DateTimeValue { get; set; }
	}
}
