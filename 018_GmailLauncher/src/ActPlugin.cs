using System;
using System.Collections.Generic;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GmailLauncher.Enums;
using GmailLauncher.Localization;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;
using Act.UI;
using Act.UI.Core;
using Act.UI.PickList;

namespace GmailLauncher
{
    /// <summary>
    /// Act! plugin that adds a Gmail compose button beside the e-mail
    /// fields on the Company and Contact screens.
    /// </summary>
    public class ActPlugin : IPlugin
    {
        #region | Properties |

        /// <summary>
        /// The field data type of the bound fields that get a button.
        /// </summary>
        private const FieldDataType EmailFieldDataType = FieldDataType.Email;

        /// <summary>
        /// The ID of the Email Sent history type.
        /// </summary>
        private const int EmailSentHistoryTypeId = 16;

        /// <summary>
        /// The Act! application object.
        /// </summary>
        internal ActApplication Application;

        /// <summary>
        /// The ActFramework controller.
        /// </summary>
        internal ActFramework Framework;

        /// <summary>
        /// The contact field descriptor dictionary.
        /// Combines the Display name (key) with the Alias (value)
        /// for quick reference</summary>
        internal Dictionary<string, string> FieldAliases;

        /// <summary>
        /// The contact field descriptor names.
        /// This list is sorted by display name for presentation.
        /// </summary>
        internal List<string> FieldNames;

        /// <summary>
        /// The display name of the contact field whose column is the key column.
        /// </summary>
        internal string PrimaryKeyName;

        /// <summary>
        /// Captures the buttons we've added to the PickList controls
        /// on the Company and Contact screens.
        /// </summary>
        private List<Button> pickListButtons;

        /// <summary>
        /// The e-mail bound PickList controls found on the current screen.
        /// </summary>
        private List<IExtendedMutableEntityFieldBoundControl> boundControls;

        /// <summary>
        /// The tool tip used with the buttons added to the PickList controls.
        /// </summary>
        private readonly ToolTip pickListButtonToolTip;

        /// <summary>
        /// The control the buttons were last added to.
        /// </summary>
        private Control _control;

        /// <summary>
        /// The view the buttons were last added to.
        /// </summary>
        private ActView gmailForm;

        #endregion

        #region | Construtors  |

        /// <summary>
        /// Initializes a new instance of the plugin.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ActPlugin()
        {
            // One tool tip is shared by every button this plugin adds. SetToolTip only registers
            // each button with it, so no per-button tool tip object is created.
            pickListButtonToolTip = new ToolTip();
        }

        #endregion

        #region | Methods |

        /// <summary>
        /// Fires when the Mod is loaded into the Act! framework for the
        /// first time per user session.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnLoad(ActApplication actAPP)
        {
            Application = actAPP;

            Framework = Application.ActFramework;

            // The handlers are attached once per load. OnUnLoad never detaches them, so they stay
            // subscribed for the life of the application object.
            Application.AfterLogon += new EventHandler(this.ActApplication_AfterLogon);
            Application.BeforeLogoff += new EventHandler(this.ActApplication_BeforeLogoff);
            Application.ViewLoaded += new ViewEventHandler(this.ActApplication_ViewLoaded);
            Application.ViewUnloaded += new ViewEventHandler(this.ActApplication_ViewUnloaded);
        }

        /// <summary>
        /// Fires when the Mod is unloaded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnUnLoad()
        {
        }

        #endregion

        #region | Events |

        /// <summary>
        /// Fires after the user logs on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActApplication_AfterLogon(object sender, EventArgs e)
        {
        }

        #endregion

        #region | Plugin Control |

