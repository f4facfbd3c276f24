/*
 * A Windows Forms dialog that works against the Act.Framework API. The constructor takes the
 * plugin's application and framework, then loads the users and activity types into sorted lists
 * and binds an empty four-column DataTable to the grid. It then fills the mode combo and switches
 * to user mode. The mode combo picks between users and activity types, and SetDisplayMode refills
 * the second combo from the matching list. The isUpdating flag lets code change the mode combo
 * without OnModeChanged reacting to its own change.
 */
using Act.Framework;
using Act.Framework.Users;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ColorCoordinator
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// The plugin that created this form; the constructor reads Application and Framework from
        /// it once.
        /// </summary>
        private readonly ActPlugin activityPlugin;

        private readonly Act.UI.ActApplication application;
        private readonly ActFramework framework;

        private Act.Framework.Activities.ActivityList activities;

        /// <summary>
        /// Sorted user names with duplicates removed; SetDisplayMode copies them into
        /// activityComboBox in user mode.
        /// </summary>
        private List<string> userNames;

        /// <summary>
        /// The first user loaded with a given name owns that key; later users with the same name
        /// are dropped from both dictionaries.
        /// </summary>
        private Dictionary<string, User> usersByName;
        private Dictionary<Guid, User> usersById;

        /// <summary>
        /// Null entries are filtered out, and the list is sorted by name ignoring case.
        /// </summary>
        private List<Act.Framework.Activities.ActivityType> activityTypes;

        /// <summary>
        /// Backs activityGrid; whether it has rows decides if a mode change needs confirmation.
        /// </summary>
        private DataTable dataTable;
        private Dictionary<string, int> activityIndexes;

        private Dictionary<Guid, int> indexById;

        /// <summary>
        /// The mode now shown; OnModeChanged compares the combo's new choice against it to skip
        /// no-op changes.
        /// </summary>
        private DisplayMode displayMode;

        /// <summary>
        /// True while code sets typeComboBox.SelectedIndex itself, so OnModeChanged returns at once
        /// instead of treating it as a user choice.
        /// </summary>
        private bool isUpdating;

        private int processedCount;

        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem contextMenuItem;
        private int lastSelectedIndex;

        private IContainer components;

        private Panel topPanel;
        private Panel bottomPanel;
        private Button closeButton;
        private DateTimePicker datePicker;
        private Label titleLabel;
        private Button findButton;
        private Label nameLabel;
        private Label statusLabel;
        private Label noticeLabel;
        private Label headingLabel;
        private Label sortLabel;
        private TextBox nameTextBox;
        private Button pickColorButton;
        private DataGridView activityGrid;
        private Button saveDefaultsButton;
        private Panel gridPanel;
        private Label captionLabel;
        private PictureBox logoBox;
        private Button updateColorsButton;
        private Button updateColorsHelpButton;
        private Button updateScheduledForHelpButton;
        private TextBox descriptionTextBox;
        private ComboBox typeComboBox;
        private Label typeLabel;
        private ComboBox activityComboBox;
        private Label activityLabel;
        private Button applyButton;
        private Button updateScheduledForButton;
        private Label messageLabel;
        private Label durationLabel;
        private Button saveDefaultsHelpButton;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public FormMain(ActPlugin actPlugin)
        {
            // -1 is set before InitializeComponent, so the field holds it even if control events
            // fire during setup.
            lastSelectedIndex = -1;

            SuspendLayout();
            InitializeComponent();
            ResumeLayout();

            activityPlugin = actPlugin;
            application = actPlugin.Application;
            framework = actPlugin.Framework;

            datePicker.Value = DateTime.Now;

            // The order matters: SetDisplayMode, reached through RefreshTypeComboBox, reads
            // userNames, activityTypes and dataTable, so the three loaders must run first.
            ApplyLayout();
            LoadUsers();
            LoadActivityTypes();
            BindActivityGrid();
            RefreshTypeComboBox();
            InitializeControls();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyLayout()
        {
            Screen screen = Screen.FromControl(this);

            // If no screen is found, the designer layout is kept.
            if (screen == null)
                return;

            Rectangle workingArea = screen.WorkingArea;

            // Only screens with a working area under 700 pixels high get the compact layout. For
            // example, a height of 680 shrinks the form to 548x520 and moves the controls up,
            // while 768 leaves everything as designed.
            if (workingArea.Height >= 700)
                return;

            Size = new Size(548, 520);

            findButton.Location = new Point(280, 79);
            nameLabel.Location = new Point(69, 111);
            statusLabel.Location = new Point(158, 111);

            bottomPanel.Height = 94;
            gridPanel.Height = 290;

            headingLabel.Location = new Point(34, 6);
            typeLabel.Location = new Point(69, 31);
            typeComboBox.Location = new Point(159, 28);
            activityLabel.Location = new Point(69, 58);
            activityComboBox.Location = new Point(159, 55);
            sortLabel.Location = new Point(69, 85);
            nameTextBox.Location = new Point(159, 82);
            pickColorButton.Location = new Point(262, 75);
            durationLabel.Location = new Point(69, 112);
            descriptionTextBox.Location = new Point(159, 109);
            applyButton.Location = new Point(159, 135);
            messageLabel.Location = new Point(34, 166);
            activityGrid.Location = new Point(37, 182);

            activityGrid.Size = new Size(477, 96);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        private void LoadUsers()
        {
            userNames = new List<string>();
            usersByName = new Dictionary<string, User>();
            usersById = new Dictionary<Guid, User>();

            // The result is cast straight to User[], so a non-array result would throw here.
            var users = (User[])framework.Users.GetAllUsers();

            for (int index = 0; index < users.Length; index++)
            {
                var user = users[index];

                // Duplicate names are skipped entirely, so a second user with an already-seen name
                // is also left out of usersById even if its ID is new.
                if (usersByName.ContainsKey(user.Name))
                    continue;

                userNames.Add(user.Name);
                usersByName.Add(user.Name, user);

                if (false == usersById.ContainsKey(user.ID))
                {
                    usersById.Add(user.ID, user);
                }
            }

            // Sorting after the loop orders the list for the combo box; the dictionaries are not
            // affected.
            userNames.Sort();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadActivityTypes()
        {
            activityTypes = new List<Act.Framework.Activities.ActivityType>();

            var types = (Act.Framework.Activities.ActivityType[])framework.Activities.GetActivityTypes();

            // A null result leaves the list empty; in activity-type mode SetDisplayMode then
            // disables activityComboBox.
            if (null == types)
                return;

            for (int index = 0; index < types.Length; index++)
            {
                var activityType = types[index];

                if (activityType is null)
                    continue;

                activityTypes.Add(activityType);
            }

            activityTypes.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BindActivityGrid()
        {
            dataTable = new DataTable();

            dataTable.Columns.Add("");
            dataTable.Columns.Add("Duration");
            dataTable.Columns.Add("");
            dataTable.Columns.Add("");

            // Marks the freshly built table as unchanged before it is bound to the grid.
            dataTable.AcceptChanges();

            activityGrid.DataSource = dataTable;

            ConfigureGridColumns();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshTypeComboBox()
        {
            // Setting SelectedIndex below would otherwise go through OnModeChanged, which returns
            // early while this flag is set.
            isUpdating = true;

            typeComboBox.Items.Clear();
            typeComboBox.Items.Add("");
            typeComboBox.Items.Add("");

            typeComboBox.SelectedIndex = 0;

            isUpdating = false;

            // Called directly because the flag suppressed the event that would normally switch the
            // mode.
            SetDisplayMode(DisplayMode.Users);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnModeChanged(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // Index 1 means activity types; any other index, including -1, means users.
            var mode = typeComboBox.SelectedIndex == 1 ? DisplayMode.ActivityTypes : DisplayMode.Users;

            if (mode == displayMode)
                return;

            // Switching modes asks for confirmation only when the grid holds rows. Yes clears
            // them, and No restores the previous selection and keeps the current mode.
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                if (MessageBox.Show("", Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    dataTable.Rows.Clear();
                }
                else
                {
                    isUpdating = true;
                    // The flag is raised so that putting the old index back does not re-enter this
                    // handler.
                    typeComboBox.SelectedIndex = displayMode != DisplayMode.Users ? 1 : 0;
                    isUpdating = false;
                    return;
                }
            }

            SetDisplayMode(mode);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetDisplayMode(DisplayMode mode)
        {
            // Every mode switch empties the combo and both text boxes and re-enables the controls
            // before refilling them.
            displayMode = mode;

            activityComboBox.Items.Clear();
            activityComboBox.Enabled = true;
            pickColorButton.Enabled = true;

            nameTextBox.Text = string.Empty;
            descriptionTextBox.Text = string.Empty;

            if (mode == DisplayMode.Users)
            {
                activityLabel.Text = "";
                messageLabel.Text = "";
                applyButton.Text = "";

                activityComboBox.Items.AddRange(userNames.ToArray());
            }
            else
            {
                activityLabel.Text = "";
                messageLabel.Text = "";
                applyButton.Text = "";

                foreach (var activityType in activityTypes)
                {
                    // The items are ActivityType objects rather than strings, so the combo shows
                    // each one's ToString text.
                    activityComboBox.Items.Add(activityType);
                }
            }

            // The first entry is selected when there is one; an empty list disables the combo so
            // nothing can be picked.
            if (activityComboBox.Items.Count > 0)
                activityComboBox.SelectedIndex = 0;
            else
                activityComboBox.Enabled = false;

            ConfigureGridColumns();

            // RebuildColorRows runs only when user mode is entered with an empty table. Every
            // other case, including activity-type mode, only refreshes the button states.
            if (mode == DisplayMode.Users && dataTable != null && dataTable.Rows.Count == 0)
                RebuildColorRows();
            else
                UpdateButtonStates();
        }
    }
}
