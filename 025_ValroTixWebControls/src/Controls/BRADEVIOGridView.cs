/*
 * Builds the grid's column descriptors from the user's saved column preferences, or from the
 * table's default field settings when none are saved, and resolves each column to a field of the
 * matching record type. It also exports the grid to PDF and writes the bytes to the HTTP response.
 * A client callback sends a pipe-separated parameter, which is parsed into an action, GUID sets, a
 * template name and a subject, then dispatched to assignment, record-list, delete, email or merge
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValroTix.Core;
using Act.Framework.MutableEntities;
using Act.Framework.Database;
using Act.Framework;
using DevExpress.Web;
using ValroTix.Web.Shared;
using DevExpress.Web.Data;
using System.IO;
using Act.Web;
using Act.Web.Framework;
using Act.Shared.Collections;
using ValroTix.Lang;
using ValroTix.Logger;
using ValroTix.Utilities;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ValroTix.Export;
using DevExpress.XtraPrinting;
using static ValroTix.Web.Controls.RecordCalls;

namespace ValroTix.Web.Controls.Controls
{
	public partial class BRADEVIOGridView : WebUserControl
	{
		#region Memebers, properties, inner classes

		/// <summary>
		/// Rebuilds the list's property descriptors in preference order and leaves the list
		/// unchanged when either the list or customTable is null.
		/// </summary>
		private void BuildColumnDescriptors(CustomSubEntityList list)
		{
			if (list == null)
			{
				return;
			}

			if (customTable == null)
			{
				return;
			}

			// Clearing first means repeated calls replace the columns rather than appending a
			// second copy of each.
			list.PropertyDescriptorList.Clear();

			TableSchemaSettings settings = (TableSchemaSettings)GetSchemaSettingsByTableName2(GetTableSchema(tableManager), sTableName);
			GirdColumnPreferences preferences = (GirdColumnPreferences)LoadColumnSettings(new ColumnSettingsManager(sTableName, GridType, (string)GetCurrentDatabase(actFramework), (string)GetUserLogOn(GetCurrentUser(actFramework))));

			// A missing or empty preference set falls back to the table's default field settings.
			if (preferences == null || preferences.Columns.Count == 0)
			{
				preferences = new GirdColumnPreferences();
				preferences.Columns = settings.DefaultFieldSettings;
			}

			foreach (CustomizeColumnsObject column in preferences.Columns)
			{
				// A column whose field cannot be resolved gets no descriptor, so it does not
				// appear in the list.
				MutableEntityFieldDescriptor descriptor = this.ResolveFieldDescriptor(column, sTableName);

				if (descriptor == null)
				{
					continue;
				}

				FieldLinkType linkType = FieldLinkType.Normal;

				// A column whose display name is a key in ActivityFields gets the CallScript link
				// type, and every other column stays Normal.
				if (!string.IsNullOrEmpty(settings.ActivityFields.Keys.Where(key => key == descriptor.DisplayName).FirstOrDefault()))
				{
					linkType = FieldLinkType.CallScript;
				}

				CustomWebPropertyDescriptor pd;
				FieldDataType fieldType = GetFieldType(descriptor);
				string name = column.FieldName.Replace((string)GetStringById(4068), "");

				// These four field data types are given the property type DateTime? instead of the
				// descriptor's own property type.
				if (fieldType == (FieldDataType)12 || fieldType == (FieldDataType)10 || fieldType == (FieldDataType)11 || fieldType == (FieldDataType)13)
				{
					pd = new CustomWebPropertyDescriptor(name, descriptor, column.RecordType, typeof(DateTime?), descriptor.ComponentType, linkType);
				}
				else
				{
					pd = new CustomWebPropertyDescriptor(name, descriptor, column.RecordType, descriptor.PropertyType, descriptor.ComponentType, linkType);
				}

				list.PropertyDescriptorList.Add(pd);
			}

			// One more Guid-typed descriptor, with no backing field and record type Custom, is
			// appended to subEntityList after the preference columns.
			CustomWebPropertyDescriptor pd2 = new CustomWebPropertyDescriptor((string)GetStringById(4074), null, CRecordType.Custom, typeof(Guid), typeof(Guid), FieldLinkType.Normal);

			subEntityList.PropertyDescriptorList.Add(pd2);
		}
		/// <summary>
		/// Chooses the field list by the column's record type and returns the first field whose
		/// display name matches case-insensitively, or null when none matches.
		/// </summary>
		private MutableEntityFieldDescriptor ResolveFieldDescriptor(CustomizeColumnsObject column, string tableName)
		{
			#region Search through the CurrentTable for the Field

			List<MutableEntityFieldDescriptor> l1 = null;

			TableSchemaSettings settings = (TableSchemaSettings)GetSchemaSettingsByTableName2(GetTableSchema(tableManager), tableName);
			CustomTable t = tableManager.CustomTables.FirstOrDefault(table => table.TableName == tableName);

			if (column.RecordType == CRecordType.Custom)
			{
				l1 = t.CustomFields;
			}
			else if (column.RecordType == CRecordType.Contact)
			{
				l1 = tableManager.ContactFields;
			}
			else if (column.RecordType == CRecordType.Group)
			{
				l1 = tableManager.GroupFields;
			}
			else if (column.RecordType == CRecordType.Company)
			{
				l1 = tableManager.CompanyFields;
			}
			else if (column.RecordType == CRecordType.Opportunity)
			{
				l1 = tableManager.OpportunityFields;
			}

			foreach (MutableEntityFieldDescriptor d in l1)
			{
				// A custom field of data type 5 whose display name is a PictureFields key can
				// never be matched here.
				if (column.RecordType == CRecordType.Custom && GetFieldType(d) == (FieldDataType)5)
				{
					if (settings.PictureFields.Keys.Contains(d.DisplayName))
					{
						continue;
					}
				}

				// Both sides are lower-cased, so a column named "Status" matches a field displayed
				// as "status".
				if (d.DisplayName.ToLower() == column.FieldName.ToLower())
				{
					return d;
				}
			}

			return null;
			#endregion
		}

		#endregion

		#region Events

		/// <summary>
		/// Renders ASPxGridView1 to PDF in memory with the print-dialog-on-open option and sends it
		/// to the browser inline, naming it after the table.
		/// </summary>
		protected void btnPrint_Click(object sender, EventArgs e)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				ASPxGridView grid = ASPxGridView1;
				PdfExportOptions options = new PdfExportOptions();
				options.ShowPrintDialogOnOpen = true;
				grid.ExportToPdf(ms, options);

				SendExportFile(ms.ToArray(), (string)GetStringById(20114), true, sTableName + (string)GetStringById(20124));
			}
		}
		/// <summary>
		/// Writes the bytes as the whole response, with an inline or attachment disposition chosen
		/// by showInline. Response.End stops further page processing, so nothing can be written
		/// after this call.
		/// </summary>
		private void SendExportFile(byte[] dataBytes, string fileFormat, bool showInline, string fileName)
		{
			string disposition = showInline ? (string)GetStringById(20174) : (string)GetStringById(20150);
			string format = fileFormat.ToLower();

			bool knownFormat = format == (string)GetStringById(20190)
				|| format == (string)GetStringById(20200)
				|| format == (string)GetStringById(20210)
				|| format == (string)GetStringById(20220)
				|| format == (string)GetStringById(20230)
				|| format == (string)GetStringById(20240)
				|| format == (string)GetStringById(20252);

			if (!knownFormat)
			{
				FormatText(GetStringById(20264), fileFormat);
			}

			Response.Clear();
			Response.ContentType = (string)GetStringById(20298);
			Response.AddHeader((string)GetStringById(20332), string.Format((string)GetStringById(20374), disposition, fileName));
			Response.BinaryWrite(dataBytes);
			Response.End();
		}

		/// <summary>
		/// Returns the distinct GUIDs found by the resource regex pattern, and an empty set for
		/// null or whitespace input. Matches that do not parse as a Guid are dropped. A non-string
		/// argument fails the string cast.
		/// </summary>
		private static HashSet<Guid> ExtractGuids(object a)
		{
			if (string.IsNullOrWhiteSpace((string)a))
			{
				return new HashSet<Guid>();
			}

			string sPattern = ResourceLookup.ResourceStrings.idw(984);

			MatchCollection colMatches = Regex.Matches((string)a, sPattern);
			var result = new HashSet<Guid>();
			foreach(var match in colMatches)
			{
				if (Guid.TryParse(((Match)match).Value, out Guid g))
				{
					result.Add(g);
				}
			}

			return result;
		}
		/// <summary>
		/// Expects "action|recordIds|targetIds|template|subject". Only the first two parts are
		/// required. For example, "A|id1,id1" gives one record ID, null targets, and an empty
		/// template and subject.
		/// </summary>
		protected void BatchActionCallback_Callback(object source, CallbackEventArgs e)
		{
				try
				{
					// The record-ID part is read without a length check, so a parameter with no
					// "|" fails here and falls through to the catch block.
					string[] sCallback = e.Parameter.Split(new char[] { '|' }, StringSplitOptions.None);

					string action = sCallback[0];
					HashSet<Guid> recordIds = ExtractGuids(sCallback[1]);
					string templateName = "";
					string subject = "";
					HashSet<Guid> targetIds = null;

					if (sCallback.Length >= 3)
					{
						targetIds = ExtractGuids(sCallback[2]);
					}
					if (sCallback.Length >= 4)
					{
						templateName = sCallback[3];
					}
					if (sCallback.Length >= 5)
					{
						subject = sCallback[4];
					}

					// The four assignment actions set no result. The four record-list actions echo
					// the action back, and delete, email and merge each report their own result.
					// An unrecognised action leaves e.Result unset.
					if (action == (string)GetStringById(1554))
					{
						this.AssignRecordsToEntities(RecordType.Contact, recordIds, targetIds);
					}
					else if (action == (string)GetStringById(1280))
					{
						this.AssignRecordsToEntities(RecordType.Group, recordIds, targetIds);
					}
					else if (action == (string)GetStringById(11360))
					{
						this.AssignRecordsToEntities(RecordType.Company, recordIds, targetIds);
					}
					else if (action == (string)GetStringById(19472))
					{
						this.AssignRecordsToEntities(RecordType.Opportunity, recordIds, targetIds);
					}
					else if (action == (string)GetStringById(19546))
					{
						this.SetCurrentRecordList(RecordType.Contact, recordIds);
						e.Result = action;
					}
					else if (action == (string)GetStringById(3800))
					{
						this.SetCurrentRecordList(RecordType.Group, recordIds);
						e.Result = action;
					}
					else if (action == (string)GetStringById(20412))
					{
						this.SetCurrentRecordList(RecordType.Company, recordIds);
						e.Result = action;
					}
					else if (action == (string)GetStringById(20418))
					{
						this.SetCurrentRecordList(RecordType.Opportunity, recordIds);
						e.Result = action;
					}
					else if (action == (string)GetStringById(20424))
					{
						this.DeleteCustomEntities(recordIds);
						e.Result = (string)GetSelectedRowsDeletedMessage();
					}
					else if (action == (string)GetStringById(20430))
					{
						this.SendMergedEmails(recordIds, templateName, subject);
						e.Result = (string)GetEmailsSentMessage();
					}
					else if (action == (string)GetStringById(20436))
					{
						this.MergeRecordsToDocument(recordIds, templateName);
						e.Result = action;
					}
				}
				catch (Exception ex)
				{
					// The exception message is both logged and returned as the callback result, so
					// the client receives the error text instead of a failed callback.
					LogMessage(GetLoggerInstance(), (string)GetStringById(20444) + ex.Message, ValroTix.Utilities.LogLevel.Error);

					e.Result = ex.Message;
				}
		}
		#endregion

	}
}