        /// <summary>
        /// Builds lists of available contact fields.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetFieldDescriptors()
        {
            FieldAliases = new Dictionary<string, string>();
            FieldNames = new List<string>();

            var contactFieldDescriptors = Framework.Contacts.GetContactFieldDescriptors();

            for (var hstart = 0; hstart < contactFieldDescriptors.Length; hstart++)
            {
                var fd = contactFieldDescriptors[hstart];

                // Fields with no alias or that are read-only are left out of both collections, so
                // they can never be picked.
                if (fd.Alias == null || fd.IsReadOnly)
                {
                    continue;
                }

                // Dictionary.Add throws on a repeated key. Two writable fields with the same
                // display name would therefore stop the whole build.
                FieldAliases.Add(fd.DisplayName, fd.Alias);
                FieldNames.Add(fd.DisplayName);

                // If no column matches, PrimaryKeyName keeps whatever value it already had,
                // possibly null. If several match, the last one wins.
                if (fd.ColumnName == LookupString(0))
                {
                    PrimaryKeyName = fd.DisplayName;
                }
            }

            // Only the name list is sorted. FieldAliases keeps descriptor order, so look up
            // aliases by key rather than by position.
            FieldNames.Sort();
        }

        /// <summary>
        /// The name that appears on the title bar of the plugins control
        /// dialog box.
        /// </summary>
        public string ProductName => LookupString(32);

        /// <summary>
        /// Fires after a view has been unloaded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActApplication_ViewUnloaded(object sender, ViewEventArgs e)
        {
            var commandBars = (CommandBar[])((IView)e.View).GetCommandBarCollection();
            // Views without command bars are ignored before any type check, so no buttons are
            // touched for them.
            if (commandBars == null || commandBars.Length < 1)
            {
                return;
            }

            var commandBar = commandBars[0];
            _ = Application.Explorer.CommandBarCollection[commandBar.Name];

            var viewType = e.View.GetType().FullName;
            // The view is matched on its full runtime type name, so a derived view type will not
            // match.
            if (viewType == LookupString(50))
            {
                RemovePickListButtons();
            }
            else if (viewType == LookupString(134))
            {
                RemovePickListButtons();
            }
            else if (viewType == LookupString(212))
            {
                AddButtonToForm(Application, ActView.Group, false);
            }
            else if (viewType == LookupString(286))
            {
                AddButtonToForm(Application, ActView.Opportunity, false);
            }
        }

        #endregion

        #region | Form Control |

        /// <summary>
        /// Fires before the user logs off.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActApplication_BeforeLogoff(object sender, EventArgs e)
        {
        }

        #endregion

        #region | Methods |

        /// <summary>
        /// Fires after a view has been loaded
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActApplication_ViewLoaded(object sender, ViewEventArgs e)
        {
            // Same guard as the unload handler: a view with no command bars gets no buttons.
            var commandBars = (CommandBar[])((IView)e.View).GetCommandBarCollection();
            if (commandBars == null || commandBars.Length < 1)
            {
                return;
            }

            var commandBar = commandBars[0];
            _ = Application.Explorer.CommandBarCollection[commandBar.Name];

            var viewType = e.View.GetType().FullName;
            // Only the first matching branch runs. Group and opportunity views reach
            // AddButtonToForm but return there without adding anything.
            if (viewType == LookupString(50))
            {
                AddButtonToForm(Application, ActView.Company, false);
            }
            else if (viewType == LookupString(134))
            {
                AddButtonToForm(Application, ActView.Contact, false);
            }
            else if (viewType == LookupString(212))
            {
                AddButtonToForm(Application, ActView.Group, false);
            }
            else if (viewType == LookupString(286))
            {
                AddButtonToForm(Application, ActView.Opportunity, false);
            }
        }

