namespace DalviDor.Services
{
    /// <summary>
    /// An Outlook appointment (its EntryID) and the Act! activity recorded from it, as kept in the watch list file
    /// </summary>
    public class AppointmentWatchItem
    {
        public AppointmentWatchItem()
        {
        }

        public AppointmentWatchItem(string outlookItemId, string actItemId)
        {
            OutlookItemId = outlookItemId;
            ActItemId = actItemId;
        }

        public string OutlookItemId { get; set; }

        public string ActItemId { get; set; }
    }
}
