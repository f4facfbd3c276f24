using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// This is the Control that is shown when the user selects the drop-down button.
	/// </summary>
	[ToolboxItem(false)]
	public class UltraCalendarDropDownControl : Control, IUltraControlElement
	{
		#region Private Members

		private UltraCalendarCombo calendarComboControl = null;

		#endregion Private Members

		#region Constructor

        internal UltraCalendarDropDownControl(UltraCalendarCombo owningControl)
		{
			if (owningControl == null)
				throw new ArgumentNullException();

			this.BackColor = System.Drawing.SystemColors.Window;

			this.calendarComboControl = owningControl;

			// We don't want this control to respond to the tab key or to get focus when the user clicks on it.
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			// ResizeRedraw makes any resize repaint the whole pane, because the element tree lays
			// out from the full client size and a partial repaint would leave stale areas.
			this.SetStyle( ControlStyles.ResizeRedraw, true );
			// Selectable is false so clicking the pane never takes focus from the combo's edit
			// box.
			this.SetStyle( ControlStyles.Selectable, false );
			this.SetStyle( ControlStyles.DoubleBuffer, false );
			this.SetStyle( ControlStyles.StandardClick, true );
			this.SetStyle( ControlStyles.StandardDoubleClick, false );
			this.SetStyle( ControlStyles.ContainerControl, false );
			this.SetStyle( ControlStyles.CacheText, false );
		}

		#endregion Constructor

		#region OnPaint/OnPaintBackground
		/// <summary>
		/// Handles the Paint event.
		/// </summary>
        /// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
            if (this.calendarComboControl == null) return;

			// Skip if paint is supressed.
			//
			if (this.calendarComboControl.IsUpdating)
				return;
			
			// The last-but-one argument tells the element whether to double-buffer; it is true
			// exactly when the control's own DoubleBuffer style is off, which the constructor
			// always sets, so one of the two buffers is always in use.
			this.calendarComboControl.CalendarDropDownUIElement.Draw(pe.Graphics, pe.ClipRectangle, !this.GetStyle( ControlStyles.DoubleBuffer ), this.calendarComboControl.AlphaBlendMode, true);
		}

		/// <summary>
		/// Handles the background.
		/// </summary>
        /// <param name="pe"></param>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// We have already provided our own painting that will include appropriate background colors.
			// The only reason we are overriding this is to eliminate the flicker that will occur from
			// having the control paint its own background prior to having the elements paint themselves.
		}
		#endregion OnPaint/OnPaintBackground

		#region Cursor

		/// <summary>
		/// Gets/sets the mouse cursor that is associated with the control.
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				if (null != this.calendarComboControl)
				{
					// The element under the mouse may supply its own cursor, which wins over the
					// one set on the control; with no such cursor the control falls back to its
					// own.
					System.Windows.Forms.Cursor cursor = this.calendarComboControl.CalendarDropDownUIElement.CurrentCursor;

					if (null != cursor)
						return cursor;
				}

				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
			}
		}

        /// <summary>
        /// Returns the given cursor, not the one provided by the UltraCombo.Cursor property
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Cursor BaseCursor
        {
            get
            {
                return base.Cursor;
            }
        }

		#endregion Cursor

		#region IUltraControlElement Members

		ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get
			{
                // Assumes the owning combo is set, which the constructor enforces by rejecting
                // null.
                return this.calendarComboControl.CalendarDropDownUIElement;
			}
		}

		#endregion
	}
}
