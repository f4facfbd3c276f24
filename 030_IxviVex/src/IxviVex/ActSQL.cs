#region  Usings

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;

#endregion Usings

namespace IxviVex
{
    /// <summary>
    ///     This class provides a collection of methods that facilitates executing SQL statements.
    /// </summary>
    public class ActSQL
    {
        #region Members

        /// <summary>
        ///     This self-descriptive property gets or sets whether to use a trusted connection.
        /// </summary>
        /// <remarks>
        ///     <para>
        ///         If <c>false</c> then the <see cref="ActReaderUsername" /> and
        ///         <see cref="ActReaderPassword" /> will need to be provided.
        ///     </para>
        /// </remarks>
        public bool useTrustedConnection { get; set; } = false;

        public string ActReaderUsername;

        private string ActReaderPassword { get; set; } = string.Empty;

        /// <summary>
        ///     This self-descriptive property gets or sets the current database connection
        ///     object.
        /// </summary>
        public SqlConnection connection { get; set; } = null;

        private string ConnectionString { get; }

        /// <summary>
        ///     This self-descriptive property gets or sets whether to enable SQL logging.
        /// </summary>
        public bool enableLogging { get; set; } = false;

        public string DSN = "";

        #endregion Members

        #region Methods - Helpers

        #region Public

        public static string getAttachmentsFolder => @"C:\inetpub\wwwroot\sms4\CustomerContentFiles";

        public static string getAttachmentsFolderUNC => @"C:\inetpub\wwwroot\sms4\CustomerContentFiles";

        public string passwordFileName(string databaseName, string installPath)
        {
            return string.Format("{0}{1}{2}{3}", installPath, "\\ActRemote\\", databaseName, "2.rpt");
        }

        public void Connect()
        {
            connection = new SqlConnection(ConnectionString);
            connection.Open();
        }

        public void Disconnect()
        {
            if (connection != null && connection.State == ConnectionState.Open)
                connection.Close();
        }

        public int ExecuteCommand(string updateStatement, string sqlConnectionStr = null)
        {
            Connect();
            var sqlComm = new SqlCommand(updateStatement, connection);
            int recordsAffected;
            try
            {
                sqlComm.CommandTimeout = 180;
                recordsAffected = sqlComm.ExecuteNonQuery();
            }
            finally
            {
                sqlComm.Dispose();
                Disconnect();
            }
            return recordsAffected;
        }

        public object ExecuteScalar(string updateStatement, string sqlConnectionStr = null)
        {
            Connect();
            var sqlComm = new SqlCommand(updateStatement, connection);

            object value;
            try
            {
                value = sqlComm.ExecuteScalar();
            }
            finally
            {
                sqlComm.Dispose();
                Disconnect();
            }
            return value;
        }

        /// <summary>
        ///     This method retrieves the data for a provided SQL <see cref="SelectCommand" />.
        /// </summary>
        /// <param name="selectStatement">The SQL <see cref="SelectCommand" />.</param>
        /// <param name="sqlConnectionStr">The SQL Connection String.</param>
        /// <returns>The resulting <see cref="DataTable" />.</returns>
        public DataTable RetrieveData(string selectStatement, string sqlConnectionStr = null)
        {
            Connect();
            var sqlComm = new SqlCommand(selectStatement, connection);
            sqlComm.CommandTimeout = 180;
            var sqlDA = new SqlDataAdapter(sqlComm);
            int recordsAffected;
            DataSet myDataSet;

            myDataSet = new DataSet();
            try
            {
                recordsAffected = sqlDA.Fill(myDataSet);
            }
            finally
            {
                sqlDA.Dispose();
                sqlComm.Dispose();
                Disconnect();
            }
            if (enableLogging)
            {
                Logging.WriteLine(string.Format("RecordsAffected = {0}", recordsAffected), null, true, false, false, null);
            }

            return myDataSet.Tables[0];
        }

        public object RetrieveSingleValue(string selectStatement, string sqlConnectionStr = null)
        {
            object sqlResult;

