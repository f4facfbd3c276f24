/*
 * Adds a calling and texting toolbar to the host application's contact and company detail views,
 * and puts small call and text icons inside each phone field on those views. OnLoad subscribes to
 * host events. After logon the buttons are built once and phone field descriptors are collected
 * into Module1 lists. From then on AddBar, UpdateBar and AddCallTextButtons attach, refresh and
 * lay out the controls whenever the view, the layout or the current record changes. Toolbar items,
 * the dial box and the active instance are kept in static fields so the static handlers here can
 * reach them. Icon placement measures each glyph's visible pixels, hides the field's own button
 * behind a drawn three-dot label, and sets the text box's right margin so typed text stops short
 * of the icons.
 */
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;
using Act.UI;
using Act.UI.LayoutDesigner;
using Act.UI.PickList;
using Act.UI.Widgets;
using Seldalin.CallManager.My;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Seldalin.CallManager {
    public class seldalinToolBar : IPlugin {

        /// <summary>
        /// Host application passed to OnLoad, read by every handler through the static actApp
        /// property.
        /// </summary>
        [field: AccessedThroughProperty("actApp")]
        private static ActApplication _actApp;

        /// <summary>
        /// The create-company and new-contact buttons are only built when CheckifAdvisor is false,
        /// so under the layout check they stay null; UpdateBar touches them only behind the same
        /// check.
        /// </summary>
        public ToolStripButton createCompany;
        public ToolStripButton createContact;
        public ToolStripDropDownButton companyContactsbtn;
        public ToolStripButton newOpportunitybtn;
        public ToolStripDropDownButton callContactbtn;
        public ToolStripButton textContactbtn;
        /// <summary>
        /// Created in afterlogon and either placed on the plugin's own bar or appended to the
        /// layout's toolbar by UpdateBar; UpdateBar hides the call controls among them while
        /// TokenStore.AccessToken is null or empty.
        /// </summary>
        public static ToolStripButton endCallbtn;
        public static ToolStripButton settingsBtn;
        public static ToolStripButton holdResumeCall;
        public static ToolStripButton recordCallbtn;
        public static ToolStripButton callbtn;
        public static ToolStripButton muteCallBtn;
        public static ToolStripLabel seperator;

        /// <summary>
        /// Backing field for dialBox; assignments go through the property setter so the box's event
        /// handlers move with it.
        /// </summary>
        [field: AccessedThroughProperty("dialBox")]
        private static ToolStripTextBox _dialBox;

        /// <summary>
        /// Either the plugin's own ClickThroughToolStrip built in afterlogon or, under the layout
        /// check, the view's "Advisor Toolbar" that UpdateBar fetches; beforelogoff tells the two
        /// apart by Name.
        /// </summary>
        public ToolStrip mybar;
        public int count;
        public string location;
        public Company companiesObj;
        public Company householdsObj;
        /// <summary>
        /// Set true by afterlogon; viewchanged, viewloaded and RecordChanged do nothing until then,
        /// and beforelogoff does not clear it.
        /// </summary>
        public bool LoggedOn;
        /// <summary>
        /// Captured once from the view's "split" control by AddBar; its position is saved in
        /// beforelogoff and restored by AddBar when the saved value is nonzero.
        /// </summary>
        public ThemedSplitter splitter;

        /// <summary>
        /// Set by OnLoad; the static IconsNeedLayingOutAgain uses it to re-run AddCallTextButtons
        /// on this instance.
        /// </summary>
        public static seldalinToolBar Current;
        /// <summary>
        /// Raised while dialBox_TextChanged writes formatting into the box, because each of those
        /// writes raises TextChanged again and must not be reformatted.
        /// </summary>
        public static bool changing;
        private const bool UseOurOwnEllipsis = true;
        /// <summary>
        /// Blank columns kept between the visible pixels of neighbouring icons, and between the
        /// rightmost icon and the boundary it is placed against.
        /// </summary>
        private const int VisualGap = 7;
        private const int EdgeGap = 5;         // gap between the ellipsis and the field's right edge
        /// <summary>
        /// Width of the three-dot label that stands in for the field's own button.
        /// </summary>
        private const int DotsWidth = 11;
        /// <summary>
        /// How far the dot label is shifted right past its nominal slot; the same amount is added
        /// back when the usable right edge is computed, so the icons' spacing is measured from the
        /// dots and not from the label's blank sides.
        /// </summary>
        private const int DotsPadding = 4;
        /// <summary>
        /// Cache from a glyph Image, keyed by reference, to the box of its visible pixels, so
        /// MeasureInk's per-pixel scan runs once per image; every read and write takes a lock on
        /// it.
        /// </summary>
        private static readonly Dictionary<Image, Rectangle> iconInk = new Dictionary<Image, Rectangle>();
        private static readonly Color DotsColourSmoothed = Color.FromArgb(89, 111, 128);
        /// <summary>
        /// Each dot is 2 by 2 pixels, and the tops of neighbouring dots are 5 pixels apart.
        /// </summary>
        private const int DotSize = 2;
        private const int DotPitch = 5;
        private const int TextGap = 1;
        /// <summary>
        /// Counter advanced by IconsNeedLayingOutAgain; insertButtons stores it in each call icon's
        /// Tag and lays out again any icon whose Tag holds a different round.
        /// </summary>
        private static int iconLayoutRound = 0;
        /// <summary>
        /// Win32 message and flag values sent through SendMessage: one sets an edit control's right
        /// margin, the others simulate a left mouse press and release on the field's own button.
        /// </summary>
        private const int EM_SETMARGINS = 0xD3;
        private const int EC_RIGHTMARGIN = 2;
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_LBUTTONUP = 0x202;
        private const int MK_LBUTTON = 1;
        /// <summary>
        /// Display name of the mobile or cell field that the text button sends to; UpdateBar sets
        /// it from the current record, and insertButtons overwrites it for each such field it
        /// creates icons for.
        /// </summary>
        public string textField;

        /// <summary>
        /// Win32 SendMessage, used for the edit-margin message and the simulated mouse click.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Creating the first dial box through the property setter attaches its focus, text and key
        /// handlers; afterlogon replaces this box later, and the setter moves the handlers over.
        /// </summary>
        static seldalinToolBar() {
            dialBox = new ToolStripTextBox();
        }

        public seldalinToolBar() {
            count = 0;
            LoggedOn = false;
            textField = "";
        }

        public static ActApplication actApp {
            get {
                return _actApp;
            }
            // Synchronized on a static accessor takes a lock on the type, so concurrent
            // assignments are serialized.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _actApp = value;
            }
        }

        public static ToolStripTextBox dialBox {
            get {
                return _dialBox;
            }
            // The handlers are removed from the previous box before they are added to the new one,
            // so a replaced box stops raising them and assigning the same box again does not
            // attach them twice.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Delegates to the same static method compare equal, so these fresh delegate
                // instances are enough to unsubscribe the ones added earlier.
                EventHandler lostfocusDelegate = dialBox_LostFocus;
                EventHandler gotfocusDelegate = dialBox_GotFocus;
                EventHandler textchangeDelegate = dialBox_TextChanged;
                // This handler is attached to KeyUp, not KeyDown.
                KeyEventHandler dialboxenterDelegate = dialbox_KeyDown;

                ToolStripTextBox dialBoxTemp = _dialBox;
                if ((dialBoxTemp != null)) {
                    dialBoxTemp.LostFocus -= lostfocusDelegate;
                    dialBoxTemp.GotFocus -= gotfocusDelegate;
                    dialBoxTemp.TextChanged -= textchangeDelegate;
                    dialBoxTemp.KeyUp -= dialboxenterDelegate;
                }

                _dialBox = value;
                dialBoxTemp = _dialBox;
                if ((dialBoxTemp != null)) {
                    dialBoxTemp.LostFocus += lostfocusDelegate;
                    dialBoxTemp.GotFocus += gotfocusDelegate;
                    dialBoxTemp.TextChanged += textchangeDelegate;
                    dialBoxTemp.KeyUp += dialboxenterDelegate;
                }
            }
        }

        /// <summary>
        /// Stores the host in both this class and Module1 and records this instance as Current. It
        /// then subscribes: view and layout events go to viewchanged and viewloaded, logon events
        /// build and refresh the bar, and contact or company changes go to RecordChanged.
        /// </summary>
        public void OnLoad(ActApplication actrunning) {
            actApp = actrunning;
            Module1.actapp = actrunning;
            Current = this;

            actApp.CurrentViewChanged += delegate { viewchanged(); };
            actApp.CurrentViewLoaded += delegate { viewloaded(); };
            // Layout events also run viewloaded, so phone-field icons are inserted again after the
            // layout is swapped or reloaded.
            actApp.ApplicationState.LayoutChanged += delegate { viewloaded(); };
            actApp.ApplicationState.LayoutLoaded += delegate { viewloaded(); };
            actApp.AfterLogon += delegate { afterlogon(); };
            actApp.AfterLogonFinalized += delegate { afterlogonfinalized(); };
            actApp.BeforeLogoff += delegate { beforelogoff(); };
            actApp.CurrentContactChanged += RecordChanged;
            actApp.CurrentCompanyChanged += RecordChanged;
        }

        public void OnUnLoad() {

        }

        /// <summary>
        /// Builds all toolbar items and the Tools-menu entry, then attaches the bar through AddBar.
        /// </summary>
        public void afterlogon() {
            LoggedOn = true;


            //Get field Descriptors
            Module1.lastNameField = GetContactFieldDescriptorByDisplayName("Surname");
            if (Module1.lastNameField is null) {
                Module1.lastNameField = GetContactFieldDescriptorByDisplayName("Last Name");
            }
            Module1.titleField = GetContactFieldDescriptorByDisplayName("Title");
            Module1.idStatusField = GetContactFieldDescriptorByDisplayName("ID/Status");

            try {
                // These two buttons exist only on the plugin's own bar, which is built only when
                // the layout check is false.
                if (Conversions.ToBoolean(CheckifAdvisor()) == false) {
                    createContact = new ToolStripButton();
                    createContact.Text = "New Contact";
                    createContact.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    createContact.Margin = new Padding(5, 0, 0, 0);
                    createContact.Image = My.Resources.Resources.contactIcon;
                    createContact.Click += delegate { newCompanyContact(); };

                    createCompany = new ToolStripButton();
                    createCompany.Text = "Create Company";
                    createCompany.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    createCompany.Margin = new Padding(5, 0, 0, 0);
                    createCompany.Image = My.Resources.Resources.company;
                    createCompany.Click += newCompany;

                }



                // Every contact field of phone type is added to Module1.phoneFields, and every
                // company phone field to Module1.companyPhoneFields; UpdateBar builds the call
                // menus from these lists.
                ContactFieldDescriptor[] fieldDescriptors = actApp.ActFramework.Contacts.GetContactFieldDescriptors();
                for (int i = 0; i < fieldDescriptors.Length; i++) {
                    var thisfield = fieldDescriptors[i];
                    if (thisfield.ACTFieldType == FieldDataType.ftPhone) {
                        Module1.phoneFields.Add(thisfield);
                    }
                }

                CompanyFieldDescriptor[] companyfieldDescriptors = actApp.ActFramework.Companies.GetCompanyFieldDescriptors();
                for (int i = 0; i < companyfieldDescriptors.Length; i++) {
                    var thisfield = companyfieldDescriptors[i];
                    if (thisfield.ACTFieldType == FieldDataType.ftPhone) {
                        Module1.companyPhoneFields.Add(thisfield);
                    }
                }


                // Has no click handler of its own; UpdateBar fills its drop-down with one item per
                // phone number of the current record.
                callContactbtn = new ToolStripDropDownButton();
                callContactbtn.Margin = new Padding(5, 0, 0, 0);
                callContactbtn.Text = "Call Contact";
                callContactbtn.Name = "Call Contact";
                callContactbtn.Image = My.Resources.Resources.answer;

                textContactbtn = new ToolStripButton();
                textContactbtn.Margin = new Padding(5, 0, 0, 0);
                textContactbtn.Text = "Text";
                textContactbtn.Name = "Send Text";
                textContactbtn.Image = My.Resources.Resources.text_blue;
                textContactbtn.Click += delegate { sendSingleText(); };


                companyContactsbtn = new ToolStripDropDownButton();
                companyContactsbtn.Text = "Company Contacts";
                companyContactsbtn.Image = My.Resources.Resources.company;

                newOpportunitybtn = new ToolStripButton();
                newOpportunitybtn.Text = "New Opportunity";
                newOpportunitybtn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                newOpportunitybtn.Margin = new Padding(5, 0, 0, 0);
                newOpportunitybtn.Image = My.Resources.Resources.opportunity;
                newOpportunitybtn.Click += delegate { newOpportunity(); };


                // The separator image depends on which toolbar the items will end up on.
                seperator = new ToolStripLabel();
                if (Conversions.ToBoolean(CheckifAdvisor())) {
                    seperator.Image = My.Resources.Resources.line1;
                } else {
                    seperator.Image = My.Resources.Resources.line;
                }

                // Assigning through the setter moves all handlers from the box made in the static
                // constructor to this one. The placeholder text set here is compared verbatim by
                // the focus and text handlers, so changing it means changing them too.
                dialBox = new ToolStripTextBox();
                dialBox.Text = "Dial a number...";
                dialBox.AutoSize = false;
                dialBox.Size = new Size(175, 28);
                dialBox.Margin = new Padding(5, 0, 0, 0);
                dialBox.Padding = new Padding(3, 0, 0, 0);
                dialBox.ForeColor = Color.Gray;

                // The call controls start disabled; dialBox_TextChanged enables callbtn once the
                // typed number reaches 14 characters.
                callbtn = new ToolStripButton();
                callbtn.Text = "Place Call";
                callbtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
                callbtn.Margin = new Padding(5, 0, 0, 0);
                callbtn.Image = My.Resources.Resources._call;
                callbtn.Enabled = false;
                callbtn.Click += delegate { callActions(); };

                holdResumeCall = new ToolStripButton();
                holdResumeCall.Text = "Hold Call";
                holdResumeCall.DisplayStyle = ToolStripItemDisplayStyle.Image;
                holdResumeCall.Margin = new Padding(5, 0, 0, 0);
                holdResumeCall.Image = My.Resources.Resources.holdCall;
                holdResumeCall.Enabled = false;
                holdResumeCall.Click += delegate { callStatusChange(); };


                endCallbtn = new ToolStripButton();
                endCallbtn.Text = "End Call";
                endCallbtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
                endCallbtn.Margin = new Padding(5, 0, 0, 0);
                endCallbtn.Image = My.Resources.Resources.end_Call;
                endCallbtn.Enabled = false;
                endCallbtn.Click += delegate { hangUpBtn(); };

                recordCallbtn = new ToolStripButton();
                recordCallbtn.Text = "Record Call";
                recordCallbtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
                recordCallbtn.Margin = new Padding(5, 0, 0, 0);
                recordCallbtn.Image = My.Resources.Resources.recordCall;
                recordCallbtn.Enabled = false;
                recordCallbtn.Click += delegate { recordingCall(); };


                settingsBtn = new ToolStripButton();
                settingsBtn.Text = "Call Settings";
                settingsBtn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                settingsBtn.Margin = new Padding(5, 0, 0, 0);
                settingsBtn.Image = My.Resources.Resources.gear;
                settingsBtn.Enabled = true;
                // Right alignment pushes the settings button to the far end of the strip.
                settingsBtn.Alignment = ToolStripItemAlignment.Right;
                settingsBtn.Click += delegate { adjustSettings(); };

                // The plugin builds its own strip only without the layout file; otherwise
                // UpdateBar appends the call items to the layout's toolbar. The order of the
                // Items.Add calls is the left-to-right order on the bar.
                if (Conversions.ToBoolean(CheckifAdvisor()) == false) {
                    mybar = new ClickThroughToolStrip();

                    mybar.Renderer = new CustomRenderer() as ToolStripRenderer;
                    mybar.GripStyle = ToolStripGripStyle.Hidden;
                    mybar.Name = "Seldalin ToolBar";
                    mybar.BackColor = Color.FromArgb(240, 240, 240);
                    mybar.AutoSize = false;
                    mybar.Height = 32;
                    mybar.Items.Add(createCompany);
                    mybar.Items.Add(createContact);
                    mybar.Items.Add(companyContactsbtn);
                    mybar.Items.Add(seperator);
                    mybar.Items.Add(callContactbtn);
                    mybar.Items.Add(textContactbtn);
                    mybar.Items.Add(dialBox);
                    mybar.Items.Add(callbtn);
                    mybar.Items.Add(endCallbtn);
                    mybar.Items.Add(holdResumeCall);
                    mybar.Items.Add(recordCallbtn);
                    mybar.Items.Add(settingsBtn);
                }

                // The texting entry of the Tools menu opens the mass-text window; RefreshTextMenuState enables it only
                // while an access token is held.
                Module1.textMessageMenuUrn = "act-ui://com.act/application/menu/tools/seldalin-text-message";
                // The ContainsSubItem check stops each later logon from adding the same Tools-menu
                // entry again.
                Act.UI.Core.CommandBarControl tools = actApp.Explorer.CommandBarCollection["Connected Menus"].ControlCollection["act-ui://com.act/application/menu/tools"];
                if (!tools.ContainsSubItem(Module1.textMessageMenuUrn))
                    tools.AddSubItem(new Act.UI.Core.CommandBarButton("Send Text Message...", "Send a text message to several contacts", delegate { new massTextWindow().Show(); }, Module1.textMessageMenuUrn));
                Module1.RefreshTextMenuState();

            } catch (Exception ex) {
            }
            // AddBar sits after the catch, so it runs even when building the items failed
            // part-way.
            AddBar();

        }

        public void afterlogonfinalized() {
            // Refreshes the bar's labels and menus for the record that is current once logon is
            // complete.
            UpdateBar();
            // A user who signed in to RingCentral before gets the live call and text events again.
            if ((TokenStore.AccessToken ?? "") != "") {
                API.startTimers();
            }
        }

        /// <summary>
        /// Returns a boxed bool, true when FileSystem.Dir finds the named layout file in the
        /// workgroup's Layouts folder. The path is rebuilt into the location field on every call,
        /// and callers invoke this check many times, each one touching the file system.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public object CheckifAdvisor() {
            location = actApp.ActFramework.SupplementalFileManager.Workgroup.Path;
            location += "\\Layouts\\The Advisor.gly";

            if (FileSystem.Dir(location, FileAttribute.Normal) != "") {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// The settings dialog is modal. Afterwards UpdateBar reapplies the call controls'
        /// visibility from whatever TokenStore.AccessToken holds at that point.
        /// </summary>
        public void adjustSettings() {
            using (settingsForm settingsform = new settingsForm()) {
                DialogResult dialogResult = settingsform.ShowDialog();
            }
            UpdateBar();
        }

        /// <summary>
        /// Acts only when the current contact's CompanyID string matches the fixed literal. It
        /// reuses a company with the same name found by CompanyExists, or creates and saves one
        /// from the contact, then links and saves the contact and shows a confirmation popup. Any
        /// failure is swallowed.
        /// </summary>
        private void newCompany(object sender, EventArgs e) {
            try {
                Contact contactObj = actApp.ApplicationState.CurrentContact;
                if ((contactObj.CompanyID.ToString() ?? "") == ("00000000-0000-0000-0000-000000000000" ?? "")) {
                    Company companyobj = CompanyExists(contactObj.Company);
                    if (companyobj is null) {
                        companyobj = actApp.ActFramework.Companies.CreateCompanyFromContact(contactObj);
                        companyobj.Update();
                    }
                    contactObj.SetCompanyLink(companyobj);
                    contactObj.Update();

                    // The popup opens just below the plugin's strip; when that strip has no window
                    // handle, it falls back to an offset from the host window and its first
                    // control.
                    Point menuPos;
                    if (mybar != null && mybar.IsHandleCreated) {
                        menuPos = mybar.PointToScreen(new Point(0, mybar.Height));
                    } else {
                        menuPos = new Point(actApp.Controls[0].Location.X + 10 + actApp.Location.X, actApp.Controls[0].Location.Y + 58 + actApp.Location.Y);
                    }
                    companyCreated cc = new companyCreated(menuPos, companyobj.Name);
                    cc.Show();


                }
            } catch (Exception ex) {
            }

        }

        /// <summary>
        /// While callbtn is enabled, the dial box text is dialled exactly as shown, with its
        /// formatting; otherwise the click hangs up. The method is async void, so callers do not
        /// wait for it.
        /// </summary>
        public async void callActions() {
            if (Conversions.ToBoolean(callbtn.Enabled)) {

                API.placeCall(dialBox.Text);

            } else {
                await API.HangUpCall();
            }
        }

        public async void hangUpBtn() {
            await API.HangUpCall();
        }

        public void sendSingleText() {
            Module1.sendText(textField);
        }

        public async void callStatusChange() {
            await API.holdCall();
        }

        /// <summary>
        /// The session-party lookup is awaited before the recording request, which passes
        /// API.sessionID and API.partyID; any exception from either call is swallowed.
        /// </summary>
        public async void recordingCall() {
            try {
                await API.GetSessionParties(API.sessionID);
                await API.StartCallRecordingAsync(TokenStore.AccessToken, API.sessionID, API.partyID);
            } catch (Exception ex) {

            }
        }

        /// <summary>
        /// When focus leaves a blank box, the gray placeholder comes back; dialBox_TextChanged then
        /// sees the placeholder and disables callbtn.
        /// </summary>
        public static void dialBox_LostFocus(object sender, EventArgs e) {
            if ((dialBox.Text ?? "") == ("" ?? "")) {
                dialBox.Text = "Dial a number...";
                dialBox.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// The placeholder is cleared only if it is still showing, so a typed number survives focus
        /// changes.
        /// </summary>
        public static void dialBox_GotFocus(object sender, EventArgs e) {
            if ((dialBox.Text ?? "") == ("Dial a number..." ?? "")) {
                dialBox.Text = "";
                dialBox.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Formats typed digits as a phone number by inserting characters at fixed lengths.
        /// Example: typing 5 gives "(5"; reaching "(555" (length 4) gives "(555) "; reaching "(555)
        /// 123" (length 9) gives "(555) 123-"; four more digits make "(555) 123-4567", 14
        /// characters, which enables callbtn.
        /// </summary>
        public static void dialBox_TextChanged(object sender, EventArgs e) {
            // Uses non-short-circuit & so all three tests are evaluated; the changing flag sends
            // the nested TextChanged raised by the writes below into the else branch.
            if (!((dialBox.Text ?? "") == ("Dial a number..." ?? "")) & !((dialBox.Text ?? "") == ("" ?? "")) & !changing) {

                if (dialBox.TextLength == 1) {
                    changing = true;
                    dialBox.Text = "(" + dialBox.Text;
                    changing = false;
                } else if (dialBox.TextLength == 4) {
                    changing = true;
                    dialBox.Text = dialBox.Text + ") ";
                    changing = false;
                } else if (dialBox.TextLength == 9) {
                    changing = true;
                    dialBox.Text = dialBox.Text + "-";
                    changing = false;
                }
                // Writing Text moves the caret, so it is put back at the end to keep typing
                // appending.
                dialBox.SelectionStart = dialBox.TextLength;
                dialBox.SelectionLength = 0;
                try {
                    if (dialBox.TextLength >= 14) {
                        callbtn.Enabled = true;
                    }
                } catch (Exception ex) {

                }


            } else {
                // Reached for the placeholder, for empty text and for each nested call made while
                // changing is true, so every formatting write briefly disables callbtn before the
                // outer call continues.
                try {
                    callbtn.Enabled = false;
                } catch (Exception ex) {
                }
            }
        }

        public void beforelogoff() {
            try {
                // The plugin's own toolbar is detached, or the call items are taken off the
                // layout's toolbar, and the splitter position saved before logoff. When the
                // bar was never added, the shared catch ends the method before the splitter
                // position is saved.
                if ((mybar.Name ?? "") == ("Seldalin ToolBar" ?? "")) {
                    mybar.Parent.Controls.Remove(mybar);
                } else {
                    foreach (ToolStripItem item in new ToolStripItem[] { seperator, callContactbtn, textContactbtn, dialBox, callbtn, endCallbtn, holdResumeCall, recordCallbtn, settingsBtn }) {
                        mybar.Items.Remove(item);
                    }
                    // Clearing mybar makes UpdateBar's null check fetch the layout toolbar again
                    // and re-append the items after the next logon.
                    mybar = null;
                }
                // AddBar reads this saved position back when it next captures the splitter.
                My.MySettingsProperty.Settings.splitterPosition = splitter.SplitPosition;
                My.MySettingsProperty.Settings.Save();
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// A view switch attaches or refreshes the toolbar through AddBar, but only after logon.
        /// </summary>
        public void viewchanged() {
            if (LoggedOn) {
                AddBar();
            }
        }

        /// <summary>
        /// A view or layout load inserts the phone-field icons, but only after logon.
        /// </summary>
        public void viewloaded() {
            if (LoggedOn) {
                AddCallTextButtons();
            }
        }

        /// <summary>
        /// Refreshes the bar on record changes only when the current view holds one of the two
        /// toolbars; the cast to Form and the refresh are inside the catch.
        /// </summary>
        public void RecordChanged(object Sender, EventArgs e) {
            try {
                if (LoggedOn) {
                    Form view = (Form)actApp.CurrentView;
                    // ControlCollection key lookups ignore case, so this matches the strip named
                    // "Seldalin ToolBar".
                    if (view.Controls.ContainsKey("Seldalin Toolbar") | view.Controls.ContainsKey("Advisor Toolbar")) {
                        UpdateBar();
                    }
                }
            } catch (Exception ex) {
            }
        }

        public void newCompanyContact() {
            companyMember cm = new companyMember(actApp);
            cm.Show();
        }

        public void newOpportunity() {
            actApp.UIOpportunityManager.NewOpportunity("act-ui://com.act/application/menu/contact/opportunity/newopportunity");
        }

        /// <summary>
        /// Refreshes every toolbar item for the current record. The company buttons and the call
        /// and text menus are rebuilt from scratch for contact or company detail views, and the
        /// call controls are then shown or hidden according to TokenStore.AccessToken.
        /// </summary>
        public void UpdateBar() {
            try {
                // Under the layout check, and only while mybar is null, the view's own "Advisor
                // Toolbar" becomes mybar and the call items are appended to it once.
                if (Conversions.ToBoolean(CheckifAdvisor()) && mybar is null) {
                    Form view = (Form)actApp.CurrentView;
                    mybar = (ToolStrip)view.Controls["Advisor Toolbar"];
                    mybar.Items.Add(seperator);
                    mybar.Items.Add(callContactbtn);
                    mybar.Items.Add(textContactbtn);
                    mybar.Items.Add(dialBox);
                    mybar.Items.Add(callbtn);
                    mybar.Items.Add(endCallbtn);
                    mybar.Items.Add(holdResumeCall);
                    mybar.Items.Add(recordCallbtn);
                    mybar.Items.Add(settingsBtn);
                }
                if ((actApp.CurrentViewName ?? "") == ("Act.UI.IContactDetailView" ?? "")) {
                    Form view = (Form)actApp.CurrentView;

                    if (Conversions.ToBoolean(CheckifAdvisor()) == false) {
                        // When the CompanyID string differs from the literal, the company is found
                        // again by name through CompanyExists. Its linked contacts, sorted by
                        // lastNameField ascending, become menu items tagged with their Contact for
                        // goToContact.
                        if ((actApp.ApplicationState.CurrentContact.CompanyID.ToString() ?? "") != ("00000000-0000-0000-0000-000000000000" ?? "")) {
                            createCompany.Visible = false;
                            createContact.Visible = true;
                            companyContactsbtn.Visible = true;
                            companyContactsbtn.Enabled = true;
                            companyContactsbtn.Text = "Company Contacts";
                            companyContactsbtn.DropDownItems.Clear();
                            Company companyobj = CompanyExists(actApp.ApplicationState.CurrentContact.Company);
                            SortCriteria[] sortcriteria = null;
                            sortcriteria = new SortCriteria[] { new SortCriteria(Module1.lastNameField, ListSortDirection.Ascending) };

                            foreach (Contact contact in companyobj.GetLinkedContacts(sortcriteria)) {

                                ToolStripMenuItem item = new ToolStripMenuItem();
                                string title = "";
                                if (Module1.titleField is not null) {
                                    title = Conversions.ToString(Module1.titleField.GetValue(contact));
                                }
                                // A contact with a title shows as "Full Name - Title"; without
                                // one, just the full name.
                                if ((title ?? "") != ("" ?? "")) {
                                    item.Text = contact.FullName + " - " + title;
                                } else {
                                    item.Text = contact.FullName;
                                }
                                item.Click += goToContact;
                                companyContactsbtn.DropDownItems.Add(item);
                                item.Tag = contact;
                            }
                        } else {
                            // Otherwise the create-company button is shown, and enabled only when
                            // the contact has a Company name to build from.
                            if (actApp.ApplicationState.CurrentContact.Company is null) {
                                createCompany.Enabled = false;
                                createCompany.Visible = true;
                            } else {
                                createCompany.Enabled = true;
                                createCompany.Visible = true;
                            }
                            createContact.Visible = false;
                            companyContactsbtn.Enabled = false;
                        }
                    }

                    //callContactbtn
                    callContactbtn.DropDownItems.Clear();
                    callContactbtn.Enabled = false;
                    callContactbtn.Text = "Call Contact";
                    textContactbtn.Enabled = false;
                    textField = "";
                    foreach (ContactFieldDescriptor field in Module1.phoneFields) {

                        {
                            string value = Conversions.ToString(field.GetValue(actApp.ApplicationState.CurrentContact));

                            // Null values and display names containing "Fax" (case-sensitive) are
                            // skipped. A field "Mobile Phone" holding 555-1234 becomes "Mobile -
                            // 555-1234"; a field named exactly "Phone" keeps "Phone - 555-1234".
                            if ((value is not null) & !field.DisplayName.Contains("Fax")) {
                                ToolStripMenuItem item = new ToolStripMenuItem();
                                if ((field.DisplayName ?? "") != ("Phone" ?? "")) {
                                    item.Text = field.DisplayName.Replace("Phone", "").Trim() + " - " + value;
                                } else {
                                    item.Text = field.DisplayName.Trim() + " - " + value;
                                }

                                item.Click += callNumber;


                                callContactbtn.DropDownItems.Add(item);
                                item.Tag = value;
                                callContactbtn.Enabled = true;
                                // The button reads "Call " plus the first name, or the full name
                                // when the first name is blank.
                                string fname = actApp.ApplicationState.CurrentContact.FirstName;
                                if (string.IsNullOrWhiteSpace(fname)) {
                                    fname = actApp.ApplicationState.CurrentContact.FullName;
                                }
                                callContactbtn.Text = "Call " + fname;

                                // The last mobile or cell field with a value wins; textField names
                                // it, and sendSingleText sends to it.
                                if (field.DisplayName.ToUpper().Contains("MOBILE") | field.DisplayName.ToUpper().Contains("CELL")) {
                                    textField = field.DisplayName;
                                    textContactbtn.Enabled = true;
                                }
                            }
                        }
                    }

                } else if ((actApp.CurrentViewName ?? "") == ("Act.UI.ICompanyDetailView" ?? "")) {
                    if (Conversions.ToBoolean(CheckifAdvisor()) == false) {
                        createCompany.Visible = false;
                        createContact.Visible = true;

                        // The contacts menu is filled only when the company has at least one
                        // contact; otherwise it is disabled and keeps its previous items.
                        if (actApp.ApplicationState.CurrentCompany.GetContacts(null).Count > 0) {

                            companyContactsbtn.Visible = true;
                            companyContactsbtn.Enabled = true;
                            companyContactsbtn.Text = "Company Contacts";
                            companyContactsbtn.DropDownItems.Clear();
                            Company companyobj = actApp.ApplicationState.CurrentCompany;
                            SortCriteria[] sortcriteria = null;
                            sortcriteria = new SortCriteria[] { new SortCriteria(Module1.lastNameField, ListSortDirection.Ascending) };

                            foreach (Contact contact in companyobj.GetLinkedContacts(sortcriteria)) {

                                ToolStripMenuItem item = new ToolStripMenuItem();
                                string title = "";
                                if (Module1.titleField is not null) {
                                    title = Conversions.ToString(Module1.titleField.GetValue(contact));
                                }
                                if ((title ?? "") != ("" ?? "")) {
                                    item.Text = contact.FullName + " - " + title;
                                } else {
                                    item.Text = contact.FullName;
                                }
                                item.Click += goToContact;
                                companyContactsbtn.DropDownItems.Add(item);
                                item.Tag = contact;
                            }
                        } else {
                            companyContactsbtn.Enabled = false;
                        }
                    }


                    //callContactbtn
                    callContactbtn.DropDownItems.Clear();
                    callContactbtn.Enabled = false;
                    callContactbtn.Text = "Call Company";
                    textContactbtn.Enabled = false;


                    foreach (CompanyFieldDescriptor field in Module1.companyPhoneFields) {

                        {
                            string value = Conversions.ToString(field.GetValue(actApp.ApplicationState.CurrentCompany));

                            if ((value is not null) & !field.DisplayName.Contains("Fax")) {
                                ToolStripMenuItem item = new ToolStripMenuItem();
                                if ((field.DisplayName ?? "") == ("Phone" ?? "")) {
                                    item.Text = "Phone - " + value;
                                } else {
                                    item.Text = field.DisplayName.Replace("Phone", "").Trim() + " - " + value;
                                }


                                item.Click += callNumber;


                                callContactbtn.DropDownItems.Add(item);
                                item.Tag = value;

                                callContactbtn.Enabled = true;
                                // The label becomes "Call " plus the company name once any number
                                // is listed.
                                callContactbtn.Text = "Call " + actApp.ApplicationState.CurrentCompany.Name;
                            }
                        }
                    }
                }

                // When TokenStore.AccessToken is null or empty, the dial box, text button and call
                // controls are hidden; otherwise they are all shown. This runs for every view, not
                // only the detail views.
                if ((TokenStore.AccessToken ?? "") == ("" ?? "")) {
                    dialBox.Visible = false;
                    textContactbtn.Visible = false;
                    holdResumeCall.Visible = false;
                    recordCallbtn.Visible = false;
                    endCallbtn.Visible = false;
                    callbtn.Visible = false;
                } else {
                    dialBox.Visible = true;
                    textContactbtn.Visible = true;
                    holdResumeCall.Visible = true;
                    recordCallbtn.Visible = true;
                    endCallbtn.Visible = true;
                    callbtn.Visible = true;
                }
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Dials the number stored in the clicked menu item's Tag by UpdateBar.
        /// </summary>
        public static void callNumber(object Sender, EventArgs e) {
            API.placeCall(Conversions.ToString(((ToolStripMenuItem)Sender).Tag));
        }

        /// <summary>
        /// Hides the first CheckBox among the view's direct children whose name or caption is
        /// "GiveFocusCheckBox"; deeper children are not searched.
        /// </summary>
        private void HideFocusParker(Control View) {
            try {
                foreach (Control ctl in View.Controls) {
                    if ((ctl is CheckBox) && ((ctl.Name ?? "") == ("GiveFocusCheckBox" ?? "") | (ctl.Text.ToString() ?? "") == ("GiveFocusCheckBox" ?? ""))) {
                        ctl.Visible = false;
                        break;
                    }
                }
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// On contact and company detail views this captures the splitter once, adds the plugin's
        /// own strip when the view lacks it, refreshes the items through UpdateBar and hides the
        /// focus checkbox.
        /// </summary>
        public void AddBar() {
            try {
                if ((actApp.CurrentViewName ?? "") == ("Act.UI.IContactDetailView" ?? "") | (actApp.CurrentViewName ?? "") == ("Act.UI.ICompanyDetailView" ?? "")) {
                    Form view = (Form)actApp.CurrentView;
                    if (splitter is null) {
                        splitter = (ThemedSplitter)view.Controls["split"];
                        // A saved position of zero is treated as nothing saved, and the layout's
                        // own split position is kept.
                        if (My.MySettingsProperty.Settings.splitterPosition != 0) {
                            splitter.SplitPosition = My.MySettingsProperty.Settings.splitterPosition;
                        }
                    }
                    // The strip is added only for the plugin's own bar; under the layout check
                    // mybar is the view's toolbar, and UpdateBar alone handles it.
                    if ((!view.Controls.ContainsKey("Seldalin Toolbar")) & !Conversions.ToBoolean(CheckifAdvisor())) {
                        view.Controls.Add(mybar);
                        UpdateBar();
                    } else {
                        UpdateBar();
                    }

                    HideFocusParker(view);
                }
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Collects every phone-type picklist control on the detail view from up to three places,
        /// then gives each one icons through insertButtons inside a single suspended layout.
        /// </summary>
        public void AddCallTextButtons() {
            try {

                List<Control> phonetools = new List<Control>();

                if ((actApp.CurrentViewName ?? "") == ("Act.UI.IContactDetailView" ?? "") | (actApp.CurrentViewName ?? "") == ("Act.UI.ICompanyDetailView" ?? "")) {
                    var view = (Form)actApp.CurrentView;

                    // Controls are matched by full type name and read through dynamic, so a
                    // control lacking the expected descriptor throws and is skipped by the inner
                    // catch.
                    foreach (object custom in view.Controls["PanelDetail"].Controls) {

                        if ((custom.GetType().ToString() ?? "") == ("Act.UI.PickList.NuPicklistControl" ?? "") | (custom.GetType().ToString() ?? "") == ("Act.UI.PickList.CompanyPickListControl" ?? "")) {
                            try {
                                dynamic picklist = custom;
                                if (picklist.MutableEntityFieldDescriptor.ACTFieldType == Act.Framework.Database.FieldDataType.ftPhone) {
                                    phonetools.Add((Control)picklist);
                                }
                            } catch (Exception ex3) {
                            }
                        }
                    }

                    try {
                        // The layout's AdvisorPanel is searched when either layout check holds; if
                        // the panel is missing, the lookup throws and the outer catch keeps the
                        // fields already collected.
                        if (Conversions.ToBoolean(CheckifAdvisor()) | Conversions.ToBoolean(Module1.CheckifSales())) {

                            foreach (object custom in view.Controls["PanelDetail"].Controls["AdvisorPanel"].Controls) {

                                if ((custom.GetType().ToString() ?? "") == ("Act.UI.PickList.NuPicklistControl" ?? "") | (custom.GetType().ToString() ?? "") == ("Act.UI.PickList.CompanyPickListControl" ?? "")) {
                                    try {
                                        dynamic picklist = custom;
                                        if (picklist.MutableEntityFieldDescriptor.ACTFieldType == Act.Framework.Database.FieldDataType.ftPhone) {
                                            phonetools.Add((Control)picklist);
                                        }
                                    } catch (Exception ex5) {
                                    }
                                }
                            }
                        }
                    } catch (Exception ex4) {
                    }





                    // For users whose display name contains the fixed text, the named tab's first
                    // child is also searched for phone fields.
                    try {
                        if (actApp.ActFramework.CurrentUser.DisplayName.ToLower().Contains("sampleuser")) {
                            Control newform = view.Controls["PanelDetail"].Controls["New Tab7"];
                            foreach (object custom in newform.Controls[0].Controls) {
                                if ((custom.GetType().ToString() ?? "") == ("Act.UI.PickList.NuPicklistControl" ?? "") | (custom.GetType().ToString() ?? "") == ("Act.UI.PickList.CompanyPickListControl" ?? "")) {
                                    try {
                                        dynamic picklist = custom;
                                        if (picklist.MutableEntityFieldDescriptor.ACTFieldType == Act.Framework.Database.FieldDataType.ftPhone) {
                                            phonetools.Add((Control)picklist);
                                        }
                                    } catch (Exception ex6) {
                                    }
                                }
                            }
                        }
                    } catch (Exception ex7) {
                    }

                    // Layout is suspended while the icons move, and the finally resumes it even if
                    // insertButtons throws.
                    Control detailPanel = view.Controls["PanelDetail"];
                    detailPanel.SuspendLayout();
                    try {
                        foreach (Control picklist in phonetools)
                            insertButtons(picklist, !IsFaxField(picklist));
                    } finally {
                        detailPanel.ResumeLayout();
                    }



                }
            } catch (Exception ex) {

            }
        }

        /// <summary>
        /// Returns the cached visible-pixel box of a glyph, measuring it once. The check and the
        /// store take separate locks, so two threads may both measure the same image; they store
        /// the same box.
        /// </summary>
        private Rectangle InkOf(Image glyph) {
            if (glyph is null) {
                return Rectangle.Empty;
            }

            lock (iconInk) {
                if (iconInk.ContainsKey(glyph)) {
                    return iconInk[glyph];
                }
            }

            Rectangle measured = MeasureInk(glyph);
            lock (iconInk) {
                iconInk[glyph] = measured;
            }
            return measured;
        }

        /// <summary>
        /// Scans every pixel and keeps the bounds of those with alpha above 40; a fully transparent
        /// image, or any failure, gives Rectangle.Empty.
        /// </summary>
        private Rectangle MeasureInk(Image glyph) {
            try {
                using (Bitmap bmp = new Bitmap(glyph)) {
                    int left = bmp.Width, top = bmp.Height, right = -1, bottom = -1;
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                            if (bmp.GetPixel(x, y).A > 40) {
                                if (x < left) left = x;
                                if (x > right) right = x;
                                if (y < top) top = y;
                                if (y > bottom) bottom = y;
                            }
                    // FromLTRB makes Right the index of the last inked column. Example: ink in
                    // columns 2 to 13 of a 16-pixel glyph gives Left 2 and Right 13.
                    return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right, bottom);
                }
            } catch (Exception ex) {
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// The glyph comes from whichever of the two icon types the control is; any other control
        /// has none.
        /// </summary>
        private Image GlyphOf(Control icon) {
            callButton cb = icon as callButton;
            if (cb is not null) {
                return cb.Glyph;
            }
            textButton tb = icon as textButton;
            if (tb is not null) {
                return tb.Glyph;
            }
            return null;
        }

        /// <summary>
        /// Places the icons inside the field's right end, from right to left. Starting at the
        /// usable right edge, each icon is positioned so its last inked column sits on the current
        /// boundary, and the boundary then moves to the icon's first inked column minus VisualGap
        /// plus one. Finally the text box's right margin is set to clear the leftmost icon.
        /// </summary>
        private void PlaceIconsInField(object actfield, string fieldName, Control phoneButton, Control smsButton) {
            try {
                Control picklist = actfield as Control;
                if (picklist is null || picklist.Parent is null) {
                    return;
                }

                Color paper = FieldPaper(picklist);
                Button actButton = FieldOwnButton(picklist);
                // Without the field's own button this is the text box's right edge, or the field
                // width, minus the gap.
                int innerRight = InnerRight(picklist, actButton) - VisualGap - 1;

                if (actButton is not null) {
                    // With its own button present, the button is hidden behind the dot label and
                    // the boundary starts left of the dots.
                    innerRight = ExtendFieldOver(picklist, fieldName, actButton, paper);
                }

                int offset = innerRight;
                int actLeftmostIcon = -1;
                // The text icon goes first and so sits rightmost, with the call icon to its left.
                Control[] icons = { smsButton, phoneButton };
                foreach (Control icon in icons) {
                    if (icon is null || !IconTakesASlot(icon)) {
                        continue;
                    }

                    PaintOn(icon, paper);

                    Rectangle ink = InkOf(GlyphOf(icon));
                    int padLeft = ink.IsEmpty ? 0 : ink.Left;
                    // Example: a 16-pixel icon inked in columns 2 to 13 has padLeft 2 and padRight
                    // 2.
                    int padRight = ink.IsEmpty ? 0 : icon.Width - 1 - ink.Right;

                    // Example: with offset 150, want = 150 + 2 - 15 = 137, so the icon spans 137
                    // to 152 and its last inked column lands on 150.
                    int want = offset + padRight - (icon.Width - 1);
                    // An icon that would start less than 20 columns from the field's left edge,
                    // and every icon after it, keeps its old position.
                    if (want < 20) {
                        break;
                    }
                    // Icons are siblings of the picklist in its parent, so the position adds the
                    // field's Left and Top, and the icon is centred vertically on the field.
                    icon.Location = new Point(picklist.Left + want, picklist.Top + (picklist.Height - icon.Height) / 2);
                    actLeftmostIcon = want;
                    icon.BringToFront();

                    // Continuing the example: 137 + 2 - 7 - 1 = 131, so the next icon's ink ends 7
                    // blank columns left of this icon's ink, which starts at 139.
                    offset = want + padLeft - VisualGap - 1;
                }

                // With a handle, the margin and repaint are queued on the field's message loop and
                // run after the current handler returns; without one they run at once.
                if (picklist.IsHandleCreated) {
                    picklist.BeginInvoke((MethodInvoker)delegate {
                        KeepTextClearOf(picklist, actLeftmostIcon);
                        RepaintField(picklist);
                    });
                } else {
                    KeepTextClearOf(picklist, actLeftmostIcon);
                    RepaintField(picklist);
                }

            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Hides the field's own button behind a drawn three-dot label that forwards clicks to it,
        /// and returns the boundary just left of the dots. Example: a field 200 wide gives x = 200
        /// - 1 - 5 - 11 + 4 = 187 and returns 187 + 4 - 7 - 1 = 183.
        /// </summary>
        private int ExtendFieldOver(Control field, string fieldName, Button actButton, Color paper) {
            Control parent = field.Parent;
            string key = fieldName + "_RingCentralMenu";
            // A label made on an earlier pass is reused, and the same boundary is worked out from
            // its position: label left 187 relative to the field again gives 183.
            if (parent.Controls.ContainsKey(key)) {
                int leftmost = parent.Controls[key].Left - field.Left + DotsPadding - VisualGap - 1;
                return leftmost;
            }
            try {
                SqueezeActButton(actButton);

                Label extender = new Label() {
                    Name = key,
                    Text = "",
                    AutoSize = false,
                    Size = new Size(DotsWidth, 18),
                    BackColor = paper,
                    Cursor = Cursors.Hand
                };
                // Draws three dots centred in the 11 by 18 label: left = (11 - 2) / 2 = 4, top =
                // (18 - 10 - 2) / 2 = 3, so the dots sit at y 3, 8 and 13.
                extender.Paint += delegate(object sender, PaintEventArgs e) {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    int left = (extender.Width - DotSize) / 2;
                    int top = (extender.Height - DotPitch * 2 - DotSize) / 2;
                    using (SolidBrush dot = new SolidBrush(DotsColourSmoothed)) {
                        for (int i = 0; i < 3; i++) {
                            e.Graphics.FillEllipse(dot, left, top + i * DotPitch, DotSize, DotSize);
                        }
                    }
                };
                // The label has no action of its own; a click is passed to the hidden button
                // through ClickActButton.
                extender.Click += delegate { ClickActButton(actButton); };

                int x = field.Width - 1 - EdgeGap - DotsWidth + DotsPadding;
                extender.Location = new Point(field.Left + x, field.Top + (field.Height - extender.Height) / 2);
                parent.Controls.Add(extender);
                extender.BringToFront();
                return x + DotsPadding - VisualGap - 1;
            } catch (Exception ex) {
            }
            // If building the label fails, the boundary falls back to the button's left edge minus
            // the gap.
            return InnerRight(field, actButton) - VisualGap - 1;
        }

        /// <summary>
        /// Sets the button's width to zero and sets it again after every size change. The squeezing
        /// flag stops the SizeChanged that this write itself raises from recursing. The button
        /// stays Visible, so FieldOwnButton still finds it on later passes.
        /// </summary>
        private void SqueezeActButton(Button actButton) {
            bool squeezing = false;
            Action squeeze = delegate {
                if (squeezing) {
                    return;
                }
                squeezing = true;
                try {
                    actButton.Width = 0;
                } catch (Exception ex) {
                }
                squeezing = false;
            };
            squeeze();
            actButton.SizeChanged += delegate { squeeze(); };
        }

        /// <summary>
        /// A squeezed button is under 4 wide, so it is usually clicked through PerformClick. Only a
        /// button at least 4 wide with a handle gets a simulated press and release, both at client
        /// point 0,0 since lParam is zero.
        /// </summary>
        private void ClickActButton(Button actButton) {
            try {
                if (actButton.Width < 4 || !actButton.IsHandleCreated) {
                    actButton.PerformClick();
                    return;
                }
                SendMessage(actButton.Handle, WM_LBUTTONDOWN, (IntPtr)MK_LBUTTON, IntPtr.Zero);
                SendMessage(actButton.Handle, WM_LBUTTONUP, IntPtr.Zero, IntPtr.Zero);
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Advances the layout round, so every existing call icon counts as stale, and queues
        /// AddCallTextButtons on the host's UI thread. The round advances even when no instance is
        /// loaded.
        /// </summary>
        public static void IconsNeedLayingOutAgain() {
            iconLayoutRound = iconLayoutRound + 1;
            try {
                if (Current is null || actApp is null) {
                    return;
                }
                actApp.BeginInvoke((MethodInvoker)delegate { try { Current.AddCallTextButtons(); } catch (Exception ex) { } });
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Returns the right edge usable for icons, in field coordinates: the left side of the
        /// field's own button when it has one, else the text box's right edge, else the field
        /// width.
        /// </summary>
        private int InnerRight(Control field, Button actButton) {
            if (actButton is not null) {
                return LeftInField(field, actButton);
            }
            Control box = FirstChildOfType(field, typeof(TextBox));
            return box is null ? field.Width : LeftInField(field, box) + box.Width;
        }

        /// <summary>
        /// Invalidate(true) also marks child controls, and Update paints them right away instead of
        /// waiting for the next paint message.
        /// </summary>
        private void RepaintField(Control field) {
            try {
                field.Invalidate(true);
                field.Update();
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Sets the text box's right margin so text ends one column before the leftmost icon.
        /// Example: a box at 3 that is 180 wide, with an icon at 137, gives 183 - 137 + 1 = 47
        /// pixels. The value -1 means no icon was placed, and margins of zero or at least the box
        /// width are skipped.
        /// </summary>
        private void KeepTextClearOf(Control field, int leftmostIcon) {
            try {
                if (leftmostIcon < 0) {
                    return;
                }
                Control box = FirstChildOfType(field, typeof(TextBox));
                if (box is null || !box.IsHandleCreated) {
                    return;
                }
                int want = LeftInField(field, box) + box.Width - leftmostIcon + 1;
                if (want <= 0 || want >= box.Width) {
                    return;
                }
                // EM_SETMARGINS takes the right margin in the high word of lParam, hence the shift
                // by 16.
                SendMessage(box.Handle, EM_SETMARGINS, (IntPtr)EC_RIGHTMARGIN, (IntPtr)(want << 16));
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// The field's background comes from its text box, or from the field itself when it has
        /// none; a fully transparent colour is replaced by white so icons and dots get an opaque
        /// background.
        /// </summary>
        private Color FieldPaper(Control field) {
            Control box = FirstChildOfType(field, typeof(TextBox));
            Color paper = box is null ? field.BackColor : box.BackColor;
            if (paper.A == 0) {
                paper = Color.White;
            }
            return paper;
        }

        /// <summary>
        /// Returns the first visible Button at most 40 wide, in depth-first order, as the field's
        /// own button; a button squeezed to zero width still matches.
        /// </summary>
        private Button FieldOwnButton(Control field) {
            Button actButton = null;
            WalkChildren(field, delegate(Control c) {
                if (actButton is null) {
                    Button b = c as Button;
                    if (b is not null && b.Visible && b.Width <= 40) {
                        actButton = b;
                    }
                }
            });
            return actButton;
        }

        /// <summary>
        /// Maps a nested child's position into the field's client coordinates through screen
        /// coordinates, falling back to the child's Left relative to its own parent.
        /// </summary>
        private int LeftInField(Control field, Control child) {
            try {
                return field.PointToClient(child.Parent.PointToScreen(child.Location)).X;
            } catch (Exception ex) {
                return child.Left;
            }
        }

        /// <summary>
        /// Gives the icon the field's background and switches either icon type to the glyphs it
        /// uses inside fields.
        /// </summary>
        private void PaintOn(Control icon, Color paper) {
            icon.BackColor = paper;
            callButton cb = icon as callButton;
            if (cb is not null) {
                cb.UseFieldGlyphs();
            }
            textButton tb = icon as textButton;
            if (tb is not null) {
                tb.UseFieldGlyphs();
            }
        }

        /// <summary>
        /// Depth-first, parent before children; the first match is kept, although the walk still
        /// visits the remaining controls.
        /// </summary>
        private Control FirstChildOfType(Control root, Type wanted) {
            Control found = null;
            WalkChildren(root, delegate(Control c) {
                if (found is null && wanted.IsInstanceOfType(c)) {
                    found = c;
                }
            });
            return found;
        }

        private void WalkChildren(Control root, Action<Control> visit) {
            foreach (Control c in root.Controls) {
                visit(c);
                WalkChildren(c, visit);
            }
        }

        /// <summary>
        /// Controls other than the two icon types always take a slot.
        /// </summary>
        private bool IconTakesASlot(Control icon) {
            callButton cb = icon as callButton;
            if (cb is not null) {
                return cb.TakesASlot();
            }
            textButton tb = icon as textButton;
            if (tb is not null) {
                return tb.TakesASlot();
            }
            return true;
        }

        /// <summary>
        /// Refreshes visibility of every call and text icon directly inside the parent, including
        /// those belonging to other fields there.
        /// </summary>
        private void RefreshIconVisibility(Control parent) {
            try {
                foreach (Control icon in parent.Controls) {
                    callButton cb = icon as callButton;
                    if (cb is not null) {
                        cb.updatevisibility();
                    }
                    textButton tb = icon as textButton;
                    if (tb is not null) {
                        tb.updatevisibility();
                    }
                }
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Case-insensitive check for "FAX" in the field's display name; any failure gives false,
        /// so that field is treated as callable.
        /// </summary>
        private bool IsFaxField(object actfield) {
            try {
                return Conversions.ToBoolean(((dynamic)actfield).MutableEntityFieldDescriptor.DisplayName.ToUpper().Contains("FAX"));
            } catch (Exception ex) {
            }
            return false;
        }

        /// <summary>
        /// Gives one phone field its call icon, and a text icon for mobile or cell fields, or lays
        /// existing ones out again. Icons are found by the field's display name plus fixed suffixes
        /// in the field's parent, so a second pass reuses them.
        /// </summary>
        public void insertButtons(object actfield, bool callable = true) {

            dynamic field = actfield;
            string fieldName = Conversions.ToString(field.MutableEntityFieldDescriptor.DisplayName);

            if (!callable) {

                //Just do the layout pass for fax fields
                if (!Conversions.ToBoolean(field.Parent.Controls.ContainsKey(fieldName + "_RingCentralMenu"))) {
                    PlaceIconsInField(actfield, fieldName, null, null);
                }

            } else {


                // When icons already exist, visibility is refreshed every time, but placement runs
                // only when the stored round differs from iconLayoutRound.
                if (Conversions.ToBoolean(field.Parent.Controls.ContainsKey(fieldName + "_RingCentral"))) {
                    RefreshIconVisibility((Control)field.Parent);
                    Control existing = field.Parent.Controls[fieldName + "_RingCentral"];
                    if (!(existing.Tag is int) || (int)existing.Tag != iconLayoutRound) {
                        Control existingText = null;
                        if (Conversions.ToBoolean(field.Parent.Controls.ContainsKey(fieldName + "_RingCentralText"))) {
                            existingText = field.Parent.Controls[fieldName + "_RingCentralText"];
                        }
                        PlaceIconsInField(actfield, fieldName, existing, existingText);
                        existing.Tag = iconLayoutRound;
                    }
                } else {
                    // First pass: the icons are created 16 by 16, get a fixed background when the
                    // Module1.CheckifSales check holds, and start just right of the field.
                    callButton btn = new callButton(fieldName);
                    btn.Name = btn.ActField + "_RingCentral";
                    btn.Size = new Size(16, 16);
                    if (Conversions.ToBoolean(Module1.CheckifSales())) {
                        btn.BackColor = Color.FromArgb(0, 105, 155);
                    }

                    field.Parent.Controls.Add(btn);
                    int baseTop = Conversions.ToInteger(field.Top + (field.Height - btn.Height) / 2);
                    btn.Location = new Point(Conversions.ToInteger(field.Location.X + field.Width + 5), baseTop);
                    textButton btn2 = null;
                    // Only fields whose names contain MOBILE or CELL get a text icon, and
                    // textField is set to that name.
                    if ((fieldName.ToUpper().Contains("MOBILE") | fieldName.ToUpper().Contains("CELL"))) {
                        textField = Conversions.ToString(fieldName);
                        btn2 = new textButton(textField);
                        btn2.Name = fieldName + "_RingCentralText";
                        btn2.Size = new Size(16, 16);
                        if (Conversions.ToBoolean(Module1.CheckifSales())) {
                            btn2.BackColor = Color.FromArgb(0, 105, 155);
                        }
                        field.Parent.Controls.Add(btn2);
                        btn2.Location = new Point(btn.Location.X + btn.Width + 5, btn.Location.Y);
                    }

                    // PlaceIconsInField moves the new icons inside the field; the current round is
                    // then stored so later passes skip placement until the round changes.
                    PlaceIconsInField(actfield, fieldName, btn, btn2);
                    btn.Tag = iconLayoutRound;
                    btn.updatevisibility();
                    if (btn2 is not null) {
                        btn2.updatevisibility();
                    }

                }
            }
        }



        /// <summary>
        /// Case-insensitive match on display name; returns the first match or null.
        /// </summary>
        public static ContactFieldDescriptor GetContactFieldDescriptorByDisplayName(string sDisplayName) {

            ContactFieldDescriptor[] oFields = actApp.ActFramework.Contacts.GetContactFieldDescriptors();
            for (int i = 0; i < oFields.Length; i++) {
                var oField = oFields[i];
                if ((sDisplayName.ToUpper() ?? "") == (oField.DisplayName.ToUpper() ?? "")) {
                    return oField;
                }
            }

            return null;
        }

        public static CompanyFieldDescriptor GetCompanyFieldDescriptorByDisplayName(string sDisplayName) {
            CompanyFieldDescriptor[] oFields = actApp.ActFramework.Companies.GetCompanyFieldDescriptors();
            for (int i = 0, loopTo = oFields.Length - 1; i <= loopTo; i++) {
                var oField = oFields[i];
                if ((sDisplayName.ToUpper() ?? "") == (oField.DisplayName.ToUpper() ?? "")) {
                    return oField;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up companies whose NAME column equals the given name and returns the first, or
        /// null when there is none.
        /// </summary>
        public static Company CompanyExists(string CompanyName) {
            CriteriaColumn companyName = actApp.ActFramework.Lookups.GetCriteriaColumn("TBL_COMPANY", "NAME", true);
            Criteria[] queryCriteria = { new Criteria(LogicalOperator.None, 0, 0, companyName, OperatorEnum.EqualTo, CompanyName) };
            CompanyList companies = actApp.ActFramework.Lookups.LookupCompaniesReplace(queryCriteria).GetCompanies(null);
            if (companies.Count > 0) {
                return companies[0];
            } else {
                return null;
            }
        }

        /// <summary>
        /// Opens the Contact stored in the clicked menu item's Tag by UpdateBar.
        /// </summary>
        public static void goToContact(object Sender, EventArgs e) {
            ToolStripMenuItem tbtn = (ToolStripMenuItem)Sender;
            actApp.UIContactManager.ShowContact((Contact)tbtn.Tag);
        }

        /// <summary>
        /// Attached to the dial box's KeyUp. Enter dials the box's text as shown and marks the key
        /// handled.
        /// </summary>
        public static void dialbox_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return | e.KeyCode == Keys.Return) {
                API.placeCall(dialBox.Text);
                e.Handled = true;
            }
        }


    }
}
