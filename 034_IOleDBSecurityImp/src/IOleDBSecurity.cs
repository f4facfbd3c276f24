using System;
using System.Runtime.InteropServices;

namespace IOleDBSecurityImp
{
    /// <summary>
    /// COM clients bind to this Guid and to the member order. Reordering members or changing a
    /// signature therefore calls for a new Guid. Both methods return true only when the login is
    /// confirmed. A password shaped like a Guid is checked as a session id, not as a password.
    /// </summary>
    [Guid("6903B831-0D16-457c-BE7D-7E87A07476F2")]
    public interface IOleDBSecurity
    {
        /// <summary>
        /// Takes the name of a .pad file as input parameter and returns the value 
        /// indicating whether OpenPAD succeeded or failed. 
        /// </summary>
        /// <param name="padFile">  name of PAD file</param>
        /// <param name="userName"> login name</param>
        /// <param name="userPassword"> login PSW</param>
        /// <param name="dbName"> name of the database</param>
        /// <param name="hostMachine"> host machine of the database</param>
        /// <param name="location"> location of the database</param>
        /// <param name="dbType"> database type</param>
        /// <param name="dbPSW"> database password</param>
        /// <param name="userID"> user id</param>
        /// <param name="userPSW"> user PSW</param>
        bool OpenPAD(string padFile, string userName, string userPassword,
            out string dbName, out string hostMachine, out string location, out string dbType, out string dbPSW,
            out string userID, out string userPSW);

        /// <summary>
        /// Takes hostmachine\\ACT7 as input parameter and returns the value 
        /// indicating whether OpenDSO succeeded or failed. 
        /// </summary>
        /// <param name="hostMachine">host machine of the database</param>
        bool OpenDSO(string hostMachine, string dbName, string userName, string userPassword,
            out string dbPSW, out string userID, out string userPSW);
    }
}