            Connect();
            var sqlComm = new SqlCommand(selectStatement, connection);
            try
            {
                sqlResult = sqlComm.ExecuteScalar();
            }
            finally
            {
                sqlComm.Dispose();
                Disconnect();
            }
            return sqlResult;
        }

        public DateTime getDateTime(DataRow r, string column, string format)
        {
            var rObject = r[column];
            var parseResult = false;
            var ATime = DateTime.MinValue;
            DateTime ARetVal;
            if (rObject != null)
            {
                if (rObject.GetType() == typeof(DateTime))
                {
                    ARetVal = (DateTime)rObject;
                }
                else
                {
                    parseResult = DateTime.TryParseExact(rObject.ToString(), format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out ATime);
                    if (parseResult)
                    {
                        ARetVal = ATime;
                    }
                    else
                    {
                        ARetVal = DateTime.MinValue;
                    }
                }
            }
            else
            {
                ARetVal = DateTime.MinValue;
            }

            return ARetVal;
        }

        public Guid getGuid(DataRow r, string column)
        {
            var ARetVal = Guid.Empty;
            var obj = r[column];
            if (obj != null && obj != DBNull.Value)
            {
                if (obj.GetType() == typeof(Guid))
                {
                    ARetVal = (Guid)obj;
                }
                else
                {
                    ARetVal = new Guid(obj.ToString());
                }
            }

            return ARetVal;
        }

        public int getInt(DataRow r, string column)
        {
            var ARetVal = 0;
            int val;
            var obj = r[column];
            if (obj != null)
            {
                if (obj.GetType() == typeof(int))
                {
                    ARetVal = (int)obj;
                }
                else
                {
                    if (int.TryParse(obj.ToString(), out val))
                    {
                        ARetVal = val;
                    }
                }
            }

            return ARetVal;
        }

        public string getString(DataRow r, string column)
        {
            var obj = r[column];
            var notNull = obj != null;
            string value;
            if (notNull)
            {
                value = obj.ToString();
            }
            else
            {
                value = string.Empty;
            }

            return value;
        }
        #endregion Public

        #endregion Methods - Helpers

        #region Methods - SQL Statements

        /// <summary>
        ///     This method returns the <see cref="SqlCommand" /> that retrieves the user's contact history records.
        /// </summary>
        /// <param name="_Start">Date to start pull from.</param>
        /// <param name="_End">Date to pull to.</param>
        /// <param name="_UserLogin">The user login.</param>
        /// <returns>The selection <see cref="SqlCommand" />.</returns>
        public string getSelectCommand_ContactHistory(DateTime _Start, DateTime _End, string _UserLogin)
        {
            return string.Format(
@"Select
RecordIdent,
Name + ' - ' + convert(varchar, [Time]) as Activity, 
Status as StatusColor,
Alarm,
convert(varchar, [Time]) as Time
from 
Activity a 
where 
[Time] >= '{1}' 
and 
[Time] <= '{2}' 
and
upper(a.ADOwner) = '{0}'
order by [Time]", escapeValue(_UserLogin), _Start.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"), _End.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"));
        }

        public string getSelectCommand_ContactHistory_ByCreateDate(DateTime _Start, DateTime _End, string _UserLogin, string _ActivityFilter)
        {
            return string.Format(
@"select RecordIdent, Name + ' - ' + convert(varchar, [Time]) as Activity, Status as StatusColor, Alarm, cast([Time] as datetime) as Time
from Activity
where 
CreateDate >= '{1}' and CreateDate <= '{2}' and
upper(ADOwner) = '{0}'
{3}
order by CreateDate desc", escapeValue(_UserLogin), _Start.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"), _End.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"), _ActivityFilter);
        }

        public string getSelectCommand_ContactHistory(DateTime _Start, DateTime _End, string _UserLogin, string _ActivityFilter)
        {
            return string.Format(
@"select RecordIdent, Name + ' - ' + convert(varchar, [Time]) as Activity, Status as StatusColor, Alarm, cast([Time] as datetime) as Time
from Activity
where 
Time >= '{1}' and Time <= '{2}' and
upper(ADOwner) = '{0}'
{3}
order by Time desc", escapeValue(_UserLogin), _Start.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"), _End.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"), _ActivityFilter);
        }

