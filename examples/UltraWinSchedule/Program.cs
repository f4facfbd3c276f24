// Example: creates the schedule library's controls and components, as a form or its designer would, and prints what each one's licence check answers.
// Usage: UltraWinSchedule.exe [TypeName ...]  (no names: every control and component of the library)
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;

namespace UltraWinScheduleExample
{
    public static class Program
    {
        private static readonly string[] AllTypes =
        {
            "UltraCalendarInfo", "UltraCalendarLook", "UltraDayView", "UltraWeekView", "UltraMonthViewSingle",
            "UltraMonthViewMulti", "UltraCalendarCombo", "DashboardUltraWeekView"
        };

        [STAThread]
        public static void Main(string[] args)
        {
            foreach (string name in args.Length > 0 ? args : AllTypes)
            {
                try
                {
                    using (IDisposable created = Create(name))
                        Console.WriteLine(name + ": created");
                }
                catch (LicenseException ex)
                {
                    Console.WriteLine(name + ": refused (" + ex.GetType().Name + "): " + ex.Message);
                }
            }
        }

        private static IDisposable Create(string name)
        {
            switch (name)
            {
                case "UltraCalendarInfo": return new UltraCalendarInfo();
                case "UltraCalendarLook": return new UltraCalendarLook();
                case "UltraDayView": return new UltraDayView();
                case "UltraWeekView": return new UltraWeekView();
                case "UltraMonthViewSingle": return new UltraMonthViewSingle();
                case "UltraMonthViewMulti": return new UltraMonthViewMulti();
                case "UltraCalendarCombo": return new UltraCalendarCombo();
                case "DashboardUltraWeekView": return new DashboardUltraWeekView();
                default: throw new ArgumentException("Unknown control or component: " + name);
            }
        }
    }
}
