/*
 * Names the string keys the web pages share, each a constant with the same fixed prefix and a
 * short suffix. C# compiles const values into every assembly that references them, so a changed
 * value reaches those assemblies only after they are rebuilt.
 */
namespace ValroTix.Web.Shared
{
	public static class WebConstants
	{
		/// <summary>
		/// Each value below is distinct, so a new entry needs a value not already used here, or two
		/// names would stand for the same string.
		/// </summary>
		public const string VAR_SESSIONMANAGER = @"BRADEVIOVar.ATSESM";
		public const string VAR_TABLEMANAGER = @"BRADEVIOVar.TBLMAN";
		public const string VAR_LOOKUPENGINE = @"BRADEVIOVar.LKUPENG";
		public const string VAR_CurrentView = @"BRADEVIOVar.CurrentView";
		public const string VAR_LASTPAGE = @"BRADEVIOVar.LastPage";
		public const string VAR_LASTUSEDTABLEDATASOURCE = @"BRADEVIOVar.LastUsedTable";
		public const string VAR_LASTUSEDCHILDTABLEDATASOURCE = @"BRADEVIOVar.LastUsedChildTableDS";
		public const string VAR_CHILDTABLELINKFIELD = @"BRADEVIOVar.CTLF";
		/// <summary>
		/// Unlike most values here, this one ends in an underscore, so any text appended to it
		/// stays apart from the fixed part.
		/// </summary>
		public const string VAR_CURRENTTABLERECORD = @"BRADEVIOVar.CurrentTableRecID_";
		public const string VAR_GRIDLAYOUT = @"BRADEVIOVar.GridLayout_";
		public const string VAR_TABLESANDFIELDSLIST = @"BRADEVIOVar.TNF";
		public const string VAR_CASCADINGDDFIELDSETTINGS = @"BRADEVIOVar.CCDDFS";
		public const string VAR_QUERYEDITORSETTINGS = @"BRADEVIOVar.QES";
		public const string VAR_QUERYPREVIEWDATASOURCE = @"BRADEVIOVar.QPDS";
		public const string VAR_LayoutEditorName = @"BRADEVIOVar.WLEN";
		public const string VAR_LASTUSEDTAB = @"BRADEVIOVar.LUT";
		public const string VAR_PARENTMANAGER = @"BRADEVIOVar.PTMAN";
		public const string VAR_PARENTDISPLAYFIELD = @"BRADEVIOVar.PTDF";

		/// <summary>
		/// From here the entries come in sets per record kind. Contacts, companies, groups,
		/// opportunities, activities, parents and the Col list each have a last-used value and a
		/// selected value. Only the first four kinds also have a parent value.
		/// </summary>
		public const string VAR_LASTUSEDCONTACTDATASOURCE = @"BRADEVIOVar.LastUsedContactList";
		public const string VAR_SELECTEDCONTACTDATASOURCE = @"BRADEVIOVar.SelectedContactList";
		public const string VAR_PARENTCONTACTDATASOURCE = @"BRADEVIOVar.ParentContactList";
		public const string VAR_LASTUSEDCOMPANYDATASOURCE = @"BRADEVIOVar.LastUsedCompanyList";
		public const string VAR_SELECTEDCOMPANYDATASOURCE = @"BRADEVIOVar.SelectedCompanyList";
		public const string VAR_PARENTCOMPANYDATASOURCE = @"BRADEVIOVar.ParentCompanyList";
		public const string VAR_LASTUSEDGROUPDATASOURCE = @"BRADEVIOVar.LastUsedGroupList";
		public const string VAR_SELECTEDGROUPDATASOURCE = @"BRADEVIOVar.SelectedGroupList";
		public const string VAR_PARENTGROUPDATASOURCE = @"BRADEVIOVar.ParentGroupList";
		public const string VAR_LASTUSEDOPPDATASOURCE = @"BRADEVIOVar.LastUsedOppList";
		public const string VAR_SELECTEDOPPDATASOURCE = @"BRADEVIOVar.SelectedOppList";
		public const string VAR_PARENTOPPDATASOURCE = @"BRADEVIOVar.ParentOppList";
		public const string VAR_LASTUSEDACTIVITYDATASOURCE = @"BRADEVIOVar.LastUsedActivityList";
		public const string VAR_SELECTEDACTIVITYDATASOURCE = @"BRADEVIOVar.SelectedActivityList";
		public const string VAR_LASTUSEDPARENTDATASOURCE = @"BRADEVIOVar.LastUsedParentList";
		/// <summary>
		/// Ends in an underscore, unlike the other selected-list values.
		/// </summary>
		public const string VAR_SELECTEDPARENTDATASOURCE = @"BRADEVIOVar.SelectedParentList_";
		public const string VAR_LASTUSEDCOLDATASOURCE = @"BRADEVIOVar.LastUsedColList";
		public const string VAR_SELECTEDCOLDATASOURCE = @"BRADEVIOVar.SelectedColList";
		/// <summary>
		/// Ends in a hyphen, the only value here that does.
		/// </summary>
		public const string VAR_RECORDVALUES = @"BRADEVIOVar.RECV-";
		public const string VAR_SCHEMAOBJECT = @"BRADEVIOVar.ImportSchema";
		public const string VAR_RECORDIDLIST = @"BRADEVIOVar.RecordIdList";
		/// <summary>
		/// The two theme values differ only by the Alt suffix.
		/// </summary>
		public const string VAR_THEME = @"BRADEVIOVar.UiTheme";
		public const string VAR_THEME_ALT = @"BRADEVIOVar.UiThemeAlt";
	}
}
