// Example: checks a log-on as the CRM's reporting provider calls the library, from a .pad file or from a host and database.
//   OleDBSecurityExample <file.pad> <user> <password>
//   OleDBSecurityExample -dso <host> <database> <user> <password>
using System;

class Program
{
    static void Main(string[] args)
    {
        var security = new IOleDBSecurityImp.IOleDBSecurityImp();
        string db = null, host = null, location = null, type = null, dbPassword, userId, userHash;
        bool ok = args[0] == "-dso"
            ? security.OpenDSO(host = args[1], db = args[2], args[3], args[4], out dbPassword, out userId, out userHash)
            : security.OpenPAD(args[0], args[1], args[2], out db, out host, out location, out type, out dbPassword, out userId, out userHash);
        Console.WriteLine("Database={0} Host={1} Location={2} Type={3}", db, host, location, type);
        Console.WriteLine("LoggedOn={0} UserID={1}", ok, userId);
    }
}
