/*
 * Runs a list of check tasks described by an XML config. Run finds a Plugins folder under the
 * current directory and loads the config, repairing stray '&' and '<' characters in the file when
 * it fails to parse. It then collects the PrereqGlobalParam name/value pairs, loads the plugin
 * DLLs and registers every attributed task type, and finally RunConfig executes each PrereqTask
 * node in document order. _TaskList is filled by LoadLocalAssemblies and read by
 * CreateTaskInstance, so registration must come before any task is created. Each task gets the
 * global parameters plus its own child elements, reports progress to the owning form when there is
 * one, and its failures are gathered into a PrereqConfigRunResults.
 */
using System;
using System.Collections;
using System.Xml;
using System.Reflection;
using System.IO;

namespace Prereq
{
	/// <summary>
	/// Runs the prerequisite tasks listed in an xml config file.
	/// </summary>
	class Prereq	
	{		
		/// <summary>
		/// Registered task descriptors keyed by the bare type name; filled by LoadLocalAssemblies
		/// and searched by CreateTaskInstance.
		/// </summary>
		private Hashtable _TaskList;
		/// <summary>
		/// Copied into every task before it runs; seeded with outputFile in the constructor and
		/// extended from PrereqGlobalParam nodes in Run. Keys must be unique, because both this
		/// table and each task's table are filled with Add.
		/// </summary>
		private Hashtable _GlobalParams;
		private string _PluginDir = "";
		private string _ConfigPath = "";
		/// <summary>
		/// Accumulated error text that only grows; each failure in RunConfig appends all of it to
		/// the result output.
		/// </summary>
		private string _Output = "";
		private bool _FailOnError = true;
		private string _OutputFile = "";
		/// <summary>
		/// Stays null when no form is passed, and every UI update checks for that, so the class can
		/// run without a window.
		/// </summary>
		private PrereqForm _Parent;

        public string _title = "";
        public Prereq(string ConfigFile, bool FailOnError, string OutputFile, PrereqForm Parent)
		{
            SingletonLogger.Instance.LogMessageToFile("Entering Prereq object constructor.");

			// Application.Exit does not stop this constructor, so the fields below are still set
			// when the file is missing.
			if (!File.Exists(ConfigFile))
			{
                System.Windows.Forms.MessageBox.Show(Strings.Z_ConfigFilenotFound + ConfigFile);
                SingletonLogger.Instance.LogMessageToFile("Specified config file not found.");

                System.Windows.Forms.Application.Exit();
			}

            if (Parent != null)
            {
                _Parent = Parent;
            }

			this._ConfigPath = ConfigFile;
			this._OutputFile = OutputFile;

			// Same effect as copying the flag: the default is true and only a false argument
			// changes it.
			if (!FailOnError)
			{
				this._FailOnError = false;
			}             

            SingletonLogger.Instance.LogMessageToFile("Creating _TaskList...");
			_TaskList = new Hashtable();

			_GlobalParams = new Hashtable();
			_GlobalParams.Add("outputFile", OutputFile);
		}

		public PrereqConfigRunResults Run()
		{
            SingletonLogger.Instance.LogMessageToFile("Entering PrereqConfigRunResults Run...");
            // The plugin folder is resolved against the process's current directory, not the
            // config file's location.
            _PluginDir = Path.Combine(Environment.CurrentDirectory, "Plugins");

            if (!Directory.Exists(_PluginDir))
            {
                System.Windows.Forms.MessageBox.Show("Plugin directory not found at: " + _PluginDir);
                return new PrereqConfigRunResults(false,
                    "Plugin directory not found at: " + _PluginDir, "");
            }

            XmlDocument xConfig;

            // LoadXMLDoc may rewrite the config file on disk to make it parse; RunConfig loads the
            // same path again and so reads the repaired file.
            xConfig = LoadXMLDoc(_ConfigPath);

            foreach (XmlNode n in xConfig.DocumentElement.SelectNodes("descendant::PrereqGlobalParam"))
            {
                // Attribute names are case sensitive: Name and lowercase value. A repeated global
                // name, or one equal to outputFile, makes Add throw out of Run.
                _GlobalParams.Add(n.Attributes["Name"].Value, n.Attributes["value"].Value);                
            }
            // Convert.ToString turns a missing MessageTitle (null) into an empty string.
            _title = Convert.ToString(_GlobalParams["MessageTitle"]);
            // Must come before RunConfig, which can only create tasks that this call put into
            // _TaskList.
            this.LoadLocalAssemblies();

            return this.RunConfig();
		}

