using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using Infragistics.Shared;
using Act.Shared.Diagnostics;

namespace Infragistics.Win.UltraWinSchedule
{
	// Holds most of the in-place editing logic. The InPlaceEditor derives from
	// this class so it can intercede keys such as the enter key.
	//
	/// <summary>
	/// Used to provide in-place editing of appointments and notes.
	/// </summary>
	[ToolboxItem( false )]
	internal class InPlaceEditorBase : System.Windows.Forms.TextBox
	{
		#region Private Vars

		/// <summary>
		/// Stays None whenever nothing is attached. Attach and Detach both branch on it, so every
		/// path that clears uiElement must also reset it.
		/// </summary>
		private UIElementTypeEnum uiElementType;
		private UIElement uiElement;

		private UltraScheduleControlBase control;
		private bool isAttached;

		/// <summary>
		/// Holds the text as it was after the before-edit event passed. The after-edit events
		/// report it as the old value.
		/// </summary>
		private string oldValue = ""; // for now init it with an empty string 

		// Owner interface that lets the owning control decide whether a dialog key
		// should be processed or not.
		//
        protected ISilentTextBoxOwner owner;

		#endregion // Private Vars
	
		#region Constructor

		/// <summary>
		/// The editor becomes a hidden child of the control until Attach shows it. When the control
		/// does not implement ISilentTextBoxOwner, owner stays null and key events fall through to
		/// the TextBox itself.
		/// </summary>
		public InPlaceEditorBase( UltraScheduleControlBase control ) 
		{
			this.control = control;

			this.owner = this.control as ISilentTextBoxOwner;

			uiElementType = UIElementTypeEnum.None;

			this.Multiline = false;
			this.AcceptsReturn = false;
			this.BorderStyle = BorderStyle.None;
			// Zero lifts the default length limit of the TextBox, so a subject or description of
			// any length can be edited.
			this.MaxLength = 0;
			this.AutoSize = false;

			// Make the editing control initially invisible
			this.Hide();

			// Add it to the control.
			control.Controls.Add( this );
		}

		#endregion // Constructor

		#region Methods

		#region Attach

		public void Attach( UIElement uiElement, bool multiline )
		{
			// Any edit already in progress is committed before the box is reconfigured for the new
			// element.
			if ( this.isAttached )
				// Detach (commit the changes) from the activity that it is already 
				// in-place editing.
				//
				this.Detach( true );

			if ( multiline )
			{
				this.Multiline = true;
				this.AcceptsReturn = true;
				this.BorderStyle = BorderStyle.FixedSingle;
			}

			this.Attach( uiElement );
		}

