using System;
using System.Collections;

using Prereq;

namespace Prereq
{
    /// <summary>
    /// Task base class.  The xml prereq config file will call these methods and also has the ability
    /// to read and pass information to the ExecuteTask method via the hashtable Parameters.
    /// </summary>
    public abstract class PrereqTask
    {        
        //Public Properties
        public Hashtable Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public int Ordinal
        {
            get { return _Ordinal; }
            set { _Ordinal = value; }
        }

        public Guid TaskID
        {
            get { return _TaskID; }
            set { _TaskID = value; }
        }

        public string HostAssembly
        {
            get { return _HostAssembly; }
            set { _HostAssembly = value; }
        }

        public string TypeName
        {
            get { return _TypeName; }
            set { _TypeName = value; }
        }

        /// <summary>
        /// Filled by Prereq with global parameters first, then the task's XML child elements,
        /// before ExecuteTask runs.
        /// </summary>
        private Hashtable _Parameters;			                
        private string _Name = "";
        private string _Description = "";
        private int _Ordinal;
        private Guid _TaskID = Guid.NewGuid();
        private string _HostAssembly = "";
        private string _TypeName = "";
        public PrereqTask()
        {			
            this._Parameters = new Hashtable();
        }

        //This is the method that the individual tasks will have to implement.
        //That includes all parameters that the task need to run.
        public abstract bool ExecuteTask();
    }

}
