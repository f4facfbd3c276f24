namespace Act.Outlook.UI.ViewModels
{
    using System;
    using System.Linq;
    using Act.Outlook.API.Services;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// Fills web API records from the view-models the user edited
    /// </summary>
    public static class VMSupportEx
    {
        /// <summary>
        /// Copies the scheduled activity to the occurrence; an all-day activity is timeless and has no end.
        /// </summary>
        public static void InitializeFromVm(ActivityOccurrence occurrence, CreateActivityVm vm)
        {
            occurrence.Subject = vm.Regarding;
            occurrence.Details = vm.Details;
            occurrence.Location = vm.Location;
            occurrence.StartTime = vm.StartDateTime ?? DateTime.Now;
            occurrence.EndTime = vm.AllDay ? null : (DateTimeOffset?)vm.EndDateTime;
            occurrence.IsTimeless = vm.AllDay;
            if (vm.ActivityType != null)
            {
                occurrence.ActivityTypeId = vm.ActivityType.Id;
                occurrence.ActivityTypeName = vm.ActivityType.Name;
            }
            occurrence.ActivityPriorityName = vm.Priority?.Name ?? occurrence.ActivityPriorityName;
            occurrence.Contacts = vm.Invitees.ToList().ToActivityContacts();
        }
    }
}