        private void ReplaceSpecialChars(string filepath, long linenumber)
        {
            StreamReader myreader;
            String line;
            string newval = " ";

            // The backup path is fixed, so each call overwrites the previous backup.
            string temppath = Environment.GetEnvironmentVariable("WINDIR") + "\\Temp\\temp.txt";

            //backup the file in windows\temp folder as we may have to revert it
            try
            {
                File.Copy(filepath, temppath, true);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                throw;
            }
            //lets us write to our file
            System.IO.StreamWriter myfile = new StreamWriter(filepath);
            myfile.AutoFlush = true;
            //lets us read from the other file
            myreader = new StreamReader(temppath);

            int i;
            // Copies the lines before the failing one unchanged.
            for (i = 0; i < linenumber - 1; i++)
            {
                line = myreader.ReadLine();
                myfile.WriteLine(line);//write to temp the good one
            }

            line = myreader.ReadLine();
            // Only the first '&' on the line that does not start an entity is escaped, or else the
            // first '<' after column 0; one character per call.
            int index = FindBareAmpersand(line);
            if (index >= 0)
            {
                newval = "&amp;";
            }
            else
            {
                // The search starts at index 1, so a '<' in column 0, which opens the line's
                // element, is never escaped.
                index = line.IndexOf("<", 1);
                if (index > 0)
                {
                    newval = "&lt;";
                }
            }
            if (index < 0)
            {
                myreader.Close();
                myfile.Close();
                File.Copy(temppath, filepath, true);
                throw new XmlException("No character to replace on line " + linenumber + " of " + filepath);
            }
            // Replaces exactly one character; for "a & b" with index 2 the line becomes "a &amp;
            // b".
            line = line.Substring(0, index) + newval + line.Substring(index + 1);
            myfile.WriteLine(line);

            line = myreader.ReadToEnd();
            // WriteLine adds a line break after the remaining text, so the rewritten file ends
            // with one extra newline.
            myfile.WriteLine(line);
            myreader.Close();
            myreader = null;
            myfile.Flush();
            myfile.Close();
            myfile = null;

        }
		
        /// <summary>
        /// Returns the index of the first '&amp;' that does not start a recognised entity, or -1.
        /// The entity name is the text up to the next ';' anywhere later on the line. In "x
        /// &amp;amp; y &amp; z" the '&amp;' at 2 has name "amp" and is skipped; the one at 10 has
        /// no ';' after it, so its name is empty and 10 is returned. Numeric references such as
        /// "&amp;#38;" pass by their leading '#'.
        /// </summary>
        private static int FindBareAmpersand(string line)
        {
            int index = line.IndexOf('&');
            while (index >= 0)
            {
                int semi = line.IndexOf(';', index);
                string name = semi > index ? line.Substring(index + 1, semi - index - 1) : "";
                if (name != "amp" && name != "lt" && name != "gt" && name != "quot" && name != "apos"
                    && !(name.Length > 1 && name[0] == '#'))
                {
                    return index;
                }
                index = line.IndexOf('&', index + 1);
            }
            return -1;
        }