        public string getSelectCommand_ContactHistory_RecordCounts(DateTime _Start, DateTime _End, string _UserLogin, string _ActivityFilter)
        {
            return string.Format(
@"                                
select count(*) as RecordsFound, sum(case when Status = 'ccRed' then 1 else 0 end) as RecordsRed, sum(case when Status = 'ccYellow' then 1 else 0 end) as RecordsYellow, sum(case when Status = 'ccCyan' then 1 else 0 end) as RecordsCyan, sum(case when Status = 'ccGreen' then 1 else 0 end) as RecordsGreen 
from Activity 
where 
[Time] >= '{1}' and [Time] <= '{2}' and
(3 = 1 or upper(ADOwner) = '{0}')
{3}", escapeValue(_UserLogin), _Start.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"), _End.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"), _ActivityFilter);
        }
        #endregion Methods - SQL Statements

        #region Methods - Get Lookup Table IDs

        /// <summary>
        ///     This method gets the column name from the provided <see cref="FieldDisplayName" />
        ///     and assigned <see cref="ListCategory" />.
        /// </summary>
        /// <param name="tableName">The name of the table to query against.</param>
        /// <param name="displayName">The display name to be matched against.</param>
        /// <returns>The appropriate column name for the provided <see cref="ListCategory" />.</returns>
        public string getColumnName(string tableName, string displayName)
        {
            string sqlStatement = null;
            object sqlResult;

            sqlStatement = "Select ColumnName from Metadata where TableName = '" + escapeValue(tableName) + "' and Displayname = '" + escapeValue(displayName) + "'";

            sqlResult = RetrieveSingleValue(sqlStatement);

            return sqlResult as string;
        }

        /// <summary>
        ///     This method gets the ID from the Lookup_Address_FieldType for the provided Address Type field type.
        /// </summary>
        /// <param name="addressName">The user friendly name for the address type used as field type.</param>
        /// <returns>The Address Type ID.</returns>
        public string getAddressTypeID(string addressName)
        {
            var sqlStatement = string.Concat(@"Select ID from Lookup_Address_FieldType where FieldName = '", escapeValue(addressName), @"'");
            var sqlResult = RetrieveSingleValue(sqlStatement) as Guid?;
            var HasValue = sqlResult.HasValue;
            string returnedValue;
            if (HasValue)
            {
                var sqlResultValue = sqlResult.Value;
                returnedValue = sqlResultValue.ToString("D");
            }
            else
            {
                returnedValue = null;
            }

            return returnedValue;
        }

        /// <summary>
        ///     This method gets the Phone Type ID from the Lookup_Phone_FieldType for the provided Phone Type field type.
        /// </summary>
        /// <param name="phoneName">The user friendly name for the Phone type used as field type.</param>
        /// <returns>The System Phone Type ID.</returns>
        public string getPhoneTypeID(string phoneName)
        {
            var sqlStatement = @"Select ID from Lookup_Phone_FieldType where FieldName = '" + escapeValue(phoneName) + @"'";
            var sqlResult = RetrieveSingleValue(sqlStatement) as Guid?;

            string value;

            if (sqlResult.HasValue)
            {
                var sqlResultValue = sqlResult.Value;
                value = sqlResultValue.ToString("D");
            }
            else
            {
                value = null;
            }

            return value;
        }

        /// <summary>
        ///     This method gets the Phone Type ID from the Lookup_Email_FieldType for the provided Phone Type field type.
        /// </summary>
        /// <param name="emailName">The user friendly name for the Email type used as field type.</param>
        /// <returns>The System Email Type ID.</returns>
        public string getEmailTypeID(string emailName)
        {
            var sqlStatement = @"Select ID from Lookup_Email_FieldType where FieldName = '" + escapeValue(emailName) + @"'";
            var sqlResult = RetrieveSingleValue(sqlStatement) as Guid?;

            string value;

            if (sqlResult.HasValue)
            {
                var sqlResultValue = sqlResult.Value;
                value = sqlResultValue.ToString("D");
            }
            else
            {
                value = null;
            }

            return value;
        }