        /// <summary>
        /// Adds the buttons to the e-mail PickList controls on forms.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="actView">The act view.</param>
        /// <param name="sizeToFit">Not used.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddButtonToForm(Control control, ActView actView, bool sizeToFit)
        {
            Type type = null;

            // These are recorded before the view check, so they hold the last call's values even
            // when no buttons are added.
            _control = control;
            gmailForm = actView;

            switch (actView)
            {
                case ActView.Group:
                case ActView.Opportunity:
                    // Group and opportunity screens get no button. Returning here also leaves
                    // boundControls and pickListButtons as they were from the previous call.
                    return;
                case ActView.Company:
                    type = typeof(CompanyPickListControl);
                    break;
                case ActView.Contact:
                    type = typeof(NuPicklistControl);
                    break;
            }

            // The list is rebuilt on every call, so it only ever holds the e-mail controls found
            // by this pass.
            boundControls = new List<IExtendedMutableEntityFieldBoundControl>();

            // GetAll matches the exact type only. Subclasses of the pick-list control are not
            // found.
            var pickList = GetAll(control, type);
            if (pickList.Count > 0)
            {
                foreach (Control c in pickList)
                {
                    var boundControl = (IExtendedMutableEntityFieldBoundControl)c;
                    if (boundControl == null || boundControl.FieldDescriptor == null)
                    {
                        continue;
                    }

                    // Only fields of the e-mail data type get a button. The cast assumes every
                    // descriptor here is a DBFieldDescriptor.
                    if (((DBFieldDescriptor)boundControl.FieldDescriptor).ACTFieldType != EmailFieldDataType)
                    {
                        continue;
                    }

                    boundControls.Add(boundControl);
                }
            }

            // With no e-mail fields, pickListButtons keeps the buttons from the previous screen.
            if (boundControls.Count <= 0)
            {
                return;
            }

            // A new list is created per pass, so BringToFront below touches only buttons added in
            // this pass.
            RemovePickListButtons();
            pickListButtons = new List<Button>();

            foreach (var boundControl in boundControls)
            {
                var val = (BasePickListControl)boundControl;
                var ctrlParent = val.Parent;

                ctrlParent.SuspendLayout();

                var biggerButton = new Button();
                // Ticks are appended so that buttons added to the same parent in one pass usually
                // get distinct names.
                biggerButton.Name = LookupString(378) + DateTime.Now.Ticks.ToString();
                // The height is clamped to 16–22 px. For example, a 30 px control gives 28, which
                // becomes 22; a 12 px control gives 10, which becomes 16.
                var buttonSize = Math.Min(22, Math.Max(16, val.Height - 2));
                biggerButton.Size = new System.Drawing.Size(buttonSize, buttonSize);
                biggerButton.BackgroundImage = Properties.Resources.GetImageBitmap();
                biggerButton.BackgroundImageLayout = ImageLayout.Zoom;
                // The button sits 1 px inside the control's right edge and is centred vertically.
                // For example, Right 200, Top 10, Height 30 and a 22 px button give (177, 14).
                biggerButton.Location = new System.Drawing.Point(val.Right - biggerButton.Width - 1, val.Top + (val.Height - biggerButton.Height) / 2);
                // The click handler reads the pick-list control back from Tag. Anything else
                // stored here breaks the cast in pickListButton_Click.
                biggerButton.Tag = val;
                // The button is kept out of the tab order, so keyboard focus moves between fields
                // as before.
                biggerButton.TabStop = false;
                biggerButton.Cursor = Cursors.Hand;
                // The button takes the field's background colour with a flat, borderless style, so
                // only the image shows over the field.
                biggerButton.BackColor = val.BackColor;
                biggerButton.UseVisualStyleBackColor = false;
                biggerButton.FlatAppearance.BorderSize = 0;
                biggerButton.FlatStyle = FlatStyle.Flat;

                biggerButton.Click += new EventHandler(this.pickListButton_Click);

                pickListButtonToolTip.SetToolTip(biggerButton, LocalizedStrings.GmailButtonToolTip);

                // The button goes on the field's parent rather than on the field itself, so its
                // location is in the parent's coordinates, like val.Right and val.Top.
                ctrlParent.Controls.Add(biggerButton);
                ctrlParent.ResumeLayout();

                pickListButtons.Add(biggerButton);

                ctrlParent.ResumeLayout();
            }

            // The buttons are added after the fields, and z-order would otherwise let the field
            // cover them. They are raised last so they draw on top.
            foreach (var ctrl in pickListButtons)
            {
                ctrl.BringToFront();
            }
        }


