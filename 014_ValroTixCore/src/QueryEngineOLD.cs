/*
 * Runs SQL over an OLE DB connection string supplied by the framework object to find records of
 * one sub-entity type, then loads those records as framework entities. LookupRecords finds the
 * descriptor whose display name matches the name given at construction. It has CreateOLEDBQuery
 * turn the QueryLineItem list into one SELECT, collects the returned ID column as Guids and
 * fetches those entities through the sub-entity manager. CreateOLEDBQuery relies on GetCEFD for
 * each field's column name and type, and on EscapeValue and ToSqlLiteral for values.
 * ValidateFormula checks that one column can be selected, KeepAlive runs a fixed read, and each
 * querying method opens and closes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using Act.Framework;
using ValroTix.Shared;
using ValroTix.Utilities;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;

namespace ValroTix.Core
{
    using Logger = ValroTix.Utilities.Logger;
    /// <summary>
    /// Holds the framework object and the sub-entity name for its lifetime; descriptors are fetched
    /// again from the framework on every lookup, so nothing about the schema is cached here.
    /// </summary>
    public class QueryEngineOLD
    {
        private ActFramework _ActFramework;
        /// <summary>
        /// The sub-entity name is used in four ways: matched against descriptor display names
        /// without regard to case, passed to GetEntityDescriptor, used as the table name in SQL,
        /// and appended to C__Related to form the join column.
        /// </summary>
        string _QueryCED;
        static OleDbConnection _Connection;
        Logger _Logger;
        public QueryEngineOLD(ActFramework ActFramework, string QueryCED)
        {
            _ActFramework = ActFramework;
            _QueryCED = QueryCED;

            _Logger = Logger.GetInstance;
        }

        /// <summary>
        /// Runs a fixed SELECT on the query log table and reads every row, discarding the values.
        /// Any failure to connect or read is swallowed, so the method returns normally whether or
        /// not the database answered.
        /// </summary>
        public void KeepAlive()
        {
            //keep our ACT! and ValroTix connection "alive"
            using (OleDbConnection Con = new OleDbConnection(_ActFramework.CurrentACTOLEDB2))
            {
                OleDbCommand Cmd = new OleDbCommand("SELECT [ID] FROM c___ValroTixQueryLog Order By [ADDEDDATE] Desc", Con);
                try
                {
                    //open, create a datareader, and then close the connection again when datareader is closed
                    Con.Open();
                    using (OleDbDataReader dr = Cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                    {
                        while (dr.Read())
                        {
                            // The value is converted and dropped; only reading each row matters
                            // here.
                            GetValueAsPublicString(dr[0]);
                        }
                        //always close the datareader and connections or ACT! will freak out as it thinks database is locked
                        Con.Close();
                    }
                }
                catch (Exception)
                {

                }
                //dispose the connection object
                try
                {
                    Con.Dispose();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Returns the matching entities or null; Error is true only when building, running or
        /// reading the SQL failed. A null with Error false means either no rows matched or the
        /// later fetch by ID failed, which is only logged. An unknown sub-entity name throws
        /// instead of setting Error.
        /// </summary>
        public CustomEntityList<CustomSubEntity> LookupRecords(List<QueryLineItem> QueryStatements, out bool Error)
        {
            List<Guid> CustomEntityIDs = new List<Guid>();
            CustomEntityDescriptor cd = null;

            //find the custom entity desciptor
            var ceds = _ActFramework.CustomEntities.GetCustomSubEntities();

            //set error to false initially
            Error = false;

            // The first descriptor whose display name equals the stored name ignoring case wins; a
            // stored name of "tickets" matches a display name "Tickets".
            foreach (var ced in ceds)
            {
                if (ced.DisplayName.ToLower() == _QueryCED.ToLower())
                {
                    cd = ced;
                    break;
                }
            }
            // Error is already false when this throws, since it was assigned before the search.
            if (cd == null)
            {
                throw new System.Exception("Query CED Not Found : " + _QueryCED);
            }

            // The manager is obtained before any SQL runs but used only after the connection is
            // closed, to turn the collected IDs into entities.
            CustomEntityManager<CustomSubEntity> SCM = _ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(cd);

            using (OleDbConnection Con = new OleDbConnection(_ActFramework.CurrentACTOLEDB2))
            {
                // If CreateOLEDBQuery hit an error it returns only the prefix ending in an open
                // "WHERE (", or an empty string, and that text is executed as is; a failure there
                // lands in the catch below with Error set.
                OleDbCommand Cmd = new OleDbCommand(CreateOLEDBQuery(QueryStatements), Con);
                try
                {
                    //open, create a datareader, and then close the connection again when datareader is closed
                    Con.Open();
                    // CloseConnection makes disposing the reader also close the connection, so the
                    // explicit Close below is a second guard.
                    using (OleDbDataReader dr = (OleDbDataReader)Cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                    {
                        while (dr.Read())
                        {
                            // A database null arrives as DBNull, whose text is empty, so null IDs
                            // are skipped like empty ones. Any non-empty value that is not a Guid
                            // makes Guid.Parse throw, which ends the whole lookup with Error set.
                            string ID = GetValueAsPublicString((object)dr[0]);
                            if (!string.IsNullOrEmpty(ID))
                            {
                                CustomEntityIDs.Add(Guid.Parse(ID));
                            }
                        }
                        //always close the datareader and connections or ACT! will freak out as it thinks database is locked
                        Con.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while opening, executing, reading or parsing discards the IDs
                    // gathered so far: the method reports Error and returns null without fetching
                    // entities.
                    _Logger.Log("Error Checking for Field : " + ex.ToString());
                    Error = true;
                    return null;
                }
                try
                {
                    // Reached only after a successful read; closing an already closed connection
                    // is allowed, and any failure while disposing is only logged.
                    Cmd.Dispose();
                    Con.Close();
                    Con.Dispose();
                }
                catch (Exception ex)
                {
                    _Logger.Log("Exception on Cmd.Dispose() : " + ex.ToString());
                }
            }

            try
            {
                // All collected IDs are fetched in one call with an empty sort criteria array.
                CustomEntityList<CustomSubEntity> ENTITIES = SCM.GetCustomEntitiesByID(new Act.Shared.Collections.SortCriteria[] { }, CustomEntityIDs.ToArray());

                // A null or empty result is reported as null rather than as an empty list, so
                // callers only need to test for null.
                if (ENTITIES != null && ENTITIES.Count > 0)
                {
                    _Logger.Log("Query returned " + ENTITIES.Count + " results.");
                    return ENTITIES;
                }
                else
                {
                    _Logger.Log("Query did not return any results.");
                }
            }
            catch (Exception ex)
            {
                // Fetch failures are logged at Error level but leave Error false, so the caller
                // sees the same null as when nothing matched.
                _Logger.Log("Error Quering Knowlege Base : " + ex.Message, LogLevel.Error);
            }

            return null;
        }

        /// <summary>
        /// Returns true when the named column can be selected from the sub-entity table and every
        /// row read without error. Returns false for any exception while opening, running or
        /// reading; an unknown sub-entity name throws instead.
        /// </summary>
        public bool ValidateFormula(string FullName)
        {
            //check again, if field does not exist, throw error...
            //BUT, in this case, throw error because of bad parameters passed to database constructor
            var ceds = _ActFramework.CustomEntities.GetCustomSubEntities();
            CustomEntityDescriptor CED = null;
            foreach (var ced in ceds)
            {
                if (ced.DisplayName.ToLower() == _QueryCED.ToLower())
                {
                    CED = ced;
                    break;
                }
            }
            if (CED == null)
            {
                throw new Exception("Query CED Not Found : " + _QueryCED);
            }

            // The manager is requested and discarded; any exception from this call is outside the
            // try and reaches the caller.
            _ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(CED);

            var _Connection = new OleDbConnection(_ActFramework.CurrentACTOLEDB2);

            using (_Connection)
            {
                // Closing brackets in the column name are doubled so the name stays one bracketed
                // identifier: "a]b" becomes [a]]b]. Unlike CreateOLEDBQuery, the table name here
                // keeps any dots.
                OleDbCommand Cmd = new OleDbCommand("SELECT [" + FullName.Replace("]", "]]") + "] FROM " + _QueryCED, _Connection);
                try
                {
                    _Connection.Open();

                    using (OleDbDataReader dr = (OleDbDataReader)Cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                    {
                        while (dr.Read())
                        {
                            // Every row is read, so an error raised while fetching any row's value
                            // also yields false.
                            GetValueAsPublicString((object)dr[0]);
                        }
                        _Connection.Close();

                        // Returning from inside the using still runs the finally block, which
                        // disposes the command and closes and disposes the connection.
                        return true;
                    }
                }
                catch (Exception e)
                {
                    _Logger.Log("Error Checking for Field : " + e.ToString());
                    return false;
                }
                finally
                {
                    if (Cmd != null)
                    {
                        Cmd.Dispose();
                    }
                    _Connection.Close();
                    _Connection.Dispose();
                }
            }
        }

        /// <summary>
        /// Turns a reader value into text, mapping a C# null to an empty string; DBNull already
        /// gives an empty string from ToString.
        /// </summary>
        private string GetValueAsPublicString(object InObject)
        {
            if (InObject != null)
            {
                return InObject.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Builds a statement that selects C1.[ID] from the sub-entity table left-joined to the
        /// contact table, then one WHERE clause per line item. Each item adds its LBracket text, a
        /// clause chosen by operator and field type, its RBracket text and, except after the last
        /// item, its AndOr text with no added spacing. Any exception, including those thrown by
        /// operator branches, is logged and only what SELECTStatement holds then is returned: the
        /// prefix alone, or an empty string if the prefix failed.
        /// </summary>
        private string CreateOLEDBQuery(List<QueryLineItem> QueryStatements)
        {
            string SELECTStatement = "";
            string WhereStatement = "";

            try
            {
                // Dots are removed from the table name but not from the join column: a name "A.B"
                // gives FROM AB C1 joined on C1.C__RelatedA.B = C2.recid. The parenthesis after
                // WHERE is closed by the final ")))".
                SELECTStatement = "SELECT C1.[ID] FROM " + _QueryCED.Replace(".", "") + " C1 left JOIN [contact] C2 on C1.C__Related" + _QueryCED + " = C2.recid WHERE (";

                if (QueryStatements.Count > 0)
                {
                    // Two more parentheses open here, and the closing ")))" balances them with the
                    // one after WHERE. For Name equals Smith, AndOr " AND ", then City contains
                    // Bos, with empty brackets, the tail is WHERE ((((Name='Smith') AND (City LIKE
                    // '%Bos%')))).
                    WhereStatement = "((";
                    for (int i = 0; i < QueryStatements.Count; i++)
                    {
                        QueryLineItem line = QueryStatements[i];
                        Act.Framework.MutableEntities.MutableEntityFieldDescriptor CEFD = null;
                        string OLEDBFieldName = "";
                        bool OverrideValuesWDateOnly = false;
                        DateTime OverRideDate = new DateTime();
                        // Escaping happens before the field type is known, so every branch starts
                        // from the escaped form; O'Neil* becomes O''Neil%.
                        string escapedValue = EscapeValue(line.Value);
                        string valueLiteral;

                        // The field is found by display name, ignoring case, within the stored
                        // sub-entity; GetCEFD returns null when no field matches.
                        CEFD = this.GetCEFD(line.FieldName, _QueryCED);
                        // Without an alias, the display name is used with every dot turned into
                        // "!", so Ticket.Status becomes Ticket!Status. The name goes in
                        // unbracketed everywhere except the DateDiff clauses.
                        if ((CEFD != null) && (CEFD.Alias == null))
                        {
                            OLEDBFieldName = CEFD.DisplayName.Replace(".", "!");
                        }
                        else
                        {
                            OLEDBFieldName = CEFD.Alias;
                        }

                        // LBracket is appended as given, so an item can open its own group before
                        // its clause.
                        WhereStatement = WhereStatement + QueryStatements[i].LBracket;

                        //Optional special handling for today/yesterday/tomorrow statements
                        if (CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)13 || CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)10 || CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)12)
                        {
                            ///Special dates that we need additional handling...
                            if (line.Value.ToLower() == "today")
                            {
                                // For field types 13, 10 and 12, the words today, tomorrow and
                                // yesterday, in any case, are replaced by local now, shifted by
                                // one day where needed and converted to UTC. The flag lets Equals,
                                // NotEquals, LastWeek and ThisWeek use this date; other operators
                                // still use the raw word.
                                OverRideDate = DateTime.Now;
                                OverRideDate = OverRideDate.ToUniversalTime();
                                OverrideValuesWDateOnly = true;
                            }
                            else if (line.Value.ToLower() == "tomorrow")
                            {
                                OverRideDate = DateTime.Now + TimeSpan.FromDays(1);
                                OverRideDate = OverRideDate.ToUniversalTime();
                                OverrideValuesWDateOnly = true;
                            }
                            else if (line.Value.ToLower() == "yesterday")
                            {
                                OverRideDate = DateTime.Now - TimeSpan.FromDays(1);
                                OverRideDate = OverRideDate.ToUniversalTime();
                                OverrideValuesWDateOnly = true;
                            }
                        }

                        // For field types 9 and 8, the value is reparsed as a decimal and written
                        // back unquoted in the current culture, and an empty value becomes the
                        // bare word null. Since escapedValue itself is replaced, LIKE clauses see
                        // this numeric text too, and a value that does not parse throws.
                        if (CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)9 || CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)8)
                        {
                            if (!string.IsNullOrEmpty(line.Value))
                            {
                                escapedValue = Decimal.Parse(escapedValue).ToString();
                            }
                            else
                            {
                                escapedValue = "null";
                            }
                            valueLiteral = escapedValue;
                        }
                        else
                        {
                            // Other field types use ToSqlLiteral, so a numeric-looking value is
                            // still unquoted: 42 stays 42, while Smith becomes 'Smith'.
                            valueLiteral = ToSqlLiteral(escapedValue);
                        }



                        // Each case appends one clause for the item; LIKE cases put escapedValue
                        // inside their own quotes, while comparison cases use valueLiteral.
                        switch (line.OperatorObject.Operator)
                        {
                            case QueryOperatorEnum.Contains:
                                WhereStatement = WhereStatement + "(" + OLEDBFieldName + " LIKE '%" + escapedValue + "%')";
                                break;
                            case QueryOperatorEnum.Equals:
                                // With a relative-day word, types 12 and 10 match on the year,
                                // month and day of OverRideDate, while type 13 matches month and
                                // day only. MM and dd are zero-padded, giving for example
                                // Month(F)=03.
                                if (OverrideValuesWDateOnly)
                                {
                                    if (CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)12 || CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)10)
                                    {
                                        WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") = " + OverRideDate.ToString("yyyy") + " AND Month(" + OLEDBFieldName + ")=" + OverRideDate.ToString("MM") + " AND Day(" + OLEDBFieldName + ")=" + OverRideDate.ToString("dd") + ")";
                                    }
                                    else if (CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)13)
                                    {
                                        WhereStatement = WhereStatement + "(Month(" + OLEDBFieldName + ")=" + OverRideDate.ToString("MM") + " AND Day(" + OLEDBFieldName + ")=" + OverRideDate.ToString("dd") + ")";
                                    }
                                    else
                                    {
                                        WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") = " + OverRideDate.ToString("yyyy") + " AND Month(" + OLEDBFieldName + ")=" + OverRideDate.ToString("MM") + " AND Day(" + OLEDBFieldName + ")=" + OverRideDate.ToString("dd") + ")";
                                    }
                                }
                                else
                                {
                                    //if user specified a specific date and the underlying datetime is a datetime... then do special handling...
                                    if (CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)12 || CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)10)
                                    {
                                        // A specific value on types 12 and 10 is parsed in the
                                        // current culture, converted to UTC and matched on year,
                                        // month and day, so the column's time part is ignored. A
                                        // value that is not a date throws and ends query building.
                                        var dtVal = DateTime.Parse(line.Value);
                                        var dtValu = dtVal.ToUniversalTime();
                                        WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") = " + dtValu.ToString("yyyy") + " AND Month(" + OLEDBFieldName + ")=" + dtValu.ToString("MM") + " AND Day(" + OLEDBFieldName + ")=" + dtValu.ToString("dd") + ")";
                                    }
                                    else
                                    {
                                        WhereStatement = WhereStatement + "(" + OLEDBFieldName + "=" + valueLiteral + ")";
                                    }
                                }
                                break;
                            case QueryOperatorEnum.NotEquals:
                                // NotEquals adds OR F IS NULL so rows with no value also match,
                                // and the date forms match when any of year, month or day differs.
                                // A specific date is parsed only for type 12; type 10 falls to a
                                // plain <> against valueLiteral.
                                WhereStatement = WhereStatement + "(";
                                if (OverrideValuesWDateOnly)
                                {
                                    WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") <> " + OverRideDate.ToString("yyyy") + " OR Month(" + OLEDBFieldName + ") <> " + OverRideDate.ToString("MM") + " OR Day(" + OLEDBFieldName + ") <> " + OverRideDate.ToString("dd") + ")";
                                }
                                else if (CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)12)
                                {
                                    var dtVal = DateTime.Parse(line.Value);
                                    var dtValu = dtVal.ToUniversalTime();
                                    WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") <> " + dtValu.ToString("yyyy") + " OR Month(" + OLEDBFieldName + ") <> " + dtValu.ToString("MM") + " OR Day(" + OLEDBFieldName + ") <> " + dtValu.ToString("dd") + ")";
                                }
                                else
                                {
                                    WhereStatement = WhereStatement + "(" + OLEDBFieldName + "<>" + valueLiteral + ")";
                                }
                                WhereStatement = WhereStatement + " OR (" + OLEDBFieldName + " IS NULL))";
                                break;
                            case QueryOperatorEnum.DoesntContain:
                                WhereStatement = WhereStatement + "(" + OLEDBFieldName + " NOT LIKE '%" + escapedValue + "%')";
                                break;
                            case QueryOperatorEnum.StartsWith:
                                WhereStatement = WhereStatement + "(" + OLEDBFieldName + " LIKE '" + escapedValue + "%')";
                                break;
                            case QueryOperatorEnum.EndsWith:
                                WhereStatement = WhereStatement + "(" + OLEDBFieldName + " LIKE '%" + escapedValue + "')";
                                break;
                            case QueryOperatorEnum.EmptyDate:
                                // Both empty operators treat null and an empty string alike.
                                WhereStatement = WhereStatement + "((" + OLEDBFieldName + " IS NULL) OR (" + OLEDBFieldName + " = ''))";
                                break;
                            case QueryOperatorEnum.NotEmptyDate:
                                WhereStatement = WhereStatement + "((" + OLEDBFieldName + " IS NOT NULL) AND (" + OLEDBFieldName + " <> ''))";
                                break;
                            case QueryOperatorEnum.DayEquals:
                                // DayEquals, MonthEquals and YearEquals use valueLiteral, so 5
                                // gives Day(F) = 5.
                                WhereStatement = WhereStatement + "(Day(" + OLEDBFieldName + ") = " + valueLiteral + ")";
                                break;
                            case QueryOperatorEnum.MonthEquals:
                                WhereStatement = WhereStatement + "(Month(" + OLEDBFieldName + ") = " + valueLiteral + ")";
                                break;
                            case QueryOperatorEnum.Thismonth:
                                // The relative month cases compare only the month number of UTC
                                // now, shifted where needed, so rows from any year match; in
                                // January LastMonth compares against 12.
                                WhereStatement = WhereStatement + "(Month(" + OLEDBFieldName + ") = " + DateTime.Now.ToUniversalTime().Month + ")";
                                break;
                            case QueryOperatorEnum.LastMonth:
                                WhereStatement = WhereStatement + "(Month(" + OLEDBFieldName + ") = " + DateTime.Now.ToUniversalTime().AddMonths(-1).Month + ")";
                                break;
                            case QueryOperatorEnum.NextMonth:
                                WhereStatement = WhereStatement + "(Month(" + OLEDBFieldName + ") = " + DateTime.Now.ToUniversalTime().AddMonths(1).Month + ")";
                                break;
                            case QueryOperatorEnum.YearEquals:
                                WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") = " + valueLiteral + ")";
                                break;
                            case QueryOperatorEnum.ThisYear:
                                // The year cases compare against the UTC year, shifted by one for
                                // LastYear and NextYear.
                                WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") = " + DateTime.Now.ToUniversalTime().Year + ")";
                                break;
                            case QueryOperatorEnum.LastYear:
                                WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") = " + DateTime.Now.ToUniversalTime().AddYears(-1).Year + ")";
                                break;
                            case QueryOperatorEnum.NextYear:
                                WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") = " + DateTime.Now.ToUniversalTime().AddYears(1).Year + ")";
                                break;
                            case QueryOperatorEnum.LastWeek:
                                // LastWeek and ThisWeek build identical text. With a relative-day
                                // word, type 13 gets unpadded Day, Month and Year tests joined by
                                // AND, and other types get an unquoted yyyy-MM-dd equality;
                                // otherwise the clause is an equality against valueLiteral.
                                if (OverrideValuesWDateOnly)
                                {
                                    if (CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)13)
                                    {
                                        WhereStatement = WhereStatement + "(Day(" + OLEDBFieldName + ") = " + OverRideDate.Day.ToString() + ") AND ";
                                        WhereStatement = WhereStatement + "(Month(" + OLEDBFieldName + ") = " + OverRideDate.Month.ToString() + ") AND ";
                                        WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") = " + OverRideDate.Year.ToString() + ")";
                                    }
                                    else
                                    {
                                        WhereStatement = WhereStatement + "(" + OLEDBFieldName + " = " + OverRideDate.ToString("yyyy-MM-dd") + ")";
                                    }
                                }
                                else
                                {
                                    WhereStatement = WhereStatement + "(" + OLEDBFieldName + " = " + valueLiteral + ")";
                                }
                                break;
                            case QueryOperatorEnum.ThisWeek:
                                if (OverrideValuesWDateOnly)
                                {
                                    if (CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)13)
                                    {
                                        WhereStatement = WhereStatement + "(Day(" + OLEDBFieldName + ") = " + OverRideDate.Day.ToString() + ") AND ";
                                        WhereStatement = WhereStatement + "(Month(" + OLEDBFieldName + ") = " + OverRideDate.Month.ToString() + ") AND ";
                                        WhereStatement = WhereStatement + "(Year(" + OLEDBFieldName + ") = " + OverRideDate.Year.ToString() + ")";
                                    }
                                    else
                                    {
                                        WhereStatement = WhereStatement + "(" + OLEDBFieldName + " = " + OverRideDate.ToString("yyyy-MM-dd") + ")";
                                    }
                                }
                                else
                                {
                                    WhereStatement = WhereStatement + "(" + OLEDBFieldName + " = " + valueLiteral + ")";
                                }
                                break;
                            case QueryOperatorEnum.LessThan:
                                // The four ordering comparisons use valueLiteral, so 10 is written
                                // as 10 and abc as 'abc'.
                                WhereStatement = WhereStatement + "(" + OLEDBFieldName + " < " + valueLiteral + ")";
                                break;
                            case QueryOperatorEnum.GreaterThan:
                                WhereStatement = WhereStatement + "(" + OLEDBFieldName + " > " + valueLiteral + ")";
                                break;
                            case QueryOperatorEnum.LessThanEqualTo:
                                WhereStatement = WhereStatement + "(" + OLEDBFieldName + " <= " + valueLiteral + ")";
                                break;
                            case QueryOperatorEnum.GreaterThanEqualTo:
                                WhereStatement = WhereStatement + "(" + OLEDBFieldName + " >= " + valueLiteral + ")";
                                break;
                            case QueryOperatorEnum.IsLessThanXdaysAgo:
                                try
                                {
                                    // For type 13 the value must be an integer N, and non-null
                                    // values pass when their DateDiff against #1753-01-01# is at
                                    // most 365 - N; N = 30 gives <= 335.
                                    if (CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)13)
                                    {
                                        int DaysToCount = Int32.Parse(line.Value);
                                        //this is an ugly hack to handle querying ACTDates for dates that contain the X # of past days.  If ACT! would let us use datediff on actdates that would make this much easier.
                                        WhereStatement = WhereStatement + "(" + OLEDBFieldName + " IS NOT NULL) AND (DateDiff(dd,[" + OLEDBFieldName + "],#1753-01-01#) <= " + (365 - DaysToCount) + ")";
                                    }
                                    else
                                    {
                                        // For other types, values pass between the date N days
                                        // before now, taken in UTC, and today's local date, both
                                        // quoted yyyy-MM-dd and both ends inclusive.
                                        int DaysToCount = Int32.Parse(line.Value);
                                        var CalculatedPeriod = (DateTime.Now - TimeSpan.FromDays(DaysToCount));
                                        CalculatedPeriod = CalculatedPeriod.ToUniversalTime();
                                        WhereStatement = WhereStatement + "(" + OLEDBFieldName + " >= '" + CalculatedPeriod.ToString("yyyy-MM-dd") + "' AND " + OLEDBFieldName + " <= '" + DateTime.Now.ToString("yyyy-MM-dd") + "')";
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A non-integer N is rethrown with this message, but this
                                    // method's outer catch then logs it, so callers never receive
                                    // it.
                                    throw new Exception("Only integer values are supported for past days (IsLessThanXdaysAgo) operator : " + e.Message);
                                }
                                break;
                            case QueryOperatorEnum.IsGreaterThanXdaysAgo:
                                try
                                {
                                    if (CEFD.ACTFieldType == (Act.Framework.Database.FieldDataType)13)
                                    {
                                        // For type 13 the DateDiff result must be at least N; N =
                                        // 30 gives >= 30.
                                        int DaysToCount = Int32.Parse(line.Value);
                                        //this is an ugly hack to handle querying ACTDates for dates that contain the X # of past days.  If ACT! would let us use datediff on actdates that would make this much easier.
                                        WhereStatement = WhereStatement + "(" + OLEDBFieldName + " IS NOT NULL) AND (DateDiff(dd,[" + OLEDBFieldName + "],#1753-01-01#) >= " + (DaysToCount) + ")";
                                    }
                                    else
                                    {
                                        // For other types the range runs forward, from today's
                                        // local date up to the date N days after now in UTC, both
                                        // inclusive.
                                        int DaysToCount = Int32.Parse(line.Value);
                                        var CalculatedPeriod = (DateTime.Now + TimeSpan.FromDays(DaysToCount));
                                        CalculatedPeriod = CalculatedPeriod.ToUniversalTime();
                                        WhereStatement = WhereStatement + "(" + OLEDBFieldName + " <= '" + CalculatedPeriod.ToString("yyyy-MM-dd") + "' AND " + OLEDBFieldName + " >= '" + DateTime.Now.ToString("yyyy-MM-dd") + "')";
                                    }
                                }
                                catch (Exception e)
                                {
                                    throw new Exception("Only integer values are supported for past days (IsLessThanXdaysAgo) operator : " + e.Message);
                                }
                                break;
                            default:
                                // An operator with no case throws, and the outer catch logs it
                                // like any other building error.
                                throw new Exception("Unsupported Query Operator: " + line.OperatorObject);
                        }


                        //AND /OR handling
                        WhereStatement = WhereStatement + QueryStatements[i].RBracket;
                        //check if there is another query condition
                        if ((QueryStatements.Count > 1) && ((i < (QueryStatements.Count - 1))))
                        {
                            // AndOr is skipped only after the last item, so no connector sits
                            // before the closing parentheses.
                            WhereStatement = WhereStatement + "" + QueryStatements[i].AndOr;
                        }
                    }
                    //now close the query
                    WhereStatement = WhereStatement + ")))";
                    //append the where statement
                    SELECTStatement = SELECTStatement + WhereStatement;
                }
            }
            catch (Exception e)
            {
                _Logger.Log("Error Creating OLEDBQuery: " + e.Message, LogLevel.Error);
            }
            return SELECTStatement;

        }

        /// <summary>
        /// Doubles single quotes so the value stays inside one SQL string, and turns each * into
        /// the % wildcard: Sm*th's becomes Sm%th''s. Value must not be null.
        /// </summary>
        private string EscapeValue(string Value)
        {
            return Value.Replace("'", "''").Replace("*", "%");
        }

        /// <summary>
        /// Parses with the invariant culture and float style, so 1e3 becomes 1000 and 2.50 stays
        /// 2.50, unquoted. 1,000 fails because thousands separators are not allowed, so it becomes
        /// '1,000'; the quoting relies on inner quotes having been doubled already.
        /// </summary>
        private string ToSqlLiteral(string EscapedValue)
        {
            decimal number;
            if (decimal.TryParse(EscapedValue, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return "'" + EscapedValue + "'";
        }

        /// <summary>
        /// Gets the sub-entity descriptor by name through GetEntityDescriptor, asks its manager for
        /// all field descriptors and returns the first whose display name equals FieldName,
        /// ignoring case. After logging, it returns null when no field matches or when any step
        /// throws, including a failed cast.
        /// </summary>
        public Act.Framework.MutableEntities.MutableEntityFieldDescriptor GetCEFD(string FieldName, string CEDName)
        {

            try
            {
                Act.Framework.CustomEntities.CustomEntityDescriptor CED = (Act.Framework.CustomEntities.CustomEntityDescriptor)_ActFramework.CustomEntities.GetEntityDescriptor(CEDName);
                Act.Framework.CustomEntities.CustomEntityFieldDescriptor[] CEFD = (Act.Framework.CustomEntities.CustomEntityFieldDescriptor[])_ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(CED).GetCustomEntityFieldDescriptors();
                for (int i = 0; i < CEFD.Length; i++)
                {
                    Act.Framework.CustomEntities.CustomEntityFieldDescriptor newcefd = CEFD[i];
                    if (newcefd.DisplayName.ToLower() == FieldName.ToLower())
                    {
                        return newcefd;
                    }
                }
                _Logger.Log("Error Getting CEFD for field " + FieldName, LogLevel.Error);
            }
            catch (Exception e)
            {
                _Logger.Log("Exception Getting CEFD : " + e.Message);
            }
            return null;
        }
    }
}
