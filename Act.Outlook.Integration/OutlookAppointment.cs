namespace Act.Outlook.Integration
{
    /// <summary>An occurrence of a recurring Outlook appointment, for the calendar integration (the web add-in has none).</summary>
    public class OutlookAppointment
    {
    }
}
