/*
 * Turns an Act! activity view model into a new Outlook appointment and opens it for the user to
 * finish. Subject, all-day flag and start time come from the view model. When the activity has
 * family members, every invitee except the current Outlook user becomes a required attendee.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

using Act.Outlook.API;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Database;
using Act.Outlook.API.Services.Integration;
using Act.Outlook.UI.ViewModels;
using Act.WebAPI;
using Act.WebAPI.Contracts;
using Microsoft.Office.Interop.Outlook;


namespace DalviDor.Commands
{
    /// <summary>
    /// This command will create a new Outlook Appointment
    /// from Act!.
    /// </summary>
    public class CreateOutlookAppointmentCommand : ICommand
    {
        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            ActDatabase activeDb =
                ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            return activeDb.Connected;
        }

        public void Execute(object parameter)
        {
            // Execute stops unless the parameter is a CreateActivityVm and the active database is
            // connected.
            CreateActivityVm avm = parameter as CreateActivityVm;
            if (avm == null) return;
            if (!CanExecute(avm)) return;

            AppointmentItem appointment =
                OutlookApplication.m_Application.CreateItem(OlItemType.olAppointmentItem) as AppointmentItem;
            if (appointment == null) return;
            appointment.Subject = avm.Regarding; 
            appointment.AllDayEvent = avm.AllDay;
            // A null start time becomes default(DateTime) through GetValueOrDefault.
            appointment.Start = avm.StartDateTime.GetValueOrDefault();

            // with no recipients given for the event, leave it as is.
            if (avm.ActivityFamily.Count > 0)
            {
                // add all recipients from activityfamily (except ourselves)
                ILogSupport log = ServiceContainer.Current.Get<ILogSupport>();
                IOutlookApplication outlookService =
                    ServiceContainer.Current.Get<IOutlookApplication>();
                string current = outlookService.GetCurrentOutlookUserEmail(log).EmailAddress;

                // Invitees whose address matches the current user's, compared case-insensitively,
                // are dropped and the rest are joined with ';', so two remaining invitees A and B
                // give "A;B".
                string attendees = string.Join(
                    ";",
                    avm.Invitees.Where(a => string.Compare(a.EmailAddress, current, StringComparison.OrdinalIgnoreCase) != 0)
                        .Select(a => a.EmailAddress));
                appointment.RequiredAttendees = attendees;
            }
            // Display opens the appointment window; the wrapper is released right after, so
            // appointment must not be used past this point.
            appointment.Display();
            Marshal.ReleaseComObject(appointment);
        }

        public event EventHandler CanExecuteChanged;

        #endregion
    }
}