		public void Attach( UIElement uiElement )
		{
			// Detach returns early when uiElement is null, which leaves the type unchanged. In
			// that case the method gives up rather than overwrite a half-cleared state.
			if ( this.uiElementType != UIElementTypeEnum.None )
			{
				this.Detach( true );

				if ( this.uiElementType != UIElementTypeEnum.None )
					return;
			}

			// Any other element type leaves the type None. Then the text and bounds are not set,
			// no before-edit event fires, and FireBeforeEditEvent returns true.
			if ( uiElement is MonthViewSingle.SingleDayAppointmentUIElement || uiElement is MonthViewSingle.MultiDayAppointmentUIElement )
				this.uiElementType = UIElementTypeEnum.Appointment;
			else if ( uiElement is MonthViewSingle.NoteUIElement )
				this.uiElementType = UIElementTypeEnum.Note;
			

			this.uiElement = uiElement;

			Rectangle editControlRect = new Rectangle( );

			switch ( this.uiElementType )
			{
				case UIElementTypeEnum.Appointment:
				{
					if ( this.uiElement is MonthViewSingle.SingleDayAppointmentUIElement )
					{
						MonthViewSingle.SingleDayAppointmentUIElement aUIElem = this.uiElement as
							MonthViewSingle.SingleDayAppointmentUIElement;

						this.Text = aUIElem.Appointment.Subject;

						// Position the editing control.
						editControlRect = aUIElem.GetEditControlRect( );
					}
					else if ( this.uiElement is MonthViewSingle.MultiDayAppointmentUIElement )
					{
						MonthViewSingle.MultiDayAppointmentUIElement aUIElem = this.uiElement as
							MonthViewSingle.MultiDayAppointmentUIElement;

						this.Text = aUIElem.Appointment.Subject;

						// Position the editing control.
						editControlRect = aUIElem.GetEditControlRect( );
					}

					break;
				}
				case UIElementTypeEnum.Note:
				{
					MonthViewSingle.NoteUIElement noteElem = this.uiElement as MonthViewSingle.NoteUIElement;

					if ( noteElem != null )
					{
						this.Text = noteElem.Note.Description;
						editControlRect = noteElem.GetEditControlRect( );
					}

					break;
				}
			}

			// When a handler cancels, the box detaches without committing, so the item is
			// untouched and no after-edit event fires. The box has not been shown yet at this
			// point.
			if ( !this.FireBeforeEditEvent( ) )
			{
				this.Detach( false );
				return;
			}

			// Store the current value in the oldValue 
			this.oldValue = this.Text;			

			this.SetBounds( editControlRect.Left, editControlRect.Top, 
				editControlRect.Width, editControlRect.Height );

			// This cast throws InvalidCastException if the owning control is not an
			// UltraMonthViewSingleBase.
			UltraMonthViewSingleBase monthView = (UltraMonthViewSingleBase)this.control;

			#region Appearance

			// This must run after uiElementType is set, otherwise it returns without applying the
			// item's font.
			this.ApplyActivityAppearance( );

			#endregion // Appearance

			// Put the control into in-place edit mode.
			monthView.IsInEditMode = true;

			this.isAttached = true;

			this.Show();

			// These private embedded controls are a special case because they are created and destroyed at runtime as-
			// needed. Therefore, they pose a special problem where the window can be destroyed asynchronously from a 
			// procedure that was initiated by one of our embedded control methods. As such, we assert the permission
			// for these controls in order to guarantee that our control logic can fully execute.
			try
			{
				UIPermission uiPermission = null;
				// The window permission is asserted only when this type carries the same public
				// key. RevertAssert then drops it after Focus.
				if ( DisposableObject.HasSamePublicKey( this.GetType() ) )
				{
					uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
					uiPermission.Assert();
				}

				// A failure to focus is only traced, so Attach still goes on to clear the
				// selection.
				this.Focus();

				if ( null != uiPermission )
					CodeAccessPermission.RevertAssert();
			}
			catch ( Exception e ) 
			{ 
				Trace.WriteLine( e, TraceCategory.Schedule, System.Diagnostics.TraceLevel.Info );
			}

			
			// Unselect the text in the text box.
			this.SelectionStart = 0;
			this.SelectionLength = 0;
		}

		#endregion // Attach

		#region Detach

		/// <summary>
		/// This does nothing when no element is attached. On commit, the item's text is written
		/// before the after-edit event, so handlers see the new value alongside oldValue.
		/// </summary>
		public void Detach( bool commitChanges )
		{
			if ( null == this.uiElement )
				return;

			if ( commitChanges )
			{
				this.ModifyActivityText( );

				this.FireAfterEditEvent( );
			}
			
			
			// The fields are cleared before focus moves to the parent. Moving focus raises
			// OnLeave, which exits edit mode again; if that reaches Detach, the null check returns
			// at once.
			this.uiElementType = UIElementTypeEnum.None;
			this.uiElement = null;

            try
            {
                // These private embedded controls are a special case because they are created and destroyed at runtime as-
                // needed. Therefore, they pose a special problem where the window can be destroyed asynchronously from a 
                // procedure that was initiated by one of our embedded control methods. As such, we assert the permission
                // for these controls in order to guarantee that our control logic can fully execute.
                UIPermission uiPermission = null;
                if ( DisposableObject.HasSamePublicKey( this.Parent.GetType() ) )
                {
                    uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
                    uiPermission.Assert();
                }
				
				// If Parent is null this throws, and the exception is caught and traced like a
				// focus failure.
				this.Parent.Focus();

				if ( null != uiPermission )
					CodeAccessPermission.RevertAssert();
			}
            catch ( Exception e )
			{ 
				Trace.WriteLine( e, TraceCategory.Schedule, System.Diagnostics.TraceLevel.Info );
			}

			// Make it invisible - ie. take it out of in-place edit mode.
			this.Hide();

			this.isAttached = false;
			this.Multiline = false;
			this.BorderStyle = BorderStyle.None;
            UltraMonthViewSingleBase baseControl = ( UltraMonthViewSingleBase )this.control;
            baseControl.IsInEditMode = false;
		}

