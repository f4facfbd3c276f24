namespace APFWCustomAction
{
	/// <summary>
	/// Interface defining customizable properties of ACT! for Outlook action-configuration
	/// dialog.
	/// </summary>
	interface IACTCustomActionCustomization
	{
		/// <summary>
		/// Requires an unsafe context for callers because it returns a raw sbyte pointer.
		/// </summary>
		unsafe sbyte* ModuleName { get; }
		/// <summary>
		/// The dialog places this control on its own form, so the returned instance must not
		/// already be in use elsewhere.
		/// </summary>
		Act.Outlook.Service.Shared.SelectActDatabaseControl DatabasePicker { get; }
		Act.Outlook.Service.Interfaces.IDatabaseInfo SelectedDatabase { get; }

		// START PROPERTY TEXT STRINGS //
		string dialogText { get; }
		string label1Text { get; }
		string historyPrivateCBText { get; }
		string createContactsText { get; }
		string historyFormatOptionsGroupText { get; }
		string dateTimeSubjectRBText { get; }
		string dateTimeSubjectMessageRBText { get; }
		string asAttachmentRBText { get; }
		string OKButtonText { get; }
		string CancelButtonText { get; }
		string selectActDatabaseControlText { get; }
		// END PROPERTY TEXT STRINGS //
	}
}
