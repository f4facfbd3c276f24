using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

public class ScheduleTests
{
    private static readonly Assembly Schedule = typeof(Appointment).Assembly;

    private static object Get(object target, string property)
    {
        return target.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target, null);
    }

    /// <summary>The reminder timer's internal snooze item, read from text as the reminder dialogs do.</summary>
    private static object ParseSnooze(string text)
    {
        Type item = Schedule.GetType("Infragistics.Win.UltraWinSchedule.SnoozeTimeItem");
        try
        {
            return item.GetMethod("op_Explicit", new[] { typeof(string) }).Invoke(null, new object[] { text });
        }
        catch (TargetInvocationException ex)
        {
            throw ex.InnerException;
        }
    }

    private static object NewSnooze(SnoozeIntervalUnits units, int interval)
    {
        Type item = Schedule.GetType("Infragistics.Win.UltraWinSchedule.SnoozeTimeItem");
        return item.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(SnoozeIntervalUnits), typeof(int) }, null)
            .Invoke(new object[] { units, interval });
    }

    private static string FormatSnooze(SnoozeIntervalUnits units, int interval, string format)
    {
        object item = NewSnooze(units, interval);
        return (string)item.GetType().GetMethod("ToString", new[] { typeof(string) }).Invoke(item, new object[] { format });
    }

    private static object NewTimeElapsed(DateTime signal)
    {
        Type args = Schedule.GetType("Infragistics.Win.UltraWinSchedule.TimeElapsedEventArgs");
        return args.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(DateTime) }, null).Invoke(new object[] { signal });
    }

    [Fact]
    public void EveryControlAndComponentIsRefusedItsLicence()
    {
        string output = Tests.Run.Main("UltraWinSchedule");
        foreach (string name in new[] { "UltraCalendarInfo", "UltraCalendarLook", "UltraDayView", "UltraWeekView", "UltraMonthViewSingle", "UltraMonthViewMulti", "UltraCalendarCombo", "DashboardUltraWeekView" })
            Assert.Contains(name + ": refused (LicenseException)", output);
        Assert.DoesNotContain("created", output);
    }

    [Fact]
    public void AppointmentTimesKeepStartBeforeEnd()
    {
        Assert.Throws<ArgumentException>(() => new Appointment(new DateTime(2024, 3, 5, 10, 0, 0), new DateTime(2024, 3, 5, 9, 0, 0)));

        Appointment appointment = new Appointment(new DateTime(2024, 3, 5, 9, 0, 0), new DateTime(2024, 3, 5, 10, 0, 0));
        appointment.StartDateTime = new DateTime(2024, 3, 5, 11, 30, 45);
        Assert.Equal(new DateTime(2024, 3, 5, 11, 30, 0), appointment.StartDateTime);
        Assert.Equal(appointment.StartDateTime, appointment.EndDateTime);

        appointment.EndDateTime = new DateTime(2024, 3, 4, 8, 0, 0);
        Assert.Equal(new DateTime(2024, 3, 4, 8, 0, 0), appointment.StartDateTime);
    }

    [Fact]
    public void ReminderIsDueBeforeTheStartOrAfterTheSnooze()
    {
        Appointment appointment = new Appointment(new DateTime(2024, 3, 5, 14, 0, 0), new DateTime(2024, 3, 5, 15, 0, 0));
        Reminder reminder = appointment.Reminder;
        Assert.Equal(new DateTime(2024, 3, 5, 13, 45, 0), Get(reminder, "ReminderDate"));

        reminder.DisplayInterval = 2;
        reminder.DisplayIntervalUnits = DisplayIntervalUnits.Days;
        Assert.Equal(new DateTime(2024, 3, 3, 14, 0, 0), Get(reminder, "ReminderDate"));

        reminder.Snooze(SnoozeIntervalUnits.Hours, 3);
        reminder.SnoozeTime = new DateTime(2024, 3, 5, 9, 10, 0);
        Assert.Equal(new DateTime(2024, 3, 5, 12, 10, 0), Get(reminder, "ReminderDate"));
        reminder.Snooze(SnoozeIntervalUnits.MinutesBefore, 5);
        Assert.Equal(new DateTime(2024, 3, 5, 13, 55, 0), Get(reminder, "ReminderDate"));

        Assert.Throws<ArgumentOutOfRangeException>(() => reminder.DisplayInterval = -1);
        Assert.Throws<ArgumentOutOfRangeException>(() => reminder.Snooze(SnoozeIntervalUnits.Minutes, -1));
    }

    [Fact]
    public void SnoozeTextIsReadAndWrittenInUnits()
    {
        object item = ParseSnooze("2 hours before start");
        Assert.Equal(SnoozeIntervalUnits.HoursBefore, Get(item, "SnoozeIntervalUnits"));
        Assert.Equal(2, Get(item, "Interval"));

        item = ParseSnooze("1 week");
        Assert.Equal(SnoozeIntervalUnits.Days, Get(item, "SnoozeIntervalUnits"));
        Assert.Equal(7, Get(item, "Interval"));
        Assert.Throws<InvalidCastException>(() => ParseSnooze("soon"));

        Assert.Equal("90 minutes", FormatSnooze(SnoozeIntervalUnits.Minutes, 90, "r"));
        Assert.Equal("1 hour", FormatSnooze(SnoozeIntervalUnits.Minutes, 90, "g"));
        Assert.Equal("2 weeks before start", FormatSnooze(SnoozeIntervalUnits.DaysBefore, 14, "g"));
    }

    [Fact]
    public void TimerKeepsTheEarliestNotificationAfterTheSignal()
    {
        DateTime signal = new DateTime(2024, 3, 5, 12, 0, 0);
        object args = NewTimeElapsed(signal);
        PropertyInfo next = args.GetType().GetProperty("NextNotification");
        next.SetValue(args, signal.AddMinutes(-5), null);
        Assert.Equal(DateTime.MinValue, next.GetValue(args, null));
        next.SetValue(args, signal.AddMinutes(30), null);
        next.SetValue(args, signal.AddMinutes(45), null);
        next.SetValue(args, signal.AddMinutes(10), null);
        Assert.Equal(signal.AddMinutes(10), next.GetValue(args, null));

        // An appointment whose reminder is not yet due asks to be woken at the reminder time.
        Appointment appointment = new Appointment(signal.AddHours(2), signal.AddHours(3));
        appointment.Reminder.Enabled = true;
        args = NewTimeElapsed(signal);
        typeof(Appointment).GetMethod("OnTimeElapsed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(appointment, new[] { null, args });
        Assert.Equal(signal.AddHours(2).AddMinutes(-15), next.GetValue(args, null));
    }

    [Fact]
    public void ActionWithParametersIsSavedAndLoaded()
    {
        AppointmentAction action = new AppointmentAction();
        action.Command = "notepad.exe";
        action.Parameters = "agenda.txt";
        BinaryFormatter formatter = new BinaryFormatter();
        using (MemoryStream stream = new MemoryStream())
        {
            formatter.Serialize(stream, action);
            stream.Position = 0;
            AppointmentAction loaded = (AppointmentAction)formatter.Deserialize(stream);
            Assert.Equal("notepad.exe", loaded.Command);
            Assert.Equal("agenda.txt", loaded.Parameters);
        }
    }

    [Fact]
    public void ActionTakenFromAnotherAppointmentIsCopied()
    {
        Appointment first = new Appointment(new DateTime(2024, 3, 5, 9, 0, 0), new DateTime(2024, 3, 5, 10, 0, 0));
        Appointment second = new Appointment(new DateTime(2024, 3, 6, 9, 0, 0), new DateTime(2024, 3, 6, 10, 0, 0));
        first.Action.Command = "notepad.exe";
        second.Action = first.Action;
        Assert.NotSame(first.Action, second.Action);
        Assert.Same(first, first.Action.Appointment);
        Assert.Same(second, second.Action.Appointment);
        Assert.Equal("notepad.exe", second.Action.Command);
    }

    [Fact]
    public void TabClosesTheDroppedDownCalendar()
    {
        Infragistics.Win.UltraWinSchedule.CalendarCombo.KeyActionMappings mappings = new Infragistics.Win.UltraWinSchedule.CalendarCombo.KeyActionMappings();
        long state = (long)CalendarComboState.DroppedDown;
        KeyActionMappingBase[] found = mappings.GetActionMappings(Keys.Tab, state, SpecialKeys.None);
        Assert.Contains(found, m => CalendarComboAction.CloseUp.Equals(m.ActionCode));
        Assert.True(mappings.IsActionAllowed(CalendarComboAction.CloseUp, state));
    }

    private static void IgnoreTimeElapsed(object sender, EventArgs e)
    {
    }

    [Fact]
    public void HalfDaySnoozeTextReadsBackAsTwelveHours()
    {
        object item = ParseSnooze(FormatSnooze(SnoozeIntervalUnits.Hours, 12, "r"));
        Assert.Equal(SnoozeIntervalUnits.Hours, Get(item, "SnoozeIntervalUnits"));
        Assert.Equal(12, Get(item, "Interval"));
    }

    [Fact]
    public void ReminderAttachedAfterAFiringIsScheduledForItsTime()
    {
        Type server = Schedule.GetType("Infragistics.Win.UltraWinSchedule.TimerServer");
        Type handlerType = Schedule.GetType("Infragistics.Win.UltraWinSchedule.TimeElapsedEventHandler");
        Delegate handler = Delegate.CreateDelegate(handlerType, typeof(ScheduleTests).GetMethod("IgnoreTimeElapsed", BindingFlags.Static | BindingFlags.NonPublic));
        MethodInfo attach = server.GetMethod("Attach", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        MethodInfo detach = server.GetMethod("Detach", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        PropertyInfo next = server.GetProperty("NextNotification", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            // A firing whose listeners report no later reminder leaves the server with nothing scheduled.
            attach.Invoke(null, new object[] { DateTime.Now.AddMinutes(-1), handler });
            server.GetMethod("FireTimeElapsedEvent", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { DateTime.Now });

            DateTime due = DateTime.Now.AddMinutes(10);
            attach.Invoke(null, new object[] { due, handler });
            Assert.Equal(due, next.GetValue(null, null));
        }
        finally
        {
            detach.Invoke(null, new object[] { handler });
            detach.Invoke(null, new object[] { handler });
        }
    }

    [Fact]
    public void NullTimeSlotComparesUnequalToASlot()
    {
        ConstructorInfo ctor = typeof(SelectableTimeSlot).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic)[0];
        DateTime start = new DateTime(2024, 3, 5, 9, 0, 0);
        SelectableTimeSlot slot = (SelectableTimeSlot)ctor.Invoke(new object[] { null, start, start.AddMinutes(29), SelectableTimeSlotType.TimeSlotSelection, 0 });
        SelectableTimeSlot none = null;
        Assert.False(none == slot);
        Assert.True(none != slot);
    }

    /// <summary>Runs one of the control base's internal format string helpers, which take the string by ref.</summary>
    private static string RunFormatHelper(string method, string format)
    {
        object[] args = { format };
        try
        {
            typeof(UltraScheduleControlBase).GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
        }
        catch (TargetInvocationException ex)
        {
            throw ex.InnerException;
        }
        return (string)args[0];
    }

    [Fact]
    public void FormatOfOnlySeparatorsIsStrippedToEmpty()
    {
        Assert.Equal("", RunFormatHelper("StripLiteralsOffEndsOfDateFormatString", "/"));
        Assert.Equal("", RunFormatHelper("StripLiteralsOffEndsOfTimeFormatString", ":"));
        Assert.Equal("dd/MM", RunFormatHelper("StripLiteralsOffEndsOfDateFormatString", "(dd/MM)"));
    }

    [Fact]
    public void OddQuotesStartingTheFormatAreAllRemoved()
    {
        string format = RunFormatHelper("CleanFormatString", "'Week' d 'of MMM");
        Assert.Equal("Week d of MMM", format);
        new DateTime(2024, 3, 5).ToString(format);
    }

    [Fact]
    public void DayViewTabNeedsASelectedTimeSlotAndNoEdit()
    {
        UltraDayViewKeyActionMappings mappings = new UltraDayViewKeyActionMappings();
        Assert.True(mappings.IsKeyMapped(Keys.Tab, (long)UltraDayViewState.TimeSlotSelected));
        Assert.False(mappings.IsKeyMapped(Keys.Tab, (long)UltraDayViewState.None));
        Assert.False(mappings.IsKeyMapped(Keys.Tab, (long)(UltraDayViewState.TimeSlotSelected | UltraDayViewState.AppointmentInEdit)));
    }
}
