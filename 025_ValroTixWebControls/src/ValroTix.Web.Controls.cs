/*
 * Builds the column schema and picks the field editors for a page that edits one record of a
 * custom table, and reports page errors to the browser. BuildSchemaTable adds one column per
 * custom field, then link columns and one prefixed column per child table; OnFieldRetrieving later
 * maps those same column names and prefixes to editor types. Both read the instance state
 * customTable and tableSettings, and BuildSchemaTable also fills TitleField, StatusField,
 * NameField, DescriptionField and CodeField. The static helpers at the end cast untyped page and
 * session objects and fetch resource strings by index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web.SessionState;
using System.Web.UI;
using ValroTix.Core;
using ValroTix.Web.Controls.Classes;
using ValroTix.Web.Shared;
using static ValroTix.Web.Controls.RecordCalls;

namespace ValroTix.Web.Controls
{
	public partial class EditRecord : Act.Web.Framework.Page
	{
		/// <summary>
		/// Sets every string field to "" and each dictionary to an empty instance, so later ToLower
		/// and comparison calls on them do not meet null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EditRecord()
		{
			InitializeEditors();
			TableName = "";
			PendingText = "";
			FilterText = "";
			ColumnAliases = new Dictionary<string, string>();
			TitleField = "";
			DescriptionField = "";
			StatusField = "";
			NameField = "";
			CodeField = "";
			ExtraValues = new Dictionary<string, object>();
			LayoutIndex = 1;
			logger = (ValroTix.Utilities.Logger)GetLoggerInstance();
			DefaultColumnCount = 6;
		}

		/// <summary>
		/// Picks an editor for each field the layout control asks about. Fixed link and child-table
		/// names are checked first; any other field must match a custom field descriptor by exact
		/// name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFieldRetrieving(object Sender, DevExpress.XtraDataLayout.FieldRetrievingEventArgs e)
		{
			// Only this first test lowercases the field name; the other tests compare
			// case-sensitively.
			if (e.FieldName.ToLower() == (string)LookupText(9770))
			{
				e.EditorType = typeof(DevExpress.XtraEditors.ComboBoxEdit);
			}
			else if (e.FieldName.StartsWith((string)LookupText(9190)))
			{
				// BuildSchemaTable names child-table columns with this same prefix, so each of
				// those columns gets the grid editor.
				e.EditorType = typeof(ValroTix.Controls.ValroTixCustomTableGridView);
			}
			else if (e.FieldName == (string)LookupText(8296))
			{
				e.EditorType = typeof(ValroTix.Controls.ucLinkToContacts);
			}
			else if (e.FieldName == (string)LookupText(8324))
			{
				e.EditorType = typeof(ValroTix.Controls.ucLinkToCompanies);
			}
			else if (e.FieldName == (string)LookupText(8352))
			{
				e.EditorType = typeof(ValroTix.Controls.ucLinkToGroups);
			}
			else if (e.FieldName == (string)LookupText(8376))
			{
				e.EditorType = typeof(ValroTix.Controls.ucLinkToOpporunities);
			}
			else
			{
				// A name with no descriptor returns before e.Handled is set.
				Act.Framework.MutableEntities.MutableEntityFieldDescriptor fd = customTable.CustomFields.Where(x => x.Name == e.FieldName).FirstOrDefault();
				if (fd == null)
				{
					return;
				}

				ValroTix.Core.ExtendedFieldProperties ExtendedFieldProp = customTable.ExtendedFieldProperties.Where(x => x.FieldDescriptorName == e.FieldName).FirstOrDefault();

				object alias = GetFieldAlias(fd);
				// A field whose alias resolves to parent settings gets the parent link editor, and
				// no type-based choice below is applied.
				if (alias != null && GetParentSettingsByAlias(tableSettings, alias) != null)
				{
					e.EditorType = typeof(ValroTix.Controls.ucLinkToParent);
					e.Handled = true;
					return;
				}

				// Memo fields listed as picture fields return without setting e.Handled, so no
				// editor is chosen here.
				if (fd.DataType == Act.Framework.Database.FieldDataType.Memo && tableSettings.PictureFields.Keys.Contains((string)GetDisplayName(fd)))
				{
					return;
				}

				if (ExtendedFieldProp != null && GetPickListLinked(ExtendedFieldProp))
				{
					e.EditorType = typeof(DevExpress.XtraEditors.CheckedComboBoxEdit);
				}

				Act.Framework.Database.FieldDataType FieldDataType = fd.DataType;
				switch (FieldDataType)
				{
					case Act.Framework.Database.FieldDataType.Character:
						{
							// A character field gets the activity link editor only when its
							// display name is listed in ActivityFields; otherwise the editor is
							// left as it is.
							if (tableSettings.ActivityFields.Keys.Contains((string)GetDisplayName(fd)))
							{
								e.EditorType = typeof(ValroTix.Controls.ucLinkToActivity);
							}
							break;
						}

					case Act.Framework.Database.FieldDataType.Memo:
						{
							e.EditorType = typeof(DevExpress.XtraEditors.MemoEdit);
							break;
						}

					case Act.Framework.Database.FieldDataType.Number:
					case Act.Framework.Database.FieldDataType.Decimal:
					case Act.Framework.Database.FieldDataType.Currency:
						{
							// Number, decimal and currency fields listed in ProgressFields get the
							// percentage editor; all others in this group get a spin editor.
							if (tableSettings.ProgressFields.Keys.Contains((string)GetDisplayName(fd)))
							{
								e.EditorType = typeof(ValroTix.Controls.ucPercentageEdit);
							}
							else
							{
								e.EditorType = typeof(DevExpress.XtraEditors.SpinEdit);
							}
							break;
						}

					case Act.Framework.Database.FieldDataType.Time:
						{
							e.EditorType = typeof(DevExpress.XtraEditors.TimeEdit);
							break;
						}

					default:
						{
							break;
						}
				}
			}

			// Reached by every branch that did not return early, including the default case, which
			// sets no editor type.
			e.Handled = true;
		}

		/// <summary>
		/// Shows the exception message through a startup script. Both paths register under the same
		/// script key and type and differ only in the closing text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LogPageError(Exception ex)
		{
			// A missing layout is reported to the user but is not written to the log.
			if (ex is MissingLayoutException)
			{
				ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), (string)LookupText(3416), string.Concat((string)LookupText(3442), (string)EncodeForJavaScript(ex.Message), (string)LookupText(10622)), true);
				return;
			}

			// Every other exception is logged in full, stack trace included, before its message is
			// shown.
			LogSimpleMessage(logger, ex.ToString());

			ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), (string)LookupText(3416), string.Concat((string)LookupText(3442), (string)EncodeForJavaScript(ex.Message), (string)LookupText(3518)), true);
		}

		/// <summary>
		/// Builds an empty DataTable whose columns mirror the current table's fields, its links and
		/// its child tables, and logs how long that took at debug level.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DataTable BuildSchemaTable()
		{
			var sw = Stopwatch.StartNew();

			TableSchemaSettings settings = (TableSchemaSettings)GetSchemaSettingsByTable(GetTableSchema(TableRegistry), TableName);
			DataTable dt = new DataTable();

			DataColumn col;

			foreach (var fd in customTable.CustomFields)
			{
				col = new DataColumn();
				// A field with no alias gets a prefixed column name. Its caption below still uses
				// the display name.
				if (GetFieldAlias(fd) == null)
				{
					col.DataType = GetPropertyType(fd);
					col.ColumnName = (string)LookupText(5316) + (string)GetColumnName(fd);
					col.ReadOnly = IsPropertyReadOnly(fd);
				}
				else if (settings.PictureFields.Keys.Contains((string)GetDisplayName(fd)))
				{
					// Picture fields are typed as Image and named by display name.
					col.DataType = typeof(System.Web.UI.WebControls.Image);
					col.ColumnName = (string)GetDisplayName(fd);
					col.ReadOnly = IsPropertyReadOnly(fd);
				}
				else
				{
					// Aliased fields that are not picture fields keep the column's default
					// ReadOnly setting.
					col.DataType = GetPropertyType(fd);
					col.ColumnName = (string)GetDisplayName(fd);
				}
				col.Caption = (string)GetDisplayName(fd);
				dt.Columns.Add(col);
			}

			// Each of the four link columns is added only when the table is linked to that entity;
			// their names match the ones OnFieldRetrieving maps to link editors.
			if (IsLinkedToContacts(customTable))
			{
				col = new DataColumn();
				col.DataType = typeof(string);
				col.ColumnName = (string)LookupText(8296);
				col.Caption = (string)LookupText(3832);
				dt.Columns.Add(col);
			}

			if (IsLinkedToCompanies(customTable))
			{
				col = new DataColumn();
				col.DataType = typeof(string);
				col.ColumnName = (string)LookupText(8324);
				col.Caption = (string)LookupText(3852);
				dt.Columns.Add(col);
			}

			if (IsLinkedToGroups(customTable))
			{
				col = new DataColumn();
				col.DataType = typeof(string);
				col.ColumnName = (string)LookupText(8352);
				col.Caption = (string)LookupText(3874);
				dt.Columns.Add(col);
			}

			if (IsLinkedToOpportunities(customTable))
			{
				col = new DataColumn();
				col.DataType = typeof(string);
				col.ColumnName = (string)LookupText(8376);
				col.Caption = (string)LookupText(3890);
				dt.Columns.Add(col);
			}

			Dictionary<string, string> childTables = ((TableSchema)GetTableSchema(TableRegistry)).GetChildTablesByParentTableName(TableName);

			foreach (var de in childTables)
			{
				col = new DataColumn();
				col.DataType = typeof(string);
				// Example: a child table keyed "Parts" yields a column named from the prefix plus
				// "Parts", whose caption is "Parts" followed by a fixed suffix.
				col.ColumnName = (string)LookupText(9190) + de.Key;
				col.Caption = de.Key + (string)LookupText(10668);
				dt.Columns.Add(col);
			}

			// These lookups run after the columns are built and expect each named column to exist;
			// FirstOrDefault yields null when one is absent, and that field is then left as an
			// empty string.
			TitleField = LowerDisplayName(customTable.CustomFields.Where(x => ((string)GetColumnName(x)).ToLower() == (string)LookupText(19952)).FirstOrDefault());
			StatusField = LowerDisplayName(customTable.CustomFields.Where(x => ((string)GetColumnName(x)).ToLower() == (string)LookupText(19888)).FirstOrDefault());
			NameField = LowerDisplayName(customTable.CustomFields.Where(x => ((string)GetColumnName(x)).ToLower() == (string)LookupText(20968)).FirstOrDefault());
			DescriptionField = LowerDisplayName(customTable.CustomFields.Where(x => ((string)GetColumnName(x)).ToLower() == (string)LookupText(20988)).FirstOrDefault());
			CodeField = LowerDisplayName(customTable.CustomFields.Where(x => ((string)GetColumnName(x)).ToLower() == (string)LookupText(20018)).FirstOrDefault());

			// The elapsed time covers both schema lookups, every column added and the five
			// field-name searches.
			sw.Stop();
			LogMessage(logger, (string)LookupText(10688) + sw.ElapsedMilliseconds.ToString(), ValroTix.Utilities.LogLevel.Debug);

			return dt;
		}

		/// <summary>
		/// Turns a descriptor that may be null into its lowercased display name, or "" when it is
		/// null.
		/// </summary>
		private string LowerDisplayName(Act.Framework.MutableEntities.MutableEntityFieldDescriptor fd)
		{
			return fd == null ? "" : ((string)GetDisplayName(fd)).ToLower();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyLayout(ValroTix.Core.CustomTableLayout ctl)
		{
			cbLayout.Items.Add((string)GetCustomLayoutName(ctl));
		}

		/// <summary>
		/// Compares table names case-insensitively by lowercasing both sides.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsDefaultLayoutForTable(ValroTix.Controls.DefaultLayout dl)
		{
			return ((string)GetLayoutTableName(dl)).ToLower() == TableName.ToLower();
		}

		/// <summary>
		/// Exact, case-sensitive match between the layout's name and the text currently in
		/// cbLayout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsSelectedLayout(ValroTix.Core.CustomTableLayout ctl)
		{
			return (string)GetCustomLayoutName(ctl) == cbLayout.Text;
		}

		/// <summary>
		/// True when the custom table's entity name equals TableName, ignoring case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MatchesTableName(ValroTix.Core.CustomTable a)
		{
			return ((string)GetCustomEntityName(GetCustomTableData(a))).ToLower() == TableName.ToLower();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MatchesDefaultLayout(ValroTix.Controls.DefaultLayout dl)
		{
			return ((string)GetLayoutTableName(dl)).ToLower() == TableName.ToLower();
		}

		/// <summary>
		/// Runs InitializeStaticState once, before the first instance or static member of the page
		/// is used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static EditRecord()
		{
			InitializeStaticState();
		}

		/// <summary>
		/// Throws InvalidCastException if the argument is not a framework page.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSessionManager(object page)
		{
			return ((Act.Web.Framework.Page)page).ACTSessionManager;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAppSession(object sessionManager)
		{
			return ((Act.Web.Framework.Core.SessionManager)sessionManager).ACTSession;
		}

		/// <summary>
		/// All resource text used on this page comes through this index lookup.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string LookupText(int index)
		{
			return ResourceLookup.ResourceStrings.GetString(index);
		}

		/// <summary>
		/// Both arguments must be strings or null; string.Concat treats null as empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatText(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		/// <summary>
		/// Casts the session and name before calling the shared helper, so wrongly typed arguments
		/// throw here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSessionVariable(object session, object name)
		{
			return WebHelper.GetSessionVariable((HttpSessionState)session, (string)name);
		}
	}
}
