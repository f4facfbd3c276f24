// Stand-in for the UltraWinSchedule delegates that Delegates.cs does not hold: the reminder timer's, and the validation events'.
namespace Infragistics.Win.UltraWinSchedule
{
    internal delegate void TimeElapsedEventHandler(object sender, TimeElapsedEventArgs e);

    public delegate void ValidationErrorEventHandler(object sender, DateValidationErrorEventArgs e);

    public delegate void ValidateAppointmentEventHandler(object sender, ValidateAppointmentEventArgs e);
}