		/// <summary>
		/// On a parse error, patches the reported line and retries by recursion, one character per
		/// attempt. Recursion ends when the file parses or when ReplaceSpecialChars throws; that
		/// exception leaves the catch block and travels up through every caller. Errors other than
		/// XmlException are not caught here.
		/// </summary>
		public XmlDocument LoadXMLDoc(string filepath)
		{
            XmlDocument doc;
			try
			{
				 doc = new XmlDocument();
				doc.Load(filepath);
			}
			catch ( XmlException ex )
			{
					long linenumber = ex.LineNumber;
					ReplaceSpecialChars(filepath,linenumber);
					doc = LoadXMLDoc(filepath);
			}
			return doc;
		}
  
		public string Output
		{
			get {return _Output;}
		}

		/// <summary>
		/// Executes the tasks in document order and returns the collected outcome. A task that
		/// cannot be created, or whose creation or execution throws, stops the run when
		/// _FailOnError is set. A task that returns false stops it only when _FailOnError is set
		/// and its Severity child is "1". Any exception outside the per-task handling, including a
		/// config load error, yields a failed result with the accumulated output.
		/// </summary>
		public PrereqConfigRunResults RunConfig()
		{
            SingletonLogger.Instance.LogMessageToFile("Entering PrereqConfigRunResults RunConfig");
			PrereqConfigRunResults Result = new PrereqConfigRunResults();
			Result.Success = true;

			try 
			{
                SingletonLogger.Instance.LogMessageToFile("Loading config: " + _ConfigPath);
                XmlDocument xConfig = new XmlDocument();
				xConfig.Load(this._ConfigPath);

				XmlNodeList xTasks = xConfig.DocumentElement.SelectNodes("descendant::PrereqTask");
                SingletonLogger.Instance.LogMessageToFile("Config loaded.");

			        // Progress step per task: with 3 tasks each adds 33, ending at 99. With no
			        // PrereqTask nodes the division throws and the outer catch returns a failed
			        // result.
			        int i = 100/xTasks.Count;
				foreach (XmlNode n in xTasks)
				{
                    SingletonLogger.Instance.LogMessageToFile("Processing node1: " + n.ToString());

					string AssemblyName = n.Attributes["HostAssembly"].Value;
					string TypeName = n.Attributes["TypeName"].Value;
					string Severity = "";
                    // Severity stays empty when the task has no Severity child, and then a false
                    // result never stops the run.
                    foreach (XmlNode n1 in n.ChildNodes)
                    {
                        SingletonLogger.Instance.LogMessageToFile("Processing node2: " + n1.ToString());
                        if (n1.Name == "Severity")
                        {
                            Severity = n1.InnerText;
                        }
                    }

					// Every child node becomes a parameter, Severity included.
					XmlNodeList xParameters = n.ChildNodes;
                    SingletonLogger.Instance.LogMessageToFile("Parameters: " + n.ChildNodes);
		
					try
					{
                        SingletonLogger.Instance.LogMessageToFile("host: " + AssemblyName);
                        SingletonLogger.Instance.LogMessageToFile("type: " + TypeName);
                        // Looks up TypeName among the registered types; HostAssembly is used only
                        // to load the assembly.
                        PrereqTask xTask = this.CreateTaskInstance(AssemblyName,TypeName);

						if (xTask == null)
						{
                            SingletonLogger.Instance.LogMessageToFile("Task not found: " + AssemblyName + " - " + TypeName);
							this._Output += "\r\nTask not found: " + AssemblyName + " - " + TypeName;
							Result.Success = false;
							Result.Output += this._Output;
							// Failures are named by TypeName here, by the task's Name after
							// execution, and by "assembly type" in the catch below.
							Result.FailedTaskNames.Add(TypeName);
							if (_FailOnError)
							{
                                SingletonLogger.Instance.LogMessageToFile("Failed on CreateTaskInstance");
								return Result;
							}
						}
						else
						{
                            SingletonLogger.Instance.LogMessageToFile("Adding parameters to task...");
							// Globals go in first; a task child element with the same name as a
							// global makes Add throw, which the catch below records as a failed
							// task.
							foreach (string key in this._GlobalParams.Keys)
							{
								xTask.Parameters.Add(key, this._GlobalParams[key]);							
							}

							//Get the parameters from the config xml and add them to the task
							foreach (XmlNode n2 in xParameters)
							{
								// An empty element or a comment node has no FirstChild, so this
								// throws and the task is counted as failed without being run.
								xTask.Parameters.Add(n2.Name, n2.FirstChild.Value);

							}

                            if (_Parent != null)
                            {
                                this._Parent.UpdateUI("Running check: " + xTask.Name + "...");
                            }

                            SingletonLogger.Instance.LogMessageToFile("Executing Task...");
                            bool xTaskSuccess = xTask.ExecuteTask();
                            SingletonLogger.Instance.LogMessageToFile("After Executing Task...");

                            if (_Parent != null)
                            {
                                // Advanced only after a task was created and executed, so skipped
                                // tasks leave the bar short of its total.
                                this._Parent.UpdateProgressBar(i);
                            }
							if (!xTaskSuccess)
							{
                                SingletonLogger.Instance.LogMessageToFile("Task failed...");
								Result.Success = false;
								// _Output is never cleared, so each later failure appends all
								// earlier output again.
								Result.Output += this._Output;
								Result.FailedTaskNames.Add(xTask.Name);

                                if (_FailOnError && Severity == "1")
                                {
                                    SingletonLogger.Instance.LogMessageToFile("Sev 1, returning results...");
                                    return Result;
                                }
							}
						}
					}
					catch (Exception ex) 
					{
                        SingletonLogger.Instance.LogMessageToFile("Exception in task creation: " + ex.ToString());
						this._Output += ex.ToString() + "\r\n";
						// The failure is recorded either way; with FailOnError off the run
						// continues with the next task.
						Result.Success = false;
						Result.Output += this._Output + "\r\n" + ex.ToString();							
						Result.FailedTaskNames.Add(AssemblyName + " " + TypeName);
						if (_FailOnError)
						{
							return Result;
						}
					}
				}
			}
			catch (Exception ex)
			{
                SingletonLogger.Instance.LogMessageToFile("Exception in RunConfig: " + ex.ToString());
				this._Output += "\r\n" + ex.ToString();
                return new PrereqConfigRunResults(false, _Output, "");
			}
			return Result;
		}
        
