namespace Act.Outlook.Integration
{
    /// <summary>An Outlook meeting the calendar integration keeps in step with a CRM activity (the web add-in has none).</summary>
    public class OutlookMeeting
    {
    }
}
