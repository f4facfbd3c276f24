// Drives 022's table bridge (SellazaAct7FW and its tables) the way its native entry points do, over the CRM host
// stand-in: connect, walk the contacts, read and set a field, add and save a contact, list users and activity types.
using System;

internal static class Program
{
    private static unsafe int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.WriteLine("usage: TableBridge <database.pad> <user> <password>");
            return 2;
        }
        SellazaAct7FW fw = new SellazaAct7FW();
        if (!fw.Connect(args[0], args[1], args[2]))
        {
            char* error = stackalloc char[512];
            int type;
            Module1.GetLastACTError(error, 512, &type);
            Console.WriteLine("Connect failed (error type " + type + "): " + new string(error).Split('\n')[0]);
            return 1;
        }

        sbyte contacts = (sbyte)'A';
        fw.Sort(contacts, "FULLNAME", true);
        Console.WriteLine("Contacts (" + fw.GetCount(contacts) + "):");
        for (bool more = fw.MoveFirst(contacts); more; more = fw.MoveNext(contacts))
            Console.WriteLine("  " + fw.GetFieldAsString(contacts, "FULLNAME") + " <" + fw.GetFieldAsString(contacts, "BUSINESS_EMAIL") + ">");

        fw.MoveFirst(contacts);
        string name = fw.GetFieldAsString(contacts, "FULLNAME");
        bool set = fw.SetField(contacts, "BUSINESS_EMAIL", name.Split(' ')[0].ToLowerInvariant() + "@example.org") && fw.SaveRecord(contacts, true);
        Console.WriteLine("Set E-mail of " + name + ": " + set + ", now " + fw.GetFieldAsString(contacts, "BUSINESS_EMAIL"));

        bool added = fw.AddRecord(contacts) && fw.SetField(contacts, "FULLNAME", "Table Bridge") && fw.SaveRecord(contacts, true);
        Console.WriteLine("Added " + fw.GetFieldAsString(contacts, "FULLNAME") + ": " + added + ", id " + fw.GetFieldAsString(contacts, "CONTACTID")
            + ", contacts now " + fw.GetCount(contacts));

        Console.WriteLine("Users:\r\n  " + fw.GetUserList(true).Replace("\r\n", "\r\n  "));
        Console.WriteLine("Activity types:\r\n  " + fw.GetActivityTypes().Replace("\r\n", "\r\n  "));
        return 0;
    }
}
