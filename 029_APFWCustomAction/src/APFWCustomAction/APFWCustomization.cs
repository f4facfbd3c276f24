/*
 * Supplies the configuration dialog with its database picker and all of its display text. The
 * picker is created on first access and cached in a field. Every later access renames it, clears
 * its selection and reloads it through DatabaseControlHelper before returning it. SelectedDatabase
 * reads the selection back from that same cached instance. Each text property returns the string
 * loaded for one fixed numeric ID.
 */
namespace APFWCustomAction
{
	/// <summary>
	/// Customization class for this particular flavor of ACT for Outlook.
	/// </summary>
	partial class APFWCustomization : IACTCustomActionCustomization
	{
        /// <summary>
        /// Null until DatabasePicker is first read; that getter and SelectedDatabase share it.
        /// </summary>
        Act.Outlook.Service.Shared.SelectActDatabaseControl selectActDatabaseControl;

		public APFWCustomization()
		{
		}

		public virtual Act.Outlook.Service.Shared.SelectActDatabaseControl DatabasePicker
		{
			get
			{
				if(selectActDatabaseControl == null)
				{
					selectActDatabaseControl = new Act.Outlook.Service.Shared.SelectActDatabaseControl();
				}
				// These resets run on every read, not only on creation, so each read of
				// DatabasePicker drops any database already selected and repopulates the control.
				selectActDatabaseControl.Name = "selectActDatabaseControl";
				selectActDatabaseControl.SelectedItem = null;
				selectActDatabaseControl.TabStop = false;

				Act.Outlook.Service.Web.DatabaseControlHelper.LoadControl(selectActDatabaseControl);
				return selectActDatabaseControl;
			}
		}

		public virtual Act.Outlook.Service.Interfaces.IDatabaseInfo SelectedDatabase
		{
			get
			{
                // Throws NullReferenceException if DatabasePicker has never been read, because
                // only that getter creates the control.
                return selectActDatabaseControl.SelectedItem;
			}
		}

		public virtual string dialogText
		{
			get
			{
				return LoadStringFromID(118);
			}
		}

		public virtual string label1Text
		{
			get
			{
				return LoadStringFromID(115);
			}
		}

		public virtual string historyPrivateCBText
		{
			get
			{
				return LoadStringFromID(119);
			}
		}

		public virtual string createContactsText
		{
			get
			{
				return LoadStringFromID(116);
			}
		}

		public virtual string historyFormatOptionsGroupText
		{
			get
			{
				return LoadStringFromID(114);
			}
		}

		public virtual string dateTimeSubjectRBText
		{
			get
			{
				return LoadStringFromID(113);
			}
		}

		public virtual string dateTimeSubjectMessageRBText
		{
			get
			{
				return LoadStringFromID(112);
			}
		}

		public virtual string asAttachmentRBText
		{
			get
			{
				return LoadStringFromID(111);
			}
		}

		public virtual string OKButtonText
		{
			get
			{
				return LoadStringFromID(109);
			}
		}

		public virtual string CancelButtonText
		{
			get
			{
				return LoadStringFromID(110);
			}
		}

		public virtual string selectActDatabaseControlText
		{
			get
			{
				return LoadStringFromID(117);
			}
		}
	}
}
