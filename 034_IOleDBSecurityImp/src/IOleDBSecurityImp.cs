/*
 * Authenticates a login against a SQL Server database, starting either from a PAD XML file that
 * names the database and host (OpenPAD) or from a host and database given directly (OpenDSO). Both
 * paths add a default instance suffix to a bare host name and then fetch the database password
 * through GetDbPSW. That password is used for the "actuser" connections in GetUser and
 * ValidateSessionID, so it must be fetched first. A GUID-shaped password is checked as a session
 * ID; any other password is hashed and compared with the stored user hash. Each call opens and
 * closes its own connections and keeps no state between calls.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

using Act.Security.Cryptography;

namespace IOleDBSecurityImp
{
    /// <summary>
    /// The GUID attribute gives COM clients a fixed class identity for this implementation.
    /// </summary>
    [Guid("0DA1B669-AA7A-4d2c-A847-2F03947CD320")]
    public class IOleDBSecurityImp : IOleDBSecurity
    {
        #region Constants
        /// <summary>
        /// OpenPAD accepts any of these three element names as the one that carries the database
        /// attributes.
        /// </summary>
        private const string STARTELEMENT3 = "ACTDatabase";
        private const string STARTELEMENT2 = "ACT2005Database";
        private const string STARTELEMENT1 = "MercuryDatabase";
        private const string NAME = "name";
        private const string HOST = "host";
        private const string LOCATION = "location";
        private const string TYPE = "type";
        /// <summary>
        /// Added to a host with no backslash, so "server1" becomes "server1\ACT7", while
        /// "server1\SQL" is left as it is.
        /// </summary>
        private const string INSTANSE_NAME = @"\ACT7";
        private const string DOTBACKSLASH = @".\";
        private const string BACKSLASH = @"\";
        /// <summary>
        /// Sent as the application name on every connection built by BuildConnectionString.
        /// </summary>
        private const string ACTOLEDB2 = "ACT! OLE DB Provider for Reporting 2.0";
        #endregion

        public bool OpenPAD(string padFile, string userName, string userPassword, out string dbName, 
            out string hostMachine, out string location, out string dbType, out string dbPSW,
            out string userID, out string userPSW
            )
        {
            // If no matching element is found or the file path is empty, every out value stays
            // null and the method returns false.
            dbName = null;
            hostMachine = null;
            dbType = null;
            location = null;
            dbPSW = null;
            userID = null;
            userPSW = null;
            bool result = false;
            bool isPSWCaseSensitive = false;
            XmlTextReader reader = null;
            try
            {
                if (padFile.Length > 0)
                {
                    reader = new XmlTextReader(padFile);
                    if (reader != null)
                    {
                        // With no resolver, external resources such as DTDs referenced by the PAD
                        // file are not fetched.
                        reader.XmlResolver = null;
                        // The loop stops once dbName is set, so the first matching element that
                        // has a name attribute decides the result and later elements are not used.
                        while (reader.Read() && dbName == null)
                        {
                            if (reader.Name.CompareTo(IOleDBSecurityImp.STARTELEMENT1) == 0 ||
                                reader.Name.CompareTo(IOleDBSecurityImp.STARTELEMENT2) == 0 ||
                                reader.Name.CompareTo(IOleDBSecurityImp.STARTELEMENT3) == 0)
                            {
                                dbName = reader.GetAttribute(NAME);
                                hostMachine = reader.GetAttribute(HOST);
                                if (hostMachine.IndexOf(IOleDBSecurityImp.BACKSLASH) == -1)
                                {
                                    hostMachine += IOleDBSecurityImp.INSTANSE_NAME;
                                }
                                location = reader.GetAttribute(LOCATION);
                                dbType = reader.GetAttribute(TYPE);

                                // GetDbPSW must run before GetUser, because its result is the
                                // password for the "actuser" login used there.
                                dbPSW = GetDbPSW(hostMachine);
                                GetUser(hostMachine, dbName, userName, dbPSW, out userID, out userPSW, out isPSWCaseSensitive);
                                // A password in 36-character GUID form is treated as a session ID
                                // and is checked only against the session table, not against the
                                // password hash.
                                if (IsGuid(userPassword))
                                {
                                    result = ValidateSessionID(hostMachine, dbName, userName, dbPSW, userPassword);
                                }
                                else
                                {
                                    result = PasswordCompare(userPassword, userPSW, isPSWCaseSensitive);
                                }
                            }
                        }//while (reader.Read())
                    }
                }
            }
            finally
            {
                // The reader is closed even when parsing or a database step throws, and the
                // exception then still reaches the caller.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return result;
        }//OpenPAD

        public bool OpenDSO(string hostMachine, string dbName, string userName, string userPassword, 
            out string dbPSW, out string userID, out string userPSW
            )
        {
            dbPSW = null;
            userID = null;
            userPSW = null;
            bool result = false;
            bool isPSWCaseSensitive = false;
            // Same host normalization as OpenPAD, so both entry points reach the same named
            // instance for a bare host name.
            if (hostMachine.IndexOf(IOleDBSecurityImp.BACKSLASH) == -1)
            {
                hostMachine += IOleDBSecurityImp.INSTANSE_NAME;
            }
            dbPSW = GetDbPSW(hostMachine);
            GetUser(hostMachine, dbName, userName, dbPSW, out userID, out userPSW, out isPSWCaseSensitive);
            if (IsGuid(userPassword))
            {
                result = ValidateSessionID(hostMachine, dbName, userName, dbPSW, userPassword);
            }
            else
            {
                result = PasswordCompare(userPassword, userPSW, isPSWCaseSensitive);
            }
            return result;
        }//OpenDSO

        /// <summary>
        /// Reads the user's ID, password hash and case-sensitivity flag from dbo.VWX_USER,
        /// connecting as "actuser" with the password from GetDbPSW.
        /// </summary>
        private void GetUser(string hostMachine, string dbName, string userName, string dbPSW,
            out string userID, out string userPSW, out bool isPSWCaseSensitive
            )
        {
            userID = null;
            userPSW = null;
            isPSWCaseSensitive = false;
            try
            {
                // Open connection
                SqlConnection myConnection = new SqlConnection();
                myConnection.ConnectionString = BuildConnectionString("actuser", dbPSW, dbName, hostMachine);
                myConnection.Open();

                // Create and execute the command object
                SqlCommand myCommand = new SqlCommand("SELECT USERID, PASSWORD, ISPWDCASESENSITIVE FROM dbo.VWX_USER WHERE USERLOGIN = @userLogin", myConnection);
                myCommand.CommandType = CommandType.Text;
                // A null user name is sent as an empty string, so the query still runs and usually
                // finds no row.
                myCommand.Parameters.Add("@userLogin", SqlDbType.NVarChar).Value = userName ?? string.Empty;
                SqlDataReader dataReader = myCommand.ExecuteReader();

                // If several rows match the login, the last row read supplies the out values.
                while (dataReader.Read())
                {
                    userID = dataReader.GetGuid(0).ToString();
                    userPSW = dataReader.GetString(1);
                    isPSWCaseSensitive = dataReader.GetBoolean(2);
                }

                // Close the connection
                myConnection.Close();
            }
            catch (Exception e)
            {
                // Errors are only written to the console; the out values keep their null and false
                // defaults, and PasswordCompare then fails.
                Console.WriteLine("Login Error: Incorrect User name or password." + e.ToString());
            }
        }//GetUser

        /// <summary>
        /// Returns true only when the login has a session row whose USERSESSIONID equals the given
        /// ID; connection or query errors give false.
        /// </summary>
        private bool ValidateSessionID(string hostMachine, string dbName, string userName, string dbPSW, string sessionID
            )
        {
            try
            {
                // Open connection
                SqlConnection myConnection = new SqlConnection();
                myConnection.ConnectionString = BuildConnectionString("actuser", dbPSW, dbName, hostMachine);
                myConnection.Open();

                // Create and execute the command object
                SqlCommand myCommand = new SqlCommand("SELECT USERSESSIONID FROM dbo.VWX_USER LEFT OUTER JOIN " +
                    " dbo.CTL_USERSESSION ON VWX_USER.ACCESSORID = CTL_USERSESSION.ACCESSORID WHERE USERLOGIN = @userLogin" +
                    " AND USERSESSIONID = @sessionID", myConnection);
                myCommand.CommandType = CommandType.Text;
                myCommand.Parameters.Add("@userLogin", SqlDbType.NVarChar).Value = userName ?? string.Empty;
                myCommand.Parameters.Add("@sessionID", SqlDbType.NVarChar).Value = sessionID ?? string.Empty;
                SqlDataReader dataReader = myCommand.ExecuteReader();

                // One returned row is enough, so the reader and connection are closed and true is
                // returned at the first row.
                while (dataReader.Read())
                {
                    dataReader.Close();
                    myConnection.Close();
                    return true;
                }
                dataReader.Close();
                myConnection.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Login Error: Incorrect User name or sessionID." + e.ToString());
                return false;
            }
            return false;
        }//ValidateSessionID

        /// <summary>
        /// When the password is not case sensitive, it is lowercased before hashing, so the stored
        /// hash must have been made from a lowercased password.
        /// </summary>
        private bool PasswordCompare(string userPassword, string userPSW, bool isPSWCaseSensitive
            )
        {
            bool result = false;
            string passwordToHash = isPSWCaseSensitive ? userPassword : userPassword.ToLower();
            // The SHA-512-then-SHA-1 form is tried first and plain SHA-1 second, so a stored hash
            // made in either form matches; a null stored hash fails both comparisons.
            result = (this.HashString(passwordToHash, true).CompareTo(userPSW) == 0);
            if (!result)
            {
                result = (this.HashString(passwordToHash).CompareTo(userPSW) == 0);
            }
            return result;
        }//PasswordCompare

        private bool IsGuid(string s
            )
        {
            Guid sguid = Guid.Empty;
            // Only the 36-character hyphenated form passes, so a braced GUID of 38 characters is
            // not treated as a session ID.
            if (s != null && s.Length == 36)
            {
                try
                {
                    Guid helpfulGuid = new Guid(s);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }//IsGuid

        private string HashString(string cbh
            )
        {
            // UnicodeEncoding turns each character into two UTF-16 little-endian bytes, so "ab"
            // becomes four bytes before hashing.
            byte[] bs1 = new UnicodeEncoding().GetBytes(cbh);

            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
            byte[] bs2 = sha1.ComputeHash(bs1);
            string result = "";
            for (int i = 0; i < bs2.Length; i++)
            {
                // Each byte is written in uppercase hex with no padding, so 0x0A becomes "A" and
                // 0xFF becomes "FF"; a stored hash must use the same form to compare equal.
                result += string.Format("{0:X}", bs2[i]);
            }
            return result;
        }

        private string HashString(string cbh, bool f
            )
        {
            string result = "";
            if (!f)
            {
                result = this.HashString(cbh);
            }
            else
            {
                // Here the 64-byte SHA-512 digest of the password bytes is hashed again with
                // SHA-1, and the 20-byte result is printed in the same unpadded hex form.
                byte[] bs1 = new UnicodeEncoding().GetBytes(cbh);

                SHA512Managed sha512 = new SHA512Managed();
                byte[] bs2 = sha512.ComputeHash(bs1);
                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                byte[] bs3 = sha1.ComputeHash(bs2);
                for (int i = 0; i < bs3.Length; i++)
                {
                    result += string.Format("{0:X}", bs3[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Connects to master as "actaccess", reads the value returned by dbo.sp_get_ptaai and
        /// decrypts it to get the "actuser" password.
        /// </summary>
        private string GetDbPSW(string hostMachine)
        {
            string result = "";
            try
            {
                SqlConnection myConnection = new SqlConnection();
                myConnection.ConnectionString = BuildConnectionString("actaccess", "ACTACCESS_PASSWORD_PLACEHOLDER", "master", hostMachine);
                myConnection.Open();

                SqlCommand myCommand = new SqlCommand("DECLARE @PTAAI nvarchar(128); EXEC dbo.sp_get_ptaai @PTAAI OUTPUT; SELECT @PTAAI;", myConnection);
                myCommand.CommandType = CommandType.Text;
                // If the procedure gives no value, calling ToString throws, and the method falls
                // through to the catch block.
                result = Decrypt(myCommand.ExecuteScalar().ToString());

                // Close the connection
                myConnection.Close();
            }
            catch (Exception e)
            {
                // On any failure the result stays an empty string, and later connections are tried
                // with an empty password.
                Console.WriteLine("Login Error: Incorrect User name or password." + e.ToString());
            }
            return result;
        }

        private static string BuildConnectionString(string sqlUser, string sqlPassword, string database, string server)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            // With this set to false, the password is not kept in the connection's
            // ConnectionString after the connection opens.
            builder.PersistSecurityInfo = false;
            builder.UserID = sqlUser;
            builder.Password = sqlPassword ?? string.Empty;
            builder.InitialCatalog = database ?? string.Empty;
            builder.DataSource = server ?? string.Empty;
            builder.ApplicationName = IOleDBSecurityImp.ACTOLEDB2;
            // A host that does not answer makes Open fail after 15 seconds, and the calling
            // method's catch block handles the error.
            builder.ConnectTimeout = 15;
            return builder.ConnectionString;
        }

        private static string Decrypt(string string2Decrypt
            )
        {
            Security Security = new Security();
            // The instance is passed by ref, so the object left after InitDebugSession is the one
            // whose Decrypt gives the result.
            DebugHelper.InitDebugSession(ref Security);

            return Security.Decrypt(string2Decrypt);
        }
    }
}
