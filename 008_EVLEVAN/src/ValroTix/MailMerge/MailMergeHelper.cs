/*
 * Builds mail-merge documents from Act! contact, opportunity and custom-entity data, using the
 * DevExpress RichEdit document server. CreateMergeTable builds a one-row DataTable whose column
 * names encode a source and a field. PerformMailMerge or PerformMailMergeWithFormat then feeds
 * that table into a template and writes the merged file. The Merge2Word methods share
 * m_richEditDocumentServer and must be called in order: InitializeForMerge2Word first, then
 * AppendDocumentForMerge2Word once per document, then SaveDocumentForMerge2Word. The child-table
 * methods read merge fields inside template tables and grow a table to one row per data row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using ValroTix.Lang;
using ValroTix.Lic;
using ValroTix.Shared;
using ValroTix.Utilities;
using Process = System.Diagnostics.Process;

namespace ValroTix.MailMerge
{
	/// <summary>
	/// Dispose releases only the shared Merge2Word server; every other method creates its own
	/// server for the length of one call.
	/// </summary>
	public class MailMergeHelper : IDisposable
	{
		private Logger logger;

		/// <summary>
		/// Stays null until InitializeForMerge2Word runs, so appending or saving before that throws
		/// a NullReferenceException.
		/// </summary>
		private RichEditDocumentServer m_richEditDocumentServer;

		private ActFramework actFramework;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MailMergeHelper()
		{
			logger = Logger.GetInstance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetActFWK(ActFramework p)
		{
			actFramework = p;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string PerformMailMerge(string templateFilename, DataTable contactsDataTable)
		{
			// The try turns every failure into the same license message, including one thrown by
			// the license manager itself. The check is skipped only when the process name equals
			// the testing name.
			try
			{
				if (!string.Equals(Process.GetCurrentProcess().ProcessName, Strings.PerformMailMerge_Tables4Tender___Version_FOR_TESTING_ONLY))
				{
					if (!QLicenseManager.GetInstance.IsLicenseActivated())
					{
						throw new Exception(Strings.PerformMailMerge_You_must_have_a_valid_ValroTix_license_to_use_the_mail_merge_functionality);
					}
				}
			}
			catch
			{
				throw new Exception(Strings.PerformMailMerge_You_must_have_a_valid_ValroTix_license_to_use_the_mail_merge_functionality);
			}
			// The output name is fixed inside the temp folder, so each call overwrites the
			// previous merge result.
			string outputPath = Path.Combine(Path.GetTempPath(), Strings.PerformMailMerge_MailMerge_docx);
			RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
			try
			{
				// A missing or locked old file is ignored here; a file that is still locked then
				// makes MailMerge fail instead.
				File.Delete(outputPath);
			}
			catch
			{
			}
			// The template is always read as Doc format, whatever its extension.
			richEditDocumentServer.LoadDocumentTemplate(templateFilename, DocumentFormat.Doc);
			richEditDocumentServer.BeginUpdate();
			richEditDocumentServer.Options.MailMerge.DataSource = contactsDataTable;
			// The merged result for the data source is written straight to outputPath as OpenXml,
			// and that path is what the caller gets back.
			richEditDocumentServer.MailMerge(outputPath, DocumentFormat.OpenXml);
			richEditDocumentServer.EndUpdate();
			richEditDocumentServer.Dispose();
			return outputPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string PerformMailMergeWithFormat(string sFilePath, DataTable iFormat2, DocumentFormat doc, DocumentFormat doc2, string sOutputPath, string sOutputName)
		{
			try
			{
				if (!string.Equals(Process.GetCurrentProcess().ProcessName, Strings.PerformMailMerge_Tables4Tender___Version_FOR_TESTING_ONLY))
				{
					if (!QLicenseManager.GetInstance.IsLicenseActivated())
					{
						throw new Exception(Strings.PerformMailMerge_You_must_have_a_valid_ValroTix_license_to_use_the_mail_merge_functionality);
					}
				}
			}
			catch
			{
				throw new Exception(Strings.PerformMailMerge_You_must_have_a_valid_ValroTix_license_to_use_the_mail_merge_functionality);
			}
			RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
			// The output goes next to the template, named with the prefix plus the template's file
			// name. For example, C:\T\Quote.docx becomes C:\T\<prefix>Quote.docx. The extension is
			// kept even when doc2 is a different format.
			string path = Strings.PerformMailMerge_MailMerge_ + Path.GetFileName(sFilePath);
			string outputPath = Path.Combine(Path.GetDirectoryName(sFilePath), path);
			richEditDocumentServer.LoadDocumentTemplate(sFilePath, doc);
			richEditDocumentServer.BeginUpdate();
			richEditDocumentServer.Options.MailMerge.DataSource = iFormat2;
			richEditDocumentServer.MailMerge(outputPath, doc2);
			richEditDocumentServer.EndUpdate();
			richEditDocumentServer.Dispose();
			return outputPath;
		}

		// The merge to one Word document under the names 037's grid calls.
		public void InitializeWordMerge() => InitializeForMerge2Word();
		public string GetWordMerge(string templateFilename, DataTable table) => PerformMailMerge(templateFilename, table);
		public void MergeToWord(string sFilePath, int iDocCount) => AppendDocumentForMerge2Word(sFilePath, iDocCount);
		public void Export(string sOutputFile) => SaveDocumentForMerge2Word(sOutputFile);
		public void MergeChildTableToParentXML(string sTemplateFilePath, string childTableName, DataSet childTableDataSet) => InsertChildTableData(sTemplateFilePath, childTableName, childTableDataSet);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeForMerge2Word()
		{
			m_richEditDocumentServer = new RichEditDocumentServer();
			m_richEditDocumentServer.CreateNewDocument(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AppendDocumentForMerge2Word(string sFilePath, int iDocCount)
		{
			// Each input file is loaded into its own RichEditControl as OpenXml, so the control
			// can serve only as the source range for the append.
			RichEditControl richEditControl = new RichEditControl();
			richEditControl.LoadDocument(sFilePath, DocumentFormat.OpenXml);
			// iDocCount is the caller's 1-based position, so only the document at position 1 is
			// appended without a break in front of it.
			if (iDocCount != 1)
			{
				// page break between appended documents
				string text = '\f'.ToString();
				m_richEditDocumentServer.Document.AppendText(text);
			}
			// The whole range of the loaded document is copied to the end of the shared document.
			m_richEditDocumentServer.Document.AppendDocumentContent(richEditControl.Document.Range);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveDocumentForMerge2Word(string sOutputFile)
		{
			// The combined document is always written as OpenXml, whatever extension sOutputFile
			// has.
			m_richEditDocumentServer.SaveDocument(sOutputFile, DocumentFormat.OpenXml);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable CreateMergeTable(Contact contact, Contact contactmain, Opportunity opportunity, CustomSubEntity cse, Dictionary<string, string> customEntities)
		{
			try
			{
				if (!string.Equals(Process.GetCurrentProcess().ProcessName, "Tables4Tender (Version FOR TESTING ONLY") && !QLicenseManager.GetInstance.IsLicenseActivated())
				{
					throw new Exception(Strings.PerformMailMerge_You_must_have_a_valid_ValroTix_license_to_use_the_mail_merge_functionality);
				}
			}
			catch
			{
				throw new Exception(Strings.PerformMailMerge_You_must_have_a_valid_ValroTix_license_to_use_the_mail_merge_functionality);
			}
			logger.Log(Strings.CreateMergeTable_Creating_Merge_Table);
			DataTable dataTable = new DataTable();
			try
			{
				List<MutableEntityFieldDescriptor> contactFieldDescriptors = ActHelper.GetContactFieldDescriptors();
				List<MutableEntityFieldDescriptor> opportunityFieldDescriptors = ActHelper.GetOpportunityFieldDescriptors();
				List<MutableEntityFieldDescriptor> list = null;
				Dictionary<CustomSubEntity, List<MutableEntityFieldDescriptor>> dictionary = null;
				// The dictionary maps each sub-entity to its field descriptors. It later drives
				// both the custom columns and the lookup of their values.
				if (cse != null)
				{
					list = ActHelper.GetCustomFieldDescriptors(cse.EntityName);
					dictionary = new Dictionary<CustomSubEntity, List<MutableEntityFieldDescriptor>>();
					dictionary.Add(cse, list);
				}
				if (customEntities != null)
				{
					// Each entry's key is a related entity name and its value is the name of a
					// field on cse that holds the related record's Guid. The id is read from cse
					// and used to fetch that record.
					foreach (KeyValuePair<string, string> customEntity in customEntities)
					{
						string entityName = customEntity.Key.ToUpper();
						string idFieldName = customEntity.Value;
						List<MutableEntityFieldDescriptor> customFieldDescriptors = new List<MutableEntityFieldDescriptor>();
						logger.Log(Strings.CreateMergeTable_Looking_for_Custom_Entity_IN_ + entityName);
						customFieldDescriptors = ActHelper.GetCustomFieldDescriptors(entityName);
						string relatedId = ActHelper.GetValue(ActHelper.GetCEFDByTableAndFieldName(idFieldName, cse.EntityName), cse);
						// An empty id skips the entity. A bad Guid, a failed lookup or a duplicate
						// dictionary key is logged, and that entity then adds no columns.
						if (!string.IsNullOrEmpty(relatedId))
						{
							try
							{
								CustomSubEntity customSubEntityByID = ActHelper.GetCustomSubEntityByID(Guid.Parse(relatedId), entityName);
								if (customSubEntityByID != null)
								{
									dictionary.Add(customSubEntityByID, customFieldDescriptors);
								}
							}
							catch (Exception ex)
							{
								logger.Log(Strings.CreateMergeTable_Exception__ + ex.Message, LogLevel.Error);
							}
						}
					}
				}
				logger.Log(Strings.CreateMergeTable_Adding_columns_for_document_variables);
				logger.Log(Strings.CreateMergeTable_Adding_columns_from_Act);
				// Each contact field yields both a CONTACT and a CONTACTMAIN column. The Contains
				// checks stop two descriptors with the same upper-cased display name from throwing
				// DuplicateNameException.
				foreach (MutableEntityFieldDescriptor item in contactFieldDescriptors)
				{
					if (!dataTable.Columns.Contains(Strings.CreateMergeTable_MERGEFIELD_CONTACT_ + item.DisplayName.ToUpper()))
					{
						dataTable.Columns.Add(Strings.CreateMergeTable_MERGEFIELD_CONTACT_ + item.DisplayName.ToUpper());
					}
					if (!dataTable.Columns.Contains(Strings.CreateMergeTable_MERGEFIELD_CONTACTMAIN_ + item.DisplayName.ToUpper()))
					{
						dataTable.Columns.Add(Strings.CreateMergeTable_MERGEFIELD_CONTACTMAIN_ + item.DisplayName.ToUpper());
					}
				}
				foreach (string documentVariable in MailMergeVariables.GetDocumentVariables())
				{
					if (!dataTable.Columns.Contains(Strings.CreateMergeTable_MERGEFIELD_ + documentVariable.ToUpper()))
					{
						dataTable.Columns.Add(Strings.CreateMergeTable_MERGEFIELD_ + documentVariable.ToUpper());
					}
				}
				foreach (MutableEntityFieldDescriptor opportunityField in opportunityFieldDescriptors)
				{
					if (!dataTable.Columns.Contains(Strings.CreateMergeTable_MERGEFIELD_OPPORTUNITY_ + opportunityField.DisplayName.ToUpper()))
					{
						dataTable.Columns.Add(Strings.CreateMergeTable_MERGEFIELD_OPPORTUNITY_ + opportunityField.DisplayName.ToUpper());
					}
				}
				if (dictionary != null)
				{
					foreach (KeyValuePair<CustomSubEntity, List<MutableEntityFieldDescriptor>> entry in dictionary)
					{
						CustomSubEntity key = entry.Key;
						foreach (MutableEntityFieldDescriptor fieldDescriptor in entry.Value)
						{
							// These columns are added without a Contains check. A repeated name
							// throws, and the outer catch then returns the table without its row.
							dataTable.Columns.Add(key.EntityName.ToUpper() + Strings.CreateMergeTable__MERGEFIELD__ + fieldDescriptor.DisplayName.ToUpper());
						}
					}
				}
				// The table holds exactly one row. Each column's value is chosen from its name,
				// split on ':'. The first part picks the source and the second names the field, so
				// "X:Y" reads field "Y" from source "X".
				DataRow dataRow = dataTable.NewRow();
				foreach (DataColumn column in dataTable.Columns)
				{
					string[] nameParts = column.ColumnName.Split(':');
					if (nameParts[0].ToUpper() == Strings.CreateMergeTable_CONTACTMAIN)
					{
						dataRow[column.ColumnName] = ActHelper.GetContactFieldValue(nameParts[1], contactmain);
					}
					else if (nameParts[0].ToUpper() == Strings.CreateMergeTable_CONTACT)
					{
						dataRow[column.ColumnName] = ActHelper.GetContactFieldValue(nameParts[1], contact);
					}
					else if (nameParts[0].ToUpper() == Strings.CreateMergeTable_DOCUMENT)
					{
						dataRow[column.ColumnName] = GetDocumentFieldValue(nameParts[1]);
					}
					else if (nameParts[0].ToUpper() == Strings.CreateMergeTable_OPPORTUNITY)
					{
						dataRow[column.ColumnName] = ActHelper.GetOpportunityFieldValue(nameParts[1], opportunity);
					}
					else if (nameParts[0].ToUpper() == cse.EntityName.ToUpper())
					{
						dataRow[column.ColumnName] = ActHelper.GetCustomFieldValue(nameParts[1], cse.EntityName, cse);
					}
					else
					{
						try
						{
							// A value is written for each sub-entity whose name matches. A failed
							// lookup is logged, and the cell keeps its default DBNull.
							foreach (CustomSubEntity subEntity in dictionary.Keys)
							{
								if (subEntity.EntityName.ToUpper() == nameParts[0].ToUpper())
								{
									dataRow[column.ColumnName] = ActHelper.GetCustomFieldValue(nameParts[1], subEntity.EntityName, subEntity);
								}
							}
						}
						catch (Exception ex)
						{
							Logger.GetInstance.Log(Strings.CreateMergeTable_ + ex.Message, LogLevel.Error);
						}
					}
				}
				dataTable.Rows.Add(dataRow);
				logger.Log(Strings.CreateMergeTable_Done___Returning_merge_table);
			}
			catch (Exception ex)
			{
				// A failure anywhere is logged, and the partly built table is returned instead of
				// an exception.
				Logger.GetInstance.Log(Strings.CreateMergeTable_Exception____ + ex.Message, LogLevel.Error);
			}
			return dataTable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object GetDocumentFieldValue(string sField)
		{
			DateTime now;
			// Names match case-insensitively, and the results use the current culture's short date
			// and time formats. Any other name gives an empty string.
			if (sField.ToUpper() == Strings.ActPlugin_GetDocumentVariables_Today_s_Date.ToUpper())
			{
				now = DateTime.Now;
				return now.ToShortDateString();
			}
			if (sField.ToUpper() == Strings.ActPlugin_GetDocumentVariables_Today_s_Time.ToUpper())
			{
				now = DateTime.Now;
				return now.ToShortTimeString();
			}
			return "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable CreateMergeTableNoData()
		{
			try
			{
				if (!string.Equals(Process.GetCurrentProcess().ProcessName, Strings.PerformMailMerge_Tables4Tender___Version_FOR_TESTING_ONLY))
				{
					if (!QLicenseManager.GetInstance.IsLicenseActivated())
					{
						throw new Exception(Strings.PerformMailMerge_You_must_have_a_valid_ValroTix_license_to_use_the_mail_merge_functionality);
					}
				}
			}
			catch
			{
				throw new Exception(Strings.PerformMailMerge_You_must_have_a_valid_ValroTix_license_to_use_the_mail_merge_functionality);
			}
			logger.Log(Strings.CreateMergeTable_Creating_Merge_Table);
			DataTable result = new DataTable();
			try
			{
				// Only contact columns are added, no rows, and display names keep their original
				// case, unlike CreateMergeTable.
				foreach (MutableEntityFieldDescriptor current in ActHelper.GetContactFieldDescriptors())
				{
					if (!result.Columns.Contains(Strings.CreateMergeTable_MERGEFIELD_CONTACT_ + current.DisplayName))
					{
						result.Columns.Add(Strings.CreateMergeTable_MERGEFIELD_CONTACT_ + current.DisplayName);
					}
					if (!result.Columns.Contains(Strings.CreateMergeTable_MERGEFIELD_CONTACTMAIN_ + current.DisplayName))
					{
						result.Columns.Add(Strings.CreateMergeTable_MERGEFIELD_CONTACTMAIN_ + current.DisplayName);
					}
				}
				logger.Log(Strings.CreateMergeTable_Done___Returning_merge_table);
			}
			catch (Exception ex)
			{
				Logger.GetInstance.Log(Strings.CreateMergeTable_Exception____ + ex.Message, LogLevel.Error);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			if (m_richEditDocumentServer != null)
			{
				m_richEditDocumentServer.Dispose();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool HasChildTableFields(string sTemplateFilePath, List<string> childTables)
		{
			RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
			try
			{
				richEditDocumentServer.LoadDocumentTemplate(sTemplateFilePath, DocumentFormat.Doc);
				// Each field code has the marker removed, and the text before the first ':' is
				// taken as a table name. For example, "<marker>Items:Qty" gives "Items".
				// childTables.Contains compares case-sensitively.
				foreach (Field field in richEditDocumentServer.Document.Fields)
				{
					string tableName = richEditDocumentServer.Document.GetText(field.CodeRange).Replace(Strings.HasChildTableFields__MERGEFIELD_, "").Split(':')[0].Trim();
					if (childTables.Contains(tableName))
					{
						return true;
					}
				}
				return false;
			}
			catch (Exception)
			{
			}
			finally
			{
				richEditDocumentServer?.Dispose();
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<string> GetChildTableFields(string sTemplateFilePath, string childTableName)
		{
			RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
			List<string> list = new List<string>();
			try
			{
				richEditDocumentServer.LoadDocumentTemplate(sTemplateFilePath, DocumentFormat.Doc);
				foreach (Field field in richEditDocumentServer.Document.Fields)
				{
					string fieldCode = richEditDocumentServer.Document.GetText(field.CodeRange).Trim();
					// Only fields whose trimmed code begins with the merge-field marker are
					// considered. The table name is compared case-insensitively.
					if (!fieldCode.StartsWith(Strings.GetChildTableFields_MERGEFIELD_))
					{
						continue;
					}
					string documentTableName = GetDocumentTableName(fieldCode);
					string childTableFieldName = GetChildTableFieldName(fieldCode);
					if (childTableName.ToUpper() == documentTableName.ToUpper())
					{
						list.Add(childTableFieldName);
					}
				}
				return list;
			}
			catch (Exception ex)
			{
				// On failure the fields collected so far are still returned.
				ValroTix.Utilities.Logger.GetInstance.Log(Strings.GetChildTableFields_Extraction_of_child_table_merge_fields_failed__ + ex.Message, LogLevel.Error);
			}
			finally
			{
				richEditDocumentServer?.Dispose();
			}
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetChildTableFieldName(object o)
		{
			// Returns the part after the first ':' with the format marker removed, so "Items:Qty"
			// gives "Qty". A code without ':' throws IndexOutOfRangeException, which each caller
			// catches.
			return ((string)o).Replace(Strings.HasChildTableFields__MERGEFIELD_, "").Split(':')[1].Replace(Strings.GetChildTableFields__MERGEFORMAT, "")
				.Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetDocumentTableName(object o)
		{
			return ((string)o).Replace(Strings.HasChildTableFields__MERGEFIELD_, "").Split(':')[0].Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InsertChildTableData(string sTemplateFilePath, string childTableName, DataSet childTableDataSet)
		{
			RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
			try
			{
				richEditDocumentServer.LoadDocumentTemplate(sTemplateFilePath, DocumentFormat.Doc);
				Table childTable = null;
				// Row 0 is treated as the header and row 1 as the template row. Only the first
				// field in each cell is checked. The break leaves only the cell loop, and the
				// search carries on through later tables, so the last matching table wins.
				foreach (Table table in richEditDocumentServer.Document.Tables)
				{
					foreach (TableRow row in table.Rows)
					{
						if (row.Index == 0)
						{
							continue;
						}
						if (row.Index > 1)
						{
							break;
						}
						foreach (TableCell cell in row.Cells)
						{
							ReadOnlyFieldCollection readOnlyFieldCollection = richEditDocumentServer.Document.Fields.Get(cell.Range);
							if (readOnlyFieldCollection == null || readOnlyFieldCollection.Count <= 0)
							{
								continue;
							}
							string fieldCode = richEditDocumentServer.Document.GetText(readOnlyFieldCollection[0].CodeRange).Trim();
							if (!fieldCode.StartsWith(Strings.GetChildTableFields_MERGEFIELD_))
							{
								continue;
							}
							string documentTableName = GetDocumentTableName(fieldCode);
							if (childTableName.ToUpper() == documentTableName.ToUpper())
							{
								childTable = table;
								break;
							}
						}
					}
				}
				// With N data rows, where N is greater than 1, N rows are appended. Each new cell
				// gets an RTF copy of the template row's cell, and the table ends with N+2 rows.
				if (childTableDataSet.Tables[0].Rows.Count > 1)
				{
					for (int i = 0; i < childTableDataSet.Tables[0].Rows.Count; i++)
					{
						TableRow tableRow2 = childTable.Rows.Append();
						for (int j = 0; j < tableRow2.Cells.Count; j++)
						{
							string rtfText = richEditDocumentServer.Document.GetRtfText(childTable.Rows[1].Cells[j].ContentRange);
							richEditDocumentServer.Document.InsertRtfText(tableRow2.Cells[j].ContentRange.Start, rtfText);
						}
					}
				}
				// Row k takes data row k-1, and cell l takes data column l+1, so data column 0 is
				// never shown. For N=3 there are 5 rows: rows 1 to 3 are filled from data rows 0
				// to 2, and row 4 is left empty and removed below. For N=1 the single template row
				// is filled. With no data rows, Rows[0] throws and nothing is saved.
				for (int k = 0; k < childTable.Rows.Count; k++)
				{
					TableRow tableRow4 = childTable.Rows[k];
					if (k == 0)
					{
						continue;
					}
					for (int l = 0; l < tableRow4.Cells.Count; l++)
					{
						TableCell tableCell = tableRow4.Cells[l];
						string cellValue = "";
						if (childTable.Rows.Count <= 2 || k != childTable.Rows.Count - 1)
						{
							cellValue = GetObjectValue(childTableDataSet.Tables[0].Rows[k - 1].Field<object>(l + 1));
							DocumentRange documentRange = tableCell.ContentRange;
							DocumentPosition documentPosition = richEditDocumentServer.Document.CreatePosition(documentRange.Start.ToInt());
							// The text goes in at the start of the cell's content, ahead of the
							// copied merge field, which stays in the cell.
							richEditDocumentServer.Document.InsertText(documentPosition, cellValue);
						}
					}
				}
				if (childTable.Rows.Count > 2)
				{
					childTable.Rows.RemoveAt(childTable.Rows.Count - 1);
				}
				// The filled document overwrites the template file itself as OpenXml. If no
				// matching table was found, the NullReferenceException earlier is caught and
				// logged, and the file is left unchanged.
				richEditDocumentServer.SaveDocument(sTemplateFilePath, DocumentFormat.OpenXml);
			}
			catch (Exception ex)
			{
				ValroTix.Utilities.Logger.GetInstance.Log(Strings.GetChildTableFields_Extraction_of_child_table_merge_fields_failed__ + ex.Message, LogLevel.Error);
			}
			finally
			{
				if (richEditDocumentServer != null)
				{
					richEditDocumentServer.Dispose();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetObjectValue(object o)
		{
			// DBNull is not null, but its ToString also gives an empty string. DateTime values use
			// the current culture's short date format.
			if (o == null)
			{
				return "";
			}
			if (o.GetType() == typeof(DateTime))
			{
				DateTime dateTime = (DateTime)o;
				return dateTime.ToShortDateString();
			}
			return o.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ConvertFileToEML(string templateFilename)
		{
			// The MHT (MIME HTML) output goes to a fixed file name in the template's own folder,
			// so repeated calls overwrite one another's output.
			string outputPath = Path.Combine(Path.GetDirectoryName(templateFilename), Strings.ConvertFileToEML_FormattedTemplate_docx);
			RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
			richEditDocumentServer.LoadDocumentTemplate(templateFilename, DocumentFormat.Doc);
			richEditDocumentServer.SaveDocument(outputPath, DocumentFormat.Mht);
			return outputPath;
		}
	}
}
