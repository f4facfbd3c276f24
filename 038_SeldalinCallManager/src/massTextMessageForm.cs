/*
 * Shows a borderless dialog that sends one typed text message to the current contact's mobile
 * number, to each contact in the current lookup, or to each contact in the checked groups. On load
 * it fills the group list from the framework and disables the current-contact choice when no
 * mobile number is found; the groups radio button enables and disables the checked list. Send asks
 * for confirmation, pauses Module1.callMonitoring while it sends and switches it back on only if
 * it was on before, then closes the form. Bulk sends skip blank and repeated numbers, allow 40
 * messages per one-minute window, and swallow errors from a single contact so the rest of the
 * batch still goes out.
 */
using System;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    /// <summary>
    /// The property wrappers below hold the controls, and some of their setters attach event
    /// handlers, so assigning a control in InitializeComponent also wires its events.
    /// </summary>
    [DesignerGenerated()]
    public class massTextMessageForm : Form
    {
        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The try/finally makes base.Dispose run even if disposing the component container
            // throws.
            try
            {
                // The null check skips disposal when no container was created.
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Holds non-control components so Dispose can release them together.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Builds and lays out the controls between SuspendLayout and ResumeLayout so layout runs
        /// once. messageTextBox is added to the form before Panel1, which puts it in front of
        /// Panel1 in z-order, and it sits 7 pixels inside the grey Panel2 so the borderless box
        /// looks framed. The three radio buttons share Panel3, so only one can be checked; Current
        /// Contact starts checked and the group list starts disabled.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            messageTextBox = new TextBox();
            closeButton = new Button();
            okButton = new Button();
            Panel1 = new Panel();
            Label1 = new Label();
            Panel3 = new Panel();
            SelectedGroupsRadioButton = new RadioButton();
            currentLookupRadioButton = new RadioButton();
            currentContatRadioButton = new RadioButton();
            groupsCheckedListBox = new CheckedListBox();
            Panel2 = new Panel();
            phoneLabel = new Label();
            Panel1.SuspendLayout();
            Panel3.SuspendLayout();
            SuspendLayout();
            messageTextBox.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            messageTextBox.BackColor = SystemColors.Control;
            messageTextBox.BorderStyle = BorderStyle.None;
            messageTextBox.Font = new Font("Segoe UI", 10.0f);
            messageTextBox.Location = new Point(19, 276);
            messageTextBox.Multiline = true;
            messageTextBox.Name = "messageTextBox";
            messageTextBox.Size = new Size(310, 118);
            messageTextBox.TabIndex = 9;
            closeButton.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            closeButton.BackColor = SystemColors.Control;
            closeButton.FlatAppearance.BorderColor = Color.Gray;
            closeButton.FlatAppearance.BorderSize = 0;
            closeButton.FlatStyle = FlatStyle.Flat;
            closeButton.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            closeButton.Location = new Point(262, 421);
            closeButton.Name = "closeButton";
            closeButton.Size = new Size(75, 23);
            closeButton.TabIndex = 7;
            closeButton.Text = "Cancel";
            closeButton.UseVisualStyleBackColor = false;
            okButton.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            okButton.BackColor = SystemColors.Control;
            okButton.FlatAppearance.BorderColor = Color.Gray;
            okButton.FlatAppearance.BorderSize = 0;
            okButton.FlatStyle = FlatStyle.Flat;
            okButton.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            okButton.Location = new Point(181, 421);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 6;
            okButton.Text = "Send";
            okButton.UseVisualStyleBackColor = false;
            Panel1.Controls.Add(Label1);
            Panel1.Controls.Add(Panel3);
            Panel1.Controls.Add(groupsCheckedListBox);
            Panel1.Controls.Add(Panel2);
            Panel1.Controls.Add(phoneLabel);
            Panel1.Dock = DockStyle.Fill;
            Panel1.Location = new Point(0, 0);
            Panel1.Name = "Panel1";
            Panel1.Size = new Size(349, 456);
            Panel1.TabIndex = 10;
            Label1.AutoSize = true;
            Label1.Font = new Font("Segoe UI", 10.0f);
            Label1.Location = new Point(8, 243);
            Label1.Name = "Label1";
            Label1.Size = new Size(72, 20);
            Label1.TabIndex = 8;
            Label1.Text = "Message:";
            Panel3.Controls.Add(SelectedGroupsRadioButton);
            Panel3.Controls.Add(currentLookupRadioButton);
            Panel3.Controls.Add(currentContatRadioButton);
            Panel3.Location = new Point(12, 40);
            Panel3.Name = "Panel3";
            Panel3.Size = new Size(316, 70);
            Panel3.TabIndex = 7;
            SelectedGroupsRadioButton.AutoSize = true;
            SelectedGroupsRadioButton.FlatStyle = FlatStyle.System;
            SelectedGroupsRadioButton.Location = new Point(11, 49);
            SelectedGroupsRadioButton.Name = "SelectedGroupsRadioButton";
            SelectedGroupsRadioButton.Size = new Size(113, 18);
            SelectedGroupsRadioButton.TabIndex = 5;
            SelectedGroupsRadioButton.Text = "Selected Groups:";
            SelectedGroupsRadioButton.UseVisualStyleBackColor = true;
            currentLookupRadioButton.AutoSize = true;
            currentLookupRadioButton.FlatStyle = FlatStyle.System;
            currentLookupRadioButton.Location = new Point(11, 26);
            currentLookupRadioButton.Name = "currentLookupRadioButton";
            currentLookupRadioButton.Size = new Size(104, 18);
            currentLookupRadioButton.TabIndex = 4;
            currentLookupRadioButton.Text = "Current Lookup";
            currentLookupRadioButton.UseVisualStyleBackColor = true;
            currentContatRadioButton.AutoSize = true;
            currentContatRadioButton.Checked = true;
            currentContatRadioButton.FlatStyle = FlatStyle.System;
            currentContatRadioButton.Location = new Point(11, 3);
            currentContatRadioButton.Name = "currentContatRadioButton";
            currentContatRadioButton.Size = new Size(105, 18);
            currentContatRadioButton.TabIndex = 3;
            currentContatRadioButton.TabStop = true;
            currentContatRadioButton.Text = "Current Contact";
            currentContatRadioButton.UseVisualStyleBackColor = true;
            groupsCheckedListBox.CheckOnClick = true;
            groupsCheckedListBox.Enabled = false;
            groupsCheckedListBox.FormattingEnabled = true;
            groupsCheckedListBox.Location = new Point(51, 116);
            groupsCheckedListBox.Name = "groupsCheckedListBox";
            groupsCheckedListBox.Size = new Size(277, 109);
            groupsCheckedListBox.TabIndex = 6;
            Panel2.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            Panel2.BackColor = SystemColors.Control;
            Panel2.Location = new Point(12, 269);
            Panel2.Name = "Panel2";
            Panel2.Size = new Size(325, 133);
            Panel2.TabIndex = 2;
            phoneLabel.AutoSize = true;
            phoneLabel.Font = new Font("Segoe UI", 10.0f);
            phoneLabel.Location = new Point(8, 17);
            phoneLabel.Name = "phoneLabel";
            phoneLabel.Size = new Size(64, 20);
            phoneLabel.TabIndex = 1;
            phoneLabel.Text = "Send to:";
            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(349, 456);
            Controls.Add(messageTextBox);
            Controls.Add(closeButton);
            Controls.Add(okButton);
            Controls.Add(Panel1);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "massTextMessageForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "RingCentral";
            Panel1.ResumeLayout(false);
            Panel1.PerformLayout();
            Panel3.ResumeLayout(false);
            Panel3.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Backing field for the message text, which every send branch reads for the body.
        /// </summary>
        private TextBox _messageTextBox;

        internal virtual TextBox messageTextBox
        {
            get
            {
                return _messageTextBox;
            }

            // Synchronized makes the setter lock on the form instance while it assigns.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _messageTextBox = value;
            }
        }

        private Button _closeButton;

        internal virtual Button closeButton
        {
            get
            {
                return _closeButton;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Two EventHandler delegates with the same target and method compare equal, so
                // this new delegate can remove the one attached to the old button. Replacing the
                // button therefore leaves the handler attached only to the new one.
                EventHandler value1 = new EventHandler(closeButton_Click);
                Button withEventsField__closeButton = _closeButton;
                if (withEventsField__closeButton is object)
                {
                    withEventsField__closeButton.Click -= value1;
                }

                _closeButton = value;
                withEventsField__closeButton = _closeButton;
                if (withEventsField__closeButton is object)
                {
                    withEventsField__closeButton.Click += value1;
                }
            }
        }

        private Button _okButton;

        internal virtual Button okButton
        {
            get
            {
                return _okButton;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern as closeButton, wiring Click to okButton_Click.
                EventHandler value1 = new EventHandler(okButton_Click);
                Button withEventsField__okButton = _okButton;
                if (withEventsField__okButton is object)
                {
                    withEventsField__okButton.Click -= value1;
                }

                _okButton = value;
                withEventsField__okButton = _okButton;
                if (withEventsField__okButton is object)
                {
                    withEventsField__okButton.Click += value1;
                }
            }
        }

        private Panel _Panel1;

        internal virtual Panel Panel1
        {
            get
            {
                return _Panel1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Panel1 = value;
            }
        }

        private Label _phoneLabel;

        internal virtual Label phoneLabel
        {
            get
            {
                return _phoneLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _phoneLabel = value;
            }
        }

        private Panel _Panel2;

        internal virtual Panel Panel2
        {
            get
            {
                return _Panel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Panel2 = value;
            }
        }

        /// <summary>
        /// Checked by default; the Load handler may disable it and move the selection to the lookup
        /// option.
        /// </summary>
        private RadioButton _currentContatRadioButton;

        internal virtual RadioButton currentContatRadioButton
        {
            get
            {
                return _currentContatRadioButton;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _currentContatRadioButton = value;
            }
        }

        /// <summary>
        /// Lists group names as plain strings, which okButton_Click matches back to Group objects
        /// by name.
        /// </summary>
        private CheckedListBox _groupsCheckedListBox;

        internal virtual CheckedListBox groupsCheckedListBox
        {
            get
            {
                return _groupsCheckedListBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _groupsCheckedListBox = value;
            }
        }

        private RadioButton _SelectedGroupsRadioButton;

        internal virtual RadioButton SelectedGroupsRadioButton
        {
            get
            {
                return _SelectedGroupsRadioButton;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Wires CheckedChanged the same way, so the group list follows this radio button's
                // state.
                EventHandler value1 = new EventHandler(SelectedGroupsRadioButton_CheckedChanged);
                RadioButton withEventsField__SelectedGroupsRadioButton = _SelectedGroupsRadioButton;
                if (withEventsField__SelectedGroupsRadioButton is object)
                {
                    withEventsField__SelectedGroupsRadioButton.CheckedChanged -= value1;
                }

                _SelectedGroupsRadioButton = value;
                withEventsField__SelectedGroupsRadioButton = _SelectedGroupsRadioButton;
                if (withEventsField__SelectedGroupsRadioButton is object)
                {
                    withEventsField__SelectedGroupsRadioButton.CheckedChanged += value1;
                }
            }
        }

        private RadioButton _currentLookupRadioButton;

        internal virtual RadioButton currentLookupRadioButton
        {
            get
            {
                return _currentLookupRadioButton;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _currentLookupRadioButton = value;
            }
        }

        private Label _Label1;

        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private Panel _Panel3;

        internal virtual Panel Panel3
        {
            get
            {
                return _Panel3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Panel3 = value;
            }
        }

        /// <summary>
        /// The Load handler is subscribed here and runs when the form is first shown, after
        /// InitializeComponent has created the controls it styles and fills.
        /// </summary>
        public massTextMessageForm()
        {
            Load += massTextMessageForm_Load;
            InitializeComponent();
        }

        /// <summary>
        /// Cancel closes without sending and without touching call monitoring.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// async void lets the throttling delays await without blocking the UI thread; the handler
        /// runs on the UI thread between awaits.
        /// </summary>
        private async void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Shared by both bulk branches, so across every checked group a number gets one
                // message at most.
                List<string> validMobilesFromContactSets = new List<string>();
                // Remembers whether monitoring was on, so the flag is restored to true only if
                // this handler turned it off.
                var callMonitoringCapturedVariable = false;
                if (Module1.callMonitoring)
                {
                    Module1.callMonitoring = false;
                    callMonitoringCapturedVariable = true;
                }

                try
                {
                    if (currentContatRadioButton.Checked)
                    {
                        // Only Yes sends; No falls through and the form still closes.
                        if (MessageBox.Show("Are you ready to send the following message to " + Module1.actapp.ApplicationState.CurrentContact.FullName + "?" + Constants.vbCrLf + Constants.vbCrLf + messageTextBox.Text, "RingCentral", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // The mobile number is read through the field descriptor whose display
                            // name is "Mobile Phone".
                            string cNumber = Conversions.ToString(((Act.Framework.MutableEntities.MutableEntityFieldDescriptor)Module1.GetContactFieldDescriptorByDisplayName("Mobile Phone")).GetValue(Module1.actapp.ApplicationState.CurrentContact));
                            if (!string.IsNullOrEmpty(cNumber))
                            {
                                // Unlike the bulk branches, this call passes true as the fourth
                                // argument.
                                API.placeText(Module1.actapp.ApplicationState.CurrentContact, cNumber, messageTextBox.Text, true, false);
                            }
                        }
                    }
                    else if (currentLookupRadioButton.Checked)
                    {
                        if (MessageBox.Show("Are you ready to send the following message to the current lookup?" + Constants.vbCrLf + Constants.vbCrLf + messageTextBox.Text, "RingCentral", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // The list count only sets the progress total; contacts skipped below
                            // still advance the bar.
                            int contactCount = Module1.actapp.ApplicationState.CurrentContactList.Count;
                            int progressCount = 0;
                            int countMessages = 0;
                            var fProgress = new FProgress("Sending text messages", "contacts", contactCount);
                            fProgress.Show();
                            var restartWatch = new Stopwatch();
                            restartWatch.Start();
                            foreach (Act.Framework.Contacts.Contact c in Module1.actapp.ApplicationState.CurrentContactList)
                            {
                                try
                                {
                                    progressCount += 1;
                                    fProgress.Progress(progressCount);
                                    string cNumber = Conversions.ToString(((Act.Framework.MutableEntities.MutableEntityFieldDescriptor)Module1.GetContactFieldDescriptorByDisplayName("Mobile Phone")).GetValue(c));
                                    // Blank numbers and numbers already sent in this run are
                                    // skipped and do not count toward the 40-message limit.
                                    if (!string.IsNullOrEmpty(cNumber) && !validMobilesFromContactSets.Contains(cNumber))
                                    {
                                        API.placeText(c, cNumber, messageTextBox.Text, false, false);
                                        validMobilesFromContactSets.Add(cNumber);
                                        countMessages += 1;
                                        // After 40 sends the code waits until a full minute has
                                        // passed since the window started. Example: if the 40th
                                        // send lands at 25,000 ms, it waits 35,000 ms; if the 40
                                        // sends took 70,000 ms, it does not wait. Then the window
                                        // restarts.
                                        if (countMessages >= 40)
                                        {
                                            if (restartWatch.ElapsedMilliseconds < 60000L)
                                            {
                                                // ElapsedMilliseconds is under 60,000 here, so the
                                                // int cast cannot overflow and the delay is
                                                // positive.
                                                await Task.Delay(60000 - (int)restartWatch.ElapsedMilliseconds);
                                            }

                                            // Restarting only after 40 sends means each minute
                                            // window spans exactly 40 counted messages.
                                            restartWatch.Restart();
                                            countMessages = 0;
                                        }
                                    }
                                }
                                catch (Exception ex2)
                                {
                                    // A failure for one contact is swallowed and the loop goes on.
                                    // Because Add comes after placeText, a number whose send threw
                                    // is not recorded, and a later contact with the same number
                                    // will be tried again.
                                    ProjectData.SetProjectError(ex2);
                                    ProjectData.ClearProjectError();
                                }
                            }

                            // The success message appears once the loop ends, even if some
                            // contacts were skipped or failed.
                            fProgress.Close();
                            MessageBox.Show("Your text was successfully sent to the current lookup.", "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else if (SelectedGroupsRadioButton.Checked)
                    {
                        if (MessageBox.Show("Are you ready to send the following message to the selected groups?" + Constants.vbCrLf + Constants.vbCrLf + messageTextBox.Text, "RingCentral", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // One stopwatch and counter serve every checked group, so the
                            // 40-per-minute window carries across group boundaries.
                            var restartWatch = new Stopwatch();
                            restartWatch.Start();
                            int countMessages = 0;
                            foreach (object selectedItem in groupsCheckedListBox.CheckedItems)
                            {
                                // Checked items are the group names added in the Load handler.
                                string selectGroup = Conversions.ToString(selectedItem);
                                try
                                {
                                    // All groups are fetched again for each checked name, and the
                                    // name is matched with a case-sensitive binary compare. If
                                    // several groups share that name, each one is processed.
                                    foreach (Act.Framework.Groups.Group g in Module1.actapp.ActFramework.Groups.GetGroups(null))
                                    {
                                        if (Operators.CompareString(g.Name, selectGroup, false) == 0)
                                        {
                                            // GetContacts is called once for the progress total
                                            // and again for the loop.
                                            int groupContactCount = g.GetContacts(null).Count;
                                            int progressCount = 0;
                                            var fProgress = new FProgress("Sending text to group: " + selectGroup, "contacts", groupContactCount);
                                            fProgress.Show();
                                            foreach (Act.Framework.Contacts.Contact c in g.GetContacts(null))
                                            {
                                                try
                                                {
                                                    progressCount += 1;
                                                    fProgress.Progress(progressCount);
                                                    string cNumber = Conversions.ToString(((Act.Framework.MutableEntities.MutableEntityFieldDescriptor)Module1.GetContactFieldDescriptorByDisplayName("Mobile Phone")).GetValue(c));
                                                    if (!string.IsNullOrEmpty(cNumber) && !validMobilesFromContactSets.Contains(cNumber))
                                                    {
                                                        API.placeText(c, cNumber, messageTextBox.Text, false, false);
                                                        validMobilesFromContactSets.Add(cNumber);
                                                        countMessages += 1;
                                                        if (countMessages >= 40)
                                                        {
                                                            if (restartWatch.ElapsedMilliseconds < 60000L)
                                                            {
                                                                await Task.Delay(60000 - (int)restartWatch.ElapsedMilliseconds);
                                                            }

                                                            restartWatch.Restart();
                                                            countMessages = 0;
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    ProjectData.SetProjectError(ex);
                                                    ProjectData.ClearProjectError();
                                                }
                                            }

                                            fProgress.Close();
                                            // Shown once for each matching group, so checking two
                                            // groups produces two success messages.
                                            MessageBox.Show("Your text was successfully sent to the selected groups.", "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An error while fetching or walking one group skips the rest
                                    // of that group, and the next checked name is still tried.
                                    ProjectData.SetProjectError(ex);
                                    ProjectData.ClearProjectError();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches anything the branches throw, so monitoring is restored and the form
                    // closes afterward.
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                if (callMonitoringCapturedVariable)
                {
                    Module1.callMonitoring = true;
                }

                // Closes after every path through the branches, including a No answer or an option
                // with nothing sent.
                Close();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                // Errors that escape this point (only from setting up or restoring monitoring, or
                // from Close) are rethrown. In an async void handler they surface on the UI
                // synchronization context.
                throw;
            }
        }

        /// <summary>
        /// Styles the dialog, fills the group list, and adjusts the current-contact option before
        /// the user sees the form.
        /// </summary>
        private void massTextMessageForm_Load(object sender, EventArgs e)
        {
            UiHelpers.AttachGreyBorder(Panel1);
            ForeColor = UiHelpers.DialogTextColor;
            UiHelpers.StylePrimaryButton(okButton);
            UiHelpers.StyleOutlineButton(closeButton);
            foreach (Act.Framework.Groups.Group g in Module1.actapp.ActFramework.Groups.GetGroups(null))
                groupsCheckedListBox.Items.Add(g.Name);
            // Setting Sorted after the items are added still sorts the items already in the list.
            groupsCheckedListBox.Sorted = true;
            // If there is no usable mobile number, the option is disabled and relabelled. Because
            // the designer checks it by default, the selection moves to Current Lookup so a
            // disabled option is never the active choice.
            if (!CurrentContactHasMobile())
            {
                currentContatRadioButton.Enabled = false;
                currentContatRadioButton.Text = "Current Contact (no mobile number)";
                if (currentContatRadioButton.Checked)
                {
                    currentLookupRadioButton.Checked = true;
                }
            }
        }

        /// <summary>
        /// Returns true only when a current contact exists and its Mobile Phone value is a string
        /// that is not blank. A value that is not a string counts as missing through the "as" cast,
        /// and any exception returns false.
        /// </summary>
        private bool CurrentContactHasMobile()
        {
            try
            {
                var c = Module1.actapp.ApplicationState.CurrentContact;
                // The cast to object makes this a reference null check that ignores any overloaded
                // equality on the contact type.
                return !((object)c is null)
                    && !string.IsNullOrWhiteSpace(((Act.Framework.MutableEntities.MutableEntityFieldDescriptor)Module1.GetContactFieldDescriptorByDisplayName("Mobile Phone")).GetValue(c) as string);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                bool result;
                ProjectData.ClearProjectError();
                result = false;
                return result;
            }
        }

        /// <summary>
        /// CheckedChanged fires on both check and uncheck, so the list is enabled when Selected
        /// Groups is chosen and disabled again when another option takes the selection.
        /// </summary>
        private void SelectedGroupsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            groupsCheckedListBox.Enabled = SelectedGroupsRadioButton.Checked;
        }
    }
}
