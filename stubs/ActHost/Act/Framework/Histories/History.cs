// Stand-in for the CRM SDK's history record: what happened, when, of which type, for which records, with an attachment.
using System;
using Act.Framework.MutableEntities;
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

        public HistoryType HistoryType
        {
            get { return Manager.Framework.Histories.GetHistoryType(Convert.ToInt32(Get("HISTORYTYPEID") ?? 0)); }
            set { Set("HISTORYTYPEID", value?.HistoryTypeId); }
        }

        /// <summary>The file attached to the history, or null.</summary>
        public Attachment Attachment { get { return Get("@ATTACHMENT") as Attachment; } set { Set("@ATTACHMENT", value); } }
    }
}
