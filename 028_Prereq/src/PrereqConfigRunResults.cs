/*
 * Holds one run's outcome: a success flag, accumulated output text and the list of failed task
 * names that RunConfig appends to.
 */
using System.Collections;

using Prereq;

namespace Prereq
{
	/// <summary>
	/// Stores information about the last run of the prereq xml config file.
	/// </summary>
	public class PrereqConfigRunResults
	{
		private bool _Success;
		private string _Output = "";
		private ArrayList _FailedTaskNames = new ArrayList();

		public PrereqConfigRunResults()
		{} 

		/// <summary>
		/// The name is always added, even when empty, so Run's error results carry one "" entry in
		/// FailedTaskNames.
		/// </summary>
		public PrereqConfigRunResults(bool Success, string Output, string FailedTaskName)
		{
			this._Output = Output;
			this._FailedTaskNames.Add(FailedTaskName);
			this._Success = Success;
		}
        
		public string Output
		{
			get { return this._Output; }
			set { this._Output = value; }
		}

		public bool Success
		{
			get { return _Success; }
			set { _Success = value; }
		}

		public ArrayList FailedTaskNames
		{
			get { return _FailedTaskNames; }
			set { _FailedTaskNames = value; }
		}
	}
}
