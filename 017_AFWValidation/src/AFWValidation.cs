/*
 * Checks, for an installer, that the current Windows account can reach the folders a web site and
 * its database need, and reports the result as a process exit code. Main picks one of two modes
 * from the first argument. Both modes log to a validate.log through Logger and funnel every folder
 * test through CheckFolderAccess. CheckFolderAccess compares the folder's Allow rules with the
 * current user and its groups, and throws UnauthorizedAccessException when a requested right is
 * missing. Each mode catches that exception and turns it into a numeric failure code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using AdminLogger;

namespace AFWValidation
{
    /// <summary>
    /// This utility program is run as an install task. It validates folder and database access for the ACT! web site.
    /// </summary>
    class Validator
    {

        /// <summary>
        /// Entry point. It returns 1 for unknown or too few arguments. The website mode returns 0
        /// or 1, and the database mode returns a DatabaseValidationError value cast to int.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Any argument combination not matched below falls through and returns this 1.
            int retValue = 1; // assume failure

            // At least two arguments are required, so a mode flag alone returns 1.
            if (args != null && args.Length > 1)
            {
                // TrimEnd strips every trailing double quote. A quoted path ending in a backslash,
                // such as "C:\Site\", arrives as C:\Site" under standard command-line parsing and
                // is reduced to C:\Site.
                if (args[0] == "-VerifyWebSite")
                {
                    // Verify the AFW folder that is 'args[1]' for seturp
                    retValue = ValidateFolderAccess(args[1].TrimEnd(new char[] { '"' }));
                }
                else if(args[0] == "-VerifyDatabase" && args.Length >= 3)
                {
                    // The install path read from HKLM becomes the folder for validate.log in
                    // database mode. A trailing quote is removed from it in the same way as the
                    // website path.
                    string installationPath = (string)Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ACT\Install").GetValue("InstallPath");

                    installationPath = installationPath.TrimEnd(new char[] { '"' });
                    string host = args[1];
                    string dbName = args[2];

                    string username = "";
                    string password = "";

                    // The third and fourth arguments are the host and database name. A username is
                    // optional, and without one LogOn receives empty strings.
                    if (args.Length >= 4)
                    {
                        username = args[3];
                        // Each credential is Base64-decoded, passed to sec.Decrypt, then
                        // URL-decoded. If the username's Base64 decode throws, username still
                        // holds the raw args[3]. Because password is assigned args[4] before its
                        // own decode, a failure there leaves the raw text in place.
                        try
                        {
                            Act.Security.Cryptography.Security sec = new Act.Security.Cryptography.Security();
                            Act.Security.Cryptography.DebugHelper.InitDebugSession(ref sec);
                            username = System.Web.HttpUtility.UrlDecode(sec.Decrypt(Convert.FromBase64String(username), false));

                            // The password is read only when exactly five arguments are given. Six
                            // or more leave it empty.
                            if (args.Length == 5)
                            {
                                password = args[4];
                                password = System.Web.HttpUtility.UrlDecode(sec.Decrypt(Convert.FromBase64String(password), false));
                            }
                        }
                        catch(Exception exp)
                        {
                            // A decoding failure is only printed, so the logon below still runs
                            // with whatever values were set.
                            Console.WriteLine(exp.Message);
                        }

                    }
                    
                    // Install path, host, database name and credentials all flow into the single
                    // logon-and-check routine, whose enum result becomes the exit code.
                    retValue = ValidateDatabase(installationPath, host, dbName, username, password);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns 0 when every check passes and 1 on the first failure. The folder's APFW subtree
        /// must be readable, and the temp path must be readable and writable. Any exception stops
        /// the remaining checks.
        /// </summary>
        private static int ValidateFolderAccess(string rootFolder)
        {
            int retCode = 0;
            Logger log = null;

            // The log is created inside the validated root itself, so every later entry lands
            // beside the APFW folder.
            try
            {
                // NOTE: needed to do this differently due to elevated 
                //  permissions being required to create a directory at Program Files\ACT!.
                log = new Logger(rootFolder, "validate.log");

                // CheckFolderAccess throws when the folder does not grant the rights. That throw
                // jumps straight to the matching catch and skips every later check.
                string webFolders = Path.Combine(rootFolder, "APFW");
                log.StartEntry("ValidateWebFolders");
                log.AddLog("Validating: " + webFolders);

                // APFW folder is expected to be readable only
                CheckFolderAccess(webFolders, new FileSystemRights[] { FileSystemRights.Read });

                // Temp folder is expected to be read/write/writedata
                string tempFolder = Path.GetTempPath();
                // A missing temp folder is created and not checked. Only an existing one is tested
                // for Read, Write and WriteData.
                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }
                else
                {
                    log.AddLog("Validating: " + tempFolder);
                    CheckFolderAccess(tempFolder, new FileSystemRights[] { FileSystemRights.Read, FileSystemRights.Write, FileSystemRights.WriteData });
                }
                
                // Now validate all of the sub folders.
                ValidateFolderAccessHelper(webFolders, log);
            }
            catch (UnauthorizedAccessException uaExp)
            {
                // UnauthorizedAccessException comes from CheckFolderAccess or from the file APIs.
                // The general catch below handles every other exception the same way, returning 1
                // and echoing the message to the console.
                log.StartEntry("UnauthorizedAccessException");
                log.AddLog(uaExp.Message, "Message");
                log.AddLog(uaExp.StackTrace, "StackTrace");
                log.EndEntry();
                
                retCode = 1; // failure
                Console.WriteLine(uaExp.Message);
            }
            catch (Exception exp)
            {
                log.StartEntry("Exception");
                log.AddLog(exp.Message, "Message");
                log.AddLog(exp.StackTrace, "StackTrace");
                log.EndEntry();
                
                retCode = 1; // failure
                Console.WriteLine(exp.Message);
            }
            finally
            {
                // log stays null if the Logger constructor threw, so the check avoids calling into
                // it.
                if (log != null)
                {
                    log.EndEntry();
                    log.CloseLogger();
                }
            }
            return retCode;
        }

        /// <summary>
        /// Depth-first walk of the tree: the folder is checked for Read, then each subfolder
        /// recurses. The first folder lacking Read throws and ends the whole walk. For example,
        /// APFW with subfolders A and A\B is checked in the order APFW, A, A\B.
        /// </summary>
        private static void ValidateFolderAccessHelper(string webFolders, Logger log)
        {
            CheckFolderAccess(webFolders, new FileSystemRights[] { FileSystemRights.Read });

            // GetDirectories lists only immediate children, and recursion supplies the deeper
            // levels.
            string[] secondLevel = Directory.GetDirectories(webFolders);
            if (secondLevel != null)
            {
                foreach (string secondLevelFolder in secondLevel)
                {
                    log.AddLog("Validating: " + secondLevelFolder);
                    ValidateFolderAccessHelper(secondLevelFolder, log);
                }
            }
        }

        /// <summary>
        /// Logs on through the framework, then checks the shared folders it reports plus the
        /// preference and Inetsrv folders. Each exception type maps to one DatabaseValidationError,
        /// and the method returns Success (0) only when nothing throws.
        /// </summary>
        private static int ValidateDatabase(string installPath, string host, string dbName, string username, string password)
        {
            // NOTE: needed to do this differently due to elevated 
            //  permissions being required to create a directory at Program Files\ACT!.

            // Defaults to validation success
            DatabaseValidationError retCode = DatabaseValidationError.Success;

            // The framework object is created outside the try so the finally block can test
            // IsLoggedOn and log off.
            Act.Framework.ActFramework framework = new Act.Framework.ActFramework();

            // The log goes to the install path read by Main, not to a site folder.
            Logger logger = new Logger(installPath, "validate.log");

            try
            {
                logger.StartEntry("ValidateDatabase");
                logger.AddLog("Loggon to ACT! database");
                // Logon failures surface as the specific Act.Framework exceptions caught below. A
                // failed logon skips every folder check.
                framework.LogOn(username, password, host, dbName);

                //////write specific logic for database validation/////////////////////////////////////
                
                //get type paths and validate the folder access;

                string sharedDirectory;
                // Each GetTypePath result is checked only when it is non-empty and the directory
                // exists, so missing types are silently skipped. Layouts, envelopes, labels,
                // print, reports and report definitions need Read. OLE templates, templates, Word
                // documents and queries also need Write and WriteData.
                sharedDirectory = framework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Layouts, true);
                if (sharedDirectory != null && sharedDirectory.Length > 0 && Directory.Exists(sharedDirectory))
                {
                    logger.AddLog("Validate access to layouts: " + sharedDirectory);
                    CheckFolderAccess(sharedDirectory, new FileSystemRights[] { FileSystemRights.Read });
                }

                sharedDirectory = framework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.OleTemplates, true);
                if (sharedDirectory != null && sharedDirectory.Length > 0 && Directory.Exists(sharedDirectory))
                {
                    logger.AddLog("Validate access to ACT! templates: " + sharedDirectory);
                    CheckFolderAccess(sharedDirectory, new FileSystemRights[] { FileSystemRights.Read, FileSystemRights.Write, FileSystemRights.WriteData });
                }

                sharedDirectory = framework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.EnvelopeSpecifications, true);
                if (sharedDirectory != null && sharedDirectory.Length > 0 && Directory.Exists(sharedDirectory))
                {
                    logger.AddLog("Validate access to envelopes: " + sharedDirectory);
                    CheckFolderAccess(sharedDirectory, new FileSystemRights[] { FileSystemRights.Read});
                }

                sharedDirectory = framework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.LabelSpecifications, true);
                if (sharedDirectory != null && sharedDirectory.Length > 0 && Directory.Exists(sharedDirectory))
                {
                    logger.AddLog("Validate access to labels: " + sharedDirectory);
                    CheckFolderAccess(sharedDirectory, new FileSystemRights[] { FileSystemRights.Read });
                }

                sharedDirectory = framework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Print, true);
                if (sharedDirectory != null && sharedDirectory.Length > 0 && Directory.Exists(sharedDirectory))
                {
                    logger.AddLog("Validate access to print templates: " + sharedDirectory);
                    CheckFolderAccess(sharedDirectory, new FileSystemRights[] { FileSystemRights.Read });
                }

                sharedDirectory = framework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Templates, true);
                if (sharedDirectory != null && sharedDirectory.Length > 0 && Directory.Exists(sharedDirectory))
                {
                    logger.AddLog("Validate access to templates: " + sharedDirectory);
                    CheckFolderAccess(sharedDirectory, new FileSystemRights[] { FileSystemRights.Read, FileSystemRights.Write, FileSystemRights.WriteData });
                    
                }

                sharedDirectory = framework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.WordDocument, true);
                if (sharedDirectory != null && sharedDirectory.Length > 0 && Directory.Exists(sharedDirectory))
                {
                    logger.AddLog("Validate access to Word templates: " + sharedDirectory);
                    CheckFolderAccess(sharedDirectory, new FileSystemRights[] { FileSystemRights.Read, FileSystemRights.Write, FileSystemRights.WriteData });
                }

                sharedDirectory = framework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Queries, true);
                if (sharedDirectory != null && sharedDirectory.Length > 0 && Directory.Exists(sharedDirectory))
                {
                    logger.AddLog("Validate access to queries: " + sharedDirectory);
                    CheckFolderAccess(sharedDirectory, new FileSystemRights[] { FileSystemRights.Read, FileSystemRights.Write, FileSystemRights.WriteData });
                }

                sharedDirectory = framework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Reports, true);
                if (sharedDirectory != null && sharedDirectory.Length > 0 && Directory.Exists(sharedDirectory))
                {
                    logger.AddLog("Validate access to reports: " + sharedDirectory);
                    CheckFolderAccess(sharedDirectory, new FileSystemRights[] { FileSystemRights.Read });
                }

                sharedDirectory = framework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.ReportDefinition, true);
                if (sharedDirectory != null && sharedDirectory.Length > 0 && Directory.Exists(sharedDirectory))
                {
                    logger.AddLog("Validate access to report templates: " + sharedDirectory);
                    CheckFolderAccess(sharedDirectory, new FileSystemRights[] { FileSystemRights.Read });
                }

                //get current path of user preference and validate access

                string pathUserPreference = Path.GetDirectoryName(framework.Preferences.PreferenceStorageProvider.GetPreferenceFilePath());
                // The folder holding the preference file must allow Read, Write and WriteData.
                if (pathUserPreference != null && pathUserPreference.Length > 0 && Directory.Exists(pathUserPreference))
                {
                    logger.AddLog("Validate access to preferences: " + pathUserPreference);
                    CheckFolderAccess(pathUserPreference, new FileSystemRights[] { FileSystemRights.Read, FileSystemRights.Write, FileSystemRights.WriteData });
                }

                //validate access of internet folder
                if (Directory.Exists(Environment.SystemDirectory + "\\Inetsrv"))
                {
                    logger.AddLog("Validate access to Inetsrv: " + Environment.SystemDirectory + "\\Inetsrv");
                    // The Inetsrv folder under the system directory needs Read only, and is
                    // checked only if it exists.
                    CheckFolderAccess(Environment.SystemDirectory + "\\Inetsrv", new FileSystemRights[] { FileSystemRights.Read });
                }
                
                //////////////////////////////////////////////////////////////////////////////////////



            }
            catch (UnauthorizedAccessException uaExp)
            {
                // Any failed folder check ends here as CantAccessFolder (1), including one thrown
                // after a successful logon.
                logger.StartEntry("UnauthorizedAccessException");
                logger.AddLog(uaExp.Message, "Message");
                logger.AddLog(uaExp.StackTrace, "StackTrace");
                logger.EndEntry();

                // The catch clauses are mutually exclusive. Only the first matching type runs, and
                // the final Exception catch maps anything unlisted to UnknownError (100).
                retCode = DatabaseValidationError.CantAccessFolder;
            }
            catch (Act.Framework.ProductVersionMismatchException pvmExp)
            {
                logger.StartEntry("ProductVersionMismatchException");
                logger.AddLog(pvmExp.Message, "Message");
                logger.AddLog(pvmExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.ProductVersionMismatch;
            }
            catch (Act.Framework.LockedDatabaseException ldExp)
            {
                logger.StartEntry("LockedDatabaseException");
                logger.AddLog(ldExp.Message, "Message");
                logger.AddLog(ldExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.LockedDatabase;
            }
            catch (Act.Framework.PendingLockDatabaseException pldExp)
            {
                logger.StartEntry("PendingLockDatabaseException");
                logger.AddLog(pldExp.Message, "Message");
                logger.AddLog(pldExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.PendingLockedDatabase;
            }
            catch (Act.Framework.InactiveUserException iuExp)
            {
                logger.StartEntry("InactiveUserException");
                logger.AddLog(iuExp.Message, "Message");
                logger.AddLog(iuExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.InactiveUser;
            }
            catch (Act.Framework.InvalidLogonException ilExp)
            {
                logger.StartEntry("InvalidLogonException");
                logger.AddLog(ilExp.Message, "Message");
                logger.AddLog(ilExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.InvalidLogon;
            }
            catch (Act.Framework.LanguageMismatchException lmExp)
            {
                logger.StartEntry("LanguageMismatchException");
                logger.AddLog(lmExp.Message, "Message");
                logger.AddLog(lmExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.LanguageMismatch;
            }
            catch (Act.Framework.SQLVersionException sqlvExp)
            {
                logger.StartEntry("SQLVersionException");
                logger.AddLog(sqlvExp.Message, "Message");
                logger.AddLog(sqlvExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.SQLVersionMismatch;
            }
            catch (Act.Framework.CumulativeUserCountException cumExp)
            {
                logger.StartEntry("CumulativeUserCountException");
                logger.AddLog(cumExp.Message, "Message");
                logger.AddLog(cumExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.CumulativeUserCountError;
            }
            catch (Act.Framework.FrameworkVersionMismatchException fwvExp)
            {
                logger.StartEntry("FrameworkVersionMismatchException");
                logger.AddLog(fwvExp.Message, "Message");
                logger.AddLog(fwvExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.FrameworkVersionMismatch;
            }
            catch (Act.Framework.SchemaVersionMismatchException svmExp)
            {
                logger.StartEntry("SchemaVersionMismatchException");
                logger.AddLog(svmExp.Message, "Message");
                logger.AddLog(svmExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.SchemaVersionMismatch;
            }
            catch (Act.Framework.SQLMissingLoginException msisLoginExp)
            {
                logger.StartEntry("SQLMissingLoginException");
                logger.AddLog(msisLoginExp.Message, "Message");
                logger.AddLog(msisLoginExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.SQLMissingLogin;
            }
            catch (Act.Framework.MissingDatabaseException mdExp)
            {
                logger.StartEntry("MissingDatabaseException");
                logger.AddLog(mdExp.Message, "Message");
                logger.AddLog(mdExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.MissingDatabase;
            }
            catch (Act.Framework.MissingMasterDatabaseException mmdExp)
            {
                logger.StartEntry("MissingMasterDatabaseException");
                logger.AddLog(mmdExp.Message, "Message");
                logger.AddLog(mmdExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.MissingMasterDatabase;
            }
            catch (Act.Framework.MaximumActiveUsersException maExp)
            {
                logger.StartEntry("MaximumActiveUsersException");
                logger.AddLog(maExp.Message, "Message");
                logger.AddLog(maExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.MaximumActiveUsers;
            }
            catch (Act.Framework.SuspiciousMasterUserException smuExp)
            {
                logger.StartEntry("SuspiciousMasterUserException");
                logger.AddLog(smuExp.Message, "Message");
                logger.AddLog(smuExp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.SuspiciousMasterUser;
            }
            catch (Exception exp)
            {
                logger.StartEntry("UnexpectedException");
                logger.AddLog(exp.Message, "Message");
                logger.AddLog(exp.StackTrace, "StackTrace");
                logger.EndEntry();

                retCode = DatabaseValidationError.UnknownError;
            }
            finally
            {
                // This runs after any catch has already closed its own entry, and then the log
                // file is closed.
                logger.EndEntry();
                logger.CloseLogger();

                // LogOff is called only when LogOn succeeded, so a failed logon does not trigger a
                // second framework error here.
                if (framework.IsLoggedOn)
                {
                    framework.LogOff();
                }
            }

            // The enum's numeric value becomes the exit code, e.g. InvalidLogon gives 8.
            return (int)retCode;
        }

        /// <summary>
        /// Throws UnauthorizedAccessException, with the path as its message, unless the current
        /// user's Allow rules together cover every requested right. Rights may come from different
        /// rules. For Read, Write and WriteData, a group rule granting Read removes Read, and a
        /// later user rule granting Modify removes Write and WriteData, leaving nothing and
        /// passing. With an empty rights array, the first Allow rule passes, and a folder with no
        /// Allow rules throws.
        /// </summary>
        private static void CheckFolderAccess(string path, FileSystemRights[] rights)
        {
            bool hasAccess = false;

            // Convert the rights array to a list so we can easily track what we remove
            List<FileSystemRights> reqRights = new List<FileSystemRights>(rights);

            DirectoryInfo info = new DirectoryInfo(path);
            DirectorySecurity sec = info.GetAccessControl();
            // Passing true for both flags includes explicit and inherited rules, and identities
            // are returned as NTAccount names so they compare with the user reference below.
            AuthorizationRuleCollection rules = sec.GetAccessRules(true, true, typeof(NTAccount));
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            
            //check that the current user or a group that user belongs to has the requested rights explicitely set on the account.
            
            System.Security.Principal.IdentityReference currentUserReference = WindowsIdentity.GetCurrent().User.Translate(typeof(NTAccount));
            // Only Allow rules are counted, and rules of any other type are passed over without
            // effect.
            foreach (FileSystemAccessRule rule in rules)
            {
                if (rule.AccessControlType == AccessControlType.Allow)
                {
                    List<FileSystemRights> currentRights = new List<FileSystemRights>();
                    // A rule counts when its identity equals the user's own account name.
                    // Otherwise its identity is translated to a SID and looked up in the token's
                    // group list.
                    if (currentUserReference == rule.IdentityReference)
                    {
                        foreach (FileSystemRights requestedRight in reqRights)
                        {
                            if ((rule.FileSystemRights & requestedRight) == requestedRight)
                            {
                                currentRights.Add(requestedRight);
                            }
                        }
                    }
                    else if (current.Groups.Contains(rule.IdentityReference.Translate(typeof(SecurityIdentifier))))
                    {
                        // A requested right matches only if all of its bits are in the rule's
                        // rights. For instance, Read (several read flags combined) fails against a
                        // rule granting only ReadData.
                        foreach (FileSystemRights requestedRight in reqRights)
                        {
                            if ((rule.FileSystemRights & requestedRight) == requestedRight)
                            {
                                currentRights.Add(requestedRight);
                            }
                        }
                    }
                    //now that we are done going though the requested rights for the current user and groups, 
                    //we can remove them from the requested rights collection.
                    foreach (FileSystemRights currentRight in currentRights)
                    {
                        // Matched rights are removed after the scan, since removing them while
                        // enumerating reqRights would invalidate the enumerator.
                        reqRights.Remove(currentRight);
                    }
                    
                    // As soon as all rights are covered, the loop stops without reading the
                    // remaining rules.
                    if (reqRights.Count == 0)
                    {
                        hasAccess = true;
                        break;
                    }
                }
            }

            // Callers rely on this exception rather than a return value to detect missing access.
            if (!hasAccess) throw new UnauthorizedAccessException(path);
        }
    }

    /// <summary>
    /// Exit codes for database mode. Members count up from Success = 0, so inserting one in the
    /// middle renumbers every later code, e.g. SuspiciousMasterUser is currently 19.
    /// </summary>
    internal enum DatabaseValidationError : int
    {
        Success = 0,
        CantAccessFolder,
        ActVersionMismatch,
        ProductVersionMismatch,
        LockedDatabase,
        PendingLockedDatabase,
        InactiveUser,
        DatabaseAccessError,
        InvalidLogon,
        LanguageMismatch,
        SQLVersionMismatch,
        CumulativeUserCountError,
        FrameworkVersionMismatch,
        SchemaVersionMismatch,
        SQLMissingLogin,
        MissingWorkgroupFiles,
        MissingDatabase,
        MissingMasterDatabase,
        MaximumActiveUsers,
        SuspiciousMasterUser,
        /// <summary>
        /// UnknownError is pinned at 100, away from the sequential codes.
        /// </summary>
        UnknownError = 100
    }



}
