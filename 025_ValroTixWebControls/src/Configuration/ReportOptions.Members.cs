namespace Configuration
{
	// The named face of ReportOptions that EditRecord uses for a layout entry: the control's name is the title, its
	// column (X) the end index and its row (Y) the start index, as FindColumnId and FindLookupEntryId read them.
	internal partial class ReportOptions
	{
		public string Name { get { return GetTitle(); } }
		public string TargetName { get { return GetTitle(); } set { SetTitle(value); } }
		public int TargetIndex { get { return GetEndIndex(); } set { SetEndIndex(value); } }
		public int TargetOrder { get { return GetStartIndex(); } set { SetStartIndex(value); } }

		/// <summary>The obfuscator's constructor hook: nothing to do here.</summary>
		private static void InitializeInstance(ReportOptions instance)
		{
		}
	}
}
