/*
 * A dialog for resolving unmatched items: it lists them and lets the user record one as a history
 * entry on a contact. The user either creates a new contact through NewContact or picks existing
 * ones through AttachContacts. Both button handlers read the same set of properties from the
 * selected item at run time and pass them to Histories.CreateHistory.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Act.Framework;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Act.Framework.Contacts;
using Act.Framework.SupplementalFiles;
using Act.Outlook.Service.Desktop;
using Act.Framework.Histories;


namespace Act.Office.Outlook.Addin
{
/// <summary>
/// Interaction logic for ManageUnmatchedDialog.xaml
/// </summary>
 
public partial class ManageUnmatchedDialog : 
		Window
{


	/// <summary>
	/// The framework instance supplied by the caller, used to create histories and passed to the
	/// AttachContacts dialog.
	/// </summary>
	private ActFramework ActFramework { get; set; }


	List<object> unmatchies;
	/// <summary>
	/// Lazily replaces a null list with an empty one, so a null passed to the constructor binds the
	/// list view to an empty list.
	/// </summary>
	public List<object> Unmatchies
	{
		get
		{
			if(unmatchies == null)
			{
				unmatchies = new List<object>();
			}
			return unmatchies;
		}
	}

	public ManageUnmatchedDialog(List<object> unmatched, ActFramework af)
	{

		ActFramework = af;

		unmatchies = unmatched;


            // Must run before the lines below, because the named controls they set are created
            // here.
            InitializeComponent();

            headerBlock.Text = Act_Office_Outlook_Addin.HeaderText;
            selectBlock.Text = Act_Office_Outlook_Addin.SelectText;
            createContactButton.Content = Act_Office_Outlook_Addin.createContactButtonText;
            attachToContactButton.Content = Act_Office_Outlook_Addin.attachText;
            okButton.Content = Act_Office_Outlook_Addin.OKButtonText;

            // Binds the same list instance the caller passed in, so the view shows the caller's
            // items.
            umListView.ItemsSource = Unmatchies;

	}


        private void createContactButton_Click(object sender, 
				RoutedEventArgs e)
        {
            if (umListView.SelectedItems.Count > 0)
            {
                // Only SelectedItem is used, even when several rows are selected; being dynamic,
                // its properties are resolved at run time inside the try below.
                dynamic v = umListView.SelectedItem;
                var nc = new NewContact();
			nc.Display(null, v);
                if (nc.DialogResult == System.Windows.
						Forms.DialogResult.OK &&
					nc.Contact != null)
                {
                            						try
						{
						HistoryType ht = v.HistoryType;
						bool priv = v.MakePrivate;
						DateTime start = v.HistoryDate;
						DateTime end = v.EndDate;
						string sub = v.Subject;
						string de = v.Details;
						Attachment att = v.Attachment;
						// A null attachment selects the CreateHistory overload without an
						// attachment argument.
						if(att == null)
						{
						ActFramework.Histories.CreateHistory(nc.Contact, 
							Guid.Empty, ht, 
							priv, start, end, sub, de);

						}
						else
						{
						ActFramework.Histories.CreateHistory(nc.Contact, 
							Guid.Empty, ht, 
							priv, start, end, sub, de, att);
						}

						}
						catch(Exception)
						{
						}
				}
            }
			else
			{
				MessageBox.Show("Please make a selection", "Act!");
			}


        }

        private void attachToContactButton_Click(object sender, 
				RoutedEventArgs e)
        {
            if (umListView.SelectedItems.
					Count > 0)
            {
                dynamic v = umListView.SelectedItem;
                var ca = new AttachContacts();
                ca.Display(ActFramework, 
					false, null);
                if (ca.DialogResult == System.Windows.Forms.
						DialogResult.OK &&
					ca.Contacts != null && 
					ca.Contacts.Length > 0)
                {

					try
					{
					// When several contacts are chosen, only the first receives the history.
					Contact c = ca.Contacts[0];



						bool priv = v.MakePrivate;
						HistoryType ht = v.HistoryType;
						DateTime start = v.HistoryDate;
						DateTime end = v.EndDate;
						string sub = v.Subject;
						string de = v.Details;
						Attachment att = v.Attachment;
						if(att == null)
						{
						ActFramework.Histories.CreateHistory(c, 
							Guid.Empty, ht, 
							priv, start, end, sub, de);

						}
						else
						{
						ActFramework.Histories.CreateHistory(c, 
							Guid.Empty, ht, 
							priv, start, end, sub, de, att);
						}

					}
					catch(Exception)
					{
					}
                }
            }
			else
			{
				MessageBox.Show("Please make a selection", "Act!");
			}


        }

        private void okButton_Click(object sender, 
					RoutedEventArgs e)
        {
            // Closing is the dialog's only exit path here.
            Close();
        }
}
}
