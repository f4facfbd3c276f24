// Stand-in for the CRM SDK's history record: what happened, when, of which type, for which records, with an attachment.
using System;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;

namespace Act.Framework.Histories
{
    public class History : MutableEntity
    {
        public string Regarding { get { return GetString("REGARDING"); } set { Set("REGARDING", value); } }
        public string Details { get { return GetString("DETAILS"); } set { Set("DETAILS", value); } }
        public DateTime StartTime { get { return GetDate("STARTTIME"); } set { Set("STARTTIME", value); } }
        public DateTime EndTime { get { return GetDate("ENDTIME"); } set { Set("ENDTIME", value); } }
        public bool IsPrivate { get { return Get("ISPRIVATE") as bool? ?? false; } set { Set("ISPRIVATE", value); } }
        public int HistoryTypeID => Convert.ToInt32(Get("HISTORYTYPEID") ?? 0);
        /// <summary>The activity whose clearing recorded this history, or Guid.Empty.</summary>
        public Guid ActivityClearedId => Get("ACTIVITYID") as Guid? ?? Guid.Empty;
        /// <summary>The user who recorded the history.</summary>
        public Guid CreateUserID => Get("CREATEUSERID") as Guid? ?? Guid.Empty;

        /// <summary>The contacts the history is for; setting it links the history to these instead.</summary>
        public ContactList ContactList { get { return GetContacts(); } set { SetLinks(DataStore.Contact, value); } }
        public CompanyList CompanyList => GetCompanies();
        public GroupList GroupList => GetGroups();
        public OpportunityList OpportunityList => GetOpportunities();

        public HistoryType HistoryType
        {
            get { return Manager.Framework.Histories.GetHistoryType(Convert.ToInt32(Get("HISTORYTYPEID") ?? 0)); }
            set { Set("HISTORYTYPEID", value?.HistoryTypeId); }
        }

        /// <summary>The file attached to the history, or null.</summary>
        public Attachment Attachment { get { return Get("@ATTACHMENT") as Attachment; } set { Set("@ATTACHMENT", value); } }
        public bool HasAttachment => Attachment != null;
        public string AttachmentFileName => Attachment?.FileName ?? "";
        public string AttachmentDisplayName => Attachment?.DisplayName ?? "";
        public string Duration => Activities.ActivityDateTimeUtilities.DurationString(EndTime - StartTime, false);
        /// <summary>The log-on name of the user who manages the history.</summary>
        public string ManageUserName => Manager.Store.Users.FirstOrDefault(u => u.ID == RecordManagerID)?.UserLogOn ?? "";
    }
}
