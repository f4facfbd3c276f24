using Act.Framework.DirectoryServices.ComponentModel;
using System;

namespace Act.Framework.DirectoryServices.Models
{
    /// <summary>
    /// The Access Control Rules
    /// </summary>
    [Flags]
    enum AccessControlRules
    {
        /// <summary>
        /// The none
        /// </summary>
        [AccessDescriptor("00000000-0000-0000-0000-000000000000", "None")]
        None = 0,
        /// <summary>
        /// The ACT API
        /// </summary>
        [AccessDescriptor("D2722A8F-2D66-44F3-B859-02CBA8240156", "Web API Access")]
        Act_API = 1,
        /// <summary>
        /// The AMA Administration
        /// </summary>
        [AccessDescriptor("A38E002C-CAB4-45C8-885E-B9175F2237FA", "AMA Admin")]
        AMA_Administration = 1 << 1,
        /// <summary>
        /// The AMA Assets
        /// </summary>
        [AccessDescriptor("0F1AB3C0-C8EB-4AC1-997A-B47F07BA05A6", "AMA Assets")]
        AMA_Assets = 1 << 2,
        /// <summary>
        /// The AMA Campaign Dashboards
        /// </summary>
        [AccessDescriptor("23E778A8-8832-41DA-AE6F-F128202F67ED", "AMA Campaign Dashboard")]
        AMA_CampaignDashboards = 1 << 3,
        /// <summary>
        /// The AMA Campaigns
        /// </summary>
        [AccessDescriptor("350A944C-EC01-4A30-8237-7F49B6B63165", "AMA Campaigns")]
        AMA_Campaigns = 1 << 4,
        /// <summary>
        /// The AMA integration data
        /// </summary>
        [AccessDescriptor("3AC6ACDF-3F4D-4310-9021-3E2602BDF131", "AMA Integration Data")]
        AMA_IntegrationData = 1 << 5,
        /// <summary>
        /// The AMA landing page results
        /// </summary>
        [AccessDescriptor("65A72C2F-D15E-4AE5-8196-C42506039A23", "AMA Landing Page Results")]
        AMA_LandingPageResults = 1 << 6,
        /// <summary>
        /// The AMA landing pages
        /// </summary>
        [AccessDescriptor("D522B986-E6EF-476D-9AE4-63880EC21508", "AMA Landing Pages")]
        AMA_LandingPages = 1 << 7,
        /// <summary>
        /// The AMA templates
        /// </summary>
        [AccessDescriptor("560DB3E1-EB74-4723-9A36-FB1341A5AA18", "AMA Templates")]
        AMA_Templates = 1 << 8,
        /// <summary>
        /// The AMA web activity
        /// </summary>
        [AccessDescriptor("2FEBAD91-E46B-490C-BEF6-13781F561F8F", "AMA Web Activity")]
        AMA_WebActivity = 1 << 9,
        /// <summary>
        /// The Communications Contact Link Auto-Attach
        /// </summary>
        [AccessDescriptor("10FB265C-F622-4428-8F80-67E380811B73", "Contact Link Auto-attach")]
        Communications_AutoAttach_Emails = 1 << 10,
        /// <summary>
        /// The Database manage remote databases
        /// </summary>
        [AccessDescriptor("12F4652A-CEF3-4422-AB9F-1DC816B41E35", "Remote Administration")]
        Database_ManageRemoteDatabases = 1 << 11,
        /// <summary>
        /// The Data Exchange Export To Excel (ListViews Only)
        /// </summary>
        [AccessDescriptor("492B52DA-CEB8-493b-A90B-FD5C5D7A5468", "Export to Excel")]
        DataExchange_ExportToExcel_ListViewsOnly = 1 << 12,
        /// <summary>
        /// The Data Exchange Link Tasks
        /// </summary>
        [AccessDescriptor("D49AF4C0-727B-4f4a-9DC3-F8B06D345187", "Accounting Link Tasks")]
        DataExchange_UseBackOfficeLinks = 1 << 13,
        /// <summary>
        /// The delete records
        /// </summary>
        [AccessDescriptor("05ABA45D-3ED4-47C7-872A-2437E9BDDAB0", "Delete My Records")]
        deleteRecords = 1 << 14,
        /// <summary>
        /// The emarketing administration
        /// </summary>
        [AccessDescriptor("69C2303B-96A1-4DE5-8D41-10E51E325F9F", "Emarketing Administration")]
        Emarketing_Administration = 1 << 15,
        /// <summary>
        /// The Emarketing Send Campagin
        /// </summary>
        [AccessDescriptor("B8D89BEA-5F9B-4306-BB74-A9C8704F15E0", "Emarketing Send")]
        Emarketing_SendCampaign = 1 << 17,
        /// <summary>
        /// The Emarketing Web-to-Lead
        /// </summary>
        [AccessDescriptor("57D76BE8-5456-4669-8245-6C331524A558", "Emarketing Web to Lead")]
        Emarketing_WebToLead = 1 << 18,
        /// <summary>
        /// The Synchronization Handheld device
        /// </summary>
        [AccessDescriptor("356F3A71-1FB9-4e4d-B41B-F5F07D93A6CE", "Handheld Device Sync")]
        Synchronisation_HandheldDevices = 1 << 19,
        /// <summary>
        /// The Synchronization Manage Subscription List
        /// </summary>
        [AccessDescriptor("D0090D76-4BDF-480B-AD27-6194909AB6B4", "Manage Subscription List")]
        Synchronization_ManageSubscriptionList = 1 << 20
    }
}
