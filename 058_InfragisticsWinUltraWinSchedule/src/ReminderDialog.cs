/*
 * A Windows Forms dialog that lists appointments whose reminders have come due and lets the user
 * dismiss, snooze or open them. Appointments enter through AddAppointmentReminder, which tags each
 * list row with its Appointment, subscribes to the appointment's SubObjectDisposed event and turns
 * on a one-minute timer that refreshes the due column via GetDueTimeString. The button handlers go
 * through DismissAppointmentReminders, SnoozeItem and internalRemoveItem, which unhook the
 * disposed handler and drop the row. Most paths hide the form when the list empties. Closing is
 * cancelled and turned into a hide that snoozes what is left, and every hide reloads the image
 * list and notifies the owning calendar info.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Rows in lvwAppointments hold their Appointment in Tag, and every lookup here compares Tag by
	/// reference.
	/// </summary>
	public class ReminderDialog : System.Windows.Forms.Form
	{
		#region Private Members
		
		private System.Windows.Forms.PictureBox picIcon;
		private System.Windows.Forms.Button cmdDismissAll;
		private System.Windows.Forms.Label lblSubject;
		private System.Windows.Forms.Label lblStartTime;
		private System.Windows.Forms.Label lblSnooze;
		private System.Windows.Forms.Button cmdOpenItem;
		private System.Windows.Forms.Button cmdDismiss;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Button cmdSnooze;
		private System.Windows.Forms.ColumnHeader colSubject;
		private System.Windows.Forms.ColumnHeader colDue;
		private System.Windows.Forms.ComboBox cboSnoozeIntervals;
		private System.Windows.Forms.ListView lvwAppointments;
		private System.Windows.Forms.Timer tmrDueTime;
		
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ImageList ilsReminder;

		private UltraCalendarInfo owningCalendarInfo;
		/// <summary>
		/// Position in cboSnoozeIntervals, not a value; with the list built in the constructor,
		/// index 4 is the 5-minute Minutes entry.
		/// </summary>
		private const int defaultItemIndex = 4;
		/// <summary>
		/// Cached so that the += in AddAppointmentReminder and the -= in internalRemoveItem use the
		/// same delegate instance; it is created on first use by the SubObjectDisposedEventHandler
		/// property.
		/// </summary>
		private SubObjectDisposedEventHandler subObjectDisposedEventHandler;
		/// <summary>
		/// True only while internalRemoveItem runs, so SelectedIndexChanged raised by a row removal
		/// does not refresh the labels once per removed row.
		/// </summary>
		private bool removingItem = false;

		/// <summary>
		/// -1 shows no image; it becomes 0 when LoadDefaultReminderImage puts the calendar's
		/// reminder image in slot 0.
		/// </summary>
		private int defaultImageIndex = -1;

		#endregion
		
		
		public ReminderDialog(UltraCalendarInfo owningCalendarInfo)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			
			//Create reminder timer (runs every 60 sec)...
			this.tmrDueTime = Utilities.CreateTimer( components );
			// 60000 ms gives one refresh per minute; AddAppointmentReminder turns the timer on,
			// and the tick handler switches it off and back on itself.
			this.tmrDueTime.Interval = 60000;
			this.tmrDueTime.Tick += new EventHandler(this.tmrDueTime_Tick);

			this.InitializeDialogStrings();

			if( owningCalendarInfo == null )
			{
				throw new ArgumentNullException();
			}
			this.owningCalendarInfo = owningCalendarInfo;

			// Order matters, because defaultItemIndex picks the default by position; each entry
			// carries the units and interval later handed to Reminder.Snooze.
			cboSnoozeIntervals.Items.AddRange( new object[]
				{
					new SnoozeTimeItem(SnoozeIntervalUnits.MinutesBefore , 15),
					new SnoozeTimeItem(SnoozeIntervalUnits.MinutesBefore , 10),
					new SnoozeTimeItem(SnoozeIntervalUnits.MinutesBefore , 5),
					new SnoozeTimeItem(SnoozeIntervalUnits.HoursBefore , 0),
					new SnoozeTimeItem(SnoozeIntervalUnits.Minutes , 5),
					new SnoozeTimeItem(SnoozeIntervalUnits.Minutes , 10),
					new SnoozeTimeItem(SnoozeIntervalUnits.Minutes , 15),
					new SnoozeTimeItem(SnoozeIntervalUnits.Minutes , 30),
					new SnoozeTimeItem(SnoozeIntervalUnits.Hours , 1),
					new SnoozeTimeItem(SnoozeIntervalUnits.Hours , 2),
					new SnoozeTimeItem(SnoozeIntervalUnits.Hours , 4),
					new SnoozeTimeItem(SnoozeIntervalUnits.Hours , 8),
					new SnoozeTimeItem(SnoozeIntervalUnits.Hours , 12),
					new SnoozeTimeItem(SnoozeIntervalUnits.Days , 1),
					new SnoozeTimeItem(SnoozeIntervalUnits.Days , 2),
					new SnoozeTimeItem(SnoozeIntervalUnits.Days , 3),
					new SnoozeTimeItem(SnoozeIntervalUnits.Days , 4),
					new SnoozeTimeItem(SnoozeIntervalUnits.Days , 7)
				 
				});
			// Select the default item after adding the items, because the index may differ by culture by the item list is culture-independent.
			this.cboSnoozeIntervals.SelectedIndex = ReminderDialog.defaultItemIndex;
			
			
						
			//Initialize form icon
			Stream stream = this.GetType().Module.Assembly.GetManifestResourceStream( this.GetType() , "bell.ico" );
			// The icon is built from the embedded bell.ico resource at 16x16, and the stream is
			// closed once the Icon has been constructed.
			this.Icon = new System.Drawing.Icon(stream, 16, 16);
			stream.Close();

			// This has to follow the assignment of owningCalendarInfo, because it reads
			// ReminderImage from it.
			LoadDefaultReminderImage();
			InitializeButtonSizes();
		}
		/// <summary>
		/// Applies resource-defined button sizes while keeping the Dismiss button's bottom-right
		/// corner fixed and the original gap before Open Item. With the designer layout, Dismiss
		/// ends at (438,234) and the gap is 344-334=10. A 110-wide Dismiss then moves to x=328, and
		/// an Open Item of width w goes to x=328-(w+10). Dismiss All is only resized, not moved.
		/// </summary>
		private void InitializeButtonSizes()
		{
			System.Drawing.Size szMinimumDismissAll = (Size)SR.GetObject("ReminderDialogDismissAllButtonSize");
			System.Drawing.Size szMinimumOpenItem = (Size)SR.GetObject("ReminderDialogOpenItemButtonSize");
			System.Drawing.Size szMinimumDismiss = (Size)SR.GetObject("ReminderDialogDismissButtonSize");

			// The gap is measured before any size changes; afterwards the old positions are lost.
			int nOriginalMarginFromOpenItemToDismiss = this.cmdDismiss.Left - this.cmdOpenItem.Right;
			
			Point pntBottomRight = new Point(this.cmdDismiss.Right,this.cmdDismiss.Bottom);
			this.cmdDismiss.Size = szMinimumDismiss;
			this.cmdDismissAll.Size = szMinimumDismissAll;
			this.cmdOpenItem.Size = szMinimumOpenItem;
			
			// Change the location of the dismiss button to adjust for the change in size
			this.cmdDismiss.Location = new Point(pntBottomRight.X-szMinimumDismiss.Width, pntBottomRight.Y-szMinimumDismiss.Height);

			// X now holds the resized Dismiss button's left edge, which Open Item is placed
			// against.
			pntBottomRight.X = pntBottomRight.X- szMinimumDismiss.Width ;

			// Change the location of the open items to adjust for hte change in size.  preserve the margin between the 2 buttons.
			this.cmdOpenItem.Location = new Point(
				pntBottomRight.X - (szMinimumOpenItem.Width + nOriginalMarginFromOpenItemToDismiss),
				pntBottomRight.Y - szMinimumOpenItem.Height);
		}

		/// <summary>
		/// The components container owns the image list and is passed to the timer factory, so
		/// disposing it releases them with the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Private

		/// <summary>
		/// Runs after InitializeComponent, so the localized resource strings replace the designer's
		/// default text.
		/// </summary>
		private void InitializeDialogStrings()
		{
			//Initialize our text
			this.cmdDismissAll.Text = SR.GetString("ReminderDismissAll");
			this.colDue.Text = SR.GetString("ReminderDueIn");
			this.colSubject.Text = SR.GetString("LDR_AppointmentDialog_Subject");			
			this.cmdOpenItem.Text = SR.GetString("ReminderOpenItem");
			this.cmdSnooze.Text = SR.GetString("ReminderSnooze");
			this.lblSnooze.Text = SR.GetString("ReminderClickSnooze");
			this.cmdDismiss.Text = SR.GetString("ReminderDismiss");
		}

		#endregion Private
		#region Windows Form Designer generated code
		
		/// <summary>
		/// Snooze is the AcceptButton, so Enter snoozes. The Closing and VisibleChanged handlers
		/// wired here drive the hide-instead-of-close behaviour.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cmdDismissAll = new System.Windows.Forms.Button();
			this.colDue = new System.Windows.Forms.ColumnHeader();
			this.cboSnoozeIntervals = new System.Windows.Forms.ComboBox();
			this.lvwAppointments = new System.Windows.Forms.ListView();
			this.colSubject = new System.Windows.Forms.ColumnHeader();
			this.ilsReminder = new System.Windows.Forms.ImageList(this.components);
			this.cmdOpenItem = new System.Windows.Forms.Button();
			this.cmdSnooze = new System.Windows.Forms.Button();
			this.picIcon = new System.Windows.Forms.PictureBox();
			this.lblStartTime = new System.Windows.Forms.Label();
			this.lblSnooze = new System.Windows.Forms.Label();
			this.lblLocation = new System.Windows.Forms.Label();
			this.cmdDismiss = new System.Windows.Forms.Button();
			this.lblSubject = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cmdDismissAll
			// 
			this.cmdDismissAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdDismissAll.Location = new System.Drawing.Point(12, 210);
			this.cmdDismissAll.Name = "cmdDismissAll";
			this.cmdDismissAll.Size = new System.Drawing.Size(94, 24);
			this.cmdDismissAll.TabIndex = 4;
			this.cmdDismissAll.Text = "Dismiss &All";
			this.cmdDismissAll.Click += new System.EventHandler(this.cmdDismissAll_Click);
			// 
			// colDue
			// 
			this.colDue.Text = "Due in";
			this.colDue.Width = 100;
			// 
			// cboSnoozeIntervals
			// 
			this.cboSnoozeIntervals.DropDownWidth = 312;
			this.cboSnoozeIntervals.ItemHeight = 13;
			this.cboSnoozeIntervals.Location = new System.Drawing.Point(12, 258);
			this.cboSnoozeIntervals.Name = "cboSnoozeIntervals";
			this.cboSnoozeIntervals.Size = new System.Drawing.Size(324, 21);
			this.cboSnoozeIntervals.TabIndex = 8;
			// 
			// lvwAppointments
			// 
			this.lvwAppointments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.colSubject,
																							  this.colDue});
			this.lvwAppointments.FullRowSelect = true;
			this.lvwAppointments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvwAppointments.HideSelection = false;
			this.lvwAppointments.LabelWrap = false;
			this.lvwAppointments.Location = new System.Drawing.Point(12, 78);
			this.lvwAppointments.Name = "lvwAppointments";
			this.lvwAppointments.Size = new System.Drawing.Size(424, 125);
			this.lvwAppointments.SmallImageList = this.ilsReminder;
			this.lvwAppointments.TabIndex = 3;
			this.lvwAppointments.View = System.Windows.Forms.View.Details;
			this.lvwAppointments.SelectedIndexChanged += new System.EventHandler(this.lvwAppointments_SelectedIndexChanged);
			// 
			// colSubject
			// 
			this.colSubject.Text = "Subject";
			this.colSubject.Width = 300;
			// 
			// ilsReminder
			// 
			this.ilsReminder.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ilsReminder.ImageSize = new System.Drawing.Size(16, 16);
			this.ilsReminder.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// cmdOpenItem
			// 
			this.cmdOpenItem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdOpenItem.Location = new System.Drawing.Point(240, 210);
			this.cmdOpenItem.Name = "cmdOpenItem";
			this.cmdOpenItem.Size = new System.Drawing.Size(94, 24);
			this.cmdOpenItem.TabIndex = 5;
			this.cmdOpenItem.Text = "&Open Item";
			this.cmdOpenItem.Click += new System.EventHandler(this.cmdOpenItem_Click);
			// 
			// cmdSnooze
			// 
			this.cmdSnooze.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdSnooze.Location = new System.Drawing.Point(344, 258);
			this.cmdSnooze.Name = "cmdSnooze";
			this.cmdSnooze.Size = new System.Drawing.Size(94, 24);
			this.cmdSnooze.TabIndex = 9;
			this.cmdSnooze.Text = "&Snooze";
			this.cmdSnooze.Click += new System.EventHandler(this.cmdSnooze_Click);
			// 
			// picIcon
			// 
			this.picIcon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.picIcon.Location = new System.Drawing.Point(10, 16);
			this.picIcon.Name = "picIcon";
			this.picIcon.Size = new System.Drawing.Size(16, 16);
			this.picIcon.TabIndex = 0;
			this.picIcon.TabStop = false;
			// 
			// lblStartTime
			// 
			this.lblStartTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblStartTime.Location = new System.Drawing.Point(31, 40);
			this.lblStartTime.Name = "lblStartTime";
			this.lblStartTime.Size = new System.Drawing.Size(401, 16);
			this.lblStartTime.TabIndex = 1;
			this.lblStartTime.Text = "lblStartTime";
			// 
			// lblSnooze
			// 
			this.lblSnooze.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSnooze.Location = new System.Drawing.Point(12, 240);
			this.lblSnooze.Name = "lblSnooze";
			this.lblSnooze.Size = new System.Drawing.Size(316, 16);
			this.lblSnooze.TabIndex = 7;
			this.lblSnooze.Text = "&Click Snooze to be reminded again in:";
			// 
			// lblLocation
			// 
			this.lblLocation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLocation.Location = new System.Drawing.Point(31, 57);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(401, 16);
			this.lblLocation.TabIndex = 2;
			this.lblLocation.Text = "lblLocation";
			// 
			// cmdDismiss
			// 
			this.cmdDismiss.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdDismiss.Location = new System.Drawing.Point(344, 210);
			this.cmdDismiss.Name = "cmdDismiss";
			this.cmdDismiss.Size = new System.Drawing.Size(94, 24);
			this.cmdDismiss.TabIndex = 6;
			this.cmdDismiss.Text = "&Dismiss";
			this.cmdDismiss.Click += new System.EventHandler(this.cmdDismiss_Click);
			// 
			// lblSubject
			// 
			this.lblSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblSubject.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSubject.Location = new System.Drawing.Point(31, 16);
			this.lblSubject.Name = "lblSubject";
			this.lblSubject.Size = new System.Drawing.Size(401, 16);
			this.lblSubject.TabIndex = 0;
			this.lblSubject.Text = "lblSubject";
			// 
			// ReminderDialog
			// 
			this.AcceptButton = this.cmdSnooze;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(446, 293);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblLocation,
																		  this.cmdSnooze,
																		  this.cmdDismiss,
																		  this.cmdOpenItem,
																		  this.cboSnoozeIntervals,
																		  this.lblSnooze,
																		  this.lvwAppointments,
																		  this.lblStartTime,
																		  this.lblSubject,
																		  this.cmdDismissAll,
																		  this.picIcon});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "ReminderDialog";
			this.Text = "frmReminder";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmReminder_Closing);
			this.VisibleChanged += new System.EventHandler(this.frmReminder_VisibleChanged);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// A null appointment throws. An appointment that is already listed only has its row
		/// refreshed, so it never gets a second row or a second event subscription. A new row is
		/// filled, subscribed, added and selected if it is the only row; then the caption is
		/// updated and the timer restarted.
		/// </summary>
		public void AddAppointmentReminder(Appointment appointment)
		{
			if(appointment == null)
			{
				throw new ArgumentNullException();
			}

			// This back-reference is set even for duplicates; frmReminder_Closing clears it again
			// for live appointments.
			appointment.reminderDialog = this;
			
			foreach(System.Windows.Forms.ListViewItem item in this.lvwAppointments.Items)
			{
				if(item.Tag == appointment)
				{
					SetListItemValuesFromAppointment(item,appointment);
					
					return;
				}
			}
			
			
			//Create a list item for this entry
			System.Windows.Forms.ListViewItem lvwItem = new System.Windows.Forms.ListViewItem();
			SetListItemValuesFromAppointment(lvwItem, appointment);
			// Subscribed only for new rows, so each listed appointment has exactly one handler,
			// which internalRemoveItem removes.
			appointment.SubObjectDisposed += SubObjectDisposedEventHandler;
				

				
			lvwAppointments.Items.Add(lvwItem);

			//This will force an update of all form fields
			if(this.lvwAppointments.SelectedItems.Count == 0 && lvwAppointments.Items.Count == 1)
			{
				// This happens only when the list was empty and nothing was selected. Selecting
				// raises SelectedIndexChanged, which fills the labels and enables the buttons.
				lvwItem.Selected = true;
			}

			UpdateFormCaption();

			// The timer is turned back on here because the tick handler leaves it off once the
			// list has emptied.
			this.tmrDueTime.Enabled = true;
		}

		/// <summary>
		/// Each call that finds an appearance image appends that image to ilsReminder and points
		/// the row at the last slot. Those appended images remain until the dialog hides and
		/// LoadDefaultReminderImage clears the list.
		/// </summary>
		private void SetListItemValuesFromAppointment( System.Windows.Forms.ListViewItem item, Appointment appt )
		{
			item.Text = appt.Subject;
			
			if( appt.HasAppearance == true && appt.Appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) 
					&& appt.Appearance.Image is Image )
			{
				this.ilsReminder.Images.Add( (Image)appt.Appearance.Image );
				
				item.ImageIndex = this.ilsReminder.Images.Count-1;
			}
			else
			{
				item.ImageIndex = defaultImageIndex;
			}

			//Add the due time
			string due = GetDueTimeString( appt.StartDateTime );

			// A new ListViewItem has one subitem, its own text, so a count of 1 or less means the
			// due column has not been added yet.
			if ( item.SubItems.Count <= 1 )
				item.SubItems.Add(due);
			else
			{
				// The row is rewritten and redrawn only when the due text has changed, which
				// avoids needless repaints.
				if ( item.SubItems[1].Text != due )
				{
					item.SubItems[1].Text = GetDueTimeString(appt.StartDateTime);
					this.lvwAppointments.Invalidate( item.Bounds );
				}
			}

			// Tag is what the dismiss, snooze, tick and disposal handlers use to get back to the
			// appointment.
			item.Tag = appt;
		}

		/// <summary>
		/// Exactly one row uses the singular title; any other count, including zero, goes into the
		/// plural format string.
		/// </summary>
		private void UpdateFormCaption()
		{
			int numberOfItems = this.lvwAppointments.Items.Count;

			if( numberOfItems == 1 )
			{
				this.Text = SR.GetString("ReminderDialogTitleSingleReminder");
			}
			else
			{
				this.Text = SR.GetString("ReminderDialogTitleMultipleReminders" , numberOfItems);
			}
		}

		/// <summary>
		/// ts is start minus now, so a positive value means upcoming. The unit is picked by
		/// magnitude: under 60 minutes, under 24 hours, under 7 days, under 30 days (weeks),
		/// otherwise months taken as days/30. Within a unit, 1.5 or more uses the plural string
		/// with the raw double, 0.5 or more uses the "one" string, and anything smaller uses
		/// "zero". Example: 90 minutes ahead fails the minute test, gives hours=1.5 and uses
		/// MultipleHoursBefore with 1.5.
		/// </summary>
		private string GetDueTimeString( DateTime apptStartTime )
		{
			TimeSpan ts = apptStartTime.Subtract( System.DateTime.Now);
			
			double totalTimeMinutes = ts.TotalMinutes;
			double totalTimeHours = Math.Abs(ts.TotalHours);
			double totalTimeDays = Math.Abs(ts.TotalDays);
			double totalTimeWeeks = Math.Abs(totalTimeDays/7);
			double totalTimeMonths = Math.Abs(totalTimeDays/30);
			// Start times up to 30 seconds in the past still count as upcoming. Example: 20
			// seconds late gives -0.33 minutes, which falls through to ZeroMinutesBefore.
			bool appointmentStartBeforeNow = totalTimeMinutes < -0.5;

			if (appointmentStartBeforeNow)
			{
				// Only minutes need this, because the other units were already taken as absolute
				// values. Example: 40 minutes late becomes 40 and selects MultipleMinutesOverdue.
				totalTimeMinutes = Math.Abs(totalTimeMinutes);
			}

			//Morning call is in: x minutes
			if(totalTimeMinutes < 60)
			{
				// We use 1.5 since we are using total min. We don't
				// want a situation where we could be "due in 1 minutes" since this takes up 
				// screen space
				if (totalTimeMinutes >= 1.5)
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemMultipleMinutesOverdue" , totalTimeMinutes );
						//due overdue by 26 min(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemMultipleMinutesBefore" , totalTimeMinutes);
						//due in 48 min(s)
					}
				}
				else if (totalTimeMinutes >= 0.5)
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemOneMinuteOverdue");
						//due overdue by 1 min(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemOneMinuteBefore");
						//due in 1 min(s)
					}
				}
				else
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemZeroMinutesOverdue");
						//due overdue by 0 min(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemZeroMinutesBefore");
						//due in 0 min(s)
					}
				}
			}
			//Morning call is in: x hours
			else if(totalTimeHours < 24)
			{
				if (totalTimeHours >= 1.5)
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemMultipleHoursOverdue" , totalTimeHours);
						//due overdue by 3 hour(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemMultipleHoursBefore" , totalTimeHours);
						//due in 3 hour(s)
					}
				}
				else if (totalTimeHours >= 0.5)
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemOneHourOverdue");
						//due overdue by 1 hour(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemOneHourBefore");
						//due in 1 hour(s)
					}
				}
				else
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemZeroHoursOverdue");
						//due overdue by 0 hour(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemZeroHoursBefore");
						//due in 0 hour(s)
					}
				}
			}
			//Morning call is in: x days
			else if(totalTimeDays < 7)
			{
				if (totalTimeDays >= 1.5)
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemMultipleDaysOverdue" , totalTimeDays);
						//due overdue by 3 day(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemMultipleDaysBefore" , totalTimeDays);
						//due in 3 day(s)
					}
				}
				else if (totalTimeDays >= 0.5)
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemOneDayOverdue");
						//due overdue by 1 day(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemOneDayBefore");
						//due in 1 day(s)
					}
				}
				else
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemZeroDaysOverdue");
						//due overdue by 0 day(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemZeroDaysBefore");
						//due in 0 day(s)
					}
				}
			}
			//Morning call is in: x weeks
			else if(totalTimeDays < 30)
			{
				if (totalTimeWeeks >= 1.5)
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemMultipleWeeksOverdue", totalTimeWeeks );
						//due overdue by 3 week(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemMultipleWeeksBefore", totalTimeWeeks );
						//due in 3 week(s)
					}
				}
				else if (totalTimeWeeks >= 0.5)
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemOneWeekOverdue");
						//due overdue by 1 week(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemOneWeekBefore");
						//due in 1 week(s)
					}
				}
				else
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemZeroWeeksOverdue");
						//due overdue by 0 week(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemZeroWeeksBefore");
						//due in 0 week(s)
					}
				}


			}
			//Morning call is in: x months
			else
			{
				if (totalTimeMonths >= 1.5)
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemMultipleMonthsOverdue", totalTimeMonths );
						//due overdue by 3 month(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemMultipleMonthsBefore", totalTimeMonths );
						//due in 3 month(s)
					}
				}
				else if (totalTimeMonths >= 0.5)
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemOneMonthOverdue");
						//due overdue by 1 month(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemOneMonthBefore");
						//due in 1 month(s)
					}
				}
				else
				{
					if (appointmentStartBeforeNow)
					{
						return SR.GetString("ReminderDialogItemZeroMonthsOverdue");
						//due overdue by 0 month(s)
					}
					else
					{
						return SR.GetString("ReminderDialogItemZeroMonthsBefore");
						//due in 0 month(s)
					}
				}			
			}
		
		}

		/// <summary>
		/// If selectedOnly is set and nothing is selected, the focused row is dismissed, or the
		/// first row when nothing has focus. Otherwise matching rows are removed with their
		/// reminders disabled.
		/// </summary>
		private void DismissAppointmentReminders(System.Windows.Forms.ListView listView , bool selectedOnly)
		{
			Appointment appt = null;
			System.Windows.Forms.ListViewItem item;

			if(selectedOnly && this.lvwAppointments.SelectedItems.Count == 0)
			{
				//If our user has attempted to dismiss with nothing selected choose the focus item if there is one
				//otherwise choose the first available item.
				if(lvwAppointments.FocusedItem == null)
				{
					item = lvwAppointments.Items[0];
				}
				else
				{
					item = lvwAppointments.FocusedItem;
				}

				appt = item.Tag as Appointment;
				internalRemoveItem(appt , item , true);
			}
			else
			{
				// The loop runs backwards so that removing a row does not shift the indexes still
				// to be visited.
				for(int i = this.lvwAppointments.Items.Count-1 ; i >= 0; i-- )
				{
					item = this.lvwAppointments.Items[i];

					if(selectedOnly == false || item.Selected == true)
					{
						appt = item.Tag as Appointment;
						internalRemoveItem(appt , item , true);
					}
				}
			}

			// The refresh is done here because removingItem suppressed it during the removals.
			if(this.lvwAppointments.Items.Count == 0)
			{
				this.Hide();
			}
			else
			{
				UpdateSelectedItemDisplay();
				UpdateFormCaption();
			}

		}

		/// <summary>
		/// Shared by the dismiss, snooze, open and disposal paths; only dismiss passes true to turn
		/// the reminder off.
		/// </summary>
		private void internalRemoveItem( Appointment appt , System.Windows.Forms.ListViewItem item , bool disableAppointment )
		{
			//We set a flag that prevents us from updating our item selection display
			//because we don't want this to get called once for every item removal
			this.removingItem = true;

			//Disable the appointment after it has been dismissed.
			if( disableAppointment && appt != null && appt.Disposed == false )
			{
				// Disabling is skipped for disposed appointments, whose Reminder is not touched.
				appt.Reminder.Enabled = false;
			}

			if(appt != null)
			{
				// The cached delegate is used, so this undoes the exact subscription made in
				// AddAppointmentReminder.
				appt.SubObjectDisposed -= SubObjectDisposedEventHandler;
			}
			
			
			this.lvwAppointments.Items.Remove(item);

			this.removingItem = false;
		}

		/// <summary>
		/// Clearing drops any appointment images that SetListItemValuesFromAppointment appended.
		/// The index is set only when the calendar has a reminder image, and that image always goes
		/// into slot 0.
		/// </summary>
		private void LoadDefaultReminderImage()
		{
			this.ilsReminder.Images.Clear();

			if(this.owningCalendarInfo.ReminderImage != null)
			{
				this.ilsReminder.Images.Add(this.owningCalendarInfo.ReminderImage);
				this.defaultImageIndex = 0;
			}
		}


		/// <summary>
		/// With several rows selected, generic texts and the selection count are shown. Otherwise
		/// the focused row, or else the first row, supplies the location, start and subject, plus
		/// its image when its index is not -1.
		/// </summary>
		private void UpdateSelectedItemDisplay()
		{
			if(lvwAppointments.Items.Count == 0)
			{
				this.Hide();
				return;
			}

			if(this.lvwAppointments.SelectedItems.Count > 1)
			{
				this.picIcon.Image = null;
				this.lblLocation.Text = SR.GetString("ReminderDialogMultipleItemsSelectedLocation");
				this.lblSubject.Text = SR.GetString("ReminderDialogMultipleItemsSelectedSubject");
				this.lblStartTime.Text = SR.GetString("ReminderDialogMultipleItemsSelectedStartTime" , this.lvwAppointments.SelectedItems.Count);
				return;
			}

			//Select the first item if theres none selected
			System.Windows.Forms.ListViewItem item = null;
		
			if(this.lvwAppointments.FocusedItem == null)
			{
				item = this.lvwAppointments.Items[0];
			}
			else
			{
				item = this.lvwAppointments.FocusedItem;
			}

			Appointment appt = item.Tag as Appointment;
			if(appt == null)
			{
				return;
			}
			
			this.lblLocation.Text = SR.GetString("ReminderDialogSingleItemSelectedLocation" , appt.Location);
			this.lblStartTime.Text = SR.GetString("ReminderDialogSingleItemSelectedStartTime" , appt.StartDateTime);
			this.lblSubject.Text = SR.GetString("ReminderDialogSingleItemSelectedSubject" , appt.Subject);

			if(item.ImageIndex != -1)
			{
				this.picIcon.Image = item.ImageList.Images[item.ImageIndex];
			}
			else
			{
				this.picIcon.Image = null;
			}
		}
		
		/// <summary>
		/// The row goes first, unhooking the disposed handler, and the reminder stays enabled so
		/// Snooze can reschedule it with the chosen units and interval.
		/// </summary>
		private void SnoozeItem(System.Windows.Forms.ListViewItem item , SnoozeTimeItem sti)
		{
			Appointment appt = item.Tag as Appointment;

			this.internalRemoveItem(appt , item , false);

			appt.Reminder.Snooze(sti.SnoozeIntervalUnits , sti.Interval);
		}

		#region Private SubObject Event Handling

		/// <summary>
		/// Lazily builds one delegate for the dialog's lifetime so that subscription and
		/// unsubscription match.
		/// </summary>
		private SubObjectDisposedEventHandler SubObjectDisposedEventHandler
		{
			get
			{
				if(this.subObjectDisposedEventHandler == null)
				{
					this.subObjectDisposedEventHandler = new SubObjectDisposedEventHandler(OnSubObjectDisposedChanged);
				}

				return this.subObjectDisposedEventHandler;
			}
		}

		/// <summary>
		/// Removes the row of a disposed appointment without touching its reminder. The loop stops
		/// at the first match because each appointment has at most one row.
		/// </summary>
		protected void OnSubObjectDisposedChanged(SubObjectBase notifier)
		{
			foreach(System.Windows.Forms.ListViewItem item in lvwAppointments.Items)
			{
				if(item.Tag == notifier)
				{
					internalRemoveItem((Appointment)notifier , item , false);
					break;
				}
			}
				
			if(lvwAppointments.Items.Count == 0)
			{
				this.Hide();
			}
		}

		#endregion Private SubObject event handling

		#region Form Event Handlers
		#region Form Button Click events

		private void cmdDismissAll_Click(object sender, EventArgs e)
		{
			this.DismissAppointmentReminders( this.lvwAppointments , false);
		}

		/// <summary>
		/// Passing true limits dismissal to the selection, or to the focused or first row when
		/// nothing is selected.
		/// </summary>
		private void cmdDismiss_Click(object sender, EventArgs e)
		{
			this.DismissAppointmentReminders( this.lvwAppointments , true);
		}

		/// <summary>
		/// Runs backwards so rows of appointments that have since been disposed can be removed
		/// mid-loop; each selected live appointment is opened through the owning calendar info.
		/// </summary>
		private void cmdOpenItem_Click(object sender, EventArgs e)
		{
			
			for( int i = this.lvwAppointments.Items.Count -1; i >= 0 ; i-- )
			{
				System.Windows.Forms.ListViewItem item = this.lvwAppointments.Items[i];

				if(item.Selected == true)
				{
					Appointment appt = item.Tag as Appointment;

					if(appt != null)
					{
						if(appt.Disposed == true)
						{
							internalRemoveItem(appt , item , false);
						}
						else
						{
							owningCalendarInfo.DisplayAppointmentDialog( appt );
						}
					}
				}
			}
		}

		#endregion Form Button Click events

		/// <summary>
		/// Switching the timer off while rows update, and back on afterwards, restarts the full
		/// 60-second wait. With no rows it stays off and the form hides.
		/// </summary>
		private void tmrDueTime_Tick(object sender, EventArgs e)
		{
			//Disable our timer
			tmrDueTime.Enabled = false;

			String timeStr = String.Empty;
			
			//Update each item
			foreach(System.Windows.Forms.ListViewItem item in this.lvwAppointments.Items)
			{
				//Update our due string and redraw only if changed.
				timeStr = GetDueTimeString( ((Appointment)item.Tag).StartDateTime );
				
				// SubItems[1] exists because every row went through
				// SetListItemValuesFromAppointment before being added.
				if(timeStr != item.SubItems[1].Text)
				{
					item.SubItems[1].Text = timeStr;
					
					// We should invalidate the whole item bounds so the text doesn't get clipped.
					this.lvwAppointments.Invalidate(item.Bounds);
				}
			}

			if(this.lvwAppointments.Items.Count == 0)
			{
				this.Hide();
			}
			else
			{
				tmrDueTime.Enabled = true;
			}
		}

		/// <summary>
		/// Skipped during removals. The Snooze, Dismiss and Open Item buttons are enabled only
		/// while at least one row is selected.
		/// </summary>
		private void lvwAppointments_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(removingItem == true)
			{
				return;
			}
			
			UpdateSelectedItemDisplay();
			
			this.cmdSnooze.Enabled = this.lvwAppointments.SelectedItems.Count != 0;
			this.cmdDismiss.Enabled = this.cmdSnooze.Enabled;
			this.cmdOpenItem.Enabled = this.cmdSnooze.Enabled;
		}

		/// <summary>
		/// The combo text, not SelectedItem, is converted through SnoozeTimeItem's explicit
		/// conversion, so typed text takes the same path. Any exception shows a warning and snoozes
		/// nothing.
		/// </summary>
		private void cmdSnooze_Click(object sender, EventArgs e)
		{
			SnoozeTimeItem sti;
			try
			{
				sti = (SnoozeTimeItem)this.cboSnoozeIntervals.Text;
			}
			catch(Exception)
			{
				System.Windows.Forms.MessageBox.Show(  this , SR.GetString("ReminderDialogSnoozeTimeInvalid") , 
					SR.GetString("ReminderDialogMessageTitle") , MessageBoxButtons.OK , MessageBoxIcon.Exclamation );
				return;
			}

			// With several rows selected, each is snoozed in reverse order so removals do not
			// disturb the indexes. With none selected, the focused or first row is used; otherwise
			// the single selected row.
			if(this.lvwAppointments.SelectedItems.Count > 1)
			{
				for( int i = this.lvwAppointments.Items.Count -1; i >= 0 ; i-- )
				{
					if(this.lvwAppointments.Items[i].Selected == true)
					{
						SnoozeItem(this.lvwAppointments.Items[i] , sti );
					}
				}

			}
			else if(this.lvwAppointments.SelectedItems.Count == 0)
			{
				if(lvwAppointments.FocusedItem != null)
				{
					SnoozeItem(lvwAppointments.FocusedItem , sti );

				}
				else
				{
					SnoozeItem(lvwAppointments.Items[0] , sti );
				}
			}
			else
			{
				SnoozeItem(lvwAppointments.SelectedItems[0] , sti );
			}

			// The caption is updated in both cases, because the row count has changed.
			if(this.lvwAppointments.Items.Count == 0)
			{
				this.Hide();
			}
			else
			{
				UpdateSelectedItemDisplay();
			}

			UpdateFormCaption();

		}


		/// <summary>
		/// Cancelling keeps the form alive for reuse. Each live appointment loses its
		/// back-reference, and those with reminders still enabled are snoozed for 5 minutes before
		/// the list is cleared and the form hidden.
		/// </summary>
		private void frmReminder_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//We set cancel to mimic the behavior of forms like outlook, the form is never really closed but simply
			//dismissed.
			e.Cancel = true;

			//Snooze all items that have not been explicitly dismissed.
			//Outlook does this.
			Appointment appt = null;
			foreach(System.Windows.Forms.ListViewItem item in this.lvwAppointments.Items)
			{
				appt = item.Tag as Appointment;

				if(appt != null && appt.Disposed == false )
				{
					appt.reminderDialog = null;
				}

				if(appt.Disposed == false && appt.Reminder.Enabled == true)
				{
					appt.Reminder.Snooze(SnoozeIntervalUnits.Minutes , 5);
				}
			}
			this.lvwAppointments.Items.Clear();
			this.Hide();
		}

		/// <summary>
		/// A hide resets the image list and tells the owner the dialog closed; a show restores the
		/// default snooze interval when the list is long enough to contain it.
		/// </summary>
		private void frmReminder_VisibleChanged(object sender, EventArgs e)
		{
			if( this.Visible == false )
			{
				LoadDefaultReminderImage();
			}
			else
			{
				if(this.cboSnoozeIntervals.Items.Count > defaultItemIndex)
				{
					this.cboSnoozeIntervals.SelectedIndex = defaultItemIndex;
				}
			}

			if(this.Visible == false && owningCalendarInfo != null)
			{
				owningCalendarInfo.FireAfterCloseReminderDialog();
			}

		}


		#endregion Form Event Handlers
	}
}
