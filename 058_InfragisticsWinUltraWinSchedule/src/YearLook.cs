using System;

using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Provides look information for the specified year.
	/// </summary>
	[Serializable]
	public class YearLook : SubObjectBase, ISerializable
    {		
		#region Private Variables

		private UltraCalendarLook		owningCalendarLook;

		//  Private variables mirror the public properties in the same name.
		private AppearanceHolder		appearance;
		private AppearanceHolder		dayAppearance;
		private AppearanceHolder		monthAppearance;
		private AppearanceHolder		monthHeaderAppearance;
		private int						year;
		private MonthsOfYearLookCollection monthsOfYear;
		private WeeksOfYearLookCollection weeksOfYear;

		// Keys used in the serialization routines.
		private const string serializeTag						= "Tag";
		private const string serializeAppearance				= "Appearance";
		private const string serializeDayAppearance				= "DayAppearance";
		private const string serializeMonthAppearance			= "MonthAppearance";
		private const string serializeMonthHeaderAppearance		= "MonthHeaderAppearance";
		private const string serializeYear						= "Year";
		private const string serializeMonthsOfYear				= "MonthsOfYear";
		private const string serializeWeeksOfYear				= "WeeksOfYear";
		#endregion //Private variables

		#region Constructor

		internal YearLook(UltraCalendarLook owningCalendarLook, int year)
        {
			this.year			  = year;
			this.owningCalendarLook		  = owningCalendarLook;
		}

        /// <summary>
        /// Creates a YearLook from serialized data.
        /// </summary>
        /// <param name="info">The serialized data</param>
        /// <param name="context">The streaming context</param>
        protected YearLook(SerializationInfo info, StreamingContext context)
        {
			// Starts from defaults so a field missing from the stream keeps its default value.
			// Entries may arrive in any order, and names not matched below are ignored.
			this.Reset();
            System.Runtime.Serialization.SerializationInfoEnumerator infoEnumerator = info.GetEnumerator();
            while(infoEnumerator.MoveNext())
            {
                SerializationEntry entry = infoEnumerator.Current;
				switch (entry.Name)
				{
					// The collections are restored without a calendar look. InitCalendarLook must
					// run afterwards to set their back pointer and hook their change events.
					case serializeMonthsOfYear:
						this.monthsOfYear	= (MonthsOfYearLookCollection)Utils.DeserializeProperty
							(entry, typeof(MonthsOfYearLookCollection),	this.monthsOfYear  );
						break;
					case serializeWeeksOfYear:
						this.weeksOfYear	= (WeeksOfYearLookCollection)Utils.DeserializeProperty
							(entry, typeof(WeeksOfYearLookCollection),	this.weeksOfYear  );
						break;
					case serializeYear:
						this.year				= (int)Utils.DeserializeProperty
							(entry,   typeof(int),						this.year  );
						break;
					// Each restored holder has no Collection and no change handler here.
					// InitCalendarLook attaches the holder to the calendar look's Appearances and
					// subscribes SubObjectPropChanged for it.
					case serializeAppearance:
						this.appearance				= (AppearanceHolder)Utils.DeserializeProperty
							(entry,   typeof(AppearanceHolder),						this.appearance  );
						break;
					case serializeDayAppearance:
						this.dayAppearance			= (AppearanceHolder)Utils.DeserializeProperty
							(entry,   typeof(AppearanceHolder),						this.dayAppearance  );
						break;
					case serializeMonthAppearance:
						this.monthAppearance		= (AppearanceHolder)Utils.DeserializeProperty
							(entry,   typeof(AppearanceHolder),						this.monthAppearance  );
						break;
					case serializeMonthHeaderAppearance:
						this.monthHeaderAppearance	= (AppearanceHolder)Utils.DeserializeProperty
							(entry,   typeof(AppearanceHolder),						this.monthHeaderAppearance  );
						break;
					case serializeTag:
						this.DeserializeTag(entry);
						break;
				}
            }
        }

		#endregion //Constructor

		#region System.Runtime.Serialization.ISerializable.GetObjectData
		// Added a Demand permission to make code pass FxCop rules.
		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Fixes the assembly name so the stream resolves the type against this assembly on
			// load.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";
			
			// Year is always written, even when nothing else is. Every other value is written only
			// when its ShouldSerialize check passes, so unchanged parts stay out of the stream.
			Utils.SerializeProperty(info, serializeYear, this.year);

			this.SerializeTag(info);

			if (this.ShouldSerializeAppearance())
			{
				Utils.SerializeProperty(info, serializeAppearance, this.appearance);
			}

			if (this.ShouldSerializeDayAppearance())
			{
				Utils.SerializeProperty(info, serializeDayAppearance, this.dayAppearance);
			}

			if (this.ShouldSerializeMonthAppearance())
			{
				Utils.SerializeProperty(info, serializeMonthAppearance, this.monthAppearance);
			}

			if (this.ShouldSerializeMonthHeaderAppearance())
			{
				Utils.SerializeProperty(info, serializeMonthHeaderAppearance, this.monthHeaderAppearance);
			}

			if (this.ShouldSerializeMonthsOfYear())
			{
				Utils.SerializeProperty(info, serializeMonthsOfYear, this.monthsOfYear);
			}

			if (this.ShouldSerializeWeeksOfYear())
			{
				Utils.SerializeProperty(info, serializeWeeksOfYear, this.weeksOfYear);
			}
		}
		#endregion

		#region InitCalendarLook

		//	Set the back pointer to the calendar look
		//	during deserialization	
		internal void InitCalendarLook(UltraCalendarLook owningCalendarLook)
		{
			// Must run after deserialization. Until then the restored holders and collections
			// point at no calendar look.
			this.owningCalendarLook	= owningCalendarLook;
			if ( this.owningCalendarLook != null )
			{
				// Each holder is attached only when it exists, so calling this does not create
				// empty appearances.
				if (null != this.appearance)
				{
					this.appearance.Collection = this.CalendarLook.Appearances;
					this.appearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}
				if (null != this.dayAppearance)
				{
					this.dayAppearance.Collection = this.CalendarLook.Appearances;
					this.dayAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}
				if (null != this.monthAppearance)
				{
					this.monthAppearance.Collection = this.CalendarLook.Appearances;
					this.monthAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}
				if (null != this.monthHeaderAppearance)
				{
					this.monthHeaderAppearance.Collection = this.CalendarLook.Appearances;
					this.monthHeaderAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}
			}
			// Collections are linked and hooked even when the owner is null. They then get a null
			// calendar look.
			if (null != this.weeksOfYear)
			{
				this.weeksOfYear.InitCalendarLook(this.CalendarLook);
				this.weeksOfYear.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}
			if (null != this.monthsOfYear)
			{
				this.monthsOfYear.InitCalendarLook(this.CalendarLook);
				this.monthsOfYear.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}
		}

		#endregion //InitCalendarLook

		#region CalendarLook

		/// <summary>
		/// Returns the UltraCalendarLook instance associated with the YearLook.
		/// </summary>
		/// <remarks>
		/// <p class="body">The CalendarLook property returns the UltraCalendarLook instance associated with the YearLook. This property is read-only.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable( false )]
		public UltraCalendarLook CalendarLook
		{
			get
			{
				return this.owningCalendarLook;
			}
		}

		#endregion //CalendarLook
    
		#region Properties

			#region Public Properties

            #region Appearance
            /// <summary>
            /// Returns the overriding <see cref="Infragistics.Win.AppearanceBase"/> attributes
            /// defined for the <see cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle"/>
            /// </summary>
            /// <remarks>
            /// <p class="body">The Appearance property returns the overriding <see cref="Infragistics.Win.AppearanceBase"/> 
            /// attributes defined for the <see cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle"/>.</p>
            /// <p class="body">The Appearance property returns an <see cref="Infragistics.Win.AppearanceBase"/> object holding the properties you have 
            /// set for the attributes or a reference to the <see cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle"/> 
            /// object's Appearance object if the attributes are unset.</p>
            /// </remarks>
            [
            LocalizedDescription("LD_YearLook_P_Appearance"),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
            ]
            public AppearanceBase Appearance
            {
                // The getter always creates the holder, so reading Appearance alone allocates it.
                // HasAppearance stays false until a value is actually set.
                get 
                { 
                    if (null == this.appearance)
                    {
                        this.appearance = new AppearanceHolder();
                        this.appearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    // The Collection is reassigned on every get, so the holder follows the current
                    // calendar look.
                    if (null != this.CalendarLook)
                        this.appearance.Collection = this.CalendarLook.Appearances;

                    return this.appearance.Appearance;
                }
                set
                {
                    // Skips the work only when an appearance is already set and is the same
                    // object. Setting the same value again raises no change notification.
                    if (null == this.appearance ||
                        !this.HasAppearance ||
                        value != this.appearance.Appearance)
                    {
                        if (null == this.appearance)
                        {
                            this.appearance = new AppearanceHolder();
                            this.appearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                        }

                        if (null != this.CalendarLook)
                            this.appearance.Collection = this.CalendarLook.Appearances;

                        this.appearance.Appearance = value;
                        this.NotifyPropChange( PropertyIds.Appearance );
                    }
                }
            }

            /// <summary>
            /// Returns true if the overriding <see cref="Infragistics.Win.AppearanceBase"/> attribute 
            /// Appearance is set.
            /// </summary>
            [Browsable( false )]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public bool HasAppearance
            {
                get
                {
                    // False both when no holder exists and when the holder exists but holds
                    // nothing.
                    return null != this.appearance && this.appearance.HasAppearance;
                }
            }


            /// <summary>
            /// Checks to see if the Appearance should be serialized.
            /// </summary>
            /// <returns>True if there are any modified properties.</returns>
            protected bool ShouldSerializeAppearance()
            {
                // HasAppearance is checked first, so this.appearance is never null when
                // ShouldSerialize is called.
                return this.HasAppearance && this.appearance.ShouldSerialize();
            }

            /// <summary>
            /// Resets Appearance to it's default values.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public void ResetAppearance()
            {
                // Only notifies when there was something to reset, so resetting an unset
                // appearance is silent.
                if (this.HasAppearance)
                {
                    this.appearance.Reset();
                    this.NotifyPropChange( PropertyIds.Appearance );
                }
            }

            #endregion Appearance

            #region DayAppearance
            /// <summary>
            /// Returns the overriding <see cref="Infragistics.Win.AppearanceBase"/> attributes
            /// defined for the day.
            /// </summary>
            /// <remarks>
            /// <p class="body">The DayAppearance property returns the overriding <see cref="Infragistics.Win.AppearanceBase"/> 
            /// attributes defined for the day.</p>
            /// <p class="body">The DayAppearance property returns an <see cref="Infragistics.Win.AppearanceBase"/> object holding 
            /// the properties you have set for the attributes or a reference to the 
            /// <see cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle"/> object's Appearance object if the attributes 
            /// are unset.</p>
            /// </remarks>
            [
            LocalizedDescription("LD_YearLook_P_DayAppearance"),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
            ]
            public AppearanceBase DayAppearance
            {
                get 
                { 
                    if (null == this.dayAppearance)
                    {
                        this.dayAppearance = new AppearanceHolder();
                        this.dayAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    if (null != this.CalendarLook)
                        this.dayAppearance.Collection = this.CalendarLook.Appearances;

                    return this.dayAppearance.Appearance;
                }
                set
                {
                    // Same pattern as Appearance: a new or unset holder always takes the value and
                    // notifies.
                    if (null == this.dayAppearance ||
                        !this.HasDayAppearance ||
                        value != this.dayAppearance.Appearance)
                    {
                        if (null == this.dayAppearance)
                        {
                            this.dayAppearance = new AppearanceHolder();
                            this.dayAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                        }

                        if (null != this.CalendarLook)
                            this.dayAppearance.Collection = this.CalendarLook.Appearances;

                        this.dayAppearance.Appearance = value;
                        this.NotifyPropChange( PropertyIds.DayAppearance );
                    }
                }
            }

            /// <summary>
            /// Returns true if the overriding <see cref="Infragistics.Win.AppearanceBase"/> attribute 
            /// DayAppearance is set.
            /// </summary>
            [Browsable( false )]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public bool HasDayAppearance
            {
                get
                {
                    return null != this.dayAppearance && this.dayAppearance.HasAppearance;
                }
            }


            /// <summary>
            /// Checks to see if the DayAppearance should be serialized.
            /// </summary>
            /// <returns>True if there are any modified properties.</returns>
            protected bool ShouldSerializeDayAppearance()
            {
                return this.HasDayAppearance && this.dayAppearance.ShouldSerialize();
            }

            /// <summary>
            /// Resets DayAppearance to it's default values.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public void ResetDayAppearance()
            {
                if (this.HasDayAppearance)
                {
                    this.dayAppearance.Reset();
                    this.NotifyPropChange( PropertyIds.DayAppearance );
                }
            }

            #endregion DayAppearance

            #region MonthAppearance
            /// <summary>
            /// Returns the overriding <see cref="Infragistics.Win.AppearanceBase"/> attributes
            /// defined for the month area.
            /// </summary>
            /// <remarks>
            /// <p class="body">The MonthAppearance property returns the overriding <see cref="Infragistics.Win.AppearanceBase"/> 
            /// attributes defined for the month area.</p>
            /// <p class="body">The MonthAppearance property returns an <see cref="Infragistics.Win.AppearanceBase"/> object holding 
            /// the properties you have set for the attributes or a reference to the 
            /// <see cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle"/> object's Appearance object if the attributes 
            /// are unset.</p>
            /// </remarks>
            [
            LocalizedDescription("LD_YearLook_P_MonthAppearance"),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
            ]
            public AppearanceBase MonthAppearance
            {
                get 
                { 
                    if (null == this.monthAppearance)
                    {
                        this.monthAppearance = new AppearanceHolder();
                        this.monthAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    if (null != this.CalendarLook)
                        this.monthAppearance.Collection = this.CalendarLook.Appearances;

                    return this.monthAppearance.Appearance;
                }
                set
                {
                    // Same pattern as Appearance: a new or unset holder always takes the value and
                    // notifies.
                    if (null == this.monthAppearance ||
                        !this.HasMonthAppearance ||
                        value != this.monthAppearance.Appearance)
                    {
                        if (null == this.monthAppearance)
                        {
                            this.monthAppearance = new AppearanceHolder();
                            this.monthAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                        }

                        if (null != this.CalendarLook)
                            this.monthAppearance.Collection = this.CalendarLook.Appearances;

                        this.monthAppearance.Appearance = value;
                        this.NotifyPropChange( PropertyIds.MonthAppearance );
                    }
                }
            }

            /// <summary>
            /// Returns true if the overriding <see cref="Infragistics.Win.AppearanceBase"/> attribute 
            /// MonthAppearance is set.
            /// </summary>
            [Browsable( false )]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public bool HasMonthAppearance
            {
                get
                {
                    return null != this.monthAppearance && this.monthAppearance.HasAppearance;
                }
            }


            /// <summary>
            /// Checks to see if the MonthAppearance should be serialized.
            /// </summary>
            /// <returns>True if there are any modified properties.</returns>
            protected bool ShouldSerializeMonthAppearance()
            {
                return this.HasMonthAppearance && this.monthAppearance.ShouldSerialize();
            }

            /// <summary>
            /// Resets MonthAppearance to it's default values.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public void ResetMonthAppearance()
            {
                if (this.HasMonthAppearance)
                {
                    this.monthAppearance.Reset();
                    this.NotifyPropChange( PropertyIds.MonthAppearance );
                }
            }

            #endregion MonthAppearance

            #region MonthHeaderAppearance
            /// <summary>
            /// Returns the overriding <see cref="Infragistics.Win.AppearanceBase"/> attributes
            /// defined for the month header.
            /// </summary>
            /// <remarks>
            /// <p class="body">The MonthHeaderAppearance property returns the overriding <see cref="Infragistics.Win.AppearanceBase"/> 
            /// attributes defined for the month header.</p>
            /// <p class="body">The MonthHeaderAppearance property returns an <see cref="Infragistics.Win.AppearanceBase"/> object holding 
            /// the properties you have set for the attributes or a reference to the 
            /// <see cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle"/> object's Appearance object if the attributes 
            /// are unset.</p>
            /// </remarks>
            [
            LocalizedDescription("LD_YearLook_P_MonthHeaderAppearance"),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
            ]
            public AppearanceBase MonthHeaderAppearance
            {
                get 
                { 
                    if (null == this.monthHeaderAppearance)
                    {
                        this.monthHeaderAppearance = new AppearanceHolder();
                        this.monthHeaderAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    if (null != this.CalendarLook)
                        this.monthHeaderAppearance.Collection = this.CalendarLook.Appearances;

                    return this.monthHeaderAppearance.Appearance;
                }
                set
                {
                    // Same pattern as Appearance: a new or unset holder always takes the value and
                    // notifies.
                    if (null == this.monthHeaderAppearance ||
                        !this.HasMonthHeaderAppearance ||
                        value != this.monthHeaderAppearance.Appearance)
                    {
                        if (null == this.monthHeaderAppearance)
                        {
                            this.monthHeaderAppearance = new AppearanceHolder();
                            this.monthHeaderAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                        }

                        if (null != this.CalendarLook)
                            this.monthHeaderAppearance.Collection = this.CalendarLook.Appearances;

                        this.monthHeaderAppearance.Appearance = value;
                        this.NotifyPropChange( PropertyIds.MonthHeaderAppearance);
                    }
                }
            }

            /// <summary>
            /// Returns true if the overriding <see cref="Infragistics.Win.AppearanceBase"/> attribute 
            /// MonthHeaderAppearance is set.
            /// </summary>
            [Browsable( false )]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public bool HasMonthHeaderAppearance
            {
                get
                {
                    return null != this.monthHeaderAppearance && this.monthHeaderAppearance.HasAppearance;
                }
            }


            /// <summary>
            /// Checks to see if the MonthHeaderAppearance should be serialized.
            /// </summary>
            /// <returns>True if there are any modified properties.</returns>
            protected bool ShouldSerializeMonthHeaderAppearance()
            {
                return this.HasMonthHeaderAppearance && this.monthHeaderAppearance.ShouldSerialize();
            }

            /// <summary>
            /// Resets MonthHeaderAppearance to it's default values.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public void ResetMonthHeaderAppearance()
            {
                if (this.HasMonthHeaderAppearance)
                {
                    this.monthHeaderAppearance.Reset();
                    this.NotifyPropChange( PropertyIds.MonthHeaderAppearance );
                }
            }

            #endregion MonthHeaderAppearance

            #region Year

            /// <summary>
            /// Returns the year that the formatting should apply to.
            /// </summary>
            [
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
            LocalizedDescription("LD_YearLook_P_Year")
            ]
            public int Year
            {
                // Read-only. The year is fixed at construction or on deserialization.
                get
                {
                    return this.year;
                }
            }
			#endregion // Year

			#region MonthsOfYear

			/// <summary>
			/// Returns the collection of <see cref="MonthLook"/> instances associated with the year.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			[Browsable(false)]
			internal MonthsOfYearLookCollection MonthsOfYear
			{
				get
				{
					// Created on first access with the current CalendarLook. If that is still
					// null, InitCalendarLook must link it later.
					if (this.monthsOfYear == null)
					{
						this.monthsOfYear = new MonthsOfYearLookCollection( this.CalendarLook );
						this.monthsOfYear.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					return this.monthsOfYear;
				}
			}

			/// <summary>
			/// Checks to see if MonthsOfYear should be serialized.
			/// </summary>
			/// <returns>True if the collection holds modified values.</returns>
			internal bool ShouldSerializeMonthsOfYear()
			{
				return (null != this.monthsOfYear) && (this.monthsOfYear.ShouldSerialize());
			}

			/// <summary>
			/// Restores MonthsOfYear to its default value.
			/// </summary>
			internal void ResetMonthsOfYear()
			{
				// Unhooks before dropping the collection so the discarded instance stops raising
				// changes into this look. The next access creates a fresh one.
				if (null != this.monthsOfYear)
				{
					this.monthsOfYear.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					this.monthsOfYear.Reset();
					this.monthsOfYear = null;
				}
			}
			#endregion // MonthsOfYear

			#region WeeksOfYear

			/// <summary>
			/// Returns the collection of week look instances associated with the year.
			/// </summary>
			[Browsable( false )]
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			internal WeeksOfYearLookCollection WeeksOfYear
			{
				get
				{
					if (this.weeksOfYear == null)
					{
						this.weeksOfYear = new WeeksOfYearLookCollection( this.CalendarLook );
						this.weeksOfYear.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					return this.weeksOfYear;
				}
			}

			/// <summary>
			/// Checks to see if WeeksOfYear should be serialized.
			/// </summary>
			/// <returns>True if the collection holds modified values.</returns>
			internal bool ShouldSerializeWeeksOfYear()
			{
				return (null != this.weeksOfYear) && (this.weeksOfYear.ShouldSerialize());
			}

			/// <summary>
			/// Restores WeeksOfYear to its default value.
			/// </summary>
			internal void ResetWeeksOfYear()
			{
				// Unhooks before dropping the collection so the discarded instance stops raising
				// changes into this look. The next access creates a fresh one.
				if (this.weeksOfYear != null)
				{
					this.weeksOfYear.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					this.weeksOfYear.Reset();
					this.weeksOfYear = null;
				}
			}
			#endregion // WeeksOfYear

			#endregion //Public Properties

        #endregion //Properties
    
		#region Methods

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public void Reset()
		{
			// The deserializing constructor calls this before any field is read, so every Reset
			// helper must work when all fields are null.
			this.ResetTag();
			this.ResetAppearance();
			this.ResetDayAppearance();
			this.ResetMonthAppearance();
			this.ResetMonthHeaderAppearance();
			this.ResetMonthsOfYear();
			this.ResetWeeksOfYear();
		}

		/// <summary>
		/// Checks to see if any  properties which should be serialzied need to.
		/// </summary>
		/// <returns>True if there are any modified properties.</returns>
		public bool ShouldSerialize()
		{
			// Short-circuits on the first true result. The order only affects cost, not the
			// outcome.
			return ( this.ShouldSerializeTag() ||
				this.ShouldSerializeAppearance() ||
				this.ShouldSerializeDayAppearance() ||
				this.ShouldSerializeMonthAppearance() ||
				this.ShouldSerializeMonthHeaderAppearance() ||
				this.ShouldSerializeMonthsOfYear() ||
				this.ShouldSerializeWeeksOfYear() 
				);
		}
		#endregion //Methods

		#region OnSubObjectPropChanged
		/// <summary>
		/// Forwards property change notifications of the sub objects.
		/// </summary>
		/// <param name="propChange">The property change information</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Matching is on the root appearance of each holder. A holder with no appearance set
			// is never matched, so its changes are not forwarded.
			if ( this.HasAppearance && propChange.Source == this.appearance.RootAppearance)
				this.NotifyPropChange(PropertyIds.Appearance,    propChange);
			else if ( this.HasDayAppearance && propChange.Source == this.dayAppearance.RootAppearance)
				this.NotifyPropChange(PropertyIds.DayAppearance, propChange);
			else if ( this.HasMonthAppearance && propChange.Source == this.monthAppearance.RootAppearance)
				this.NotifyPropChange(PropertyIds.MonthAppearance, propChange);
			else if ( this.HasMonthHeaderAppearance && propChange.Source == this.monthHeaderAppearance.RootAppearance)
				this.NotifyPropChange(PropertyIds.MonthHeaderAppearance, propChange);
			else if ( propChange.Source == this.monthsOfYear )
				this.NotifyPropChange(PropertyIds.MonthsOfYearLook, propChange);
			else if ( propChange.Source == this.weeksOfYear )
				this.NotifyPropChange(PropertyIds.WeeksOfYearLook, propChange);
		}
		#endregion //OnSubObjectPropChanged

        #region ToString

        /// <summary>
        /// Returns a string representation of the look
        /// </summary>
        /// <returns>The year padded to four characters.</returns>
        public override string ToString()
        {
			// PadLeft only pads up to 4 characters. For example, year 987 gives "YearLook[ 987]",
			// while longer years are not truncated.
			return "YearLook[" + this.year.ToString().PadLeft( 4 ) + "]";
        }

        #endregion //ToString
    }
}
