using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Seldalin.CallManager.My.Resources;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager
{
    /// <summary>
    ///     The text-message card (349 x 287): a compose step with the
    ///     recipient line and a message frame, sent to the number shown,
    ///     then a done step confirming the message was sent.
    /// </summary>
    public class textMessageWindow : CardWindow
    {
        /// <summary>
        /// The card's fixed size. Every layout value below, and the grow and shrink in
        /// ShowSendError and ClearSendError, works from these.
        /// </summary>
        private const int CardWidth = 349;
        private const int CardHeight = 287;
        private const int HeaderHeight = 40;
        /// <summary>
        /// BodyWidth is CardWidth minus both margins: 349 - 2 * 19 = 311.
        /// </summary>
        private const int SideMargin = 19;
        private const int BodyWidth = 311;
        /// <summary>
        /// Top of the Send and Done buttons in the default layout. ShowSendError moves Send below
        /// this by errorRoom.
        /// </summary>
        private const int ActionTop = 200;

        private readonly string actNumber;
        private readonly Contact textingContact;
        private readonly Company textingCompany;

        private GlyphButton closeBtn;

        // Compose step.
        private Panel composePanel;
        private Label toLabel;
        private Label messageLabel;
        private Panel messageFrame;
        private RichTextBox messageBox;
        private RoundedButton sendButton;
        // Shown between the message frame and the action row only when a send
        // fails — zero room / hidden otherwise, so the card keeps its default
        // layout on a normal send.
        private Label errorLabel;
        /// <summary>
        /// The extra height added for the error wording. It is 0 whenever errorLabel is hidden.
        /// </summary>
        private int errorRoom;

        // Done step.
        private Panel donePanel;
        private Panel tickIcon;
        private Label sentLabel;
        private LinkLabel anotherLink;
        private RoundedButton doneButton;

        /// <summary>
        ///     Builds the compose/done text-message card bound to one phone number
        ///     and the contact or company the message is for.
        /// </summary>
        /// <param name="phoneNumber">The recipient phone number.</param>
        /// <param name="forContact">The contact the text is for, or null.</param>
        /// <param name="forCompany">The company the text is for, or null.</param>
        public textMessageWindow(string phoneNumber, Contact forContact = null, Company forCompany = null)
        {
            actNumber = phoneNumber;
            textingContact = forContact;
            textingCompany = forCompany;

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(CardWidth, CardHeight);
            BackColor = Color.White;
            Font = new Font("Segoe UI", 9f);
            DoubleBuffered = true;
            ShowInTaskbar = false;
            HeaderDraggable = true;

            BuildControls();
            // The rounded region is built after ClientSize is set so that it matches the 349 x 287
            // card.
            ApplyRoundedRegion();
            // Must run after BuildControls because it fills the To line and focuses the message
            // box.
            ShowCompose();
        }

        // ----- controls -----

        /// <summary>
        ///     Builds the header, the compose panel (To line, message frame,
        ///     send button) and the done panel (tick, confirmation, another
        ///     link, Done). The card switches between the two panels.
        /// </summary>
        private void BuildControls()
        {
            BuildHeader(CardWidth, HeaderHeight, Language.T("TextWindowTitle", "Text message"));
            closeBtn = HeaderButton(GlyphButton.Kind.Close, new Point(315, 9));
            closeBtn.Click += delegate { Close(); };

            // --- compose panel ---
            composePanel = new Panel
            {
                Location = new Point(0, HeaderHeight),
                Size = new Size(CardWidth, CardHeight - HeaderHeight),
                BackColor = Color.White
            };

            // To line — "To: name | number" (just the number when there is no
            // resolved name), wrapping to a second line if it needs it.
            toLabel = new Label
            {
                AutoSize = false,
                Location = new Point(SideMargin, 12),
                Size = new Size(BodyWidth, 32),
                TextAlign = ContentAlignment.TopLeft,
                ForeColor = CardPalette.TextColor,
                Font = new Font("Segoe UI", 9.75f)
            };

            messageLabel = new Label
            {
                AutoSize = true,
                Location = new Point(SideMargin, 43),
                ForeColor = CardPalette.MutedColor,
                Font = new Font("Segoe UI", 8.25f),
                Text = Language.T("TextWindowMessage", "MESSAGE")
            };

            messageFrame = new Panel
            {
                Location = new Point(SideMargin, 66),
                Size = new Size(BodyWidth, 124),
                BackColor = Color.White,
                Padding = new Padding(10, 8, 8, 8)   // clear the RTB's internal scrollbar so it never covers the left border
            };
            // Border painted in PaintFrameBorder below, not via BorderStyle.FixedSingle.
            messageFrame.Paint += new PaintEventHandler(PaintFrameBorder);
            // RichTextBox rather than TextBox so the message can carry emoji:
            // Segoe UI Emoji draws in colour on a RichTextBox.
            messageBox = new RichTextBox
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                ScrollBars = RichTextBoxScrollBars.Vertical,
                Font = new Font("Segoe UI Emoji", 9.75f),
                ForeColor = CardPalette.TextColor
            };
            // Any edit clears a send error so the card returns to its default
            // height, and re-evaluates whether Send is enabled.
            messageBox.TextChanged += delegate
            {
                // Clearing the error first means a stale failure never stays on screen beside
                // edited text.
                ClearSendError();
                UpdateSendEnabled();
            };
            messageFrame.Controls.Add(messageBox);

            // Placed between the message frame and the action row; shown only
            // when a send fails (ShowSendError), pushing the row down and growing
            // the card for the wording — then restored (ClearSendError) once the
            // user edits or re-opens.
            errorLabel = new Label
            {
                AutoSize = false,
                Location = new Point(SideMargin, 196),
                Size = new Size(BodyWidth, 44),
                Visible = false,
                TextAlign = ContentAlignment.TopLeft,
                ForeColor = CardPalette.DangerRed,
                Font = new Font("Segoe UI", 8.75f)
            };

            // Right-aligned: x = 349 - 19 - 116 = 214.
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
            sendButton.Click += new EventHandler(SendClicked);

            composePanel.Controls.AddRange(new Control[] { toLabel, messageLabel, messageFrame, errorLabel, sendButton });

            // --- done panel ---
            donePanel = new Panel
            {
                Location = new Point(0, HeaderHeight),
                Size = new Size(CardWidth, CardHeight - HeaderHeight),
                BackColor = Color.White,
                Visible = false
            };

            // Centred: x = (349 - 36) / 2 = 156.
            tickIcon = new Panel
            {
                Location = new Point((CardWidth - 36) / 2, 26),
                Size = new Size(36, 36),
                BackColor = Color.White
            };
            tickIcon.Paint += new PaintEventHandler(PaintTick);

            sentLabel = new Label
            {
                AutoSize = false,
                Location = new Point(SideMargin, 78),
                Size = new Size(BodyWidth, 46),
                TextAlign = ContentAlignment.TopCenter,
                ForeColor = CardPalette.TextColor,
                Font = new Font("Segoe UI", 9.75f)
            };

            anotherLink = new LinkLabel
            {
                AutoSize = false,
                Location = new Point(SideMargin, 132),
                Size = new Size(BodyWidth, 20),
                TextAlign = ContentAlignment.MiddleCenter,
                Text = Language.T("TextSendAnother", "Send another message?"),
                Font = new Font("Segoe UI", 9f),
                LinkColor = CardPalette.ActBlue,
                ActiveLinkColor = CardPalette.ActBlue,
                LinkBehavior = LinkBehavior.HoverUnderline
            };
            anotherLink.LinkClicked += new LinkLabelLinkClickedEventHandler(AnotherClicked);

            // Right-aligned: x = 349 - 19 - 90 = 240.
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
            doneButton.Click += delegate { Close(); };
            donePanel.Controls.AddRange(new Control[] { tickIcon, sentLabel, anotherLink, doneButton });

            Controls.AddRange(new Control[] { closeBtn, headerPanel, composePanel, donePanel });
            // Keeps the close glyph above the header panel it sits on.
            closeBtn.BringToFront();
        }

        // ----- compose panel logic -----

        /// <summary>
        ///     Send enables once the message has any characters.
        /// </summary>
        private void UpdateSendEnabled()
        {
            // A whitespace-only message counts as empty. SendClicked applies the same test, so a
            // blank message can never be sent.
            bool enabled = (messageBox.Text.Trim() != "");
            sendButton.Enabled = enabled;
            sendButton.FillTint = enabled
                ? CardPalette.ActBlue
                : Color.FromArgb(160, 180, 198);
            sendButton.Invalidate();
        }

        /// <summary>
        ///     Puts up the send-failure wording between the message frame and the
        ///     action row, moves the send button down and grows the card by the
        ///     wording's height, so the message box keeps its size.
        /// </summary>
        /// <param name="text">The wording to show.</param>
        private void ShowSendError(string text)
        {
            // Guards calls made before BuildControls has created the label.
            if (errorLabel != null)
            {
                errorLabel.Text = text;
                // Fallback height, kept if measuring the text throws.
                int h = 30;
                try
                {
                    // Measured at BodyWidth with word wrap, so a long reason grows the label
                    // downwards rather than being cut off.
                    using (Graphics g = CreateGraphics())
                        h = TextRenderer.MeasureText(g, text, errorLabel.Font,
                            new Size(BodyWidth, int.MaxValue), TextFormatFlags.WordBreak).Height;
                }
                catch (Exception _ex)
                {
                    ProjectData.SetProjectError(_ex);
                    ProjectData.ClearProjectError();
                }
                // Example: a measured height of 30 gives a label of 34 and an errorRoom of 46.
                // Send moves to 246, the panel to 293 and the card to 349 x 333.
                errorLabel.Height = h + 4;
                errorRoom = errorLabel.Height + 12;     // bigger gap above the row
                errorLabel.Visible = true;
                sendButton.Top = ActionTop + errorRoom;
                // The panel grows with the card so the lowered Send button stays inside it.
                composePanel.Height = CardHeight + errorRoom - HeaderHeight;
                ClientSize = new Size(CardWidth, CardHeight + errorRoom);
                // Recomputed after every size change so the rounded outline follows the new
                // height.
                ApplyRoundedRegion();
            }
        }

        /// <summary>
        ///     Restores the default layout after the user edits the message or the
        ///     card is re-opened, as if no error had happened.
        /// </summary>
        private void ClearSendError()
        {
            // Only acts while an error is showing, so ordinary keystrokes do not resize the card
            // or rebuild its region.
            if (errorLabel != null && errorLabel.Visible)
            {
                errorLabel.Visible = false;
                errorLabel.Text = "";
                errorRoom = 0;
                sendButton.Top = ActionTop;
                composePanel.Height = CardHeight - HeaderHeight;
                ClientSize = new Size(CardWidth, CardHeight);
                ApplyRoundedRegion();
            }
        }

        /// <summary>
        ///     Shows the compose step: the To line, an empty message frame, and
        ///     the send button.
        /// </summary>
        private void ShowCompose()
        {
            ClearSendError();
            donePanel.Visible = false;
            composePanel.Visible = true;
            // The To line is the name followed by the number —
            // "To: name | number". Just the number when no name resolves.
            toLabel.Text = Language.T("TextWindowToNamed", "To: {0}", RecipientLine());
            // Clearing the text also raises TextChanged. The explicit call below sets Send's state
            // either way, which leaves Send disabled until something is typed.
            messageBox.Text = "";
            UpdateSendEnabled();
            messageBox.Select();
        }

        /// <summary>
        ///     Send is clicked: the text goes to the card's number. A failure
        ///     puts the reason on the card and leaves the message to be
        ///     corrected and resent; success switches to the done step, where
        ///     the recipient is named in the confirmation.
        /// </summary>
        private async void SendClicked(object sender, EventArgs e)
        {
            // The message goes out exactly as typed. The Trim is only used to test for emptiness.
            string trimmed = messageBox.Text;
            if (trimmed.Trim() != "")
            {
                ClearSendError();                       // back to default height
                sendButton.Enabled = false;             // no double-send while it runs
                // Send stays disabled until the await finishes. It is turned back on here only on
                // failure. On success, ShowCompose later resets it through UpdateSendEnabled.
                bool sent = await API.placeText(textingContact, actNumber, trimmed, false, (textingContact != null));
                if (!sent)
                {
                    // A reason from the API takes precedence over the generic wording whenever it
                    // is non-empty.
                    string err = API.LastSmsError;
                    ShowSendError(!string.IsNullOrEmpty(err) ? err
                        : Language.T("MsgSendFailedTryAgain", "Your message failed to send. Please try again."));
                    sendButton.Enabled = true;
                    // The typed message is kept so it can be corrected and sent again.
                    messageBox.Select();
                }
                else
                {
                    // The recipient is named in the confirmation.
                    sentLabel.Text = SentSentence();
                    composePanel.Visible = false;
                    donePanel.Visible = true;
                    doneButton.Select();
                }
            }
        }

        private void AnotherClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowCompose();
        }

        // ----- painting -----

        /// <summary>
        ///     Strokes the message frame's 1px rounded border.
        /// </summary>
        private void PaintFrameBorder(object sender, PaintEventArgs e)
        {
            Control host = (Control)sender;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Width - 1 and Height - 1 keep the right and bottom edges of the 1px stroke inside
            // the control.
            using (GraphicsPath rr = RoundedRectPath(new Rectangle(0, 0, host.Width - 1, host.Height - 1), 4))
            using (Pen pen = new Pen(CardPalette.BorderColor))
                e.Graphics.DrawPath(pen, rr);
        }

        /// <summary>
        ///     The success tick: a green circle with a white checkmark,
        ///     drawn on the panel.
        /// </summary>
        private void PaintTick(object sender, PaintEventArgs e)
        {
            Control host = (Control)sender;
            // Clears to the panel colour before the antialiased ellipse so its edges blend with
            // white.
            e.Graphics.Clear(host.BackColor);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush fill = new SolidBrush(CardPalette.SuccessGreen))
                e.Graphics.FillEllipse(fill, 0, 0, host.Width - 1, host.Height - 1);
            using (Pen tick = new Pen(Color.White, 2.6f))
            {
                tick.StartCap = LineCap.Round;
                tick.EndCap = LineCap.Round;
                tick.LineJoin = LineJoin.Round;
                // The tick points scale with the width only, so the panel is assumed square. At
                // 36px the points are about (10.1, 18.7), (15.8, 24.5) and (26.6, 12.2).
                float s = host.Width;
                e.Graphics.DrawLines(tick, new PointF[]
                {
                    new PointF(s * 0.28f, s * 0.52f),
                    new PointF(s * 0.44f, s * 0.68f),
                    new PointF(s * 0.74f, s * 0.34f)
                });
            }
        }

        // ----- recipient naming -----

        /// <summary>
        ///     The recipient's resolved name and firm — a contact's own fields,
        ///     or a company's name — with the firm blanked when it merely
        ///     repeats the name. Blank when neither is set.
        /// </summary>
        private void Recipient(ref string who, ref string firm)
        {
            who = "";
            firm = "";
            try
            {
                // A company takes precedence when both a company and a contact were given. The
                // firm is then always blank.
                if (textingCompany != null)
                {
                    who = textingCompany.Name;
                }
                else if (textingContact != null)
                {
                    who = textingContact.FullName;
                    firm = textingContact.Company;
                }
            }
            catch (Exception _ex)
            {
                // A failure while reading the names leaves whatever was read so far. The null
                // checks below still apply.
                ProjectData.SetProjectError(_ex);
                ProjectData.ClearProjectError();
            }
            if (who == null) who = "";
            if (firm == null) firm = "";
            // The comparison is trimmed and case-sensitive. For example, a firm of "Acme " beside
            // the name "Acme" is dropped.
            if (firm.Trim() == who.Trim()) firm = "";
        }

        /// <summary>
        ///     The compose To line: "name | (num)" when the recipient resolves a
        ///     name (the firm is left out), otherwise just the number.
        /// </summary>
        private string RecipientLine()
        {
            string line;
            string who = "", firm = "";
            Recipient(ref who, ref firm);
            // Two spaces sit on each side of the bar. The firm is never part of this line.
            if (who.Trim() == "")
                line = API.FormatPhoneNumberNicely(actNumber);
            else
                line = who.Trim() + "  |  " + API.FormatPhoneNumberNicely(actNumber);
            return line;
        }

        /// <summary>
        ///     The done-step confirmation naming the recipient and the number.
        ///     Without a resolved name it says "Your message at &lt;number&gt;
        ///     was successfully sent."
        /// </summary>
        private string SentSentence()
        {
            string sentence;
            string who = "", firm = "";
            Recipient(ref who, ref firm);
            string number = API.FormatPhoneNumberNicely(actNumber);
            // Same blank-name rule as RecipientLine: a whitespace-only name falls back to the
            // number-only sentence.
            if (string.IsNullOrWhiteSpace(who))
                sentence = Language.T("TextSentNoName", "Your message at {0} was successfully sent.", number);
            else
                sentence = Language.T("TextSentToName", "Your message to {0} at {1} was successfully sent.",
                    who.Trim(), number);
            return sentence;
        }
    }
}
