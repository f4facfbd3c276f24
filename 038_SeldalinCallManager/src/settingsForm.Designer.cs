using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    public partial class settingsForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        internal RoundedButton okButton;
        internal RoundedButton closeButton;
        internal Panel Panel1;
        internal CheckBox goToContactCheckBox;
        internal CheckBox showCallWidgetCheckBox;
        internal CheckBox textHistoryCheckBox;
        internal RoundedButton connectButton;
        internal Label accountDetailsLabel;
        internal Label connectedLabel;
        internal Label titleLabel;
        internal Button closeXButton;
        internal Panel headerDivider;
        internal Panel bandLoggingPanel;
        internal Label bandLoggingLabel;
        internal Panel bandSettingsPanel;
        internal Label bandSettingsLabel;
        internal Panel bandPhonePanel;
        internal Label bandPhoneLabel;
        internal ComboBox phoneNumbersComboBox;
        internal Panel accountPanel;
        internal Label Label1;
        internal Label Label2;
        internal ComboBox defaultDeviceComboBox;
        internal ComboBox callTimingComboBox;
        internal ComboBox callDirectionComboBox;
        internal Label Label7;
        internal Label Label6;
        internal Panel GroupBox1;
        internal Panel callHistoryPanel;
        internal ComboBox textdirectionComboBox;
        internal ComboBox fontNameComboBox;
        internal ComboBox fontSizeDropDown;
        internal Label Label4;
        internal Panel GroupBox2;
        internal RadioButton noHistoryButton;
        internal RadioButton manualHistoryButton;
        internal RadioButton automaticHistoryButton;
        internal Panel autoHistoryPanel;
        internal CheckBox includeRecordingCheckBox;
        internal Label aiSummaryLabel;
        internal ComboBox aiSourceComboBox;
        internal CheckBox aiNotesCheckBox;
        internal Panel GroupBox3;
        internal Label userRecordsNoteLabel;
        internal Panel userRecordsNoteIcon;

        public settingsForm()
        {
            Load += settingsForm_Load;
            InitializeComponent();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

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

            okButton.Click += okButton_Click;
            closeButton.Click += closeButton_Click;
            Panel1.Paint += Panel1_Paint;
            goToContactCheckBox.CheckedChanged += goToContactCheckBox_CheckedChanged;
            textHistoryCheckBox.CheckedChanged += textHistoryCheckBox_CheckedChanged;
            connectButton.Click += connectButton_Click;
            closeXButton.Click += closeXButton_Click;
            bandPhoneLabel.Click += bandPhoneLabel_Click;
            defaultDeviceComboBox.DrawItem += defaultDeviceComboBox_DrawItem;
            GroupBox2.Paint += GroupBox2_Paint;
            manualHistoryButton.CheckedChanged += manualHistoryButton_CheckedChanged;
            automaticHistoryButton.CheckedChanged += automaticHistoryButton_CheckedChanged;
            includeRecordingCheckBox.CheckedChanged += includeRecordingCheckBox_CheckedChanged;
            aiSourceComboBox.SelectedIndexChanged += aiSourceComboBox_SelectedIndexChanged;
            aiNotesCheckBox.CheckedChanged += aiNotesCheckBox_CheckedChanged;
            GroupBox3.Paint += GroupBox3_Paint;
            userRecordsNoteIcon.Paint += userRecordsNoteIcon_Paint;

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
            //
            // okButton
            //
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
            //
            // closeButton
            //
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
            //
            // Panel1
            //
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
            //
            // GroupBox3
            //
            GroupBox3.Controls.Add(Label4);
            GroupBox3.Controls.Add(fontSizeDropDown);
            GroupBox3.Controls.Add(fontNameComboBox);
            GroupBox3.Location = new Point(24, 526);
            GroupBox3.Name = "GroupBox3";
            GroupBox3.Size = new Size(444, 36);
            GroupBox3.TabIndex = 26;
            GroupBox3.Text = "Settings";
            //
            // userRecordsNoteLabel
            //
            userRecordsNoteLabel.AutoSize = true;
            userRecordsNoteLabel.ForeColor = Color.FromArgb(109, 118, 126);
            userRecordsNoteLabel.Location = new Point(60, 572);
            userRecordsNoteLabel.Name = "userRecordsNoteLabel";
            userRecordsNoteLabel.Size = new Size(284, 15);
            userRecordsNoteLabel.TabIndex = 29;
            userRecordsNoteLabel.Text = "Some features are suppressed for user contact records";
            //
            // userRecordsNoteIcon
            //
            userRecordsNoteIcon.Location = new Point(40, 573);
            userRecordsNoteIcon.Name = "userRecordsNoteIcon";
            userRecordsNoteIcon.Size = new Size(14, 14);
            userRecordsNoteIcon.TabIndex = 30;
            //
            // Label4
            //
            Label4.AutoSize = true;
            Label4.Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Label4.Location = new Point(16, 11);
            Label4.Name = "Label4";
            Label4.Size = new Size(122, 15);
            Label4.TabIndex = 28;
            Label4.Text = "Write History notes in";
            //
            // fontSizeDropDown
            //
            fontSizeDropDown.FormattingEnabled = true;
            fontSizeDropDown.Items.AddRange(new object[] { "8", "9", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "21", "22" });
            fontSizeDropDown.DropDownStyle = ComboBoxStyle.DropDownList;
            fontSizeDropDown.FlatStyle = FlatStyle.System;
            fontSizeDropDown.Location = new Point(300, 8);
            fontSizeDropDown.Name = "fontSizeDropDown";
            fontSizeDropDown.Size = new Size(45, 23);
            fontSizeDropDown.TabIndex = 27;
            //
            // fontNameComboBox
            //
            fontNameComboBox.FormattingEnabled = true;
            fontNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            fontNameComboBox.FlatStyle = FlatStyle.System;
            fontNameComboBox.Location = new Point(144, 8);
            fontNameComboBox.Name = "fontNameComboBox";
            fontNameComboBox.Size = new Size(150, 23);
            fontNameComboBox.TabIndex = 26;
            //
            // GroupBox2
            //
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
            //
            // autoHistoryPanel
            //
            autoHistoryPanel.Controls.Add(includeRecordingCheckBox);
            autoHistoryPanel.Controls.Add(aiSummaryLabel);
            autoHistoryPanel.Controls.Add(aiSourceComboBox);
            autoHistoryPanel.Controls.Add(aiNotesCheckBox);
            autoHistoryPanel.Location = new Point(38, 40);
            autoHistoryPanel.Name = "autoHistoryPanel";
            autoHistoryPanel.Size = new Size(339, 54);
            autoHistoryPanel.TabIndex = 26;
            //
            // includeRecordingCheckBox
            //
            includeRecordingCheckBox.AutoSize = true;
            includeRecordingCheckBox.FlatStyle = FlatStyle.System;
            includeRecordingCheckBox.Location = new Point(4, 31);
            includeRecordingCheckBox.Name = "includeRecordingCheckBox";
            includeRecordingCheckBox.Size = new Size(200, 20);
            includeRecordingCheckBox.TabIndex = 30;
            includeRecordingCheckBox.Text = "Include the recording of the call";
            includeRecordingCheckBox.UseVisualStyleBackColor = true;
            //
            // aiSummaryLabel
            //
            aiSummaryLabel.AutoSize = true;
            aiSummaryLabel.Location = new Point(4, 7);
            aiSummaryLabel.Name = "aiSummaryLabel";
            aiSummaryLabel.Size = new Size(117, 15);
            aiSummaryLabel.TabIndex = 29;
            aiSummaryLabel.Text = "Include AI Summary:";
            //
            // aiSourceComboBox
            //
            aiSourceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            aiSourceComboBox.FormattingEnabled = true;
            aiSourceComboBox.FlatStyle = FlatStyle.System;
            aiSourceComboBox.Location = new Point(127, 3);
            aiSourceComboBox.Name = "aiSourceComboBox";
            aiSourceComboBox.Size = new Size(135, 23);
            aiSourceComboBox.TabIndex = 31;
            //
            // aiNotesCheckBox
            //
            aiNotesCheckBox.AutoSize = true;
            aiNotesCheckBox.FlatStyle = FlatStyle.System;
            aiNotesCheckBox.Location = new Point(4, 5);
            aiNotesCheckBox.Name = "aiNotesCheckBox";
            aiNotesCheckBox.Size = new Size(180, 20);
            aiNotesCheckBox.TabIndex = 32;
            aiNotesCheckBox.Text = "Include AI Notes summary";
            aiNotesCheckBox.UseVisualStyleBackColor = true;
            aiNotesCheckBox.Visible = false;
            //
            // noHistoryButton
            //
            noHistoryButton.AutoSize = true;
            noHistoryButton.FlatStyle = FlatStyle.System;
            noHistoryButton.Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            noHistoryButton.Location = new Point(16, 166);
            noHistoryButton.Name = "noHistoryButton";
            noHistoryButton.Size = new Size(220, 20);
            noHistoryButton.TabIndex = 2;
            noHistoryButton.Text = "Do not create History items for calls";
            noHistoryButton.UseVisualStyleBackColor = true;
            //
            // manualHistoryButton
            //
            manualHistoryButton.AutoSize = true;
            manualHistoryButton.FlatStyle = FlatStyle.System;
            manualHistoryButton.Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            manualHistoryButton.Location = new Point(16, 102);
            manualHistoryButton.Name = "manualHistoryButton";
            manualHistoryButton.Size = new Size(350, 20);
            manualHistoryButton.TabIndex = 1;
            manualHistoryButton.Text = "I would prefer to manually create a History item for each call";
            manualHistoryButton.UseVisualStyleBackColor = true;
            //
            // automaticHistoryButton
            //
            automaticHistoryButton.AutoSize = true;
            automaticHistoryButton.Checked = true;
            automaticHistoryButton.FlatStyle = FlatStyle.System;
            automaticHistoryButton.Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            automaticHistoryButton.Location = new Point(16, 14);
            automaticHistoryButton.Name = "automaticHistoryButton";
            automaticHistoryButton.Size = new Size(284, 20);
            automaticHistoryButton.TabIndex = 0;
            automaticHistoryButton.TabStop = true;
            automaticHistoryButton.Text = "Automatically create a History item for each call";
            automaticHistoryButton.UseVisualStyleBackColor = true;
            //
            // callHistoryPanel
            //
            callHistoryPanel.Controls.Add(callDirectionComboBox);
            callHistoryPanel.Controls.Add(Label7);
            callHistoryPanel.Controls.Add(callTimingComboBox);
            callHistoryPanel.Controls.Add(Label6);
            callHistoryPanel.Enabled = false;
            callHistoryPanel.Location = new Point(38, 128);
            callHistoryPanel.Name = "callHistoryPanel";
            callHistoryPanel.Size = new Size(343, 32);
            callHistoryPanel.TabIndex = 25;
            //
            // callDirectionComboBox
            //
            callDirectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            callDirectionComboBox.FormattingEnabled = true;
            callDirectionComboBox.Items.AddRange(new object[] { "inbound", "outbound", "inbound/outbound" });
            callDirectionComboBox.FlatStyle = FlatStyle.System;
            callDirectionComboBox.Location = new Point(180, 3);
            callDirectionComboBox.Name = "callDirectionComboBox";
            callDirectionComboBox.Size = new Size(141, 23);
            callDirectionComboBox.TabIndex = 24;
            //
            // Label7
            //
            Label7.AutoSize = true;
            Label7.Location = new Point(95, 7);
            Label7.Name = "Label7";
            Label7.Size = new Size(83, 15);
            Label7.TabIndex = 22;
            Label7.Text = "of a call that is";
            //
            // callTimingComboBox
            //
            callTimingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            callTimingComboBox.FormattingEnabled = true;
            callTimingComboBox.Items.AddRange(new object[] { "start", "end" });
            callTimingComboBox.FlatStyle = FlatStyle.System;
            callTimingComboBox.Location = new Point(44, 3);
            callTimingComboBox.Name = "callTimingComboBox";
            callTimingComboBox.Size = new Size(50, 23);
            callTimingComboBox.TabIndex = 20;
            //
            // Label6
            //
            Label6.AutoSize = true;
            Label6.Location = new Point(2, 7);
            Label6.Name = "Label6";
            Label6.Size = new Size(39, 15);
            Label6.TabIndex = 21;
            Label6.Text = "At the";
            //
            // showCallWidgetCheckBox
            //
            showCallWidgetCheckBox.AutoSize = true;
            showCallWidgetCheckBox.FlatStyle = FlatStyle.System;
            showCallWidgetCheckBox.Location = new Point(25, 214);
            showCallWidgetCheckBox.Name = "showCallWidgetCheckBox";
            showCallWidgetCheckBox.Size = new Size(151, 20);
            showCallWidgetCheckBox.TabIndex = 8;
            showCallWidgetCheckBox.Text = "Show call notifications";
            showCallWidgetCheckBox.UseVisualStyleBackColor = true;
            //
            // goToContactCheckBox
            //
            goToContactCheckBox.AutoSize = true;
            goToContactCheckBox.FlatStyle = FlatStyle.System;
            goToContactCheckBox.Location = new Point(179, 214);
            goToContactCheckBox.Name = "goToContactCheckBox";
            goToContactCheckBox.Size = new Size(247, 20);
            goToContactCheckBox.TabIndex = 9;
            goToContactCheckBox.Text = "Go to contact automatically during a call";
            goToContactCheckBox.UseVisualStyleBackColor = true;
            //
            // GroupBox1
            //
            GroupBox1.Controls.Add(textdirectionComboBox);
            GroupBox1.Controls.Add(textHistoryCheckBox);
            GroupBox1.Location = new Point(24, 488);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(444, 38);
            GroupBox1.TabIndex = 25;
            GroupBox1.Text = "Text History";
            //
            // textdirectionComboBox
            //
            textdirectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            textdirectionComboBox.Enabled = false;
            textdirectionComboBox.FormattingEnabled = true;
            textdirectionComboBox.Items.AddRange(new object[] { "sent", "received", "sent/received" });
            textdirectionComboBox.FlatStyle = FlatStyle.System;
            textdirectionComboBox.Location = new Point(280, 8);
            textdirectionComboBox.Name = "textdirectionComboBox";
            textdirectionComboBox.Size = new Size(114, 23);
            textdirectionComboBox.TabIndex = 25;
            //
            // textHistoryCheckBox
            //
            textHistoryCheckBox.AutoSize = true;
            textHistoryCheckBox.FlatStyle = FlatStyle.System;
            textHistoryCheckBox.Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            textHistoryCheckBox.Location = new Point(16, 10);
            textHistoryCheckBox.Name = "textHistoryCheckBox";
            textHistoryCheckBox.Size = new Size(271, 20);
            textHistoryCheckBox.TabIndex = 10;
            textHistoryCheckBox.Text = "Automatically record history for texts that are";
            textHistoryCheckBox.UseVisualStyleBackColor = true;
            //
            // connectButton
            //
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
            //
            // accountPanel
            //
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
            //
            // bandPhonePanel
            //
            bandPhonePanel.BackColor = Color.FromArgb(236, 236, 239);
            bandPhonePanel.Controls.Add(bandPhoneLabel);
            bandPhonePanel.Location = new Point(0, 68);
            bandPhonePanel.Name = "bandPhonePanel";
            bandPhonePanel.Size = new Size(492, 26);
            bandPhonePanel.TabIndex = 37;
            //
            // bandPhoneLabel
            //
            bandPhoneLabel.AutoSize = true;
            bandPhoneLabel.ForeColor = Color.FromArgb(42, 53, 61);
            bandPhoneLabel.Location = new Point(24, 6);
            bandPhoneLabel.Name = "bandPhoneLabel";
            bandPhoneLabel.Size = new Size(188, 15);
            bandPhoneLabel.TabIndex = 0;
            bandPhoneLabel.Text = "PHONE AND CONTACT SETTINGS";
            //
            // connectedLabel
            //
            connectedLabel.AutoSize = true;
            connectedLabel.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
            connectedLabel.ForeColor = Color.FromArgb(0, 136, 122);
            connectedLabel.Location = new Point(24, 8);
            connectedLabel.Name = "connectedLabel";
            connectedLabel.Size = new Size(73, 17);
            connectedLabel.TabIndex = 31;
            connectedLabel.Text = "Connected";
            //
            // Label2
            //
            Label2.AutoSize = true;
            Label2.Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Label2.Location = new Point(250, 104);
            Label2.Name = "Label2";
            Label2.Size = new Size(123, 15);
            Label2.TabIndex = 18;
            Label2.Text = "Choose default device";
            //
            // defaultDeviceComboBox
            //
            defaultDeviceComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            defaultDeviceComboBox.FormattingEnabled = true;
            defaultDeviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            defaultDeviceComboBox.FlatStyle = FlatStyle.System;
            defaultDeviceComboBox.Location = new Point(250, 125);
            defaultDeviceComboBox.Name = "defaultDeviceComboBox";
            defaultDeviceComboBox.Size = new Size(208, 23);
            defaultDeviceComboBox.TabIndex = 17;
            //
            // Label1
            //
            Label1.AutoSize = true;
            Label1.Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            Label1.Location = new Point(24, 104);
            Label1.Name = "Label1";
            Label1.Size = new Size(168, 15);
            Label1.TabIndex = 16;
            Label1.Text = "Choose default phone number";
            //
            // phoneNumbersComboBox
            //
            phoneNumbersComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            phoneNumbersComboBox.FormattingEnabled = true;
            phoneNumbersComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            phoneNumbersComboBox.FlatStyle = FlatStyle.System;
            phoneNumbersComboBox.Location = new Point(24, 125);
            phoneNumbersComboBox.Name = "phoneNumbersComboBox";
            phoneNumbersComboBox.Size = new Size(208, 23);
            phoneNumbersComboBox.TabIndex = 15;
            //
            // accountDetailsLabel
            //
            accountDetailsLabel.AutoSize = false;
            accountDetailsLabel.Location = new Point(24, 27);
            accountDetailsLabel.Name = "accountDetailsLabel";
            accountDetailsLabel.Size = new Size(280, 32);
            accountDetailsLabel.TabIndex = 14;
            accountDetailsLabel.Text = "Account:";
            //
            // titleLabel
            //
            titleLabel.AutoSize = true;
            titleLabel.Font = new Font("Segoe UI Semibold", 15.75f);
            titleLabel.ForeColor = Color.FromArgb(42, 53, 61);
            titleLabel.Location = new Point(22, 14);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new Size(205, 30);
            titleLabel.TabIndex = 32;
            titleLabel.Text = "RingCentral settings";
            //
            // closeXButton
            //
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
            //
            // headerDivider
            //
            headerDivider.BackColor = Color.FromArgb(217, 224, 229);
            headerDivider.Location = new Point(24, 52);
            headerDivider.Name = "headerDivider";
            headerDivider.Size = new Size(444, 1);
            headerDivider.TabIndex = 34;
            //
            // bandLoggingPanel
            //
            bandLoggingPanel.BackColor = Color.FromArgb(236, 236, 239);
            bandLoggingPanel.Controls.Add(bandLoggingLabel);
            bandLoggingPanel.Location = new Point(1, 242);
            bandLoggingPanel.Name = "bandLoggingPanel";
            bandLoggingPanel.Size = new Size(490, 26);
            bandLoggingPanel.TabIndex = 35;
            //
            // bandLoggingLabel
            //
            bandLoggingLabel.AutoSize = true;
            bandLoggingLabel.ForeColor = Color.FromArgb(42, 53, 61);
            bandLoggingLabel.Location = new Point(24, 6);
            bandLoggingLabel.Name = "bandLoggingLabel";
            bandLoggingLabel.Size = new Size(159, 15);
            bandLoggingLabel.TabIndex = 0;
            bandLoggingLabel.Text = "LOGGING CALLS AND TEXTS";
            //
            // bandSettingsPanel
            //
            bandSettingsPanel.BackColor = Color.FromArgb(236, 236, 239);
            bandSettingsPanel.Controls.Add(bandSettingsLabel);
            bandSettingsPanel.Visible = false;
            bandSettingsPanel.Location = new Point(1, 533);
            bandSettingsPanel.Name = "bandSettingsPanel";
            bandSettingsPanel.Size = new Size(490, 26);
            bandSettingsPanel.TabIndex = 36;
            //
            // bandSettingsLabel
            //
            bandSettingsLabel.AutoSize = true;
            bandSettingsLabel.ForeColor = Color.FromArgb(42, 53, 61);
            bandSettingsLabel.Location = new Point(24, 6);
            bandSettingsLabel.Name = "bandSettingsLabel";
            bandSettingsLabel.Size = new Size(131, 15);
            bandSettingsLabel.TabIndex = 0;
            bandSettingsLabel.Text = "ADDITIONAL SETTINGS";
            //
            // settingsForm
            //
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            ClientSize = new Size(492, 660);
            Controls.Add(closeButton);
            Controls.Add(okButton);
            Controls.Add(Panel1);
            Font = new Font("Segoe UI", 9f);
            FormBorderStyle = FormBorderStyle.None;
            Margin = new Padding(2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "settingsForm";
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

        private class PhoneItem
        {
            public string Raw, Display;
            public override string ToString() => Display;
        }
    }
}