        /// <summary>
        ///     This method gets the Accessor ID from the Address Accessor table for the provided Address Accessor field type.
        /// </summary>
        /// <param name="accessorName">The user friendly name for the Address Accessor field type.</param>
        /// <returns>The Address Accessor ID.</returns>
        public Guid getAccessorID(string accessorName)
        {
            var sqlStatement = string.Concat(@"Select ID from Lookup_Address_Accessor where AccessorName = '", escapeValue(accessorName), @"'");
            var sqlResult = RetrieveSingleValue(sqlStatement) as Guid?;

            Guid value;

            if (sqlResult.HasValue)
            {
                value = sqlResult.Value;
            }
            else
            {
                value = Guid.Empty;
            }

            return value;
        }

        /// <summary>
        ///     This method gets the User ID from the Lookup_UserLogin that matches the provided User Login.
        /// </summary>
        /// <param name="userLogin">The user login.</param>
        /// <returns>The User Login ID.</returns>
        public Guid getUserID(string userLogin)
        {
            var sqlStatement = @"Select RecordIdent from ConfigRoles where rtrim(LoginName) = '" + escapeValue(userLogin) + @"'";
            var sqlResult = RetrieveSingleValue(sqlStatement) as Guid?;

            Guid value;

            if (sqlResult.HasValue)
            {
                value = sqlResult.Value;
            }
            else
            {
                value = Guid.Empty;
            }

            return value;
        }

        /// <summary>
        ///     This method gets the phone mask ID for the provided country name.
        /// </summary>
        /// <param name="countryName">The country name.</param>
        /// <param name="maskText">The phone mask.</param>
        /// <returns>The <see cref="Guid" /> for the phone mask.</returns>
        public Guid getPhoneMaskId(string countryName, string maskText = "%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%")
        {
            var sqlStatement = string.Format("Select ID from Lookup_Phone_Masks where MaskText LIKE '{0}' and CountryID = '{1}' ", escapeValue(maskText), getCountryID(countryName));
            var sqlResult = RetrieveSingleValue(sqlStatement) as Guid?;

            Guid value;

            if (sqlResult.HasValue)
            {
                value = sqlResult.Value;
            }
            else
            {
                value = Guid.Empty;
            }

            return value;
        }

        /// <summary>
        ///     This method gets the Country ID for the provided Country.
        /// </summary>
        /// <param name="countryName">The country to query against.</param>
        /// <returns>The ID for the provided Country.</returns>
        public Guid getCountryID(string countryName)
        {
            var sqlStatement = @"Select ID from Lookup_Address_CountryList where CountryName = '" + escapeValue(countryName) + @"'";
            var sqlResult = RetrieveSingleValue(sqlStatement) as Guid?;

            Guid value;

            if (sqlResult.HasValue)
            {
                value = sqlResult.Value;
            }
            else
            {
                value = Guid.Empty;
            }

            return value;
        }

        /// <summary>
        ///     This method formats the provided <see cref="_FilterTypes" /> Activity filter to be used in the database query.
        /// </summary>
        /// <param name="_FilterTypes">The array of filter strings.</param>
        /// <returns>The formatted filter string.</returns>
        public string formatActivityFilter(string[] _FilterTypes)
        {
            String filter;
            var activityfilterbuilder = new StringBuilder();
            string[] filterTypes = _FilterTypes;
            for (var i = 0; i < filterTypes.Length; i++)
            {
                var filtertype = filterTypes[i];

                activityfilterbuilder.Append(String.Format(i == 0 ? " and (Name like '{0}'" : " or Name like '{0}'", escapeValue(filtertype)));
            }

            filter = filterTypes.Length > 0 ? activityfilterbuilder.Append(")").ToString() : string.Empty; // close the group of alternatives
            return filter;
        }
        #endregion Methods - Get Lookup Table IDs

        #region Methods - Read Data from DataRow objects

        #region Date Time

