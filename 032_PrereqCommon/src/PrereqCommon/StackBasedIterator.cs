/*
 * Searches the current user's temp directory tree for a directory whose full path contains a given
 * folder name and that directly holds a file with a given name. It returns that directory's path,
 * or an empty string if none is found. TraverseTree walks the tree depth-first with an explicit
 * stack instead of recursion, and it skips directories it cannot list, logging why.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prereq;

namespace PrereqCommon
{
    public class StackBasedIterator
    {
        /// <summary>
        /// Path.GetTempPath supplies the root, so only the temp tree is searched. If the temp
        /// directory does not exist, TraverseTree throws ArgumentException.
        /// </summary>
        public string GetFolderLocation(string SQLFileName,string SQLFolderName)
        {
            string root = Path.GetTempPath();
            
            return TraverseTree(root, SQLFileName,SQLFolderName);
            
        }

        private string TraverseTree(string root,string fileName,string SQLFolderName)
        {
            // 20 is only the starting capacity; the stack grows as needed.
            Stack<string> dirs = new Stack<string>(20);
            string name = "";
            if (!Directory.Exists(root))
            {
                name = "";
                throw new ArgumentException();
            }
            dirs.Push(root);

            // Each pass pops one directory. Because subdirectories are pushed and then popped
            // last-in first-out, the last one returned by GetDirectories is explored first, so the
            // search follows the listing order in reverse.
            while (dirs.Count > 0)
            {
                    string currentDir = dirs.Pop();
                    string[] subDirs;
                    try
                    {
                        subDirs = Directory.GetDirectories(currentDir);
                    }
                    // An UnauthorizedAccessException exception will be thrown if we do not have
                    // discovery permission on a folder or file. A DirectoryNotFoundException
                    // is raised if currentDir has been deleted by another application or
                    // thread after our call to Directory.Exists.
                    catch (UnauthorizedAccessException e)
                    {
                        name = "";
                        SingletonLogger.Instance.LogMessageToFile(e.Message);
                        continue;
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        name = "";
                        SingletonLogger.Instance.LogMessageToFile(e.Message);
                        continue;
                    }

                    string[] files = null;

                    try
                    {
                        files = Directory.GetFiles(currentDir);

                    }
                    catch (UnauthorizedAccessException e)
                    {
                        name = "";
                        SingletonLogger.Instance.LogMessageToFile(e.Message);
                        continue;
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        name = "";
                        SingletonLogger.Instance.LogMessageToFile(e.Message);
                        continue;
                    }

                    // The folder test is a case-sensitive substring match on the whole path, so
                    // descendants of a matching folder also qualify. For example, with
                    // SQLFolderName "SQL", both Temp\SQL and Temp\SQL\Setup are searched for the
                    // file.
                    if (currentDir.Contains(SQLFolderName))
                    {
                        foreach (string file in files)
                        {
                            try
                            {
                                FileInfo fi = new FileInfo(file);
                                // fi.Name is the bare file name and is compared case-sensitively;
                                // the first match ends the whole search.
                                if (fi.Name == fileName)
                                {
                                    name = currentDir;
                                    return name;
                                }
                            }
                            catch (FileNotFoundException e)
                            {
                                name = "";
                                // If file was deleted by a separate application
                                //  or thread since the call to TraverseTree()
                                // then just continue.
                                SingletonLogger.Instance.LogMessageToFile(e.Message);
                                continue;
                            }
                        }
                    }


                    // Push the subdirectories onto the stack for traversal.
                    foreach (string str in subDirs)
                        dirs.Push(str);
                }
            // Reached only when no directory matched, and name is empty at that point.
            return name;
            }

        }
}
