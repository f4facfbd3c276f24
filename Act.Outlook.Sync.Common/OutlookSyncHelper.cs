using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;
using Act.Shared.Sync;
using Act.WebAPI;
using Act.WebAPI.Contracts;
using Act.WebAPI.Repository;
using Ol = Microsoft.Office.Interop.Outlook;

namespace Act.Outlook.Sync.Common
{
    /// <summary>
    /// The Outlook add-in's link to the sync program (020), which answers on the named pipe
    /// net.pipe://localhost/ActOutlookSyncRemoteAccessService/&lt;user SID&gt; while it runs; and the Outlook sync itself.
    /// </summary>
    public class OutlookSyncHelper : BaseSyncHelper
    {
        private const string Address = "net.pipe://localhost/ActOutlookSyncRemoteAccessService";

        /// <summary>The sync settings the sync program reports; sync is off when the program does not answer.</summary>
        public static SyncInfo GetSyncInfo(ServiceProviderType serviceType)
        {
            try
            {
                return Call(service => service.GetSyncInfo());
            }
            catch (Exception e)
            {
                Trace.WriteLine("The sync program does not answer: " + e.Message, "Act.Outlook.Sync");
                return new SyncInfo();
            }
        }

        /// <summary>Asks the sync program to show its preferences, without waiting for it.</summary>
        public static void ShowPreferencesAsynchronously(ServiceProviderType serviceType)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    Call(service => service.ShowPreferences());
                }
                catch (Exception e)
                {
                    Trace.WriteLine("The sync program does not answer: " + e.Message, "Act.Outlook.Sync");
                }
            });
        }

        /// <summary>Synchronizes contacts and activities between Outlook and the CRM, at once.</summary>
        public static void SynchronizeAll(ServiceProviderType serviceType) => Synchronize(serviceType, SchedulerItemType.Both);

        /// <summary>Records Outlook's appointments as CRM activities (new ones added, changed ones updated).</summary>
        public static void SynchronizeActivities(ServiceProviderType serviceType) => Synchronize(serviceType, SchedulerItemType.Activity);

        /// <summary>Adds the contacts that one side lacks to the other (matched by e-mail address, else by name).</summary>
        public static void SynchronizeContacts(ServiceProviderType serviceType) => Synchronize(serviceType, SchedulerItemType.Contact);

        public static void ViewSyncHistory(ServiceProviderType serviceType) =>
            ShowSyncHistory(ServiceProvider.Initialize(serviceType).Get<ISyncHistorySession>());

        private static void Synchronize(ServiceProviderType serviceType, SchedulerItemType items)
        {
            ServiceProvider provider = ServiceProvider.Initialize(serviceType);
            var result = new SyncOperationResult();
            try
            {
                var web = (WebApplicationService)provider.Get<IApplicationService>();
                ServiceOperationResult logOn = web.LogOn();
                if (!logOn.Success) throw new InvalidOperationException(logOn.Message);
                Ol.Application outlook = provider.Get<Ol.Application>() ?? provider.Register<Ol.Application>(new Ol.ApplicationClass());
                Ol.NameSpace session = outlook.GetNamespace("MAPI");
                var done = new List<string>();
                if (items != SchedulerItemType.Activity)
                    done.Add(SynchronizeContacts(web.Client, outlook, session.GetDefaultFolder(Ol.OlDefaultFolders.olFolderContacts)));
                if (items != SchedulerItemType.Contact)
                    done.Add(SynchronizeActivities(web.Client, session.GetDefaultFolder(Ol.OlDefaultFolders.olFolderCalendar)));
                result.Success = true;
                result.Summary = string.Join(" ", done);
            }
            catch (Exception e)
            {
                result.Summary = SyncResources.Get("SyncFailed") + " " + e.GetBaseException().Message;
            }
            Trace.WriteLine("Outlook sync: " + result.Summary, "Act.Outlook.Sync");
            provider.Get<ISyncHistorySession>().Add(result.Summary);
            provider.Get<Scheduler>()?.Completed(items, result);
        }

        private static string SynchronizeContacts(ApiClient client, Ol.Application outlook, Ol.MAPIFolder folder)
        {
            List<Contact> act = client.ContactsGetAsync(new QueryOptions()).Result.Result.ToList();
            List<Ol.ContactItem> inOutlook = folder.Items.OfType<Ol.ContactItem>().ToList();
            int toAct = 0, toOutlook = 0;
            foreach (Ol.ContactItem item in inOutlook.Where(i => !act.Any(c => Same(c.EmailAddress, c.FullName, i.Email1Address, i.FullName))))
            {
                client.ContactsPostAsync(new Contact
                {
                    FullName = item.FullName, FirstName = item.FirstName, LastName = item.LastName, Company = item.CompanyName,
                    EmailAddress = item.Email1Address, BusinessPhone = item.BusinessTelephoneNumber,
                }, CancellationToken.None).Wait();
                toAct++;
            }
            foreach (Contact contact in act.Where(c => !inOutlook.Any(i => Same(c.EmailAddress, c.FullName, i.Email1Address, i.FullName))))
            {
                var item = (Ol.ContactItem)outlook.CreateItem(Ol.OlItemType.olContactItem);
                item.FullName = contact.FullName;
                item.FirstName = contact.FirstName;
                item.LastName = contact.LastName;
                item.CompanyName = contact.Company;
                item.Email1Address = contact.EmailAddress;
                item.BusinessTelephoneNumber = contact.BusinessPhone;
                item.Save();
                toOutlook++;
            }
            return string.Format(SyncResources.Get("ContactsSynchronized"), toAct, toOutlook);
        }

        private static string SynchronizeActivities(ApiClient client, Ol.MAPIFolder calendar)
        {
            ICollection<ActivityType> types = client.ActivityTypesGetAsync(CancellationToken.None).Result.Result;
            ActivityType meeting = types.FirstOrDefault(t => t.Name == "Meeting") ?? types.FirstOrDefault();
            Contact me = client.MyContactGetAsync().Result.Result;
            int added = 0, updated = 0;
            foreach (Ol.AppointmentItem appointment in calendar.Items.OfType<Ol.AppointmentItem>().ToList())
            {
                ActivityOccurrence existing = client.ActivityGetByGlobalIdAsync(appointment.GlobalAppointmentID, CancellationToken.None).Result.Result.FirstOrDefault();
                var start = new DateTimeOffset(appointment.Start);
                var end = new DateTimeOffset(appointment.End);
                if (existing != null && existing.Subject == appointment.Subject && existing.Details == appointment.Body && existing.Location == appointment.Location
                    && existing.StartTime == start && existing.EndTime == end && existing.IsTimeless == appointment.AllDayEvent)
                    continue;
                ActivityOccurrence activity = existing ?? new ActivityOccurrence
                {
                    ActivityTypeId = meeting?.Id ?? 0,
                    ExternalId = appointment.GlobalAppointmentID,
                    Contacts = me == null ? new List<EmbeddedActivityContact>() : new List<EmbeddedActivityContact> { new EmbeddedActivityContact { Id = me.Id, DisplayName = me.FullName } },
                };
                activity.Subject = appointment.Subject;
                activity.Details = appointment.Body;
                activity.Location = appointment.Location;
                activity.StartTime = start;
                activity.EndTime = end;
                activity.IsTimeless = appointment.AllDayEvent;
                if (existing == null)
                {
                    client.ActivitiesPostAsync(activity, CancellationToken.None).Wait();
                    added++;
                }
                else
                {
                    client.ActivitiesPutAsync(existing.Id, activity, CancellationToken.None).Wait();
                    updated++;
                }
            }
            return string.Format(SyncResources.Get("ActivitiesSynchronized"), added, updated);
        }

        /// <summary>One person: the same e-mail address where both have one, else the same name.</summary>
        private static bool Same(string email1, string name1, string email2, string name2) =>
            string.IsNullOrEmpty(email1) || string.IsNullOrEmpty(email2)
                ? string.Equals(name1, name2, StringComparison.OrdinalIgnoreCase)
                : string.Equals(email1, email2, StringComparison.OrdinalIgnoreCase);

        private static T Call<T>(Func<IRemoteAccessService, T> call)
        {
            var address = new EndpointAddress(Address + "/" + WindowsIdentity.GetCurrent().User.Value);
            using (var factory = new ChannelFactory<IRemoteAccessService>(new NetNamedPipeBinding(), address))
            {
                return call(factory.CreateChannel());
            }
        }
    }
}