		/// <summary>
		/// Loads every DLL in the plugin folder into the application domain. It then scans all
		/// loaded assemblies for types that carry PrereqTaskAttribute and have a public
		/// parameterless constructor, registering each under its bare type name. An exception while
		/// loading a DLL reaches the outer catch and ends the whole call, so later DLLs and the
		/// scan are skipped.
		/// </summary>
		public void LoadLocalAssemblies()
		{			
            SingletonLogger.Instance.LogMessageToFile("In LoadLocalAssemblies...");
			try
			{
				//Load our plugin directory dlls
				if (Directory.Exists(_PluginDir))
				{
                    SingletonLogger.Instance.LogMessageToFile("Searching for plugin dlls in: " + _PluginDir);
					string [] arrFileNames = Directory.GetFiles(_PluginDir, "*.dll");

					foreach (string strFileName in arrFileNames)
					{
                        SingletonLogger.Instance.LogMessageToFile("Loading plugin dll: " + strFileName);
						// The returned assembly is not kept; loading it is enough for it to appear
						// in GetAssemblies below.
						Assembly xAssm = Assembly.LoadFrom(strFileName);
					}
				}

				AssemblyName xAssemblyName;

				//Get a list of the loaded assemblies
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) 
				{
                    SingletonLogger.Instance.LogMessageToFile("Processing Assembly: " + a.ToString());
					xAssemblyName = a.GetName();

					//Enumerate all types
					foreach (Type t in GetLoadableTypes(a)) 
					{
						//Enumerate attributes of the type
						try
						{
							// With false, the attribute must be declared on the type itself; one
							// on a base class does not count.
							object[] objArrReadyStateAttr = t.GetCustomAttributes(typeof(PrereqTaskAttribute), false);				
							if (null !=  objArrReadyStateAttr && objArrReadyStateAttr.Length > 0) 
							{
                                //Make sure the class has a parameterless constructor
                                if (t.GetConstructor(Type.EmptyTypes) == null)
                                {
                                    continue;
                                }
                                //Cast to the attribute type
								PrereqTaskAttribute objAttrTask = (PrereqTaskAttribute)objArrReadyStateAttr[0];
                                SingletonLogger.Instance.LogMessageToFile("New task name: " + xAssemblyName.Name);
                                SingletonLogger.Instance.LogMessageToFile("New task type name: " + t.Name.ToString());
                                SingletonLogger.Instance.LogMessageToFile("New task description: " + objAttrTask.TaskDescription);
								AvailableTask xTask = new AvailableTask(xAssemblyName.Name, t.Name.ToString(), objAttrTask.TaskDescription);
                                SingletonLogger.Instance.LogMessageToFile("Adding task to _TaskList: " + xTask.ToString());
								// A second type with the same bare name, even from another
								// assembly, makes Add throw; the catch logs it and the first
								// registration is kept.
								_TaskList.Add(t.Name.ToString(), xTask);
							}
						}
						catch (Exception ex) 
						{
                            SingletonLogger.Instance.LogMessageToFile("Exception processing plugin dll for tasks: " + ex.ToString());
						}
					}					
				}	
			}
			catch (Exception ex)
			{
                SingletonLogger.Instance.LogMessageToFile("Exception loading plugin dll: " + ex.ToString());
			}
		}

