/*
 * Shows and saves the add-in's calling preferences in a borderless dialog with four faces: the
 * full settings page (Panel1 with OK and Cancel), a chooser between the phone service and another
 * softphone, a connect screen, and a reduced page for other softphones. Load copies each stored
 * setting from MySettingsProperty.Settings into its control, turning stored tokens such as
 * "inbound" or "end" into localized labels through the label helpers, then routes to one face by
 * access token and softphoneMode. OK maps the shown labels back to tokens, saves, closes and
 * refreshes the host's view. The overlays are built once, after the main controls exist, and each
 * Show method hides the others, resizes the client area and recenters the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Seldalin.CallManager.My;
using Microsoft.VisualBasic.CompilerServices;
using RestSharp;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
namespace Seldalin.CallManager
{
	[DesignerGenerated]
	public class settingsForm : Form
	{
		private IContainer components;

		/// <summary>
		/// Each control lives in a private field behind a property of the same name. Where a setter
		/// names a handler, it detaches that handler from the old control and attaches it to the
		/// new one. So the events are wired as soon as InitializeComponent assigns each control,
		/// and the handler follows the control if it is ever replaced.
		/// </summary>
		[AccessedThroughProperty("okButton")]
		private RoundedButton _okButton;

		[AccessedThroughProperty("closeButton")]
		private RoundedButton _closeButton;

		[AccessedThroughProperty("Panel1")]
		private Panel _Panel1;

		[AccessedThroughProperty("goToContactCheckBox")]
		private CheckBox _goToContactCheckBox;

		[AccessedThroughProperty("showCallWidgetCheckBox")]
		private CheckBox _showCallWidgetCheckBox;

		[AccessedThroughProperty("textHistoryCheckBox")]
		private CheckBox _textHistoryCheckBox;

		[AccessedThroughProperty("connectButton")]
		private RoundedButton _connectButton;

		[AccessedThroughProperty("accountDetailsLabel")]
		private Label _accountDetailsLabel;

		[AccessedThroughProperty("connectedLabel")]
		private Label _connectedLabel;

		[AccessedThroughProperty("titleLabel")]
		private Label _titleLabel;

		[AccessedThroughProperty("closeXButton")]
		private Button _closeXButton;

		[AccessedThroughProperty("headerDivider")]
		private Panel _headerDivider;

		[AccessedThroughProperty("bandLoggingPanel")]
		private Panel _bandLoggingPanel;

		[AccessedThroughProperty("bandLoggingLabel")]
		private Label _bandLoggingLabel;

		[AccessedThroughProperty("bandSettingsPanel")]
		private Panel _bandSettingsPanel;

		[AccessedThroughProperty("bandSettingsLabel")]
		private Label _bandSettingsLabel;

		[AccessedThroughProperty("bandPhonePanel")]
		private Panel _bandPhonePanel;

		[AccessedThroughProperty("bandPhoneLabel")]
		private Label _bandPhoneLabel;

		[AccessedThroughProperty("phoneNumbersComboBox")]
		private ComboBox _phoneNumbersComboBox;

		[AccessedThroughProperty("accountPanel")]
		private Panel _accountPanel;

		[AccessedThroughProperty("Label1")]
		private Label _Label1;

		[AccessedThroughProperty("Label2")]
		private Label _Label2;

		[AccessedThroughProperty("defaultDeviceComboBox")]
		private ComboBox _defaultDeviceComboBox;

		[AccessedThroughProperty("callTimingComboBox")]
		private ComboBox _callTimingComboBox;

		[AccessedThroughProperty("callDirectionComboBox")]
		private ComboBox _callDirectionComboBox;

		[AccessedThroughProperty("Label7")]
		private Label _Label7;

		[AccessedThroughProperty("Label6")]
		private Label _Label6;

		[AccessedThroughProperty("GroupBox1")]
		private Panel _GroupBox1;

		[AccessedThroughProperty("callHistoryPanel")]
		private Panel _callHistoryPanel;

		[AccessedThroughProperty("textdirectionComboBox")]
		private ComboBox _textdirectionComboBox;

		[AccessedThroughProperty("fontNameComboBox")]
		private ComboBox _fontNameComboBox;

		[AccessedThroughProperty("fontSizeDropDown")]
		private ComboBox _fontSizeDropDown;

		[AccessedThroughProperty("Label4")]
		private Label _Label4;

		[AccessedThroughProperty("GroupBox2")]
		private Panel _GroupBox2;

		[AccessedThroughProperty("noHistoryButton")]
		private RadioButton _noHistoryButton;

		[AccessedThroughProperty("manualHistoryButton")]
		private RadioButton _manualHistoryButton;

		[AccessedThroughProperty("automaticHistoryButton")]
		private RadioButton _automaticHistoryButton;

		[AccessedThroughProperty("autoHistoryPanel")]
		private Panel _autoHistoryPanel;

		[AccessedThroughProperty("includeRecordingCheckBox")]
		private CheckBox _includeRecordingCheckBox;

		[AccessedThroughProperty("aiSummaryLabel")]
		private Label _aiSummaryLabel;

		[AccessedThroughProperty("aiSourceComboBox")]
		private ComboBox _aiSourceComboBox;

		[AccessedThroughProperty("aiNotesCheckBox")]
		private CheckBox _aiNotesCheckBox;

		[AccessedThroughProperty("GroupBox3")]
		private Panel _GroupBox3;

		[AccessedThroughProperty("userRecordsNoteLabel")]
		private Label _userRecordsNoteLabel;

		[AccessedThroughProperty("userRecordsNoteIcon")]
		private Panel _userRecordsNoteIcon;

		/// <summary>
		/// Raised while code, not the user, changes the AI source combo or the AI notes check box.
		/// Their change handlers then skip the availability check and the messages.
		/// </summary>
		private bool loadingAiSource;

		/// <summary>
		/// Display text of the last accepted AI source choice. The combo reverts to it when an ACE
		/// access check fails. Load sets it from the selected item.
		/// </summary>
		private string lastAiSource;

		/// <summary>
		/// Becomes true only at the very end of Load, so applying stored values does not raise the
		/// recording-size warning.
		/// </summary>
		private bool settingsLoaded;

		/// <summary>
		/// Placeholder item between the three fixed device choices and the account's own devices.
		/// DrawItem paints it as a rule, and selecting it snaps the choice back to this computer.
		/// </summary>
		private const string DeviceDivider = "──────────────";

		/// <summary>
		/// Stored tokens in display order. FillChoices shows each one through its label function,
		/// and ChoiceValue maps a shown label back by comparing it with each token's label, so each
		/// array and its label function must agree.
		/// </summary>
		private readonly string[] timingValues;

		private readonly string[] directionValues;

		private readonly string[] textDirectionValues;

		/// <summary>
		/// Stored AI source tokens. "Off" is also what AiSourceFromDisplay returns for text it
		/// cannot match.
		/// </summary>
		private readonly string[] aiSourceValues;

		/// <summary>
		/// Pixels added by ReflowNotificationRow when the notification row wraps. ShowFullSettings
		/// adds them to the 660-pixel base height, so the taller layout survives a switch to an
		/// overlay and back.
		/// </summary>
		private int languageExtraHeight;

		/// <summary>
		/// Overlay panels made by BuildOnboardingScreens. They stay null until then, which is why
		/// HideOverlays tests each one.
		/// </summary>
		private Panel chooserPanel;

		private Panel connectPanel;

		private Panel limitedPanel;

		/// <summary>
		/// Controls of the reduced page are kept as fields so that PopulateLimited can load them
		/// and SaveLimitedSettings can read them.
		/// </summary>
		private RadioButton limManualRadio;

		private RadioButton limNoHistoryRadio;

		private ComboBox limFontNameCombo;

		private ComboBox limFontSizeCombo;

		/// <summary>
		/// Guards BuildOnboardingScreens, so the overlays are created only once per form instance.
		/// </summary>
		private bool onboardingBuilt;

		/// <summary>
		/// Grey used for the overlay close buttons and band labels. OnbBorder colours the overlay
		/// dividers.
		/// </summary>
		private static readonly Color OnbMuted = Color.FromArgb(107, 114, 128);

		private static readonly Color OnbBorder = Color.FromArgb(213, 219, 224);

		internal virtual RoundedButton okButton
		{
			get
			{
				return _okButton;
			}
			// Synchronized locks the form instance while the control and its handler are swapped,
			// so two assignments cannot interleave their detach and attach steps.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = okButton_Click;
				RoundedButton roundedButton = _okButton;
				if (roundedButton != null)
				{
					roundedButton.Click -= handler;
				}
				_okButton = value;
				roundedButton = _okButton;
				if (roundedButton != null)
				{
					roundedButton.Click += handler;
				}
			}
		}

		internal virtual RoundedButton closeButton
		{
			get
			{
				return _closeButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = closeButton_Click;
				RoundedButton roundedButton = _closeButton;
				if (roundedButton != null)
				{
					roundedButton.Click -= handler;
				}
				_closeButton = value;
				roundedButton = _closeButton;
				if (roundedButton != null)
				{
					roundedButton.Click += handler;
				}
			}
		}

		internal virtual Panel Panel1
		{
			get
			{
				return _Panel1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				PaintEventHandler handler = Panel1_Paint;
				Panel panel = _Panel1;
				if (panel != null)
				{
					panel.Paint -= handler;
				}
				_Panel1 = value;
				panel = _Panel1;
				if (panel != null)
				{
					panel.Paint += handler;
				}
			}
		}

		internal virtual CheckBox goToContactCheckBox
		{
			get
			{
				return _goToContactCheckBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = goToContactCheckBox_CheckedChanged;
				CheckBox checkBox = _goToContactCheckBox;
				if (checkBox != null)
				{
					checkBox.CheckedChanged -= handler;
				}
				_goToContactCheckBox = value;
				checkBox = _goToContactCheckBox;
				if (checkBox != null)
				{
					checkBox.CheckedChanged += handler;
				}
			}
		}

		internal virtual CheckBox showCallWidgetCheckBox
		{
			get
			{
				return _showCallWidgetCheckBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_showCallWidgetCheckBox = value;
			}
		}

		internal virtual CheckBox textHistoryCheckBox
		{
			get
			{
				return _textHistoryCheckBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = textHistoryCheckBox_CheckedChanged;
				CheckBox checkBox = _textHistoryCheckBox;
				if (checkBox != null)
				{
					checkBox.CheckedChanged -= handler;
				}
				_textHistoryCheckBox = value;
				checkBox = _textHistoryCheckBox;
				if (checkBox != null)
				{
					checkBox.CheckedChanged += handler;
				}
			}
		}

		internal virtual RoundedButton connectButton
		{
			get
			{
				return _connectButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = connectButton_Click;
				RoundedButton roundedButton = _connectButton;
				if (roundedButton != null)
				{
					roundedButton.Click -= handler;
				}
				_connectButton = value;
				roundedButton = _connectButton;
				if (roundedButton != null)
				{
					roundedButton.Click += handler;
				}
			}
		}

		internal virtual Label accountDetailsLabel
		{
			get
			{
				return _accountDetailsLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_accountDetailsLabel = value;
			}
		}

		internal virtual Label connectedLabel
		{
			get
			{
				return _connectedLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_connectedLabel = value;
			}
		}

		internal virtual Label titleLabel
		{
			get
			{
				return _titleLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_titleLabel = value;
			}
		}

		internal virtual Button closeXButton
		{
			get
			{
				return _closeXButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = closeXButton_Click;
				Button button = _closeXButton;
				if (button != null)
				{
					button.Click -= handler;
				}
				_closeXButton = value;
				button = _closeXButton;
				if (button != null)
				{
					button.Click += handler;
				}
			}
		}

		internal virtual Panel headerDivider
		{
			get
			{
				return _headerDivider;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_headerDivider = value;
			}
		}

		internal virtual Panel bandLoggingPanel
		{
			get
			{
				return _bandLoggingPanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_bandLoggingPanel = value;
			}
		}

		internal virtual Label bandLoggingLabel
		{
			get
			{
				return _bandLoggingLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_bandLoggingLabel = value;
			}
		}

		internal virtual Panel bandSettingsPanel
		{
			get
			{
				return _bandSettingsPanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_bandSettingsPanel = value;
			}
		}

		internal virtual Label bandSettingsLabel
		{
			get
			{
				return _bandSettingsLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_bandSettingsLabel = value;
			}
		}

		internal virtual Panel bandPhonePanel
		{
			get
			{
				return _bandPhonePanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_bandPhonePanel = value;
			}
		}

		internal virtual Label bandPhoneLabel
		{
			get
			{
				return _bandPhoneLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = bandPhoneLabel_Click;
				Label label = _bandPhoneLabel;
				if (label != null)
				{
					label.Click -= handler;
				}
				_bandPhoneLabel = value;
				label = _bandPhoneLabel;
				if (label != null)
				{
					label.Click += handler;
				}
			}
		}

		internal virtual ComboBox phoneNumbersComboBox
		{
			get
			{
				return _phoneNumbersComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_phoneNumbersComboBox = value;
			}
		}

		internal virtual Panel accountPanel
		{
			get
			{
				return _accountPanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_accountPanel = value;
			}
		}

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

		internal virtual Label Label2
		{
			get
			{
				return _Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label2 = value;
			}
		}

		internal virtual ComboBox defaultDeviceComboBox
		{
			get
			{
				return _defaultDeviceComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				DrawItemEventHandler handler = defaultDeviceComboBox_DrawItem;
				ComboBox comboBox = _defaultDeviceComboBox;
				if (comboBox != null)
				{
					comboBox.DrawItem -= handler;
				}
				_defaultDeviceComboBox = value;
				comboBox = _defaultDeviceComboBox;
				if (comboBox != null)
				{
					comboBox.DrawItem += handler;
				}
			}
		}

		internal virtual ComboBox callTimingComboBox
		{
			get
			{
				return _callTimingComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_callTimingComboBox = value;
			}
		}

		internal virtual ComboBox callDirectionComboBox
		{
			get
			{
				return _callDirectionComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_callDirectionComboBox = value;
			}
		}

		internal virtual Label Label7
		{
			get
			{
				return _Label7;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label7 = value;
			}
		}

		internal virtual Label Label6
		{
			get
			{
				return _Label6;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label6 = value;
			}
		}

		internal virtual Panel GroupBox1
		{
			get
			{
				return _GroupBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_GroupBox1 = value;
			}
		}

		internal virtual Panel callHistoryPanel
		{
			get
			{
				return _callHistoryPanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_callHistoryPanel = value;
			}
		}

		internal virtual ComboBox textdirectionComboBox
		{
			get
			{
				return _textdirectionComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_textdirectionComboBox = value;
			}
		}

		internal virtual ComboBox fontNameComboBox
		{
			get
			{
				return _fontNameComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_fontNameComboBox = value;
			}
		}

		internal virtual ComboBox fontSizeDropDown
		{
			get
			{
				return _fontSizeDropDown;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_fontSizeDropDown = value;
			}
		}

		internal virtual Label Label4
		{
			get
			{
				return _Label4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label4 = value;
			}
		}

		internal virtual Panel GroupBox2
		{
			get
			{
				return _GroupBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				PaintEventHandler handler = GroupBox2_Paint;
				Panel panel = _GroupBox2;
				if (panel != null)
				{
					panel.Paint -= handler;
				}
				_GroupBox2 = value;
				panel = _GroupBox2;
				if (panel != null)
				{
					panel.Paint += handler;
				}
			}
		}

		internal virtual RadioButton noHistoryButton
		{
			get
			{
				return _noHistoryButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_noHistoryButton = value;
			}
		}

		internal virtual RadioButton manualHistoryButton
		{
			get
			{
				return _manualHistoryButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = manualHistoryButton_CheckedChanged;
				RadioButton radioButton = _manualHistoryButton;
				if (radioButton != null)
				{
					radioButton.CheckedChanged -= handler;
				}
				_manualHistoryButton = value;
				radioButton = _manualHistoryButton;
				if (radioButton != null)
				{
					radioButton.CheckedChanged += handler;
				}
			}
		}

		internal virtual RadioButton automaticHistoryButton
		{
			get
			{
				return _automaticHistoryButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = automaticHistoryButton_CheckedChanged;
				RadioButton radioButton = _automaticHistoryButton;
				if (radioButton != null)
				{
					radioButton.CheckedChanged -= handler;
				}
				_automaticHistoryButton = value;
				radioButton = _automaticHistoryButton;
				if (radioButton != null)
				{
					radioButton.CheckedChanged += handler;
				}
			}
		}

		internal virtual Panel autoHistoryPanel
		{
			get
			{
				return _autoHistoryPanel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_autoHistoryPanel = value;
			}
		}

		internal virtual CheckBox includeRecordingCheckBox
		{
			get
			{
				return _includeRecordingCheckBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = includeRecordingCheckBox_CheckedChanged;
				CheckBox checkBox = _includeRecordingCheckBox;
				if (checkBox != null)
				{
					checkBox.CheckedChanged -= handler;
				}
				_includeRecordingCheckBox = value;
				checkBox = _includeRecordingCheckBox;
				if (checkBox != null)
				{
					checkBox.CheckedChanged += handler;
				}
			}
		}

		internal virtual Label aiSummaryLabel
		{
			get
			{
				return _aiSummaryLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_aiSummaryLabel = value;
			}
		}

		internal virtual ComboBox aiSourceComboBox
		{
			get
			{
				return _aiSourceComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = aiSourceComboBox_SelectedIndexChanged;
				ComboBox comboBox = _aiSourceComboBox;
				if (comboBox != null)
				{
					comboBox.SelectedIndexChanged -= handler;
				}
				_aiSourceComboBox = value;
				comboBox = _aiSourceComboBox;
				if (comboBox != null)
				{
					comboBox.SelectedIndexChanged += handler;
				}
			}
		}

		internal virtual CheckBox aiNotesCheckBox
		{
			get
			{
				return _aiNotesCheckBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = aiNotesCheckBox_CheckedChanged;
				CheckBox checkBox = _aiNotesCheckBox;
				if (checkBox != null)
				{
					checkBox.CheckedChanged -= handler;
				}
				_aiNotesCheckBox = value;
				checkBox = _aiNotesCheckBox;
				if (checkBox != null)
				{
					checkBox.CheckedChanged += handler;
				}
			}
		}

		internal virtual Panel GroupBox3
		{
			get
			{
				return _GroupBox3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				PaintEventHandler handler = GroupBox3_Paint;
				Panel panel = _GroupBox3;
				if (panel != null)
				{
					panel.Paint -= handler;
				}
				_GroupBox3 = value;
				panel = _GroupBox3;
				if (panel != null)
				{
					panel.Paint += handler;
				}
			}
		}

		internal virtual Label userRecordsNoteLabel
		{
			get
			{
				return _userRecordsNoteLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_userRecordsNoteLabel = value;
			}
		}

		internal virtual Panel userRecordsNoteIcon
		{
			get
			{
				return _userRecordsNoteIcon;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				PaintEventHandler handler = userRecordsNoteIcon_Paint;
				Panel panel = _userRecordsNoteIcon;
				if (panel != null)
				{
					panel.Paint -= handler;
				}
				_userRecordsNoteIcon = value;
				panel = _userRecordsNoteIcon;
				if (panel != null)
				{
					panel.Paint += handler;
				}
			}
		}

		/// <summary>
		/// Initial field values are set before InitializeComponent runs. Load is hooked here, so
		/// stored settings are read when the form first loads, not during construction.
		/// </summary>
		public settingsForm()
		{
			base.Load += settingsForm_Load;
			loadingAiSource = false;
			lastAiSource = "Off";
			settingsLoaded = false;
			timingValues = new string[2] { "start", "end" };
			directionValues = new string[3] { "inbound", "outbound", "inbound/outbound" };
			textDirectionValues = new string[3] { "sent", "received", "sent/received" };
			aiSourceValues = new string[3] { "Off", "ACE", "CallManager" };
			onboardingBuilt = false;
			// Assigning the controls inside this call runs the property setters, which wire the
			// click, paint, draw and change handlers.
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the designer container. The base form then disposes its child controls, and
		/// this runs in the finally block, so it happens even if the first step throws.
		/// </summary>
		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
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
		/// Builds the full settings page at fixed pixel positions. AutoScaleMode is None, so the
		/// layout is not rescaled for system font or DPI. Texts set here are English defaults that
		/// ApplyLanguage replaces on Load. Several states start here and Load then adjusts them:
		/// automatic history checked, the call-history sub-panel disabled, the account section and
		/// the additional-settings band hidden, and the ACE check box hidden in the same spot as
		/// the AI summary label and combo, so that only one of the two shows. Each container's
		/// layout is suspended while its children are added and resumed at the end.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			okButton = new RoundedButton();
			closeButton = new RoundedButton();
			Panel1 = new Panel();
			GroupBox3 = new Panel();
			userRecordsNoteLabel = new Label();
			userRecordsNoteIcon = new Panel();
			Label4 = new Label();
			fontSizeDropDown = new ComboBox();
			fontNameComboBox = new ComboBox();
			GroupBox2 = new Panel();
			autoHistoryPanel = new Panel();
			includeRecordingCheckBox = new CheckBox();
			aiSummaryLabel = new Label();
			aiSourceComboBox = new ComboBox();
			aiNotesCheckBox = new CheckBox();
			noHistoryButton = new RadioButton();
			manualHistoryButton = new RadioButton();
			automaticHistoryButton = new RadioButton();
			callHistoryPanel = new Panel();
			callDirectionComboBox = new ComboBox();
			Label7 = new Label();
			callTimingComboBox = new ComboBox();
			Label6 = new Label();
			showCallWidgetCheckBox = new CheckBox();
			goToContactCheckBox = new CheckBox();
			GroupBox1 = new Panel();
			textdirectionComboBox = new ComboBox();
			textHistoryCheckBox = new CheckBox();
			connectButton = new RoundedButton();
			accountPanel = new Panel();
			bandPhonePanel = new Panel();
			bandPhoneLabel = new Label();
			connectedLabel = new Label();
			Label2 = new Label();
			defaultDeviceComboBox = new ComboBox();
			Label1 = new Label();
			phoneNumbersComboBox = new ComboBox();
			accountDetailsLabel = new Label();
			titleLabel = new Label();
			closeXButton = new Button();
			headerDivider = new Panel();
			bandLoggingPanel = new Panel();
			bandLoggingLabel = new Label();
			bandSettingsPanel = new Panel();
			bandSettingsLabel = new Label();
			Panel1.SuspendLayout();
			GroupBox3.SuspendLayout();
			GroupBox2.SuspendLayout();
			autoHistoryPanel.SuspendLayout();
			callHistoryPanel.SuspendLayout();
			GroupBox1.SuspendLayout();
			accountPanel.SuspendLayout();
			bandPhonePanel.SuspendLayout();
			bandLoggingPanel.SuspendLayout();
			bandSettingsPanel.SuspendLayout();
			SuspendLayout();
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.BackColor = Color.FromArgb(0, 85, 143);
			okButton.FillTint = Color.FromArgb(0, 85, 143);
			okButton.Radius = 4;
			okButton.FlatAppearance.BorderSize = 0;
			okButton.FlatStyle = FlatStyle.Flat;
			okButton.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
			okButton.ForeColor = Color.White;
			okButton.Location = new Point(294, 617);
			okButton.Name = "okButton";
			okButton.Size = new Size(84, 30);
			okButton.TabIndex = 0;
			okButton.Text = "OK";
			okButton.UseVisualStyleBackColor = false;
			closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			closeButton.BackColor = Color.White;
			closeButton.FillTint = Color.White;
			closeButton.BorderTint = Color.FromArgb(0, 85, 143);
			closeButton.Radius = 4;
			closeButton.FlatAppearance.BorderColor = Color.FromArgb(0, 85, 143);
			closeButton.FlatStyle = FlatStyle.Flat;
			closeButton.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
			closeButton.ForeColor = Color.FromArgb(0, 85, 143);
			closeButton.Location = new Point(384, 617);
			closeButton.Name = "closeButton";
			closeButton.Size = new Size(84, 30);
			closeButton.TabIndex = 1;
			closeButton.Text = "Cancel";
			closeButton.UseVisualStyleBackColor = false;
			Panel1.BackgroundImageLayout = ImageLayout.None;
			Panel1.Controls.Add(goToContactCheckBox);
			Panel1.Controls.Add(GroupBox3);
			Panel1.Controls.Add(userRecordsNoteLabel);
			Panel1.Controls.Add(userRecordsNoteIcon);
			Panel1.Controls.Add(GroupBox2);
			Panel1.Controls.Add(showCallWidgetCheckBox);
			Panel1.Controls.Add(GroupBox1);
			Panel1.Controls.Add(connectButton);
			Panel1.Controls.Add(accountPanel);
			Panel1.Controls.Add(titleLabel);
			Panel1.Controls.Add(closeXButton);
			Panel1.Controls.Add(headerDivider);
			Panel1.Controls.Add(bandLoggingPanel);
			Panel1.Controls.Add(bandSettingsPanel);
			Panel1.Dock = DockStyle.Fill;
			Panel1.Location = new Point(0, 0);
			Panel1.Name = "Panel1";
			Panel1.Size = new Size(492, 700);
			Panel1.TabIndex = 7;
			GroupBox3.Controls.Add(Label4);
			GroupBox3.Controls.Add(fontSizeDropDown);
			GroupBox3.Controls.Add(fontNameComboBox);
			GroupBox3.Location = new Point(24, 526);
			GroupBox3.Name = "GroupBox3";
			GroupBox3.Size = new Size(444, 36);
			GroupBox3.TabIndex = 26;
			GroupBox3.Text = "Settings";
			userRecordsNoteLabel.AutoSize = true;
			userRecordsNoteLabel.ForeColor = Color.FromArgb(109, 118, 126);
			userRecordsNoteLabel.Location = new Point(60, 572);
			userRecordsNoteLabel.Name = "userRecordsNoteLabel";
			userRecordsNoteLabel.Size = new Size(284, 15);
			userRecordsNoteLabel.TabIndex = 29;
			userRecordsNoteLabel.Text = "Some features are suppressed for user contact records";
			userRecordsNoteIcon.Location = new Point(40, 573);
			userRecordsNoteIcon.Name = "userRecordsNoteIcon";
			userRecordsNoteIcon.Size = new Size(14, 14);
			userRecordsNoteIcon.TabIndex = 30;
			Label4.AutoSize = true;
			Label4.Font = new Font("Segoe UI Semibold", 9f);
			Label4.Location = new Point(16, 11);
			Label4.Name = "Label4";
			Label4.Size = new Size(122, 15);
			Label4.TabIndex = 28;
			Label4.Text = "Write History notes in";
			fontSizeDropDown.FormattingEnabled = true;
			fontSizeDropDown.Items.AddRange(new object[15]
			{
				"8", "9", "10", "11", "12", "13", "14", "15", "16", "17",
				"18", "19", "20", "21", "22"
			});
			fontSizeDropDown.DropDownStyle = ComboBoxStyle.DropDownList;
			fontSizeDropDown.FlatStyle = FlatStyle.System;
			fontSizeDropDown.Location = new Point(300, 8);
			fontSizeDropDown.Name = "fontSizeDropDown";
			fontSizeDropDown.Size = new Size(45, 23);
			fontSizeDropDown.TabIndex = 27;
			fontNameComboBox.FormattingEnabled = true;
			fontNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			fontNameComboBox.FlatStyle = FlatStyle.System;
			fontNameComboBox.Location = new Point(144, 8);
			fontNameComboBox.Name = "fontNameComboBox";
			fontNameComboBox.Size = new Size(150, 23);
			fontNameComboBox.TabIndex = 26;
			GroupBox2.BackColor = Color.White;
			GroupBox2.Controls.Add(autoHistoryPanel);
			GroupBox2.Controls.Add(noHistoryButton);
			GroupBox2.Controls.Add(manualHistoryButton);
			GroupBox2.Controls.Add(automaticHistoryButton);
			GroupBox2.Controls.Add(callHistoryPanel);
			GroupBox2.Location = new Point(24, 280);
			GroupBox2.Name = "GroupBox2";
			GroupBox2.Size = new Size(444, 202);
			GroupBox2.TabIndex = 26;
			GroupBox2.Text = "Call History";
			autoHistoryPanel.Controls.Add(includeRecordingCheckBox);
			autoHistoryPanel.Controls.Add(aiSummaryLabel);
			autoHistoryPanel.Controls.Add(aiSourceComboBox);
			autoHistoryPanel.Controls.Add(aiNotesCheckBox);
			autoHistoryPanel.Location = new Point(38, 40);
			autoHistoryPanel.Name = "autoHistoryPanel";
			autoHistoryPanel.Size = new Size(339, 54);
			autoHistoryPanel.TabIndex = 26;
			includeRecordingCheckBox.AutoSize = true;
			includeRecordingCheckBox.FlatStyle = FlatStyle.System;
			includeRecordingCheckBox.Location = new Point(4, 31);
			includeRecordingCheckBox.Name = "includeRecordingCheckBox";
			includeRecordingCheckBox.Size = new Size(200, 20);
			includeRecordingCheckBox.TabIndex = 30;
			includeRecordingCheckBox.Text = "Include the recording of the call";
			includeRecordingCheckBox.UseVisualStyleBackColor = true;
			aiSummaryLabel.AutoSize = true;
			aiSummaryLabel.Location = new Point(4, 7);
			aiSummaryLabel.Name = "aiSummaryLabel";
			aiSummaryLabel.Size = new Size(117, 15);
			aiSummaryLabel.TabIndex = 29;
			aiSummaryLabel.Text = "Include AI Summary:";
			aiSourceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			aiSourceComboBox.FormattingEnabled = true;
			aiSourceComboBox.FlatStyle = FlatStyle.System;
			aiSourceComboBox.Location = new Point(127, 3);
			aiSourceComboBox.Name = "aiSourceComboBox";
			aiSourceComboBox.Size = new Size(135, 23);
			aiSourceComboBox.TabIndex = 31;
			aiNotesCheckBox.AutoSize = true;
			aiNotesCheckBox.FlatStyle = FlatStyle.System;
			aiNotesCheckBox.Location = new Point(4, 5);
			aiNotesCheckBox.Name = "aiNotesCheckBox";
			aiNotesCheckBox.Size = new Size(180, 20);
			aiNotesCheckBox.TabIndex = 32;
			aiNotesCheckBox.Text = "Include AI Notes summary";
			aiNotesCheckBox.UseVisualStyleBackColor = true;
			aiNotesCheckBox.Visible = false;
			noHistoryButton.AutoSize = true;
			noHistoryButton.FlatStyle = FlatStyle.System;
			noHistoryButton.Font = new Font("Segoe UI Semibold", 9f);
			noHistoryButton.Location = new Point(16, 166);
			noHistoryButton.Name = "noHistoryButton";
			noHistoryButton.Size = new Size(220, 20);
			noHistoryButton.TabIndex = 2;
			noHistoryButton.Text = "Do not create History items for calls";
			noHistoryButton.UseVisualStyleBackColor = true;
			manualHistoryButton.AutoSize = true;
			manualHistoryButton.FlatStyle = FlatStyle.System;
			manualHistoryButton.Font = new Font("Segoe UI Semibold", 9f);
			manualHistoryButton.Location = new Point(16, 102);
			manualHistoryButton.Name = "manualHistoryButton";
			manualHistoryButton.Size = new Size(350, 20);
			manualHistoryButton.TabIndex = 1;
			manualHistoryButton.Text = "I would prefer to manually create a History item for each call";
			manualHistoryButton.UseVisualStyleBackColor = true;
			automaticHistoryButton.AutoSize = true;
			automaticHistoryButton.Checked = true;
			automaticHistoryButton.FlatStyle = FlatStyle.System;
			automaticHistoryButton.Font = new Font("Segoe UI Semibold", 9f);
			automaticHistoryButton.Location = new Point(16, 14);
			automaticHistoryButton.Name = "automaticHistoryButton";
			automaticHistoryButton.Size = new Size(284, 20);
			automaticHistoryButton.TabIndex = 0;
			automaticHistoryButton.TabStop = true;
			automaticHistoryButton.Text = "Automatically create a History item for each call";
			automaticHistoryButton.UseVisualStyleBackColor = true;
			callHistoryPanel.Controls.Add(callDirectionComboBox);
			callHistoryPanel.Controls.Add(Label7);
			callHistoryPanel.Controls.Add(callTimingComboBox);
			callHistoryPanel.Controls.Add(Label6);
			callHistoryPanel.Enabled = false;
			callHistoryPanel.Location = new Point(38, 128);
			callHistoryPanel.Name = "callHistoryPanel";
			callHistoryPanel.Size = new Size(343, 32);
			callHistoryPanel.TabIndex = 25;
			callDirectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			callDirectionComboBox.FormattingEnabled = true;
			callDirectionComboBox.Items.AddRange(new object[3] { "inbound", "outbound", "inbound/outbound" });
			callDirectionComboBox.FlatStyle = FlatStyle.System;
			callDirectionComboBox.Location = new Point(180, 3);
			callDirectionComboBox.Name = "callDirectionComboBox";
			callDirectionComboBox.Size = new Size(141, 23);
			callDirectionComboBox.TabIndex = 24;
			Label7.AutoSize = true;
			Label7.Location = new Point(95, 7);
			Label7.Name = "Label7";
			Label7.Size = new Size(83, 15);
			Label7.TabIndex = 22;
			Label7.Text = "of a call that is";
			callTimingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			callTimingComboBox.FormattingEnabled = true;
			callTimingComboBox.Items.AddRange(new object[2] { "start", "end" });
			callTimingComboBox.FlatStyle = FlatStyle.System;
			callTimingComboBox.Location = new Point(44, 3);
			callTimingComboBox.Name = "callTimingComboBox";
			callTimingComboBox.Size = new Size(50, 23);
			callTimingComboBox.TabIndex = 20;
			Label6.AutoSize = true;
			Label6.Location = new Point(2, 7);
			Label6.Name = "Label6";
			Label6.Size = new Size(39, 15);
			Label6.TabIndex = 21;
			Label6.Text = "At the";
			showCallWidgetCheckBox.AutoSize = true;
			showCallWidgetCheckBox.FlatStyle = FlatStyle.System;
			showCallWidgetCheckBox.Location = new Point(25, 214);
			showCallWidgetCheckBox.Name = "showCallWidgetCheckBox";
			showCallWidgetCheckBox.Size = new Size(151, 20);
			showCallWidgetCheckBox.TabIndex = 8;
			showCallWidgetCheckBox.Text = "Show call notifications";
			showCallWidgetCheckBox.UseVisualStyleBackColor = true;
			goToContactCheckBox.AutoSize = true;
			goToContactCheckBox.FlatStyle = FlatStyle.System;
			goToContactCheckBox.Location = new Point(179, 214);
			goToContactCheckBox.Name = "goToContactCheckBox";
			goToContactCheckBox.Size = new Size(247, 20);
			goToContactCheckBox.TabIndex = 9;
			goToContactCheckBox.Text = "Go to contact automatically during a call";
			goToContactCheckBox.UseVisualStyleBackColor = true;
			GroupBox1.Controls.Add(textdirectionComboBox);
			GroupBox1.Controls.Add(textHistoryCheckBox);
			GroupBox1.Location = new Point(24, 488);
			GroupBox1.Name = "GroupBox1";
			GroupBox1.Size = new Size(444, 38);
			GroupBox1.TabIndex = 25;
			GroupBox1.Text = "Text History";
			textdirectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			textdirectionComboBox.Enabled = false;
			textdirectionComboBox.FormattingEnabled = true;
			textdirectionComboBox.Items.AddRange(new object[3] { "sent", "received", "sent/received" });
			textdirectionComboBox.FlatStyle = FlatStyle.System;
			textdirectionComboBox.Location = new Point(280, 8);
			textdirectionComboBox.Name = "textdirectionComboBox";
			textdirectionComboBox.Size = new Size(114, 23);
			textdirectionComboBox.TabIndex = 25;
			textHistoryCheckBox.AutoSize = true;
			textHistoryCheckBox.FlatStyle = FlatStyle.System;
			textHistoryCheckBox.Font = new Font("Segoe UI Semibold", 9f);
			textHistoryCheckBox.Location = new Point(16, 10);
			textHistoryCheckBox.Name = "textHistoryCheckBox";
			textHistoryCheckBox.Size = new Size(271, 20);
			textHistoryCheckBox.TabIndex = 10;
			textHistoryCheckBox.Text = "Automatically record history for texts that are";
			textHistoryCheckBox.UseVisualStyleBackColor = true;
			connectButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			connectButton.BackColor = Color.White;
			connectButton.FillTint = Color.White;
			connectButton.BorderTint = Color.FromArgb(0, 85, 143);
			connectButton.Radius = 4;
			connectButton.FlatAppearance.BorderColor = Color.FromArgb(0, 85, 143);
			connectButton.FlatStyle = FlatStyle.Flat;
			connectButton.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
			connectButton.ForeColor = Color.FromArgb(0, 85, 143);
			connectButton.Location = new Point(311, 69);
			connectButton.Name = "connectButton";
			connectButton.Size = new Size(157, 30);
			connectButton.TabIndex = 13;
			connectButton.Text = "Connect to RingCentral";
			connectButton.UseVisualStyleBackColor = false;
			accountPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			accountPanel.BackColor = Color.White;
			accountPanel.Controls.Add(bandPhonePanel);
			accountPanel.Controls.Add(connectedLabel);
			accountPanel.Controls.Add(Label2);
			accountPanel.Controls.Add(defaultDeviceComboBox);
			accountPanel.Controls.Add(Label1);
			accountPanel.Controls.Add(phoneNumbersComboBox);
			accountPanel.Controls.Add(accountDetailsLabel);
			accountPanel.Location = new Point(1, 54);
			accountPanel.Name = "accountPanel";
			accountPanel.Size = new Size(490, 156);
			accountPanel.TabIndex = 17;
			accountPanel.Visible = false;
			bandPhonePanel.BackColor = Color.FromArgb(236, 236, 239);
			bandPhonePanel.Controls.Add(bandPhoneLabel);
			bandPhonePanel.Location = new Point(0, 68);
			bandPhonePanel.Name = "bandPhonePanel";
			bandPhonePanel.Size = new Size(492, 26);
			bandPhonePanel.TabIndex = 37;
			bandPhoneLabel.AutoSize = true;
			bandPhoneLabel.ForeColor = Color.FromArgb(42, 53, 61);
			bandPhoneLabel.Location = new Point(24, 6);
			bandPhoneLabel.Name = "bandPhoneLabel";
			bandPhoneLabel.Size = new Size(188, 15);
			bandPhoneLabel.TabIndex = 0;
			bandPhoneLabel.Text = "PHONE AND CONTACT SETTINGS";
			connectedLabel.AutoSize = true;
			connectedLabel.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
			connectedLabel.ForeColor = Color.FromArgb(0, 136, 122);
			connectedLabel.Location = new Point(24, 8);
			connectedLabel.Name = "connectedLabel";
			connectedLabel.Size = new Size(73, 17);
			connectedLabel.TabIndex = 31;
			connectedLabel.Text = "Connected";
			Label2.AutoSize = true;
			Label2.Font = new Font("Segoe UI Semibold", 9f);
			Label2.Location = new Point(250, 104);
			Label2.Name = "Label2";
			Label2.Size = new Size(123, 15);
			Label2.TabIndex = 18;
			Label2.Text = "Choose default device";
			defaultDeviceComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			defaultDeviceComboBox.FormattingEnabled = true;
			defaultDeviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			defaultDeviceComboBox.FlatStyle = FlatStyle.System;
			defaultDeviceComboBox.Location = new Point(250, 125);
			defaultDeviceComboBox.Name = "defaultDeviceComboBox";
			defaultDeviceComboBox.Size = new Size(208, 23);
			defaultDeviceComboBox.TabIndex = 17;
			Label1.AutoSize = true;
			Label1.Font = new Font("Segoe UI Semibold", 9f);
			Label1.Location = new Point(24, 104);
			Label1.Name = "Label1";
			Label1.Size = new Size(168, 15);
			Label1.TabIndex = 16;
			Label1.Text = "Choose default phone number";
			phoneNumbersComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			phoneNumbersComboBox.FormattingEnabled = true;
			phoneNumbersComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			phoneNumbersComboBox.FlatStyle = FlatStyle.System;
			phoneNumbersComboBox.Location = new Point(24, 125);
			phoneNumbersComboBox.Name = "phoneNumbersComboBox";
			phoneNumbersComboBox.Size = new Size(208, 23);
			phoneNumbersComboBox.TabIndex = 15;
			accountDetailsLabel.AutoSize = false;
			accountDetailsLabel.Location = new Point(24, 27);
			accountDetailsLabel.Name = "accountDetailsLabel";
			accountDetailsLabel.Size = new Size(280, 32);
			accountDetailsLabel.TabIndex = 14;
			accountDetailsLabel.Text = "Account:";
			titleLabel.AutoSize = true;
			titleLabel.Font = new Font("Segoe UI Semibold", 15.75f);
			titleLabel.ForeColor = Color.FromArgb(42, 53, 61);
			titleLabel.Location = new Point(22, 14);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new Size(205, 30);
			titleLabel.TabIndex = 32;
			titleLabel.Text = "RingCentral settings";
			closeXButton.FlatAppearance.BorderSize = 0;
			closeXButton.FlatStyle = FlatStyle.Flat;
			closeXButton.Font = new Font("Segoe UI", 12f);
			closeXButton.ForeColor = Color.FromArgb(0, 85, 143);
			closeXButton.Location = new Point(452, 12);
			closeXButton.Name = "closeXButton";
			closeXButton.Size = new Size(28, 28);
			closeXButton.TabIndex = 33;
			closeXButton.Text = "✕";
			closeXButton.UseVisualStyleBackColor = true;
			headerDivider.BackColor = Color.FromArgb(217, 224, 229);
			headerDivider.Location = new Point(24, 52);
			headerDivider.Name = "headerDivider";
			headerDivider.Size = new Size(444, 1);
			headerDivider.TabIndex = 34;
			bandLoggingPanel.BackColor = Color.FromArgb(236, 236, 239);
			bandLoggingPanel.Controls.Add(bandLoggingLabel);
			bandLoggingPanel.Location = new Point(1, 242);
			bandLoggingPanel.Name = "bandLoggingPanel";
			bandLoggingPanel.Size = new Size(490, 26);
			bandLoggingPanel.TabIndex = 35;
			bandLoggingLabel.AutoSize = true;
			bandLoggingLabel.ForeColor = Color.FromArgb(42, 53, 61);
			bandLoggingLabel.Location = new Point(24, 6);
			bandLoggingLabel.Name = "bandLoggingLabel";
			bandLoggingLabel.Size = new Size(159, 15);
			bandLoggingLabel.TabIndex = 0;
			bandLoggingLabel.Text = "LOGGING CALLS AND TEXTS";
			bandSettingsPanel.BackColor = Color.FromArgb(236, 236, 239);
			bandSettingsPanel.Controls.Add(bandSettingsLabel);
			bandSettingsPanel.Visible = false;
			bandSettingsPanel.Location = new Point(1, 533);
			bandSettingsPanel.Name = "bandSettingsPanel";
			bandSettingsPanel.Size = new Size(490, 26);
			bandSettingsPanel.TabIndex = 36;
			bandSettingsLabel.AutoSize = true;
			bandSettingsLabel.ForeColor = Color.FromArgb(42, 53, 61);
			bandSettingsLabel.Location = new Point(24, 6);
			bandSettingsLabel.Name = "bandSettingsLabel";
			bandSettingsLabel.Size = new Size(131, 15);
			bandSettingsLabel.TabIndex = 0;
			bandSettingsLabel.Text = "ADDITIONAL SETTINGS";
			base.AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.White;
			base.ClientSize = new Size(492, 660);
			base.Controls.Add(closeButton);
			base.Controls.Add(okButton);
			base.Controls.Add(Panel1);
			Font = new Font("Segoe UI", 9f);
			FormBorderStyle = FormBorderStyle.None;
			base.Margin = new Padding(2);
			MaximizeBox = false;
			MinimizeBox = false;
			base.Name = "settingsForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Settings";
			Panel1.ResumeLayout(false);
			Panel1.PerformLayout();
			GroupBox3.ResumeLayout(false);
			GroupBox3.PerformLayout();
			GroupBox2.ResumeLayout(false);
			GroupBox2.PerformLayout();
			autoHistoryPanel.ResumeLayout(false);
			autoHistoryPanel.PerformLayout();
			callHistoryPanel.ResumeLayout(false);
			callHistoryPanel.PerformLayout();
			GroupBox1.ResumeLayout(false);
			GroupBox1.PerformLayout();
			accountPanel.ResumeLayout(false);
			accountPanel.PerformLayout();
			bandPhonePanel.ResumeLayout(false);
			bandPhonePanel.PerformLayout();
			bandLoggingPanel.ResumeLayout(false);
			bandLoggingPanel.PerformLayout();
			bandSettingsPanel.ResumeLayout(false);
			bandSettingsPanel.PerformLayout();
			ResumeLayout(false);
		}

		/// <summary>
		/// Closes without saving. A default device picked in the combo is already saved by its
		/// change handler and stays saved.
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
		/// Draws a one-pixel frame around the whole page, because the form itself has no border.
		/// </summary>
		private void Panel1_Paint(object sender, PaintEventArgs e)
		{
			DrawGreyBorder(e, Panel1, Color.FromArgb(200, 206, 212));
		}

		/// <summary>
		/// Shrinks the rectangle by one pixel in each direction because DrawRectangle with a
		/// one-pixel pen covers Width+1 by Height+1 pixels. For a 492×700 panel the frame then runs
		/// from (0,0) to (491,699), the last visible pixels.
		/// </summary>
		private void DrawGreyBorder(PaintEventArgs e, Control c, Color col)
		{
			Rectangle clientRectangle = c.ClientRectangle;
			clientRectangle.Width--;
			clientRectangle.Height--;
			using (Pen pen = new Pen(col))
			{
				e.Graphics.DrawRectangle(pen, clientRectangle);
			}
		}

		/// <summary>
		/// Rebuilds the number list from the stored direct and company numbers and skips blank
		/// ones, so the combo holds zero, one or two PhoneItems. Each item shows the formatted
		/// number but keeps the raw text. The stored myNumber is then selected by exact,
		/// case-sensitive comparison with the raw text. If none matches, nothing is selected, and
		/// OK then leaves myNumber unchanged.
		/// </summary>
		private void PopulatePhoneNumbers()
		{
			phoneNumbersComboBox.Items.Clear();
			string[] array = new string[2] { MySettingsProperty.Settings.directNumber, MySettingsProperty.Settings.companyNumber };
			for (int i = 0; i < array.Length; i++)
			{
				string number = array[i];
				if (!string.IsNullOrWhiteSpace(number))
				{
					phoneNumbersComboBox.Items.Add(new PhoneItem
					{
						Raw = number,
						Display = API.FormatPhoneNumberNicely(number)
					});
				}
			}
			// Casting every item to PhoneItem holds because the list was just cleared and filled
			// only with PhoneItems.
			foreach (PhoneItem item in phoneNumbersComboBox.Items)
			{
				if (Operators.CompareString(item.Raw, MySettingsProperty.Settings.myNumber, TextCompare: false) == 0)
				{
					phoneNumbersComboBox.SelectedItem = item;
					break;
				}
			}
		}

		/// <summary>
		/// Copies every control back into the settings object, saves once, closes, then asks the
		/// host's current view to refresh so it reflects the new values. Combos that show localized
		/// labels are turned back into stored tokens by ChoiceValue, so an empty selection is saved
		/// as "".
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			MySettingsProperty.Settings.goToCaller = goToContactCheckBox.Checked;
			MySettingsProperty.Settings.showCallWidget = showCallWidgetCheckBox.Checked;
			// Read from Text rather than SelectedItem, so an unselected size is stored as an empty
			// string.
			MySettingsProperty.Settings.historyFontSize = fontSizeDropDown.Text;
			MySettingsProperty.Settings.historyFontName = Conversions.ToString(fontNameComboBox.SelectedItem);
			MySettingsProperty.Settings.textHistory = textHistoryCheckBox.Checked;
			MySettingsProperty.Settings.textHistoryDirection = ChoiceValue(RuntimeHelpers.GetObjectValue(textdirectionComboBox.SelectedItem), textDirectionValues, TextDirectionLabel);
			// Only a real PhoneItem selection updates myNumber. With no selection the previous
			// number is kept.
			if (phoneNumbersComboBox.SelectedItem is PhoneItem phoneItem)
			{
				MySettingsProperty.Settings.myNumber = phoneItem.Raw;
			}
			MySettingsProperty.Settings.manualHistory = manualHistoryButton.Checked;
			MySettingsProperty.Settings.automaticHistory = automaticHistoryButton.Checked;
			// The source follows whichever control Load showed. When the add-in's own AI is
			// available, the three-way combo is used. Otherwise the single check box can only pick
			// "ACE" when ticked or "Off" when not.
			if (API.CallManagerAiAvailable())
			{
				MySettingsProperty.Settings.aiSummarySource = AiSourceFromDisplay(RuntimeHelpers.GetObjectValue(aiSourceComboBox.SelectedItem));
			}
			else
			{
				MySettingsProperty.Settings.aiSummarySource = (aiNotesCheckBox.Checked ? "ACE" : "Off");
			}
			// Stored as text. Conversions.ToString of a Boolean gives "True" or "False", which
			// Load reads back with Conversions.ToBoolean.
			MySettingsProperty.Settings.includeRecordings = Conversions.ToString(includeRecordingCheckBox.Checked);
			MySettingsProperty.Settings.callHistoryDirection = ChoiceValue(RuntimeHelpers.GetObjectValue(callDirectionComboBox.SelectedItem), directionValues, DirectionLabel);
			MySettingsProperty.Settings.callHistoryTiming = ChoiceValue(RuntimeHelpers.GetObjectValue(callTimingComboBox.SelectedItem), timingValues, TimingLabel);
			MySettingsProperty.Settings.Save();
			Close();
			Module1.actapp.CurrentView.RefreshView();
		}

		/// <summary>
		/// Applies translations first, so the choice lists and the reflow work with translated
		/// text, then loads each setting into its control. When a token is stored, it shows the
		/// account section and awaits the device list before filling the device combo. Because the
		/// method is async, everything after that await runs only when the call returns. It ends by
		/// reflowing for non-English text, building the overlays and choosing the screen to show,
		/// and only then sets settingsLoaded.
		/// </summary>
		private async void settingsForm_Load(object sender, EventArgs e)
		{
			ApplyLanguage();
			ForeColor = UiHelpers.DialogTextColor;
			// goToCaller can only tick the box here. A false value leaves the designer default,
			// which is unchecked.
			if (MySettingsProperty.Settings.goToCaller)
			{
				goToContactCheckBox.Checked = true;
			}
			showCallWidgetCheckBox.Checked = MySettingsProperty.Settings.showCallWidget;
			// An empty token means not connected. The account section then stays hidden and the
			// details label is blanked.
			if (Operators.CompareString(TokenStore.AccessToken, "", TextCompare: false) != 0)
			{
				connectButton.Text = Language.T("SettingsDisconnect", "Disconnect RingCentral");
				accountDetailsLabel.Text = Language.T("SettingsAccountNamed", "Account: {0}", MySettingsProperty.Settings.accountDetails);
				accountPanel.Visible = true;
				PopulatePhoneNumbers();
				// The device list must be fetched first, because addItemsToDefaultDevice reads
				// API.deviceDictionary.
				await API.getDeviceID();
				addItemsToDefaultDevice();
				// Selects the stored device by its label again, after addItemsToDefaultDevice made
				// its own choice. The change handler is not yet attached, so this does not save
				// anything.
				if (Operators.CompareString(MySettingsProperty.Settings.defaultDevice, "", TextCompare: false) != 0)
				{
					defaultDeviceComboBox.SelectedItem = DeviceLabel(MySettingsProperty.Settings.defaultDevice);
				}
			}
			else
			{
				accountDetailsLabel.Text = "";
			}
			// manualHistory wins if both flags are stored true. With neither set, the no-history
			// option is chosen. Each branch enables only the sub-panel that belongs to the chosen
			// option.
			if (MySettingsProperty.Settings.manualHistory)
			{
				manualHistoryButton.Checked = true;
				automaticHistoryButton.Checked = false;
				noHistoryButton.Checked = false;
				autoHistoryPanel.Enabled = false;
				callHistoryPanel.Enabled = true;
			}
			else if (MySettingsProperty.Settings.automaticHistory)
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
			// Rebuilds the choice lists from the token arrays in the current language, replacing
			// the English items from InitializeComponent, before the stored tokens are selected by
			// their labels.
			FillChoices(callTimingComboBox, timingValues, TimingLabel);
			FillChoices(callDirectionComboBox, directionValues, DirectionLabel);
			FillChoices(textdirectionComboBox, textDirectionValues, TextDirectionLabel);
			// An empty stored timing leaves the combo unselected, and OK then saves it back as "".
			if (Operators.CompareString(MySettingsProperty.Settings.callHistoryTiming, "", TextCompare: false) != 0)
			{
				callTimingComboBox.SelectedItem = TimingLabel(MySettingsProperty.Settings.callHistoryTiming);
			}
			if (Operators.CompareString(MySettingsProperty.Settings.callHistoryDirection, "", TextCompare: false) != 0)
			{
				callDirectionComboBox.SelectedItem = DirectionLabel(MySettingsProperty.Settings.callHistoryDirection);
			}
			// Only one AI control is visible. The combo offers Off, ACE and the add-in's own AI
			// when that is available. Otherwise the ACE-only check box is shown.
			bool aiAvailable = API.CallManagerAiAvailable();
			aiSummaryLabel.Visible = aiAvailable;
			aiSourceComboBox.Visible = aiAvailable;
			aiNotesCheckBox.Visible = !aiAvailable;
			// Raising the flag stops a stored ACE choice from starting an access check or showing
			// a message while it is applied.
			loadingAiSource = true;
			if (aiAvailable)
			{
				FillChoices(aiSourceComboBox, aiSourceValues, AiSourceToDisplay);
				aiSourceComboBox.SelectedItem = AiSourceToDisplay(MySettingsProperty.Settings.aiSummarySource);
				// A stored source that matches no label leaves no selection, so index 0, the Off
				// label, is chosen instead.
				if (aiSourceComboBox.SelectedIndex < 0)
				{
					aiSourceComboBox.SelectedIndex = 0;
				}
				// Remembers the shown label as the value to fall back to if the user later picks
				// ACE and it is unavailable.
				lastAiSource = Conversions.ToString(aiSourceComboBox.SelectedItem);
			}
			else
			{
				aiNotesCheckBox.Checked = string.Equals(MySettingsProperty.Settings.aiSummarySource, "ACE", StringComparison.OrdinalIgnoreCase);
			}
			loadingAiSource = false;
			includeRecordingCheckBox.Checked = Conversions.ToBoolean(MySettingsProperty.Settings.includeRecordings);
			// The text direction is selected in both branches, so the last choice reappears when
			// the box is ticked. Setting Checked fires textHistoryCheckBox_CheckedChanged only
			// when the value changes. The explicit disable in the else branch covers the case
			// where the box was already unchecked.
			if (MySettingsProperty.Settings.textHistory)
			{
				textHistoryCheckBox.Checked = true;
				if (Operators.CompareString(MySettingsProperty.Settings.textHistoryDirection, "", TextCompare: false) != 0)
				{
					textdirectionComboBox.SelectedItem = TextDirectionLabel(MySettingsProperty.Settings.textHistoryDirection);
				}
			}
			else
			{
				textHistoryCheckBox.Checked = false;
				if (Operators.CompareString(MySettingsProperty.Settings.textHistoryDirection, "", TextCompare: false) != 0)
				{
					textdirectionComboBox.SelectedItem = TextDirectionLabel(MySettingsProperty.Settings.textHistoryDirection);
				}
				textdirectionComboBox.Enabled = false;
			}
			// The device handler is hooked only now, after the stored device was selected, so
			// loading does not write the setting back. Each later user choice is saved at once.
			defaultDeviceComboBox.SelectedIndexChanged += defaultDeviceComboBox_SelectedValueChanged;
			// Lists every installed font family name. A stored font that is not installed leaves
			// the combo unselected.
			FontFamily[] families = new InstalledFontCollection().Families;
			foreach (FontFamily installedFontFamily in families)
			{
				fontNameComboBox.Items.Add(installedFontFamily.Name);
			}
			fontNameComboBox.SelectedItem = MySettingsProperty.Settings.historyFontName;
			// Setting Text on a drop-down list selects the item whose text matches the stored
			// size.
			fontSizeDropDown.Text = MySettingsProperty.Settings.historyFontSize;
			// Runs after every list is filled, because the reflow sizes combos by their widest
			// item.
			ReflowForLanguage();
			// The overlays are built after the main page, so they are added to the form later and
			// RouteSettingsView has them ready.
			BuildOnboardingScreens();
			RouteSettingsView();
			settingsLoaded = true;
		}

		/// <summary>
		/// Warns only when the user ticks the box after loading. Applying the stored value during
		/// Load does not show the message, and unticking never does.
		/// </summary>
		private void includeRecordingCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (settingsLoaded && includeRecordingCheckBox.Checked)
			{
				MessageBox.Show(Language.T("MsgRecordingSizeWarning", "Attaching the call recording audio file to each History item can increase the size of your attachments folder over time."), "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// The same button connects or disconnects, depending on whether a token is stored. After
		/// the user confirms a disconnect, softphoneMode is cleared so the next opening shows the
		/// chooser, the account section is hidden, and the dialog switches to the chooser at once.
		/// Connecting runs the same routine as the connect button on the onboarding screen.
		/// </summary>
		private void connectButton_Click(object sender, EventArgs e)
		{
			if (Operators.CompareString(TokenStore.AccessToken, "", TextCompare: false) != 0)
			{
				if (MessageBox.Show(Language.T("MsgDisconnectConfirm", "Are you sure you want to disconnect from RingCentral? You'll need to reconnect to make and log calls."), Language.T("TitleDisconnect", "Disconnect RingCentral"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					API.disconnectFromRingCentral();
					MySettingsProperty.Settings.softphoneMode = "";
					MySettingsProperty.Settings.Save();
					accountPanel.Visible = false;
					connectButton.Text = Language.T("SettingsConnect", "Connect to RingCentral");
					ShowChooser();
				}
			}
			else
			{
				OnConnectToRingCentral(RuntimeHelpers.GetObjectValue(sender), e);
			}
		}

		/// <summary>
		/// Fills the device combo with the three fixed choices, shown through DeviceLabel. If the
		/// account has devices, it then adds the divider and each device's display name. The stored
		/// device, or this computer when none is stored, is selected if its label is in the list;
		/// otherwise this computer is selected. Any exception is caught and cleared, so the combo
		/// keeps whatever it held at that point and no error is shown.
		/// </summary>
		public void addItemsToDefaultDevice()
		{
			try
			{
				defaultDeviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				// Owner drawing lets DrawItem paint the divider as a line instead of text.
				defaultDeviceComboBox.DrawMode = DrawMode.OwnerDrawFixed;
				// Sizes the items from the phone combo, so the two combos side by side share one
				// height.
				defaultDeviceComboBox.ItemHeight = phoneNumbersComboBox.Height - 6;
				defaultDeviceComboBox.Height = phoneNumbersComboBox.Height;
				defaultDeviceComboBox.Items.Clear();
				defaultDeviceComboBox.Items.Add(DeviceLabel(API.thisComputerDeviceName));
				defaultDeviceComboBox.Items.Add(DeviceLabel(API.lastUsedDeviceName));
				defaultDeviceComboBox.Items.Add(DeviceLabel(API.mobileAppDeviceName));
				if (API.deviceDictionary.Count > 0)
				{
					defaultDeviceComboBox.Items.Add(DeviceDivider);
					foreach (KeyValuePair<string, string> device in API.deviceDictionary)
					{
						defaultDeviceComboBox.Items.Add(device.Value);
					}
				}
				string text = MySettingsProperty.Settings.defaultDevice;
				if (string.IsNullOrEmpty(text))
				{
					text = API.thisComputerDeviceName;
				}
				string item = DeviceLabel(text);
				// The divider test stops a stored value equal to the divider text from being
				// selected as a device.
				if (defaultDeviceComboBox.Items.Contains(item) && Operators.CompareString(text, DeviceDivider, TextCompare: false) != 0)
				{
					defaultDeviceComboBox.SelectedItem = item;
				}
				else
				{
					defaultDeviceComboBox.SelectedItem = DeviceLabel(API.thisComputerDeviceName);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Paints each device row. Index -1, the empty edit area, draws nothing. The divider row
		/// gets a grey line across its middle, inset four pixels on each side, with no focus box.
		/// For example, a row with top 20 and height 17 gets its line at y 28. Every other row is
		/// drawn as vertically centred text in the row's colours.
		/// </summary>
		private void defaultDeviceComboBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}
			e.DrawBackground();
			string text = defaultDeviceComboBox.Items[e.Index] as string;
			if (Operators.CompareString(text, DeviceDivider, TextCompare: false) == 0)
			{
				int middleY = e.Bounds.Top + e.Bounds.Height / 2;
				using (Pen pen = new Pen(Color.FromArgb(200, 206, 212)))
				{
					e.Graphics.DrawLine(pen, e.Bounds.Left + 4, middleY, e.Bounds.Right - 4, middleY);
				}
			}
			else
			{
				TextRenderer.DrawText(e.Graphics, text, defaultDeviceComboBox.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter);
				e.DrawFocusRectangle();
			}
		}

		/// <summary>
		/// Saves the user's device choice at once rather than on OK. Picking the divider reselects
		/// this computer, which raises this handler again and saves that choice instead. The shown
		/// label is turned back into the stored name. For the three fixed choices deviceID is left
		/// as it was. For an account device, deviceID is set to the key of the first dictionary
		/// entry whose display name matches.
		/// </summary>
		private void defaultDeviceComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			try
			{
				if (!(defaultDeviceComboBox.SelectedItem is string text))
				{
					return;
				}
				if (Operators.CompareString(text, DeviceDivider, TextCompare: false) == 0)
				{
					defaultDeviceComboBox.SelectedItem = DeviceLabel(API.thisComputerDeviceName);
					return;
				}
				string deviceName = DeviceValue(text);
				MySettingsProperty.Settings.defaultDevice = deviceName;
				if (Operators.CompareString(deviceName, API.thisComputerDeviceName, TextCompare: false) != 0 && Operators.CompareString(deviceName, API.lastUsedDeviceName, TextCompare: false) != 0 && Operators.CompareString(deviceName, API.mobileAppDeviceName, TextCompare: false) != 0)
				{
					foreach (KeyValuePair<string, string> device in API.deviceDictionary)
					{
						if (Operators.CompareString(device.Value, deviceName, TextCompare: false) == 0)
						{
							MySettingsProperty.Settings.deviceID = device.Key;
							break;
						}
					}
				}
				MySettingsProperty.Settings.Save();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Enables the fixed-timing sub-panel only while manual history is chosen. Choosing no
		/// history unchecks the other two buttons, and their handlers then disable both sub-panels.
		/// </summary>
		private void manualHistoryButton_CheckedChanged(object sender, EventArgs e)
		{
			callHistoryPanel.Enabled = manualHistoryButton.Checked;
		}

		private void automaticHistoryButton_CheckedChanged(object sender, EventArgs e)
		{
			autoHistoryPanel.Enabled = automaticHistoryButton.Checked;
		}

		private void textHistoryCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			textdirectionComboBox.Enabled = textHistoryCheckBox.Checked;
		}

		/// <summary>
		/// Checks each user change of AI source. Choosing ACE awaits an access check. If ACE is not
		/// available, the user is told and the combo is set back to lastAiSource with the flag
		/// raised, so this handler ignores the revert. Choosing the add-in's own AI shows a note
		/// that only recorded calls can be summarized. Any accepted choice becomes the new
		/// lastAiSource. While the check is awaited, the combo already shows the new choice.
		/// </summary>
		private async void aiSourceComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!loadingAiSource && aiSourceComboBox.SelectedItem is string text)
			{
				if (Operators.CompareString(AiSourceFromDisplay(text), "ACE", TextCompare: false) == 0)
				{
					API.AceAccess aceAccess = await API.AceAccessAsync();
					if (aceAccess != API.AceAccess.Available)
					{
						MessageBox.Show(API.AceUnavailableMessage(aceAccess) + "\r\n\r\n" + Language.T("MsgUseCallManagerAiInstead", "You can use CallManager AI instead."), "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						loadingAiSource = true;
						aiSourceComboBox.SelectedItem = lastAiSource;
						loadingAiSource = false;
						return;
					}
				}
				else if (Operators.CompareString(AiSourceFromDisplay(text), "CallManager", TextCompare: false) == 0)
				{
					MessageBox.Show(Language.T("MsgCallManagerAiRecording", "CallManager AI builds its summary from the call recording, so a call has to be recorded to be summarized.\r\n\r\nTo get a summary for every call, turn on automatic call recording for all calls in your RingCentral settings."), "CallManager AI", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				lastAiSource = text;
			}
		}

		/// <summary>
		/// Runs the same check for the single ACE check box. The box is disabled while access is
		/// checked, then unticked again if ACE is not available. Unticking needs no check.
		/// </summary>
		private async void aiNotesCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (loadingAiSource || !aiNotesCheckBox.Checked)
			{
				return;
			}
			aiNotesCheckBox.Enabled = false;
			API.AceAccess aceAccess = await API.AceAccessAsync();
			aiNotesCheckBox.Enabled = true;
			if (aceAccess != API.AceAccess.Available)
			{
				MessageBox.Show(API.AceUnavailableMessage(aceAccess), "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				loadingAiSource = true;
				aiNotesCheckBox.Checked = false;
				loadingAiSource = false;
			}
		}

		/// <summary>
		/// Replaces the items with the label of each value in order, so item i always stands for
		/// values[i].
		/// </summary>
		private void FillChoices(ComboBox combo, string[] values, Func<string, string> label)
		{
			combo.Items.Clear();
			string[] array = values;
			for (int i = 0; i < array.Length; i++)
			{
				string value = array[i];
				combo.Items.Add(label(value));
			}
		}

		/// <summary>
		/// Turns a shown label back into its stored token by comparing it, ignoring case, with each
		/// token's label. No selection or empty text gives "". Text that matches no label gives the
		/// first token. For example, the label for "end" in the timing combo returns "end".
		/// </summary>
		private string ChoiceValue(object display, string[] values, Func<string, string> label)
		{
			if (!(display is string text) || string.IsNullOrEmpty(text))
			{
				return "";
			}
			string[] array = values;
			foreach (string value in array)
			{
				if (string.Equals(label(value), text, StringComparison.OrdinalIgnoreCase))
				{
					return value;
				}
			}
			return values[0];
		}

		/// <summary>
		/// Any value other than "end", including an empty or unknown one, is labelled as start.
		/// </summary>
		private string TimingLabel(string value)
		{
			return (Operators.CompareString(value, "end", TextCompare: false) != 0) ? Language.T("SettingsTimingStart", "start") : Language.T("SettingsTimingEnd", "end");
		}

		/// <summary>
		/// An unknown value falls through to the outbound label.
		/// </summary>
		private string DirectionLabel(string value)
		{
			if (Operators.CompareString(value, "inbound", TextCompare: false) == 0)
			{
				return Language.T("SettingsDirectionInbound", "inbound");
			}
			return (Operators.CompareString(value, "inbound/outbound", TextCompare: false) == 0) ? Language.T("SettingsDirectionBoth", "inbound/outbound") : Language.T("SettingsDirectionOutbound", "outbound");
		}

		/// <summary>
		/// An unknown value falls through to the sent/received label.
		/// </summary>
		private string TextDirectionLabel(string value)
		{
			if (Operators.CompareString(value, "sent", TextCompare: false) == 0)
			{
				return Language.T("SettingsTextSent", "sent");
			}
			return (Operators.CompareString(value, "received", TextCompare: false) == 0) ? Language.T("SettingsTextReceived", "received") : Language.T("SettingsTextBoth", "sent/received");
		}

		/// <summary>
		/// Gives the three fixed device names from API localized labels. Any other name, such as an
		/// account device, is shown unchanged.
		/// </summary>
		private string DeviceLabel(string value)
		{
			if (Operators.CompareString(value, API.thisComputerDeviceName, TextCompare: false) == 0)
			{
				return Language.T("SettingsDeviceThisComputer", "This computer");
			}
			if (Operators.CompareString(value, API.lastUsedDeviceName, TextCompare: false) == 0)
			{
				return Language.T("SettingsDeviceLastUsed", "Last Used Device");
			}
			return (Operators.CompareString(value, API.mobileAppDeviceName, TextCompare: false) == 0) ? Language.T("SettingsDeviceMobileApp", "Mobile App") : value;
		}

		/// <summary>
		/// Reverse of DeviceLabel. A label matching one of the fixed choices, ignoring case, gives
		/// back its internal name. Any other text is taken to be an account device name and
		/// returned as it is.
		/// </summary>
		private string DeviceValue(string shown)
		{
			string[] array = new string[3] { API.thisComputerDeviceName, API.lastUsedDeviceName, API.mobileAppDeviceName };
			foreach (string text in array)
			{
				if (string.Equals(DeviceLabel(text), shown, StringComparison.OrdinalIgnoreCase))
				{
					return text;
				}
			}
			return shown;
		}

		/// <summary>
		/// Maps the combo's display text back to a source token. A non-text or unmatched value
		/// gives "Off".
		/// </summary>
		private string AiSourceFromDisplay(object display)
		{
			if (!(display is string text))
			{
				return "Off";
			}
			string[] array = aiSourceValues;
			foreach (string source in array)
			{
				if (string.Equals(AiSourceToDisplay(source), text, StringComparison.OrdinalIgnoreCase))
				{
					return source;
				}
			}
			return "Off";
		}

		/// <summary>
		/// The two AI labels are fixed text, and only the Off label is translated. An unknown
		/// source is shown as Off.
		/// </summary>
		private string AiSourceToDisplay(string source)
		{
			if (Operators.CompareString(source, "ACE", TextCompare: false) == 0)
			{
				return "RingCentral AI (ACE)";
			}
			return (Operators.CompareString(source, "CallManager", TextCompare: false) == 0) ? "CallManager AI" : Language.T("SettingsAiOff", "Off");
		}

		/// <summary>
		/// Frames the call history group in a lighter grey than the page border.
		/// </summary>
		private void GroupBox2_Paint(object sender, PaintEventArgs e)
		{
			DrawGreyBorder(e, GroupBox2, Color.FromArgb(213, 219, 224));
		}

		/// <summary>
		/// Measures the text of every item in the combo's font and adds 28 pixels to the widest
		/// one. A widest text of 90 pixels gives 118, and an empty combo gives 28.
		/// </summary>
		private int WidestItem(ComboBox combo)
		{
			int widest = 0;
			foreach (object item in combo.Items)
			{
				int width = TextRenderer.MeasureText(Convert.ToString(RuntimeHelpers.GetObjectValue(item)), combo.Font).Width;
				if (width > widest)
				{
					widest = width;
				}
			}
			return widest + 28;
		}

		/// <summary>
		/// Does nothing for English, whose designer positions already fit. For other languages each
		/// row is chained left to right after its translated label. The font name combo follows
		/// Label4 and the size combo follows it. If the size combo would pass the group's width
		/// minus 10, the name combo shrinks by the overflow, but not below 110 pixels. For example,
		/// a size combo ending at 450 in a 444-wide group overflows 434 by 16, so a 150-pixel name
		/// combo becomes 134. All errors are caught, so a failure leaves the layout partly moved.
		/// </summary>
		private void ReflowForLanguage()
		{
			if (Operators.CompareString(Language.CurrentLanguage, "en", TextCompare: false) == 0)
			{
				return;
			}
			try
			{
				fontNameComboBox.Left = Label4.Right + 6;
				fontSizeDropDown.Left = fontNameComboBox.Right + 6;
				int fontOverflow = fontSizeDropDown.Right - (GroupBox3.Width - 10);
				if (fontOverflow > 0)
				{
					fontNameComboBox.Width = Math.Max(110, fontNameComboBox.Width - fontOverflow);
					fontSizeDropDown.Left = fontNameComboBox.Right + 6;
				}
				// The text direction combo is widened to its longest label, then moved left by any
				// overflow past the group's edge, keeping its width.
				textdirectionComboBox.Width = Math.Max(textdirectionComboBox.Width, WidestItem(textdirectionComboBox));
				textdirectionComboBox.Left = textHistoryCheckBox.Right + 9;
				int directionOverflow = textdirectionComboBox.Right - (GroupBox1.Width - 10);
				if (directionOverflow > 0)
				{
					textdirectionComboBox.Left -= directionOverflow;
				}
				// The call row is chained as label, timing combo, label, direction combo, five
				// pixels apart. The sub-panel then widens to hold the direction combo plus four
				// pixels.
				callTimingComboBox.Width = Math.Max(callTimingComboBox.Width, WidestItem(callTimingComboBox));
				callTimingComboBox.Left = Label6.Right + 5;
				Label7.Left = callTimingComboBox.Right + 5;
				callDirectionComboBox.Width = Math.Max(callDirectionComboBox.Width, WidestItem(callDirectionComboBox));
				callDirectionComboBox.Left = Label7.Right + 5;
				callHistoryPanel.Width = Math.Max(callHistoryPanel.Width, callDirectionComboBox.Right + 4);
				ReflowNotificationRow();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Keeps the go-to-contact box beside the notifications box when it ends within 25 pixels
		/// of the panel's right edge. Otherwise it moves the box to the next line. If the box's
		/// bottom plus eight pixels passes the logging band's top, every other Panel1 child at or
		/// below that band is pushed down by the difference, and Panel1 and the form grow by the
		/// same amount. For example, a box bottom of 258 against a band top of 242 gives a shift of
		/// 24.
		/// </summary>
		private void ReflowNotificationRow()
		{
			if (showCallWidgetCheckBox.Right + 3 + goToContactCheckBox.Width <= Panel1.Width - 25)
			{
				goToContactCheckBox.Left = showCallWidgetCheckBox.Right + 3;
				return;
			}
			goToContactCheckBox.Left = showCallWidgetCheckBox.Left;
			goToContactCheckBox.Top = showCallWidgetCheckBox.Bottom + 4;
			int top = bandLoggingPanel.Top;
			int shift = goToContactCheckBox.Bottom + 8 - top;
			if (shift <= 0)
			{
				return;
			}
			foreach (Control control in Panel1.Controls)
			{
				if (!ReferenceEquals(control, goToContactCheckBox) && control.Top >= top)
				{
					control.Top += shift;
				}
			}
			// The shift is stored so that ShowFullSettings keeps the taller size when it resets
			// ClientSize.
			Panel1.Height += shift;
			languageExtraHeight = shift;
			base.Height += shift;
		}

		/// <summary>
		/// Replaces the designer's English texts with translations, each keyed by a name and paired
		/// with the English text. It runs first in Load, which sets the connect button and account
		/// label again afterwards for the connected case.
		/// </summary>
		private void ApplyLanguage()
		{
			titleLabel.Text = Language.T("SettingsTitle", "RingCentral settings");
			bandPhoneLabel.Text = Language.T("SettingsBandPhone", "PHONE AND CONTACT SETTINGS");
			bandLoggingLabel.Text = Language.T("SettingsBandLogging", "LOGGING CALLS AND TEXTS");
			bandSettingsLabel.Text = Language.T("SettingsBandAdditional", "ADDITIONAL SETTINGS");
			connectButton.Text = Language.T("SettingsConnect", "Connect to RingCentral");
			connectedLabel.Text = Language.T("SettingsConnected", "Connected");
			accountDetailsLabel.Text = Language.T("SettingsAccount", "Account:");
			Label1.Text = Language.T("SettingsChooseNumber", "Choose default phone number");
			Label2.Text = Language.T("SettingsChooseDevice", "Choose default device");
			GroupBox2.Text = Language.T("SettingsGroupCallHistory", "Call History");
			noHistoryButton.Text = Language.T("SettingsNoHistory", "Do not create History items for calls");
			manualHistoryButton.Text = Language.T("SettingsManualHistory", "I would prefer to manually create a History item for each call");
			automaticHistoryButton.Text = Language.T("SettingsAutomaticHistory", "Automatically create a History item for each call");
			Label6.Text = Language.T("SettingsAtThe", "At the");
			Label7.Text = Language.T("SettingsOfACallThatIs", "of a call that is");
			includeRecordingCheckBox.Text = Language.T("SettingsIncludeRecording", "Include the recording of the call");
			aiNotesCheckBox.Text = Language.T("SettingsIncludeAiNotes", "Include AI Notes summary");
			aiSummaryLabel.Text = Language.T("SettingsAiSummary", "Include AI Summary:");
			GroupBox1.Text = Language.T("SettingsGroupTextHistory", "Text History");
			textHistoryCheckBox.Text = Language.T("SettingsTextHistory", "Automatically record history for texts that are");
			GroupBox3.Text = Language.T("SettingsGroupSettings", "Settings");
			Label4.Text = Language.T("SettingsWriteNotesIn", "Write History notes in");
			showCallWidgetCheckBox.Text = Language.T("SettingsShowCallWidget", "Show call notifications");
			goToContactCheckBox.Text = Language.T("SettingsGoToContact", "Go to contact automatically during a call");
			userRecordsNoteLabel.Text = Language.T("SettingsUserRecordsNote", "Some features are suppressed for user contact records");
			okButton.Text = Language.T("ButtonOK", "OK");
			closeButton.Text = Language.T("ButtonCancel", "Cancel");
		}

		/// <summary>
		/// Draws a small round mark in the note label's colour: an antialiased 11-pixel circle
		/// outline with a dot above a short bar inside it.
		/// </summary>
		private void userRecordsNoteIcon_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			Color foreColor = userRecordsNoteLabel.ForeColor;
			using (Pen pen = new Pen(foreColor, 1.2f))
			{
				e.Graphics.DrawEllipse(pen, 1f, 1f, 11f, 11f);
			}
			using (SolidBrush brush = new SolidBrush(foreColor))
			{
				e.Graphics.FillRectangle(brush, 6f, 3.6f, 1.6f, 1.6f);
				e.Graphics.FillRectangle(brush, 6f, 6.2f, 1.6f, 4.2f);
			}
		}

		private void GroupBox3_Paint(object sender, PaintEventArgs e)
		{
		}

		private void bandPhoneLabel_Click(object sender, EventArgs e)
		{
		}

		private void goToContactCheckBox_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Builds the three overlays only once. It switches to manual positioning because each Show
		/// method recenters the form itself after resizing it.
		/// </summary>
		public void BuildOnboardingScreens()
		{
			if (!onboardingBuilt)
			{
				onboardingBuilt = true;
				StartPosition = FormStartPosition.Manual;
				BuildChooser();
				BuildConnect();
				BuildLimited();
			}
		}

		/// <summary>
		/// Each overlay fills the whole form, starts hidden and is added to the form's own
		/// controls, so it covers Panel1 only while it is shown and brought to the front.
		/// </summary>
		private Panel MakeOverlay()
		{
			Panel panel = new Panel
			{
				Dock = DockStyle.Fill,
				BackColor = Color.White,
				Visible = false
			};
			Controls.Add(panel);
			UiHelpers.AttachGreyBorder(panel);
			return panel;
		}

		/// <summary>
		/// Places a borderless close button near the top right of the 492-pixel-wide layout. It
		/// closes the dialog without saving anything more.
		/// </summary>
		private void AddCloseX(Panel parent)
		{
			Button button = new Button
			{
				Text = "✕",
				Size = new Size(26, 26),
				Location = new Point(454, 14),
				FlatStyle = FlatStyle.Flat,
				ForeColor = OnbMuted,
				BackColor = Color.White,
				TabStop = false,
				Font = new Font("Segoe UI", 9f)
			};
			button.FlatAppearance.BorderSize = 0;
			button.Click += delegate
			{
				Close();
			};
			parent.Controls.Add(button);
		}

		private void AddTitle(Panel parent, string text)
		{
			parent.Controls.Add(new Label
			{
				AutoSize = true,
				Location = new Point(24, 16),
				Text = text,
				Font = new Font("Segoe UI Semibold", 15.75f),
				ForeColor = CardPalette.TextColor
			});
		}

		private void AddDivider(Panel parent, int y)
		{
			parent.Controls.Add(new Panel
			{
				Location = new Point(24, y),
				Size = new Size(444, 1),
				BackColor = OnbBorder
			});
		}

		/// <summary>
		/// Filled button for the main action on an overlay. OutlineButton gives the bordered
		/// secondary style in the same colours.
		/// </summary>
		private RoundedButton PrimaryButton(string text)
		{
			return new RoundedButton
			{
				Text = text,
				Radius = 4,
				FillTint = CardPalette.ActBlue,
				ForeColor = Color.White,
				Font = new Font("Segoe UI", 9.75f, FontStyle.Bold),
				UseVisualStyleBackColor = false
			};
		}

		private RoundedButton OutlineButton(string text)
		{
			return new RoundedButton
			{
				Text = text,
				Radius = 4,
				FillTint = Color.White,
				BorderTint = CardPalette.ActBlue,
				ForeColor = CardPalette.ActBlue,
				Font = new Font("Segoe UI", 9.75f, FontStyle.Bold),
				UseVisualStyleBackColor = false
			};
		}

		/// <summary>
		/// The filled choice opens the connect screen. The outline choice stores the
		/// other-softphone mode and opens the reduced page.
		/// </summary>
		private void BuildChooser()
		{
			chooserPanel = MakeOverlay();
			AddTitle(chooserPanel, Language.T("OnboardSetUpCalling", "Set up calling"));
			AddCloseX(chooserPanel);
			AddDivider(chooserPanel, 54);
			chooserPanel.Controls.Add(new Label
			{
				AutoSize = true,
				Location = new Point(24, 70),
				ForeColor = CardPalette.TextColor,
				Font = new Font("Segoe UI", 9.75f),
				Text = Language.T("OnboardHowToCall", "How would you like to make and receive calls?")
			});
			RoundedButton roundedButton = PrimaryButton("RingCentral");
			roundedButton.SetBounds(24, 104, 444, 52);
			roundedButton.LeadingImage = CardWindow.RingCentralLogo();
			roundedButton.Click += delegate
			{
				ShowConnectScreen();
			};
			chooserPanel.Controls.Add(roundedButton);
			RoundedButton roundedButton2 = OutlineButton(Language.T("OnboardOtherSoftphone", "Use another softphone"));
			roundedButton2.SetBounds(24, 166, 444, 52);
			roundedButton2.Click += delegate
			{
				ChooseOtherSoftphone();
			};
			chooserPanel.Controls.Add(roundedButton2);
		}

		/// <summary>
		/// The connect button runs the same routine as the full page's connect button. The link
		/// opens the product page in the default handler, and a failure to start it is ignored.
		/// </summary>
		private void BuildConnect()
		{
			connectPanel = MakeOverlay();
			AddTitle(connectPanel, "Act! + RingCentral");
			AddCloseX(connectPanel);
			AddDivider(connectPanel, 54);
			connectPanel.Controls.Add(new Label
			{
				AutoSize = true,
				Location = new Point(24, 66),
				ForeColor = CardPalette.TextColor,
				Font = new Font("Segoe UI Semibold", 10.5f),
				Text = Language.T("OnboardConnectTitle", "Connect your communications with Act!")
			});
			connectPanel.Controls.Add(new Label
			{
				AutoSize = false,
				Location = new Point(24, 92),
				Size = new Size(444, 38),
				ForeColor = CardPalette.TextColor,
				Font = new Font("Segoe UI", 9f),
				Text = Language.T("OnboardConnectBlurb", "Connect your RingCentral account to call and text while working in Act!, see who's calling, and keep communication activity connected to customer records.")
			});
			// Line feeds in the translated bullet text become carriage return plus line feed for
			// the label.
			connectPanel.Controls.Add(new Label
			{
				AutoSize = false,
				Location = new Point(40, 148),
				Size = new Size(444, 68),
				ForeColor = CardPalette.TextColor,
				Font = new Font("Segoe UI", 9f),
				Text = Language.T("OnboardBullets", "•  Place and field RingCentral calls while working in Act!\n•  See who's calling and quickly access their Act! contact and history\n•  Capture call activity, outcome, and duration in contact history\n•  Send SMS and MMS texts from a contact's Phone field").Replace("\n", "\r\n")
			});
			RoundedButton roundedButton = PrimaryButton(Language.T("SettingsConnect", "Connect to RingCentral"));
			roundedButton.SetBounds(146, 250, 200, 40);
			roundedButton.Click += OnConnectToRingCentral;
			connectPanel.Controls.Add(roundedButton);
			LinkLabel linkLabel = new LinkLabel
			{
				AutoSize = true,
				Text = Language.T("OnboardNoAccount", "Don't have a RingCentral account yet?"),
				LinkColor = CardPalette.ActBlue,
				Font = new Font("Segoe UI", 9f, FontStyle.Bold)
			};
			// Centres the link across the 492-pixel width using its measured text. For example,
			// 250 pixels of text start at x 121.
			linkLabel.Location = new Point((492 - TextRenderer.MeasureText(linkLabel.Text, linkLabel.Font).Width) / 2, 302);
			linkLabel.LinkClicked += delegate
			{
				try
				{
					Process.Start("https://www.act.com/" + Language.ActWebRegion() + "products/ringcentral-integration");
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
			};
			connectPanel.Controls.Add(linkLabel);
		}

		/// <summary>
		/// Builds the reduced page for other softphones: two history choices, a font name and size
		/// pair, a link back to connecting, and OK and Cancel. OK runs SaveLimitedSettings.
		/// PopulateLimited fills the controls each time the page is shown.
		/// </summary>
		private void BuildLimited()
		{
			limitedPanel = MakeOverlay();
			AddTitle(limitedPanel, Language.T("OnboardLimitedTitle", "Settings"));
			AddCloseX(limitedPanel);
			AddDivider(limitedPanel, 54);
			limitedPanel.Controls.Add(BandLabel(Language.T("OnboardBandLoggingCalls", "LOGGING CALLS"), 68));
			limManualRadio = new RadioButton
			{
				AutoSize = false,
				Location = new Point(24, 90),
				Size = new Size(444, 40),
				Font = new Font("Segoe UI", 9.75f),
				ForeColor = CardPalette.TextColor,
				FlatStyle = FlatStyle.System,
				Text = Language.T("OnboardManualAtStart", "Manually create a History item at the start of an outgoing call")
			};
			limNoHistoryRadio = new RadioButton
			{
				AutoSize = false,
				Location = new Point(24, 132),
				Size = new Size(444, 24),
				Font = new Font("Segoe UI", 9.75f),
				ForeColor = CardPalette.TextColor,
				FlatStyle = FlatStyle.System,
				Text = Language.T("SettingsNoHistory", "Do not create History items for calls")
			};
			limitedPanel.Controls.Add(limManualRadio);
			limitedPanel.Controls.Add(limNoHistoryRadio);
			Label label = new Label
			{
				AutoSize = true,
				Location = new Point(24, 172),
				ForeColor = CardPalette.TextColor,
				Font = new Font("Segoe UI", 9f),
				Text = Language.T("SettingsWriteNotesIn", "Write History notes in")
			};
			limitedPanel.Controls.Add(label);
			limFontNameCombo = new ComboBox
			{
				Location = new Point(180, 169),
				Size = new Size(150, 23),
				DropDownStyle = ComboBoxStyle.DropDownList,
				FlatStyle = FlatStyle.System
			};
			limFontSizeCombo = new ComboBox
			{
				Location = new Point(335, 169),
				Size = new Size(55, 23),
				DropDownStyle = ComboBoxStyle.DropDownList,
				FlatStyle = FlatStyle.System
			};
			limFontSizeCombo.Items.AddRange(new object[15]
			{
				"8", "9", "10", "11", "12", "13", "14", "15", "16", "17",
				"18", "19", "20", "21", "22"
			});
			limitedPanel.Controls.Add(limFontNameCombo);
			limitedPanel.Controls.Add(limFontSizeCombo);
			// For other languages the font combos follow the translated label instead of the fixed
			// English positions.
			if (Operators.CompareString(Language.CurrentLanguage, "en", TextCompare: false) != 0)
			{
				limFontNameCombo.Left = label.Right + 6;
				limFontSizeCombo.Left = limFontNameCombo.Right + 5;
			}
			LinkLabel linkLabel = new LinkLabel
			{
				AutoSize = true,
				Location = new Point(24, 210),
				Text = Language.T("OnboardConnectInstead", "Connect RingCentral instead"),
				LinkColor = CardPalette.ActBlue,
				Font = new Font("Segoe UI", 9f, FontStyle.Bold)
			};
			linkLabel.LinkClicked += delegate
			{
				ShowConnectScreen();
			};
			limitedPanel.Controls.Add(linkLabel);
			RoundedButton roundedButton = PrimaryButton(Language.T("ButtonOK", "OK"));
			roundedButton.SetBounds(294, 240, 84, 30);
			roundedButton.Click += SaveLimitedSettings;
			limitedPanel.Controls.Add(roundedButton);
			RoundedButton roundedButton2 = OutlineButton(Language.T("ButtonCancel", "Cancel"));
			roundedButton2.SetBounds(384, 240, 84, 30);
			roundedButton2.Click += delegate
			{
				Close();
			};
			limitedPanel.Controls.Add(roundedButton2);
		}

		private Label BandLabel(string text, int y)
		{
			return new Label
			{
				AutoSize = true,
				Location = new Point(24, y),
				ForeColor = OnbMuted,
				Font = new Font("Segoe UI", 8.25f, FontStyle.Bold),
				Text = text
			};
		}

		/// <summary>
		/// A stored token shows the full page. Otherwise, softphoneMode "other" shows the reduced
		/// page, and any other value, including empty, shows the chooser. It needs the overlays to
		/// exist, so Load calls it after BuildOnboardingScreens.
		/// </summary>
		public void RouteSettingsView()
		{
			if (Operators.CompareString(TokenStore.AccessToken, "", TextCompare: false) != 0)
			{
				ShowFullSettings();
			}
			else if (Operators.CompareString(MySettingsProperty.Settings.softphoneMode, "other", TextCompare: false) == 0)
			{
				ShowLimitedSettings();
			}
			else
			{
				ShowChooser();
			}
		}

		private void HideOverlays()
		{
			if (chooserPanel != null)
			{
				chooserPanel.Visible = false;
			}
			if (connectPanel != null)
			{
				connectPanel.Visible = false;
			}
			if (limitedPanel != null)
			{
				limitedPanel.Visible = false;
			}
		}

		/// <summary>
		/// Centres the form in the working area of its current screen. For example, a 1920×1040
		/// area and a 492×660 form give an offset of 714 across and 190 down from the area's
		/// corner. Errors are caught and ignored.
		/// </summary>
		private void RecenterForm()
		{
			try
			{
				Rectangle workingArea = Screen.FromControl(this).WorkingArea;
				base.Location = new Point(workingArea.Left + (workingArea.Width - base.Width) / 2, workingArea.Top + (workingArea.Height - base.Height) / 2);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// The base height of 660 is the designer client height. Adding languageExtraHeight
		/// restores any growth from the wrapped notification row after an overlay has shrunk the
		/// form.
		/// </summary>
		public void ShowFullSettings()
		{
			HideOverlays();
			Panel1.Visible = true;
			okButton.Visible = true;
			closeButton.Visible = true;
			ClientSize = new Size(492, 660 + languageExtraHeight);
			RecenterForm();
		}

		/// <summary>
		/// Each overlay screen hides the full page and its OK and Cancel buttons, hides the other
		/// overlays, sizes the form for its own content, and brings itself to the front. The
		/// chooser is 250 pixels tall, the connect screen 350 and the reduced page 290.
		/// </summary>
		private void ShowChooser()
		{
			Panel1.Visible = false;
			okButton.Visible = false;
			closeButton.Visible = false;
			HideOverlays();
			ClientSize = new Size(492, 250);
			chooserPanel.Visible = true;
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
			// Refreshes the reduced page from the saved settings each time it is shown.
			PopulateLimited();
			HideOverlays();
			ClientSize = new Size(492, 290);
			limitedPanel.Visible = true;
			limitedPanel.BringToFront();
			RecenterForm();
		}

		/// <summary>
		/// Fills the font list only the first time and disposes the font collection after use. The
		/// stored font and size are selected, with size 9 when none is stored. A stored font that
		/// is not installed leaves no selection. Manual history selects the manual choice; anything
		/// else, including automatic history, selects no history.
		/// </summary>
		private void PopulateLimited()
		{
			if (limFontNameCombo.Items.Count == 0)
			{
				using (InstalledFontCollection installedFontCollection = new InstalledFontCollection())
				{
					FontFamily[] families = installedFontCollection.Families;
					foreach (FontFamily installedFontFamily in families)
					{
						limFontNameCombo.Items.Add(installedFontFamily.Name);
					}
				}
			}
			if (!string.IsNullOrEmpty(MySettingsProperty.Settings.historyFontName))
			{
				limFontNameCombo.SelectedItem = MySettingsProperty.Settings.historyFontName;
			}
			limFontSizeCombo.Text = (string.IsNullOrEmpty(MySettingsProperty.Settings.historyFontSize) ? "9" : MySettingsProperty.Settings.historyFontSize);
			if (MySettingsProperty.Settings.manualHistory)
			{
				limManualRadio.Checked = true;
			}
			else
			{
				limNoHistoryRadio.Checked = true;
			}
		}

		/// <summary>
		/// Stores the other-softphone mode at once, so later openings go straight to the reduced
		/// page even if this one is cancelled.
		/// </summary>
		private void ChooseOtherSoftphone()
		{
			MySettingsProperty.Settings.softphoneMode = "other";
			MySettingsProperty.Settings.Save();
			ShowLimitedSettings();
		}

		/// <summary>
		/// Shared by both connect buttons. getApiToken is called without waiting, then the
		/// extension numbers are awaited. On success it records the phone service as the chosen
		/// mode, fills the account section with numbers and devices the same way Load does, and
		/// switches to the full page.
		/// </summary>
		private async void OnConnectToRingCentral(object sender, EventArgs e)
		{
			try
			{
				API.getApiToken();
				await API.GetExtensionPhoneNumbers();
				// The token is checked after both calls. If it is still empty, the dialog stays on
				// its current screen. An exception is shown in a message box.
				if (Operators.CompareString(TokenStore.AccessToken, "", TextCompare: false) != 0)
				{
					MySettingsProperty.Settings.softphoneMode = "ringcentral";
					MySettingsProperty.Settings.Save();
					connectButton.Text = Language.T("SettingsDisconnect", "Disconnect RingCentral");
					accountDetailsLabel.Text = Language.T("SettingsAccountNamed", "Account: {0}", MySettingsProperty.Settings.accountDetails);
					accountPanel.Visible = true;
					PopulatePhoneNumbers();
					await API.getDeviceID();
					addItemsToDefaultDevice();
					ShowFullSettings();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				MessageBox.Show(this, ex.Message, "Act! + RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// The manual choice also fixes the full page's call options to start and outbound,
		/// matching the wording of the radio button. The other choice turns both history modes off.
		/// Automatic history is turned off in both cases. Font values are saved only when present.
		/// A failure while refreshing the view is ignored.
		/// </summary>
		private void SaveLimitedSettings(object sender, EventArgs e)
		{
			if (limManualRadio.Checked)
			{
				MySettingsProperty.Settings.manualHistory = true;
				MySettingsProperty.Settings.automaticHistory = false;
				MySettingsProperty.Settings.callHistoryTiming = "start";
				MySettingsProperty.Settings.callHistoryDirection = "outbound";
			}
			else
			{
				MySettingsProperty.Settings.manualHistory = false;
				MySettingsProperty.Settings.automaticHistory = false;
			}
			if (limFontNameCombo.SelectedItem != null)
			{
				MySettingsProperty.Settings.historyFontName = Conversions.ToString(limFontNameCombo.SelectedItem);
			}
			if (!string.IsNullOrEmpty(limFontSizeCombo.Text))
			{
				MySettingsProperty.Settings.historyFontSize = limFontSizeCombo.Text;
			}
			MySettingsProperty.Settings.softphoneMode = "other";
			MySettingsProperty.Settings.Save();
			Close();
			try
			{
				Module1.actapp.CurrentView.RefreshView();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Combo item that pairs the stored raw number with its formatted text. ToString returns
		/// the formatted text, which is what the combo displays.
		/// </summary>
		private class PhoneItem
		{
			public string Raw;

			public string Display;

			public override string ToString()
			{
				return Display;
			}
		}
	}
}
