using Act.Framework.DirectoryServices.ComponentModel;
using System;

namespace Act.Framework.DirectoryServices.Models
{
    /// <summary>
    /// The Roles
    /// Associates to the Active Directory Group Name
    /// </summary>
    [Flags]
    enum AccessControlDefaults
    {
        /// <summary>
        /// The administrator
        /// </summary>
        [AccessDefaultDescriptor("DCD9FF3A-117B-4585-932D-03CD56EF10DE")]
        Administrator = (int)(AccessControlRules.Act_API |
                                AccessControlRules.Database_ManageRemoteDatabases |
                                AccessControlRules.Emarketing_Administration | 
                                AccessControlRules.Emarketing_SendCampaign |
                                AccessControlRules.Emarketing_WebToLead |
                                AccessControlRules.DataExchange_ExportToExcel_ListViewsOnly |
                                AccessControlRules.DataExchange_UseBackOfficeLinks |
                                AccessControlRules.Communications_AutoAttach_Emails |
                                AccessControlRules.Synchronization_ManageSubscriptionList |
                                AccessControlRules.Synchronisation_HandheldDevices |
                                AccessControlRules.deleteRecords |
                                AccessControlRules.AMA_Administration |
                                AccessControlRules.AMA_CampaignDashboards |
                                AccessControlRules.AMA_WebActivity |
                                AccessControlRules.AMA_Templates |
                                AccessControlRules.AMA_Campaigns |
                                AccessControlRules.AMA_LandingPageResults |
                                AccessControlRules.AMA_LandingPages |
                                AccessControlRules.AMA_Assets |
                                AccessControlRules.AMA_IntegrationData),

        /// <summary>
        /// The manager
        /// </summary>
        [AccessDefaultDescriptor("BB4BFA48-A9DD-423B-8E8C-21675E7F5D53")]
        Manager = (int)(AccessControlRules.DataExchange_ExportToExcel_ListViewsOnly |
                                AccessControlRules.DataExchange_UseBackOfficeLinks |
                                AccessControlRules.Synchronization_ManageSubscriptionList |
                                AccessControlRules.Synchronisation_HandheldDevices |
                                AccessControlRules.deleteRecords),

        /// <summary>
        /// The standard
        /// </summary>
        [AccessDefaultDescriptor("441ED53A-251E-4452-ACA2-DCC61409D91D")]
        Standard =  (int)(AccessControlRules.DataExchange_ExportToExcel_ListViewsOnly |
                                AccessControlRules.Synchronization_ManageSubscriptionList |
                                AccessControlRules.deleteRecords),

        /// <summary>
        /// The restricted
        /// </summary>
        [AccessDefaultDescriptor("96DE7717-B756-4233-93E9-A9F653A7CF67")]
        Restricted = (int)AccessControlRules.None,

        /// <summary>
        /// The browse
        /// </summary>
        [AccessDefaultDescriptor("6D2186BC-614D-4461-9D52-5D6DE8DFBFB3")]
        Browse = (int)AccessControlRules.None
    }
}
