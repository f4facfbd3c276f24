using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Abstract base class for schedule specific look subobject arrays.
	/// </summary>
	[ Serializable() ]
	public abstract class UltraScheduleLookArray : SubObjectsArrayBase, ISerializable
	{
		private		UltraCalendarLook		owningCalendarLook;

		#region Constructor

		/// <summary>
		/// This mirrors UltraScheduleInfoArray. The owning look may be null here and be attached
		/// later through InitCalendarLook.
		/// </summary>
		internal UltraScheduleLookArray( UltraCalendarLook owningCalendarLook, int dimensions ) : 
			
			base( dimensions )
		{
			this.owningCalendarLook = owningCalendarLook;
		}

		/// <summary>
		/// Protected only constructor assured to be called upon deserialization.
		/// </summary>
		protected UltraScheduleLookArray( SerializationInfo info, StreamingContext context ) : 
			base( info, context )
		{} 
		#region InitCalendarLook

		/// <summary>
		/// Rebinds the array to a new look. Only items that already exist are initialized again and
		/// wired. ArrayBase maps the zero-based count onto the array's index base.
		/// </summary>
		internal void InitCalendarLook( UltraCalendarLook calendarLook )
		{
			this.owningCalendarLook = calendarLook;

			for ( int index = 0; index < this.Count; index++ )
			{
				SubObjectBase subObject = this.GetItem( index + this.ArrayBase, false );

				if ( null != subObject )
				{
					this.InitializeSubObject( subObject, calendarLook );

					//wire the subObject for notification
					subObject.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
		}

		#endregion InitCalendarLook

		#endregion Constructor

		#region Non-Public Properties

		/// <summary>
		/// Returns the owning CalendarLook object.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public UltraCalendarLook CalendarLook
		{
			get
			{
				return this.owningCalendarLook;
			}
		}

		#endregion Non-Public Properties

		#region Non public methods

		#region InitializeSubObject

		/// <summary>
		/// Abstract method used to initialize a CalendarInfo/CalendarLook specific subobject.
		/// </summary>        
		/// <param name="subObject">SubObject that needs to be initialized.</param>
		/// <param name="owningCalendarLook">Our calendarLook object.</param>
		protected abstract void InitializeSubObject( SubObjectBase subObject, UltraCalendarLook owningCalendarLook );

		#endregion InitializeSubObject 

		#region IsDesignMode

		/// <summary>
		/// Used to determine if we're in design mode.
		/// </summary>
		/// <returns>Returns <b>true</b> if UltraScheduleControl is in design mode.</returns>
		protected override bool IsDesignMode()
		{
			// With no owning look, design mode is reported as false.
			return ( null != this.CalendarLook && this.CalendarLook.IsDesignMode );
		}
		#endregion IsDesignMode
	
		#region InitSubObject
		
		

		/// <summary>
		/// Called to initalize an item inside this collection.
		/// </summary>        
		protected override void InitSubObject( SubObjectBase subObject )
		{
			// Items are initialized only once an owning look exists. Earlier items wait for
			// InitCalendarLook.
			if ( null != this.CalendarLook )
			{
				this.InitializeSubObject( subObject, this.CalendarLook );
			}
		}
		#endregion InitSubObject

		#endregion Non public methods
	}
}