        /// <summary>
        /// Gets all controls of the specific type.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<Control> GetAll(Control control, Type type)
        {
            var controls = control.Controls.Cast<Control>();
            // Descendants come first and direct children after, and only then is the exact-type
            // filter applied. The order of the result is deepest-first per branch.
            return controls
                .SelectMany(ctrl => GetAll(ctrl, type))
                .Concat(controls)
                .Where(c => c.GetType() == type).ToList();
        }

        /// <summary>
        /// Fires when the Mod's Button is clicked on a Company or Contact view.
        /// Opens the compose form for the field's e-mail address, opens the message
        /// in Gmail and records an Email Sent history on the current record.
        /// </summary>
        /// <param name="sender">-being the Button control.</param>
        /// <param name="eventArgs">The standard event object.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void pickListButton_Click(object sender, EventArgs eventArgs)
        {
            // Tag is set to the pick-list control when the button is created. The cast fails for
            // any button not made by AddButtonToForm.
            var pickListControl = (BasePickListControl)((Button)sender).Tag;
            string fieldValue = null;
            MutableEntity accountManager = null;

            // The control's full type name decides which current record the address is read from.
            // An unmatched type leaves fieldValue null, and the user gets the no-address message.
            var ctrlType = pickListControl.GetType().FullName;

            if (ctrlType == LookupString(396))
            {
                accountManager = Application.ApplicationState.CurrentContact;
                // The record is saved and its view refreshed before the value is read, so the
                // address typed into the field is the one used.
                accountManager.Update();
                Application.RefreshView(LookupString(710));
                fieldValue = Parser.GetString(pickListControl.FieldDescriptor.GetValue(accountManager));
            }
            else if (ctrlType == LookupString(466))
            {
                accountManager = Application.ApplicationState.CurrentCompany;
                accountManager.Update();
                Application.RefreshView(LookupString(764));
                fieldValue = Parser.GetString(pickListControl.FieldDescriptor.GetValue(accountManager));
            }
            else if (ctrlType == LookupString(546))
            {
                accountManager = Application.ApplicationState.CurrentGroup;
                accountManager.Update();
                Application.RefreshView(LookupString(818));
                fieldValue = Parser.GetString(pickListControl.FieldDescriptor.GetValue(accountManager));
            }
            else if (ctrlType == LookupString(622))
            {
                accountManager = Application.ApplicationState.CurrentOpportunity;
                accountManager.Update();
                Application.RefreshView(LookupString(868));
                fieldValue = Parser.GetString(pickListControl.FieldDescriptor.GetValue(accountManager));
            }

            // Null or empty addresses stop here with a message naming the field. The compose form
            // is never shown.
            if (string.IsNullOrEmpty(fieldValue))
            {
                MessageBox.Show(string.Format(LocalizedStrings.NoEmailAddress, pickListControl.FieldDescriptor.DisplayName), Resources2.ResourceLoader.CachedValue, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            using (FormEmail composeEmail = new FormEmail(fieldValue))
            {
                // Cancelling the form sends nothing and records no history.
                if (composeEmail.ShowDialog() == DialogResult.OK)
                {
                    // The browser is opened before the history is written. A later history failure
                    // therefore cannot undo the opened message; it is only reported.
                    Process.Start(BuildEmailMessage(composeEmail.ToAddresses, composeEmail.CCAddresses, composeEmail.BCCAddresses, composeEmail.EmailSubject, composeEmail.EmailBody));

                    try
                    {
                        // Failures while saving or writing history, including a missing Email Sent
                        // type, are caught here and shown, so the click never ends in an unhandled
                        // exception.
                        UpdateEntityByType(accountManager);
                        PostProcessHistory(accountManager, composeEmail.ToAddresses, composeEmail.CCAddresses, composeEmail.BCCAddresses, composeEmail.EmailSubject, composeEmail.EmailBody);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LocalizedStrings.GmailOpenedHistoryFailed + LookupString(918) + ex.Message, Resources2.ResourceLoader.CachedValue, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the entity through its own type.
        /// </summary>
        /// <param name="entity">The entity.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void UpdateEntityByType(MutableEntity entity)
        {
            // A null entity is skipped silently. That happens when no branch in the click handler
            // matched.
            if (entity == null)
            {
                return;
            }

            // Each known entity type is saved through its own type. Any other MutableEntity is
            // left unsaved.
            var contact = entity as Contact;
            if (contact != null)
            {
                contact.Update();
                return;
            }

            var company = entity as Company;
            if (company != null)
            {
                company.Update();
                return;
            }

            var group = entity as Group;
            if (group != null)
            {
                group.Update();
                return;
            }

            var opportunity = entity as Opportunity;
            if (opportunity != null)
            {
                opportunity.Update();
            }
        }

        /// <summary>
        /// Creates the history.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="toAddresses">The list of TO addresses</param>
        /// <param name="ccAddresses">The list of CC addresses</param>
        /// <param name="bccAddresses">The list of BCC addresses</param>
        /// <param name="emailSubject">The Subject of the email message</param>
        /// <param name="emailBody">The Body of the email message</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PostProcessHistory(MutableEntity entity, string toAddresses, string ccAddresses, string bccAddresses, string emailSubject, string emailBody)
        {
            if (entity == null)
            {
                return;
            }

            // The same timestamp is used for both the start and end of the history.
            var now = DateTime.Now;
            // A blank or whitespace subject falls back to the localized default. Otherwise the
            // subject is trimmed.
            var regarding = string.IsNullOrWhiteSpace(emailSubject) ? LocalizedStrings.DefaultRegarding : emailSubject.Trim();
            var details = ComposeMessage(toAddresses, ccAddresses, bccAddresses, emailBody);
            var type = GetHistoryType();

            var contact = entity as Contact;
            if (contact != null)
            {
                // Contacts use the single-entity overload. Companies, groups and opportunities are
                // first re-fetched by ID as lists, because their overloads take lists.
                Framework.Histories.CreateHistory(contact, Guid.Empty, type, false, now, now, regarding, details, (Attachment)null);
                return;
            }

            var company1 = entity as Company;
            if (company1 != null)
            {
                var company = Framework.Companies.GetCompaniesByID((SortCriteria[])null, new Guid[] { company1.ID });
                Framework.Histories.CreateHistory((ContactList)null, (GroupList)null, company, Guid.Empty, type, false, now, now, regarding, details, (Attachment)null);
                return;
            }

            var group1 = entity as Group;
            if (group1 != null)
            {
                var group = Framework.Groups.GetGroupsByID((SortCriteria[])null, new Guid[] { group1.ID });
                // The group and opportunity overloads also take the current user's ID. The contact
                // and company calls do not pass one.
                Framework.Histories.CreateHistory(group, Guid.Empty, type, false, now, now, regarding, details, (Attachment)null, Framework.CurrentUser.ID);
                return;
            }

            var opportunity1 = entity as Opportunity;
            if (opportunity1 != null)
            {
                var opportunity = Framework.Opportunities.GetOpportunitiesByID((SortCriteria[])null, new Guid[] { opportunity1.ID });
                Framework.Histories.CreateHistory((ContactList)null, (GroupList)null, (CompanyList)null, opportunity, Guid.Empty, type, false, now, now, regarding, details, (Attachment)null, Framework.CurrentUser.ID);
            }
        }

        #endregion

        #region | Helper Methods |

        /// <summary>
        /// Helper method for gets the Email Sent history type.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private HistoryType GetHistoryType()
        {
            // The loop matches on type ID only. If no type has ID 16, the method throws, and the
            // click handler catches and reports it.
            var historyTypes = (HistoryType[])Framework.Histories.GetHistoryTypes(true, false);

            for (var hostart = 0; hostart < historyTypes.Length; hostart++)
            {
                var ht = historyTypes[hostart];

                if (ht != null && ht.HistoryTypeId == EmailSentHistoryTypeId)
                {
                    return ht;
                }
            }

            throw new InvalidOperationException(LocalizedStrings.EmailSentHistoryTypeNotFound);
        }

        /// <summary>
        /// Composes a clean formatted email message we'll use as the History's Notes value.
        /// </summary>
        /// <param name="toAddresses">The list of TO addresses</param>
        /// <param name="ccAddresses">The list of CC addresses</param>
        /// <param name="bccAddresses">The list of BCC addresses</param>
        /// <param name="emailBody">The Body of the email message</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ComposeMessage(string toAddresses, string ccAddresses, string bccAddresses, string emailBody)
        {
            var messageBuilder = new StringBuilder();

            // Each address line is written only when it has non-whitespace text, so empty CC or
            // BCC fields leave no label behind.
            if (!string.IsNullOrWhiteSpace(toAddresses))
            {
                messageBuilder.AppendLine(LocalizedStrings.HistoryToLabel + LookupString(930) + toAddresses);
            }

            if (!string.IsNullOrWhiteSpace(ccAddresses))
            {
                messageBuilder.AppendLine(LocalizedStrings.HistoryCCLabel + LookupString(930) + ccAddresses);
            }

            if (!string.IsNullOrWhiteSpace(bccAddresses))
            {
                messageBuilder.AppendLine(LocalizedStrings.HistoryBCCLabel + LookupString(930) + bccAddresses);
            }

            // The separator is written only when there is at least one address line and a body, so
            // it never starts or ends the notes.
            if (messageBuilder.Length > 0 && !string.IsNullOrEmpty(emailBody))
            {
                messageBuilder.AppendLine(LookupString(938));
            }

            // The body is appended as is, without trimming. A whitespace-only body is still kept,
            // because this test checks for empty, not for whitespace.
            if (!string.IsNullOrEmpty(emailBody))
            {
                messageBuilder.Append(emailBody);
            }

            return messageBuilder.ToString();
        }

        /// <summary>
        /// Builds the address that opens the message in Gmail.
        /// </summary>
        /// <param name="toAddresses">The list of TO addresses</param>
        /// <param name="ccAddresses">The list of CC addresses</param>
        /// <param name="bccAddresses">The list of BCC addresses</param>
        /// <param name="emailSubject">The Subject of the email message</param>
        /// <param name="emailBody">The Body of the email message</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string BuildEmailMessage(string toAddresses, string ccAddresses, string bccAddresses, string emailSubject, string emailBody)
        {
            // Every parameter after the base string starts with '&', so the base string must be
            // able to take parameters appended directly.
            var urlBuilder = new StringBuilder(LookupString(944));
            AppendParameter(urlBuilder, LookupString(1050), toAddresses);
            AppendParameter(urlBuilder, LookupString(1058), ccAddresses);
            AppendParameter(urlBuilder, LookupString(1066), bccAddresses);
            AppendParameter(urlBuilder, LookupString(1076), emailSubject);
            AppendParameter(urlBuilder, LookupString(1084), emailBody);
            return urlBuilder.ToString();
        }

        /// <summary>
        /// Appends an escaped query parameter when it has a value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AppendParameter(StringBuilder builder, string name, string value)
        {
            // Null or empty values add nothing. Whitespace-only values are still sent.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            builder.Append('&');
            builder.Append(name);
            builder.Append('=');
            // EscapeDataString percent-encodes reserved characters. For example, "a&b c" becomes
            // "a%26b%20c", so a value cannot split into extra parameters.
            builder.Append(Uri.EscapeDataString(value));
        }

        /// <summary>
        /// Removes the buttons previously added to the PickList controls.
        /// </summary>
        private void RemovePickListButtons()
        {
            if (pickListButtons == null)
            {
                return;
            }

            foreach (var button in pickListButtons)
            {
                button.Click -= new EventHandler(this.pickListButton_Click);
                pickListButtonToolTip.SetToolTip(button, null);
                button.Parent?.Controls.Remove(button);
                button.Dispose();
            }

            pickListButtons.Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string LookupString(int index)
        {
            return (string)StringResolver.CryptoHelper.DecryptStringResource(index);
        }

        #endregion
    }
}
