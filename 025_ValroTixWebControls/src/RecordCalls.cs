using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;
using Act.Web.Framework;
using DevExpress.Export;
using DevExpress.Web;
using ValroTix.Core;
using ValroTix.Shared;
using ValroTix.Web.Shared;
using Strings = ValroTix.Lang.Strings;

namespace ValroTix.Web.Controls
{
    // The one-line helpers that the grid (BRADEVIOGridView) and the record page (EditRecord) both call, imported into
    // their files with `using static`: each takes and returns object where its callers cast, and does the single step
    // its name says. The grid keeps its own LogMessage and ConcatStrings beside its other overloads of those names.
    internal static class RecordCalls
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second, object third) { return string.Concat((string)first, (string)second, (string)third); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid ParseGuid(object text) { return Guid.Parse((string)text); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFramework(object sessionManager) { return ((ACTSessionManager)sessionManager).Framework; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLicenseManager(object framework) { return ((ActFramework)framework).LicenseManager; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentDatabase(object framework) { return ((ActFramework)framework).CurrentDatabase; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentUser(object framework) { return ((ActFramework)framework).CurrentUser; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUserLogOn(object user) { return ((Act.Framework.Users.User)user).UserLogOn; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLanguageSelector() { return ValroTix.Lang.LanguageSelector.GetInstance(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGlobalTheme(object theme) { ASPxWebControl.GlobalTheme = (string)theme; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogMessage(object logger, object text, ValroTix.Utilities.LogLevel level) { ((ValroTix.Utilities.Logger)logger).Log((string)text, level); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetActivityFormatUtils(object calendarInfo) { return ((CalendarInfo)calendarInfo).ActivityFormatUtils; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDateCulture(object formatUtils) { return ((ActivityFormatUtils)formatUtils).DateCulture; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLocalizedShortDateFormat(object preferences) { return ((CalendarPreferenceUtils)preferences).LocalizedShortDateFormat; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLocalizedShortTimeFormat(object preferences) { return ((CalendarPreferenceUtils)preferences).LocalizedShortTimeFormat; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTableSchema(object tableManager) { return ((TableManager)tableManager).Schema; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomTableData(object customTable) { return ((CustomTable)customTable).Table; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomEntities(object framework) { return ((ActFramework)framework).CustomEntities; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetEntityId(object entity) { return ((Act.Framework.Entities.Entity)entity).ID; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDataListCount(object list) { return ((Act.Shared.Collections.DataList)list).Count; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetContactAt(object list, int index) { return ((ContactList)list)[index]; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubEntityContacts(object record, SortCriteria[] sortCriteria) { return ((MutableEntity)record).GetContacts(sortCriteria); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubEntityCompanies(object record, SortCriteria[] sortCriteria) { return ((MutableEntity)record).GetCompanies(sortCriteria); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubEntityGroups(object record, SortCriteria[] sortCriteria) { return ((MutableEntity)record).GetGroups(sortCriteria); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubEntityOpportunities(object record, SortCriteria[] sortCriteria) { return ((MutableEntity)record).GetOpportunities(sortCriteria); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSubEntityContacts(object record, object contacts) { ((CustomSubEntity)record).SetContacts((ContactList)contacts); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSubEntityCompanies(object record, object companies) { ((MutableEntity)record).SetCompanies((CompanyList)companies); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSubEntityGroups(object record, object groups) { ((MutableEntity)record).SetGroups((GroupList)groups); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSubEntityOpportunities(object record, object opportunities) { ((MutableEntity)record).SetOpportunities((OpportunityList)opportunities); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlPage(object control) { return ((Control)control).Page; }
    }
}
