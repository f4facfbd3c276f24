using System;
using Act.Framework.DirectoryServices.Authorization.Models;

// Example for 052: turns the group names given on the command line (ACT.<server>.<database>.<role>[.<mask>])
// into privileges and permissions, as DirectoryServices does with the groups it reads from the domain.
class Program
{
    static void Main(string[] args)
    {
        foreach (var privilege in new GroupSecurable(Environment.UserName, args, server => true).Privilege)
            Console.WriteLine(privilege + " " + privilege.Role + ": " + string.Join(", ", privilege.Permission));
    }
}