		#endregion // Detach

		#region ModifyActivityText

		/// <summary>
		/// The text goes to the Subject of an Appointment or the Description of a Note. An item of
		/// any other type is left unchanged.
		/// </summary>
		private void ModifyActivityText( )
		{
			if ( null == this.uiElement )
				return;

			switch ( this.uiElementType )
			{
				case UIElementTypeEnum.Appointment:
				{
					Appointment apt = this.uiElement.SelectableItem as Appointment;
					if ( null != apt )
					{
						apt.Subject = this.Text;
					}
					break;
				}
				case UIElementTypeEnum.Note:
				{
					Note note = this.uiElement.SelectableItem as Note;
					if ( null != note )
					{
						note.Description = this.Text;
					}

					break;
				}
			}
		}

		#endregion // ModifyActivityText

		#region FireBeforeEditEvent

		/// <summary>
		/// This returns false only when a handler sets Cancel. Items that are neither an
		/// appointment nor a note raise no event and return true.
		/// </summary>
		private bool FireBeforeEditEvent( )
		{
			UltraMonthViewSingleBase mv = (UltraMonthViewSingleBase)this.control;

			Appointment apt = null;
			Note note = null;

			switch ( this.uiElementType )
			{
				case UIElementTypeEnum.Appointment:
					apt = this.uiElement.SelectableItem as Appointment;
					break;
				case UIElementTypeEnum.Note:
					MonthViewSingle.NoteUIElement noteUIElem = (MonthViewSingle.NoteUIElement)this.uiElement;
					note = this.uiElement.SelectableItem as Note;
					break;
			}

			if ( null != apt )
			{
				BeforeAppointmentEditEventArgs e = new BeforeAppointmentEditEventArgs( mv, apt );

				mv.OnBeforeAppointmentEdit( e );

				if ( e.Cancel )
					return false;
			}
			else if ( null != note )
			{
				BeforeNoteEditEventArgs e = new BeforeNoteEditEventArgs( mv, note );

				mv.OnBeforeNoteEdit( e );

				if ( e.Cancel )
					return false;
			}

			return true;
		}

		#endregion // FireBeforeEditEvent

		#region FireAfterEditEvent

		private void FireAfterEditEvent( )
		{
			UltraMonthViewSingleBase mv = (UltraMonthViewSingleBase)this.control;

			Appointment apt = null;
			Note note = null;

			switch ( this.uiElementType )
			{
				case UIElementTypeEnum.Appointment:
					apt = this.uiElement.SelectableItem as Appointment;
					break;
				case UIElementTypeEnum.Note:
					MonthViewSingle.NoteUIElement noteUIElem = (MonthViewSingle.NoteUIElement)this.uiElement;
					note = this.uiElement.SelectableItem as Note;
					break;
			}

			if ( null != apt )
			{
				AfterAppointmentEditEventArgs e = new AfterAppointmentEditEventArgs( mv, apt, this.oldValue );

				mv.OnAfterAppointmentEdit( e );
			}
			else if ( null != note )
			{
				AfterNoteEditEventArgs e = new AfterNoteEditEventArgs( mv, note, this.oldValue );

				mv.OnAfterNoteEdit( e );
			}
		}

		#endregion // FireAfterEditEvent

		#region ApplyActivityAppearance

		/// <summary>
		/// Only ForeColor and FontData are requested, and of these only the font is applied to the
		/// box.
		/// </summary>
		private void ApplyActivityAppearance( )
		{
            if ( UIElementTypeEnum.None == uiElementType )
                return;

			UltraMonthViewSingleBase mv = (UltraMonthViewSingleBase)this.control;

			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor | AppearancePropFlags.FontData;

			switch( this.uiElementType )
			{
				case UIElementTypeEnum.Appointment:
					mv.ResolveAppointmentAppearance( this.Activity as Appointment, 
						ref appData, ref requestedProps );
					break;
				case UIElementTypeEnum.Note:
					mv.ResolveNoteAppearance( this.Activity as Note, 
						ref appData, ref requestedProps );
					break;
			}

			Font font = mv.Font;
			Font tmpFont = null;

			if ( appData.HasFontData )
			{
				tmpFont = appData.CreateFont( font );

				if ( null != tmpFont )
					font = tmpFont;
			}

			this.Font = tmpFont;
		}

