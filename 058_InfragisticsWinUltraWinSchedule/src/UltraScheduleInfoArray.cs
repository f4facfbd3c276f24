using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Abstract base class for schedule specific info subobject arrays.
	/// </summary>
	[ Serializable() ]
	public abstract class UltraScheduleInfoArray : SubObjectsArrayBase, ISerializable
	{
		private UltraCalendarInfo owningCalendarInfo;

		#region Constructor

		/// <summary>
		/// The owner may be null here. The owner is then attached later through InitCalendarInfo,
		/// typically after deserialization.
		/// </summary>
		internal UltraScheduleInfoArray( UltraCalendarInfo owningCalendarInfo, int dimensions ) : 
			
			base( dimensions )
		{
			this.owningCalendarInfo = owningCalendarInfo;
		}

		/// <summary>
		/// Protected only constructor assured to be called upon deserialization.
		/// </summary>
		protected UltraScheduleInfoArray( SerializationInfo info, StreamingContext context ) : 
			base( info, context )
		{} 

		#region InitCalendarInfo

		/// <summary>
		/// Rebinds the array to a new owner. Every existing item is initialized again and wired for
		/// change notification. Items that were never created are skipped because GetItem is called
		/// with false. Indexes are shifted by ArrayBase because the array may be 1-based.
		/// </summary>
		internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
		{
			this.owningCalendarInfo = calendarInfo;

			for ( int index = 0; index < this.Count; index++ )
			{
				SubObjectBase subObject = this.GetItem( index + this.ArrayBase, false );

				if ( null != subObject )
				{
					this.InitializeSubObject( subObject, calendarInfo );

					//wire the subObject for notification
					subObject.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
		}

		#endregion InitCalendarInfo

		#endregion Constructor

		#region Non-Public Properties

		/// <summary>
		/// Returns the owning CalendarInfo object.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				return this.owningCalendarInfo;
			}
		}

		#endregion Non-Public Properties

		#region Non public methods

		#region InitializeSubObject
		
		

		/// <summary>
		/// Abstract method used to initialize a CalendarInfo/CalendarLook specific subobject.
		/// </summary>        
		/// <param name="subObject">SubObject that needs to be initialized.</param>
		/// <param name="owningCalendarInfo">Our calendarInfo object.</param>
		protected abstract void InitializeSubObject( SubObjectBase subObject, UltraCalendarInfo owningCalendarInfo );

		#endregion InitializeSubObject 

		#region IsDesignMode
		
		

		/// <summary>
		/// Used to determine if we're in design mode.
		/// </summary>
		/// <returns>Returns <b>true</b> if UltraScheduleControl is in design mode.</returns>
		protected override bool IsDesignMode()
		{
			// With no owning CalendarInfo, design mode is reported as false.
			return ( null != this.CalendarInfo && this.CalendarInfo.IsDesignMode );
		}
		#endregion IsDesignMode
	
		#region InitSubObject
		
		

		/// <summary>
		/// Called to initalize an item inside this collection.
		/// </summary>        
		protected override void InitSubObject( SubObjectBase subObject )
		{
			// Items created before an owner is attached are left uninitialized until
			// InitCalendarInfo runs.
			if ( null != this.CalendarInfo )
			{
				this.InitializeSubObject( subObject, this.CalendarInfo );
			}
		}
		#endregion InitSubObject

		#endregion Non public methods
	}
}