        /// <summary>
        /// Returns an assembly's types, or as many as could be loaded. ReflectionTypeLoadException
        /// carries the loadable types with nulls for the failed ones, and the nulls are dropped.
        /// Any other error is logged and yields an empty array.
        /// </summary>
        private static Type[] GetLoadableTypes(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                ArrayList loaded = new ArrayList();
                foreach (Type t in ex.Types)
                {
                    if (t != null)
                    {
                        loaded.Add(t);
                    }
                }
                return (Type[])loaded.ToArray(typeof(Type));
            }
            catch (Exception ex)
            {
                SingletonLogger.Instance.LogMessageToFile("Exception listing types of " + a.ToString() + ": " + ex.ToString());
                return new Type[0];
            }
        }

        /// <summary>
        /// Loads the types of all loaded assemblies that carry the task attribute
        /// </summary>
        /// <returns>An array of task types followed by the PrereqTask base type</returns>
        public Type [] GetSerializableTypesArray()
        {
            // If an exception escapes before the array is rebuilt, the caller receives this
            // one-element array holding null.
            Type [] objTask = new Type[1];
            try
            {
                //Get a list of the loaded task types 
                ArrayList objArrTasks = new ArrayList();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    AssemblyName xAssemblyName = a.GetName();
                                        
                    //Enumerate all the tasks
                    foreach (Type t in GetLoadableTypes(a))
                    {
                        //Enumerate attributes of the task
                        try
                        {
                            object[] objArrTaskAttr = t.GetCustomAttributes(typeof(PrereqTaskAttribute), false);				
                            if (null !=  objArrTaskAttr && objArrTaskAttr.Length > 0) 
                            {
                                // Unlike LoadLocalAssemblies, no constructor check is made here,
                                // so attributed types without a parameterless constructor are
                                // included.
                                objArrTasks.Add(t);
                            }
                        }
                        catch (Exception ex) 
                        {
                            this._Output += ex.ToString() + "\r\n";
                        }
                    }					
                }
                
                objTask = new Type[objArrTasks.Count+1];
                objArrTasks.CopyTo(0,(Array)objTask,0,objArrTasks.Count);
                objTask[objArrTasks.Count] = typeof(PrereqTask);
            }

            catch(Exception ex)
            {
                this._Output += ex.ToString() + "\r\n";
            }
            return objTask;
        }

        /// <summary>
        /// Creates an instance of the given task found in an assemmbly with the given name.
        /// </summary>
        /// <param name="AssemblyName">The strong name of the assemmbly to search for the given task</param>
        /// <param name="TypeName">The name of the task to create an instance of from the given assembly.</param>
        /// <returns>A container holding a reference to the created task instance.</returns>
        public PrereqTask CreateTaskInstance(string AssemblyName, string TypeName)
        {
            // Type names are matched exactly and case-sensitively against the _TaskList keys; a
            // name that was never registered falls through and returns null.
            SingletonLogger.Instance.LogMessageToFile("Inside node CreateTaskInstance...");
            try
            {
                object xTask = new object();
                SingletonLogger.Instance.LogMessageToFile("xTask object created...");

                bool bFound = false;

                SingletonLogger.Instance.LogMessageToFile("Variable declarations complete.");

                SingletonLogger.Instance.LogMessageToFile("_TaskList: " + _TaskList.Values.ToString());
                SingletonLogger.Instance.LogMessageToFile("_TaskList.Keys: " + _TaskList.Keys.Count);

                foreach(object o in this._TaskList.Keys)
                {
                    SingletonLogger.Instance.LogMessageToFile("Processing object o: " + o.ToString());
                    if(o.ToString() == TypeName)
                    {
                        bFound = true;
                    }
                    if(bFound)
                    {
                        try
                        {
                            // HostAssembly is taken as an assembly name. The full type name is
                            // built as that name plus "." plus TypeName, so the task class must
                            // sit in a namespace named like its assembly.
                            Assembly assm = Assembly.Load(AssemblyName);
                    
                            SingletonLogger.Instance.LogMessageToFile("assm created...");
                            xTask = assm.CreateInstance(AssemblyName + "." + TypeName);

                            SingletonLogger.Instance.LogMessageToFile("xTask assigned...");					        
                            // CreateInstance gives null when no such type exists, and the cast
                            // then yields null; a type that is not a PrereqTask makes the cast
                            // throw, which also returns null.
                            PrereqTask t = (PrereqTask)xTask;

                            SingletonLogger.Instance.LogMessageToFile("xTask cast to PrereqTask...");
                            return t;
                        }
                        catch (Exception ex)
                        {
                            SingletonLogger.Instance.LogMessageToFile("CreateTaskInstance Assembly.Load exception: " + ex.ToString());
                            return null;
                        }
                    }
                    SingletonLogger.Instance.LogMessageToFile("Type name doesn't match.");
                }
            }
            catch (Exception ex)
            {
                SingletonLogger.Instance.LogMessageToFile("CreateTaskInstance exception: " + ex.ToString());
                this._Output += ex.ToString() + "\r\n";
            }
            SingletonLogger.Instance.LogMessageToFile("Returning null...");
            return null;
        } 
	}

	/// <summary>
	/// Describes a registered task by simple assembly name, type name and the description from its
	/// attribute.
	/// </summary>
	public class AvailableTask
	{
        public AvailableTask(string AssemblyName, string TypeName, string Desc)
        { 
            this._AssemblyName = AssemblyName;
            this._TypeName = TypeName;
            this._Description = Desc;
        }

        public string AssemblyName
        {
            get { return this._AssemblyName; }
            set { this._AssemblyName = value; }
        }

        public string Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }

        public string TypeName
        {
            get { return this._TypeName; }
            set { this._TypeName = value; }
        }

        private string _AssemblyName = "";
        private string _TypeName = "";
        private string _Description = "";
	}

    /// <summary>
    /// The message is kept only in Msg and is not passed to the Exception base, so Message returns
    /// the default text.
    /// </summary>
    public class CustomException : Exception
    {
        public CustomException(string Msg)
        {
            this._Msg = Msg;
        }

        public string Msg
        {
            get
            {
                return _Msg;
            }
            set
            {
                _Msg = value;
            }
        }

        private string _Msg = "";
    }
}