        public static DateTime? ReadData_Date(DataRow row, string columnName)
        {
            return ReadData_Date(row, columnName, null);
        }

        public static DateTime? ReadData_Date(DataRow row, string columnName, DateTime? defaultvalue = null)
        {
            if (row.Table.Columns.Contains(columnName))
            {
                object value = row[columnName];
                if (value.GetType() == typeof(DateTime)) return (DateTime)value;
                if (value is double) return DateTime.FromOADate((double)value);
                DateTime datetimeval;
                if (DateTime.TryParse(value.ToString(), out datetimeval)) return datetimeval;
            }

            return defaultvalue;
        }

        /// <summary>
        ///     This method reads the <see cref="DateTime" /> from the provided column name and assigns it to the
        ///     current time zone.
        /// </summary>
        /// <param name="row">The data row to parse.</param>
        /// <param name="columnName">The name of the column to read.</param>
        /// <returns>The date and time adjusted for the current timezone.</returns>
        public static DateTime? ReadData_Date_MyTimezone(DataRow row, string columnName)
        {
            var ADateTimeResult = ReadData_Date(row, columnName);
            if (ADateTimeResult != null)
                return TimeZone.CurrentTimeZone.ToLocalTime((DateTime)ADateTimeResult);
            else
                return null;
        }

        /// <summary>
        ///     This method reads the <see cref="DateTime" /> from the provided column name.
        /// </summary>
        /// <param name="row">The data row to parse.</param>
        /// <param name="columnIndex">The index of the column to read from.</param>
        /// <returns>The date and time.</returns>
        public static DateTime? ReadData_Date(DataRow row, int columnIndex)
        {
            if (columnIndex <= row.Table.Columns.Count)
            {
                object value = row[columnIndex];
                if (value.GetType() == typeof(DateTime)) return (DateTime)value;
                if (value is double) return DateTime.FromOADate((double)value);
                DateTime datetimeval;
                if (DateTime.TryParse(value.ToString(), out datetimeval)) return datetimeval;
            }

            return null;
        }
        #endregion Date Time

        #region Int

        public static int? ReadData_Int(DataRow row, int columnIndex)
        {
            if (columnIndex < row.Table.Columns.Count)
            {
                object value = row[columnIndex];
                if (value.GetType() == typeof(int)) return (int)value;
                int intvalue;
                if (int.TryParse(value.ToString(), out intvalue)) return intvalue;
            }

            return null;
        }

        public static int ReadData_Int(DataRow row, string columnName, int defaultValue)
        {
            var dbvalue = ReadData_Int(row, columnName);
            int ret;

            if (dbvalue.HasValue == false)
                return defaultValue;

            ret = (int)dbvalue;

            return ret;
        }
        #endregion Int

        #region SMS_Entities

        /// <summary>
        ///     Reads a data value from a SMS_Entities table row and converts it to a nullable int.
        /// </summary>
        /// <param name="row">A SMS_Entities row.</param>
        /// <param name="columnName">Name of the column containing the value to convert and return.</param>
        /// <returns>The converted value, if conversion is successful. Otherwise null.</returns>
        public static int? ReadData_Int(DataRow row, string columnName)
        {
            if (row.Table.Columns.Contains(columnName))
            {
                object value = row[columnName];
                var isInt = value.GetType() == typeof(int);
                if (isInt)
                {
                    return (int)value;
                }
                else
                {
                    var isBool = value.GetType() == typeof(bool); // Bit column type
                    if (isBool)
                    {
                        return Convert.ToBoolean(value) == true ? 1 : 0;
                    }
                    else
                    {
                        if (int.TryParse(value.ToString(), out var intvalue)) return intvalue;
                    }
                }
            }

            return null;
        }
        #endregion SMS_Entities

        #region SMS_Entities - longs
        public static uint? ReadData_UInt(DataRow row, string columnName)
        {
            if (row.Table.Columns.Contains(columnName))
            {
                object value = row[columnName];
                if (value.GetType() == typeof(uint)) return (uint)value;
                uint intvalue;
                if (uint.TryParse(value.ToString(), out intvalue)) return intvalue;
            }

            return null;
        }
        #endregion SMS_Entities - longs

