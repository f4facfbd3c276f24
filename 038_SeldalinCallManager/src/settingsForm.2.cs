/*
 * Loads the stored settings into the form's controls when the form opens, and writes them back
 * only when OK is pressed. The default-device choice is the exception: it is saved as soon as it
 * changes. While Load sets controls, the loadingAiSource and settingsLoaded flags stop the change
 * handlers from treating those programmatic values as user choices. The AI summary group is either
 * a three-way dropdown or a single checkbox, depending on API.CallManagerAiAvailable(), and both
 * Load and OK ask that again. Load finishes by building the onboarding overlays and routing to one
 * view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Newtonsoft.Json.Linq;

namespace Seldalin.CallManager
{
    public partial class settingsForm
    {
        /// <summary>
        /// loadingAiSource is true while code, not the user, sets the AI combo or checkbox, both in
        /// Load and when reverting a refused choice. settingsLoaded stays false until Load ends, so
        /// the recording notice appears only for user clicks.
        /// </summary>
        private bool loadingAiSource, settingsLoaded;
        // Last value the AI source combo settled on, restored when the
        // RingCentral AI option turns out to be unavailable.
        private string lastAiSource = "Off";

        /// <summary>
        /// The order of steps matters. Devices are fetched before the device list is built, and the
        /// device-combo handler is subscribed only after the stored device is selected. Overlays
        /// are built before RouteSettingsView, because the chooser and limited views use those
        /// panels.
        /// </summary>
        private async void settingsForm_Load(object sender, EventArgs e)
        {
            ForeColor = UiHelpers.DialogTextColor;
            // This only ever sets the box; when the stored value is false it keeps the designer's
            // default of unchecked.
            if (My.MySettingsProperty.Settings.goToCaller) goToContactCheckBox.Checked = true;
            showCallWidgetCheckBox.Checked = My.MySettingsProperty.Settings.showCallWidget;
            // The form counts as connected when the access token is non-empty. Only then are the
            // account panel, phone numbers and devices filled.
            if (string.Compare(TokenStore.AccessToken, "") != 0)
            {
                connectButton.Text = "Disconnect RingCentral";
                accountDetailsLabel.Text = "Account: " + My.MySettingsProperty.Settings.accountDetails;
                accountPanel.Visible = true;
                PopulatePhoneNumbers();
                await API.getDeviceID();
                addItemsToDefaultDevice();
                // The stored device is applied again here. Because SelectedIndexChanged is not yet
                // subscribed, this selection is not written back to settings.
                if (string.Compare(My.MySettingsProperty.Settings.defaultDevice, "", false) != 0)
                    defaultDeviceComboBox.SelectedItem = My.MySettingsProperty.Settings.defaultDevice;
            }
            else
                accountDetailsLabel.Text = "";
            // manualHistory is checked first, so it wins if both flags are true. When neither flag
            // is set, the "no history" option is used. Each branch enables the same panels that
            // the radio CheckedChanged handlers would enable.
            if (My.MySettingsProperty.Settings.manualHistory)
            {
                manualHistoryButton.Checked = true;
                automaticHistoryButton.Checked = false;
                noHistoryButton.Checked = false;
                autoHistoryPanel.Enabled = false;
                callHistoryPanel.Enabled = true;
            }
            else if (My.MySettingsProperty.Settings.automaticHistory)
            {
                manualHistoryButton.Checked = false;
                automaticHistoryButton.Checked = true;
                noHistoryButton.Checked = false;
                autoHistoryPanel.Enabled = true;
                callHistoryPanel.Enabled = false;
            }
            else
            {
                manualHistoryButton.Checked = false;
                automaticHistoryButton.Checked = false;
                noHistoryButton.Checked = true;
                autoHistoryPanel.Enabled = false;
                callHistoryPanel.Enabled = false;
            }
            // A stored value that is not "start"/"end" (or, on the next line, a listed direction)
            // leaves the combo with no selection. OK then saves null for it.
            callTimingComboBox.SelectedItem = My.MySettingsProperty.Settings.callHistoryTiming;
            callDirectionComboBox.SelectedItem = My.MySettingsProperty.Settings.callHistoryDirection;
            // When CallManager AI is available the AI group is a single dropdown -
            // Off / RingCentral AI (ACE) / CallManager AI. Otherwise the ACE checkbox is shown.
            bool managerAi = API.CallManagerAiAvailable();
            aiSummaryLabel.Visible = managerAi;
            aiSourceComboBox.Visible = managerAi;
            aiNotesCheckBox.Visible = !managerAi;
            // This is set before any AI control is touched, so filling the combo or ticking the
            // checkbox does not run its access check or show a message.
            loadingAiSource = true;
            if (managerAi)
            {
                aiSourceComboBox.Items.Clear();
                aiSourceComboBox.Items.AddRange(new object[] { "Off", "RingCentral AI (ACE)", "CallManager AI" });
                aiSourceComboBox.SelectedItem = AiSourceToDisplay(My.MySettingsProperty.Settings.aiSummarySource);
                // This falls back to "Off" (index 0) if the stored value produced no matching
                // item.
                if (aiSourceComboBox.SelectedIndex < 0) aiSourceComboBox.SelectedIndex = 0;
                // The value is seeded so that a refused RingCentral AI choice can be reverted to
                // what Load showed.
                lastAiSource = Convert.ToString(aiSourceComboBox.SelectedItem);
            }
            else
            {
                // The match ignores case. For example, a stored "CallManager" leaves the box
                // unchecked, and pressing OK in this mode then stores "Off".
                aiNotesCheckBox.Checked = string.Equals(My.MySettingsProperty.Settings.aiSummarySource, "ACE", StringComparison.OrdinalIgnoreCase);
            }
            loadingAiSource = false;
            // includeRecordings is stored as the string "True"/"False". The notice does not appear
            // here because settingsLoaded is still false.
            includeRecordingCheckBox.Checked = Convert.ToBoolean(My.MySettingsProperty.Settings.includeRecordings);
            // Setting Checked to true fires textHistoryCheckBox_CheckedChanged, which enables the
            // direction combo. The else branch disables it explicitly.
            if (My.MySettingsProperty.Settings.textHistory)
            {
                textHistoryCheckBox.Checked = true;
                textdirectionComboBox.SelectedItem = My.MySettingsProperty.Settings.textHistoryDirection;
            }
            else
            {
                textHistoryCheckBox.Checked = false;
                textdirectionComboBox.SelectedItem = My.MySettingsProperty.Settings.textHistoryDirection;
                textdirectionComboBox.Enabled = false;
            }

            // Additional Settings controls
            defaultDeviceComboBox.SelectedIndexChanged += defaultDeviceComboBox_SelectedValueChanged;
            // Every installed font family is listed. A stored font that is not installed leaves no
            // item selected.
            InstalledFontCollection installedFontCollection = new InstalledFontCollection();
            foreach (FontFamily fontFamily in installedFontCollection.Families)
                fontNameComboBox.Items.Add(fontFamily.Name);
            fontNameComboBox.SelectedItem = My.MySettingsProperty.Settings.historyFontName;
            // On this DropDownList combo, the assigned text picks the matching entry from "8" to
            // "22".
            fontSizeDropDown.Text = My.MySettingsProperty.Settings.historyFontSize;

            // Build the Chooser / Connect / Limited overlays, then route to
            // exactly one view based on stored state.
            BuildOnboardingScreens();
            // RouteSettingsView may hide Panel1 in favour of an overlay. settingsLoaded is set
            // last so that nothing above triggers the recording notice.
            RouteSettingsView();
            settingsLoaded = true;
        }

        /// <summary>
        /// Both close buttons dismiss the form without saving. Only the default device, which is
        /// saved on change, survives a Cancel.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void closeXButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This draws a one-pixel border around the whole settings panel. It is wired to
        /// Panel1.Paint in InitializeComponent.
        /// </summary>
        private void Panel1_Paint(object sender, PaintEventArgs e) { DrawGreyBorder(e, Panel1, Color.FromArgb(200, 206, 212)); }

        /// <summary>
        /// Width and Height are reduced by one because DrawRectangle covers width+1 pixels. For
        /// example, a 492x700 client area draws from 0,0 to 491,699, so the right and bottom edges
        /// stay visible.
        /// </summary>
        private void DrawGreyBorder(PaintEventArgs e, Control c, Color col)
        {
            Rectangle bounds = c.ClientRectangle;
            bounds.Width -= 1;
            bounds.Height -= 1;
            using (Pen pen = new Pen(col))
                e.Graphics.DrawRectangle(pen, bounds);
        }

        /// <summary>
        /// The direct number is listed first and the company number second, and blank entries are
        /// skipped. Each item keeps the raw number for saving and a formatted one for display,
        /// shown through PhoneItem.ToString.
        /// </summary>
        private void PopulatePhoneNumbers()
        {
            phoneNumbersComboBox.Items.Clear();
            string[] numbers = new string[] { My.MySettingsProperty.Settings.directNumber, My.MySettingsProperty.Settings.companyNumber };
            foreach (string number in numbers)
            {
                if (!string.IsNullOrWhiteSpace(number))
                    phoneNumbersComboBox.Items.Add(new PhoneItem { Raw = number, Display = API.FormatPhoneNumberNicely(number) });
            }
            foreach (object item in phoneNumbersComboBox.Items)
            {
                PhoneItem phoneItem = (PhoneItem)item;
                // The comparison is case-sensitive. If neither number matches myNumber, nothing is
                // selected, and OK then leaves myNumber unchanged.
                if (string.Compare(phoneItem.Raw, My.MySettingsProperty.Settings.myNumber, false) == 0)
                {
                    phoneNumbersComboBox.SelectedItem = phoneItem;
                    return;
                }
            }
        }

        /// <summary>
        /// Copies every control back into settings and persists them with a single Save. The form
        /// is closed before the current view is refreshed, so the refresh reads the new values.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            My.MySettingsProperty.Settings.goToCaller = goToContactCheckBox.Checked;
            My.MySettingsProperty.Settings.showCallWidget = showCallWidgetCheckBox.Checked;
            My.MySettingsProperty.Settings.historyFontSize = fontSizeDropDown.Text;
            My.MySettingsProperty.Settings.historyFontName = fontNameComboBox.SelectedItem as string;
            My.MySettingsProperty.Settings.textHistory = textHistoryCheckBox.Checked;
            My.MySettingsProperty.Settings.textHistoryDirection = textdirectionComboBox.SelectedItem as string;
            PhoneItem selectedPhone = phoneNumbersComboBox.SelectedItem as PhoneItem;
            if (selectedPhone != null)
                My.MySettingsProperty.Settings.myNumber = selectedPhone.Raw;
            My.MySettingsProperty.Settings.manualHistory = manualHistoryButton.Checked;
            My.MySettingsProperty.Settings.automaticHistory = automaticHistoryButton.Checked;
            // Availability is checked again, so the value saved comes from whichever AI control
            // Load made visible.
            if (API.CallManagerAiAvailable())
                My.MySettingsProperty.Settings.aiSummarySource = AiSourceFromDisplay(aiSourceComboBox.SelectedItem);
            else
                My.MySettingsProperty.Settings.aiSummarySource = aiNotesCheckBox.Checked ? "ACE" : "Off";
            // This writes "True" or "False", which Load reads back with Convert.ToBoolean.
            My.MySettingsProperty.Settings.includeRecordings = includeRecordingCheckBox.Checked.ToString();
            My.MySettingsProperty.Settings.callHistoryDirection = callDirectionComboBox.SelectedItem as string;
            My.MySettingsProperty.Settings.callHistoryTiming = callTimingComboBox.SelectedItem as string;
            My.MySettingsProperty.Settings.Save();
            Close();
            Module1.actapp.CurrentView.RefreshView();
        }

        private void includeRecordingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The notice appears only when the user ticks the box after Load, not when it is
            // unticked.
            if (settingsLoaded && includeRecordingCheckBox.Checked)
                MessageBox.Show("Attaching the call recording audio file to each History item can increase the size of your attachments folder over time.", "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The button text decides the action. Load and a successful connect set it to "Disconnect
        /// RingCentral", and disconnecting sets it back.
        /// </summary>
        private void connectButton_Click(object sender, EventArgs e)
        {
            if (string.Compare(connectButton.Text, "Disconnect RingCentral", false) == 0)
            {
                DialogResult msgResult = MessageBox.Show("Are you sure you want to disconnect from RingCentral? You'll need to reconnect to make and log calls.", "Disconnect RingCentral", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (msgResult == System.Windows.Forms.DialogResult.Yes)
                {
                    API.disconnectFromRingCentral();
                    // Clearing softphoneMode sends later opens to the chooser through
                    // RouteSettingsView. The chooser is shown here directly.
                    My.MySettingsProperty.Settings.softphoneMode = "";
                    My.MySettingsProperty.Settings.Save();
                    accountPanel.Visible = false;
                    connectButton.Text = "Connect to RingCentral";
                    ShowChooser();
                }
            }
            else
                OnConnectToRingCentral(sender, e);
        }

        // Divider between the built-in device entries and the account's own
        // devices. Not a real device - selecting it snaps back to this computer.
        private const string DeviceDivider = "──────────────";

        /// <summary>
        /// Rebuilds the device list: the three built-in entries, then a divider and the account's
        /// device names only if API.deviceDictionary has any. It then re-selects the stored device.
        /// Owner drawing is needed so the divider appears as a line.
        /// </summary>
        public void addItemsToDefaultDevice()
        {
            try
            {
                defaultDeviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                defaultDeviceComboBox.DrawMode = DrawMode.OwnerDrawFixed;
                // This matches the phone combo's height. For example, a 23-pixel phone combo gives
                // 17-pixel items.
                defaultDeviceComboBox.ItemHeight = phoneNumbersComboBox.Height - 6;
                defaultDeviceComboBox.Height = phoneNumbersComboBox.Height;
                defaultDeviceComboBox.Items.Clear();
                defaultDeviceComboBox.Items.Add(API.thisComputerDeviceName);
                defaultDeviceComboBox.Items.Add(API.lastUsedDeviceName);
                defaultDeviceComboBox.Items.Add(API.mobileAppDeviceName);
                if (API.deviceDictionary.Count > 0)
                {
                    defaultDeviceComboBox.Items.Add(DeviceDivider);
                    foreach (var pair in API.deviceDictionary)
                        defaultDeviceComboBox.Items.Add(pair.Value);
                }
                string savedDevice = My.MySettingsProperty.Settings.defaultDevice;
                if (string.IsNullOrEmpty(savedDevice)) savedDevice = API.thisComputerDeviceName;
                // An empty stored device, one no longer on the list, or the divider text all fall
                // back to this computer. When the change handler is already subscribed (after
                // connecting), this selection is also saved.
                if (defaultDeviceComboBox.Items.Contains(savedDevice) && string.Compare(savedDevice, DeviceDivider, false) != 0)
                    defaultDeviceComboBox.SelectedItem = savedDevice;
                else
                    defaultDeviceComboBox.SelectedItem = API.thisComputerDeviceName;
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Draws the divider entry as a grey horizontal line and every other entry as vertically
        /// centred text. Only real entries get a focus rectangle.
        /// </summary>
        private void defaultDeviceComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The index is negative when there is no item to draw, such as an empty selection.
            if (e.Index < 0) return;
            e.DrawBackground();
            string item = defaultDeviceComboBox.Items[e.Index] as string;
            if (string.Compare(item, DeviceDivider, false) == 0)
            {
                // The line sits at the item's vertical middle. For example, Top 17 and Height 17
                // give y = 25, inset 4 pixels on each side.
                int y = e.Bounds.Top + e.Bounds.Height / 2;
                using (Pen pen = new Pen(Color.FromArgb(200, 206, 212)))
                    e.Graphics.DrawLine(pen, e.Bounds.Left + 4, y, e.Bounds.Right - 4, y);
            }
            else
            {
                TextRenderer.DrawText(e.Graphics, item, defaultDeviceComboBox.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter);
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// This persists the choice immediately, independent of OK. Selecting the divider reselects
        /// this computer, which re-enters the handler and saves that entry instead.
        /// </summary>
        private void defaultDeviceComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                string selected = defaultDeviceComboBox.SelectedItem as string;
                if (selected == null) return;
                if (string.Compare(selected, DeviceDivider, false) == 0)
                {
                    // Dividers aren't real devices - keyboard navigation can
                    // still land here; snap back to a real entry.
                    defaultDeviceComboBox.SelectedItem = API.thisComputerDeviceName;
                    return;
                }
                My.MySettingsProperty.Settings.defaultDevice = selected;
                // The built-in entries store only their name and leave deviceID as it was. Real
                // device names also store the matching dictionary key.
                if (string.Compare(selected, API.thisComputerDeviceName, false) != 0 &&
                    string.Compare(selected, API.lastUsedDeviceName, false) != 0 &&
                    string.Compare(selected, API.mobileAppDeviceName, false) != 0)
                {
                    // Not a built-in entry - must be a real device name, find its
                    // ID in the dictionary and persist that as the deviceID.
                    foreach (var pair in API.deviceDictionary)
                    {
                        // If two devices share a name, the first match in the dictionary's
                        // enumeration order supplies the ID.
                        if (string.Compare(pair.Value, selected, false) == 0)
                        {
                            My.MySettingsProperty.Settings.deviceID = pair.Key;
                            break;
                        }
                    }
                }
                My.MySettingsProperty.Settings.Save();
            }
#pragma warning disable CS0168 // Declared but never used
            catch (Exception ex)
            {
            }
#pragma warning restore CS0168 // Declared but never used
        }
        /// <summary>
        /// Each panel follows its radio. These three handlers are wired in InitializeComponent and
        /// also fire when Load sets the Checked values.
        /// </summary>
        private void manualHistoryButton_CheckedChanged(object sender, EventArgs e) { callHistoryPanel.Enabled = manualHistoryButton.Checked; }
        private void automaticHistoryButton_CheckedChanged(object sender, EventArgs e) { autoHistoryPanel.Enabled = automaticHistoryButton.Checked; }
        private void textHistoryCheckBox_CheckedChanged(object sender, EventArgs e) { textdirectionComboBox.Enabled = textHistoryCheckBox.Checked; }
        /// <summary>
        /// Runs when the user changes the three-way AI combo. RingCentral AI is accepted only if
        /// API.AceAccessAsync reports Allowed. Otherwise a message is shown and lastAiSource is
        /// restored, with loadingAiSource raised so the revert does not run this handler again.
        /// </summary>
        private async void aiSourceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loadingAiSource) return;
            string selection = aiSourceComboBox.SelectedItem as string;
            if (selection == null) return;

            if (selection == "RingCentral AI (ACE)")
            {
                var access = await API.AceAccessAsync();
                if (access != API.AceAccess.Allowed)
                {
                    MessageBox.Show(API.AceUnavailableMessage(access) + "\r\n\r\nYou can use CallManager AI instead.", "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    loadingAiSource = true;
                    aiSourceComboBox.SelectedItem = lastAiSource;
                    loadingAiSource = false;
                    return;
                }
            }
            else if (selection == "CallManager AI")
            {
                // The CallManager AI choice is always accepted. It only shows the recording
                // requirement.
                MessageBox.Show(
                    "CallManager AI builds its summary from the call recording, so a call has to be recorded to be summarized.\r\n\r\nTo get a summary for every call, turn on automatic call recording for all calls in your RingCentral settings.",
                    "CallManager AI", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // lastAiSource changes only for accepted choices, so a later refusal returns to the
            // last accepted one.
            lastAiSource = selection;
        }

        /// <summary>
        /// Only ticking is checked; unticking needs no access. The box is disabled during the await
        /// so it cannot be toggled while the check is pending. A refused check unticks it under the
        /// guard.
        /// </summary>
        private async void aiNotesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (loadingAiSource || !aiNotesCheckBox.Checked) return;
            aiNotesCheckBox.Enabled = false;
            var access = await API.AceAccessAsync();
            aiNotesCheckBox.Enabled = true;
            if (access != API.AceAccess.Allowed)
            {
                MessageBox.Show(API.AceUnavailableMessage(access), "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Information);
                loadingAiSource = true;
                aiNotesCheckBox.Checked = false;
                loadingAiSource = false;
            }
        }

        // Maps the combo display item to the persisted aiSummarySource value:
        // "RingCentral AI (ACE)" -> "ACE", "CallManager AI" -> "CallManager",
        // anything else -> "Off". AiSourceToDisplay maps back.

        private string AiSourceFromDisplay(object display)
        {
            switch (display as string)
            {
                case "RingCentral AI (ACE)": return "ACE";
                case "CallManager AI":       return "CallManager";
                default:                     return "Off";
            }
        }

        /// <summary>
        /// The match here is case-sensitive, unlike the checkbox path in Load. A stored "ace", for
        /// example, shows as "Off".
        /// </summary>
        private string AiSourceToDisplay(string source)
        {
            switch (source)
            {
                case "ACE":        return "RingCentral AI (ACE)";
                case "CallManager": return "CallManager AI";
                default:           return "Off";
            }
        }

        private void GroupBox2_Paint(object sender, PaintEventArgs e) { DrawGreyBorder(e, GroupBox2, Color.FromArgb(213, 219, 224)); }

        // Small info icon beside the user contact records note, drawn in the note's own color.
        private void userRecordsNoteIcon_Paint(object sender, PaintEventArgs e)
        {
            // In the 14x14 panel this draws an 11-pixel circle at 1,1. Inside it go a small square
            // dot at y 3.6 and a bar from y 6.2 to 10.4, forming an "i".
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Color ink = userRecordsNoteLabel.ForeColor;
            using (Pen pen = new Pen(ink, 1.2f))
                e.Graphics.DrawEllipse(pen, 1f, 1f, 11f, 11f);
            using (SolidBrush brush = new SolidBrush(ink))
            {
                e.Graphics.FillRectangle(brush, 6f, 3.6f, 1.6f, 1.6f);
                e.Graphics.FillRectangle(brush, 6f, 6.2f, 1.6f, 4.2f);
            }
        }

        /// <summary>
        /// This is wired to GroupBox3.Paint but draws nothing, so unlike GroupBox2 this group gets
        /// no border.
        /// </summary>
        private void GroupBox3_Paint(object sender, PaintEventArgs e)
        {
        }

        private void bandPhoneLabel_Click(object sender, EventArgs e)
        {
        }

        private void goToContactCheckBox_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
