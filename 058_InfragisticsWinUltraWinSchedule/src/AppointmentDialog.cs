/*
 * Shows one calendar appointment in an editable form and writes the user's changes back to the
 * owning UltraCalendarInfo. The constructor fills the controls from the appointment. For an
 * appointment that already exists, it also subscribes to change events from that appointment and
 * from the Appointments collection, so outside edits can reload the form or re-run the conflict
 * check. The date pickers and time combo boxes are kept in step through appointmentDuration, and
 * every edit sets contentsChanged. CheckForConflicts shows or hides a warning panel and moves the
 * main panel to fit. SaveItem fills a working copy, lets ValidateAppointment handlers decide
 * whether to save and close, and then either copies the values into the edited appointment or adds
 * the copy as a new one; Closing asks about unsaved edits and unsubscribes.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Runtime.Serialization;
using System.Globalization;
using Microsoft.Win32;
using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;


namespace Infragistics.Win.UltraWinSchedule
{


	/// <summary>
	/// Dialog for editing appointments.
	/// </summary>
	public class AppointmentDialog : Form
	{
		/// <summary>
		/// Owns the components created with it, such as the toolbar ImageList; Dispose disposes it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The appointment being edited. It is null while the dialog holds a new, unsaved
		/// appointment, and SaveItem sets it once the new appointment is added to the calendar.
		/// </summary>
		private Appointment appointment;
		/// <summary>
		/// Supplies the Appointments collection for the combo lists and the conflict scan, and
		/// raises the validate and after-close events this dialog fires.
		/// </summary>
		private UltraCalendarInfo owningCalendarInfo;

		private System.Windows.Forms.PictureBox picPastAppointment;
		private System.Windows.Forms.Label lblStartTime;
		private System.Windows.Forms.ComboBox cboReminderTime;
		private System.Windows.Forms.ComboBox cboEndTime;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.CheckBox chkReminder;
		private System.Windows.Forms.ComboBox cboStartTime;
		private System.Windows.Forms.CheckBox chkAllDayEvent;
		private System.Windows.Forms.ComboBox cboLocation;
		private System.Windows.Forms.Label lblEndTime;
		private System.Windows.Forms.DateTimePicker dtpStartTime;
		private System.Windows.Forms.DateTimePicker dtpEndTime;
		private System.Windows.Forms.Label lblSubject;
		private System.Windows.Forms.PictureBox picReminder;
		private System.Windows.Forms.TextBox txtSubject;
		/// <summary>
		/// Shown only while a warning is active; ShowAndRepositionWarning moves pnlStandard below
		/// it or up into its place.
		/// </summary>
		private System.Windows.Forms.Panel pnlWarning;
		private System.Windows.Forms.Label lblWarning;
		private System.Windows.Forms.Panel pnlStandard;
		/// <summary>
		/// Created once by the SubObjectDisposedEventHandler property, so every += and -= uses the
		/// same delegate instance.
		/// </summary>
		private SubObjectDisposedEventHandler subObjectDisposedEventHandler;
		/// <summary>
		/// Pixel gap used by ShowAndRepositionWarning between the warning panel, the main panel and
		/// the bottom of the client area.
		/// </summary>
		private const int panelBuffer = 4;
		/// <summary>
		/// End minus start of the times being edited. UpdateStartTimeInfo adds it to a new start to
		/// move the end, and UpdateEndTimeInfo recomputes it when the end changes.
		/// </summary>
		private System.TimeSpan appointmentDuration;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miDelete;
		private System.Windows.Forms.MenuItem miClose;
		private System.Windows.Forms.MenuItem miFile;
		private System.Windows.Forms.MenuItem miSave;
		private System.Windows.Forms.ImageList ilToolbar;
		private System.Windows.Forms.ColorDialog colorDialogBarColor;
		private System.Windows.Forms.PictureBox picBarColor;
		private System.Windows.Forms.Button btnShowColorDialog;
		private System.Windows.Forms.Label lblBarColor;
		/// <summary>
		/// Set by nearly every edit handler and cleared after a load or a save; Closing and
		/// DeleteAppointment read it to decide whether to prompt.
		/// </summary>
		private bool contentsChanged;
		private System.Windows.Forms.ToolBarButton toolBarButtonSaveandClose;
		private System.Windows.Forms.ToolBarButton toolBarButtonDelete;
		private System.Windows.Forms.ToolBar toolbarMain;
		private System.Windows.Forms.TabControl tabAppointmentInfo;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.TabPage tabPageDescription;
		private System.Windows.Forms.TabPage tabPageAction;
		private System.Windows.Forms.CheckBox chkActionEnabled;
		private System.Windows.Forms.ComboBox cboActionCommand;
		private System.Windows.Forms.Label lblActionCommand;
		private System.Windows.Forms.Button btnLoadFileName;
		private System.Windows.Forms.TextBox txtActionParameters;
		private System.Windows.Forms.Label lblActionParameters;
		private System.Windows.Forms.OpenFileDialog openFileDialogAction;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private System.Windows.Forms.ToolBarButton toolBarButtonRefresh;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.MenuItem miEdit;
		private System.Windows.Forms.MenuItem miEditUndo;
		private System.Windows.Forms.MenuItem miEditCut;
		private System.Windows.Forms.MenuItem miEditCopy;
		private System.Windows.Forms.MenuItem miEditPaste;
		private System.Windows.Forms.ContextMenu contextMenuEdit;
		private System.Windows.Forms.MenuItem miFileSep;
		private System.Windows.Forms.MenuItem miEditSep;
		private System.Windows.Forms.MenuItem miContextEditUndo;
		private System.Windows.Forms.MenuItem miContextEditSep;
		private System.Windows.Forms.MenuItem miContextEditCut;
		private System.Windows.Forms.MenuItem miContextEditCopy;
		private System.Windows.Forms.MenuItem miContextEditPaste;
		/// <summary>
		/// Set when the appointment is deleted here or disposed elsewhere; it stops the save prompt
		/// in Closing and the delayed conflict check.
		/// </summary>
		private bool deleted;
		/// <summary>
		/// Cleared when configuring the open-file dialog throws, after which the browse button does
		/// nothing.
		/// </summary>
		private bool canDisplayFileOpenDialog = true;

		/// <summary>
		/// The warning currently shown in the strip above the editing panel.
		/// </summary>
		private enum WarningType
		{
			None,
			PastAppointment,
			AppoinmentConflict,
			/// <summary>
			/// Starting state, so that the first Warn call, even with None, differs from it and
			/// runs the panel layout.
			/// </summary>
			Uninitialized,
			AdjacentAppointment,
		}

		private WarningType currentWarningState = WarningType.Uninitialized;
		/// <summary>
		/// True while either date picker's calendar is dropped down; the ValueChanged handlers then
		/// wait for CloseUp before moving the end time or re-checking conflicts.
		/// </summary>
		private bool isDTPDropped = false;

		/// <summary>
		/// Creates a new AppointmentDialog
		/// </summary>
		/// <param name="owningCalendarInfo"></param>
		/// <param name="appointment"></param>
		/// <param name="isExistingAppointment"></param>
		public AppointmentDialog(UltraCalendarInfo owningCalendarInfo, Appointment appointment, bool isExistingAppointment)
		{

			// Both the calendar info and the appointment are required, including for a new
			// appointment, because the controls are filled from it.
			if (owningCalendarInfo == null || appointment == null)
			{
				throw new System.ArgumentNullException();
			}

			// Must run first, since every control used below is created there.
			InitializeComponent();

			// The shared edit context menu refreshes its item states each time it opens, like the
			// Edit menu.
			this.contextMenuEdit.Popup += new EventHandler(this.miContextEdit_Popup);

			// Replaces the designer's fixed date format with one built from the current culture's
			// short date pattern.
			this.FormatDateTimeControls();

			// The locale-change hook is only installed when the UIPermission demand succeeds; any
			// exception is traced and construction goes on without it.
			try
			{
				UIPermission perm = new UIPermission(UIPermissionWindow.AllWindows );
				perm.Demand(); 
				
				this.InitUserPreferenceChanged();
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex, TraceCategory.Scheduling, TraceLevel.Info);
			}

			// Kept before the fill below, because InitializeCombos and CheckForConflicts read the
			// calendar's Appointments.
			this.owningCalendarInfo = owningCalendarInfo;

			// Set the appointment just to set up our combos.
			this.appointment = appointment;

			// If this is a new item, do not listen to events from our new appointment.

			if ( isExistingAppointment )
			{
				((SubObjectBase)this.owningCalendarInfo.Appointments).SubObjectPropChanged += SubObjectPropChangeHandler;
				// Only existing appointments are watched; a new one is subscribed by SaveItem
				// after it is added to the calendar.
				appointment.SubObjectDisposed += SubObjectDisposedEventHandler;
				appointment.SubObjectPropChanged += SubObjectPropChangeHandler;
			}

			// Configured before the fill so that canDisplayFileOpenDialog is settled early.
			InitializeFileOpenDialog();

			// Runs while this.appointment is set even for a new appointment, so the controls show
			// its values and CheckForConflicts skips it in the scan.
			InitializeFromAppointment();

			// Replaces the designer's default texts on menus, labels, tabs and buttons with
			// strings looked up by key.
			InitializeLocalizableDialogStrings();

			if (!isExistingAppointment)
			{
				// Back to null, so SaveItem builds and adds a fresh Appointment instead of copying
				// into the one passed in.
				this.appointment = null;
			}

			// Button 2 is Refresh; it stays disabled until the user declines a reload in
			// OnSubObjectPropChanged.
			this.toolbarMain.Buttons[2].Enabled = false;

			// disable certain edit features if not in the main STA
			if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
			{
				// Clipboard calls need a single-threaded apartment, so outside an STA thread the
				// cut, copy and paste items and their separator are hidden in both menus.
				this.miEditCopy.Visible = false;
				this.miEditCut.Visible = false;
				this.miEditPaste.Visible = false;
				this.miEditSep2.Visible = false;

				this.miContextEditCopy.Visible = false;
				this.miContextEditCut.Visible = false;
				this.miContextEditPaste.Visible = false;
				this.miContextEditSep2.Visible = false;
			}
			
		}

		#region InitializeLocalizableDialogStrings
		/// <summary>
		/// Sets every user-visible menu, label, tab and toolbar text from strings looked up by key;
		/// the form caption is set here too.
		/// </summary>
		private void InitializeLocalizableDialogStrings()
		{
			//Localizable Dialog Values
			miContextEditUndo.Text = SR.GetString("LDR_AppointmentDialog_Undo");
			miEditUndo.Text = SR.GetString("LDR_AppointmentDialog_Undo");
			miContextEditCut.Text = SR.GetString("LDR_AppointmentDialog_Cut");
			miEditCut.Text = SR.GetString("LDR_AppointmentDialog_Cut");
			miContextEditCopy.Text = SR.GetString("LDR_AppointmentDialog_Copy");
			miEditCopy.Text = SR.GetString("LDR_AppointmentDialog_Copy");
			miContextEditPaste.Text = SR.GetString("LDR_AppointmentDialog_Paste");
			miEditPaste.Text = SR.GetString("LDR_AppointmentDialog_Paste");
			miDelete.Text = SR.GetString("LDR_AppointmentDialog_Delete");
			toolBarButtonDelete.Text = SR.GetString("LDR_AppointmentDialog_Delete");
			dtpStartTime.CustomFormat = SR.GetString("LDR_AppointmentDialog_Custom");
			dtpEndTime.CustomFormat = SR.GetString("LDR_AppointmentDialog_Custom");
			lblEndTime.Text = SR.GetString("LDR_AppointmentDialog_EndTime");
			lblActionCommand.Text = SR.GetString("LDR_AppointmentDialog_Program");
			miSave.Text = SR.GetString("LDR_AppointmentDialog_Save");
			miFile.Text = SR.GetString("LDR_AppointmentDialog_File");
			miClose.Text = SR.GetString("LDR_AppointmentDialog_Close");
			tabPageDescription.Text = SR.GetString("LDR_AppointmentDialog_Description");
			tabPageAction.Text = SR.GetString("LDR_AppointmentDialog_Action");
			lblActionParameters.Text = SR.GetString("LDR_AppointmentDialog_Parameters");
			chkActionEnabled.Text = SR.GetString("LDR_AppointmentDialog_ActionEnabled");
			lblStartTime.Text = SR.GetString("LDR_AppointmentDialog_StartTime");
			toolBarButtonRefresh.Text = SR.GetString("LDR_AppointmentDialog_Refresh");
			miEdit.Text = SR.GetString("LDR_AppointmentDialog_Edit");
			toolBarButtonSaveandClose.Text = SR.GetString("LDR_AppointmentDialog_SaveAndClose");
			chkReminder.Text = SR.GetString("LDR_AppointmentDialog_Reminder");
			lblLocation.Text = SR.GetString("LDR_AppointmentDialog_Location");
			chkAllDayEvent.Text = SR.GetString("LDR_AppointmentDialog_AllDayEvent");
			lblBarColor.Text = SR.GetString("LDR_AppointmentDialog_BarColor");
			lblSubject.Text = SR.GetString("LDR_AppointmentDialog_Subject");
			this.Text = SR.GetString("LDR_AppointmentDialog_Appointment");
			this.miContextEditSelectAll.Text = SR.GetString("LDR_AppointmentDialog_SelectAll");
			this.miEditSelectAll.Text = SR.GetString("LDR_AppointmentDialog_SelectAll");
		}
		#endregion InitializeLocalizableDialogStrings

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup only runs when disposing is true; a finalizer call goes straight to
			// the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				try
				{
					// Unhooks the static SystemEvents.UserPreferenceChanged handler, which
					// otherwise keeps a reference to this form. A failure is traced rather than
					// allowed to stop disposal.
					this.DisposeUserPrefChanged();
				}
				catch(Exception ex)
				{
					Trace.WriteLine(ex, TraceCategory.Scheduling, TraceLevel.Info);
				}
			}
			base.Dispose( disposing );
		}

		#region InitializeComponent
		/// <summary>
		/// Creates and lays out every control and menu item, and wires the events to the handlers
		/// in this class, including the shared ControlTextChanged and OnButtonDown handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AppointmentDialog));
			this.cboActionCommand = new System.Windows.Forms.ComboBox();
			this.contextMenuEdit = new System.Windows.Forms.ContextMenu();
			this.miContextEditUndo = new System.Windows.Forms.MenuItem();
			this.miContextEditSep = new System.Windows.Forms.MenuItem();
			this.miContextEditCut = new System.Windows.Forms.MenuItem();
			this.miContextEditCopy = new System.Windows.Forms.MenuItem();
			this.miContextEditPaste = new System.Windows.Forms.MenuItem();
			this.miContextEditSep2 = new System.Windows.Forms.MenuItem();
			this.miContextEditSelectAll = new System.Windows.Forms.MenuItem();
			this.ilToolbar = new System.Windows.Forms.ImageList(this.components);
			this.colorDialogBarColor = new System.Windows.Forms.ColorDialog();
			this.btnShowColorDialog = new System.Windows.Forms.Button();
			this.lblEndTime = new System.Windows.Forms.Label();
			this.pnlWarning = new System.Windows.Forms.Panel();
			this.picPastAppointment = new System.Windows.Forms.PictureBox();
			this.lblWarning = new System.Windows.Forms.Label();
			this.picReminder = new System.Windows.Forms.PictureBox();
			this.lblActionCommand = new System.Windows.Forms.Label();
			this.miSave = new System.Windows.Forms.MenuItem();
			this.picBarColor = new System.Windows.Forms.PictureBox();
			this.cboEndTime = new System.Windows.Forms.ComboBox();
			this.miEditSep = new System.Windows.Forms.MenuItem();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.miFile = new System.Windows.Forms.MenuItem();
			this.miDelete = new System.Windows.Forms.MenuItem();
			this.miFileSep = new System.Windows.Forms.MenuItem();
			this.miClose = new System.Windows.Forms.MenuItem();
			this.txtSubject = new System.Windows.Forms.TextBox();
			this.openFileDialogAction = new System.Windows.Forms.OpenFileDialog();
			this.tabAppointmentInfo = new System.Windows.Forms.TabControl();
			this.tabPageDescription = new System.Windows.Forms.TabPage();
			this.tabPageAction = new System.Windows.Forms.TabPage();
			this.lblActionParameters = new System.Windows.Forms.Label();
			this.txtActionParameters = new System.Windows.Forms.TextBox();
			this.btnLoadFileName = new System.Windows.Forms.Button();
			this.chkActionEnabled = new System.Windows.Forms.CheckBox();
			this.lblStartTime = new System.Windows.Forms.Label();
			this.toolBarButtonRefresh = new System.Windows.Forms.ToolBarButton();
			this.miEditCut = new System.Windows.Forms.MenuItem();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miEdit = new System.Windows.Forms.MenuItem();
			this.miEditUndo = new System.Windows.Forms.MenuItem();
			this.miEditCopy = new System.Windows.Forms.MenuItem();
			this.miEditPaste = new System.Windows.Forms.MenuItem();
			this.miEditSep2 = new System.Windows.Forms.MenuItem();
			this.miEditSelectAll = new System.Windows.Forms.MenuItem();
			this.toolbarMain = new System.Windows.Forms.ToolBar();
			this.toolBarButtonSaveandClose = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonDelete = new System.Windows.Forms.ToolBarButton();
			this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
			this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
			this.cboStartTime = new System.Windows.Forms.ComboBox();
			this.chkReminder = new System.Windows.Forms.CheckBox();
			this.cboReminderTime = new System.Windows.Forms.ComboBox();
			this.lblLocation = new System.Windows.Forms.Label();
			this.chkAllDayEvent = new System.Windows.Forms.CheckBox();
			this.pnlStandard = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblBarColor = new System.Windows.Forms.Label();
			this.cboLocation = new System.Windows.Forms.ComboBox();
			this.lblSubject = new System.Windows.Forms.Label();
			this.pnlWarning.SuspendLayout();
			this.tabAppointmentInfo.SuspendLayout();
			this.tabPageDescription.SuspendLayout();
			this.tabPageAction.SuspendLayout();
			this.pnlStandard.SuspendLayout();
			this.SuspendLayout();
			// 
			// cboActionCommand
			// 
			this.cboActionCommand.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cboActionCommand.ContextMenu = this.contextMenuEdit;
			this.cboActionCommand.DropDownWidth = 432;
			this.cboActionCommand.ItemHeight = 13;
			this.cboActionCommand.Location = new System.Drawing.Point(108, 36);
			this.cboActionCommand.Name = "cboActionCommand";
			this.cboActionCommand.Size = new System.Drawing.Size(428, 20);
			this.cboActionCommand.TabIndex = 1;
			this.cboActionCommand.Text = "cboActionCommand";
			this.cboActionCommand.MouseDown += new MouseEventHandler(this.OnButtonDown);
			this.cboActionCommand.TextChanged += new System.EventHandler(this.ControlTextChanged);
			// 
			// contextMenuEdit
			// 
			this.contextMenuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.miContextEditUndo,
																							this.miContextEditSep,
																							this.miContextEditCut,
																							this.miContextEditCopy,
																							this.miContextEditPaste,
																							this.miContextEditSep2,
																							this.miContextEditSelectAll});
			this.contextMenuEdit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			// 
			// miContextEditUndo
			// 
			this.miContextEditUndo.Index = 0;
			this.miContextEditUndo.Text = "&Undo";
			this.miContextEditUndo.Click += new System.EventHandler(this.miEditUndo_Click);
			// 
			// miContextEditSep
			// 
			this.miContextEditSep.Index = 1;
			this.miContextEditSep.Text = "-";
			// 
			// miContextEditCut
			// 
			this.miContextEditCut.Index = 2;
			this.miContextEditCut.Text = "C&ut";
			this.miContextEditCut.Click += new System.EventHandler(this.miEditCut_Click);
			// 
			// miContextEditCopy
			// 
			this.miContextEditCopy.Index = 3;
			this.miContextEditCopy.Text = "&Copy";
			this.miContextEditCopy.Click += new System.EventHandler(this.miEditCopy_Click);
			// 
			// miContextEditPaste
			// 
			this.miContextEditPaste.Index = 4;
			this.miContextEditPaste.Text = "&Paste";
			this.miContextEditPaste.Click += new System.EventHandler(this.miEditPaste_Click);
			// 
			// miContextEditSep2
			// 
			this.miContextEditSep2.Index = 5;
			this.miContextEditSep2.Text = "-";
			// 
			// miContextEditSelectAll
			// 
			this.miContextEditSelectAll.Index = 6;
			this.miContextEditSelectAll.Text = "Select &All";
			this.miContextEditSelectAll.Click += new System.EventHandler(this.miContextEditSelectAll_Click);
			// 
			// ilToolbar
			// 
			this.ilToolbar.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ilToolbar.ImageSize = new System.Drawing.Size(16, 16);
			this.ilToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilToolbar.ImageStream")));
			this.ilToolbar.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// btnShowColorDialog
			// 
			this.btnShowColorDialog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnShowColorDialog.Location = new System.Drawing.Point(416, 112);
			this.btnShowColorDialog.Name = "btnShowColorDialog";
			this.btnShowColorDialog.Size = new System.Drawing.Size(24, 16);
			this.btnShowColorDialog.TabIndex = 15;
			this.btnShowColorDialog.Text = "...";
			this.btnShowColorDialog.Click += new System.EventHandler(this.btnShowColorDialog_Click);
			// 
			// lblEndTime
			// 
			this.lblEndTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblEndTime.Location = new System.Drawing.Point(48, 84);
			this.lblEndTime.Name = "lblEndTime";
			this.lblEndTime.Size = new System.Drawing.Size(96, 16);
			this.lblEndTime.TabIndex = 5;
			this.lblEndTime.Text = "End Ti&me:";
			// 
			// pnlWarning
			// 
			this.pnlWarning.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.pnlWarning.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.pnlWarning.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.picPastAppointment,
																					 this.lblWarning});
			this.pnlWarning.Location = new System.Drawing.Point(4, 32);
			this.pnlWarning.Name = "pnlWarning";
			this.pnlWarning.Size = new System.Drawing.Size(584, 20);
			this.pnlWarning.TabIndex = 14;
			// 
			// picPastAppointment
			// 
			this.picPastAppointment.BackColor = System.Drawing.Color.Transparent;
			this.picPastAppointment.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("picPastAppointment.BackgroundImage")));
			this.picPastAppointment.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.picPastAppointment.Location = new System.Drawing.Point(4, 1);
			this.picPastAppointment.Name = "picPastAppointment";
			this.picPastAppointment.Size = new System.Drawing.Size(16, 16);
			this.picPastAppointment.TabIndex = 1;
			this.picPastAppointment.TabStop = false;
			// 
			// lblWarning
			// 
			this.lblWarning.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblWarning.Location = new System.Drawing.Point(28, 4);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Size = new System.Drawing.Size(552, 14);
			this.lblWarning.TabIndex = 0;
			this.lblWarning.Text = "lblWarning";
			// 
			// picReminder
			// 
			this.picReminder.Image = ((System.Drawing.Bitmap)(resources.GetObject("picReminder.Image")));
			this.picReminder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.picReminder.Location = new System.Drawing.Point(4, 112);
			this.picReminder.Name = "picReminder";
			this.picReminder.Size = new System.Drawing.Size(16, 16);
			this.picReminder.TabIndex = 9;
			this.picReminder.TabStop = false;
			// 
			// lblActionCommand
			// 
			this.lblActionCommand.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblActionCommand.Location = new System.Drawing.Point(12, 40);
			this.lblActionCommand.Name = "lblActionCommand";
			this.lblActionCommand.Size = new System.Drawing.Size(92, 16);
			this.lblActionCommand.TabIndex = 2;
			this.lblActionCommand.Text = "Program:";
			// 
			// miSave
			// 
			this.miSave.Index = 0;
			this.miSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.miSave.Text = "&Save";
			this.miSave.Click += new System.EventHandler(this.miSave_Click);
			// 
			// picBarColor
			// 
			this.picBarColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picBarColor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.picBarColor.Location = new System.Drawing.Point(376, 112);
			this.picBarColor.Name = "picBarColor";
			this.picBarColor.Size = new System.Drawing.Size(40, 16);
			this.picBarColor.TabIndex = 14;
			this.picBarColor.TabStop = false;
			// 
			// cboEndTime
			// 
			this.cboEndTime.ContextMenu = this.contextMenuEdit;
			this.cboEndTime.DropDownWidth = 120;
			this.cboEndTime.ItemHeight = 13;
			this.cboEndTime.Location = new System.Drawing.Point(312, 80);
			this.cboEndTime.Name = "cboEndTime";
			this.cboEndTime.Size = new System.Drawing.Size(120, 21);
			this.cboEndTime.TabIndex = 8;
			this.cboEndTime.Text = "cboEndTime";
			this.cboEndTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboEndTime_KeyDown);
			this.cboEndTime.MouseDown += new MouseEventHandler(this.OnButtonDown);
			this.cboEndTime.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.cboEndTime.SelectedValueChanged += new System.EventHandler(this.cboEndTime_SelectedValueChanged);
			this.cboEndTime.Leave += new System.EventHandler(this.cboEndTime_Leave);
			this.cboEndTime.SelectionChangeCommitted += new System.EventHandler(this.cboEndTime_SelectionChangeCommitted);
			// 
			// miEditSep
			// 
			this.miEditSep.Index = 1;
			this.miEditSep.Text = "-";
			// 
			// txtDescription
			// 
			this.txtDescription.AcceptsReturn = true;
			this.txtDescription.AcceptsTab = true;
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDescription.ContextMenu = this.contextMenuEdit;
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(572, 186);
			this.txtDescription.TabIndex = 13;
			this.txtDescription.Text = "txtDescription";
			this.txtDescription.MouseDown += new MouseEventHandler(this.OnButtonDown);
			this.txtDescription.TextChanged += new System.EventHandler(this.ControlTextChanged);
			// 
			// miFile
			// 
			this.miFile.Index = 0;
			this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.miSave,
																				   this.miDelete,
																				   this.miFileSep,
																				   this.miClose});
			this.miFile.Text = "&File";
			// 
			// miDelete
			// 
			this.miDelete.Index = 1;
			this.miDelete.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.miDelete.Text = "&Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miFileSep
			// 
			this.miFileSep.Index = 2;
			this.miFileSep.Text = "-";
			// 
			// miClose
			// 
			this.miClose.Index = 3;
			this.miClose.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.miClose.Text = "&Close";
			this.miClose.Click += new System.EventHandler(this.miClose_Click);
			// 
			// txtSubject
			// 
			this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtSubject.ContextMenu = this.contextMenuEdit;
			this.txtSubject.Location = new System.Drawing.Point(108, 4);
			this.txtSubject.Name = "txtSubject";
			this.txtSubject.Size = new System.Drawing.Size(472, 20);
			this.txtSubject.TabIndex = 2;
			this.txtSubject.Text = "txtSubject";
			this.txtSubject.MouseDown += new MouseEventHandler(this.OnButtonDown);
			this.txtSubject.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.txtSubject.Leave += new System.EventHandler(this.txtSubject_Leave);
			// 
			// tabAppointmentInfo
			// 
			this.tabAppointmentInfo.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tabAppointmentInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.tabPageDescription,
																							 this.tabPageAction});
			this.tabAppointmentInfo.ItemSize = new System.Drawing.Size(65, 18);
			this.tabAppointmentInfo.Location = new System.Drawing.Point(4, 132);
			this.tabAppointmentInfo.Name = "tabAppointmentInfo";
			this.tabAppointmentInfo.SelectedIndex = 0;
			this.tabAppointmentInfo.Size = new System.Drawing.Size(580, 170);
			this.tabAppointmentInfo.TabIndex = 17;
			// 
			// tabPageDescription
			// 
			this.tabPageDescription.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.txtDescription});
			this.tabPageDescription.Location = new System.Drawing.Point(4, 22);
			this.tabPageDescription.Name = "tabPageDescription";
			this.tabPageDescription.Size = new System.Drawing.Size(572, 144);
			this.tabPageDescription.TabIndex = 0;
			this.tabPageDescription.Text = "Description";
			// 
			// tabPageAction
			// 
			this.tabPageAction.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageAction.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.lblActionParameters,
																						this.txtActionParameters,
																						this.btnLoadFileName,
																						this.lblActionCommand,
																						this.cboActionCommand,
																						this.chkActionEnabled});
			this.tabPageAction.Location = new System.Drawing.Point(4, 22);
			this.tabPageAction.Name = "tabPageAction";
			this.tabPageAction.Size = new System.Drawing.Size(572, 144);
			this.tabPageAction.TabIndex = 1;
			this.tabPageAction.Text = "Action";
			// 
			// lblActionParameters
			// 
			this.lblActionParameters.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblActionParameters.Location = new System.Drawing.Point(12, 68);
			this.lblActionParameters.Name = "lblActionParameters";
			this.lblActionParameters.Size = new System.Drawing.Size(92, 12);
			this.lblActionParameters.TabIndex = 5;
			this.lblActionParameters.Text = "Parameters:";
			// 
			// txtActionParameters
			// 
			this.txtActionParameters.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtActionParameters.ContextMenu = this.contextMenuEdit;
			this.txtActionParameters.Location = new System.Drawing.Point(108, 64);
			this.txtActionParameters.Name = "txtActionParameters";
			this.txtActionParameters.Size = new System.Drawing.Size(428, 20);
			this.txtActionParameters.TabIndex = 4;
			this.txtActionParameters.Text = "txtActionParameters";
			this.txtActionParameters.MouseDown += new MouseEventHandler(this.OnButtonDown);
			this.txtActionParameters.TextChanged += new System.EventHandler(this.ControlTextChanged);
			// 
			// btnLoadFileName
			// 
			this.btnLoadFileName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnLoadFileName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnLoadFileName.Location = new System.Drawing.Point(544, 36);
			this.btnLoadFileName.Name = "btnLoadFileName";
			this.btnLoadFileName.Size = new System.Drawing.Size(24, 20);
			this.btnLoadFileName.TabIndex = 3;
			this.btnLoadFileName.Text = "...";
			this.btnLoadFileName.Click += new System.EventHandler(this.btnLoadFileName_Click);
			// 
			// chkActionEnabled
			// 
			this.chkActionEnabled.Checked = true;
			this.chkActionEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkActionEnabled.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkActionEnabled.Location = new System.Drawing.Point(12, 8);
			this.chkActionEnabled.Name = "chkActionEnabled";
			this.chkActionEnabled.Size = new System.Drawing.Size(260, 16);
			this.chkActionEnabled.TabIndex = 0;
			this.chkActionEnabled.Text = "&Action Enabled";
			this.chkActionEnabled.CheckedChanged += new System.EventHandler(this.chkActionEnabled_CheckedChanged);
			// 
			// lblStartTime
			// 
			this.lblStartTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblStartTime.Location = new System.Drawing.Point(48, 60);
			this.lblStartTime.Name = "lblStartTime";
			this.lblStartTime.Size = new System.Drawing.Size(96, 16);
			this.lblStartTime.TabIndex = 4;
			this.lblStartTime.Text = "Start Time&:";
			// 
			// toolBarButtonRefresh
			// 
			this.toolBarButtonRefresh.ImageIndex = 2;
			this.toolBarButtonRefresh.Text = "Refresh";
			// 
			// miEditCut
			// 
			this.miEditCut.Index = 2;
			this.miEditCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.miEditCut.Text = "Cu&t";
			this.miEditCut.Click += new System.EventHandler(this.miEditCut_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miFile,
																					  this.miEdit});
			// 
			// miEdit
			// 
			this.miEdit.Index = 1;
			this.miEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.miEditUndo,
																				   this.miEditSep,
																				   this.miEditCut,
																				   this.miEditCopy,
																				   this.miEditPaste,
																				   this.miEditSep2,
																				   this.miEditSelectAll});
			this.miEdit.Text = "&Edit";
			this.miEdit.Popup += new System.EventHandler(this.miEdit_Popup);
			this.miEdit.Click += new System.EventHandler(this.miEdit_Click);
			// 
			// miEditUndo
			// 
			this.miEditUndo.Index = 0;
			this.miEditUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.miEditUndo.Text = "&Undo";
			this.miEditUndo.Click += new System.EventHandler(this.miEditUndo_Click);
			// 
			// miEditCopy
			// 
			this.miEditCopy.Index = 3;
			this.miEditCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.miEditCopy.Text = "&Copy";
			this.miEditCopy.Click += new System.EventHandler(this.miEditCopy_Click);
			// 
			// miEditPaste
			// 
			this.miEditPaste.Index = 4;
			this.miEditPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.miEditPaste.Text = "&Paste";
			this.miEditPaste.Click += new System.EventHandler(this.miEditPaste_Click);
			// 
			// miEditSep2
			// 
			this.miEditSep2.Index = 5;
			this.miEditSep2.Text = "-";
			// 
			// miEditSelectAll
			// 
			this.miEditSelectAll.Index = 6;
			this.miEditSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.miEditSelectAll.Text = "Select &All";
			this.miEditSelectAll.Click += new System.EventHandler(this.miEditSelectAll_Click);
			// 
			// toolbarMain
			// 
			this.toolbarMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.toolBarButtonSaveandClose,
																						   this.toolBarButtonDelete,
																						   this.toolBarButtonRefresh});
			this.toolbarMain.ButtonSize = new System.Drawing.Size(102, 22);
			this.toolbarMain.DropDownArrows = true;
			this.toolbarMain.ImageList = this.ilToolbar;
			this.toolbarMain.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.toolbarMain.Name = "toolbarMain";
			this.toolbarMain.ShowToolTips = true;
			this.toolbarMain.Size = new System.Drawing.Size(592, 25);
			this.toolbarMain.TabIndex = 16;
			this.toolbarMain.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolbarMain.Wrappable = false;
			this.toolbarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbarMain_ButtonClick);
			// 
			// toolBarButtonSaveandClose
			// 
			this.toolBarButtonSaveandClose.ImageIndex = 0;
			this.toolBarButtonSaveandClose.Text = "Save and Close";
			// 
			// toolBarButtonDelete
			// 
			this.toolBarButtonDelete.ImageIndex = 1;
			this.toolBarButtonDelete.Text = "Delete";
			// 
			// dtpStartTime
			// 
			this.dtpStartTime.CustomFormat = "ddd MM/dd/yyyy";
			this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpStartTime.Location = new System.Drawing.Point(144, 56);
			this.dtpStartTime.Name = "dtpStartTime";
			this.dtpStartTime.Size = new System.Drawing.Size(160, 20);
			this.dtpStartTime.TabIndex = 6;
			this.dtpStartTime.DropDown += new EventHandler(this.dtpStartTime_DropDown);
			this.dtpStartTime.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.dtpStartTime.CloseUp += new EventHandler(this.dtpStartTime_CloseUp);
			this.dtpStartTime.Leave += new System.EventHandler(this.dtpStartTime_Leave);
			this.dtpStartTime.ValueChanged += new System.EventHandler(this.dtpStartTime_ValueChanged);
			// 
			// dtpEndTime
			// 
			this.dtpEndTime.CustomFormat = "ddd MM/dd/yyyy";
			this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpEndTime.Location = new System.Drawing.Point(144, 80);
			this.dtpEndTime.Name = "dtpEndTime";
			this.dtpEndTime.Size = new System.Drawing.Size(160, 20);
			this.dtpEndTime.TabIndex = 6;
			this.dtpEndTime.Value = new System.DateTime(2001, 8, 16, 0, 0, 0, 0);
			this.dtpEndTime.DropDown += new EventHandler(this.dtpEndTime_DropDown);
			this.dtpEndTime.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.dtpEndTime.CloseUp += new EventHandler(this.dtpEndTime_CloseUp);
			this.dtpEndTime.Leave += new System.EventHandler(this.dtpEndTime_Leave);
			this.dtpEndTime.ValueChanged += new System.EventHandler(this.dtpEndTime_ValueChanged);
			// 
			// cboStartTime
			// 
			this.cboStartTime.ContextMenu = this.contextMenuEdit;
			this.cboStartTime.DropDownWidth = 120;
			this.cboStartTime.ItemHeight = 13;
			this.cboStartTime.Location = new System.Drawing.Point(312, 56);
			this.cboStartTime.Name = "cboStartTime";
			this.cboStartTime.Size = new System.Drawing.Size(120, 21);
			this.cboStartTime.TabIndex = 7;
			this.cboStartTime.Text = "cboStartTime";
			this.cboStartTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboStartTime_KeyDown);
			this.cboStartTime.MouseDown += new MouseEventHandler(this.OnButtonDown);
			this.cboStartTime.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.cboStartTime.SelectedValueChanged += new System.EventHandler(this.cboStartTime_SelectedValueChanged);
			this.cboStartTime.Leave += new System.EventHandler(this.cboStartTime_Leave);
			this.cboStartTime.SelectionChangeCommitted += new System.EventHandler(this.cboStartTime_SelectionChangeCommitted);
			// 
			// chkReminder
			// 
			this.chkReminder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkReminder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkReminder.Location = new System.Drawing.Point(28, 112);
			this.chkReminder.Name = "chkReminder";
			this.chkReminder.Size = new System.Drawing.Size(92, 16);
			this.chkReminder.TabIndex = 10;
			this.chkReminder.Text = "&Reminder:";
			this.chkReminder.CheckedChanged += new System.EventHandler(this.chkReminder_CheckedChanged);
			// 
			// cboReminderTime
			// 
			this.cboReminderTime.BackColor = System.Drawing.SystemColors.Window;
			this.cboReminderTime.ContextMenu = this.contextMenuEdit;
			this.cboReminderTime.DropDownWidth = 120;
			this.cboReminderTime.Enabled = false;
			this.cboReminderTime.ItemHeight = 13;
			this.cboReminderTime.Location = new System.Drawing.Point(124, 108);
			this.cboReminderTime.Name = "cboReminderTime";
			this.cboReminderTime.Size = new System.Drawing.Size(140, 21);
			this.cboReminderTime.TabIndex = 12;
			this.cboReminderTime.Text = "cboReminderTime";
			this.cboReminderTime.MouseDown += new MouseEventHandler(this.OnButtonDown);
			this.cboReminderTime.TextChanged += new System.EventHandler(this.ControlTextChanged);
			// 
			// lblLocation
			// 
			this.lblLocation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLocation.Location = new System.Drawing.Point(4, 32);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(96, 16);
			this.lblLocation.TabIndex = 1;
			this.lblLocation.Text = "&Location:";
			// 
			// chkAllDayEvent
			// 
			this.chkAllDayEvent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkAllDayEvent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkAllDayEvent.Location = new System.Drawing.Point(440, 60);
			this.chkAllDayEvent.Name = "chkAllDayEvent";
			this.chkAllDayEvent.Size = new System.Drawing.Size(132, 16);
			this.chkAllDayEvent.TabIndex = 11;
			this.chkAllDayEvent.Text = "All Da&y Event";
			this.chkAllDayEvent.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.chkAllDayEvent.CheckedChanged += new System.EventHandler(this.chkAllDayEvent_CheckedChanged);
			// 
			// pnlStandard
			// 
			this.pnlStandard.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.pnlStandard.BackColor = System.Drawing.SystemColors.Control;
			this.pnlStandard.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.pictureBox1,
																					  this.tabAppointmentInfo,
																					  this.lblBarColor,
																					  this.btnShowColorDialog,
																					  this.picBarColor,
																					  this.lblStartTime,
																					  this.cboReminderTime,
																					  this.cboEndTime,
																					  this.lblLocation,
																					  this.chkReminder,
																					  this.cboStartTime,
																					  this.chkAllDayEvent,
																					  this.cboLocation,
																					  this.lblEndTime,
																					  this.dtpStartTime,
																					  this.dtpEndTime,
																					  this.lblSubject,
																					  this.picReminder,
																					  this.txtSubject});
			this.pnlStandard.Location = new System.Drawing.Point(4, 54);
			this.pnlStandard.Name = "pnlStandard";
			this.pnlStandard.Size = new System.Drawing.Size(586, 304);
			this.pnlStandard.TabIndex = 15;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox1.Location = new System.Drawing.Point(8, 62);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 18;
			this.pictureBox1.TabStop = false;
			// 
			// lblBarColor
			// 
			this.lblBarColor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBarColor.Location = new System.Drawing.Point(276, 112);
			this.lblBarColor.Name = "lblBarColor";
			this.lblBarColor.Size = new System.Drawing.Size(92, 16);
			this.lblBarColor.TabIndex = 16;
			this.lblBarColor.Text = "&Bar Color:";
			this.lblBarColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboLocation
			// 
			this.cboLocation.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cboLocation.ContextMenu = this.contextMenuEdit;
			this.cboLocation.DropDownWidth = 432;
			this.cboLocation.ItemHeight = 13;
			this.cboLocation.Location = new System.Drawing.Point(108, 28);
			this.cboLocation.Name = "cboLocation";
			this.cboLocation.Size = new System.Drawing.Size(472, 21);
			this.cboLocation.TabIndex = 3;
			this.cboLocation.Text = "cboLocation";
			this.cboLocation.MouseDown += new MouseEventHandler(this.OnButtonDown);
			this.cboLocation.TextChanged += new System.EventHandler(this.ControlTextChanged);
			// 
			// lblSubject
			// 
			this.lblSubject.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSubject.Location = new System.Drawing.Point(4, 8);
			this.lblSubject.Name = "lblSubject";
			this.lblSubject.Size = new System.Drawing.Size(96, 16);
			this.lblSubject.TabIndex = 0;
			this.lblSubject.Text = "Sub&ject:";
			// 
			// AppointmentDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 359);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.toolbarMain,
																		  this.pnlStandard,
																		  this.pnlWarning});
			this.Menu = this.mainMenu1;
			this.Name = "AppointmentDialog";
			this.Text = "Appointment";
			this.Closing += new CancelEventHandler(this.AppointmentDialog_Closing);
			this.Load += new EventHandler(this.AppointmentDialog_Load);
			this.Closed += new EventHandler(this.AppointmentDialog_Closed);
			this.pnlWarning.ResumeLayout(false);
			this.tabAppointmentInfo.ResumeLayout(false);
			this.tabPageDescription.ResumeLayout(false);
			this.tabPageAction.ResumeLayout(false);
			this.pnlStandard.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion InitializeComponent

		/// <summary>
		/// Combines a data with a time
		/// </summary>
		/// <param name="date"></param>
		/// <param name="time"></param>
		/// <returns></returns>
		private DateTime CombineDateAndTime(DateTime date, DateTime time)
		{
			// Keeps the day from date and the hour, minute and second from time; milliseconds are
			// dropped and the result has Unspecified kind. For example, date Tue 14:00 and time
			// 09:30 give Tue 09:30:00.
			return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
		}

		/// <summary>
		/// Update labels on screen.
		/// </summary>
		private void  InitializeLabels()
		{
			
		}

		/// <summary>
		/// Populate combos based on all appointments.
		/// </summary>
		private void InitializeCombos()
		{
			// Rebuilt from scratch on each load, so the suggestions reflect the calendar's current
			// appointments.
			this.cboLocation.Items.Clear();
			this.cboActionCommand.Items.Clear();

			AppointmentEnumerator appts = owningCalendarInfo.Appointments.GetEnumerator();
			foreach(Appointment appt in appts)
			{
				// Empty locations are skipped, and the Contains check keeps each exact string only
				// once.
				if (appt.Location != null && appt.Location.Length > 0 && !this.cboLocation.Items.Contains(appt.Location))
				{
					cboLocation.Items.Add(appt.Location);
				}
				// Commands are only taken from appointments that have an action and a non-empty
				// command, with the same duplicate check.
				if (appt.HasAction && appt.Action.Command != null && appt.Action.Command.Length > 0 
					&& !this.cboActionCommand.Items.Contains(appt.Action.Command))
				{
					cboActionCommand.Items.Add(appt.Action.Command);
				}
			}
		}

		/// <summary>
		/// Generates a list of times for the combo boxes.
		/// </summary>
		private void InitializeTimeCombos()
		{
			// Fills both time combos with the same 48 entries at half-hour steps, from midnight to
			// 23:30.
			this.cboStartTime.Items.Clear();
			this.cboEndTime.Items.Clear();

			// Only the time of day of this value is formatted, so the date part has no effect.
			DateTime time = new DateTime(2000, 12, 31, 0, 0, 0);

			string [] timeStrs = new string[48];

			for (int i = 0; i < 48; i++)
			{
				// TimeFormatString is the culture's long time pattern without seconds, so the
				// entries match the text InitializeFromAppointment writes into the combos.
				timeStrs[i] = time.ToString(TimeFormatString);
    
				time = time.AddMinutes(30);
			}

			this.cboStartTime.Items.AddRange(timeStrs);
			this.cboEndTime.Items.AddRange(timeStrs);
		}

		/// <summary>
		/// Initializes the list of valid reminder times
		/// </summary>
		private void InitializeReminderCombo()
		{
			// A fixed list of 19 reminder offsets: 0, 5, 10, 15 and 30 minutes, 1 to 12 hours, and
			// 1 or 2 days. SaveItem converts the chosen text back into a SnoozeTimeItem.
			this.cboReminderTime.Items.Clear();
			this.cboReminderTime.Items.AddRange(
				new object[]
				{
					new SnoozeTimeItem(DisplayIntervalUnits.Minutes, 0),
					new SnoozeTimeItem(DisplayIntervalUnits.Minutes, 5),
					new SnoozeTimeItem(DisplayIntervalUnits.Minutes, 10),
					new SnoozeTimeItem(DisplayIntervalUnits.Minutes, 15),
					new SnoozeTimeItem(DisplayIntervalUnits.Minutes, 30),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 1),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 2),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 3),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 4),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 5),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 6),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 7),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 8),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 9),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 10),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 11),
					new SnoozeTimeItem(DisplayIntervalUnits.Hours, 12),
					new SnoozeTimeItem(DisplayIntervalUnits.Days, 1),
					new SnoozeTimeItem(DisplayIntervalUnits.Days, 2)
				});
		}

		/// <summary>
		/// Creates the disposal handler on first use and then hands out that same instance, so
		/// adding and removing it in the constructor, SaveItem and Closing act on one delegate.
		/// </summary>
		private SubObjectDisposedEventHandler SubObjectDisposedEventHandler
		{
			get
			{
				if (this.subObjectDisposedEventHandler == null)
				{
					this.subObjectDisposedEventHandler = new SubObjectDisposedEventHandler(this.OnSubObjectDisposedChanged);
				}

				return this.subObjectDisposedEventHandler;
			}
		}
		
		/// <summary>
		/// Callback for appointment disposal.
		/// </summary>
		/// <param name="notifier"></param>
		protected void OnSubObjectDisposedChanged(SubObjectBase notifier)
		{
			// Marks the dialog deleted first, so the Closing handler does not offer to save an
			// appointment that no longer exists.
			deleted = true;
			Close();
		}

		/// <summary>
		/// Initiates the proper warning message.
		/// </summary>
		/// <param name="warningType"></param>
		private void Warn( WarningType warningType )
		{
			// Repeating the current state does nothing, which avoids redoing the layout on every
			// conflict check.
			if( warningType == this.currentWarningState )
				return;

			switch( warningType )
			{
				case WarningType.AppoinmentConflict:
					this.lblWarning.Text = SR.GetString("AppointmentDialogWarningConflict");
					break;
				case WarningType.PastAppointment:
					this.lblWarning.Text = SR.GetString("AppointmentDialogWarningPastAppointment");
					break;
				case WarningType.AdjacentAppointment:
					this.lblWarning.Text = SR.GetString("AppointmentDialogWarningAdjacentAppointment");
					break;
				// None leaves the old text in place; the panel is hidden by
				// ShowAndRepositionWarning instead.
				case WarningType.None:
					break;
			}

			// The state is stored before the layout call, because ShowAndRepositionWarning decides
			// what to do from currentWarningState.
			this.currentWarningState = warningType;
			this.ShowAndRepositionWarning();
		}

		/// <summary>
		/// Moves controls on the screen based on the current warning state.
		/// </summary>
		private void ShowAndRepositionWarning()
		{
			// With no warning, the panel is hidden and pnlStandard takes its place and grows to
			// the bottom of the client area. For example, with a client height of 359 and the
			// warning at Y=32, pnlStandard gets 359-(4+32)=323.
			if( this.currentWarningState == WarningType.None )
			{
				this.SuspendLayout();

				this.pnlWarning.Visible = false;

				this.pnlStandard.Location = this.pnlWarning.Location;
				this.pnlStandard.Height = this.ClientSize.Height - (panelBuffer + this.pnlStandard.Location.Y);
				// The description box is resized to its tab page after the panel height changes.
				this.txtDescription.Height = this.tabPageDescription.Height;

				this.ResumeLayout();
			}
			else if( this.pnlWarning.Visible == false )
			{
				this.SuspendLayout();

				this.pnlWarning.Visible = true;
				this.pnlStandard.Top = this.pnlWarning.Location.Y + this.pnlWarning.Height + panelBuffer;
				this.pnlStandard.Height = this.ClientSize.Height - (panelBuffer + this.pnlStandard.Location.Y);
				this.txtDescription.Height = this.tabPageDescription.Height;

				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Determines if there are conflicts between appointments we are editing and existing appointments.
		/// </summary>
		private void CheckForConflicts()
		{
			// A timed appointment counts as past once its end is before now. An all-day event only
			// counts as past when its end is before the value ForceEarliestTimeOfDay returns for
			// now. The past warning wins, and the scan is skipped.
			if ( ( this.dtpEndTime.Value < System.DateTime.Now && !this.chkAllDayEvent.Checked ) ||
				this.dtpEndTime.Value < UltraCalendarInfo.ForceEarliestTimeOfDay( System.DateTime.Now ) )
			{
				Warn(WarningType.PastAppointment);
				return;
			}

			bool conflict = false;
			bool adjacent = false;
			
			// All-day events are not scanned at all, so they can only show the past warning or
			// none.
			if (!this.chkAllDayEvent.Checked)
			{
				DateTime start = this.dtpStartTime.Value;
				DateTime end = this.dtpEndTime.Value;

				// Every other timed appointment in the calendar is compared. While a new
				// appointment is unsaved, this.appointment is null, so nothing is excluded by the
				// reference test.
				AppointmentEnumerator appts = this.owningCalendarInfo.Appointments.GetEnumerator();
                  
				foreach(Appointment appt in appts)
				{
					// Don't compare against all-day events, because they could overlap any appointment
					// that's on the same day and would always result in a warning.
					if (appt != this.appointment && !appt.AllDayEvent)
					{
						// The code below will first try to determine if an end-time of one
						// appointment butts up against a start-time of another appointment.
						// This is generally not as bad as an actual scheduling conflict where
						// one appointment actually overlaps another, but might be a warning situation 
						// that many users might want to be informed of.
						if (end == appt.StartDateTime ^ start == appt.EndDateTime)
						{
							// XOR marks touching only when exactly one edge meets. Editing
							// 10:00-11:00 against 11:00-12:00 gives true ^ false, so it is
							// adjacent. The scan goes on, since a later overlap still outranks
							// adjacency; when both edges are equal, the overlap test below
							// decides.
							adjacent = true;
						}
						else if (start >= appt.StartDateTime && start <= appt.EndDateTime
							|| end >= appt.StartDateTime && end <= appt.EndDateTime
							|| start < appt.StartDateTime && end > appt.EndDateTime)
						{
							// The bounds are inclusive: a start or end inside the other range, or
							// a range that wraps the other, is a conflict. Editing 10:30-11:30
							// against 10:00-11:00 conflicts because 10:30 falls inside.
							conflict = true;
							// One overlap is enough, because a conflict outranks any adjacency
							// found later.
							break;
						}
					}
				}
			}

			// Priority is conflict, then adjacent, then none.
			if (conflict)
			{
				Warn(WarningType.AppoinmentConflict);
			}
			else if (adjacent)
			{
				Warn(WarningType.AdjacentAppointment);
			}

			else
			{
				Warn(WarningType.None);
			}
		}

		/// <summary>
		/// Updates the form title based on the subject, the all day event setting and the locked state.
		/// </summary>
		private void UpdateCaption()
		{
			// Picks one of eight caption strings from three facts: whether the subject is empty,
			// whether it is an all-day event, and whether it is locked. A non-empty subject is
			// passed as the format argument.
			string text = string.Empty;

			bool isAllDayEvent = this.chkAllDayEvent.Checked;
			// Only an existing appointment can be locked, so a new one always gets an unlocked
			// caption.
			bool isLocked		= ( this.appointment != null && this.appointment.Locked );

			if ( this.txtSubject.Text == null || this.txtSubject.Text.Length == 0 )
			{	
				if ( isAllDayEvent && isLocked )
					text = SR.GetString("AppointmentDialogTitleAllDayEventUntitledLocked");
				else if ( isAllDayEvent )
					text = SR.GetString("AppointmentDialogTitleAllDayEventUntitled");
				else if ( isLocked )
					text = SR.GetString("AppointmentDialogTitleAppointmentUntitledLocked");
				else
					text = SR.GetString("AppointmentDialogTitleAppointmentUntitled");
			}
			else
			{
				if ( isAllDayEvent && isLocked )
					text = SR.GetString("AppointmentDialogTitleAllDayEventLocked", this.txtSubject.Text);
				else if ( isAllDayEvent )
					text = SR.GetString("AppointmentDialogTitleAllDayEvent", this.txtSubject.Text);
				else if ( isLocked )
					text = SR.GetString("AppointmentDialogTitleAppointmentLocked", this.txtSubject.Text);
				else
					text = SR.GetString("AppointmentDialogTitleAppointment", this.txtSubject.Text);
			}

			this.Text = text;
		}

		/// <summary>
		/// Callback for data changing on our dialog.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ControlTextChanged(object sender, System.EventArgs e)
		{
			// Shared by many controls. It also fires when InitializeFromAppointment writes values,
			// which is why that method clears the flag at its end.
			contentsChanged = true;
		}

		/// <summary>
		/// Saves all the data on the screen into an appointment.
		/// </summary>
		/// <returns></returns>
		private bool SaveItem(bool closeAfterSave)
		{
			// Returns false when the save stops before validation. An end earlier than the start
			// is refused, while equal start and end are allowed.
			if ( this.dtpStartTime.Value > this.dtpEndTime.Value )
			{
				MessageBox.Show( this, SR.GetString("AppointmentDialogEndTimeBeforeStartTimeError"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}

			// Values stored when the reminder is unchecked: 0 minutes.
			int reminderIntervalValue = 0;
			DisplayIntervalUnits reminderIntervalUnits = DisplayIntervalUnits.Minutes;

			if ( chkReminder.Checked )
			{
				SnoozeTimeItem item;

				try
				{
					// Converts the typed or selected text back into an offset; text the conversion
					// rejects with InvalidCastException is reported and the save stops.
					item = (SnoozeTimeItem)(this.cboReminderTime.Text);
				}
				catch( InvalidCastException )
				{
					MessageBox.Show( this,
									 SR.GetString("AppointmentDialogReminderTimeInvalid"),
									 SR.GetString("AppointmentDialogMessageTitle"),
									 MessageBoxButtons.OK,
									 MessageBoxIcon.Exclamation );

					return false;
				}

				// Splits the offset into the units and count stored on the appointment's Reminder.
				item.GetDisplayIntervals( out reminderIntervalUnits, out reminderIntervalValue );

				if ( item.GetReminderTimeFromDate(this.dtpStartTime.Value) < System.DateTime.Now )
				{
					DialogResult retVal = MessageBox.Show( this, SR.GetString("AppointmentDialogReminderTimePastError", txtSubject.Text), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation );
					
					if (retVal == DialogResult.No) 
						return false;

					chkReminder.Checked = false;
				}
			}

			// All edits go onto a working copy first, so the edited appointment stays unchanged
			// until validation decides to save.
			Appointment appt = null;

			if (this.appointment == null)
			{
				// we're making a new one
				appt = new Appointment(owningCalendarInfo, this.dtpStartTime.Value, this.dtpEndTime.Value, txtSubject.Text);
			}
			else
			{
				// just clone the existing one and set its values to match
				appt = appointment.Clone();
				// The clone is given a null calendar info before its times and subject are set.
				appt.InitCalendarInfo(null);

				appt.StartDateTime = this.dtpStartTime.Value;
				appt.EndDateTime = this.dtpEndTime.Value;
				appt.Subject = this.txtSubject.Text;
			}

			// The remaining fields are copied onto the working copy in the same way for new and
			// existing appointments.
			appt.Location = this.cboLocation.Text;
				
			appt.AllDayEvent = this.chkAllDayEvent.Checked;

			appt.Description = this.txtDescription.Text;

			appt.BarColor = this.picBarColor.BackColor;

			appt.Reminder.DisplayInterval			= reminderIntervalValue;
			appt.Reminder.DisplayIntervalUnits	= reminderIntervalUnits;
			appt.Reminder.Enabled				= this.chkReminder.Checked;
			
			appt.Action.Command	= this.cboActionCommand.Text;
			appt.Action.Parameters = this.txtActionParameters.Text;
			appt.Action.Enabled	= this.chkActionEnabled.Checked;

			// Handlers get the working copy, the original (null for a new appointment) and the
			// close request, and may change SaveChanges and CloseDialog.
			ValidateAppointmentEventArgs validateAppointmentEventArgs =
				new ValidateAppointmentEventArgs( appt, this.appointment, closeAfterSave );

			owningCalendarInfo.FireValidateAppointment( validateAppointmentEventArgs );

			// Discard-and-close: contentsChanged is cleared first, so the Closing handler that
			// Close triggers does not ask about saving again.
			if ( validateAppointmentEventArgs.SaveChanges == false && validateAppointmentEventArgs.CloseDialog == true )
			{
				this.contentsChanged = false;
				this.Close();
				return true;
			}

			// copy the validated values into the appointment being edited
			if ( validateAppointmentEventArgs.SaveChanges && this.appointment != null )
			{
				// Unsubscribed while the values are copied, so these property changes do not come
				// back into OnSubObjectPropChanged and prompt a reload of this dialog's own edit.
				appointment.SubObjectDisposed			-= this.SubObjectDisposedEventHandler;
				appointment.SubObjectPropChanged		-= this.subObjectPropChangeHandler;

				// Values are copied field by field, so the same appointment object stays in the
				// collection and outside references to it remain valid.
				appointment.StartDateTime = appt.StartDateTime;
				appointment.EndDateTime	= appt.EndDateTime;
				
				appointment.Subject		= appt.Subject;
				appointment.Location	= appt.Location;

				appointment.AllDayEvent	= appt.AllDayEvent;
				appointment.Description	= appt.Description;
				appointment.BarColor	= appt.BarColor;

				appointment.Reminder.DisplayInterval		 = appt.Reminder.DisplayInterval;
				appointment.Reminder.DisplayIntervalUnits	 = appt.Reminder.DisplayIntervalUnits;
				appointment.Reminder.Enabled		 = appt.Reminder.Enabled;
			
				appointment.Action.Command	 = appt.Action.Command;
				appointment.Action.Parameters = appt.Action.Parameters;
				appointment.Action.Enabled	 = appt.Action.Enabled;

				// we need to get notified on locked and visible property changes
				appointment.SubObjectDisposed					  += this.SubObjectDisposedEventHandler;

				// Re-subscribed after the copy, so later outside changes are noticed again.
				appointment.SubObjectPropChanged += subObjectPropChangeHandler;

				this.contentsChanged = false;
			}
			// no appointment passed to us, but we still can save
			else if ( validateAppointmentEventArgs.SaveChanges && this.appointment == null )
			{
				// use the appointment we gave them
				owningCalendarInfo.Appointments.Add(appt);
				this.appointment = appt;
				appointment.apptDialog = this;

				// Called after the Add, with the owning calendar.
				appointment.InitCalendarInfo(owningCalendarInfo);

				// we need to get notified on locked and visible property changes
				appointment.SubObjectDisposed                     +=  SubObjectDisposedEventHandler;

				appointment.SubObjectPropChanged                  += SubObjectPropChangeHandler;

				this.contentsChanged = false;
			}

			// Closing runs the Closing handler, which only prompts if contentsChanged is still
			// set.
			if ( validateAppointmentEventArgs.CloseDialog )
			{
				this.Close();

				return true;
			}
			
			// A rejected new appointment: the Appointment from the event args is loaded into the
			// controls, then the field is reset to null so the dialog still treats the appointment
			// as new.
			if ( validateAppointmentEventArgs.SaveChanges == false && this.appointment == null )
			{
				this.appointment = validateAppointmentEventArgs.Appointment;
				this.InitializeFromAppointment();

				this.appointment = null;
			}
			else
			{
				// Reloading also clears contentsChanged and re-runs the conflict check.
				this.InitializeFromAppointment();			
			}		

			return true;
		}

		/// <summary>
		/// Callback for property notifications. Used to determine if the Appointment we are editing is
		/// modified. If the appointment is visible, we don't want to reload the data while they work, so
		/// only do it if focus isn't on the dialog or the data is marked protected.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			// Created on first use and then reused, so the constructor, SaveItem and Closing add
			// and remove one delegate instance.
			get
			{
				if (this.subObjectPropChangeHandler == null)
				{
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				}

				return this.subObjectPropChangeHandler;
			}
		}

		// delay the checking so that it doesn't interfere with anything, especially if
		// this isn't our Appointment object, but it came from another dialog
		private IAsyncResult asyncCheckForConflicts = null;
		/// <summary>
		/// Queued with BeginInvoke, so it runs later on the UI thread. By then the form may be
		/// closed or the appointment deleted or disposed, and in those cases it does nothing.
		/// </summary>
		private void DelayedCheckForConflicts()
		{
			if (this.IsDisposed || this.Disposing || this.deleted)
			{
				return;
			}

			// The Disposed flag is read through DisposableObject.
			if (this.appointment != null && ((DisposableObject)this.appointment).Disposed)
			{
				return;
			}

			this.CheckForConflicts();
		}

		/// <summary>
		/// Callback for appointment data change.
		/// </summary>
		/// <param name="propChangeInfo"></param>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// Notifications can still arrive after the form is disposed.
			if (this.IsDisposed)
				return;

			// Collection notifications only re-check conflicts; they never reload the controls.
			if (propChangeInfo.Source is AppointmentsCollection)
			{
				// If anything was added or deleted from the calendar, we should check
				// for conflicts.
				if (propChangeInfo.Trigger == null)
				{
					// With no trigger, the notification comes from the collection itself, so the
					// check runs at once.
					this.CheckForConflicts();
				}
				else if ((this.asyncCheckForConflicts == null || this.asyncCheckForConflicts.IsCompleted)
					&& (!this.IsDisposed && !this.Disposing))
				{
					// Only a trigger whose PropId is a PropertyIds value for the start time, end
					// time or start date queues a check; other appointment changes cannot move the
					// times.
					PropChangeInfo subTrigger = propChangeInfo.FindTrigger(null);
					
					if (subTrigger.PropId is PropertyIds)
					{
						PropertyIds subtriggerId = (PropertyIds)subTrigger.PropId;

						// one of the appointments could have changed
						if (subtriggerId == PropertyIds.StartDateTime || subtriggerId == PropertyIds.EndDateTime || subtriggerId == PropertyIds.StartDate)
						{
							this.asyncCheckForConflicts = this.BeginInvoke(new System.Windows.Forms.MethodInvoker(DelayedCheckForConflicts));
						}
					}					
				}

				return;
			}

			// Past this point the notification comes from the edited appointment, and its PropId
			// is cast to PropertyIds.
			PropertyIds id = (PropertyIds)propChangeInfo.PropId;

			// Added a property that we would not call visible, so don't throw up messages
			// when it changes.
			if (id == PropertyIds.Visible)
			{
				// Visibility changes never need a reload or a prompt.
				return;
			}

			if (id == PropertyIds.Locked)
			{
				// Locking only changes which controls are enabled; the user's unsaved edits stay
				// in the controls.
				this.SetControlsEnabledState( !this.appointment.Locked );

				return;
			}
			else if (id== PropertyIds.Reminder)
			{
				// For reminder changes, the snooze properties are ignored and Enabled only updates
				// the checkbox. Any other reminder change falls through to the reload below.
				PropChangeInfo subTrigger = propChangeInfo.Trigger;

				if (subTrigger != null)
				{
					id = (PropertyIds)subTrigger.PropId;

					// none of these required a dialog update.
					if (id == PropertyIds.SnoozeInterval ||
						id == PropertyIds.SnoozeIntervalUnits ||
						id == PropertyIds.Snoozed ||
						id == PropertyIds.SnoozeTime)
					{
						return;
					}
					else if (id == PropertyIds.Enabled)
					{
						this.chkReminder.Checked = this.appointment.Reminder.Enabled;

						return;
					}
				}
			}

			// When the user is working in the dialog, they are asked before their edits are
			// replaced. No keeps the edits and enables Refresh so they can reload later; without
			// focus the dialog reloads silently.
			if (this.ContainsFocus )
			{
				DialogResult dialogResult = MessageBox.Show( this, SR.GetString("AppointmentDialogContentsHaveChanged"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question );
				if (dialogResult == DialogResult.Yes)
					this.InitializeFromAppointment();
				else this.toolbarMain.Buttons[2].Enabled = true;
			}
			else
			{
				InitializeFromAppointment();
			}
		}

		/// <summary>
		/// The second separator is hidden together with the clipboard items when the thread is not
		/// STA.
		/// </summary>
		private System.Windows.Forms.MenuItem miEditSep2;
		private System.Windows.Forms.MenuItem miEditSelectAll;
		private System.Windows.Forms.MenuItem miContextEditSep2;
		private System.Windows.Forms.MenuItem miContextEditSelectAll;

		/// <summary>
		/// Populate this dialog with all the data from an appointment.
		/// </summary>
		private void InitializeFromAppointment()
		{
			// Nothing to load for a new appointment once the constructor has cleared the field.
			if (this.appointment == null)
			{
				return;
			}

			this.dtpStartTime.Value = this.appointment.StartDateTime;
			this.dtpEndTime.Value   = this.appointment.EndDateTime;

			InitializeLabels();

			// The lists are rebuilt on every load before the texts are set.
			InitializeTimeCombos();

			InitializeCombos();

			InitializeReminderCombo();

			// Setting the checkbox raises its CheckedChanged handler, which re-checks conflicts
			// and shows or hides the time combos.
			this.chkAllDayEvent.Checked			= this.appointment.AllDayEvent;
			this.chkReminder.Checked			= this.appointment.Reminder.Enabled;
			this.txtSubject.Text				= this.appointment.Subject;
			this.txtDescription.Text			= this.appointment.Description;

			this.appointmentDuration = this.appointment.EndDateTime.Subtract(this.appointment.StartDateTime);

			// Written with TimeFormatString, so the text matches the entries of the half-hour
			// list.
			this.cboStartTime.Text = this.dtpStartTime.Value.ToString(TimeFormatString);
			this.cboEndTime.Text = this.dtpEndTime.Value.ToString(TimeFormatString);

			this.cboLocation.Text				= appointment.Location;

			// Built through SnoozeTimeItem.ToString, so it matches the format of the entries in
			// the reminder list.
			this.cboReminderTime.Text =	new SnoozeTimeItem(this.appointment.Reminder.DisplayIntervalUnits,
				this.appointment.Reminder.DisplayInterval).ToString();
			this.picBarColor.BackColor			= this.appointment.BarColor;
			// An appointment without an action shows empty fields and an unchecked Action Enabled
			// box.
			if (this.appointment.HasAction)
			{
				this.cboActionCommand.Text		= this.appointment.Action.Command;
				this.txtActionParameters.Text   = this.appointment.Action.Parameters;
				this.chkActionEnabled.Checked	= this.appointment.Action.Enabled;
			}
			else
			{
				this.txtActionParameters.Text = string.Empty;
				this.cboActionCommand.Text = string.Empty;
				this.chkActionEnabled.Checked = false;
			}

			this.UpdateCaption();

			// The lock state is applied after all values are in place, so locked controls still
			// show current data.
			this.SetControlsEnabledState( !this.appointment.Locked );

			// Clears the flag that the TextChanged handlers set while the values above were
			// written.
			this.contentsChanged = false;

			this.CheckForConflicts();
		}

		/// <summary>
		/// Enable or disable controls based on whether the appointment is locked.
		/// </summary>
		/// <param name="enabled"></param>
		private void SetControlsEnabledState( bool enabled )
		{
			// Focus moves to the tab control first, so it does not stay in one of the controls
			// disabled below.
			if ( !enabled )
			{
				this.ActiveControl = this.tabAppointmentInfo;
			}

			this.txtActionParameters.Enabled = enabled;
			this.txtDescription.Enabled = enabled;
			this.txtSubject.Enabled = enabled;
			this.cboActionCommand.Enabled = enabled;
			this.cboEndTime.Enabled = enabled;
			this.cboLocation.Enabled = enabled;
			this.cboReminderTime.Enabled = enabled;
			this.cboStartTime.Enabled = enabled;
			this.btnLoadFileName.Enabled = enabled;
			this.btnShowColorDialog.Enabled = enabled;
			this.chkActionEnabled.Enabled = enabled;
			this.chkAllDayEvent.Enabled = enabled;
			this.chkReminder.Enabled = enabled;
			this.dtpEndTime.Enabled = enabled;
			this.dtpStartTime.Enabled = enabled;
			// These helpers combine each checkbox's Checked state with its new Enabled state. For
			// example, a checked Action box that is disabled still leaves the action fields
			// disabled.
			this.ActionEnabledChanged();
			this.AllDayEventEnabledChange();
			this.ReminderEnabledChange();

			// Toolbar buttons and the top-level File and Edit menus follow the lock state too.
			this.toolbarMain.Enabled = enabled;
			foreach (ToolBarButton button in this.toolbarMain.Buttons)
			{
				button.Enabled = enabled;
			}

			foreach (MenuItem menuItem in this.mainMenu1.MenuItems)
			{
				menuItem.Enabled = enabled;
			}
		}

		/// <summary>
		/// Verify the user has File Open dialog capabilities.
		/// </summary>
		private void InitializeFileOpenDialog()
		{
			// Any exception while setting the extension, filter or title disables browsing for the
			// life of the dialog.
			try
			{
				openFileDialogAction.DefaultExt			= SR.GetString("AppointmentDialogActionFileDialogDefaultExt");
				openFileDialogAction.Filter				= SR.GetString("AppointmentDialogActionFileDialogFilter");
				openFileDialogAction.Title				= SR.GetString("AppointmentDialogActionFileDialogTitle");
			}
			catch
			{
				this.canDisplayFileOpenDialog = false;
			}
		}

		/// <summary>
		/// Displays a confirmation if there are unsaved changes, then deletes the appointment
		/// and closes the dialog.
		/// </summary>
		private void DeleteAppointment()
		{
			// The user is only asked when there are unsaved edits; otherwise deletion is
			// immediate.
			if (this.contentsChanged)
			{
				DialogResult result = MessageBox.Show( SR.GetString("AppointmentDialogBeforeDeleteChangedItem"),
													   SR.GetString("AppointmentDialogMessageTitle"),
													   MessageBoxButtons.YesNo,
													   MessageBoxIcon.Exclamation );
        
				if (result == DialogResult.No)
				{
					return;
				}
			}

			// A new, unsaved appointment has nothing to remove, but the dialog still closes.
			if (this.appointment != null)
			{
				this.owningCalendarInfo.Appointments.Remove(this.appointment);
			}

			// Set before Close, so the Closing handler skips the save prompt.
			this.deleted = true;
			this.Close();
		}

		private void ActionEnabledChanged()
		{
			// True only when the box is both checked and enabled; a checked box on a locked
			// appointment gives false.
			bool enabled=this.chkActionEnabled.Checked && this.chkActionEnabled.Enabled;

			this.txtActionParameters.Enabled = enabled;
			this.cboActionCommand.Enabled = enabled;
			this.btnLoadFileName.Enabled = enabled;
		}

		/// <summary>
		/// Shows or hides the "time" controls and updates the caption as needed.
		/// </summary>
		private void AllDayEventEnabledChange()
		{
			// An all-day event hides the time combos; the date pickers stay visible.
			this.cboStartTime.Visible = !this.chkAllDayEvent.Checked;
			this.cboEndTime.Visible = !this.chkAllDayEvent.Checked;
			this.UpdateCaption();
		}

		/// <summary>
		/// Enables the reminder time combo only when the reminder is checked and enabled.
		/// </summary>
		private void ReminderEnabledChange()
		{
			// A locked appointment keeps the reminder combo disabled even when the box is checked.
			this.cboReminderTime.Enabled = this.chkReminder.Checked && this.chkReminder.Enabled;			
		}

		/// <summary>
		/// Callback for all day event changing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkAllDayEvent_CheckedChanged(object sender, System.EventArgs e)
		{
			// The conflict check runs again because all-day events skip the overlap scan and use a
			// different rule for being in the past.
			this.contentsChanged = true;
			this.CheckForConflicts();
			this.AllDayEventEnabledChange();
		}

		/// <summary>
		/// Callback for reminder setting changing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkReminder_CheckedChanged(object sender, System.EventArgs e)
		{
			this.contentsChanged = true;
			this.ReminderEnabledChange();
		}
		
		/// <summary>
		/// Callback to repaint.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboReminderTime_EnabledChanged(object sender, System.EventArgs e)
		{
			// The combo's colors follow its enabled state: Window and WindowText when enabled,
			// Control and GrayText when disabled.
			this.cboReminderTime.BackColor = this.cboReminderTime.Enabled ? SystemColors.Window : SystemColors.Control;
			this.cboReminderTime.ForeColor = this.cboReminderTime.Enabled ? SystemColors.WindowText : SystemColors.GrayText;
		}

		/// <summary>
		/// Callback to update the caption.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtSubject_Leave(object sender, System.EventArgs e)
		{
			// The caption is updated when focus leaves the subject box, not on every keystroke.
			this.UpdateCaption();
		}

		/// <summary>
		/// Callback for click on start DateTimePicker control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dtpStartTime_ValueChanged(object sender, System.EventArgs e)
		{
			// While the calendar drop-down is open, every date the user moves over raises
			// ValueChanged, so the update waits for CloseUp.
			this.contentsChanged = true;
			if (!this.isDTPDropped)
			{
				this.UpdateStartTimeInfo();
			}
		}

		/// <summary>
		/// Callback for leaving start DateTimePicker control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dtpStartTime_Leave(object sender, System.EventArgs e)
		{
			// Leaving the picker runs the update again in case a change was deferred.
			this.UpdateStartTimeInfo();
		}

		/// <summary>
		/// Callback for dropping down start DateTimePicker control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dtpStartTime_DropDown(object sender, System.EventArgs e)
		{
			// Held until CloseUp, which runs the deferred update.
			this.isDTPDropped = true;
		}

		/// <summary>
		/// Callback for close-up of start DateTimePicker control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dtpStartTime_CloseUp(object sender, System.EventArgs e)
		{
			this.isDTPDropped = false;
			// Applies the final picked date once, now that the drop-down is closed.
			this.UpdateStartTimeInfo();
		}

		/// <summary>
		/// Helper method to update date after start DateTimePicker value change.
		/// </summary>
		private void UpdateStartTimeInfo()
		{
			// The end keeps its distance from the start. With 09:00-10:30 (duration 1:30) and the
			// start moved to 13:00, the end becomes 14:30. This assignment raises the end picker's
			// ValueChanged, which recomputes the same duration.
			this.dtpEndTime.Value = this.dtpStartTime.Value.Add(this.appointmentDuration);

			// don't replace the typing when we're updating from the Start Date
			if (!this.cboEndTime.ContainsFocus)
			{
				// The end combo's text is left alone while the user is typing in it.
				this.cboEndTime.Text = this.dtpEndTime.Value.ToString(TimeFormatString);
			}
			this.CheckForConflicts();
		}

		/// <summary>
		/// Callback for click on end DateTimePicker control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dtpEndTime_ValueChanged(object sender, System.EventArgs e)
		{
			this.contentsChanged = true;
			if (!this.isDTPDropped)
			{
				this.UpdateEndTimeInfo();
			}
		}

		/// <summary>
		/// Callback for leaving end DateTimePicker control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dtpEndTime_Leave(object sender, System.EventArgs e)
		{
			this.UpdateEndTimeInfo();
		}

		/// <summary>
		/// Callback for dropping down end DateTimePicker control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dtpEndTime_DropDown(object sender, System.EventArgs e)
		{
			this.isDTPDropped = true;
		}

		/// <summary>
		/// Callback for close-up of end DateTimePicker control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dtpEndTime_CloseUp(object sender, System.EventArgs e)
		{
			this.isDTPDropped = false;
			this.UpdateEndTimeInfo();
		}

		/// <summary>
		/// Helper method to update date after end DateTimePicker value change.
		/// </summary>
		private void UpdateEndTimeInfo()
		{
			// For example, a start of 09:00 and a new end of 11:00 give a duration of 2:00, which
			// later start changes keep.
			this.appointmentDuration = this.dtpEndTime.Value.Subtract(this.dtpStartTime.Value);
			CheckForConflicts();
		}

		/// <summary>
		/// Parse Start Time combo entry.
		/// </summary>
		/// <param name="restoreTextOnError"></param>
		private void ParseStartTime(bool restoreTextOnError)
		{
			// Parses with DateTime.Parse under the current culture and uses only the time part. A
			// typed 14:30 with the picker on Tue 09:00 gives Tue 14:30:00, and the end then moves
			// by the duration.
			DateTime parsedTime;

			try
			{
				parsedTime = DateTime.Parse(this.cboStartTime.Text);
			}
			catch (System.Exception)
			{
				MessageBox.Show( SR.GetString("AppointmentDialogInvalidTimeError"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );

				// The old time is restored only when focus leaves the combo; on Enter or a list
				// selection the user's text stays so it can be corrected.
				if (restoreTextOnError)
				{
					this.cboStartTime.Text = this.dtpStartTime.Value.ToString(TimeFormatString);
				}

				return;
			}

			// we could be updated by the DTP change, in which case, we will update the 
			// combo text with the DTP's parsed version, which might not have replicated
			// what the user entered
			if (!this.cboStartTime.ContainsFocus)
			{
				// When the combo does not have focus, its text is rewritten in the standard
				// format.
				this.cboStartTime.Text = parsedTime.ToString(TimeFormatString);
			}

			this.dtpStartTime.Value = this.CombineDateAndTime(this.dtpStartTime.Value, parsedTime);
			// Called directly as well, because the picker raises ValueChanged only when its value
			// really changes.
			this.UpdateStartTimeInfo();
		}

		/// <summary>
		/// Callback for start combo losing focus.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboStartTime_Leave(object sender, System.EventArgs e)
		{
			this.ParseStartTime(true);
		}

		/// <summary>
		/// Callback for key presses on start combo control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboStartTime_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Keys.Enter and Keys.Return are the same value; KeyData includes modifiers, so
			// Shift+Enter does not parse.
			if ((e.KeyData == Keys.Enter) || (e.KeyData == Keys.Return))
			{			
				this.ParseStartTime(false);
			}
		}

		/// <summary>
		/// Callback for start time combo changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboStartTime_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Callback for start time combo changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboStartTime_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Choosing an entry from the list applies it at once; an invalid text keeps what was
			// typed.
			ParseStartTime(false);
		}

		/// <summary>
		/// Parse End Time combo entry.
		/// </summary>
		/// <param name="restoreTextOnError"></param>
		private void ParseEndTime(bool restoreTextOnError)
		{
			// Same steps as ParseStartTime, applied to the end combo and end picker. The duration
			// is recomputed instead of the end being moved.
			DateTime parsedTime;

			try
			{
				parsedTime = DateTime.Parse(this.cboEndTime.Text);
			}
			catch (System.Exception)
			{
				MessageBox.Show( SR.GetString("AppointmentDialogInvalidTimeError"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );

				if (restoreTextOnError)
				{
					// The old end time is restored only when focus leaves the combo, as for the
					// start combo.
					this.cboEndTime.Text = this.dtpEndTime.Value.ToString(TimeFormatString);
				}

				return;
			}

			// we could be updated by the DTP change, in which case, we will update the 
			// combo text with the DTP's parsed version, which might not have replicated
			// what the user entered
			if (!this.cboEndTime.ContainsFocus)
			{
				// When the combo does not have focus, its text is rewritten in the standard
				// format.
				this.cboEndTime.Text = parsedTime.ToString(TimeFormatString);
			}

			this.dtpEndTime.Value = this.CombineDateAndTime(this.dtpEndTime.Value, parsedTime);
			// Called directly as well, because the picker raises ValueChanged only when its value
			// really changes.
			this.UpdateEndTimeInfo();
		}

		/// <summary>
		/// Callback for end time combo losing focus.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboEndTime_Leave(object sender, System.EventArgs e)
		{
			// Leaving the end combo applies its text and restores the old time if it cannot be
			// parsed.
			this.ParseEndTime(true);
		}

		/// <summary>
		/// Callback for key presses on end combo control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboEndTime_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyData == Keys.Enter) || (e.KeyData == Keys.Return))
			{			
				// Enter applies the typed end time and leaves the text as typed if it is invalid.
				this.ParseEndTime(false);
			}
		}

		/// <summary>
		/// Callback for end time combo changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboEndTime_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Callback for end time combo changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboEndTime_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Choosing an end entry from the list applies it at once.
			ParseEndTime(false);
		}

		/// <summary>
		/// Callback for save menu item.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miSave_Click(object sender, System.EventArgs e)
		{
			// Saves and keeps the dialog open unless a ValidateAppointment handler sets
			// CloseDialog.
			this.SaveItem(false);
		}

		/// <summary>
		/// Callback for delete menu item.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miDelete_Click(object sender, System.EventArgs e)
		{
			// DeleteAppointment handles the confirmation and the close.
			this.DeleteAppointment();
		}

		/// <summary>
		/// Callback for close menu item.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miClose_Click(object sender, System.EventArgs e)
		{
			// Closing runs the Closing handler, which asks about unsaved edits.
			this.Close();
		}
		
		/// <summary>
		/// Callback for dialog closing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AppointmentDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The prompt is skipped when nothing changed or the appointment was deleted. Cancel
			// keeps the form open, No closes without saving, and Yes, the default branch, saves
			// with closeAfterSave set and stays open if SaveItem returns false.
			if (this.contentsChanged && !this.deleted)
			{
				switch(MessageBox.Show(this, SR.GetString("AppointmentDialogSaveChangesPrompt"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
				{
					case DialogResult.Cancel:
						e.Cancel = true;
						return;
					case DialogResult.No:
						break;
					default:
						if (!this.SaveItem(true))
						{
							// couldn't save changes, something is wrong
							e.Cancel = true;
							return;
						}

						break;
				}
			}

			((SubObjectBase)this.owningCalendarInfo.Appointments).SubObjectPropChanged -= SubObjectPropChangeHandler;
			if (this.appointment != null)
			{
				this.appointment.SubObjectDisposed -= SubObjectDisposedEventHandler;
				this.appointment.SubObjectPropChanged -= SubObjectPropChangeHandler;
				this.appointment.apptDialog = null;
			}
		}

		/// <summary>
		/// Dispatches toolbar click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolbarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are matched by position: 0 is Save and Close, 1 is Delete and 2 is Refresh.
			// Save first parses the start combo, so a start time still being typed is applied
			// before saving.
			if (e.Button == toolbarMain.Buttons[0])
			{
				ParseStartTime(false);
				this.SaveItem(true);

			}
			else if (e.Button == toolbarMain.Buttons[1])
			{
				DeleteAppointment();
			}
			else if(e.Button == toolbarMain.Buttons[2])
			{
				// Refresh reloads the edited appointment, dropping unsaved edits, and disables
				// itself again.
				InitializeFromAppointment();
				this.toolbarMain.Buttons[2].Enabled = false;
			}
		}

		/// <summary>
		/// Callback for dialog color dialog launcher.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnShowColorDialog_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The dialog opens with the current bar color, and any result other than Cancel
				// applies the new color and marks the form changed. A failure to show the color
				// dialog is traced.
				this.colorDialogBarColor.Color = this.picBarColor.BackColor;
				DialogResult result = this.colorDialogBarColor.ShowDialog();
      
				if (result != DialogResult.Cancel)
				{
					this.picBarColor.BackColor = this.colorDialogBarColor.Color;
					this.contentsChanged = true;
				}
			}
			catch(Exception dlgEx)
			{
				// trap exception if the color dialog is not available
				Trace.WriteLine(dlgEx, TraceCategory.Scheduling, TraceLevel.Info);					
			}
		}

		/// <summary>
		/// Callback for dialog closed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AppointmentDialog_Closed(object sender, System.EventArgs e)
		{
			// Listeners get null when no appointment was saved or it has been disposed, and the
			// edited appointment otherwise.
			Appointment appt = (appointment == null || ((DisposableObject)appointment).Disposed)
				? null : appointment;
			owningCalendarInfo.FireAfterCloseAppointmentDialog(appt);
		}

		/// <summary>
		/// Callback for dialog loading.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AppointmentDialog_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Callback for the Action checkbox changing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkActionEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggling the box also enables or disables the command, parameter and browse
			// controls.
			this.contentsChanged = true;
			this.ActionEnabledChanged();
		}

		/// <summary>
		/// Launches an open dialog so that users could specify a program or URL.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnLoadFileName_Click(object sender, System.EventArgs e)
		{			
			// Does nothing when the file dialog could not be configured. A confirmed file name
			// replaces the command text, which marks the form changed through TextChanged.
			if (this.canDisplayFileOpenDialog)
			{
				DialogResult dialogResult = openFileDialogAction.ShowDialog();
				if (dialogResult == DialogResult.OK)
				{
					cboActionCommand.Text = openFileDialogAction.FileName;			
				}
			}
		}

		/// <summary>
		/// Undo last changes in the active control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miEditUndo_Click(object sender, System.EventArgs e)
		{
			// Undo applies only to a TextBox and only when it reports CanUndo; combo boxes are
			// ignored.
			TextBox tb = this.ActiveControl as TextBox;
			if (tb != null)
			{
				if (tb.CanUndo)
					tb.Undo();
			}
		}

		/// <summary>
		/// Cut selected text from the active control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miEditCut_Click(object sender, System.EventArgs e)
		{
			// CopyActiveControlTextToClipboard with cut set also removes the selection.
			CopyActiveControlTextToClipboard(true);
		}

		/// <summary>
		/// Copy selected text from the active control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miEditCopy_Click(object sender, System.EventArgs e)
		{
			CopyActiveControlTextToClipboard(false);
		}

		/// <summary>
		/// Helper method to abstract how the copy/cut actions happen in our controls.
		/// </summary>
		/// <param name="cut"></param>
		private void CopyActiveControlTextToClipboard(bool cut)
		{
			// IsTextBoxActive and IsComboBoxActive match the exact control type, so subclasses
			// fall to neither branch.
			if (IsTextBoxActive)
			{
				TextBox activeTextBox = this.ActiveControl as TextBox;

				if (activeTextBox != null)
				{
					if (cut)
					{
						// TextBox.Cut does its own clipboard work; copying puts the selected text
						// on the clipboard with up to 3 tries, 300 ms apart, and it is not kept
						// after the application exits.
						activeTextBox.Cut();
					}
					else
					{
						Clipboard.SetDataObject(activeTextBox.SelectedText, false, 3, 300);
					}
				}
			}
			else if (IsComboBoxActive)
			{
				// DropDownList combos have no editable text and are skipped. For the rest, cut
				// copies the selection first and then clears it.
				ComboBox comboBox = this.ActiveControl as ComboBox;

				if (comboBox != null && comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
				{
					Clipboard.SetDataObject(comboBox.SelectedText, false, 3, 300);

					if (cut)
					{
						comboBox.SelectedText = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Paste selected text from the active control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miEditPaste_Click(object sender, System.EventArgs e)
		{
			// A TextBox pastes through its own Paste. An editable combo replaces its selection
			// with clipboard text, and only when the clipboard holds a string.
			if (IsTextBoxActive)
			{
				TextBox activeTextBox = this.ActiveControl as TextBox;
				
				if (activeTextBox != null)
				{
					activeTextBox.Paste();
				}
			}
			else if (IsComboBoxActive)
			{
				ComboBox comboBox = this.ActiveControl as ComboBox;

				if (comboBox != null && comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
				{
					IDataObject dataObject = Clipboard.GetDataObject();
				
					if (dataObject.GetDataPresent(typeof(System.String)))
					{
						comboBox.SelectedText = dataObject.GetData(typeof(System.String)).ToString();
					}
				}
			}
		}

		/// <summary>
		/// Update this dialog's Edit menu based on the current state of the control with focus.
		/// </summary>
		private void CheckEditMenuState()
		{
			// Keeps the same state on the Edit menu and the context menu, working from whichever
			// control is active when a menu opens.
			this.miContextEditUndo.Enabled = this.miEditUndo.Enabled = this.IsTextBoxActive && ((TextBox)this.ActiveControl).CanUndo;
			this.miContextEditPaste.Enabled = this.miEditPaste.Enabled = this.ShouldEnablePaste;
			
			this.miEditCopy.Enabled = 
				this.miEditCut.Enabled = 
				this.miContextEditCopy.Enabled = 
				this.miContextEditCut.Enabled = 
				this.ShouldEnabledCutCopy;

			// This assignment is the one left in effect for both Undo items: they are enabled when
			// the active TextBox reports Modified.
			this.miContextEditUndo.Enabled = this.miEditUndo.Enabled = this.ShouldEnableUndoMenu;

			// Select All is enabled only when there is text and not all of it is already selected.
			this.miContextEditSelectAll.Enabled = this.miEditSelectAll.Enabled = this.ShouldEnableSelectAll;
		}

		/// <summary>
		/// Callback for dialog Edit clicking.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miEdit_Click(object sender, System.EventArgs e)
		{
			// The Edit menu's state is refreshed both on click and on popup.
			this.CheckEditMenuState();
		}
		
		/// <summary>
		/// Callback for dialog Edit opening.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miEdit_Popup(object sender, System.EventArgs e)
		{
			this.CheckEditMenuState();
		}

		/// <summary>
		/// Callback for dialog context menu opening.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miContextEdit_Popup(object sender, System.EventArgs e)
		{
			// The context menu uses the same refresh, so it matches the Edit menu.
			this.CheckEditMenuState();	
		}

		/// <summary>
		/// Indicates whether the cut and copy menus should be enabled based on the state of the ActiveControl.
		/// </summary>
		private bool ShouldEnabledCutCopy
		{
			get 
			{
				// Cut and copy are disabled off an STA thread, where the clipboard cannot be used,
				// and when nothing is selected in the active TextBox or ComboBox.
				if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
					return false;

				if (this.ActiveControl == null)
					return false;

				if (this.ActiveControl is TextBox)
				{
					return ((TextBox)this.ActiveControl).SelectionLength > 0;
				}

				if (this.ActiveControl is ComboBox)
				{
					return ((ComboBox)this.ActiveControl).SelectionLength > 0;
				}

				return false;
			}
		}
		
		/// <summary>
		/// Indicates whether the paste menu should be enabled based on the clipboard's contents and the
		/// ActiveControl.
		/// </summary>
		private bool ShouldEnablePaste
		{
			get 
			{
				// Paste needs an STA thread, an active TextBox or ComboBox, and string data on the
				// clipboard.
				if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
					return false;

				if (!this.IsTextBoxActive && !this.IsComboBoxActive)
				{
					return false;
				}

				IDataObject dataObject = Clipboard.GetDataObject();
				return dataObject.GetDataPresent(typeof(System.String));
			}
		}

		/// <summary>
		/// Returns whether the active control is a TextBox
		/// </summary>
		private bool IsTextBoxActive
		{
			get 
			{ 
				// An exact type comparison, so a control derived from TextBox is not treated as a
				// TextBox here.
				return this.ActiveControl != null && this.ActiveControl.GetType() == typeof(TextBox);
			}
		}

		/// <summary>
		/// Returns whether the active control is a ComboBox
		/// </summary>
		private bool IsComboBoxActive
		{
			get 
			{ 
				// An exact type comparison, so a control derived from ComboBox is not treated as a
				// ComboBox here.
				return this.ActiveControl != null && this.ActiveControl.GetType() == typeof(ComboBox);
			}
		}

		/// <summary>
		/// A right-click on an enabled control that has a context menu but not focus gives it focus
		/// first. The edit menu state and commands read ActiveControl, so they then act on the
		/// control that was clicked.
		/// </summary>
		private void OnButtonDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;
			if (control == null || control.ContextMenu == null)
				return;

			if (control.Focused)
				return;

			if ((e.Button & System.Windows.Forms.MouseButtons.Right) != System.Windows.Forms.MouseButtons.Right)
				return;

			if (control.Enabled && control.CanFocus)
			{
				try
				{
					// UIPermission is asserted only for control types whose assembly has the same
					// public key as DisposableObject's. Any failure to focus is traced.
					if (Infragistics.Shared.DisposableObject.HasSamePublicKey(control.GetType()))
					{
						System.Security.Permissions.UIPermission uiPerm = new UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
						uiPerm.Assert();
					}

					control.Focus();
				}

				catch(Exception focusEx)
				{
					Trace.WriteLine(focusEx, TraceCategory.Scheduling, TraceLevel.Info);
				}
			}
		}

		private void FormatDateTimeControls()
		{
			// The abbreviated day name followed by the culture's short date. A short date pattern
			// of M/d/yyyy gives the picker format "ddd M/d/yyyy".
			string format = string.Format("ddd {0}", CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);

			this.dtpEndTime.CustomFormat = format;
			this.dtpStartTime.CustomFormat = format;
		}

		/// <summary>
		/// Hooks the event handler for dealing with user preference change notifications.
		/// </summary>
		private void InitUserPreferenceChanged()
		{
			// The handler is created once and kept in a field, so DisposeUserPrefChanged can
			// remove the same instance.
			if(this.userPreferenceChangedHandler == null)
				this.userPreferenceChangedHandler = new Microsoft.Win32.UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);

			Microsoft.Win32.SystemEvents.UserPreferenceChanged += this.userPreferenceChangedHandler;

		}

		/// <summary>
		/// Handles the user preference change notifications
		/// </summary>
		/// <param name="sender">Object sending the event</param>
		/// <param name="e">Event parameters</param>
		private void OnUserPreferenceChanged(Object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
		{
			// Only locale changes matter here; they rebuild the pickers' date format from the new
			// culture.
			if(e.Category != Microsoft.Win32.UserPreferenceCategory.Locale)
				return;

			this.FormatDateTimeControls();
		}

		private void DisposeUserPrefChanged()
		{
			// Removes the handler once and clears the field, so a second call does nothing.
			if(this.userPreferenceChangedHandler != null)
			{
				Microsoft.Win32.SystemEvents.UserPreferenceChanged -= this.userPreferenceChangedHandler;
				this.userPreferenceChangedHandler = null;
			}
		}

		private Microsoft.Win32.UserPreferenceChangedEventHandler userPreferenceChangedHandler = null;

		/// <summary>
		/// Selects all the text in the active TextBox or ComboBox; any other active control is left
		/// as it is.
		/// </summary>
		private void miContextEditSelectAll_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.TextBox tb = this.ActiveControl as System.Windows.Forms.TextBox;
			if (tb != null)
			{
				tb.SelectAll();
				return;
			}
			else
			{
				System.Windows.Forms.ComboBox cb = this.ActiveControl as System.Windows.Forms.ComboBox;
				if (cb != null)
				{
					cb.SelectAll();
				}
			}
		}

		/// <summary>
		/// Same behavior as the context menu's Select All.
		/// </summary>
		private void miEditSelectAll_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.TextBox tb = this.ActiveControl as System.Windows.Forms.TextBox;
			if (tb != null)
			{
				tb.SelectAll();
				return;
			}
			else
			{
				System.Windows.Forms.ComboBox cb = this.ActiveControl as System.Windows.Forms.ComboBox;
				if (cb != null)
				{
					cb.SelectAll();
				}
			}
		}

		/// <summary>
		/// The culture's long time pattern with seconds removed, used for both the time list and
		/// the combo texts. For example, "h:mm:ss tt" becomes "h:mms tt" after removing ":s" and
		/// "h:mm tt" after removing "s"; "HH:mm:ss" becomes "HH:mm".
		/// StripLiteralsOffEndsOfTimeFormatString then trims the ends of the pattern.
		/// </summary>
		private static string TimeFormatString
		{
			get
			{
				string timeFormatString = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

				// remove the separator in front of the seconds
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( ":s", string.Empty, ref timeFormatString  );

				// remove the remaining seconds specifiers
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "s", string.Empty, ref timeFormatString  );

				UltraScheduleControlBase.StripLiteralsOffEndsOfTimeFormatString(ref timeFormatString );

				return timeFormatString;
			}
		}

		/// <summary>
		/// Uses the is test, so TextBox subclasses count here, unlike IsTextBoxActive. The result
		/// is the box's Modified flag rather than CanUndo.
		/// </summary>
		internal bool ShouldEnableUndoMenu
		{
			get
			{
				if (!(this.ActiveControl is TextBox))
				{
					return false;
				}
				TextBox tb = this.ActiveControl as TextBox;
				return tb.Modified;
			}
		}

		/// <summary>
		/// Enabled only when the active box has text and not all of it is selected. For example,
		/// "abc" with 3 characters selected gives false, and with 1 selected gives true.
		/// </summary>
		internal bool ShouldEnableSelectAll
		{
			get
			{
				ComboBox cb = this.ActiveControl as ComboBox;
				if (cb != null)
				{
					if (cb.Text == null || cb.Text.Length == 0)
					{
						return false;
					}

					return !(cb.SelectionLength == cb.Text.Length);
				}
				
				if (!(this.ActiveControl is TextBox))
				{
					return false;
				}

				TextBox tb = this.ActiveControl as TextBox;

				if (tb.Text == null || tb.Text.Length == 0)
				{
					return false;
				}

				return !(tb.SelectionLength == tb.Text.Length);
			}
		}
	}
}