        #region Decimal
        /// <summary>
        ///     Reads a data value from a SMS_Entities table row and converts it to a nullable decimal.
        /// </summary>
        /// <param name="row">A SMS_Entities row.</param>
        /// <param name="columnName">Name of the column containing the value to convert and return.</param>
        /// <returns>The converted value, if conversion is successful. Otherwise 0</returns>
        public static decimal ReadData_Decimal(DataRow row, string columnName)
        {
            return ReadData_Decimal(row, columnName, 0);
        }

        public static decimal currencytodecimal(string currencyvalue)
        {
            decimal ARetVal;
            try
            {
                currencyvalue = currencyvalue.Replace(Environment.NewLine, "");
                ARetVal = decimal.Parse(currencyvalue, NumberStyles.Currency, NumberFormatInfo.CurrentInfo);
            }
            catch
            {
                ARetVal = decimal.Zero;
            }

            return ARetVal;
        }

        /// <summary>
        ///     Reads a data value from a SMS_Entities table row and converts it to a nullable decimal.
        /// </summary>
        /// <param name="row">A SMS_Entities row.</param>
        /// <param name="columnName">Name of the column containing the value to convert and return.</param>
        /// <param name="defaultvalue"></param>
        /// <returns>The converted value, if conversion is successful. Otherwise 0</returns>
        public static decimal ReadData_Decimal(DataRow row, string columnName, decimal defaultvalue)
        {
            bool hascolumn;
            object value;
            var valueisdecimal = false;
            string valuestring;
            decimal valuedecimal;

            if (row.Table.Columns.Contains(columnName)) hascolumn = true;
            else hascolumn = false;

            if (hascolumn==false) return defaultvalue;
            else value = row[columnName];

            valueisdecimal = value.GetType() == typeof(decimal);

            if (valueisdecimal) return (decimal)value;
            else
            {
                valuestring = value.ToString();
                if (valuestring.StartsWith("0x"))
                {
                    return currencytodecimal(valuestring.Trim());
                }
                else
                {
                    if (decimal.TryParse(valuestring.Replace(",", ""), out valuedecimal)) return valuedecimal;
                    else return defaultvalue;
                }
            }
        }
        #endregion Decimal


        #region Guid

        public static Guid? ReadData_Guid(DataRow row, string columnName)
        {
            try
            {
                if (row.Table.Columns.Contains(columnName))
                {
                    var value = row[columnName];
                    if (value != null && value != DBNull.Value)
                    {
                        if (value is Guid) return (Guid)value;
                        return new Guid(value.ToString().Trim());
                    }
                }
            }
            catch
            {
                // ignored
            }

            return null;
        }

        public static Guid? ReadData_Guid(DataRow row, int columnIndex)
        {
            try
            {
                if (row.Table.Columns.Count >= columnIndex)
                {
                    var value = row[columnIndex];
                    if (value != null && value != DBNull.Value)
                    {
                        if (value is Guid) return (Guid)value;
                        return new Guid(value.ToString().Trim());
                    }
                }
            }
            catch
            {
                // ignored
            }

            return null;
        }
        #endregion Guid

        #region Text

        public static string getInsertValue(DataRow row, string columnName, int? fieldLength = null)
        {
            try
            {
                if (row.Table.Columns.Contains(columnName))
                {
                    var value = row[columnName];
                    if (value != null)
                    {
                        var val = value.ToString().Trim();
                        if (fieldLength != null && val.Length > fieldLength) val = val.Substring(0, (int)fieldLength);
                        return "'" + val.Replace("'", "''") + "'";
                    }
                }
            }
            catch
            {
                // ignored
            }

            return "''";
        }

        public static string escapeValue(string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                value = value.Replace("'", "''");
            }

            return value;
        }

        public static string quoteValue(string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                if (!value.StartsWith("'"))
                {
                    value = "'" + value + "'";
                }
            }

