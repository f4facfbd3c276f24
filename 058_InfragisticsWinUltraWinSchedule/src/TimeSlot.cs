using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Security.Permissions;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// An object representing a time slot.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <b>TimeSlot</b> object is used to identify and specify attributes for the corresponding time slot. 
	/// The time slot specified in this object uses the HH:MM format and has a 24-hour clock. Consequently, if you need to 
	/// specify 11:00 P.M. as the starting time, you must set it to 23:00.</p>
	/// </remarks>
	[Serializable]
	public class TimeSlot : SubObjectBase, ISerializable
	{
		private UltraDayView dayView;
		private DateTime startTime;
		private DateTime endTime;
		private AppearanceHolder		nonWorkingHourAppearanceHolder;
		private AppearanceHolder		workingHourAppearanceHolder;
		private AppearanceHolder		selectedAppearanceHolder;
		private TimeSlotsCollection timeSlotsCollection;

		internal TimeSlot(UltraDayView dayView, DateTime startTime, DateTime endTime)
		{
			this.dayView = dayView;
			this.startTime = startTime;
			this.endTime = endTime;
            this.PrivateReset();
		}

		/// <summary>
		/// Constructor used in deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected TimeSlot(SerializationInfo info, StreamingContext context)
		{
			// The reset runs before any entries are read so that values restored from the stream
			// are not cleared afterwards.
			this.PrivateReset();

			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			
			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;

				switch (entry.Name)
				{
					case "NonWorkingHourAppearance":
						this.nonWorkingHourAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.nonWorkingHourAppearanceHolder);
						break;
					case "WorkingHourAppearance":
						this.workingHourAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.workingHourAppearanceHolder);
						break;
					case "SelectedAppearance":
						this.selectedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.selectedAppearanceHolder);
						break;
					case "StartTime":
						this.startTime = (DateTime)Utils.DeserializeProperty(entry, typeof(DateTime), this.startTime);
						break;
					case "EndTime":
						this.endTime = (DateTime)Utils.DeserializeProperty(entry, typeof(DateTime), this.endTime);
						break;
					case "Tag":
						this.DeserializeTag(entry);
						break;
				}
			}
		}

		[SecurityPermissionAttribute(SecurityAction.Demand,Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// always add the assembly name
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			if (this.ShouldSerializeNonWorkingHourAppearance())
				Utils.SerializeProperty(info, "NonWorkingHourAppearance", this.nonWorkingHourAppearanceHolder);

			if (this.ShouldSerializeWorkingHourAppearance())
				Utils.SerializeProperty(info, "WorkingHourAppearance", this.workingHourAppearanceHolder);

			if (this.ShouldSerializeSelectedAppearance())
				Utils.SerializeProperty(info, "SelectedAppearance", this.selectedAppearanceHolder);

			this.SerializeTag(info);

			// Start and end are always written, unlike the appearances. Without them a restored
			// slot would keep the default DateTime and contain only minute 0.
			Utils.SerializeProperty(info, "StartTime", this.startTime);
			Utils.SerializeProperty(info, "EndTime", this.endTime);
		}

		private void PrivateReset()
		{
			// We need to remove the event handler.
			// 
			// ------------------------------------------------------------------
			if ( this.HasNonWorkingHourAppearance )
			{
				// The handler is detached before the holder is dropped, so the old appearance no
				// longer forwards changes to this slot.
				this.nonWorkingHourAppearanceHolder.Appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.nonWorkingHourAppearanceHolder = null;
			}
			if ( this.HasWorkingHourAppearance )
			{
				this.workingHourAppearanceHolder.Appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.workingHourAppearanceHolder = null;
			}
			// ------------------------------------------------------------------
		}

		#region EnsureVisible
		public void EnsureVisible( bool forceIntoFirstVisibleTimeSlot )
		{
			// This relies on Index, so the slot must belong to a collection and have a day view.
			this.dayView.EnsureTimeSlotVisible( this.Index, forceIntoFirstVisibleTimeSlot );
		}
		#endregion

		/// <summary>
		/// The <see cref="UltraDayView"/> instance that the TimeSlot is associated with.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraDayView DayView
		{
			get { return this.dayView; }
		}

		/// <summary>
		/// Returns the ending time for this TimeSlot. 
		/// </summary>
		[LocalizedDescription("LD_TimeSlot_P_EndTime")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime EndTime
		{
			get
			{
				return this.endTime;
			}
		}

		/// <summary>
		/// The current position of the TimeSlot in the TimeSlotsCollection collection.
		/// </summary>
		[LocalizedDescription("LD_TimeSlot_P_Index")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Index
		{
			get
			{
				// IndexOf searches the parent list on every call, so this is linear in the slot
				// count. ParentCollection must be set first.
				return this.ParentCollection.IndexOf( this );
			}
		}
	
		/// <summary>
		/// Flags whether a TimeSlot is currently visible or not.
		/// </summary>
		[LocalizedDescription("LD_TimeSlot_P_IsVisible")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsVisible
		{
			get
			{
				// A slot is visible when its index falls in the half-open range [first, first +
				// count). With first = 16 and 20 visible slots, indexes 16 through 35 are visible.
				return (this.Index >= this.DayView.FirstVisibleTimeSlotIndex) && (this.Index < this.DayView.FirstVisibleTimeSlotIndex + this.DayView.TotalVisibleTimeSlots);
			}
		}

		/// <summary>
		/// Returns the appearance for the non working hours in the UltraDayView.
		/// </summary>
		[LocalizedDescription("LD_TimeSlot_P_NonWorkingHourAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AppearanceBase NonWorkingHourAppearance
		{
			get
			{
				// The holder is created lazily, so reading this property is enough to create one.
				// HasNonWorkingHourAppearance is the way to test for it without allocating.
				if ( null == this.nonWorkingHourAppearanceHolder )
				{
					this.nonWorkingHourAppearanceHolder = new AppearanceHolder();
					this.nonWorkingHourAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// make sure the collection is up to date
				if ( null != this.DayView )
					this.nonWorkingHourAppearanceHolder.Collection = this.DayView.Appearances;

				return this.nonWorkingHourAppearanceHolder.Appearance;
			}
			set
			{
				// The setter does nothing only when a holder exists, already has an appearance and
				// that appearance is this same reference. Every other case assigns the value and
				// raises a change notification.
				if (null == nonWorkingHourAppearanceHolder
					||false == this.nonWorkingHourAppearanceHolder.HasAppearance
					|| false == object.ReferenceEquals(value, nonWorkingHourAppearanceHolder.Appearance))
				{
					if ( null == this.nonWorkingHourAppearanceHolder )
					{
						this.nonWorkingHourAppearanceHolder = new AppearanceHolder();
						this.nonWorkingHourAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// make sure the collection is up to date
					if ( null != this.DayView )
						this.nonWorkingHourAppearanceHolder.Collection = this.DayView.Appearances;

					this.nonWorkingHourAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.NonWorkingHourAppearance );						
				}
			}
		}

		/// <summary>
		/// Returns true if the object has a non-working Hour appearance associated with it
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public bool HasNonWorkingHourAppearance
		{
			get
			{
				return null != this.nonWorkingHourAppearanceHolder
					&&
					this.nonWorkingHourAppearanceHolder.HasAppearance;
			}
		}
		
		protected bool ShouldSerializeNonWorkingHourAppearance()
		{
			// An appearance is written only when one exists and its holder reports a non-default
			// state. Otherwise no entry is produced, and the deserializing constructor keeps its
			// reset value.
			return this.HasNonWorkingHourAppearance && this.nonWorkingHourAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the value on appearance
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNonWorkingHourAppearance()
		{
			// This is a no-op with no notification when no appearance has been created. Calling it
			// therefore never allocates a holder.
			if (this.HasNonWorkingHourAppearance)
			{
				this.nonWorkingHourAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.NonWorkingHourAppearance );
			}
		}

		/// <summary>
		/// Returns the appearance for the selected TimeSlot in the UltraDayView.
		/// </summary>
		[LocalizedDescription("LD_TimeSlot_P_SelectedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AppearanceBase SelectedAppearance
		{
			get
			{
				if ( null == this.selectedAppearanceHolder )
				{
					this.selectedAppearanceHolder = new AppearanceHolder();
					this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// make sure the collection is up to date
				if ( null != this.DayView )
					this.selectedAppearanceHolder.Collection = this.DayView.Appearances;

				return this.selectedAppearanceHolder.Appearance;
			}
			set
			{
				if (null == selectedAppearanceHolder
					||false == this.selectedAppearanceHolder.HasAppearance
					|| false == object.ReferenceEquals(value, selectedAppearanceHolder.Appearance))
				{
					if ( null == this.selectedAppearanceHolder )
					{
						this.selectedAppearanceHolder = new AppearanceHolder();
						this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// make sure the collection is up to date
					if ( null != this.DayView )
						this.selectedAppearanceHolder.Collection = this.DayView.Appearances;

					this.selectedAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.SelectedAppearance );						
				}
			}
		}

		/// <summary>
		/// Returns true if the object has a selected appearance associated with it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public bool HasSelectedAppearance
		{
			get
			{
				return null != this.selectedAppearanceHolder
					&&
					this.selectedAppearanceHolder.HasAppearance;
			}
		}
		
		protected bool ShouldSerializeSelectedAppearance()
		{
			return this.HasSelectedAppearance && this.selectedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the value on appearance
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSelectedAppearance()
		{
			if (this.HasSelectedAppearance)
			{
				this.selectedAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.SelectedAppearance );
			}
		}

		/// <summary>
		/// Returns the beginning time for this TimeSlot. 
		/// </summary>
		[LocalizedDescription("LD_TimeSlot_P_StartTime")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime StartTime
		{
			get
			{
				return this.startTime;
			}
		}


		/// <summary>
		/// Returns the appearance for the working hours in the UltraDayView.
		/// </summary>
		[LocalizedDescription("LD_TimeSlot_P_WorkingHourAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AppearanceBase WorkingHourAppearance
		{
			get
			{
				if ( null == this.workingHourAppearanceHolder )
				{
					this.workingHourAppearanceHolder = new AppearanceHolder();
					this.workingHourAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// make sure the collection is up to date
				if ( null != this.DayView )
					this.workingHourAppearanceHolder.Collection = this.DayView.Appearances;

				return this.workingHourAppearanceHolder.Appearance;
			}
			set
			{
				if (null == workingHourAppearanceHolder
					||false == this.workingHourAppearanceHolder.HasAppearance
					|| false == object.ReferenceEquals(value, workingHourAppearanceHolder.Appearance))
				{
					if ( null == this.workingHourAppearanceHolder )
					{
						this.workingHourAppearanceHolder = new AppearanceHolder();
						this.workingHourAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// make sure the collection is up to date
					if ( null != this.DayView )
						this.workingHourAppearanceHolder.Collection = this.DayView.Appearances;

					this.workingHourAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.WorkingHourAppearance );						
				}
			}
		}

		/// <summary>
		/// Returns true if the object has a Working Hour appearance associated with it
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public bool HasWorkingHourAppearance
		{
			get
			{
				return null != this.workingHourAppearanceHolder
					&&
					this.workingHourAppearanceHolder.HasAppearance;
			}
		}
		
		protected bool ShouldSerializeWorkingHourAppearance()
		{
			return this.HasWorkingHourAppearance && this.workingHourAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the value on appearance
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetWorkingHourAppearance()
		{
			if (this.HasWorkingHourAppearance)
			{
				this.workingHourAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.WorkingHourAppearance );
			}
		}

		internal TimeSlotsCollection ParentCollection
		{
			get
			{
				return this.timeSlotsCollection;
			}
			set
			{
				this.timeSlotsCollection = value;
			}
		}

		internal void InitControl(UltraDayView dayView)
		{
			this.dayView = dayView;		
		}

		internal bool ContainsTime(int hour, int minute)
		{
			int timeSlotTimeSpan = hour * 60 + minute;

			// Times are compared as minutes since midnight, and the end minute counts as inside
			// the slot. A 30-minute slot from 00:30 to 00:59 covers 30 through 59, so 00:59
			// matches but 01:00 does not. Seconds and the date are ignored.
			if ( this.startTime.Hour * 60 + this.startTime.Minute <= timeSlotTimeSpan ) 
			{
				if ( ! ( timeSlotTimeSpan > this.endTime.Hour * 60 + this.endTime.Minute) )
				{							
					return true;
				}
			}
			return false;
		}

		internal DateTime GetStartDateTimeOnDate(DateTime date)
		{
			// Seconds and milliseconds are explicitly set to 0 so that the
			// resulting dates compare equal elsewhere.
			//
			return new DateTime( date.Year, date.Month, date.Day, this.startTime.Hour, this.startTime.Minute, 0, 0 );
		}

		internal DateTime GetEndDateTimeOnDate(DateTime date)
		{
			// Seconds and milliseconds are explicitly set to 0 so that the
			// resulting dates compare equal elsewhere.
			//
			return new DateTime( date.Year, date.Month, date.Day, this.EndTime.Hour, this.EndTime.Minute, 0, 0 );
		}
	}

	/// <summary>
	/// TimeSlotsCollection class
	/// </summary>
	[Serializable]
	public class TimeSlotsCollection : SubObjectsCollectionBase, ISerializable
	{
		private UltraDayView dayView;
		private TimeSlotInterval timeSlotInterval;
        /// <summary>
        /// This is the minimum list capacity. Deserialization raises it to the stored count but
        /// never below this value.
        /// </summary>
        private int initialCapacity = 48;

		internal TimeSlotsCollection(UltraDayView dayView, TimeSlotInterval timeSlotInterval)
		{
			this.dayView = dayView;
			this.timeSlotInterval = timeSlotInterval;
			
			// Only the hour and minute of these values are ever read. The date part is a
			// placeholder that GetStartDateTimeOnDate and GetEndDateTimeOnDate replace.
			DateTime start = new DateTime(1, 1, 1, 0, 0, 0);

			int timeSlotLength = (int) this.timeSlotInterval;

			for (int i = 0; i < this.dayView.TotalTimeSlots; i++)
			{
				// Each slot ends one minute before the next one starts, so ranges never overlap.
				// With a 30-minute interval the slots are 00:00-00:29, 00:30-00:59 and so on, and
				// ContainsTime depends on this.
				this.Add(start, start.AddMinutes(timeSlotLength - 1));
				start = start.AddMinutes(timeSlotLength);
			}

            if (this.dayView != null)
                if (this.dayView.UIElement != null)
                    this.dayView.UIElement.VerifyChildElements(true);
		}

		/// <summary>
		/// Constructor used in deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected TimeSlotsCollection(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;

                // Slots are recognized by their entry type rather than their name, because each
                // one is stored under its index as the name. They are appended in the order the
                // enumerator returns them.
                if (entry.ObjectType == typeof(TimeSlot))
                {
                    // A deserialized slot has no day view until InitControl runs.
                    // DayView-dependent members such as IsVisible and EnsureVisible need that call
                    // first.
                    TimeSlot ts = (TimeSlot)Utils.DeserializeProperty(entry, typeof(TimeSlot), null);
                    this.AddTimeSlotHelper(ts);
                }
                else
                {
                    switch (entry.Name)
                    {
                        case "Count":
                            // The stored count can only raise the capacity, never lower it below
                            // 48. The slots themselves are rebuilt from their own entries, not
                            // from this number.
                            this.initialCapacity = Math.Max(this.initialCapacity, (int)Utils.DeserializeProperty(entry, typeof(int), this.initialCapacity));
                            break;
                        case "TimeSlotInterval":
                            this.timeSlotInterval = (TimeSlotInterval)Utils.DeserializeProperty(entry, typeof(TimeSlotInterval), this.timeSlotInterval);
                            break;
                    }
                }
			}
		}

		[SecurityPermissionAttribute(SecurityAction.Demand,Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// always add the assembly name
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// The count and interval are written before the slots. Each slot is stored under its
			// index string, such as "0" or "1".
			Utils.SerializeProperty(info, "Count", this.Count);
			Utils.SerializeProperty(info, "TimeSlotInterval", this.timeSlotInterval);

			for (int i = 0; i < this.Count; i++)
			{
				// use the index as a name
				Utils.SerializeProperty(info, i.ToString(), this[i]);
			}
		}

		#region GetEnumerator
		public TimeSlotEnumerator GetEnumerator()
		{
			return new TimeSlotEnumerator( this );
		}
		#endregion //GetEnumerator

		#region CopyTo
		public void CopyTo(TimeSlot[] array, int index)
		{
			base.CopyTo(array, index);
		}
		#endregion //CopyTo

		/// <summary>
		/// Run this after deserialization to attach the owning control to the collection and to
		/// every slot it holds.
		/// </summary>
		internal void InitControl(UltraDayView dayView)
		{
			this.dayView = dayView;

			foreach (TimeSlot timeSlot in this)
			{
				timeSlot.InitControl(dayView);
				timeSlot.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}

		internal TimeSlot Add(DateTime startDateTime, DateTime endDateTime)
		{
			TimeSlot timeSlot = new TimeSlot(dayView, startDateTime, endDateTime);
			this.AddTimeSlotHelper(timeSlot);
			return timeSlot;
		}

		internal int AddTimeSlotHelper(TimeSlot timeSlot)
		{
			// Subscribing before the slot is added means that property changes raised by the slot
			// reach the collection from the moment it is added.
			timeSlot.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			int index = this.InternalAdd(timeSlot);
			// The parent link is set only after the slot is in the list. Index, IsVisible and
			// EnsureVisible all go through ParentCollection, so they fail on a slot that was never
			// added.
			timeSlot.ParentCollection = this;
			return index;
		}

		internal void Clear()
		{
			// Handlers are detached before the list is emptied. Otherwise removed slots would keep
			// raising change notifications into this collection.
			for (int i=0; i < this.Count; i++)
			{
				this[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}
			this.InternalClear();
		}

		internal int GetTimeSlotFromTime(DateTime time)
		{
			// This is a linear scan that returns the first slot containing the minute. Because
			// slots do not overlap, at most one can match.
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].ContainsTime(time.Hour, time.Minute))
				{
					return i;
				}
			}
			// When no slot matches, this returns 0, so a caller cannot tell a miss from a match in
			// the first slot.
			return 0;
		}
		#region Control

		/// <summary>
		/// Returns the UltraDayView that owns the collection.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
		public UltraDayView Control
		{
			get
			{
				return this.dayView;
			}
		}
		#endregion Control

		#region DisplayInterval

		/// <summary>
		/// Returns the current visible TimeSlotInterval for the UltraDayView
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
		public TimeSlotInterval TimeSlotInterval
		{
			get
			{
				return this.timeSlotInterval;
			}
		}
		#endregion DisplayInterval

		#region Indexers

		/// <summary>
		/// <p class="body">This indexer provides access to the TimeSlot objects.</p>
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TimeSlot this[int index]
		{
			get
			{
				return (TimeSlot)this.GetItem(index);
			}
		}
		#endregion Indexers

		#region InitialCapacity
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override int InitialCapacity
        {
            get { return this.initialCapacity; }
        }
        #endregion //InitialCapacity

		#region IsReadOnly

		/// <summary>
		/// Returns true if the collection is read-only.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool IsReadOnly
		{
			get
			{
				// The collection is read-only to callers. Slots are added only through the
				// internal Add and AddTimeSlotHelper methods.
				return true;
			}
		}
		#endregion IsReadOnly

		#region DayView

		/// <summary>
		/// Returns the DayView associated with the TimeSlotCollection
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
		public UltraDayView DayView
		{
			get
			{
				return this.dayView;
			}
		}
		#endregion DayView
	}

	#region TimeSlotEnumerator Class

	/// <summary>
	/// TimeSlots enumerator.
	/// </summary>	
	public class TimeSlotEnumerator : DisposableObjectEnumeratorBase
	{
		internal TimeSlotEnumerator ( TimeSlotsCollection TimeSlots ) : base (TimeSlots) {}

		/// <summary>
		/// <b>IEnumerator.Current Property</b>: returns the current TimeSlot.
		/// </summary>
		public TimeSlot Current { get { return (TimeSlot)((System.Collections.IEnumerator)this).Current; } }
	}
	#endregion // TimeSlotEnumerator Class
}
