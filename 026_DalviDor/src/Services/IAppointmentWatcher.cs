namespace DalviDor.Services
{
    /// <summary>
    /// The watch list of Outlook appointments recorded as Act! activities
    /// </summary>
    public interface IAppointmentWatcher
    {
        void AddWatchItem(string outlookItemId, string actItemId);

        /// <summary>
        /// Deletes the activities whose appointments are no longer in Outlook
        /// </summary>
        void ScanForDeletes(Microsoft.Office.Interop.Outlook.Application application);
    }
}
