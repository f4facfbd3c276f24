/*
 * Shows a summary window for items that could not be matched to a contact, and lets the user
 * record one chosen item as a history, either on a newly created contact or on an existing contact
 * picked in a separate dialog. Both buttons read the item's fields at runtime, so any list item
 * exposing those properties works, and the window stays open so further items can be handled until
 * OK closes it.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Act.Framework;
using Act.Framework.Histories;
using Act.Framework.SupplementalFiles;
using Atach = Act.Outlook.Service.Desktop;

namespace Act.Office.Outlook.Addin
{
		public partial class AutoAttachSummaryDialog : System.Windows.Window
		{
			private List<string> _unmatchedItems;
	
			private ActFramework ActFramework { get; set; }
	
			public List<string> UnmatchedItems
			{
				get { return _unmatchedItems; }
				set { _unmatchedItems = value; }
			}
	
			/// <summary>
			/// The framework passed in is kept for the history calls and contact lookup; the labels
			/// and button captions come from localized resource strings once the XAML has been
			/// built.
			/// </summary>
			public AutoAttachSummaryDialog(ActFramework af)
			{
				this.ActFramework = af;
				InitializeComponent();
				this.dialogDescription.Text = Act_Office_Outlook_Addin.AutoAttachDialogDescription;
				this.selectDescription.Text = Act_Office_Outlook_Addin.AutoAttachSelectDescription;
				this.createContactButton.Content = Act_Office_Outlook_Addin.createContactButtonText;
				this.attachToContactButton.Content = Act_Office_Outlook_Addin.attachText;
				this.OKButton.Content = Act_Office_Outlook_Addin.OKButtonText;
			}
	
			private void OKButton_Click(object sender, RoutedEventArgs e)
			{
				this.Close();
			}
	
			private void createContactButton_Click(object sender, RoutedEventArgs e)
			{
				// Creating a contact needs an explicit selection; without one the user gets a
				// prompt and nothing else happens.
				if (this.unmatchedListBox.SelectedItems.Count > 0)
				{
					// With several items selected, SelectedItem gives only the first one, so one
					// history is written per click.
					dynamic historyItem = unmatchedListBox.SelectedItem;
					Atach.NewContact actNewContact = new Atach.NewContact();
					actNewContact.Display(null, historyItem);
					// Only an OK result with a contact filled in leads to a history; cancelling
					// leaves the item untouched.
					if (actNewContact.DialogResult == System.Windows.Forms.DialogResult.OK)
					{
						if (actNewContact.Contact != null)
						{
							try
							{
								HistoryType historyType = historyItem.HistoryType;
								bool makePrivate = historyItem.MakePrivate;
								DateTime historyDate = historyItem.HistoryDate;
								DateTime endDate = historyItem.EndDate;
								string subject = historyItem.Subject;
								string details = historyItem.Details;
								Attachment attachment = historyItem.Attachment;
								// The attachment decides the overload: with no attachment the
								// shorter call is used, otherwise the attachment is passed as the
								// last argument.
								if (attachment == null)
								{
									ActFramework.Histories.CreateHistory(actNewContact.Contact, Guid.Empty, historyType, makePrivate, historyDate, endDate, subject, details);
								}
								else
								{
									ActFramework.Histories.CreateHistory(actNewContact.Contact, Guid.Empty, historyType, makePrivate, historyDate, endDate, subject, details, attachment);
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
				else
                {
					System.Windows.MessageBox.Show("Please make a selection", "Act!");
                }
			}
	
			private void attachToContactButton_Click(object sender, RoutedEventArgs e)
			{
				if (this.unmatchedListBox.Items.Count > 0)
				{
					// Unlike the create button, a missing selection falls back to the first listed
					// item, so this works whenever the list is non-empty.
					dynamic historyItem = this.unmatchedListBox.SelectedItem ?? this.unmatchedListBox.Items[0];
					Atach.AttachContacts actAttachContact = new Atach.AttachContacts();
					actAttachContact.Display(ActFramework, false, null);
					if (actAttachContact.DialogResult == System.Windows.Forms.DialogResult.OK)
					{
						if ((actAttachContact.Contacts != null) && (actAttachContact.Contacts.Length >= 1))
						{
							try
							{
								// The picker may return several contacts, but the history is
								// written only to the first one.
								Act.Framework.Contacts.Contact contact = actAttachContact.Contacts[0];

								bool makePrivate = historyItem.MakePrivate;
								HistoryType historyType = historyItem.HistoryType;
								DateTime historyDate = historyItem.HistoryDate;
								DateTime endDate = historyItem.EndDate;
								string subject = historyItem.Subject;
								string details = historyItem.Details;
								Attachment attachment = historyItem.Attachment;
								if (attachment == null)
								{
									ActFramework.Histories.CreateHistory(contact, Guid.Empty, historyType, makePrivate, historyDate, endDate, subject, details);
								}
								else
								{
									ActFramework.Histories.CreateHistory(contact, Guid.Empty, historyType, makePrivate, historyDate, endDate, subject, details, attachment);
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
	}
}
