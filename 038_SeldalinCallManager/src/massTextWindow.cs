/*
 * Runs a three-page card window that picks a set of contacts, counts those with a mobile number
 * and sends one typed message to each of them, one at a time, through API.placeText. The compose
 * page offers the current contact, the current lookup or a chosen group. Each change of option,
 * group or message text recounts or re-checks, which drives the count label, the time estimate and
 * whether Send is enabled. SendClicked builds a list with one entry per number, may ask first,
 * then shows the progress page and paces sends at SendsPerMinute. It ends early on Stop, on close,
 * or on failures judged to come from the account. Contacts the message did not reach collect in
 * unsentIds, which the done page can turn into the host's current contact list.
 */
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    /// <summary>
    /// Sends one text message to more than one contact.
    ///
    /// Each message is sent one at a time through the same path a single text uses.
    /// </summary>
    public class massTextWindow : CardWindow
    {
        /// <summary>
        /// Fixed card size in pixels. Every page panel starts at HeaderHeight and is CardHeight -
        /// HeaderHeight = 468 pixels tall, so the three pages exactly overlap.
        /// </summary>
        private const int CardWidth = 380;
        private const int CardHeight = 508;
        private const int HeaderHeight = 40;
        private const int SideMargin = 19;
        /// <summary>
        /// BodyWidth is 380 - 2 * 19 = 342. The group list, count label, message frame and the
        /// progress and done labels all share it, so their edges line up inside the side margin.
        /// </summary>
        private const int BodyWidth = CardWidth - 2 * SideMargin;
        /// <summary>
        /// The shared top edge of the Send, Cancel, Stop and Done buttons, so the button row stays
        /// in one place as the pages swap.
        /// </summary>
        private const int ActionTop = 422;

        /// <summary>How many messages go out before the rest of the minute is waited out.</summary>
        private const int SendsPerMinute = 40;

        /// <summary>At or below this many recipients the send starts without asking first.</summary>
        private const int ConfirmAbove = 250;

        /// <summary>At or above this the confirmation also suggests a marketing tool.</summary>
        private const int SuggestMarketingAbove = 500;

        /// <summary>
        /// Controls created by BuildControls, in page order: compose (composePanel), progress
        /// (busyPanel) and done (donePanel).
        /// </summary>
        private GlyphButton closeBtn;
        private Panel composePanel;
        private Label sendToLabel;
        private RadioButton contactRadio;
        private RadioButton lookupRadio;
        private RadioButton groupsRadio;
        private Panel groupsFrame;
        private ListBox groupsList;
        private Label countLabel;
        private Label messageLabel;
        private Panel messageFrame;
        private RichTextBox messageBox;
        private RoundedButton sendButton;
        private RoundedButton cancelButton;
        private Panel busyPanel;
        private Label busyLabel;
        private Label busyDetail;
        private RoundedButton stopButton;
        private Panel donePanel;
        private Panel tickIcon;
        private Label sentLabel;
        private LinkLabel unsentLink;
        private RoundedButton doneButton;

        /// <summary>
        /// Set by the Stop button. Checked before each send, so no further message is started once
        /// it is pressed. A message already on its way still lands.
        /// </summary>
        private bool stopRequested;

        /// <summary>
        /// Non-empty when the sending stopped early because the account itself had stopped
        /// working, which is not something a different message would fix.
        /// </summary>
        private string abandonedBecause;

        /// <summary>
        /// How many times in a row the same failure shape has to come back before carrying on
        /// asks RingCentral the same thing again for every remaining contact. Three failures
        /// of one shape is treated as the account being the problem, not the numbers.
        /// </summary>
        private const int SameFailureLimit = 3;

        /// <summary>How many contacts the current selection resolved to, for the send-size guidance.</summary>
        private int recipientCount;

        /// <summary>Contacts the message did not reach, whether it failed or was never sent.</summary>
        private readonly System.Collections.Generic.List<Guid> unsentIds;

        /// <summary>
        /// Set when the window is deactivated, so the recipient count can be taken again when it
        /// is activated while still on the compose page.
        /// </summary>
        private bool wasAway;

        /// <summary>Cached descriptor for the mobile phone field, or null if it cannot be found.</summary>
        private ContactFieldDescriptor mobileField;

        /// <summary>Whether mobileField has been looked for yet, so a missing field is not retried.</summary>
        private bool mobileFieldResolved;

        /// <summary>
        /// The order matters here. BuildControls must run before LoadGroups and
        /// PickAStartingOption, which fill and check the controls it creates. PickAStartingOption
        /// checks a radio before the window has a handle, so the count that check triggers is
        /// skipped, and the Shown handler takes it instead.
        /// </summary>
        public massTextWindow()
        {
            stopRequested = false;
            abandonedBecause = "";
            recipientCount = 0;
            unsentIds = new System.Collections.Generic.List<Guid>();
            wasAway = false;
            mobileField = null;
            mobileFieldResolved = false;
            // No system frame and no taskbar button; the window is a card of CardWidth by
            // CardHeight.
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(CardWidth, CardHeight);
            BackColor = Color.White;
            Font = new Font("Segoe UI", 9f);
            DoubleBuffered = true;
            ShowInTaskbar = false;
            HeaderDraggable = true;

            BuildControls();
            ApplyRoundedRegion();

            LoadGroups();
            PickAStartingOption();

            // Placeholder until the first real count. UpdateRecipientSummary later replaces it, or
            // blanks it when the count comes back as -1.
            countLabel.Text = Language.T("MassTextChecking", "Checking mobile numbers...");

            // This is the first real count: IsHandleCreated is now true, so UpdateRecipientSummary
            // no longer returns early.
            Shown += (_a0, _a1) => UpdateRecipientSummary();

            // The current contact, lookup or groups may change while another window is in front,
            // so the count is taken again on coming back to the compose page.
            Deactivate += (_a0, _a1) => MarkAsAway();
            Activated += (_a0, _a1) => RestoreAfterNotification();
        }

        /// <summary>
        /// Set on every deactivation, whatever page is showing. It stays set until the window is
        /// activated again while the compose page is visible.
        /// </summary>
        private void MarkAsAway()
        {
            wasAway = true;
        }

        private void RestoreAfterNotification()
        {
            // Recounts only when the window was left first and the compose page is showing.
            // Activation during sending or on the done page changes nothing and leaves the flag
            // set.
            if (wasAway && composePanel.Visible)
            {
                wasAway = false;
                UpdateRecipientSummary();
            }
        }

        private void BuildControls()
        {
            // BuildHeader and HeaderButton are inherited members. The close glyph sits 34 pixels
            // in from the card's right edge, inside the 40-pixel header.
            BuildHeader(CardWidth, HeaderHeight, Language.T("TextWindowTitle", "Text message"));

            closeBtn = HeaderButton(GlyphButton.Kind.Close, new Point(CardWidth - 34, 9));
            closeBtn.Click += (_a0, _a1) =>
            {
                // A send still running starts no further message once the window is closed.
                stopRequested = true;
                Close();
            };

            // --- Page 1: who, and the message ---
            composePanel = new Panel
            {
                Location = new Point(0, HeaderHeight),
                Size = new Size(CardWidth, CardHeight - HeaderHeight),
                BackColor = Color.White
            };

            sendToLabel = new Label
            {
                AutoSize = true,
                Location = new Point(SideMargin, 14),
                ForeColor = CardPalette.MutedColor,
                Font = new Font("Segoe UI", 8.25f),
                Text = Language.T("TextWindowSendTo", "SEND TO")
            };

            // The three source options are stacked 26 pixels apart (tops 36, 62 and 88). Because
            // they share one panel, checking one unchecks the others, and the newly checked one
            // recounts through MakeRadio's handler.
            contactRadio = MakeRadio(Language.T("MassTextCurrentContact", "Current contact"), 36);
            lookupRadio = MakeRadio(Language.T("MassTextCurrentLookup", "Current lookup"), 62);
            groupsRadio = MakeRadio(Language.T("MassTextSelectedGroup", "Selected group"), 88);
            // This is a second handler, on the group option only. The list is usable only while
            // this option is checked. Invalidate repaints the rows so DrawGroupRow switches
            // between the muted, unhighlighted look and the normal one.
            groupsRadio.CheckedChanged += (_a0, _a1) =>
            {
                groupsList.Enabled = groupsRadio.Checked;
                groupsList.Invalidate();
            };

            // Padding of 1 keeps the docked list inside the one-pixel border that PaintFrameBorder
            // draws around the frame.
            groupsFrame = new Panel
            {
                Location = new Point(SideMargin, 114),
                Size = new Size(BodyWidth, 132),
                BackColor = Color.White,
                Padding = new Padding(1)
            };
            // BorderStyle FixedSingle is a square corner nothing can round, so the frame
            // around the list is drawn here instead.
            groupsFrame.Paint += PaintFrameBorder;

            // Sorted keeps the names alphabetical whatever order GetGroups returns them in.
            // OwnerDrawFixed with ItemHeight 22 hands every row to DrawGroupRow.
            groupsList = new ListBox
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                IntegralHeight = false,
                Sorted = true,
                SelectionMode = SelectionMode.One,
                DrawMode = DrawMode.OwnerDrawFixed,
                ItemHeight = 22,
                Font = new Font("Segoe UI", 9f),
                ForeColor = CardPalette.TextColor
            };
            groupsList.DrawItem += DrawGroupRow;
            // Picking a different group recounts, which also re-checks whether Send is enabled.
            groupsList.SelectedIndexChanged += (_a0, _a1) => UpdateRecipientSummary();
            groupsFrame.Controls.Add(groupsList);

            // Fixed size rather than AutoSize, so a long count and estimate line stays within the
            // 342-pixel body width.
            countLabel = new Label
            {
                AutoSize = false,
                Location = new Point(SideMargin, 252),
                Size = new Size(BodyWidth, 18),
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = CardPalette.MutedColor,
                Font = new Font("Segoe UI", 9f)
            };

            messageLabel = new Label
            {
                AutoSize = true,
                Location = new Point(SideMargin, 278),
                ForeColor = CardPalette.MutedColor,
                Font = new Font("Segoe UI", 8.25f),
                Text = Language.T("TextWindowMessage", "MESSAGE")
            };

            // The padding keeps the typed text off the drawn border, with 10 pixels on the left
            // and 8 on the other sides.
            messageFrame = new Panel
            {
                Location = new Point(SideMargin, 298),
                Size = new Size(BodyWidth, 110),
                BackColor = Color.White,
                Padding = new Padding(10, 8, 8, 8)
            };
            messageFrame.Paint += PaintFrameBorder;

            // The emoji font lets typed emoji display. The message is later sent as typed; it is
            // trimmed only for the emptiness test.
            messageBox = new RichTextBox
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                ScrollBars = RichTextBoxScrollBars.Vertical,
                Font = new Font("Segoe UI Emoji", 9.75f),
                ForeColor = CardPalette.TextColor
            };
            // Every edit re-checks Send, so it stays disabled while the message is empty or only
            // whitespace.
            messageBox.TextChanged += (_a0, _a1) => UpdateSendEnabled();
            messageFrame.Controls.Add(messageBox);

            // Right edge lines up with the frames above.
            sendButton = new RoundedButton
            {
                Text = Language.T("ButtonSendMessage", "Send message"),
                Size = new Size(116, 32),
                Radius = 4,
                Location = new Point(CardWidth - SideMargin - 116, ActionTop),
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                FillTint = CardPalette.ActBlue,
                ForeColor = Color.White
            };
            sendButton.Click += SendClicked;

            // Cancel sits left of Send with an 8-pixel gap: 380 - 19 - 116 - 8 - 84 = 153.
            cancelButton = new RoundedButton
            {
                Text = Language.T("ButtonCancel", "Cancel"),
                Size = new Size(84, 32),
                Radius = 4,
                Location = new Point(CardWidth - SideMargin - 116 - 8 - 84, ActionTop),
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                FillTint = Color.White,
                ForeColor = CardPalette.ActBlue,
                BorderTint = CardPalette.ActBlue
            };
            cancelButton.Click += (_a0, _a1) => Close();

            composePanel.Controls.AddRange(new Control[]
            {
                sendToLabel, contactRadio, lookupRadio, groupsRadio, groupsFrame,
                countLabel, messageLabel, messageFrame,
                cancelButton, sendButton
            });

            // --- Page 2: progress ---
            busyPanel = new Panel
            {
                Location = new Point(0, HeaderHeight),
                Size = new Size(CardWidth, CardHeight - HeaderHeight),
                BackColor = Color.White,
                Visible = false
            };

            // The progress headline, such as "Sending 3 of 100", centred across the body width.
            busyLabel = new Label
            {
                AutoSize = false,
                Location = new Point(SideMargin, 120),
                Size = new Size(BodyWidth, 24),
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = CardPalette.TextColor,
                Font = new Font("Segoe UI", 11f)
            };

            // Two lines tall: the running sent and failed tally plus the time left, or the pause
            // notice while waiting out a minute.
            busyDetail = new Label
            {
                AutoSize = false,
                Location = new Point(SideMargin, 148),
                Size = new Size(BodyWidth, 44),
                TextAlign = ContentAlignment.TopCenter,
                ForeColor = CardPalette.MutedColor,
                Font = new Font("Segoe UI", 9f)
            };

            stopButton = new RoundedButton
            {
                Text = Language.T("ButtonStop", "Stop"),
                Size = new Size(84, 32),
                Radius = 4,
                Location = new Point(CardWidth - SideMargin - 84, ActionTop),
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                FillTint = Color.White,
                ForeColor = CardPalette.ActBlue,
                BorderTint = CardPalette.ActBlue
            };
            // Stop only sets the flag. The send loop sees it before the next message and during a
            // rate-limit pause, so the button is disabled and relabelled to show that the stop is
            // pending, not finished.
            stopButton.Click += (_a0, _a1) =>
            {
                stopRequested = true;
                stopButton.Text = Language.T("ButtonStopping", "Stopping");
                stopButton.Enabled = false;
            };

            busyPanel.Controls.AddRange(new Control[] { busyLabel, busyDetail, stopButton });

            // --- Page 3: done ---
            donePanel = new Panel
            {
                Location = new Point(0, HeaderHeight),
                Size = new Size(CardWidth, CardHeight - HeaderHeight),
                BackColor = Color.White,
                Visible = false
            };

            // Centred horizontally: (380 - 36) / 2 = 172.
            tickIcon = new Panel
            {
                Location = new Point((CardWidth - 36) / 2, 96),
                Size = new Size(36, 36),
                BackColor = Color.White
            };
            tickIcon.Paint += PaintTick;

            // Sixty pixels tall, enough for the outcome text, which can run to three lines (sent,
            // failed, stopped).
            sentLabel = new Label
            {
                AutoSize = false,
                Location = new Point(SideMargin, 148),
                Size = new Size(BodyWidth, 60),
                TextAlign = ContentAlignment.TopCenter,
                ForeColor = CardPalette.TextColor,
                Font = new Font("Segoe UI", 9.75f)
            };

            // Hidden until SendClicked finds at least one contact the message did not reach.
            unsentLink = new LinkLabel
            {
                AutoSize = false,
                Location = new Point(SideMargin, 216),
                Size = new Size(BodyWidth, 20),
                TextAlign = ContentAlignment.MiddleCenter,
                Visible = false,
                Font = new Font("Segoe UI", 9f),
                LinkColor = CardPalette.ActBlue,
                ActiveLinkColor = CardPalette.ActBlue,
                LinkBehavior = LinkBehavior.HoverUnderline
            };
            // Clicking it makes the unsent contacts the host's current contact list and closes
            // this window.
            unsentLink.LinkClicked += (_a0, _a1) => ShowUnsentLookup();

            doneButton = new RoundedButton
            {
                Text = Language.T("ButtonDone", "Done"),
                Size = new Size(90, 32),
                Radius = 4,
                Location = new Point(CardWidth - SideMargin - 90, ActionTop),
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                FillTint = CardPalette.ActBlue,
                ForeColor = Color.White
            };
            doneButton.Click += (_a0, _a1) => Close();

            donePanel.Controls.AddRange(new Control[] { tickIcon, sentLabel, unsentLink, doneButton });

            Controls.AddRange(new Control[]
            {
                closeBtn, headerPanel, composePanel, busyPanel, donePanel
            });
            // Keeps the close glyph above the header panel it overlaps, so it stays clickable.
            closeBtn.BringToFront();
        }

        /// <summary>
        /// Builds one source option at the side margin at the given top, wired to recount when it
        /// becomes checked.
        /// </summary>
        private RadioButton MakeRadio(string text, int top)
        {
            RadioButton radio = new RadioButton()
            {
                AutoSize = true,
                Location = new Point(SideMargin, top),
                Text = text,
                Font = new Font("Segoe UI", 9.75f),
                ForeColor = CardPalette.TextColor,
                FlatStyle = FlatStyle.System
            };
            // Only the option being checked recounts, so one change is not counted twice.
            radio.CheckedChanged += (_a0, _a1) =>
            {
                if (radio.Checked)
                {
                    UpdateRecipientSummary();
                }
            };
            return radio;
        }

        // Owner-drawn so the highlight can be the button blue rather than the fixed system blue,
        // which visibly clashes with the rest of the card.
        private void DrawGroupRow(object sender, DrawItemEventArgs e)
        {
            // The index is -1 when there is no item to draw, and Items[-1] would throw.
            if (e.Index < 0)
            {
                return;
            }
            bool enabled = groupsList.Enabled;
            // A disabled list shows no highlight even if an item is still selected, so the old
            // group does not look chosen while another option is active.
            bool selected = enabled && (e.State & DrawItemState.Selected) == DrawItemState.Selected;

            using (SolidBrush fill = new SolidBrush(selected ? CardPalette.ActBlue : Color.White))
            {
                e.Graphics.FillRectangle(fill, e.Bounds);
            }
            using (SolidBrush text = new SolidBrush(selected ? Color.White
                : enabled ? CardPalette.TextColor : CardPalette.MutedColor))
            using (StringFormat format = new StringFormat())
            {
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.NoWrap;
                // Text is inset 8 pixels on the left and 4 on the right (12 off the width),
                // centred vertically, and cut with an ellipsis instead of wrapping.
                RectangleF bounds = new RectangleF(e.Bounds.X + 8, e.Bounds.Y, e.Bounds.Width - 12, e.Bounds.Height);
                e.Graphics.DrawString(Conversions.ToString(groupsList.Items[e.Index]), e.Font, text, bounds, format);
            }
        }

        // --------- groups ---------

        private void LoadGroups()
        {
            try
            {
                // Only names are kept. CountWithMobile and Recipients look each group up again by
                // name, and a read failure part way leaves whatever names were already added.
                foreach (Group group in Module1.actapp.ActFramework.Groups.GetGroups(null))
                {
                    groupsList.Items.Add(group.Name);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            // Starts disabled. The group option's CheckedChanged handler enables it whenever that
            // option is checked.
            groupsList.Enabled = false;
        }

        /// <summary>
        /// Defaults to the current contact because for it ticking no boxes and typing is enough.
        /// The other two need a selection first, and whether they have one is shown on the page.
        /// </summary>
        private void PickAStartingOption()
        {
            if (CurrentContactHasMobile())
            {
                contactRadio.Checked = true;
                return;
            }

            // Without a mobile number, the current-contact option is greyed out and relabelled,
            // and the lookup option becomes the default. UpdateSendEnabled also refuses a checked
            // but disabled contact option.
            contactRadio.Enabled = false;
            contactRadio.Text = Language.T("MassTextCurrentNoMobile", "Current contact (no mobile number)");
            lookupRadio.Checked = true;
        }

        private bool CurrentContactHasMobile()
        {
            // True only for a non-blank number. A missing contact, a missing field or a failed
            // read all come back empty or null, and count as having no mobile.
            return !string.IsNullOrWhiteSpace(MobileOf(CurrentContact()));
        }

        /// <summary>
        /// The contact showing in Act!, or null if it cannot be read.
        /// </summary>
        private Contact CurrentContact()
        {
            try
            {
                return Module1.actapp.ApplicationState.CurrentContact;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                return null;
            }
        }

        private ContactFieldDescriptor MobilePhoneField()
        {
            // The flag is set before the lookup, so a failed or null result is cached as null, and
            // later calls return it without trying again.
            if (!mobileFieldResolved)
            {
                mobileFieldResolved = true;
                try
                {
                    mobileField = Module1.GetContactField("MOBILE_PHONE", "Mobile Phone");
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    mobileField = null;
                    ProjectData.ClearProjectError();
                }
            }
            return mobileField;
        }

        private string MobileOf(Contact contact)
        {
            if (contact == null)
            {
                return "";
            }
            ContactFieldDescriptor field = MobilePhoneField();
            if (field == null)
            {
                return "";
            }
            try
            {
                // The as cast gives null for a value that is not a string. Callers test with
                // IsNullOrWhiteSpace, which treats null like empty.
                return field.GetValue(contact) as string;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                return "";
            }
        }

        // --------- recipients ---------

        /// <summary>
        /// How many contacts in the selected source have a mobile number, and roughly how long
        /// sending to them will take. A group or lookup is counted with a database query rather
        /// than by walking the contact list.
        /// </summary>
        private void UpdateRecipientSummary()
        {
            if (!IsHandleCreated)
            {
                // RadioButton.Checked can move before the window exists, on the way to the right
                // default; the count is taken once the window is shown.
                return;
            }

            // There are three labels. -1 (unknown) blanks it, 0 explains there is nothing to send,
            // and a positive count adds the estimate; for example, 100 reads "100 contacts with a
            // mobile number | about 3 minutes".
            recipientCount = CountWithMobile();
            if (recipientCount < 0)
            {
                countLabel.Text = "";
            }
            else if (recipientCount == 0)
            {
                countLabel.Text = Language.T("MassTextNoneWithMobile", "No contacts with a mobile number in this selection");
            }
            else
            {
                countLabel.Text = Language.TCount("MassTextWithMobile",
                    "{0} contact with a mobile number", "{0} contacts with a mobile number",
                    recipientCount) + "  |  " + EstimateText(recipientCount);
            }

            // Runs last so that Send reflects the new recipientCount.
            UpdateSendEnabled();
        }

        /// <summary>-1 when the mobile field is missing or the count could not be taken.</summary>
        private int CountWithMobile()
        {
            ContactFieldDescriptor field = MobilePhoneField();
            // Without the mobile field nothing can be counted, so -1 blanks the label instead of
            // claiming zero.
            if (field == null)
            {
                return -1;
            }

            try
            {
                if (contactRadio.Checked)
                {
                    return CurrentContactHasMobile() ? 1 : 0;
                }
                if (lookupRadio.Checked)
                {
                    // Narrows the current contact list to contacts whose mobile field has some
                    // value, and counts what the query returns. This counts contacts, while
                    // Recipients keeps one entry per distinct number, so a send can reach fewer
                    // than the label shows.
                    return Module1.actapp.ActFramework.Lookups
                        .LookupContactsNarrow(Module1.actapp.ApplicationState.CurrentContactList,
                            ValueEnum.Some, OperatorEnum.Some, field)
                        .GetContacts(null).Count;
                }

                // No group selected counts as zero, which keeps Send disabled.
                string name = (string)groupsList.SelectedItem;
                if (name == null)
                {
                    return 0;
                }
                // Groups are matched by name ignoring case, and the first match is counted.
                // Recipients instead walks every group whose name matches this way.
                foreach (Group group in Module1.actapp.ActFramework.Groups.GetGroups(null))
                {
                    if (string.Equals(group.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return Module1.actapp.ActFramework.Lookups
                            .LookupContactsNarrow(ValueEnum.Some, OperatorEnum.Some, field, group)
                            .GetContacts(null).Count;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                return -1;
            }
        }

        /// <summary>Rough time a send of this size takes at SendsPerMinute.</summary>
        private string EstimateText(int count)
        {
            // Up to 40 recipients fit inside the first minute's allowance, so no minutes are
            // computed.
            if (count <= SendsPerMinute)
            {
                return Language.T("MassTextUnderMinute", "under a minute");
            }
            // For example, 100 gives ceil(2.5) = 3 minutes, and 2500 gives ceil(62.5) = 63
            // minutes, shown as 1 hour 3 minutes. 2400 is exactly 60 minutes, so the remainder is
            // 0 and it reads "about 1 hour".
            int estimatedMinutes = (int)Math.Ceiling((double)count / (double)SendsPerMinute);
            if (estimatedMinutes < 60)
            {
                return Language.T("MassTextAboutMinutes", "about {0} minutes", estimatedMinutes.ToString());
            }
            int hours = estimatedMinutes / 60;
            int remainder = estimatedMinutes % 60;
            if (remainder == 0)
            {
                return Language.TCount("MassTextAboutHours", "about {0} hour", "about {0} hours", hours);
            }
            return Language.TCount("MassTextAboutHoursMinutes", "about {0} hour {1} minutes", "about {0} hours {1} minutes",
                hours, remainder);
        }

        private void UpdateSendEnabled()
        {
            // Send needs non-blank message text. An unknown count of -1 does not disable it; only
            // an explicit zero does.
            bool enabled = Operators.CompareString(messageBox.Text.Trim(), "", false) != 0;
            if (recipientCount == 0)
            {
                enabled = false;
            }
            // The group option with no group picked cannot send, whatever the last count was.
            if (groupsRadio.Checked && groupsList.SelectedIndex < 0)
            {
                enabled = false;
            }
            if (contactRadio.Checked && !contactRadio.Enabled)
            {
                enabled = false;
            }
            sendButton.Enabled = enabled;
            // A disabled button also gets a pale grey-blue fill, and Invalidate repaints it with
            // the new tint.
            sendButton.FillTint = enabled ? CardPalette.ActBlue : Color.FromArgb(160, 180, 198);
            sendButton.Invalidate();
        }

        /// <summary>One entry per number, so a household filed under two contacts is messaged once.</summary>
        private void AddRecipient(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Contact, string>> list,
                                  System.Collections.Generic.HashSet<string> seen, Contact c)
        {
            string number = MobileOf(c);
            // The number is trimmed before the duplicate test, and the set ignores case, but
            // spaces or dashes inside a number still make two entries. The first contact seen with
            // a number keeps it; later contacts with the same number are skipped and are never
            // recorded as unsent.
            if (!string.IsNullOrWhiteSpace(number) && seen.Add(number.Trim()))
            {
                list.Add(new System.Collections.Generic.KeyValuePair<Contact, string>(c, number.Trim()));
            }
        }

        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Contact, string>> Recipients()
        {
            // One set covers the whole list, so duplicates are caught across the whole selection,
            // including across groups.
            System.Collections.Generic.HashSet<string> seen = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Contact, string>> list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Contact, string>>();

            try
            {
                if (contactRadio.Checked)
                {
                    // CurrentContact may be null. MobileOf then returns empty, nothing is added,
                    // and an empty list comes back.
                    AddRecipient(list, seen, CurrentContact());
                    return list;
                }

                if (lookupRadio.Checked)
                {
                    // Reads every contact in the current list one by one and checks each mobile
                    // number, unlike the count, which uses a query.
                    foreach (Contact c in (DataList)Module1.actapp.ApplicationState.CurrentContactList)
                    {
                        AddRecipient(list, seen, c);
                    }
                    return list;
                }

                string name = (string)groupsList.SelectedItem;
                if (name == null)
                {
                    return list;
                }
                foreach (Group group in Module1.actapp.ActFramework.Groups.GetGroups(null))
                {
                    if (!string.Equals(group.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    foreach (Contact c in (DataList)group.GetContacts(null))
                    {
                        AddRecipient(list, seen, c);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure part way returns the recipients gathered so far, and SendClicked then
                // sends to them as if the list were complete.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }

            return list;
        }

        // --------- sending ---------

        private async void SendClicked(object sender, EventArgs e)
        {
            // An async void click handler running on the UI thread. Each await lets the window
            // repaint and lets Stop and close clicks set stopRequested between messages.
            string message = messageBox.Text;
            if (Operators.CompareString(message.Trim(), "", false) == 0)
            {
                return;
            }

            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Contact, string>> recipients = Recipients();
            if (recipients.Count == 0)
            {
                // An empty list skips the progress page and goes straight to the done page with
                // this explanation.
                sentLabel.Text = Language.T("MassTextNothingSent", "Nobody in that selection has a mobile number, so nothing was sent.");
                ShowPanel(donePanel);
                return;
            }

            // Only more than 250 asks first: 250 sends straight away, 251 shows the confirmation.
            // Cancelling leaves the compose page as it was.
            if (recipients.Count > ConfirmAbove && !ConfirmLargeSend(recipients.Count))
            {
                return;
            }

            // The Stop button is reset to its normal state before the progress page shows.
            stopRequested = false;
            stopButton.Text = Language.T("ButtonStop", "Stop");
            stopButton.Enabled = true;

            ShowPanel(busyPanel);

            // Per-run tallies and failure tracking all start fresh here.
            unsentIds.Clear();
            abandonedBecause = "";
            int sent = 0;
            int failed = 0;
            int consecutiveSameFailure = 0;
            string sameFailureCode = "";

            // The minute window counts attempts, successes and failures alike, from when the loop
            // starts.
            int sentThisMinute = 0;
            Stopwatch minuteTimer = new Stopwatch();
            minuteTimer.Start();

            // scheduled marks the first index never tried. It stays at the full count unless Stop
            // breaks the loop. It then decides which contacts the final loop records and which
            // wording the unsent link uses.
            int scheduled = recipients.Count;
            for (int i = 0; i <= recipients.Count - 1; i++)
            {
                if (stopRequested)
                {
                    scheduled = i;
                    break;
                }

                busyLabel.Text = Language.T("MassSendingProgress", "Sending {0} of {1}", (i + 1).ToString(), recipients.Count.ToString());
                // The remaining figure leaves out the message about to go. On message 1 of 100 the
                // detail reads 0 sent with the estimate for 99 left.
                busyDetail.Text = ProgressDetail(sent, failed, recipients.Count - i - 1);

                // The result says only whether this one message went. On failure, the code and
                // text for it are read afterwards from API.LastSmsErrorCode and API.LastSmsError.
                bool ok = await API.placeText(recipients[i].Key, recipients[i].Value, message, false, false);

                if (ok)
                {
                    sent++;
                    consecutiveSameFailure = 0;
                    sameFailureCode = "";
                }
                else
                {
                    failed++;
                    RememberUnsent(recipients[i].Key);

                    if (API.IsAccountLevelSmsError(API.LastSmsErrorCode))
                    {
                        // A bad From number, a number that is not SMS-enabled, and so on. Every
                        // remaining contact would fail the same way, and would be told so again.
                        abandonedBecause = API.LastSmsError;
                    }
                    else
                    {
                        // Counts failures in a row that share one non-empty code. Codes A, A, A
                        // give 1, 2, 3 and end the run; A, B, A give 1, 1, 1. An empty code always
                        // restarts at 1, so failures without a code never end the run, and any
                        // success resets the count to zero.
                        if (Operators.CompareString(API.LastSmsErrorCode, "", false) != 0
                            && Operators.CompareString(API.LastSmsErrorCode, sameFailureCode, false) == 0)
                        {
                            consecutiveSameFailure += 1;
                        }
                        else
                        {
                            consecutiveSameFailure = 1;
                            sameFailureCode = API.LastSmsErrorCode;
                        }
                        if (consecutiveSameFailure >= SameFailureLimit)
                        {
                            abandonedBecause = API.LastSmsError;
                        }
                    }

                    // Once the run is abandoned, every contact after this one is recorded as
                    // unsent and the loop ends. scheduled stays at the full count, so the link
                    // reads "did not go through" and not "not sent to".
                    if (Operators.CompareString(abandonedBecause, "", false) != 0)
                    {
                        for (int j = i + 1; j <= recipients.Count - 1; j++)
                        {
                            RememberUnsent(recipients[j].Key);
                        }
                        break;
                    }
                }

                // Once SendsPerMinute messages have gone, the rest of that minute is waited out
                // before the next one, and the count starts again.
                sentThisMinute++;
                // There is no pause after the last message. For example, if 40 attempts took 25
                // seconds, the wait is 60000 - 25000 = 35000 ms. If they already took a minute or
                // more, the wait is not positive and only the counters reset.
                if (sentThisMinute >= SendsPerMinute && i < recipients.Count - 1)
                {
                    int wait = 60000 - (int)minuteTimer.ElapsedMilliseconds;
                    if (wait > 0)
                    {
                        busyDetail.Text = Language.TCount("MassTextSent", "{0} sent", "{0} sent", sent) + "\r\n" +
                                         Language.T("MassTextPausing", "Pausing so RingCentral's limit is not exceeded");
                        DateTime until = DateTime.UtcNow.AddMilliseconds(wait);
                        // Polling a UTC deadline in 250 ms steps lets Stop end the pause within
                        // about a quarter second instead of after the whole wait.
                        while (DateTime.Compare(DateTime.UtcNow, until) < 0 && !stopRequested)
                        {
                            await Task.Delay(250);
                        }
                    }
                    // The minute restarts after the pause, or at once if none was needed, so the
                    // next 40 attempts get a fresh 60 seconds.
                    minuteTimer.Restart();
                    sentThisMinute = 0;
                }
            }

            // Contacts a stop left unreached are remembered too, so they can be looked up afterwards.
            for (int i = scheduled; i <= recipients.Count - 1; i++)
            {
                // RememberUnsent skips IDs it already holds, so a contact is never listed twice.
                RememberUnsent(recipients[i].Key);
            }

            // Outcome reads abandonedBecause and stopRequested, so it must run after the loop has
            // finished setting them.
            sentLabel.Text = Outcome(sent, failed, recipients.Count);
            // The count covers failed contacts and never-tried ones alike.
            unsentLink.Visible = unsentIds.Count > 0;
            unsentLink.Text = UnsentLinkText(scheduled < recipients.Count);
            ShowPanel(donePanel);
            // Moves keyboard focus to Done, because the compose controls that held it are now
            // hidden.
            doneButton.Select();
        }

        private string ProgressDetail(int sent, int failed, int remaining)
        {
            // For example, "12 sent, 2 failed" and then, on a new line, "about 3 minutes left" for
            // 86 remaining (ceil(2.15) = 3). The failed part appears only above zero, and the time
            // line is dropped on the last message.
            string text = Language.TCount("MassTextSent", "{0} sent", "{0} sent", sent);
            if (failed > 0)
            {
                text = text + ", " + Language.TCount("MassTextFailed", "{0} failed", "{0} failed", failed);
            }
            if (remaining > 0)
            {
                text = text + "\r\n" + Language.T("MassTextLeft", "{0} left", EstimateText(remaining));
            }
            return text;
        }

        /// <summary>Returns true when the send should go ahead.</summary>
        private bool ConfirmLargeSend(int count)
        {
            // The body carries the count and its estimate. For example, 300 reads "This sends 300
            // messages and takes about 8 minutes", since ceil(7.5) = 8.
            string text = Language.TCount("MassTextConfirmBody",
                "This sends {0} message and takes {1}.\r\n\r\nYou can carry on working in Act! while it runs, and you can stop it part way.",
                "This sends {0} messages and takes {1}.\r\n\r\nYou can carry on working in Act! while it runs, and you can stop it part way.",
                count, new object[] { EstimateText(count) });
            // The marketing note is added from 500 upward. Between 251 and 499 only the plain
            // confirmation shows.
            if (count >= SuggestMarketingAbove)
            {
                text = text + "\r\n\r\n" + Language.T("MassTextMarketingNote",
                    "A send this size may be better suited to an email or SMS marketing tool. How many messages an account can send also depends on its RingCentral plan and messaging registration.");
            }
            // Only OK goes ahead. Cancel, or closing the box, returns false.
            return MessageBox.Show(this, text, Language.TCount("MassTextConfirmTitle", "Send to {0} contact?", "Send to {0} contacts?", count),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK;
        }

        private string Outcome(int sent, int failed, int total)
        {
            // An abandoned run leads with the stored error text, adds how many went out if any
            // did, and leaves out the failed and stopped lines.
            if (Operators.CompareString(abandonedBecause, "", false) != 0)
            {
                string text = abandonedBecause;
                if (sent > 0)
                {
                    text = text + "\r\n" + Language.TCount("MassTextWentOutBefore",
                        "{0} message went out before it stopped.", "{0} messages went out before it stopped.", sent);
                }
                return text;
            }

            string outcome = Language.TCount("MassTextSentToContacts",
                    "Your message was sent to {0} contact.", "Your message was sent to {0} contacts.", sent);
            if (failed > 0)
            {
                outcome = outcome + "\r\n" + Language.T("MassTextDidNotGoThrough", "{0} did not go through.", failed.ToString());
            }
            // Shown only when Stop or close came before every recipient was tried. For example,
            // 100 recipients with 30 sent and 2 failed reads "Stopped with 68 still to send."
            if (stopRequested && sent + failed < total)
            {
                outcome = outcome + "\r\n" + Language.T("MassTextStillToSend", "Stopped with {0} still to send.", (total - sent - failed).ToString());
            }
            return outcome;
        }

        private void RememberUnsent(Contact contact)
        {
            if (contact == null)
            {
                return;
            }
            try
            {
                // Reading ID is inside the try, so a contact whose ID cannot be read is left out
                // of the list.
                Guid id = contact.ID;
                if (!unsentIds.Contains(id))
                {
                    unsentIds.Add(id);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        private string UnsentLinkText(bool stopped)
        {
            // stopped is true when the loop broke on Stop before trying everyone. The count
            // includes both failed and untried contacts either way.
            if (stopped)
            {
                return Language.TCount("MassTextLookupNotSent",
                    "Look up the contact that was not sent to", "Look up the {0} contacts that were not sent to", unsentIds.Count);
            }
            return Language.TCount("MassTextLookupFailed",
                "Look up the contact that did not go through", "Look up the {0} contacts that did not go through", unsentIds.Count);
        }

        private void ShowUnsentLookup()
        {
            if (unsentIds.Count == 0)
            {
                return;
            }
            // The IDs are copied into an array before the call, and the delegate captures that
            // array.
            Guid[] ids = unsentIds.ToArray();
            try
            {
                // The work runs through Module1.actapp.Invoke. Failures inside or around it are
                // caught, so the window still closes.
                Module1.actapp.Invoke(new Action(delegate
                {
                    try
                    {
                        ContactList list = Module1.actapp.ActFramework.Contacts.GetContactsByID(null, ids);
                        Module1.actapp.ApplicationState.SetCurrentContactList(list, null);
                        // One contact opens in the detail view, and several open in the list view.
                        if (ids.Length == 1)
                        {
                            Module1.actapp.UIContactManager.ShowDetailView();
                        }
                        else
                        {
                            Module1.actapp.UIContactManager.ShowListView();
                        }
                    }
                    catch (Exception inner)
                    {
                        ProjectData.SetProjectError(inner);
                        ProjectData.ClearProjectError();
                    }
                }));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            // Closes whether or not the lookup could be shown.
            Close();
        }

        private void ShowPanel(Panel which)
        {
            // After each call exactly one page is visible; the three share the same location below
            // the header.
            composePanel.Visible = which == composePanel;
            busyPanel.Visible = which == busyPanel;
            donePanel.Visible = which == donePanel;
        }

        // --------- drawing ---------

        private void PaintFrameBorder(object sender, PaintEventArgs e)
        {
            Control host = (Control)sender;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Width - 1 and Height - 1 keep the right and bottom strokes inside the control; the
            // radius of 4 matches the buttons' Radius.
            using (GraphicsPath path = RoundedRectPath(new Rectangle(0, 0, host.Width - 1, host.Height - 1), 4))
            using (Pen pen = new Pen(CardPalette.BorderColor))
            {
                e.Graphics.DrawPath(pen, path);
            }
        }

        private void PaintTick(object sender, PaintEventArgs e)
        {
            Control host = (Control)sender;
            // Clears to the panel's own colour first, so the anti-aliased circle edge blends with
            // the background.
            e.Graphics.Clear(host.BackColor);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            using (SolidBrush circle = new SolidBrush(CardPalette.SuccessGreen))
            {
                e.Graphics.FillEllipse(circle, 0, 0, host.Width - 1, host.Height - 1);
            }
            using (Pen tick = new Pen(Color.White, 2.6f))
            {
                tick.StartCap = LineCap.Round;
                tick.EndCap = LineCap.Round;
                tick.LineJoin = LineJoin.Round;
                // The points are fractions of the width, so on the 36-pixel icon the tick runs
                // from (10.1, 18.7) down to (15.8, 24.5) and up to (26.6, 12.2).
                float s = host.Width;
                e.Graphics.DrawLines(tick, new PointF[]
                {
                    new PointF(s * 0.28f, s * 0.52f),
                    new PointF(s * 0.44f, s * 0.68f),
                    new PointF(s * 0.74f, s * 0.34f)
                });
            }
        }
    }
}
