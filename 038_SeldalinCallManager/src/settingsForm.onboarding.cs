/*
 * Builds three full-form overlay panels, for choosing a calling option, connecting RingCentral,
 * and limited settings for another softphone, and switches between them and the full settings
 * panel. Each Show method hides Panel1 and the OK/Cancel buttons (or shows them for full
 * settings), hides the other overlays, resizes the client area, shows its panel and recentres the
 * form. BuildOnboardingScreens must run before the chooser, connect or limited views are shown,
 * because those views use the panels directly. RouteSettingsView picks the first view from the
 * access token and the stored softphoneMode, which the chooser, connect and limited actions
 * rewrite.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Newtonsoft.Json.Linq;

namespace Seldalin.CallManager
{
    // Settings Chooser / RingCentral Connect / Limited Settings onboarding screens.
    public partial class settingsForm
    {
        /// <summary>
        /// These fields are created by the Build methods. The limited-view controls are filled by
        /// PopulateLimited and read by SaveLimitedSettings.
        /// </summary>
        private Panel chooserPanel, connectPanel, limitedPanel;
        private RadioButton limManualRadio, limNoHistoryRadio;
        private ComboBox limFontNameCombo, limFontSizeCombo;

        /// <summary>
        /// Grey shades for the close button and band labels (OnbMuted) and for the divider lines
        /// (OnbBorder).
        /// </summary>
        private static readonly Color OnbMuted = Color.FromArgb(107, 114, 128);
        private static readonly Color OnbBorder = Color.FromArgb(213, 219, 224);

        // Guards BuildOnboardingScreens so the overlay panels are only built once.
        private bool onboardingBuilt;

        /// <summary>
        /// Restores the designer's 492x660 size. HideOverlays skips panels that have not been
        /// built, so this works before BuildOnboardingScreens.
        /// </summary>
        public void ShowFullSettings()
        {
            HideOverlays();
            Panel1.Visible = true;
            okButton.Visible = true;
            closeButton.Visible = true;
            ClientSize = new Size(492, 660);
            RecenterForm();
        }

        private void ShowChooser()
        {
            Panel1.Visible = false;
            okButton.Visible = false;
            closeButton.Visible = false;
            HideOverlays();
            // Each view sets its own height (250 for the chooser, 350 for connect, 290 for
            // limited) and then recentres, because the size changes with the view.
            ClientSize = new Size(492, 250);
            chooserPanel.Visible = true;
            // The overlays are siblings of Panel1 on the form, so BringToFront puts the shown
            // panel on top.
            chooserPanel.BringToFront();
            RecenterForm();
        }

        private void ShowConnectScreen()
        {
            Panel1.Visible = false;
            okButton.Visible = false;
            closeButton.Visible = false;
            HideOverlays();
            ClientSize = new Size(492, 350);
            connectPanel.Visible = true;
            connectPanel.BringToFront();
            RecenterForm();
        }

        private void ShowLimitedSettings()
        {
            Panel1.Visible = false;
            okButton.Visible = false;
            closeButton.Visible = false;
            // The limited controls are filled from settings each time the view is shown, so they
            // reflect values saved since the last visit.
            PopulateLimited();
            HideOverlays();
            ClientSize = new Size(492, 290);
            limitedPanel.Visible = true;
            limitedPanel.BringToFront();
            RecenterForm();
        }

        private void PopulateLimited()
        {
            // The font list is filled only on the first visit, so repeated visits do not add
            // duplicate names.
            if (limFontNameCombo.Items.Count == 0)
            {
                using (InstalledFontCollection fonts = new InstalledFontCollection())
                {
                    foreach (FontFamily family in fonts.Families)
                        limFontNameCombo.Items.Add(family.Name);
                }
            }
            if (!string.IsNullOrEmpty(My.MySettingsProperty.Settings.historyFontName))
                limFontNameCombo.SelectedItem = My.MySettingsProperty.Settings.historyFontName;
            // An empty stored size shows "9".
            limFontSizeCombo.Text = string.IsNullOrEmpty(My.MySettingsProperty.Settings.historyFontSize)
                ? "9" : My.MySettingsProperty.Settings.historyFontSize;
            // Only manual history maps to the first radio. Automatic or no history both select "Do
            // not create History items".
            if (My.MySettingsProperty.Settings.manualHistory) limManualRadio.Checked = true;
            else limNoHistoryRadio.Checked = true;
        }

        /// <summary>
        /// The choice is saved immediately, so the next open goes to the limited view even if that
        /// view is then cancelled.
        /// </summary>
        private void ChooseOtherSoftphone()
        {
            My.MySettingsProperty.Settings.softphoneMode = "other";
            My.MySettingsProperty.Settings.Save();
            ShowLimitedSettings();
        }

        /// <summary>
        /// Shared by the full view's connect button and the connect overlay's button. After a token
        /// is obtained, it repeats Load's connected setup and then shows full settings.
        /// </summary>
        private async void OnConnectToRingCentral(object sender, EventArgs e)
        {
            try
            {
                API.getApiToken();
                List<string> phoneNumbers = await API.GetExtensionPhoneNumbers();
                // With an empty token nothing changes and the current view remains. Exceptions are
                // reported to the user in a message box.
                if (string.Compare(TokenStore.AccessToken, "", false) != 0)
                {
                    // Storing "ringcentral" keeps RouteSettingsView from choosing the limited
                    // view. The token check there takes priority anyway.
                    My.MySettingsProperty.Settings.softphoneMode = "ringcentral";
                    My.MySettingsProperty.Settings.Save();
                    connectButton.Text = "Disconnect RingCentral";
                    accountDetailsLabel.Text = "Account: " + My.MySettingsProperty.Settings.accountDetails;
                    accountPanel.Visible = true;
                    PopulatePhoneNumbers();
                    // Devices are fetched before the list is rebuilt, because
                    // addItemsToDefaultDevice reads API.deviceDictionary.
                    await API.getDeviceID();
                    addItemsToDefaultDevice();
                    ShowFullSettings();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Act! + RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// OK handler for the limited view. It writes the history mode, font and softphoneMode and
        /// saves, then closes and refreshes like the full view's OK.
        /// </summary>
        private void SaveLimitedSettings(object sender, EventArgs e)
        {
            if (limManualRadio.Checked)
            {
                My.MySettingsProperty.Settings.manualHistory = true;
                My.MySettingsProperty.Settings.automaticHistory = false;
                // These fixed values match the radio's wording: a start-of-call History item for
                // outgoing calls only.
                My.MySettingsProperty.Settings.callHistoryTiming = "start";
                My.MySettingsProperty.Settings.callHistoryDirection = "outbound";
            }
            else
            {
                My.MySettingsProperty.Settings.manualHistory = false;
                My.MySettingsProperty.Settings.automaticHistory = false;
            }
            // An empty font name or size keeps the stored value.
            if (limFontNameCombo.SelectedItem != null)
                My.MySettingsProperty.Settings.historyFontName = Convert.ToString(limFontNameCombo.SelectedItem);
            if (!string.IsNullOrEmpty(limFontSizeCombo.Text))
                My.MySettingsProperty.Settings.historyFontSize = limFontSizeCombo.Text;
            My.MySettingsProperty.Settings.softphoneMode = "other";
            My.MySettingsProperty.Settings.Save();
            Close();
            // Refresh explicitly so the current view reloads with the new values immediately.
            try { Module1.actapp.CurrentView.RefreshView(); } catch (Exception) { }
        }

        /// <summary>
        /// Factory for filled blue buttons. OutlineButton below is the white, blue-bordered
        /// counterpart.
        /// </summary>
        private RoundedButton PrimaryButton(string text) => new RoundedButton
        {
            Text = text, Radius = 4,
            FillTint = CardPalette.ActBlue, ForeColor = Color.White,
            Font = new Font("Segoe UI", 9.75f, FontStyle.Bold),
            UseVisualStyleBackColor = false
        };

        private RoundedButton OutlineButton(string text) => new RoundedButton
        {
            Text = text, Radius = 4,
            FillTint = Color.White, BorderTint = CardPalette.ActBlue,
            ForeColor = CardPalette.ActBlue,
            Font = new Font("Segoe UI", 9.75f, FontStyle.Bold),
            UseVisualStyleBackColor = false
        };

        public void BuildOnboardingScreens()
        {
            // This guard keeps a repeated call from adding a second set of overlays to the form.
            if (onboardingBuilt) return;
            onboardingBuilt = true;
            // Every overlay is a top-level control on the form itself, not
            // nested inside Panel1.
            StartPosition = FormStartPosition.Manual;
            // StartPosition is Manual here, so the Location that RecenterForm sets after each
            // resize takes effect.
            BuildChooser();
            BuildConnect();
            BuildLimited();
        }

        /// <summary>
        /// Creates a hidden overlay that fills the form, adds it to the form's own controls and
        /// gives it the grey border.
        /// </summary>
        private Panel MakeOverlay()
        {
            Panel p = new Panel { Dock = DockStyle.Fill, BackColor = Color.White, Visible = false };
            Controls.Add(p);
            UiHelpers.AttachGreyBorder(p);
            return p;
        }

        /// <summary>
        /// This places a 26-pixel button at x 454, leaving a 12-pixel margin on the 492-wide form.
        /// It closes the form without saving anything.
        /// </summary>
        private void AddCloseX(Panel parent)
        {
            Button x = new Button
            {
                Text = "✕",
                Size = new Size(26, 26), Location = new Point(454, 14),
                FlatStyle = FlatStyle.Flat, ForeColor = OnbMuted, BackColor = Color.White,
                TabStop = false, Font = new Font("Segoe UI", 9f)
            };
            x.FlatAppearance.BorderSize = 0;
            x.Click += (s, e) => Close();
            parent.Controls.Add(x);
        }

        private void AddTitle(Panel parent, string text)
        {
            parent.Controls.Add(new Label
            {
                AutoSize = true, Location = new Point(24, 16), Text = text,
                Font = new Font("Segoe UI Semibold", 15.75f), ForeColor = CardPalette.TextColor
            });
        }

        private void AddDivider(Panel parent, int y)
        {
            parent.Controls.Add(new Panel { Location = new Point(24, y), Size = new Size(444, 1), BackColor = OnbBorder });
        }

        /// <summary>
        /// Builds the chooser overlay. RingCentral goes to the connect overlay, and "another
        /// softphone" stores that mode and shows limited settings.
        /// </summary>
        private void BuildChooser()
        {
            chooserPanel = MakeOverlay();
            AddTitle(chooserPanel, "Set up calling");
            AddCloseX(chooserPanel);
            AddDivider(chooserPanel, 54);

            Label prompt = new Label
            {
                AutoSize = true, Location = new Point(24, 70),
                ForeColor = CardPalette.TextColor,
                Font = new Font("Segoe UI", 9.75f),
                Text = "How would you like to make and receive calls?"
            };
            chooserPanel.Controls.Add(prompt);

            RoundedButton rcBtn = PrimaryButton("RingCentral");
            rcBtn.SetBounds(24, 104, 444, 52);
            rcBtn.LeadingImage = CardWindow.RingCentralLogo();
            rcBtn.Click += (s, e) => ShowConnectScreen();
            chooserPanel.Controls.Add(rcBtn);

            RoundedButton otherBtn = OutlineButton("Use another softphone");
            otherBtn.SetBounds(24, 166, 444, 52);
            otherBtn.Click += (s, e) => ChooseOtherSoftphone();
            chooserPanel.Controls.Add(otherBtn);
        }

        private void BuildConnect()
        {
            connectPanel = MakeOverlay();
            AddTitle(connectPanel, "Act! + RingCentral");
            AddCloseX(connectPanel);
            AddDivider(connectPanel, 54);

            connectPanel.Controls.Add(new Label
            {
                AutoSize = true, Location = new Point(24, 66), ForeColor = CardPalette.TextColor,
                Font = new Font("Segoe UI Semibold", 10.5f),
                Text = "Connect your communications with Act!"
            });
            connectPanel.Controls.Add(new Label
            {
                AutoSize = false, Location = new Point(24, 92), Size = new Size(444, 38),
                ForeColor = CardPalette.TextColor, Font = new Font("Segoe UI", 9f),
                Text = "Connect your RingCentral account to call and text while working in Act!, see who's calling, and keep communication activity connected to customer records."
            });
            connectPanel.Controls.Add(new Label
            {
                AutoSize = false, Location = new Point(40, 148), Size = new Size(444, 68),
                ForeColor = CardPalette.TextColor, Font = new Font("Segoe UI", 9f),
                Text = "•  Place and field RingCentral calls while working in Act!\r\n•  See who's calling and quickly access their Act! contact and history\r\n•  Capture call activity, outcome, and duration in contact history\r\n•  Send SMS and MMS texts from a contact's Phone field"
            });

            RoundedButton connBtn = PrimaryButton("Connect to RingCentral");
            connBtn.SetBounds(146, 250, 200, 40);
            // This uses the same handler as the full view's connect button.
            connBtn.Click += OnConnectToRingCentral;
            connectPanel.Controls.Add(connBtn);

            LinkLabel signUpLabel = new LinkLabel
            {
                AutoSize = true, Text = "Don't have a RingCentral account yet?",
                LinkColor = CardPalette.ActBlue, Font = new Font("Segoe UI", 9f, FontStyle.Bold)
            };
            // Centres the link horizontally. For example, a measured width of 240 gives x = (492 -
            // 240) / 2 = 126.
            signUpLabel.Location = new Point((492 - TextRenderer.MeasureText(signUpLabel.Text, signUpLabel.Font).Width) / 2, 302);
            // Opens the sign-up page in the default browser. If the launch fails, nothing else
            // happens.
            signUpLabel.LinkClicked += delegate { try { Process.Start("https://www.act.com/products/ringcentral-integration"); } catch (Exception) { } };
            connectPanel.Controls.Add(signUpLabel);
        }

        /// <summary>
        /// Builds the limited overlay: two history radios, font name and size pickers, a link to
        /// the connect screen, and OK/Cancel buttons.
        /// </summary>
        private void BuildLimited()
        {
            limitedPanel = MakeOverlay();
            AddTitle(limitedPanel, "Settings");
            AddCloseX(limitedPanel);
            AddDivider(limitedPanel, 54);

            limitedPanel.Controls.Add(BandLabel("LOGGING CALLS", 68));
            limManualRadio = new RadioButton
            {
                AutoSize = false, Location = new Point(24, 90), Size = new Size(444, 40),
                Font = new Font("Segoe UI", 9.75f), ForeColor = CardPalette.TextColor,
                FlatStyle = FlatStyle.System,
                Text = "Manually create a History item at the start of an outgoing call"
            };
            limNoHistoryRadio = new RadioButton
            {
                AutoSize = false, Location = new Point(24, 132), Size = new Size(444, 24),
                Font = new Font("Segoe UI", 9.75f), ForeColor = CardPalette.TextColor,
                FlatStyle = FlatStyle.System,
                Text = "Do not create History items for calls"
            };
            // The radios share limitedPanel as their parent, so checking one unchecks the other.
            limitedPanel.Controls.Add(limManualRadio);
            limitedPanel.Controls.Add(limNoHistoryRadio);

            limitedPanel.Controls.Add(new Label
            {
                AutoSize = true, Location = new Point(24, 172),
                ForeColor = CardPalette.TextColor, Font = new Font("Segoe UI", 9f),
                Text = "Write History notes in"
            });
            limFontNameCombo = new ComboBox { Location = new Point(180, 169), Size = new Size(150, 23), DropDownStyle = ComboBoxStyle.DropDownList, FlatStyle = FlatStyle.System };
            limFontSizeCombo = new ComboBox { Location = new Point(335, 169), Size = new Size(55, 23), DropDownStyle = ComboBoxStyle.DropDownList, FlatStyle = FlatStyle.System };
            // The sizes listed are the same 8–22 range as the full view's size combo.
            limFontSizeCombo.Items.AddRange(new object[] { "8", "9", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "21", "22" });
            limitedPanel.Controls.Add(limFontNameCombo);
            limitedPanel.Controls.Add(limFontSizeCombo);

            LinkLabel switchLabel = new LinkLabel
            {
                AutoSize = true, Location = new Point(24, 210),
                Text = "Connect RingCentral instead",
                LinkColor = CardPalette.ActBlue, Font = new Font("Segoe UI", 9f, FontStyle.Bold)
            };
            switchLabel.LinkClicked += (s, e) => ShowConnectScreen();
            limitedPanel.Controls.Add(switchLabel);

            RoundedButton okBtn = PrimaryButton("OK");
            okBtn.SetBounds(294, 240, 84, 30);
            okBtn.Click += SaveLimitedSettings;
            limitedPanel.Controls.Add(okBtn);
            RoundedButton cancelBtn = OutlineButton("Cancel");
            cancelBtn.SetBounds(384, 240, 84, 30);
            // Cancel closes the form without writing any limited-view values.
            cancelBtn.Click += (s, e) => Close();
            limitedPanel.Controls.Add(cancelBtn);
        }

        // Uppercase gray band header label for the limited view.
        private Label BandLabel(string text, int y) => new Label
        {
            AutoSize = true, Location = new Point(24, y), ForeColor = OnbMuted,
            Font = new Font("Segoe UI", 8.25f, FontStyle.Bold), Text = text
        };

        // Routes to the full settings when connected, to the limited view when
        // another softphone was chosen, and to the chooser otherwise.
        public void RouteSettingsView()
        {
            // The token is checked first, so a connected user gets full settings even if
            // softphoneMode is still "other".
            if (string.Compare(TokenStore.AccessToken, "", false) != 0) ShowFullSettings();
            else if (string.Compare(My.MySettingsProperty.Settings.softphoneMode, "other", false) == 0) ShowLimitedSettings();
            else ShowChooser();
        }

        /// <summary>
        /// The null checks allow this to be called before the overlays are built.
        /// </summary>
        private void HideOverlays()
        {
            if (chooserPanel != null) chooserPanel.Visible = false;
            if (connectPanel != null) connectPanel.Visible = false;
            if (limitedPanel != null) limitedPanel.Visible = false;
        }

        /// <summary>
        /// Centres the form in the working area of the screen it is on. With the borderless form, a
        /// 1920x1040 area and a 492x250 chooser give location 714, 395. Any failure leaves the form
        /// where it was.
        /// </summary>
        private void RecenterForm()
        {
            try
            {
                Rectangle wa = Screen.FromControl(this).WorkingArea;
                Location = new Point(wa.Left + (wa.Width - Width) / 2,
                                     wa.Top + (wa.Height - Height) / 2);
            }
            catch (Exception) { }
        }
    }
}
