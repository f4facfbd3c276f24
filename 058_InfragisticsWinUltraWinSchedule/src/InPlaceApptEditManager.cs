using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.DayView;
using System.Diagnostics;
using ActShared = Act.Shared;
using System.Security;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinSchedule
{
	#region InPlaceApptEditManager Internal Class
	/// <summary>
	/// Class used by UltraDayView to manage appointment edit-in-place processing.
	/// </summary>
	internal class InPlaceApptEditManager
	{
		// ************************************************************************
		// Private members
		// ************************************************************************
		private UltraDayView dayView;

		// state
		private Appointment appointment;
		private DateTime appointmentDate;
		private Appointment lastEditAppointment;
		private DateTime lastEditAppointmentDate;
		/// <summary>
		/// -1 means no caret position has been saved; EnterEditMode restores only values above -1.
		/// </summary>
		private int lastEditCaretPosition = -1;
		private bool restoreLastCaretPosition;

		private InPlaceTextBoxBase editor;
		private Timer editorDelayTimer;
		private bool editInProgress;

		// ************************************************************************
		// Constructor
		// ************************************************************************
		internal InPlaceApptEditManager( UltraDayView dayView )
		{
			this.dayView = dayView;
		}

		// ************************************************************************
		// Public Properties
		// ************************************************************************
		internal InPlaceTextBoxBase Editor
		{
			get
			{
				if ( this.editor == null )
				{
					if (UltraScheduleControlBase.HasUnmanagedCodeRights)
						this.editor = new InPlaceTextBox( this.dayView );
					else
						this.editor = new InPlaceTextBoxBase( this.dayView );

					this.editor.Hide();
					this.editor.SelectTextOnGotFocus = false;
					this.editor.Multiline = true;
					this.dayView.Controls.Add( this.editor );
				}
				return this.editor;
			}
		}

		internal bool EditInProgress
		{
			get
			{
				return this.editInProgress;
			}
		}

		internal bool EditIsPending
		{
			get
			{
				// True while the 400 ms delay before entering edit mode is still running.
				return this.EditorDelayTimer.Enabled;
			}
		}

		internal Appointment Appointment
		{
			get
			{
				return this.appointment;
			}
		}

		internal DateTime AppointmentDate
		{
			get
			{
				return this.appointmentDate;
			}
		}

		private Timer EditorDelayTimer
		{
			get
			{
				if ( this.editorDelayTimer == null )
				{
					this.editorDelayTimer = Win.Utilities.CreateTimer();
					this.editorDelayTimer.Enabled = false;
					this.editorDelayTimer.Tick += new EventHandler( this.EditorDelayExpired );
				}
				return this.editorDelayTimer;
			}
		}

		// ************************************************************************
		// Public methods
		// ************************************************************************
		internal void StartEdit( Appointment appt, DateTime date, bool restoreLastCaretPosition )
		{
			this.StartEdit( appt, date, restoreLastCaretPosition, true );
		}

		/// <summary>
		/// Order matters: the BeforeAppointmentEdited event can cancel, then any pending delay is
		/// stopped and any current edit is committed before the new appointment is stored.
		/// </summary>
		internal void StartEdit( Appointment appt, DateTime date, bool restoreLastCaretPosition, bool delayEnterEditMode )
		{
			if ( appt == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_83") );

			// check the locked property
			if ( appt.Locked ) 
				return;

			CancelableAppointmentEventArgs cancelArgs;
			cancelArgs = new CancelableAppointmentEventArgs( appt );

			this.dayView.FireEvent( DayViewEventIds.BeforeAppointmentEdited, cancelArgs );

			if ( cancelArgs.Cancel )
				return;

			// if the editor is enabled, then let it go immediately
			// so we don't have to worry about weirdness with the date not
			// being correct
			if ( this.EditorDelayTimer.Enabled )
				this.EditorDelayTimer.Enabled = false;

			// if we are already in edit mode then end the current edit
			if ( this.EditInProgress )
				this.EndCurrentEdit( true );

			this.appointment = appt;
			this.appointmentDate = date;
			this.restoreLastCaretPosition = restoreLastCaretPosition;
			
			if ( delayEnterEditMode )
			{
				// A 400 ms delay before the editor appears; if no delay is wanted, the editor
				// opens at once.
				this.EditorDelayTimer.Interval = 400;
				this.EditorDelayTimer.Enabled = true;
			}
			else
			{
				this.EditorDelayTimer.Enabled = false;
				this.EnterEditMode();
			}
		}

		/// <summary>
		/// Ending when no edit is running only stops a pending delayed start.
		/// </summary>
		internal void EndCurrentEdit( bool commitChanges )
		{
			// don't do anything if edit is not in progress
			if ( !this.EditInProgress )
			{
				if ( this.EditorDelayTimer.Enabled )
					this.EditorDelayTimer.Enabled = false;

				return;
			}

			// Keep track of whether we are in edit mode since we may
			// be called recursively.
			//
			this.editInProgress = false;
			
			this.Editor.Hide();

			try
			{
				// The UI permission is asserted only when the day view shares this assembly's
				// public key, and is reverted after focus moves.
				UIPermission uiPermission = null;
				if ( DisposableObject.HasSamePublicKey( this.dayView.GetType() ) )
				{
					uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
					uiPermission.Assert();
				}

				this.dayView.Focus();

				if (uiPermission != null)
					UIPermission.RevertAssert();
			}
			catch ( Exception e )
			{
				// A failure to move focus is only traced, so the edit still ends and commits.
				ActShared.Diagnostics.Trace.WriteLine(e, ActShared.Diagnostics.TraceCategory.All, System.Diagnostics.TraceLevel.Info);
			}

			if ( this.appointment != null && commitChanges )
			{
				// updating the subject updates all selected appts, so
				// only update the subject of the current appt
				this.appointment.Subject = this.Editor.Text;

				AppointmentEventArgs appointmentArgs;
				appointmentArgs = new AppointmentEventArgs( this.appointment );

				this.dayView.FireEvent( DayViewEventIds.AfterAppointmentEdited, appointmentArgs );

			}
			this.lastEditAppointment = this.appointment;
			this.lastEditAppointmentDate = this.appointmentDate;
			// The caret is saved even on cancel, so a later StartEdit on the same appointment can
			// restore it.
			this.lastEditCaretPosition = this.Editor.SelectionStart;

			this.appointment = null;
		
			// The element is repainted only if the appointment is still in the collection, so
			// deleted appointments are skipped.
			if ( this.lastEditAppointment != null && this.dayView.CalendarInfo.Appointments.Contains( this.lastEditAppointment ) )
			{
				UIElement uiElement = this.dayView.GetUIElementFromAppointment( 
					this.lastEditAppointment, 
					this.lastEditAppointmentDate );

				if ( uiElement != null )
				{
					uiElement.DirtyChildElements( false );
					uiElement.Invalidate( true );
				}
			}



		}

		internal void OnDispose()
		{
			if ( this.editorDelayTimer != null )
			{
				this.editorDelayTimer.Enabled = false;
				this.editorDelayTimer.Tick -= new EventHandler( this.EditorDelayExpired );
				this.editorDelayTimer.Dispose();
			}
		}

		// ************************************************************************
		// Pivate methods
		// ************************************************************************
		private void EditorDelayExpired( object source, EventArgs e )
		{
			// A tick that arrives after the timer was disabled is ignored.
			if ( !this.EditorDelayTimer.Enabled )
				return;

			this.EditorDelayTimer.Enabled = false;
			this.EnterEditMode();
		}

		private void EnterEditMode()
		{
			// only drop into edit mode if our appointment is in the selected
			// collection (if it's not there, the widget doesn't need to be
			// in edit mode - since you can't have an appointment that is
			// not selected be in edit mode [although you can't enforce it
			// due to pju missing events issues and random user setting of 
			// the selected appointments])

			if ( !this.dayView.CalendarInfo.SelectedAppointments.Exists( this.appointment ) )
				return;

			this.Editor.Text = this.appointment.Subject;
			
			UIElement uiElement = 
				this.dayView.GetUIElementFromAppointment( this.appointment, this.appointmentDate );

			if ( uiElement != null )
			{
				
				if ( uiElement is AppointmentUIElement )
				{
					this.Editor.Bounds = ((AppointmentUIElement)uiElement).InPlaceEditorBounds;

					AppearanceData appearance = new AppearanceData();
					// Fixed mask used to request the appearance properties.
					AppearancePropFlags requestedAppFlags = (AppearancePropFlags)0x3FFFFFFFFL;

					if ( this.dayView.HasEditAppearance )
					{
						// The edit appearance is merged first, so its values take priority over
						// the appointment's resolved appearance.
						this.dayView.EditAppearance.MergeData( ref appearance, ref requestedAppFlags );
					}

					this.dayView.ResolveAppointmentAppearance( this.appointment, ref appearance, ref requestedAppFlags );

					this.Editor.ForeColor = appearance.ForeColor;
					this.Editor.BackColor = appearance.BackColor;

					this.EnsureFontFitsInEditor( ref appearance );

					Font font = new System.Drawing.Font( 
						appearance.FontData.Name,
						appearance.FontData.SizeInPoints, 
						FontStyleFromAppearance(appearance) );

					this.Editor.Font = font;
					font.Dispose();
				}
				else
				{
					this.Editor.Bounds = ((AllDayEventUIElement)uiElement).InPlaceEditorBounds;

					// first resolve out the normal appearance of the appt element
					AppearanceData appearance = new AppearanceData();
					AppearancePropFlags requestedAppFlags = (AppearancePropFlags)0x3FFFFFFFFL;

					if ( this.dayView.HasEditAppearance )
					{
						this.dayView.EditAppearance.MergeData( ref appearance, ref requestedAppFlags );
					}

					this.dayView.ResolveAllDayEventAppearance( this.appointment, ref appearance, ref requestedAppFlags );

					this.Editor.ForeColor = appearance.ForeColor;
					this.Editor.BackColor = appearance.BackColor;

					// now compare the font size of the resolved element we just obtained, versus the
					// time slot's default all day event size. If the default is larger than the element's
					// resolved font size, we set the editor's font to the element's size.
					AppearanceData appearance2 = new AppearanceData();
					AppearancePropFlags requestedAppFlags2 = (AppearancePropFlags)0x2000000L;

					this.dayView.ResolveAllDayEventAppearance( this.appointment, ref appearance2, ref requestedAppFlags2 );

					// The smaller of the resolved size and the plain font-size resolution is used,
					// so the editor text does not outgrow the all-day element.
					Font font = new System.Drawing.Font( 
						appearance.FontData.Name,
						Math.Min( appearance.FontData.SizeInPoints, appearance2.FontData.SizeInPoints ),
						FontStyleFromAppearance(appearance) );

					this.Editor.Font = font;
					font.Dispose();
				}
			
				// we have to get the edit in progress flag set to true BEFORE we clear
				// the old element. Otherwise, we simply conditionally force a reset of the
				// original element (so it show the subject text again while there is old information
				// hanging around in the edit control
				this.editInProgress = true;
				// dirty the element so it no longer shows the subject text
				uiElement.DirtyChildElements( false );
				uiElement.Invalidate( true );
				// show and focus our edit control so the user can see that
				// we are edit mode
				this.Editor.Show();

				try
				{
					UIPermission uiPermission = null;
					if ( DisposableObject.HasSamePublicKey( this.Editor.GetType() ) )
					{
						uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
						uiPermission.Assert();
					}

					this.Editor.Focus();

					if (uiPermission != null)
						UIPermission.RevertAssert();
				}
				catch ( Exception e )
				{
					ActShared.Diagnostics.Trace.WriteLine(e, ActShared.Diagnostics.TraceCategory.All, System.Diagnostics.TraceLevel.Info);
				}

				// if the appointment is the one that was being edited before we cancelled
				// the edit mode (ie. the window focus is being lost, so we don't want this
				// to be something that the user can persue after clicking away from the app
				// and back again, then restore the edit text's caret position
				if ( this.appointment.Equals( this.lastEditAppointment ) &&
					this.restoreLastCaretPosition == true &&
					this.lastEditCaretPosition > -1 )
				{
					this.Editor.SelectionStart = lastEditCaretPosition;
				}
			}
		}

		/// <summary>
		/// Lowers the font one point at a time until "Wy" fits the editor height. It stops once the
		/// size drops below 8 points, even if the text still does not fit.
		/// </summary>
		private void EnsureFontFitsInEditor( ref AppearanceData appearance )
		{
			bool enoughDown = false;
			while ( appearance.FontData.SizeInPoints >= 8f &&
				!enoughDown )
			{
				if ( this.dayView.MeasureString( appearance, null, "Wy").Height > 
					this.Editor.Bounds.Height )
				{
					// font is too big still, decrement and try again
					appearance.FontData.SizeInPoints--;
				}
				else
				{
					enoughDown = true;
				}
			}
		}

		private FontStyle FontStyleFromAppearance( AppearanceData appearance )
		{
			FontStyle retVal = FontStyle.Regular;

			if ( appearance.FontData.Bold == DefaultableBoolean.True )
				retVal |= FontStyle.Bold;

			if ( appearance.FontData.Italic == DefaultableBoolean.True )
				retVal |= FontStyle.Italic;

			if ( appearance.FontData.Underline == DefaultableBoolean.True )
				retVal |= FontStyle.Underline;

			if ( appearance.FontData.Strikeout == DefaultableBoolean.True )
				retVal |= FontStyle.Strikeout;

			return retVal;
		}
	}
	#endregion InPlaceApptEditManager Internal Class
}
