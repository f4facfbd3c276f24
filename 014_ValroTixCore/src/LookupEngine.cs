/*
 * Builds SQL SELECT statements for the custom tables of an Act database, runs them, and returns
 * the rows as DataSets. Initialize must run first: it stores the framework and the TableManager
 * and opens one SqlConnection that every lookup and ValidateFormula share. Each lookup sends its
 * column list, and any filter lines, to FetchCommand or CollapseReletive. These resolve each
 * column to a field descriptor through ExtractCEFD, build the SELECT list, and add LEFT JOINs to
 * the Contacts, Companies, Groups and Opportunities tables those columns come from. FetchCommand
 * then turns each QueryLineItem into a WHERE condition, picking SQL by operator and field type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Threading;

using Act.Framework;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Opportunities;
using Act.Framework.MutableEntities;
using Act.Framework.CustomEntities;
using Act.Framework.ComponentModel;
using Act.Framework.Database;

using ValroTix.Shared;
using ValroTix.Core.Encryption;
using ValroTix.Utilities;

namespace ValroTix.Core
{
    using Logger = ValroTix.Utilities.Logger;
	/// <summary>
	/// Holds no state until Initialize supplies the framework and TableManager and opens the shared
	/// connection.
	/// </summary>
	[Serializable]
	public sealed class LookupEngine {
        /// <summary>
        /// Opened once in Initialize and kept for the object's lifetime. SqlDataAdapter.Fill uses
        /// it as it is if it is already open. If it is closed, Fill opens it and closes it again
        /// around each call.
        /// </summary>
        private SqlConnection lookupConnection;
		public ActFramework _actFwk;
		/// <summary>
		/// Supplies CustomTables, Schema and the per-entity field lists that ExtractCEFD matches
		/// columns against.
		/// </summary>
		private TableManager _databaseManager;

		/// <summary>
		/// Leaves every field null, so any lookup before Initialize fails on the null framework,
		/// manager or connection.
		/// </summary>
		public LookupEngine() {
		}

		/// <summary>The same as Initialize, under the name 037's grid calls.</summary>
		public void UpdateFormDetailsSettings(ActFramework o, TableManager x) {
			Initialize(o, x);
		}

		/// <summary>
		/// The IDs of the records of one kind (contacts, companies, groups or opportunities) the given records of a
		/// custom table are linked to, each once.
		/// </summary>
		public List<Guid> LookupMainEntities(RecordType type, HashSet<Guid> recordIds, string tableName) {
			// Resolves the table by name, then fetches only the requested record IDs, with an
			// empty sort-criteria array.
			CustomEntityDescriptor table = _actFwk.CustomEntities.GetEntityDescriptor(tableName);
			var linked = new List<Guid>();
			foreach (CustomSubEntity record in _actFwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(table).GetCustomEntitiesByID(new Act.Shared.Collections.SortCriteria[0], recordIds.ToArray())) {
				// Company, Group and Opportunity pick their own link lists. Every other type,
				// Contact included, falls through to the contacts.
				EntityList list = type == RecordType.Company ? (EntityList)record.GetCompanies() : type == RecordType.Group ? (EntityList)record.GetGroups()
					: type == RecordType.Opportunity ? (EntityList)record.GetOpportunities() : record.GetContacts();
				// Deduplicates while keeping first-seen order. For example, A linked to c1 and c2
				// and B linked to c2 and c3 gives [c1, c2, c3].
				foreach (Entity entity in list)
					if (!linked.Contains(entity.ID)) linked.Add(entity.ID);
			}
			return linked;
		}

		public void Initialize(ActFramework o, TableManager x) {
			_actFwk = o;
			_databaseManager = x;

			// The framework's own connection is asked for only so its connection string can be
			// copied.
			ActConnectionProvider connectionProvider = new ActConnectionProvider();
			string host = this._actFwk.CurrentHost;
			string database = this._actFwk.CurrentDatabase;
			DbConnection sourceConnection = (DbConnection)connectionProvider.GetConnection(host, database);

			SqlConnectionStringBuilder builder =
				new SqlConnectionStringBuilder(sourceConnection.ConnectionString);
			// Sets the application name to the current user's ID between a prefix and a suffix, so
			// server-side session lists show whose lookup connection it is.
			builder.ApplicationName = ("ValroTix - " + this._actFwk.CurrentUser.ID + "CustomTab");
			lookupConnection = new SqlConnection(builder.ConnectionString);
			// Left open on purpose: the lookups below hand this connection to their adapters
			// without opening it themselves.
			lookupConnection.Open();
			// Disposed only after the builder has copied its connection string, so the new
			// connection does not depend on it.
			sourceConnection.Dispose();
		}

		/// <summary>
		/// Get all the records for a specified table with only the columns selected
		/// </summary>
		/// <param name="p_tableName">The name of the table in the database to search</param>
		/// <param name="p_columns">The columns to retrieve in the query table</param>
		/// <returns></returns>
		public DataSet LookupAllRecords(string p_tableName, List<CustomizeColumnsObject> p_columns) {
			
			DataSet returnSet = new DataSet();

			// An empty query list makes FetchCommand add no WHERE clause, so every row of the
			// table is returned with the chosen columns.
			using (SqlDataAdapter sda = new SqlDataAdapter(FetchCommand(p_columns, new List<QueryLineItem>(),
				p_tableName), lookupConnection)) {
				// The timeout is in seconds, so large tables get three minutes instead of the
				// default.
				sda.SelectCommand.CommandTimeout = 180;
				// The filled DataTable is named after the table, so callers can reach it as
				// returnSet.Tables[p_tableName].
				sda.Fill(returnSet, p_tableName);
				return returnSet;
			}
		}

		/// <summary>
		/// Get a specified table with the designated columns filtered by the given query
		/// </summary>
		/// <param name="p_tableName">The name of the table in the database to search</param>
		/// <param name="p_query">The filter conditions</param>
		/// <param name="p_columns">The columns to retrieve in the query table</param>
		/// <returns></returns>
		public DataSet LookupRecordsWithFilter(string p_tableName, List<QueryLineItem> p_query,
			List<CustomizeColumnsObject> p_columns) {

			DataSet returnSet = new DataSet();

			// Same SELECT as LookupAllRecords, with FetchCommand appending one WHERE condition per
			// query line, in list order.
			using (SqlDataAdapter sda = new SqlDataAdapter(FetchCommand(p_columns, p_query,
				p_tableName), lookupConnection)) {
				sda.SelectCommand.CommandTimeout = 180; // 3 minutes
				sda.Fill(returnSet, p_tableName);
				sda.Dispose();
				return returnSet;
			}
		}

		/// <summary>
		/// Get a specified table with the designated columns which are linked with specified field name and value
		/// </summary>
		/// <param name="p_tableName">The name of the table in the database to search</param>
		/// <param name="p_columns">The columns to retrieve in the query table</param>
		/// <param name="p_fieldName">The linked field name</param>
		/// <param name="p_fieldValue">The linked field value</param>
		/// <returns></returns>
		public DataSet LookupLinkedRecords(string p_tableName, List<CustomizeColumnsObject> p_columns,
			string p_fieldName, string p_fieldValue) {

			DataSet finalSet = new DataSet();

			List<CustomizeColumnsObject> l_columns = p_columns;
			List<QueryLineItem> l_query = new List<QueryLineItem>();
			// A single exact-match line. FetchCommand resolves p_fieldName as a display name
			// through GetCEFD and quotes the value after CheckValue escapes it.
			l_query.Add(new QueryLineItem { FieldName = p_fieldName, OperatorObject = new QueryOperator(QueryOperatorEnum.EqualExact), Value = p_fieldValue });

			using (SqlDataAdapter sda = new SqlDataAdapter(FetchCommand(l_columns, l_query,
				p_tableName), lookupConnection)) {
				sda.SelectCommand.CommandTimeout = 180; // 3 minutes
				sda.Fill(finalSet, p_tableName);
				return finalSet;
			}
		}

		#region RecordsForEntity
		/// <summary>
		/// Call dynamic lookup to find records linked to a specified entity
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="p_columns"></param>
		/// <param name="entity"></param>
		/// <returns></returns>
		public DataSet LookupRecordsForEntity(string tableName, List<CustomizeColumnsObject> p_columns, Entity entity) {
			
			string command = "";

			//Contact
			if (entity is Contact) {
				// Passing the entity's own type makes CollapseReletive join that entity's table
				// even when no selected column comes from it, so the WHERE below can name it.
				command = CollapseReletive(p_columns, tableName, CRecordType.Contact);
				// The entity ID is written as a quoted literal. The joins built for an entity type
				// match on SourceId, so this keeps rows whose SourceId is that entity.
				command += (" WHERE (Contacts.ID = '" + entity.ID + "')");
			}
			//Company
			else if (entity is Company) {
				command = CollapseReletive(p_columns, tableName, CRecordType.Company);
				command += (" WHERE (Companies.ID = '" + entity.ID + "')");
			}
			//Group
			else if (entity is Group) {
				command = CollapseReletive(p_columns, tableName, CRecordType.Group);
				command += (" WHERE (Groups.ID = '" + entity.ID + "')");
			}
			//Opportunity
			else if (entity is Opportunity) {
				command = CollapseReletive(p_columns, tableName, CRecordType.Opporunity);
				command += (" WHERE (Opportunities.ID = '" + entity.ID + "')");
			}

			DataSet returnSet = new DataSet();

			// No CommandTimeout is set here, so this query runs with the adapter's default instead
			// of the 180 seconds used elsewhere.
			using (SqlDataAdapter sda = new SqlDataAdapter(command, lookupConnection)) {
				sda.Fill(returnSet, tableName);
				return returnSet;
			}
		}

		/// <summary>
		/// To combine items and reletive tables 
		/// </summary>
		/// <param name="p_columns"></param>
		/// <param name="tableName"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		private string CollapseReletive(List<CustomizeColumnsObject> p_columns, string tableName, CRecordType type) {
			
			CustomTable temp = _databaseManager.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == tableName.ToLower());
			// The SELECT always starts with SourceId and SubEntityId. The second qualifier has
			// every "x_" removed, so a tableName of "x_Tickets" gives "SELECT x_Tickets.SourceId,
			// Tickets.SubEntityId".
			string headerCommand = "SELECT " + tableName + ".SourceId, " + tableName.Replace("x_", "") + ".SubEntityId\n";

			string tailCommand = "";
			// Collects the entity tables to LEFT JOIN. A HashSet means several columns from
			// Contacts still produce one join.
			HashSet<string> constraints = new HashSet<string>();
			
			foreach (CustomizeColumnsObject column in p_columns) {
				// Columns whose display name matches no descriptor return null and are left out of
				// the SELECT entirely.
				MutableEntityFieldDescriptor cefd = ExtractCEFD(column, tableName);
				if (cefd != null) {
					string idColumnName = "";
					string sourceName = "";

					// CONTACT
					if (column.RecordType == CRecordType.Contact) {
						sourceName = "Contacts";
						constraints.Add(sourceName);						
					}
					// GROUP
					else if (column.RecordType == CRecordType.Group) {
						sourceName = "Groups";
						constraints.Add(sourceName);
					}
					// COMPANY
					else if (column.RecordType == CRecordType.Company) {
						sourceName = "Companies";
						constraints.Add(sourceName);
					}
					// OPPORTUNITY
					else if (column.RecordType == CRecordType.Opporunity) {
						sourceName = "Opportunities";
						constraints.Add(sourceName);
					}
					// CUTOM TABLE
					else if (column.RecordType == CRecordType.CustomTable) {
						// Custom-table columns are qualified with the table itself and add no
						// join.
						sourceName = tableName;
					}

					
					// An alias is used as the column name. Without one, only the three known ID
					// column names are recognised, case-insensitively, and written in fixed
					// casing.
					if (cefd.Alias == null) {
						if (cefd.ColumnName.ToLower() == "clickfollowupid")
							idColumnName = "ClickFollowUpID";
						else if (cefd.ColumnName.ToLower() == "actnativeid")
							idColumnName = "ActNativeID";
						else if (cefd.ColumnName.ToLower() == "mcndid")
							idColumnName = "MCNDID";
					} else {
						idColumnName = cefd.Alias;
					}
					
					headerCommand += ",";
					idColumnName = CheckName(idColumnName);
					
					// Each resolved column appends ",Source.Column", for example
					// ",Contacts.ActNativeID" after spaces are stripped by CheckName.
					headerCommand += sourceName + "." + idColumnName;
				}
			}

			// Adds the requested entity table after the column loop. CustomTable adds nothing, so
			// FetchCommand's queries join only the tables their columns need.
			switch (type) {
				case CRecordType.Contact:
					constraints.Add("Contacts");
					break;
				case CRecordType.Company:
					constraints.Add("Companies");
					break;
				case CRecordType.Group:
					constraints.Add("Groups");
					break;
				case CRecordType.Opporunity:
					constraints.Add("Opportunities");
					break;
			}

			// Plain FROM when no entity table is involved, as with a custom-table-only column list
			// from FetchCommand.
			if (constraints.Count == 0) {
				tailCommand = " FROM " + tableName + "\n";
			} else {
				tailCommand = LeftJoins(constraints, tableName, type);
			}

			return headerCommand + tailCommand;
		}

		private string CheckName(string name) {
			return name.Replace(" ", "");
		}

		/// <summary>
		/// Emits one LEFT JOIN per related table, up to four. Entity-type lookups join on SourceId
		/// and CustomTable lookups on SubEntityId. For a Contact lookup with joins {Contacts}: "
		/// FROM x_T LEFT JOIN Contacts ON Contacts.ID = x_T.SourceId\n".
		/// </summary>
		private static string LeftJoins(HashSet<string> relativeTables, object p_tableName, CRecordType type) {
			
			List<string> set = new List<string>();
			string tableName = (string)p_tableName;
			// The space-stripped copy is used only by CreateParam and the fallback FROM. The
			// format strings use the unstripped tableName as the FROM table.
			p_tableName = ((string)p_tableName).Replace(" ", "");
			string leftJointCommand = "";
			bool isEntityType = type != CRecordType.CustomTable;

			// Puts the entry matching the requested type first, when there is one, before the
			// joins are written in list order.
			set = LeftJoinOrder(relativeTables, type);
			if (set.Count == 1) {
				string first = set.ElementAt(0);
				if (isEntityType) {
					leftJointCommand = string.Format(" FROM {2} LEFT JOIN {1} ON {1}.ID = {2}.SourceId\n", p_tableName, first, tableName);
				} else {
					leftJointCommand = string.Format(" FROM {2} LEFT JOIN {1} ON {1}.ID = {2}.SubEntityId\n", p_tableName, first, tableName);
				}
			} else if (set.Count == 2) {
				string first = set.ElementAt(0);
				string second = set.ElementAt(1);
				if (isEntityType) {
					leftJointCommand = string.Format(" FROM {3} LEFT JOIN {1} ON {1}.ID = {3}.SourceId" +
						" LEFT JOIN {2} ON {2}.ID = {3}.SourceId\n", p_tableName, first, second, tableName);
				} else {
					leftJointCommand = string.Format(" FROM {3} LEFT JOIN {1} ON {1}.ID = {3}.SubEntityId" +
						" LEFT JOIN {2} ON {2}.ID = {3}.SubEntityId\n", p_tableName, first, second, tableName);
				}
			} else if (set.Count == 3) {
				string first = set.ElementAt(0);
				string second = set.ElementAt(1);
				string third = set.ElementAt(2);
				if (isEntityType) {
					leftJointCommand = string.Format(" FROM {4} LEFT JOIN {1} ON {1}.ID = {4}.SourceId" +
						" LEFT JOIN {2} ON {2}.ID = {4}.SourceId" +
						" LEFT JOIN {3} ON {3}.ID = {4}.SourceId\n", p_tableName, first, second, third, tableName);
				} else {
					leftJointCommand = string.Format(" FROM {4} LEFT JOIN {1} ON {1}.ID = {4}.SubEntityId" +
						" LEFT JOIN {2} ON {2}.ID = {4}.SubEntityId" +
						" LEFT JOIN {3} ON {3}.ID = {4}.SubEntityId\n", p_tableName, first, second, third, tableName);
				}
			} else if (set.Count == 4) {
				string first = set.ElementAt(0);
				string second = set.ElementAt(1);
				string third = set.ElementAt(2);
				string fourth = set.ElementAt(3);
				if (isEntityType) {
					leftJointCommand = string.Format(" FROM {5} LEFT JOIN {1} ON {1}.ID = {5}.SourceId" +
						" LEFT JOIN {2} ON {2}.ID = {5}.SourceId" +
						" LEFT JOIN {3} ON {3}.ID = {5}.SourceId" +
						" LEFT JOIN {4} ON {4}.ID = {5}.SourceId\n", p_tableName, first, second, third, fourth, tableName);
				} else {
					leftJointCommand = string.Format(" FROM {5} LEFT JOIN {1} ON {1}.ID = {5}.SubEntityId" +
						" LEFT JOIN {2} ON {2}.ID = {5}.SubEntityId" +
						" LEFT JOIN {3} ON {3}.ID = {5}.SubEntityId" +
						" LEFT JOIN {4} ON {4}.ID = {5}.SubEntityId\n", p_tableName, first, second, third, fourth, tableName);
				}
			}

			// The fallback is reached only when the ordered set has none or more than four
			// entries.
			if (leftJointCommand != "")
				return CreateParam(leftJointCommand, p_tableName);
			return " FROM " + (string)p_tableName;
		}

		/// <summary>
		/// Re-order the strings in the HashSet so that when the table is joined to the others, the pk/fk
		/// for Contact is already present
		/// </summary>
		/// <param name="relativeTables"></param>
		/// <returns></returns>
		private static List<string> LeftJoinOrder(HashSet<string> relativeTables, CRecordType type) {
            // Looks for an entry equal to the enum name in upper case, for example "CONTACT" for
            // CRecordType.Contact. Comparison is exact and case-sensitive.
            List<string> orderedSet = relativeTables.ToList();
            int typeIndex = orderedSet.FindIndex(x => x.ToString() == type.ToString().ToUpper());
            if (typeIndex == -1)
                return orderedSet;
            // Swapping instead of sorting leaves every other entry in its HashSet enumeration
            // order.
            string tempString = orderedSet[typeIndex];
            orderedSet[typeIndex] = orderedSet[0];
            orderedSet[0] = tempString;
            return orderedSet;
		}
		#endregion

		#region FormatCommand
		/// <summary>
		/// Cuts every "Contacts_", "Groups_", "Companies_" or "Opportunities_" name followed by the
		/// space-stripped table name down to its first 27 characters. For table
		/// "x_CustomerTicketHistory", "Contacts_x_CustomerTicketHistory" (32 characters) becomes
		/// "Contacts_x_CustomerTicketHi".
		/// </summary>
		private static string CreateParam(object p_parameter, object source) {
			string contactsName = "";
			string groupsName = "";
			string companiesName = "";
			string opportunitiesName = "";

			contactsName = "Contacts_" + (string)source;
			groupsName = "Groups_" + (string)source;
			companiesName = "Companies_" + (string)source;
			opportunitiesName = "Opportunities_" + (string)source;

			return ((string)p_parameter).Replace(contactsName, FormatValue(contactsName, 27)).Replace(groupsName, FormatValue(groupsName, 27)).Replace(companiesName, FormatValue(companiesName, 27)).Replace(opportunitiesName, FormatValue(opportunitiesName, 27));
		}

		/// <summary>
		/// Null or empty input comes back unchanged. Longer text is cut to p_maxLength characters,
		/// and shorter text is returned as is.
		/// </summary>
		private static string FormatValue(object p_value, int p_maxLength) {
			if (string.IsNullOrEmpty((string)p_value))
				return (string)p_value;
			if (((string)p_value).Length > p_maxLength)
				return ((string)p_value).Substring(0, p_maxLength);
			return (string)p_value;
		}

		/// <summary>
		/// Matches display names case-insensitively against the framework's field descriptors for
		/// the entity. Any exception, such as an unknown entity name, is swallowed and gives null.
		/// FetchCommand turns that null into its own error.
		/// </summary>
		public MutableEntityFieldDescriptor GetCEFD(string p_displayName, string entityName) {
			try {
				CustomEntityDescriptor temp = _actFwk.CustomEntities.GetEntityDescriptor(entityName);
				foreach (CustomEntityFieldDescriptor source in _actFwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(temp).GetCustomEntityFieldDescriptors()) {
					if (source.DisplayName.ToLower() == p_displayName.ToLower())
						return source;
				}
			} catch (Exception) {
				// Continue, don't throw exception if can't find
			}
			return null;
		}

		/// <summary>
		/// Resolves a column through the TableManager's cached field lists, not the framework. The
		/// list is chosen by the column's record type.
		/// </summary>
		private MutableEntityFieldDescriptor ExtractCEFD(CustomizeColumnsObject p_column, string p_tableName) {
			List<MutableEntityFieldDescriptor> fields = null;
			
			CustomTable tempTable = _databaseManager.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == p_tableName.ToLower());
			TableSchemaSettings tableSchema = _databaseManager.Schema.GetSchemaSettingsByTableName(p_tableName);

			if (p_column.RecordType == CRecordType.CustomTable) {
				fields = tempTable.CustomFields;
			} else if (p_column.RecordType == CRecordType.Contact) {
				fields = _databaseManager.ContactFields;
			} else if (p_column.RecordType == CRecordType.Group) {
				fields = _databaseManager.GroupFields;
			} else if (p_column.RecordType == CRecordType.Company) {
				fields = _databaseManager.CompanyFields;
			} else if (p_column.RecordType == CRecordType.Opporunity) {
				fields = _databaseManager.OpportunityFields;
			}

			foreach (MutableEntityFieldDescriptor mef in fields) {
				// Picture fields that the table schema lists under PictureFields are skipped for
				// custom-table columns, so they never resolve and never enter the SELECT.
				if (p_column.RecordType == CRecordType.CustomTable && mef.ACTFieldType == FieldDataType.Picture &&
					tableSchema.PictureFields.Keys.Contains(mef.DisplayName)) {
					continue;
				}
				// The first case-insensitive display-name match wins.
				if (mef.DisplayName.ToLower() == p_column.FieldName.ToLower()) {
					return mef;
				}
			}
			return null;
		}

		private string FetchCommand(List<CustomizeColumnsObject> p_columns, List<QueryLineItem> p_query,
			string p_tableName) {

			string returnString = "";
			string whereClause = "";

			try {
				// Filtered lookups pass CustomTable, so only the tables needed by the columns are
				// joined, and joins match on SubEntityId.
				returnString = CollapseReletive(p_columns, p_tableName, CRecordType.CustomTable);
				if (p_query.Count > 0) {
					whereClause = "\nWHERE";
					
					for (int x = 0; x < p_query.Count; x++) {
						QueryLineItem qli = p_query[x];

						MutableEntityFieldDescriptor fieldDescriptor = null;
						string tempDisplayName = "";
						bool isDateToday = false;
						DateTime tempDateTime = new DateTime();
						// Escaped once, up front. Every operator that quotes tempValue uses this
						// escaped text, while the integer operators and NotEqualExact read the raw
						// qli.Value.
						string tempValue = CheckValue(qli.Value);

						fieldDescriptor = GetCEFD(qli.FieldName, p_tableName);
						if (fieldDescriptor == null)
							throw new Exception("Error: Field in query could not be found in table: " + qli.FieldName);

						// The WHERE uses the bare column name with no table qualifier: the display
						// name with spaces removed, or the alias when one is set.
						if (fieldDescriptor != null && fieldDescriptor.Alias == null)
							tempDisplayName = fieldDescriptor.DisplayName.Replace(" ", "");						
						else
							tempDisplayName = fieldDescriptor.Alias;
						
						// LBracket and RBracket wrap each condition, so callers can group lines,
						// for example "((A) OR (B))" across two items.
						whereClause += p_query[x].LBracket;
						if (fieldDescriptor.ACTFieldType == FieldDataType.AnnualEvent ||
							fieldDescriptor.ACTFieldType == FieldDataType.Date ||
							fieldDescriptor.ACTFieldType == FieldDataType.DateTime) {

							// The keywords today, tomorrow and yesterday match in any case and set
							// isDateToday. These dates come from the local clock when the query is
							// built.
							if (qli.Value.ToLower() == "today") {
								tempDateTime = System.DateTime.Now;
								isDateToday = true;
							} else if (qli.Value.ToLower() == "tomorrow") {
								tempDateTime = System.DateTime.Now + TimeSpan.FromDays(1);
								isDateToday = true;
							} else if (qli.Value.ToLower() == "yesterday") {
								tempDateTime = System.DateTime.Now - TimeSpan.FromDays(1);
								isDateToday = true;
							} else if (qli.OperatorObject.Operator == QueryOperatorEnum.EqualExact ||
								qli.OperatorObject.Operator == QueryOperatorEnum.Earlier ||
								qli.OperatorObject.Operator == QueryOperatorEnum.EarlierOrEqual ||
								qli.OperatorObject.Operator == QueryOperatorEnum.Later ||
								qli.OperatorObject.Operator == QueryOperatorEnum.LaterOrEqual ||
								qli.OperatorObject.Operator == QueryOperatorEnum.NotEqualExact ||
								qli.OperatorObject.Operator == QueryOperatorEnum.OverForNDays ||
								qli.OperatorObject.Operator == QueryOperatorEnum.EqualOrEarlier ||
								qli.OperatorObject.Operator == QueryOperatorEnum.EqualOrLater) {
								try {
									string[] formats = {
												"d",
												"D",
												"dd-MM-yyyy",
												"yyyy MM dd",
												"MM/dd/yyyy",
												"MM/dd/yy",
												"yyyy/MM/dd",
												"MM.dd.yyyy",
												"MM-dd-yyyy",
												"MM.dd.yy",
												"MM-dd-yy",
												"yyyy-MM-dd",
												"d-MMMM-yyyy",
												"d-MMM-yy",
												"d-MMMM-yy"
											};
									
									// The fixed formats are tried before the culture's own
									// patterns. Because "d" is first, the culture's short date
									// wins on ambiguous input: under a day-first culture,
									// "03/04/2024" parses as 3 April before "MM/dd/yyyy" is tried.
									string[] running = formats.Union(Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns()).ToArray();									
									tempDateTime = DateTime.ParseExact(tempValue, running, Thread.CurrentThread.CurrentCulture, DateTimeStyles.AssumeLocal);
								} catch (Exception ex) {
									Logger.GetInstance.Log("Failed to parse valid date, exception reported: " + ex.ToString(), LogLevel.Error);
									// The error is logged with its full details, but only the
									// message is passed up in the new exception.
									throw new Exception(ex.Message);
								}
							}
						} else if (fieldDescriptor.ACTFieldType == FieldDataType.Decimal ||
							fieldDescriptor.ACTFieldType == FieldDataType.Number) {
							if (!string.IsNullOrEmpty(qli.Value)) {
								// decimal.Parse uses the current culture and throws on non-numeric
								// text. The value is rewritten in canonical form, so "1,000" under
								// an English culture becomes "1000".
								tempValue = decimal.Parse(tempValue).ToString();
							} else {
								tempValue = "''";
							}
						}

						switch (qli.OperatorObject.Operator) {
							case QueryOperatorEnum.EqualExact:
								if (isDateToday) {
									if (fieldDescriptor.ACTFieldType == FieldDataType.DateTime ||
										fieldDescriptor.ACTFieldType == FieldDataType.Date) {
										// Compares the year, month and day parts separately, so
										// any time of day on the matching date qualifies.
										whereClause += "(YEAR(" + tempDisplayName + ") = '" + tempDateTime.ToString("yyyy") +
											"' AND MONTH(" + tempDisplayName + ") = '" + tempDateTime.ToString("MM") +
											"' AND DAY(" + tempDisplayName + ") = '" + tempDateTime.ToString("dd") + "')";
									} else if (fieldDescriptor.ACTFieldType == FieldDataType.AnnualEvent) {
										// An annual event ignores the year, so a keyword of today
										// matches that month and day in every year.
										whereClause += "(MONTH(" + tempDisplayName + ") = '" + tempDateTime.ToString("MM") +
											"' AND DAY(" + tempDisplayName + ") = '" + tempDateTime.ToString("dd") + "')";
									} else {
										whereClause += "(YEAR(" + tempDisplayName + ") = '" + tempDateTime.ToString("yyyy") +
											"' AND MONTH(" + tempDisplayName + ") = '" + tempDateTime.ToString("MM") +
											"' AND DAY(" + tempDisplayName + ") = '" + tempDateTime.ToString("dd") + "')";
									}
								} else {
									if (fieldDescriptor.ACTFieldType == FieldDataType.DateTime ||
										fieldDescriptor.ACTFieldType == FieldDataType.Date) {
										whereClause += "(YEAR(" + tempDisplayName + ") = '" + tempDateTime.ToString("yyyy") +
											"' AND MONTH(" + tempDisplayName + ") = '" + tempDateTime.ToString("MM") +
											"' AND DAY(" + tempDisplayName + ") = '" + tempDateTime.ToString("dd") + "')";
									} else {
										// Without a keyword, types other than Date and DateTime,
										// AnnualEvent included, fall back to a plain equality
										// against the escaped text.
										whereClause += "(" + tempDisplayName + " = '" + tempValue + "')";
									}
								}
								break;
							case QueryOperatorEnum.NotEqualExact:
								if (isDateToday) {
									whereClause += "(NOT (YEAR(" + tempDisplayName + ") = '" + tempDateTime.ToString("yyyy") +
										"' AND MONTH(" + tempDisplayName + ") = '" + tempDateTime.ToString("MM") +
										"' AND DAY(" + tempDisplayName + ") = '" + tempDateTime.ToString("dd") + "')";
								} else if (fieldDescriptor.ACTFieldType == FieldDataType.DateTime ||
									fieldDescriptor.ACTFieldType == FieldDataType.Date) {

									DateTime dt = DateTime.Parse(qli.Value);
									whereClause += "(NOT (YEAR(" + tempDisplayName + ") = '" + tempDateTime.ToString("yyyy") +
										"' AND MONTH(" + tempDisplayName + ") = '" + tempDateTime.ToString("MM") +
										"' AND DAY(" + tempDisplayName + ") = '" + tempDateTime.ToString("dd") + "')";
								} else {
									whereClause += "((" + tempDisplayName + " <> '" + tempValue + "')";
								}
								// NULL makes the comparison unknown in SQL, so the explicit IS
								// NULL lets rows with no value count as not equal.
								whereClause += " OR " + tempDisplayName + " IS NULL)";
								break;
							case QueryOperatorEnum.ContainsText:
								// Quotes are doubled by CheckValue, but a % or _ in the value
								// keeps its LIKE wildcard meaning.
								whereClause += "(" + tempDisplayName + " LIKE '%" + tempValue + "%')";
								break;
							case QueryOperatorEnum.NotContainsText:
								whereClause += "(" + tempDisplayName + " NOT LIKE '%" + tempValue + "%')";
								break;
							case QueryOperatorEnum.BeginsWithText:
								whereClause += "(" + tempDisplayName + " LIKE '" + tempValue + "%')";
								break;
							case QueryOperatorEnum.EndsWithText:
								whereClause += "(" + tempDisplayName + " LIKE '%" + tempValue + "')";
								break;
							case QueryOperatorEnum.IsEmpty:
								if (fieldDescriptor.ACTFieldType == FieldDataType.Number ||
									fieldDescriptor.ACTFieldType == FieldDataType.Currency ||
									fieldDescriptor.ACTFieldType == FieldDataType.Decimal) {
									// Numeric types treat zero as empty as well as NULL. Other
									// types treat the empty string as empty.
									whereClause += "((" + tempDisplayName + " IS NULL) OR (" + tempDisplayName + " = 0))";
								} else {
									whereClause += "((" + tempDisplayName + " IS NULL) OR (" + tempDisplayName + " = ''))";
								}
								break;
							case QueryOperatorEnum.IsNotEmpty:
								whereClause += "((" + tempDisplayName + " IS NOT NULL) AND (" + tempDisplayName + " <> ''))";
								break;
							case QueryOperatorEnum.DayEquals:
								whereClause += "(DAY(" + tempDisplayName + ") = '" + tempValue + "')";
								break;
							case QueryOperatorEnum.MonthEquals:
								whereClause += "(MONTH(" + tempDisplayName + ") = '" + tempValue + "')";
								break;
							case QueryOperatorEnum.ThisCalendarMonth:
								// Only the month is compared, so every year's matching month
								// qualifies.
								whereClause += "(MONTH(" + tempDisplayName + ") = '" + DateTime.Now.Month + "')";
								break;
							case QueryOperatorEnum.LastCalendarMonth:
								// The month is taken from the clock at build time, so in January
								// this matches month 12.
								whereClause += "(MONTH(" + tempDisplayName + ") = '" + DateTime.Now.AddMonths(-1).Month + "')";
								break;
							case QueryOperatorEnum.NextCalendarMonth:
								whereClause += "(MONTH(" + tempDisplayName + ") = '" + DateTime.Now.AddMonths(1).Month + "')";
								break;
							case QueryOperatorEnum.YearEquals:
								whereClause += "(YEAR(" + tempDisplayName + ") = '" + tempValue + "')";
								break;
							case QueryOperatorEnum.ThisCalendarYear:
								whereClause += "(YEAR(" + tempDisplayName + ") = '" + DateTime.Now.Year + "')";
								break;
							case QueryOperatorEnum.LastCalendarYear:
								whereClause += "(YEAR(" + tempDisplayName + ") = '" + DateTime.Now.AddYears(-1).Year + "')";
								break;
							case QueryOperatorEnum.NextCalendarYear:
								whereClause += "(YEAR(" + tempDisplayName + ") = '" + DateTime.Now.AddYears(1).Year + "')";
								break;
							case QueryOperatorEnum.EqualOrEarlier:
								if (fieldDescriptor.ACTFieldType == FieldDataType.AnnualEvent) {
									// Annual events ignore the year. For 15 March this matches 1
									// to 15 March plus any day in January or February.
									whereClause += "((DAY(" + tempDisplayName + ") <= '" + tempDateTime.Day.ToString() + "' AND ";
									whereClause += "(MONTH(" + tempDisplayName + ") = '" + tempDateTime.Month.ToString() + "')) OR ";
									whereClause += "(MONTH(" + tempDisplayName + ") < '" + tempDateTime.Month.ToString() + "'))";
								} else {
									// "yyy" pads the year to at least three digits, so 5 March
									// 2024 becomes "2024/03/05 00:00:00.000", compared against
									// midnight of that day.
									whereClause += "(" + tempDisplayName + " <= '" + tempDateTime.ToString("yyy/MM/dd 00:00:00.000") + "')";
								}
								break;
							case QueryOperatorEnum.EqualOrLater:
								if (fieldDescriptor.ACTFieldType == FieldDataType.AnnualEvent) {
									whereClause += "((DAY(" + tempDisplayName + ") >= '" + tempDateTime.Day.ToString() + "' AND ";
									whereClause += "(MONTH(" + tempDisplayName + ") = '" + tempDateTime.Month.ToString() + "')) OR ";
									whereClause += "(MONTH(" + tempDisplayName + ") > '" + tempDateTime.Month.ToString() + "'))";
								} else {
									whereClause += "(" + tempDisplayName + " >= '" + tempDateTime.ToString("yyy/MM/dd 00:00:00.000") + "')";
								}
								break;
							case QueryOperatorEnum.Earlier:
								// These four compare against the escaped text as typed, not the
								// parsed date, and leave the conversion to SQL Server.
								whereClause += "(" + tempDisplayName + " < '" + tempValue + "')";
								break;
							case QueryOperatorEnum.EarlierOrEqual:
								whereClause += "(" + tempDisplayName + " <= '" + tempValue + "')";
								break;
							case QueryOperatorEnum.Later:
								whereClause += "(" + tempDisplayName + " > '" + tempValue + "')";
								break;
							case QueryOperatorEnum.LaterOrEqual:
								whereClause += "(" + tempDisplayName + " >= '" + tempValue + "')";
								break;
							case QueryOperatorEnum.IsDaysFromNow:
								try {
									int intVal = int.Parse(qli.Value);
									DateTime calcDT = DateTime.Now + TimeSpan.FromDays(intVal);
									// Equality against midnight N days from now. A non-integer
									// value is re-thrown with a hint about the expected input.
									whereClause += "(" + tempDisplayName + " = '" + calcDT.ToString("yyy/MM/dd 00:00:00.000") + "')";
								} catch (Exception ex) {
									throw new Exception("Error: Ensure entered 'Value' is always an integer when using this operator. Exception details: " + ex.Message);
								}
								break;
							case QueryOperatorEnum.NDaysFromNowEnds:
								try {
									if (fieldDescriptor.ACTFieldType == FieldDataType.AnnualEvent) {
										int intVal = int.Parse(qli.Value);
										// The DATEADD moves the anniversary into the current year.
										// Adding 365 and taking modulo 365 gives the days until
										// the next one. With N = 7, an anniversary 3 days ago
										// gives 362, which is at least 358 and so matches.
										whereClause += "((DATEDIFF(DAY, GETDATE(), DATEADD(YEAR, DATEDIFF(YEAR, " + tempDisplayName +
											", GETDATE()), " + tempDisplayName + ")) + 365) % 365 >= '" + (365 - intVal) + "')";
									} else {
										int intVal = int.Parse(qli.Value);
										DateTime calcDT = DateTime.Now - TimeSpan.FromDays(intVal);
										// For ordinary dates, the range runs from midnight N days
										// ago through midnight today.
										whereClause += "(" + tempDisplayName + " >= '" + calcDT.ToString("yyy/MM/dd 00:00:00.000") +
											"' AND " + tempDisplayName + " <= '" + DateTime.Now.ToString("yyy/MM/dd 00:00:00.000") + "')";
									}
								} catch (Exception ex) {
									throw new Exception("Error: Ensure entered 'Value' is always an integer when using this operator. Exception details: " + ex.Message);
								}
								break;
							case QueryOperatorEnum.NDaysFromNowBegins:
								try {
									if (fieldDescriptor.ACTFieldType == FieldDataType.AnnualEvent) {
										int intVal = int.Parse(qli.Value);
										// Same anniversary distance as above, kept when it is at
										// most N. An anniversary in 5 days with N = 7 matches, and
										// today gives 0 and also matches.
										whereClause += "((DATEDIFF(DAY, GETDATE(), DATEADD(YEAR, DATEDIFF(YEAR, " + tempDisplayName +
											", GETDATE()), " + tempDisplayName + ")) + 365) % 365 <= '" + intVal + "')";
									} else {
										int intVal = int.Parse(qli.Value);
										DateTime calcDT = DateTime.Now + TimeSpan.FromDays(intVal);
										whereClause += "(" + tempDisplayName + " <= '" + calcDT.ToString("yyy/MM/dd 00:00:00.000") +
											"' AND " + tempDisplayName + " >= '" + DateTime.Now.ToString("yyy/MM/dd 00:00:00.000") + "')";
									}
								} catch (Exception ex) {
									throw new Exception("Error: Ensure entered 'Value' is always an integer when using this operator. Exception details: " + ex.Message);
								}
								break;
							case QueryOperatorEnum.OverForNDays:
								try {
									int intVal = int.Parse(qli.Value);
									// GETDATE includes the time of day, so the cut-off is exactly
									// N days before the moment the query runs.
									whereClause += string.Format("({0} < DATEADD(DAY, -{1}, GETDATE()))", tempDisplayName, intVal);
								} catch (Exception ex) {
									throw new Exception("Error: Ensure entered 'Value' is always an integer when using this operator. Exception details: " + ex.Message);
								}
								break;
							default:
								// Any operator not listed above stops the whole query build.
								throw new Exception("Incorrect enum sent: " + qli.OperatorObject);
						}

						whereClause += p_query[x].RBracket;

						// AndOr is written between lines only, never after the last one.
						if (p_query.Count > 1 && x < p_query.Count - 1)
							whereClause += "\n" + p_query[x].AndOr;
					}
					whereClause += "\n";
					returnString += whereClause;
				}
			} catch (Exception) {
				throw;
			}

			return returnString;
		}

		/// <summary>
		/// Null becomes empty, "--" is removed and single quotes are doubled, so "O'Neil--x"
		/// becomes "O''Neilx".
		/// </summary>
		private string CheckValue(string p_var) {
			if (p_var == null)
				return "";
			return p_var.Replace("--", "").Replace("'", "''");			
		}

		private static string FormatResultset(object p_value) {			
			return p_value != null ? p_value.ToString() : "";
		}

		public bool ValidateFormula(string p_displayName, string p_table) {

			CustomEntityDescriptor tableToFind = null;

			CustomEntityDescriptor[] subEntities = _actFwk.CustomEntities.GetCustomSubEntities();
			for (int i = 0; i < subEntities.Length; i++) {
				CustomEntityDescriptor ced = subEntities[i];
				// Matches the table by display name, case-insensitively, then queries it by its
				// database name in square brackets.
				if (ced.DisplayName.ToLower() == p_table.ToLower()) {
					tableToFind = ced;
					break;
				}
			}

			if (tableToFind == null)
				throw new Exception("Error: Table in query could not be found in database: " + p_table);

			_actFwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(tableToFind);

			// p_displayName goes straight into the select list, so any SQL expression the server
			// accepts passes the check.
			using (SqlCommand cmd = new SqlCommand("SELECT TOP 1 " + p_displayName + " FROM [" + tableToFind.Name + "]", lookupConnection)) {
				try {
					if (lookupConnection.State != ConnectionState.Open)
						lookupConnection.Open();
					// CloseConnection closes the shared connection when the reader is disposed.
					// Later Fill calls then open and close it themselves around each query.
					using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection)) {
						while (reader.Read()) {
							// Reads each value and discards the text. Only the fact that the query
							// ran matters to the result.
							FormatResultset(reader[0]);
						}
					}
					return true;
				} catch (Exception ex) {
					Logger.GetInstance.Log("Error with TEST query: " + ex.ToString());
					// Any failure, whether bad syntax, an unknown column or a connection error, is
					// logged and reported as false instead of thrown.
					return false;
				} finally {
					if (cmd != null)
						cmd.Dispose();
				}
			}
		}
		#endregion
	}
}