            return value;
        }

        /// <summary>
        ///     Reads a data value from a SMS_Entities table row and converts it to a SQL Server string.
        /// </summary>
        /// <param name="row">A SMS_Entities row.</param>
        /// <param name="columnName">Name of the column containing the value to convert and return.</param>
        /// <returns>The converted value, if conversion is successful. Otherwise an empty string value.</returns>
        public static string ReadData_String(DataRow row, string columnName)
        {
            try
            {
                if (row.Table.Columns.Contains(columnName))
                {
                    var value = row[columnName];
                    if (value != null) return value.ToString().Trim();
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        ///     Reads a data value from a SMS_Entities table row and converts it to a SQL Server string.
        /// </summary>
        /// <param name="row">A SMS_Entities row.</param>
        /// <param name="columnIndex">Index of the column containing the value to convert and return.</param>
        /// <returns>The converted value, if conversion is successful. Otherwise an empty string value.</returns>
        public static string ReadData_String(DataRow row, int columnIndex)
        {
            if (columnIndex <= row.Table.Columns.Count)
            {
                var value = row[columnIndex];
                return value.ToString().Trim();
            }

            return string.Empty;
        }
        #endregion Text

        #region Currency

        /// <summary>
        ///     Reads a data value from a SMS_Entities table row and converts it to a decimal value.
        /// </summary>
        /// <param name="row">A SMS_Entities row.</param>
        /// <param name="columnName">Name of the column containing the value to convert and return.</param>
        /// <returns>The converted value, if conversion is successful. Otherwise <code>0.0m</code>.</returns>
        public static decimal ReadData_Currency(DataRow row, string columnName)
        {
            var containsColumn = row.Table.Columns.Contains(columnName);
            object value;
            decimal outValue;
            if (containsColumn)
            {
                value = row[columnName];
                var strValue = value.ToString().Trim();
                outValue = currencytodecimal(strValue);
            }
            else
            {
                outValue = decimal.Zero;
            }

            return outValue;
        }
        #endregion Currency

        #region Bool

        /// <summary>
        ///     This method converts a string value to a valid boolean expression.
        /// </summary>
        /// <remarks>
        ///     <para>Valid expressions that will be converted to a <c>true</c> value:</para>
        ///     <para>
        ///         <list type="bullet">
        ///             <item>
        ///                 <term>true</term>
        ///             </item>
        ///             <item>
        ///                 <term>-1</term>
        ///             </item>
        ///             <item>
        ///                 <term>1</term>
        ///             </item>
        ///             <item>
        ///                 <term>y</term>
        ///             </item>
        ///             <item>
        ///                 <term>on</term>
        ///             </item>
        ///             <item>
        ///                 <term>yes</term>
        ///             </item>
        ///         </list>
        ///     </para>
        ///     <para>
        ///         If the value read is not a recognized expression, <c>false</c> will be returned.
        ///     </para>
        /// </remarks>
        /// <param name="row">The data row to read.</param>
        /// <param name="columnIndex">The index of the column to read.</param>
        /// <returns>The converted value.</returns>
        public static bool ReadData_Bool(DataRow row, int columnIndex)
        {
            var containsColumn = columnIndex <= row.Table.Columns.Count;
            if (containsColumn)
            {
                var value = ReadData_String(row, columnIndex);

                if (bool.TryParse(value.ToString(), out var boolvalue)) return boolvalue;

                var validTrueSs = new List<string> {"1", "-1", "y", "on", "yes", "1"};
                if (validTrueSs.Contains(value)) return true;
                return false;
            }

            return false;
        }
        #endregion Bool

        public static bool ReadData_Bool(DataRow row, string columnName)
        {
            string value;
            var result = false;
            bool success;
            var hascolumn = row.Table.Columns.Contains(columnName);
            var validTrueSs = new List<string> { "1", "-1", "y", "on", "yes", "1" };

            if (hascolumn)
            {
                value = ReadData_String(row, columnName);
                success = bool.TryParse(value.ToString(), out var boolvalue);

                if (success) return boolvalue;
                else
                {
                    return validTrueSs.Contains(value);
                }
            }
            else return result;
        }
        #endregion Methods - Read Data from DataRow objects
    }
}
