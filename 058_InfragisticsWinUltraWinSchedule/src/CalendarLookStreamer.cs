using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;

using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Object that is used to serialize the UltraCalendarLook.
	/// </summary>
	[ Serializable(), EditorBrowsable( EditorBrowsableState.Advanced ) ]
	public class CalendarLookStreamer : ISerializable 
	{
		#region Private Members

		private UltraCalendarLook owningCalendarLook = null;

		private YearLook[] deserializedYearLooks = null;
        /// <summary>
        /// Tag value for the YearLookCount
        /// </summary>
		private const string serializeCount = "Count";		

		#endregion // Private Members

		#region Constructor

		internal CalendarLookStreamer( UltraCalendarLook owningCalendarLook)
		{
			// just store the reference, we will use it lader on in the serialize below
			this.owningCalendarLook = owningCalendarLook;
		}

		#endregion // Constructor

		#region Deserialization Constructor

		// the deserialization constructor
		protected CalendarLookStreamer(SerializationInfo info, StreamingContext context) 
		{
			// after the deserialization is complete, UltraCalendarLook will have to add the
			// deserialized items to its collections. rather than storing them in the
			// SerializationInfo, store them in our own array of YearLooks.
			//
			int yIdx = 0;
			// Relies on the "Count" entry coming before the YearLook entries; otherwise the array
			// would still be null.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while(enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;

				// YearLook entries are named by year, so they are found by their stored type and
				// not by name.
				if ( typeof( YearLook ) == entry.ObjectType )
				{					
					YearLook yearLook = Utils.DeserializeProperty( entry, typeof( YearLook ) , null ) as YearLook;					
					this.deserializedYearLooks[yIdx++] = yearLook;
				}
				else
				{					
					switch ( entry.Name )
					{
						case serializeCount:
						{
							int count =	(int)Utils.DeserializeProperty( entry, typeof( int ), 0 );
							// Sized from the total count, and skipped year looks leave null
							// entries at the end.
							this.deserializedYearLooks = new YearLook[ count ];
							break;
						}
					}					
				}
			}
		}

		#endregion // Deserialization Constructor
		
		#region ISerializable Members

		[SecurityPermissionAttribute( SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context ) 
		{
			// The assembly name is set on the info so the stored type resolves to this library's
			// assembly.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";
			
			
			// now loop throught each of the child colleciton objects and serialize them...									
			Utils.SerializeProperty( info, serializeCount , this.owningCalendarLook.YearLookHash.Count );										


			YearLook yearLook = null;
			foreach ( System.Collections.DictionaryEntry entry in this.owningCalendarLook.YearLookHash )
			{
				yearLook = entry.Value as YearLook;
				// The null check guards the "as" cast; only non-default year looks are written.
				if ( null != yearLook && yearLook.ShouldSerialize() ) 
					Utils.SerializeProperty( info, yearLook.Year.ToString(), yearLook );				
			}
		}
		#endregion // ISerializable Members
		
		#region Properties
		internal YearLook[] DeserializedYearLooks
		{
			get
			{
				return this.deserializedYearLooks;
			}
		}		
		#endregion // Properties
	}
}
