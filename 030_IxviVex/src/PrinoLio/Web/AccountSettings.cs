/*
 * Holds one account's settings as nullable properties and builds them from a database row.
 * FromDataRow creates a new instance and copies fourteen fixed column names, column01 to column14,
 * into it through the IxviVex.ActSQL typed readers, one column per property. Properties that no
 * column maps to keep their default null.
 */
using System;
using System.Data;

namespace PrinoLio.Web
{
    public class AccountSettings
    {
        public string error { get; set; }
        public string mmKey { get; set; }
        public string mmSecret { get; set; }
        public string actUrl { get; set; }
        public string actSerial { get; set; }
        /// <summary>
        /// Nullable so the property can hold no value at all; FromDataRow never sets actUserId,
        /// actSerial or actServer.
        /// </summary>
        public Guid? actUserId { get; set; }
        public string actUser { get; set; }
        public string actPass { get; set; }
        public string actDbName { get; set; }
        public string actServer { get; set; }
        public Guid? id { get; set; }
        public bool? isActive { get; set; }
        public bool? processReplies { get; set; }
        public string company { get; set; }
        public string contact { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string location { get; set; }
        /// <summary>
        /// The trial fields, maxSend and error are not set by FromDataRow, so an instance built
        /// from a row has them all null.
        /// </summary>
        public bool? isTrial { get; set; }
        public bool? isNFA { get; set; }
        public bool? isTrialAvailable { get; set; }
        public DateTime? trialStart { get; set; }
        public DateTime? trialExpiry { get; set; }
        public int? trialCredits { get; set; }
        public string trialStatus { get; set; }
        public string trialToken { get; set; }
        public int? maxSend { get; set; }

        // ── Static factories ───────────────────────────────────────────────────

        public static AccountSettings FromDataRow(DataRow r)
        {
            // A fresh instance on each call, so nothing carries over between rows.
            AccountSettings a = new AccountSettings();
            // Each line reads one column on its own, so their order does not matter; a renamed or
            // missing column changes only its own line.
            a.actDbName = IxviVex.ActSQL.ReadData_String(r, "column01");
            a.actUser = IxviVex.ActSQL.ReadData_String(r, "column02");
            a.actPass = IxviVex.ActSQL.ReadData_String(r, "column03");
            a.actUrl = IxviVex.ActSQL.ReadData_String(r, "column04");
            a.isActive = IxviVex.ActSQL.ReadData_Bool(r, "column05");
            a.processReplies = IxviVex.ActSQL.ReadData_Bool(r, "column06");
            a.mmKey = IxviVex.ActSQL.ReadData_String(r, "column07");
            a.mmSecret = IxviVex.ActSQL.ReadData_String(r, "column08");
            a.company = IxviVex.ActSQL.ReadData_String(r, "column09");
            a.contact = IxviVex.ActSQL.ReadData_String(r, "column10");
            a.email = IxviVex.ActSQL.ReadData_String(r, "column11");
            a.phone = IxviVex.ActSQL.ReadData_String(r, "column12");
            a.location = IxviVex.ActSQL.ReadData_String(r, "column13");
            // The id comes from the last column, column14, read as a Guid rather than a string.
            a.id = IxviVex.ActSQL.ReadData_Guid(r, "column14");
            return a;
        }
    }
}
