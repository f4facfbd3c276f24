/*
 * Drives a borderless, always-on-top call card that shows a phone call's caller, status and
 * controls, and keeps itself docked to the lower-right corner of the host application's main
 * window. Public calls such as StartCall, UpdateCaller, SetAnswered, SetHold, SetRecording and
 * SetEnded set shared state flags (answered, ended, on hold, muted, recording, collapsed) and then
 * switch between ringing, answered and collapsed-bar layouts. ResolveCaller matches the number
 * against contacts and fills resolved ids, which later decide where the name and company lines and
 * the contact-record button navigate. Button handlers update the visuals at once and then call the
 * telephony API asynchronously. Two Win32 event hooks follow the host window's position and
 * foreground state, so the card moves with the host and hides while another process is in front.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    public class CallWidgetForm : CardWindow
    {
        /// <summary>
        /// Card heights for each layout: 172 for ringing, 194 for answered, and 60 for the
        /// collapsed single-row bar. SetHeight applies them and re-anchors the card. The ringing
        /// value is also reused as the left x of the End button in the ringing layouts.
        /// </summary>
        private const int RingingHeight = 172;
        private const int AnsweredHeight = 194;
        private const int BarHeight = 60;
        private Label nameLabel;
        private Font nameFont;
        private Font nameFontHover;
        private Font companyFont;
        private Font companyFontHover;
        /// <summary>
        /// Starting widths for the caller lines. UpdateCallerWidths recomputes both whenever the
        /// layout changes, and ApplyLinkState clamps each label to its limit.
        /// </summary>
        private int nameMaxWidth = 196;
        private int companyMaxWidth = 196;

        private Label companyLabel;
        private Label numberLabel;
        private Label statusLabel;
        private ToolTip toolTip;
        private RoundedButton contactRecordBtn;
        private RoundedButton startRecBtn;
        private RoundedButton timerPill;
        private RoundedButton holdBtn;
        private RoundedButton muteBtn;
        private RoundedButton endBtn;

        private const int PillGap = 8;
        /// <summary>
        /// Right edge that the recording pill is pinned to: 16px in from the 340px card edge. With
        /// the pill on the card, the caller lines stop PillGap short of the pill's left edge.
        /// </summary>
        private const int RecPillRight = 324;

        private string directionText = "Inbound";
        /// <summary>
        /// Raw number of the current call. StartCall compares it with the next number to decide
        /// whether a new call has begun.
        /// </summary>
        private string currentPhoneNumber = "";
        private string incomingCallerName = "";
        private bool callerIsExtension;
        /// <summary>
        /// Number to search contacts by when the displayed number is an extension; an empty value
        /// means search by the displayed number.
        /// </summary>
        private string contactLookupNumber = "";
        private Guid resolvedContactId = Guid.Empty;
        private Guid resolvedCompanyId = Guid.Empty;
        /// <summary>
        /// Count of matching contacts, set only when several contacts share the number and none was
        /// chosen; it stays 0 otherwise. A value above 1 switches the name and company lines to
        /// company-first behaviour.
        /// </summary>
        private int sharedByContacts;
        private Guid[] sharedContactIds;
        /// <summary>
        /// Contact that was open in the host when the current call first arrived. It is preferred
        /// when several contacts match the number.
        /// </summary>
        private Guid contactOpenWhenCallArrived = Guid.Empty;
        private string resolvedNameText = "";
        private string resolvedCompanyText = "";
        /// <summary>
        /// True while the recording pill sits on the card, in the answered layout.
        /// UpdateCallerWidths then narrows the caller lines to the space left of it.
        /// </summary>
        private bool pillOnCard;
        private GlyphButton minBtn;
        private GlyphButton closeBtn;
        private System.Windows.Forms.Timer elapsedTimer;
        private System.Windows.Forms.Timer autoHideTimer;
        private DateTime answeredAt = DateTime.Now;
        private bool isAnswered;
        private bool isEnded;
        private bool isOnHold;
        private bool isMutedState;
        private bool isRecordingState;
        /// <summary>
        /// UTC time of the last recording request, or MinValue when none is pending; SetRecording
        /// uses it for its grace period.
        /// </summary>
        private DateTime recordingAskedAt = DateTime.MinValue;
        private bool collapsed;
        /// <summary>
        /// True once the answered layout has been shown for this call, including an outbound call's
        /// dialing state. SetEnded uses it to pick the ended presentation.
        /// </summary>
        private bool activeCardShown;
        /// <summary>
        /// Showing the card never takes focus from the window the user is typing in.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        /// <summary>
        /// Re-asserts the topmost z-order without moving, resizing or activating the card. The
        /// handle check comes first because reading Handle would otherwise create a handle on a
        /// form that has none yet.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOACTIVATE = 0x0010;

        public void RaiseWithoutActivating()
        {
            try
            {
                if (IsDisposed || !this.IsHandleCreated) return;
                SetWindowPos(
                    this.Handle,
                    HWND_TOPMOST,
                    0,
                    0,
                    0,
                    0,
                    SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
            }
            catch { }
        }

        /// <summary>
        /// Adds one extended-style bit to the base parameters with OR, so the styles the base form
        /// sets are kept.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x80;
                return cp;
            }
        }
        /// <summary>
        /// dockActive is cleared before hiding. Otherwise the foreground and location hooks would
        /// call PositionInActClient or OnForegroundChanged and show the card again.
        /// </summary>
        private void HideWidget()
        {
            dockActive = false;
            Hide();
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool GetClientRect(IntPtr hWnd, ref NRECT lpRect);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetWinEventHook(uint eventMin, uint eventMax, IntPtr hmodWinEventProc, WinEventDelegate lpfnWinEventProc, uint idProcess, uint idThread, uint dwFlags);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnhookWinEvent(IntPtr hWinEventHook);
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ClientToScreen(IntPtr hWnd, ref NPOINT lpPoint);

        private struct NPOINT
        {
            public int X;
            public int Y;
        }

        private struct NRECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private delegate void WinEventDelegate(IntPtr hWinEventHook, uint eventType, IntPtr hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime);
        private const uint EVENT_OBJECT_LOCATIONCHANGE = 0x800B;
        private const uint WINEVENT_OUTOFCONTEXT = 0x0000;

        /// <summary>
        /// The delegates are kept in fields so the garbage collector cannot reclaim them while
        /// native code still holds the callback pointers.
        /// </summary>
        private WinEventDelegate winEventProc;
        private IntPtr hWinEventHook = IntPtr.Zero;
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        private const uint EVENT_SYSTEM_FOREGROUND = 3;
        private WinEventDelegate foregroundProc;
        private IntPtr hForegroundHook = IntPtr.Zero;
        /// <summary>
        /// Process id of the host main window; any foreground window in this process counts as the
        /// host being in front.
        /// </summary>
        private uint actPid;
        /// <summary>
        /// dockActive lets the hooks show and move the card, and HideWidget clears it. isDocked
        /// only chooses host-relative over screen-relative placement in SetHeight.
        /// </summary>
        private bool dockActive;
        private bool isDocked;
        private IntPtr actParentHwnd = IntPtr.Zero;

        /// <summary>
        /// Docks to the main window of the process the card runs in. It returns false when that
        /// process has no main window or the setup throws, and ShowAnchored then falls back to
        /// screen placement.
        /// </summary>
        public bool DockToActWindow()
        {
            try
            {
                IntPtr actMainWindow = Process.GetCurrentProcess().MainWindowHandle;
                if (actMainWindow == IntPtr.Zero) return false;
                
                actParentHwnd = actMainWindow;
                isDocked = true;
                dockActive = true;
                
                uint pid;
                uint threadId = GetWindowThreadProcessId(actMainWindow, out pid);
                actPid = pid;
                // Each hook is installed only once per handle. Later calls reuse the existing
                // hooks but still refresh actParentHwnd and actPid.
                if (hWinEventHook == IntPtr.Zero)
                {
                    winEventProc = OnActWinEvent;
                    // The location hook is limited to the host window's own process and thread.
                    // Out-of-context callbacks arrive through the message loop of the thread that
                    // set the hook.
                    hWinEventHook = SetWinEventHook(EVENT_OBJECT_LOCATIONCHANGE, EVENT_OBJECT_LOCATIONCHANGE, IntPtr.Zero, winEventProc, pid, threadId, WINEVENT_OUTOFCONTEXT);
                }
                if (hForegroundHook == IntPtr.Zero)
                {
                    foregroundProc = OnForegroundChanged;
                    // Process and thread ids of 0 make this hook report foreground changes in
                    // every process. OnForegroundChanged then decides whether the host is in
                    // front.
                    hForegroundHook = SetWinEventHook(
                        EVENT_SYSTEM_FOREGROUND, EVENT_SYSTEM_FOREGROUND,
                        IntPtr.Zero,
                        foregroundProc,
                        0, 0,
                        WINEVENT_OUTOFCONTEXT);
                }
                
                PositionInActClient();
                return true;
            }
            catch (Exception)
            {
                isDocked = false;
                return false;
            }
        }
        /// <summary>
        /// Prefers docking to the host. Only when that fails is the card placed at the bottom-right
        /// of the primary screen's working area and shown there.
        /// </summary>
        public void ShowAnchored()
        {
            if (!DockToActWindow())
            {
                PositionBottomRight();
                if (!Visible) Show();
            }
        }
        /// <summary>
        /// Places the card 16px in from the lower-right corner of the host's client area. For
        /// example, a 1200x800 client at screen (100,50) with a 340x194 card gives Location
        /// (944,640).
        /// </summary>
        private void PositionInActClient()
        {
            try
            {
                if (!dockActive || actParentHwnd == IntPtr.Zero) return;

                if (IsIconic(actParentHwnd) || !ActIsForeground())
                {
                    // Hide whenever the host window is minimized or not in front.
                    if (Visible) Hide();
                    return;
                }

                NRECT cr = new NRECT();
                if (GetClientRect(actParentHwnd, ref cr))
                {
                    int clientW = cr.Right  - cr.Left;
                    int clientH = cr.Bottom - cr.Top;
                    NPOINT cpt = new NPOINT(); cpt.X=0;cpt.Y=0;
                    // The card is moved only if the client origin converts to screen coordinates
                    // and the client is at least 400x300. Otherwise it keeps its previous location
                    // but is still shown below.
                    if (ClientToScreen(actParentHwnd, ref cpt) && clientW >= 400 && clientH >= 300)
                    {
                        Location = new Point(cpt.X + clientW - Width - 16, cpt.Y + clientH - Height - 16);
                    }
                }
                if (!Visible) Show();
            }
            catch { }
        }
        /// <summary>
        /// Location-change callback from the hook. Only events for the docked window whose object
        /// id is 0 re-run placement; events from other windows of the host thread are ignored.
        /// </summary>
        private void OnActWinEvent(IntPtr hHook, uint eventType, IntPtr hwnd,
            int idObject, int idChild, uint dwEventThread, uint dwmsEventTime)
        {
            if (hwnd == actParentHwnd && idObject == 0)
            {
                try { PositionInActClient(); } catch { }
            }
        }
        /// <summary>
        /// Treats the host as in front when the foreground window belongs to the host process or is
        /// the card itself. It returns false when there is no foreground window, and true if the
        /// query throws, so a failure never hides the card.
        /// </summary>
        private bool ActIsForeground()
        {
            try
            {
                IntPtr fg = GetForegroundWindow();
                if (fg == this.Handle) return true;
                if (fg == IntPtr.Zero) return false;
                uint pid;
                GetWindowThreadProcessId(fg, out pid);
                return pid == actPid;
            }
            catch { return true; }
        }
        /// <summary>
        /// Runs on every system foreground change while docked. A host or card window becomes
        /// foreground: the card is re-placed and shown, unless the host is minimized. Any other
        /// window: the card hides.
        /// </summary>
        private void OnForegroundChanged(IntPtr hHook, uint eventType,
            IntPtr hwnd, int idObject, int idChild,
            uint dwEventThread, uint dwmsEventTime)
        {
            if (!dockActive) return;
            try
            {
                // The same test ActIsForeground performs, applied to the window the event reports
                // rather than to a fresh foreground query.
                bool actWindow = (hwnd == this.Handle);
                if (!actWindow && hwnd != IntPtr.Zero)
                {
                    uint pid;
                    GetWindowThreadProcessId(hwnd, out pid);
                    actWindow = (pid == actPid);
                }
                if (actWindow)
                {
                    if (!Visible && !IsIconic(actParentHwnd)) PositionInActClient();
                }
                else
                {
                    if (Visible) Hide();
                }
            }
            catch { }
        }
        /// <summary>
        /// Removes both hooks and zeroes their handles before the window handle goes away. A later
        /// DockToActWindow on a recreated handle then installs fresh hooks.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                if (hWinEventHook != IntPtr.Zero) { UnhookWinEvent(hWinEventHook); hWinEventHook = IntPtr.Zero; }
                if (hForegroundHook != IntPtr.Zero) { UnhookWinEvent(hForegroundHook); hForegroundHook = IntPtr.Zero; }
            }
            catch { }
            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// Screen-relative fallback. On a 1920x1040 working area at origin 0,0, a 340x194 card
        /// lands at (1564,830).
        /// </summary>
        private void PositionBottomRight()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width - 16, area.Bottom - Height - 16);
        }

        /// <summary>
        /// The header's divider line is drawn only in the full card, not in the collapsed bar.
        /// </summary>
        protected override bool ShowHeaderRule => !collapsed;

        public CallWidgetForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            // Starts at the answered height. Every layout switch then sets its own height through
            // SetHeight.
            Size = new Size(340, AnsweredHeight);
            Font = new Font("Segoe UI", 9f);
            DoubleBuffered = true;

            // Controls are built before the rounded region and position are applied, because both
            // depend on the finished size.
            BuildControls();
            ApplyRoundedRegion();
            PositionBottomRight();

            // One-second tick that advances the elapsed time. The 1.8s auto-hide timer is started
            // by SetEnded and takes the card down after a call ends.
            elapsedTimer = new System.Windows.Forms.Timer { Interval = 1000 };
            elapsedTimer.Tick += elapsedTimer_Tick;
            autoHideTimer = new System.Windows.Forms.Timer { Interval = 1800 };
            autoHideTimer.Tick += autoHideTimer_Tick;
        }

        private void BuildControls()
        {
            BuildHeader(340, 40, Language.T("WidgetInboundCall", "Inbound call"));

            // Collapse and close glyphs sit at x 286 and 308 in the 40px header; ShowBar and
            // SetFullChromeVisible move them between the bar and the card.
            minBtn = HeaderButton(GlyphButton.Kind.Collapse, new Point(286, 10));
            minBtn.Click += (s, ev) => ToggleCollapsed();

            closeBtn = HeaderButton(GlyphButton.Kind.Close, new Point(308, 10));
            closeBtn.Click += (s, ev) => HideWidget();

            // Each caller line has a normal and an underlined font. MakeLinkLabel swaps them on
            // hover when the line has somewhere to navigate.
            nameFont = new Font("Segoe UI", 12.5f, FontStyle.Bold);
            nameFontHover = new Font(nameFont, FontStyle.Bold | FontStyle.Underline);
            companyFont = new Font("Segoe UI", 9.5f);
            companyFontHover = new Font(companyFont, FontStyle.Underline);

            nameLabel = new Label
            {
                AutoSize = false,
                Location = new Point(16, 50),
                Size = new Size(nameMaxWidth, 24),
                Font = nameFont,
                ForeColor = CardPalette.ActBlue,
                AutoEllipsis = true,
            };
            companyLabel = new Label
            {
                AutoSize = false,
                Location = new Point(16, 74),
                Size = new Size(companyMaxWidth, 17),
                Font = companyFont,
                ForeColor = CardPalette.ActBlue,
                AutoEllipsis = true,
            };

            numberLabel = new Label
            {
                AutoSize = false,
                Location = new Point(16, 93),
                Size = new Size(290, 17),
                Font = new Font("Segoe UI", 9.5f),
                ForeColor = CardPalette.TextColor,
            };
            statusLabel = new Label
            {
                AutoSize = true,
                Location = new Point(16, 114),
                Font = new Font("Segoe UI", 9f),
                ForeColor = CardPalette.MutedColor,
                Visible = false,
            };

            // Created with a count of 1 for its initial text; UpdateContactRecordButton re-labels
            // it with the real match count.
            contactRecordBtn = MakeButton(Language.TCount("WidgetContactRecord", "Contact record", "Contact records", 1), 148);
            StyleSecondary(contactRecordBtn, CardPalette.ActBlue);
            contactRecordBtn.Click += OnContactRecord;

            startRecBtn = new RoundedButton
            {
                Text = Language.T("WidgetStartRec", "START REC"),
                Size = new Size(104, 28),
                Location = new Point(220, 70),
                Font = new Font("Segoe UI", 8.25f, FontStyle.Bold),
                Radius = 12,
                FillTint = CardPalette.PillBg,
                ForeColor = CardPalette.TextColor,
                LeadingDot = CardPalette.RecOrange,
                AutoWidth = true,
            };
            startRecBtn.Click += OnRecord;

            // Display-only pill used in the collapsed bar: it shows elapsed time, hold state or
            // "Ended", and takes no clicks.
            timerPill = new RoundedButton
            {
                Size = new Size(78, 28),
                FillTint = CardPalette.PillBg,
                ForeColor = CardPalette.TextColor,
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                Radius = 12,
                LeadingDot = CardPalette.RecOrange,
                Interactive = false,
                Visible = false,
            };

            holdBtn = MakeButton(Language.T("WidgetHold", "Hold"), 96);
            StyleSecondary(holdBtn, CardPalette.InputBorder);
            holdBtn.ForeColor = CardPalette.TextColor;
            holdBtn.Click += OnHold;

            muteBtn = MakeButton(Language.T("WidgetMute", "Mute"), 96);
            StyleSecondary(muteBtn, CardPalette.InputBorder);
            muteBtn.ForeColor = CardPalette.TextColor;
            muteBtn.Click += OnMute;

            endBtn = MakeButton(Language.T("WidgetEnd", "End"), 100);
            StyleFilled(endBtn, CardPalette.DangerRed);
            endBtn.Click += OnHangup;

            toolTip = new ToolTip();
            // With several shared contacts the name line shows their company, so it opens the
            // company record. Otherwise it opens the single matched contact.
            MakeLinkLabel(nameLabel, nameFont, nameFontHover,
                isLive: () => NameLineGoesSomewhere(),
                navigate: () =>
                {
                    if (sharedByContacts > 1) OnCompanyRecord();
                    else OnContactRecord(nameLabel, EventArgs.Empty);
                });
            // The company line mirrors the name line. With several shared contacts it reads "N
            // contacts" and opens them as a list through OnContactRecord; otherwise it opens the
            // company.
            MakeLinkLabel(companyLabel, companyFont, companyFontHover,
                isLive: () => CompanyLineGoesSomewhere(),
                navigate: () =>
                {
                    if (sharedByContacts > 1) OnContactRecord(companyLabel, EventArgs.Empty);
                    else OnCompanyRecord();
                });

            Controls.AddRange(new Control[] {
                headerPanel, nameLabel, companyLabel, numberLabel, statusLabel,
                contactRecordBtn, timerPill, startRecBtn, holdBtn, muteBtn, endBtn,
                minBtn, closeBtn });
            // The header panel and labels come earlier in the control collection and would draw
            // over overlapping controls. These three are brought to the front so they stay visible
            // and clickable.
            startRecBtn.BringToFront();
            minBtn.BringToFront();
            closeBtn.BringToFront();
        }

        /// <summary>
        /// Common action-button shape. The 34px height is only a default, since the layouts size
        /// the buttons with SetBounds.
        /// </summary>
        private RoundedButton MakeButton(string text, int width)
        {
            return new RoundedButton
            {
                Text = text,
                Size = new Size(width, 34),
                Radius = 4,
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                FillTint = Color.White,
            };
        }

        /// <summary>
        /// Outline style: white fill, with the border and text in the accent colour. Hold and Mute
        /// then override the text colour back to the normal text colour.
        /// </summary>
        private void StyleSecondary(RoundedButton b, Color accent)
        {
            b.FillTint = Color.White;
            b.BorderTint = accent;
            b.ForeColor = accent;
        }

        /// <summary>
        /// Solid style: filled with the given colour, no border, white text. It marks an active
        /// toggle or the End button.
        /// </summary>
        private void StyleFilled(RoundedButton b, Color fill)
        {
            b.FillTint = fill;
            b.BorderTint = Color.Empty;
            b.ForeColor = Color.White;
        }

        /// <param name="lookupNumber">Callback/routing number searched (not displayed) for the caller name, when <paramref name="phoneNumber"/> is an extension.</param>
        public void StartCall(string direction, string phoneNumber, string callerName = "", bool isExtension = false, string lookupNumber = "")
        {
            // A call counts as new if the previous one ended or the number differs; a repeat
            // StartCall for the same live number keeps the remembered open contact. Both timers
            // stop first, so a pending auto-hide from an ended call cannot hide this one.
            bool isNewCall = isEnded || !string.Equals(phoneNumber, currentPhoneNumber, StringComparison.Ordinal);
            autoHideTimer.Stop();
            elapsedTimer.Stop();

            // An empty direction is treated as inbound. All per-call flags are reset here so no
            // hold, mute or recording state carries over from the previous call.
            directionText = string.IsNullOrEmpty(direction) ? "Inbound" : direction;
            currentPhoneNumber = phoneNumber;
            incomingCallerName = callerName;
            callerIsExtension = isExtension;
            contactLookupNumber = lookupNumber;
            isAnswered = false;
            isEnded = false;
            isOnHold = false;
            isMutedState = false;
            isRecordingState = false;
            recordingAskedAt = DateTime.MinValue;

            // For a new call, remember which contact was open when it arrived, so
            // a number shared by several contacts resolves to that contact.
            if (isNewCall)
            {
                contactOpenWhenCallArrived = Guid.Empty;
                try
                {
                    Act.Framework.Contacts.Contact openContact = Module1.actapp.ApplicationState.CurrentContact;
                    if (openContact != null) contactOpenWhenCallArrived = openContact.ID;
                }
                catch { }
            }
            // Buttons are enabled before the caller is resolved. The contact button's enabled
            // state uses the old resolution for a moment, but RenderCaller corrects it through
            // UpdateCallerLinks.
            EnableButtons(true);
            ApplyMuteVisual();
            ApplyHoldVisual();
            // Cleared before the layout is chosen, so every new or restarted call opens as the
            // full card.
            collapsed = false;

            titleLabel.Text = CallHeading(directionText);
            ResolveCaller(phoneNumber, out resolvedNameText, out resolvedCompanyText);
            RenderCaller();

            // The direction check ignores case. Outbound calls go straight to the answered-style
            // layout; anything else gets the ringing layout.
            if (string.Equals(directionText, "Outbound", StringComparison.OrdinalIgnoreCase))
                ShowDialingControls();
            else
                ShowRingingControls();
        }

        /// <summary>
        /// Only "Outbound", in any case, gets the outbound heading; every other value reads as
        /// inbound.
        /// </summary>
        private string CallHeading(string direction)
        {
            return string.Equals(direction, "Outbound", StringComparison.OrdinalIgnoreCase)
                ? Language.T("WidgetOutboundCall", "Outbound call")
                : Language.T("WidgetInboundCall", "Inbound call");
        }

        /// <summary>
        /// Refreshes the caller identity mid-call without touching call state or layout. An empty
        /// direction keeps the current heading. The open-contact-at-arrival choice is kept, so a
        /// shared number still resolves the same way.
        /// </summary>
        public void UpdateCaller(string direction, string phoneNumber, string callerName = "", bool isExtension = false, string lookupNumber = "")
        {
            if (!string.IsNullOrEmpty(direction))
            {
                directionText = direction;
                titleLabel.Text = CallHeading(directionText);
            }
            currentPhoneNumber = phoneNumber;
            incomingCallerName = callerName;
            callerIsExtension = isExtension;
            contactLookupNumber = lookupNumber;
            ResolveCaller(phoneNumber, out resolvedNameText, out resolvedCompanyText);
            RenderCaller();
        }

        /// <summary>
        /// Three lines when a name is resolved: name, optional company, then the number. The number
        /// moves up from y 93 to y 74 when there is no company. With no name, the number itself (or
        /// "Unknown caller") takes the name line and the third line is hidden.
        /// </summary>
        private void RenderCaller()
        {
            string number;
            if (callerIsExtension)
                number = string.IsNullOrWhiteSpace(currentPhoneNumber) ? "" : Language.T("WidgetExtension", "Extension {0}", currentPhoneNumber);
            else
            {
                // Falls back to the raw number when formatting returns nothing, so the line is
                // never blank just because formatting failed.
                number = API.FormatPhoneNumberNicely(currentPhoneNumber);
                if (string.IsNullOrEmpty(number)) number = currentPhoneNumber ?? "";
            }

            if (!string.IsNullOrEmpty(resolvedNameText))
            {
                bool hasCompany = !string.IsNullOrEmpty(resolvedCompanyText);
                nameLabel.Text = resolvedNameText;
                companyLabel.Text = resolvedCompanyText;
                companyLabel.Visible = hasCompany;
                numberLabel.Location = new Point(16, hasCompany ? 93 : 74);
                numberLabel.Text = number;
                numberLabel.Visible = !string.IsNullOrEmpty(number);
            }
            else
            {
                nameLabel.Text = string.IsNullOrEmpty(number)
                    ? Language.T("WidgetUnknownCaller", "Unknown caller")
                    : number;
                companyLabel.Text = resolvedCompanyText;
                companyLabel.Visible = !string.IsNullOrEmpty(resolvedCompanyText);
                numberLabel.Text = "";
                numberLabel.Visible = false;
            }
            UpdateCallerLinks();
        }

        /// <summary>
        /// isLive is evaluated on each hover and click, so a label whose resolution changes later
        /// starts or stops acting as a link without being rewired. Leaving always restores the
        /// normal font.
        /// </summary>
        private void MakeLinkLabel(Label lbl, Font normal, Font hovered, Func<bool> isLive, Action navigate)
        {
            lbl.MouseEnter += (s, ev) => { if (isLive()) lbl.Font = hovered; };
            lbl.MouseLeave += (s, ev) => lbl.Font = normal;
            lbl.Click += (s, ev) => { if (isLive()) navigate(); };
        }

        /// <summary>
        /// Linked when the line has a target: with several shared contacts, the shared company id;
        /// otherwise the single contact id.
        /// </summary>
        private bool NameLineGoesSomewhere()
        {
            return sharedByContacts > 1
                ? resolvedCompanyId != Guid.Empty
                : resolvedContactId != Guid.Empty;
        }

        /// <summary>
        /// With several shared contacts it is linked only if their ids were collected; otherwise
        /// only if a company id was resolved.
        /// </summary>
        private bool CompanyLineGoesSomewhere()
        {
            return sharedByContacts > 1
                ? (sharedContactIds != null && sharedContactIds.Length > 0)
                : resolvedCompanyId != Guid.Empty;
        }

        private void UpdateCallerLinks()
        {
            // Multi-match identification is company-first — the name band is built
            // from the shared contacts' company — so the first band goes straight to
            // the company record, while the second band (one shared company's
            // several contacts) keeps navigating to the contact records.
            ApplyLinkState(nameLabel, nameFont, nameMaxWidth, NameLineGoesSomewhere(),
                sharedByContacts > 1 ? Language.T("WidgetGoToCompany", "Go to company") : Language.T("WidgetGoToContact", "Go to contact"));
            // The company line also needs visible text, so an empty line never shows a hand cursor
            // or tooltip.
            ApplyLinkState(companyLabel, companyFont, companyMaxWidth, CompanyLineGoesSomewhere() && companyLabel.Text != "",
                sharedByContacts > 1 ? Language.T("WidgetShowContacts", "Show these contacts") : Language.T("WidgetGoToCompany", "Go to company"));
            UpdateContactRecordButton();
        }

        /// <summary>
        /// The label is pluralised by the match count, and the button is usable for a single
        /// resolved contact or for several shared ones. The null check covers calls before
        /// BuildControls has created it.
        /// </summary>
        private void UpdateContactRecordButton()
        {
            if (contactRecordBtn == null) return;
            contactRecordBtn.Text = Language.TCount("WidgetContactRecord", "Contact record", "Contact records", sharedByContacts);
            contactRecordBtn.Enabled = resolvedContactId != Guid.Empty || sharedByContacts > 1;
        }

        /// <summary>
        /// Shrinks the label to the measured width of its text, capped at maxWidth and never below
        /// 1. This keeps the clickable area and tooltip to the text itself, and longer text
        /// ellipsizes at the cap.
        /// </summary>
        private void ApplyLinkState(Label lbl, Font normal, int maxWidth, bool linked, string tip)
        {
            lbl.Font = normal;
            int w = TextRenderer.MeasureText(lbl.Text, normal).Width;
            lbl.Width = Math.Max(1, Math.Min(w, maxWidth));
            lbl.Cursor = linked ? Cursors.Hand : Cursors.Default;
            toolTip.SetToolTip(lbl, linked ? tip : "");
        }

        /// <summary>
        /// answeredAt is set only on the first answer, so repeated answered notifications do not
        /// restart the clock. Answering also clears hold, starts the one-second tick and keeps the
        /// collapsed bar if the user collapsed the card.
        /// </summary>
        public void SetAnswered()
        {
            if (!isAnswered)
                answeredAt = DateTime.Now;

            isAnswered = true;
            isOnHold = false;
            elapsedTimer.Start();
            RenderCaller();
            if (collapsed)
                ShowBar();
            else
                ShowAnsweredControls();
            ApplyHoldVisual();
            UpdateStatus();
        }

        /// <summary>
        /// Sets hold from the call's reported state, overwriting any optimistic toggle made by
        /// OnHold.
        /// </summary>
        public void SetHold(bool onHold)
        {
            isOnHold = onHold;
            ApplyHoldVisual();
            UpdateStatus();
        }

        /// <summary>
        /// On hold, the button reads Resume and is filled blue. Otherwise it is an outline button
        /// reading Hold, with normal text colour.
        /// </summary>
        private void ApplyHoldVisual()
        {
            holdBtn.Text = isOnHold ? Language.T("WidgetResume", "Resume") : Language.T("WidgetHold", "Hold");
            if (isOnHold)
            {
                StyleFilled(holdBtn, CardPalette.ActBlue);
            }
            else
            {
                StyleSecondary(holdBtn, CardPalette.InputBorder);
                holdBtn.ForeColor = CardPalette.TextColor;
            }
            holdBtn.Invalidate();
        }

        /// <summary>
        /// Runs once per call; later calls return until StartCall clears isEnded. Buttons are
        /// disabled and the auto-hide timer then takes the card down 1.8s later.
        /// </summary>
        public void SetEnded()
        {
            if (isEnded) return;

            isEnded = true;

            elapsedTimer.Stop();
            EnableButtons(false);
            // The ended look depends on the current layout. Collapsed: the pill reads Ended.
            // Answered or dialing card: the status line reads "Call ended". A call still ringing:
            // the ringing layout is rebuilt with that status.
            if (collapsed)
            {
                timerPill.Text = Language.T("WidgetEnded", "Ended");
            }
            else if (isAnswered || activeCardShown)
            {
                statusLabel.Visible = true;
                statusLabel.ForeColor = CardPalette.MutedColor;
                statusLabel.Text = Language.T("WidgetCallEnded", "Call ended");
            }
            else
            {
                ShowEndedRinging();
            }
            // Cleared only after the branch above, because the branch choice depends on whether
            // the call had been answered.
            isAnswered = false;
            autoHideTimer.Start();
        }

        private void ShowEndedRinging()
        {
            // A call that ended before it was answered keeps the ringing layout,
            // with "Call ended" as its status.
            activeCardShown = false;
            SetFullChromeVisible(true);
            statusLabel.Visible = true;
            statusLabel.ForeColor = CardPalette.MutedColor;
            statusLabel.Text = Language.T("WidgetCallEnded", "Call ended");
            startRecBtn.Visible = false;
            timerPill.Visible = false;
            pillOnCard = false;
            holdBtn.Visible = false;
            muteBtn.Visible = false;
            // The ringing buttons move down from y 128 to y 140 to clear the status line at y 114.
            // The card grows by the same 12px, from 172 to 184.
            contactRecordBtn.SetBounds(16, 140, 148, 32);
            contactRecordBtn.Visible = true;
            UpdateContactRecordButton();
            endBtn.SetBounds(RingingHeight, 140, 152, 32);
            endBtn.Visible = true;
            UpdateCallerWidths();
            SetMinimizeGlyph(false);
            SetHeight(184);
        }
        /// <summary>
        /// Recomputes the caller-line limit from the card layout. Ringing: 324 - 16 = 308. Answered
        /// with a 104px pill: Left = 220, so 220 - 8 - 16 = 196. The limit never drops below 80.
        /// </summary>
        private void UpdateCallerWidths()
        {
            if (nameLabel == null || companyLabel == null) return;
            // Caller lines stop short of the recording pill while it is on the
            // card; a trimmed name ellipsizes.
            int cardWidth = RecPillRight;
            if (startRecBtn != null && pillOnCard) cardWidth = startRecBtn.Left - PillGap;
            int w = Math.Max(80, cardWidth - nameLabel.Left);
            nameMaxWidth = w;
            companyMaxWidth = w;
            // Re-applies the link state so the labels are re-measured against the new limits.
            UpdateCallerLinks();
        }

        /// <summary>
        /// The contact button also needs something to open, so enabling does not light it up for an
        /// unmatched caller.
        /// </summary>
        private void EnableButtons(bool enable)
        {
            startRecBtn.Enabled = enable;
            holdBtn.Enabled = enable;
            muteBtn.Enabled = enable;
            endBtn.Enabled = enable;
            contactRecordBtn.Enabled = enable && (resolvedContactId != Guid.Empty || sharedByContacts > 1);
        }

        private void ShowDialingControls()
        {
            // An outbound call shows its answered buttons from the start, with
            // "Calling" as its status until answer.
            ShowAnsweredControls();
            // Set after ShowAnsweredControls, which makes the status line visible but does not
            // write its text.
            statusLabel.Text = Language.T("WidgetCalling", "Calling");
            statusLabel.ForeColor = CardPalette.MutedColor;
        }

        private void ShowRingingControls()
        {
            // An incoming call always starts from the fixed ringing layout.
            activeCardShown = false;
            SetFullChromeVisible(true);
            statusLabel.Visible = false;
            contactRecordBtn.SetBounds(16, 128, 148, 32);
            contactRecordBtn.Visible = true;
            UpdateContactRecordButton();
            endBtn.SetBounds(RingingHeight, 128, 152, 32);
            endBtn.Visible = true;
            startRecBtn.Visible = false;
            timerPill.Visible = false;
            // The pill is marked off the card before the widths are recomputed, so the caller
            // lines get the full 308px in the ringing layout.
            pillOnCard = false;
            holdBtn.Visible = false;
            muteBtn.Visible = false;
            UpdateCallerWidths();
            SetMinimizeGlyph(false);
            SetHeight(RingingHeight);
        }

        /// <summary>
        /// Hold, Mute and End sit at x 16, 120 and 224 with 8px gaps, so End ends at 324, the same
        /// right edge as the recording pill.
        /// </summary>
        private void ShowAnsweredControls()
        {
            activeCardShown = true;
            SetFullChromeVisible(true);
            contactRecordBtn.Visible = false;
            timerPill.Visible = false;
            statusLabel.Visible = true;
            startRecBtn.Top = 52;
            startRecBtn.Height = 28;
            startRecBtn.Visible = true;
            // pillOnCard must be true before UpdateRecordVisual runs, because that method ends by
            // recomputing the caller widths around the pill.
            pillOnCard = true;
            holdBtn.SetBounds(16, 146, 96, 32);
            holdBtn.Visible = true;
            muteBtn.SetBounds(120, 146, 96, 32);
            muteBtn.Visible = true;
            endBtn.SetBounds(224, 146, 100, 32);
            endBtn.Visible = true;
            UpdateRecordVisual();
            SetMinimizeGlyph(false);
            SetHeight(AnsweredHeight);
        }

        private void ShowBar()
        {
            // Collapsed state is a single 60px row: timer pill, the answered
            // buttons laid out inline, and the window controls.
            SetFullChromeVisible(false);
            contactRecordBtn.Visible = false;
            startRecBtn.Visible = false;
            pillOnCard = false;
            // Inline row with 6px gaps: pill at 12-82, Hold at 88-150, Mute at 156-218, End at
            // 224-274, then the window buttons at 288 and 312.
            timerPill.SetBounds(12, 17, 70, 28);
            timerPill.Visible = true;
            holdBtn.SetBounds(88, 17, 62, 28);
            holdBtn.Visible = true;
            muteBtn.SetBounds(156, 17, 62, 28);
            muteBtn.Visible = true;
            endBtn.SetBounds(224, 17, 50, 28);
            endBtn.Visible = true;
            minBtn.Location = new Point(288, 9);
            minBtn.Visible = true;
            closeBtn.Location = new Point(312, 9);
            closeBtn.Visible = true;
            SetMinimizeGlyph(true);
            // The pill text is refreshed here because the bar may be shown between one-second
            // ticks, or while ringing or on hold, when the tick does not update it.
            UpdateStatus();
            SetHeight(BarHeight);
        }

        private void SetFullChromeVisible(bool show)
        {
            headerPanel.Visible = show;
            nameLabel.Visible = show;
            numberLabel.Visible = show;
            // The company line reappears only when it has text, so expanding the card does not
            // show an empty line.
            companyLabel.Visible = show && companyLabel.Text != "";
            if (show)
            {
                minBtn.Location = new Point(286, 10);
                closeBtn.Location = new Point(308, 10);
            }
        }

        private void SetMinimizeGlyph(bool minimized)
        {
            minBtn.Glyph = minimized ? GlyphButton.Kind.Expand : GlyphButton.Kind.Collapse;
        }

        /// <summary>
        /// Skips work when the height is unchanged. Otherwise the rounded region is rebuilt for the
        /// new size and the card is re-placed, because both corner placements use Height to keep
        /// the bottom edge anchored.
        /// </summary>
        private void SetHeight(int h)
        {
            if (Height == h) return;
            Height = h;
            ApplyRoundedRegion();
            if (isDocked)
                PositionInActClient();
            else
                PositionBottomRight();
            Invalidate();
        }

        /// <summary>
        /// Expanding goes back to the answered or ringing layout, depending on whether the call has
        /// been answered.
        /// </summary>
        private void ToggleCollapsed()
        {
            collapsed = !collapsed;
            if (collapsed)
            {
                ShowBar();
            }
            else if (isAnswered)
            {
                ShowAnsweredControls();
            }
            else
            {
                ShowRingingControls();
            }
        }

        /// <summary>
        /// All resolved state is cleared first, so a failed or empty lookup leaves the card with no
        /// stale ids from the previous call. Any exception later keeps whatever was filled in
        /// before it.
        /// </summary>
        private void ResolveCaller(string phoneNumber, out string name, out string company)
        {
            name = "";
            company = "";
            resolvedContactId = Guid.Empty;
            resolvedCompanyId = Guid.Empty;
            sharedByContacts = 0;
            sharedContactIds = null;

            if (callerIsExtension)
            {
                // An extension is named after the caller name given, or shown as
                // "Extension x"; contacts are only looked up when a lookup number
                // came with it.
                name = string.IsNullOrWhiteSpace(incomingCallerName)
                    ? Language.T("WidgetExtension", "Extension {0}", phoneNumber)
                    : incomingCallerName;
                // An extension without a lookup number keeps its extension name. With a lookup
                // number, a contact match found below replaces that name.
                if (string.IsNullOrEmpty(contactLookupNumber)) return;
            }

            try
            {
                string normalized = Module1.MatchableNumber(string.IsNullOrEmpty(contactLookupNumber) ? phoneNumber : contactLookupNumber);
                // Numbers that the normalised form marks as not lookupable stop here, leaving the
                // name empty (or the extension name).
                if (!Module1.IsLookupablePhone(normalized)) return;
                Act.Framework.Contacts.ContactList contacts = Module1.LookupContactsByPhone(normalized);
                Act.Framework.Contacts.Contact contact = null;
                if (contacts != null && contacts.Count > 0)
                {
                    // Among several matches, the contact open when the call arrived wins. With no
                    // open contact among them, a single match is used directly; otherwise all ids
                    // are kept and the number is treated as shared.
                    if (contactOpenWhenCallArrived != Guid.Empty)
                    {
                        foreach (Act.Framework.Contacts.Contact candidate in contacts)
                        {
                            if (candidate.ID == contactOpenWhenCallArrived)
                            {
                                contact = candidate;
                                break;
                            }
                        }
                    }
                    if (contact == null)
                    {
                        if (contacts.Count == 1)
                            contact = contacts[0];
                        else
                        {
                            sharedByContacts = contacts.Count;
                            System.Collections.Generic.List<Guid> ids = new System.Collections.Generic.List<Guid>();
                            foreach (Act.Framework.Contacts.Contact c in contacts) ids.Add(c.ID);
                            sharedContactIds = ids.ToArray();
                        }
                    }
                }
                else if (string.Equals(directionText, "Outbound", StringComparison.OrdinalIgnoreCase))
                    contact = CurrentContactIfPhoneMatches(normalized);

                if (sharedByContacts > 1)
                {
                    // Several contacts are linked to this number. Identify the caller
                    // by the company they all belong to — only the name gets that
                    // treatment; they may still be different people — and say how
                    // many contacts are shown.
                    string sharedCompany = Module1.SharedCompanyName(contacts);
                    // An empty shared company name leaves the name line empty, or with the
                    // extension name. The company id comes from a separate check and can stay
                    // empty even when a shared name is found.
                    if (sharedCompany != "")
                    {
                        name = sharedCompany;
                        resolvedCompanyId = SharedCompanyId(contacts);
                    }
                    company = Language.TCount("WidgetSharedContacts", "{0} contact", "{0} contacts", sharedByContacts);
                }
                else if (contact != null)
                {
                    name = contact.FullName;
                    resolvedContactId = contact.ID;
                    // Company name and id are read in separate guards, so a failure on either
                    // still keeps the contact's name and id.
                    try { company = contact.Company; } catch { }
                    try { resolvedCompanyId = contact.CompanyID; } catch { }
                }
            }
            catch { }
        }

        // The company the shared contacts all belong to, or Guid.Empty when
        // they don't share exactly one company.
        private Guid SharedCompanyId(Act.Framework.Contacts.ContactList contacts)
        {
            // For example, three contacts with company ids A, A, A give A; A, A, B give
            // Guid.Empty; a first contact without a company gives Guid.Empty at once.
            try
            {
                if (contacts == null || contacts.Count == 0) return Guid.Empty;
                Guid first = contacts[0].CompanyID;
                if (first == Guid.Empty) return Guid.Empty;
                foreach (Act.Framework.Contacts.Contact c in contacts)
                    if (c.CompanyID != first) return Guid.Empty;
                return first;
            }
            catch { return Guid.Empty; }
        }

        /// <summary>
        /// Each phone field is read in its own guard, so one failing field does not stop the
        /// others. Non-string values fail the as cast and are skipped.
        /// </summary>
        private Act.Framework.Contacts.Contact CurrentContactIfPhoneMatches(string normalized)
        {
            // Empty or partial numbers must not identify the open contact.
            if (string.IsNullOrEmpty(normalized)) return null;
            try
            {
                Act.Framework.Contacts.Contact contact = Module1.actapp.ApplicationState.CurrentContact;
                if (contact == null) return null;
                foreach (Act.Framework.Contacts.ContactFieldDescriptor field in Module1.phoneFields)
                {
                    try
                    {
                        object value = field.GetValue(contact);
                        string phone = value as string;
                        // Match on normalized number equality, as the contact lookup does.
                        if (!string.IsNullOrWhiteSpace(phone) && string.Compare(Module1.MatchableNumber(phone), normalized, StringComparison.Ordinal) == 0)
                            return contact;
                    }
                    catch { }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Pill text by priority: "On hold", then elapsed time, then a pre-answer word. The status
        /// line is written only after answer, leaving the ringing, dialing and ended texts set
        /// elsewhere untouched.
        /// </summary>
        private void UpdateStatus()
        {
            // Elapsed call time for the timer pill and the status line.
            string elapsed;
            if (isOnHold)
                elapsed = Language.T("WidgetOnHold", "On hold");
            else if (isAnswered)
            {
                // Elapsed seconds are rounded and floored at 0. For example, 125.4s gives 125,
                // shown as "2:05".
                int secs = (int)Math.Round(Math.Max(0, (DateTime.Now - answeredAt).TotalSeconds));
                elapsed = string.Format("{0}:{1:00}", secs / 60, secs % 60);
            }
            else
                elapsed = string.Equals(directionText, "Inbound", StringComparison.Ordinal)
                    ? Language.T("WidgetRinging", "Ringing")
                    : Language.T("WidgetCalling", "Calling");
            timerPill.Text = elapsed;
            if (isAnswered)
            {
                statusLabel.Text = isOnHold ? Language.T("WidgetOnHold", "On hold") : Language.T("WidgetOnCall", "On call · {0}", elapsed);
                statusLabel.ForeColor = CardPalette.MutedColor;
            }
        }

        /// <summary>
        /// Recording shows an orange dot and REC; otherwise a play mark and START REC. The pill is
        /// resized to its text and its right edge is pinned at 324, so its left edge moves with the
        /// text width.
        /// </summary>
        private void UpdateRecordVisual()
        {
            startRecBtn.LeadingPlay = !isRecordingState;
            startRecBtn.LeadingDot = isRecordingState ? CardPalette.RecOrange : CardPalette.TextColor;
            startRecBtn.Text = isRecordingState ? Language.T("WidgetRecording", "REC") : Language.T("WidgetStartRecording", "START REC");
            startRecBtn.FitWidth();
            startRecBtn.Left = RecPillRight - startRecBtn.Width;
            startRecBtn.ForeColor = CardPalette.TextColor;
            startRecBtn.Invalidate();

            // The pill stays right-aligned on the card; caller lines trim to the
            // column left of it.
            UpdateCallerWidths();

            // The collapsed bar's timer pill mirrors the recording indicator, so recording stays
            // visible while collapsed.
            timerPill.LeadingPlay = !isRecordingState;
            timerPill.LeadingDot = isRecordingState ? CardPalette.RecOrange : CardPalette.TextColor;
            timerPill.Invalidate();
        }

        /// <summary>
        /// While on hold the pill already reads "On hold", so the tick leaves it alone.
        /// </summary>
        private void elapsedTimer_Tick(object sender, EventArgs e)
        {
            if (isAnswered && !isOnHold)
                UpdateStatus();
        }

        /// <summary>
        /// Runs once after a call ends. Buttons are re-enabled after hiding, so the card comes back
        /// usable for the next call.
        /// </summary>
        private void autoHideTimer_Tick(object sender, EventArgs e)
        {
            autoHideTimer.Stop();
            HideWidget();
            EnableButtons(true);
        }

        /// <summary>
        /// Three outcomes: one resolved contact opens its detail view; several shared contacts open
        /// as a list; no match hands the raw number to ActSdkHistoryWriter for its own lookup.
        /// </summary>
        private void OnContactRecord(object sender, EventArgs e)
        {
            try
            {
                if (resolvedContactId != Guid.Empty)
                {
                    // The ids are copied into locals before invoking, so the action uses the
                    // values from click time even if a new call resets the fields first.
                    Guid contactId = resolvedContactId;
                    Module1.actapp.Invoke(new Action(() =>
                    {
                        try
                        {
                            Act.Framework.Contacts.ContactList contacts = Module1.actapp.ActFramework.Contacts.GetContactsByID((Act.Shared.Collections.SortCriteria[])null, new Guid[] { contactId });
                            Module1.actapp.ApplicationState.SetCurrentContactList(contacts, (Act.Framework.Contacts.IContactSource)null);
                            Module1.actapp.UIContactManager.ShowDetailView();
                        }
                        catch { }
                    }));
                }
                else if (sharedContactIds != null && sharedContactIds.Length > 0)
                {
                    Guid[] contactIds = sharedContactIds;
                    Module1.actapp.Invoke(new Action(() =>
                    {
                        try
                        {
                            Act.Framework.Contacts.ContactList contacts = Module1.actapp.ActFramework.Contacts.GetContactsByID((Act.Shared.Collections.SortCriteria[])null, contactIds);
                            Module1.actapp.ApplicationState.SetCurrentContactList(contacts, (Act.Framework.Contacts.IContactSource)null);
                            Module1.actapp.UIContactManager.ShowListView();
                        }
                        catch { }
                    }));
                }
                else
                    ActSdkHistoryWriter.LookupAndNavigateToCaller(currentPhoneNumber);
            }
            catch { }
        }

        // Opens the caller's company record, when one was resolved.
        private void OnCompanyRecord()
        {
            // Does nothing without a resolved company id, or when the id no longer finds a
            // company.
            try
            {
                if (resolvedCompanyId == Guid.Empty) return;
                Guid companyId = resolvedCompanyId;
                Module1.actapp.Invoke(new Action(() =>
                {
                    try
                    {
                        Act.Framework.Companies.CompanyList companies = Module1.actapp.ActFramework.Companies.GetCompaniesByID((Act.Shared.Collections.SortCriteria[])null, new Guid[] { companyId });
                        if (companies == null || companies.Count == 0) return;
                        Module1.actapp.UICompanyManager.ShowCompany(companies[0]);
                    }
                    catch { }
                }));
            }
            catch { }
        }

        /// <summary>
        /// Both timers stop before hiding, so a pending tick or auto-hide does not act on the card
        /// after the user has ended the call. Hang-up failures are swallowed.
        /// </summary>
        private async void OnHangup(object sender, EventArgs e)
        {
            autoHideTimer.Stop();
            elapsedTimer.Stop();
            // Close the widget the moment a call is known to be over, without
            // waiting for the API round trip.
            HideWidget();
            try
            {
                await API.HangUpCall();
            }
            catch { }
        }

        /// <summary>
        /// A failed request is swallowed and the toggled state stays, until SetHold next sets it
        /// from the call state.
        /// </summary>
        private async void OnHold(object sender, EventArgs e)
        {
            // Toggle the visible state immediately so the widget reflects the new
            // action without waiting for the next status poll.
            isOnHold = !isOnHold;
            ApplyHoldVisual();
            UpdateStatus();
            try
            {
                await API.holdCall();
            }
            catch { }
        }

        /// <summary>
        /// The new mute state is passed to the API explicitly rather than asked to toggle, so the
        /// request matches what the button now shows.
        /// </summary>
        private async void OnMute(object sender, EventArgs e)
        {
            // Flip the visible state up front, so the button follows the click
            // without waiting for the status poll to catch up.
            isMutedState = !isMutedState;
            ApplyMuteVisual();
            try
            {
                await API.MuteCallAsync(isMutedState);
            }
            catch { }
        }

        /// <summary>
        /// Muted shows Unmute on a blue fill; unmuted is an outline button reading Mute, with
        /// normal text colour.
        /// </summary>
        private void ApplyMuteVisual()
        {
            muteBtn.Text = isMutedState ? Language.T("WidgetUnmute", "Unmute") : Language.T("WidgetMute", "Mute");
            if (isMutedState)
            {
                StyleFilled(muteBtn, CardPalette.ActBlue);
            }
            else
            {
                StyleSecondary(muteBtn, CardPalette.InputBorder);
                muteBtn.ForeColor = CardPalette.TextColor;
            }
            muteBtn.Invalidate();
        }

        /// <summary>
        /// Shows REC at once and timestamps the request in UTC, so SetRecording's grace period is
        /// unaffected by local clock changes. Any failure in the calls below rolls the visual and
        /// timestamp back.
        /// </summary>
        private async void OnRecord(object sender, EventArgs e)
        {
            try
            {
                isRecordingState = true;
                recordingAskedAt = DateTime.UtcNow;
                UpdateRecordVisual();
                List<(string label, string uri)> parties = await API.GetSessionParties(API.sessionID);
                await API.StartCallRecordingAsync(TokenStore.AccessToken, API.sessionID, API.partyID);
            }
            catch
            {
                // Roll back the tentative state.
                recordingAskedAt = DateTime.MinValue;
                isRecordingState = false;
                UpdateRecordVisual();
            }
        }

        public void SetRecording(bool recording)
        {
            // Right after requesting a record, ignore a stale "not recording"
            // reading from the status poll that may have been taken before the
            // request landed; beyond that grace period the server state is
            // authoritative.
            if (!recording && recordingAskedAt != DateTime.MinValue && (DateTime.UtcNow - recordingAskedAt).TotalSeconds < 10)
                return;
            // A true reading clears the pending timestamp, so a later false reading is accepted at
            // once. Repeated identical readings skip the redraw. For example, a false reading 3s
            // after the request is ignored; one 12s after is accepted and the pill reverts.
            if (isRecordingState == recording)
                return;
            isRecordingState = recording;
            if (recording)
                recordingAskedAt = DateTime.MinValue;
            UpdateRecordVisual();
        }

    }
}