		#endregion // ApplyActivityAppearance

		#endregion // Methods

		#region Properties

		/// <summary>
		/// This is null while nothing is attached.
		/// </summary>
		public Infragistics.Shared.ISelectableItem Activity
		{
			get
			{
				if ( null == this.uiElement )
					return null;

				return this.uiElement.SelectableItem;
			}
		}

		#endregion // Properties

		#region OnKeyDown

		protected override void OnKeyDown( System.Windows.Forms.KeyEventArgs e )
		{
			// Let the owner handle the key if there is one.
			//
			if ( null != this.owner )
				this.owner.OnKeyDown( e );
			else
				base.OnKeyDown (e);
		}

		#endregion // OnKeyDown

		#region OnKeyPress

		protected override void OnKeyPress( System.Windows.Forms.KeyPressEventArgs e )
		{
			// Let the owner handle the key if there is one.
			//
			if ( null != this.owner )
				this.owner.OnKeyPress( e );
			else
				base.OnKeyPress (e);
		}

		#endregion // OnKeyPress

		#region OnKeyUp

		protected override void OnKeyUp( System.Windows.Forms.KeyEventArgs e )
		{
			// Let the owner handle the key if there is one.
			//
			if ( null != this.owner )
				this.owner.OnKeyUp( e );
			else
				base.OnKeyUp (e);
		}

		#endregion // OnKeyUp

		#region IsInputKey

		protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			if ( this.UsesInputKey( keyData ) )
			{
				return true;
			}

			return base.IsInputKey (keyData);
		}

		#endregion // IsInputKey

		#region OnLeave

		/// <summary>
		/// The three type checks are independent. A control that matches none of them is not taken
		/// out of edit mode here.
		/// </summary>
		protected override void OnLeave( EventArgs args )
		{
			// When the editor loses focus tell the control to exit
			// edit mode and save the changes.
			//
			if ( this.control is UltraMonthViewSingle )
			{
				UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.control;

                monthView.PerformAction( MonthViewSingle.UltraMonthViewSingleAction.ExitEditModeAndSaveChanges, false, false );
            }

            if ( this.control is UltraWeekView )
            {
                UltraWeekView weekview = ( UltraWeekView )this.control;

                weekview.PerformAction( WeekView.UltraWeekViewAction.ExitEditModeAndSaveChanges, false, false );
            }

            if ( this.control is DashboardUltraWeekView )
            {
                DashboardUltraWeekView weekview = ( DashboardUltraWeekView )this.control;

                weekview.PerformAction( WeekView.UltraWeekViewAction.ExitEditModeAndSaveChanges, false, false );
            }

			base.OnLeave (args);
		}

		#endregion // OnLeave

		#region UsesInputKey

		// We want certain keys to be treated as input keys 
		// so IsInputKey returns true. We want to do this
		// when in the edit mode so keys like Return are 
		// treated as input. This keeps us from having to
		// hook the keypreview events to handle the return
		// and tab keys.
		//
		protected bool UsesInputKey( System.Windows.Forms.Keys keyData )
		{
			// In multiline mode, Tab with AcceptsTab and Return with AcceptsReturn are left to the
			// TextBox so they insert text instead of acting as dialog keys.
			if ( this.Multiline )
			{
				if ( keyData == System.Windows.Forms.Keys.Tab || 
					keyData == (System.Windows.Forms.Keys.Tab | System.Windows.Forms.Keys.Shift))
				{
					if ( this.AcceptsTab )
					{
						return false;
					}
				}

				if ( keyData == System.Windows.Forms.Keys.Return )
				{
					if ( this.AcceptsReturn )
					{
						return false;
					}
				}
			}

			switch ( keyData )
			{
				case System.Windows.Forms.Keys.Return:
				case System.Windows.Forms.Keys.Escape:
				case System.Windows.Forms.Keys.Tab:
				case System.Windows.Forms.Keys.Tab | System.Windows.Forms.Keys.Shift:
					
					return true;
			}

			return false;
		}

		#endregion // UsesInputKey	
    
		/// <summary>
		/// None is 3, so the default value of this enum is Appointment. The constructor therefore
		/// sets None explicitly.
		/// </summary>
		private enum UIElementTypeEnum
		{
			Appointment,
			Note,
			None = 3
		}
	}
}
