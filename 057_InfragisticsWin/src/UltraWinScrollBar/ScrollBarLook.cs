using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Reflection;
using System.Globalization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Reusable look information for scrollbar objects.</summary>
	/// <seealso cref = "P:Infragistics.Win.UltraWinScrollBar.UltraScrollBar.Look"></seealso>
	[Serializable()]
	[TypeConverter(typeof(ScrollBarLookTypeConverter))]
	public class ScrollBarLook :
		SubObjectBase,
		ISerializable,
		IDeserializationCallback
	{
		#region Constants

		/// <summary>
		/// The minimum and maximum buttons are hidden unless explicitly enabled, and
		/// ShouldSerializeMinMaxButtonsVisible relies on this default being false.
		/// </summary>
		private const bool minMaxButtonsVisibleDefault = false;

		/// <summary>
		/// ShouldSerializeScrollBarArrowStyle compares against this same value directly, so both
		/// must be changed together.
		/// </summary>
		private const ScrollBarArrowStyle scrollBarArrowStyleDefault = ScrollBarArrowStyle.OneAtEachEnd;

		#endregion //Constants

		#region Member Variables

		private bool minMaxButtonsVisible = minMaxButtonsVisibleDefault;
		private ScrollBarArrowStyle scrollBarArrowStyle = scrollBarArrowStyleDefault;

		/// <summary>
		/// This may be null. Holders then receive a null collection and keep only their own
		/// appearance objects.
		/// </summary>
		private AppearancesCollection appearances;
		private AppearanceHolder appearanceHolder;
		private AppearanceHolder buttonAppearanceHolder;
		private AppearanceHolder thumbAppearanceHolder;
		private AppearanceHolder trackAppearanceHolder;
        
        
        /// <summary>
        /// Each callback, when set, replaces normal merging for its part in the Resolve methods.
        /// None of the callbacks are serialized or cloned.
        /// </summary>
        private ResolveAppearanceCallback appearanceCallback;
		private ResolveAppearanceCallback buttonAppearanceCallback;
		private ResolveAppearanceCallback thumbAppearanceCallback;
		private ResolveAppearanceCallback trackAppearanceCallback;

		#endregion //Member  Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="ScrollBarLook"/>.
		/// </summary>
		public ScrollBarLook()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="appearances">The appearances collection to be associated with.</param>
		public ScrollBarLook( AppearancesCollection appearances )
		{
			// Holders created later by the property getters pick up this collection.
			this.appearances = appearances;
		}				

		#endregion // Constructor

		#region Protected Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="ScrollBarLook"/>.
		/// </summary>
		protected ScrollBarLook( SerializationInfo info, StreamingContext context )
		{
			// Entries are read by name in whatever order they were written. Names that are absent
			// keep their field defaults, and unknown names are ignored, so older or newer streams
			// still load.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;

				switch (entry.Name)
				{
					case ("MinMaxButtonsVisible"):
						this.MinMaxButtonsVisible = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.MinMaxButtonsVisible );
						break;
					case ("ScrollBarArrowStyle"):
						// The raw entry value is assigned first, then assigned again through
						// Utils.DeserializeProperty using that value as the fallback. The property
						// setter rejects values outside the enum with
						// InvalidEnumArgumentException.
						this.ScrollBarArrowStyle = (ScrollBarArrowStyle)entry.Value;
						this.ScrollBarArrowStyle = (ScrollBarArrowStyle)Utils.DeserializeProperty( entry, typeof( ScrollBarArrowStyle ), this.ScrollBarArrowStyle );
						break;
					case ("Appearance"):
						// The holders are assigned directly to their fields, so no change
						// notification fires and no change handler is hooked up here.
						// OnDeserialization does the hooking once the whole graph has been
						// restored.
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.appearanceHolder );
						break;
					case ("ButtonAppearance"):
						this.buttonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.buttonAppearanceHolder );
						break;
					case ("ThumbAppearance"):
						this.thumbAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.thumbAppearanceHolder );
						break;
					case ("TrackAppearance"):
						this.trackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.trackAppearanceHolder );
						break;
					case ("Tag"):
						this.DeserializeTag( entry );
						break;
				}
			}
		}

		#endregion // Protected Constructor

		#region ISerializable.GetObjectData

		/// <summary>
		/// Method that is called by the system when an object instance is being serialized.
		/// </summary>
		[SecurityPermissionAttribute( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Specify an assembly context for the deserialization so if we
			// reference an appearance it will find the appearance in our
			// assembly and if the user reads the serialization file into
			// one of their own projects it will correctly reference the files.
			info.AssemblyName = "Infragistics.Win";

			// Only values that differ from their defaults are written. The constructor leaves
			// defaults for any missing entries, so the round trip stays consistent.
			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			if ( this.ShouldSerializeButtonAppearance() )
				Utils.SerializeProperty( info, "ButtonAppearance", this.buttonAppearanceHolder );

			if ( this.ShouldSerializeTrackAppearance() )
				Utils.SerializeProperty( info, "TrackAppearance", this.trackAppearanceHolder );

			if ( this.ShouldSerializeThumbAppearance() )
				Utils.SerializeProperty( info, "ThumbAppearance", this.thumbAppearanceHolder );

			if ( this.ShouldSerializeScrollBarArrowStyle() )
				Utils.SerializeProperty( info, "ScrollBarArrowStyle", this.scrollBarArrowStyle );

			this.SerializeTag( info );

			if ( this.ShouldSerializeMinMaxButtonsVisible() )
				Utils.SerializeProperty( info, "MinMaxButtonsVisible", this.minMaxButtonsVisible );

		}

		#endregion ISerializable.GetObjectData

		#region IDeserializationCallback.OnDeserialization

		/// <summary>
		/// Runs after the full object graph is deserialized. It hooks each restored holder so later
		/// edits inside it raise property change notifications from this object. Holders that were
		/// not in the stream stay null and are created lazily by the getters.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( this.appearanceHolder != null )
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.buttonAppearanceHolder != null )
				this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.thumbAppearanceHolder != null )
				this.thumbAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.trackAppearanceHolder != null )
				this.trackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}
		#endregion //IDeserializationCallback.OnDeserialization

		#region Properties

			#region MinMaxButtonsVisible

		/// <summary>
		/// Returns or sets a boolean indicating if the scrollbar buttons have Maximize / Restore buttons or Min / Max buttons.
		/// </summary>
		[LocalizedDescription("LD_ScrollBarLook_P_MinMaxButtonsVisible")]
		[LocalizedCategory("LC_Appearance")]
		public bool MinMaxButtonsVisible 
		{
			get
			{
				return this.minMaxButtonsVisible;
			}

			set
			{
				// Assigning the current value again raises no notification.
				if (value != this.minMaxButtonsVisible)
				{
					this.minMaxButtonsVisible = value;
					this.NotifyPropChange( ScrollBarPropertyIds.MinMaxButtonsVisible );
				}
			}
		}

		/// <summary>
		/// Indicates whether Infragistics.Win.UltraWinScrollBar.ScrollBarLook.MinMaxButtonsVisible is set to its default value.
		/// </summary>
		/// <returns>true if Infragistics.Win.UltraWinScrollBar.ScrollBarLook.MinMaxButtonsVisible should be persisted.</returns>
		/// <seealso cref="MinMaxButtonsVisible"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ResetMinMaxButtonsVisible"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMinMaxButtonsVisible()
		{
			// The default is false, so returning the value itself is true exactly when it differs
			// from the default.
			return this.MinMaxButtonsVisible;
		}

		/// <summary>
		/// Resets Infragistics.Win.UltraWinScrollBar.ScrollBarLook.MinMaxButtonsVisible to its default value.
		/// </summary>
		/// <seealso cref="MinMaxButtonsVisible"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ShouldSerializeMinMaxButtonsVisible"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinMaxButtonsVisible()
		{
			this.MinMaxButtonsVisible = minMaxButtonsVisibleDefault;
		}

			#endregion //MinMaxButtonsVisible

			#region ScrollBarArrowStyle

		/// <summary>
		/// Returns or sets a value indicating the scrollbar arrow style. Determines how many arrows are displayed.
		/// </summary>
		/// <value>An Enum value of type <see cref="ScrollBarArrowStyle"/>.</value>
		/// <seealso cref="UltraScrollBar"></seealso>
		[LocalizedDescription("LD_ScrollBarLook_P_ScrollBarArrowStyle")]
		[LocalizedCategory("LC_Appearance")]
		public ScrollBarArrowStyle ScrollBarArrowStyle 
		{
			get
			{
				return this.scrollBarArrowStyle;
			}

			set
			{
				if (value != this.scrollBarArrowStyle)
				{
					// The range is checked only when the value actually changes. Assigning the
					// current value again never throws, whatever it is.
					if ( false == Enum.IsDefined( typeof( ScrollBarArrowStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( ScrollBarArrowStyle ) );

					this.scrollBarArrowStyle = value;

					this.NotifyPropChange( ScrollBarPropertyIds.ScrollBarArrowStyle );
				}
			}
		}

		/// <summary>
		/// Indicates whether Infragistics.Win.UltraWinScrollBar.ScrollBarLook.ScrollBarArrowStyle is set to its default value.
		/// </summary>
		/// <returns>true if Infragistics.Win.UltraWinScrollBar.ScrollBarLook.ScrollBarArrowStyle should be persisted.</returns>
		/// <seealso cref="ScrollBarArrowStyle"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ResetScrollBarArrowStyle"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeScrollBarArrowStyle()
		{
			return ( ScrollBarArrowStyle.OneAtEachEnd != this.scrollBarArrowStyle );
		}

		/// <summary>
		/// Resets Infragistics.Win.UltraWinScrollBar.ScrollBarLook.ScrollBarArrowStyle to its default value.
		/// </summary>
		/// <seealso cref="ScrollBarArrowStyle"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ShouldSerializeScrollBarArrowStyle"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetScrollBarArrowStyle()
		{
			// Going through the setter means a notification fires only if the style actually
			// changes.
			this.ScrollBarArrowStyle = scrollBarArrowStyleDefault;
		}

			#endregion //ScrollBarArrowStyle

			#region Appearance


		/// <summary>
		/// Returns or sets an <see cref="Infragistics.Win.AppearanceBase"/>	object that specifies the attributes (back color, font, etc.) of the entire scrollbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="Appearance"/> determines the back color, font, etc. used to draw the entire control. Any property that is specifically defined for other areas of the control, such as the ButtonAppearance, will override <see cref="Appearance"/>. Any unspecified settings will use the control's appearance settings. If nothing has been set, default values are used.</p> 
		/// <p class="body">One useful feature of the <see cref="Appearance"/> object is that new settings can be derived from existing ones, so that the appearance of an object can easily be made to match that of the container. For example, if the Appearance.ForeColor property is not specified, the control will use the ForeColor of the Form.</p> 
		/// </remarks>
		/// <seealso cref="ButtonAppearance"/>
		/// <seealso cref="ThumbAppearance"/>
		/// <seealso cref="TrackAppearance"/>
		/// <seealso cref="ScrollBarLook.Appearance"/>
		/// <seealso cref="ScrollBarLook.ButtonAppearance"/>
		/// <seealso cref="ScrollBarLook.ThumbAppearance"/>
		/// <seealso cref="ScrollBarLook.TrackAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_ScrollBarLook_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The collection is reassigned on every get, so a holder always points at the
				// latest collection even if InitializeAppearances ran before this holder existed.
				this.appearanceHolder.Collection = this.appearances;

				return this.appearanceHolder.Appearance;
			}

			set
			{
				// A new value is stored when no appearance exists yet, even if it is the same
				// reference. This ensures the holder is created and change listeners are notified
				// the first time a value is supplied.
				if ( this.appearanceHolder == null
					|| false == this.appearanceHolder.HasAppearance
					|| value != this.appearanceHolder.Appearance )
				{
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.appearanceHolder.Collection = this.appearances;
					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( ScrollBarPropertyIds.Appearance );
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ScrollBarLook object has had Appearance object created.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates whether the ScrollBarLook object has had Appearance object created. If the ScrollBarLook object has had Appearance created, it returns <strong>true</strong>, otherwise it returns <strong>false</strong>.</p>
		/// <p class="body">But even if this property is false, an Appearance object can be created by Get accessor of  <see cref="Appearance"/> property. Use this property to check if Appearance object already created and need to be disposed. This is very useful for the controls that uses ScrollBarLook object, such as UltraDatetimeEditor, UltraMaskedEdit, UltraCalculator...</p>
		/// </value>
		/// <seealso cref="Appearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearance
		{
			// This reads the holder without creating it. The Appearance getter always creates a
			// holder, so check this first to avoid allocating an empty appearance just to test for
			// one.
			get{ return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; }
		}
        
		/// <summary>
		/// Indicates whether Infragistics.Win.UltraWinScrollBar.ScrollBarLook.Appearance is set to its default value.
		/// </summary>
		/// <returns>true if Infragistics.Win.UltraWinScrollBar.ScrollBarLook.Appearance should be persisted.</returns>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ResetAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAppearance()
		{
			// An appearance that exists but has only default settings is not persisted.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets Infragistics.Win.UltraWinScrollBar.ScrollBarLook.Appearance to its default value.
		/// </summary>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ShouldSerializeAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			// Nothing happens and no notification fires when no appearance has been created, so
			// resetting an unused look does not allocate one.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( ScrollBarPropertyIds.Appearance );
			}
		}

			#endregion //Appearance

			#region ButtonAppearance

		/// <summary>
		/// Returns or sets an <see cref="Infragistics.Win.AppearanceBase"/> object that specifies the attributes (back color, font, etc.) of the scrollbar buttons.
		/// </summary>
		/// <remarks>
		/// <p class="body">The ButtonAppearance determines the back color, font, etc. used to draw the buttons. Any unspecified settings will use the <see cref="Appearance"/> settings. If nothing has been set in the <see cref="Appearance"/> either, default values are used. Any property that is not specifically defined in the <see cref="Appearance"/> of an object will use the ButtonAppearance of the scrollbar.</p> 
		/// </remarks>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="ThumbAppearance"/>
		/// <seealso cref="TrackAppearance"/>
		/// <seealso cref="ScrollBarLook.Appearance"/>
		/// <seealso cref="ScrollBarLook.ButtonAppearance"/>
		/// <seealso cref="ScrollBarLook.ThumbAppearance"/>
		/// <seealso cref="ScrollBarLook.TrackAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_ScrollBarLook_P_ButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ButtonAppearance
		{
			get
			{
				if ( this.buttonAppearanceHolder == null )
				{
					this.buttonAppearanceHolder = new AppearanceHolder();
					this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.buttonAppearanceHolder.Collection = this.appearances;

				return this.buttonAppearanceHolder.Appearance;
			}

			set
			{
				if (this.buttonAppearanceHolder == null
					|| false == this.buttonAppearanceHolder.HasAppearance
					|| value != this.buttonAppearanceHolder.Appearance )
				{
					if ( this.buttonAppearanceHolder == null )
					{
						this.buttonAppearanceHolder = new AppearanceHolder();
						this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonAppearanceHolder.Collection = this.appearances;
					this.buttonAppearanceHolder.Appearance = value;
					this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance );
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ScrollBarLook object has had ButtonAppearance object created.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates whether the ScrollBarLook object has had ButtonAppearance object created. If the ScrollBarLook object has had ButtonAppearance created, it returns <strong>true</strong>, otherwise it returns <strong>false</strong>.</p>
		/// <p class="body">But even if this property is false, an ButtonAppearance object can be created by Get accessor of  <see cref="ButtonAppearance"/> property. Use this property to check if ButtonAppearance object already created and need to be disposed. This is very useful for the controls that uses ScrollBarLook object, such as UltraDatetimeEditor, UltraMaskedEdit, UltraCalculator...</p>
		/// </value>
		/// <seealso cref="ButtonAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasButtonAppearance
		{
			get{ return this.buttonAppearanceHolder != null && this.buttonAppearanceHolder.HasAppearance; }
		}
        
		/// <summary>
		/// Indicates whether Infragistics.Win.UltraWinScrollBar.ScrollBarLook.ButtonAppearance is set to its default value.
		/// </summary>
		/// <returns>true if Infragistics.Win.UltraWinScrollBar.ScrollBarLook.ButtonAppearance should be persisted.</returns>
		/// <seealso cref="ButtonAppearance"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ResetButtonAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeButtonAppearance()
		{
			return this.HasButtonAppearance && this.buttonAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets Infragistics.Win.UltraWinScrollBar.ScrollBarLook.ButtonAppearance to its default value.
		/// </summary>
		/// <seealso cref="ButtonAppearance"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ShouldSerializeButtonAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonAppearance()
		{
			if ( this.HasButtonAppearance )
			{
				this.buttonAppearanceHolder.Reset();
				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance );
			}
		}

			#endregion //ButtonAppearance

			#region ThumbAppearance

		/// <summary>
		/// Returns or sets an <see cref="Infragistics.Win.AppearanceBase"/> object that specifies the attributes (back color, font, etc.) of the scrollbar's sliding thumb piece.
		/// </summary>
		/// <remarks>
		/// <p class="body">The ThumbAppearance determines the back color, font, etc. used to draw the sliding thumb area. Any unspecified settings will use the <see cref="Appearance"/> settings. If nothing has been set in the <see cref="Appearance"/> either, default values are used. Any property that is not specifically defined in the <see cref="Appearance"/> of an object will use the ThumbAppearance of the scrollbar.</p> 
		/// </remarks>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="ButtonAppearance"/>
		/// <seealso cref="TrackAppearance"/>
		/// <seealso cref="ScrollBarLook.Appearance"/>
		/// <seealso cref="ScrollBarLook.ButtonAppearance"/>
		/// <seealso cref="ScrollBarLook.ThumbAppearance"/>
		/// <seealso cref="ScrollBarLook.TrackAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_ScrollBarLook_P_ThumbAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ThumbAppearance
		{
			get
			{
				if ( this.thumbAppearanceHolder == null )
				{
					this.thumbAppearanceHolder = new AppearanceHolder();
					this.thumbAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.thumbAppearanceHolder.Collection = this.appearances;

				return this.thumbAppearanceHolder.Appearance;
			}

			set
			{
				if (this.thumbAppearanceHolder == null
					|| false == this.thumbAppearanceHolder.HasAppearance
					|| value != this.thumbAppearanceHolder.Appearance )
				{
					if ( this.thumbAppearanceHolder == null )
					{
						this.thumbAppearanceHolder = new AppearanceHolder();
						this.thumbAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.thumbAppearanceHolder.Collection = this.appearances;
					this.thumbAppearanceHolder.Appearance = value;
					this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance );
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ScrollBarLook object has had ThumbAppearance object created.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates whether the ScrollBarLook object has had ThumbAppearance object created. If the ScrollBarLook object has had ThumbAppearance created, it returns <strong>true</strong>, otherwise it returns <strong>false</strong>.</p>
		/// <p class="body">But even if this property is false, an ThumbAppearance object can be created by Get accessor of  <see cref="ThumbAppearance"/> property. Use this property to check if ThumbAppearance object already created and need to be disposed. This is very useful for the controls that uses ScrollBarLook object, such as UltraDatetimeEditor, UltraMaskedEdit, UltraCalculator...</p>
		/// </value>
		/// <seealso cref="ThumbAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasThumbAppearance
		{
			get{ return this.thumbAppearanceHolder != null && this.thumbAppearanceHolder.HasAppearance; }
		}
        
		/// <summary>
		/// Indicates whether Infragistics.Win.UltraWinScrollBar.ScrollBarLook.ThumbAppearance is set to its default value.
		/// </summary>
		/// <returns>true if Infragistics.Win.UltraWinScrollBar.ScrollBarLook.ThumbAppearance should be persisted.</returns>
		/// <seealso cref="ThumbAppearance"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ResetThumbAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeThumbAppearance()
		{
			return this.HasThumbAppearance && this.thumbAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets Infragistics.Win.UltraWinScrollBar.ScrollBarLook.ThumbAppearance to its default value.
		/// </summary>
		/// <seealso cref="ThumbAppearance"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ShouldSerializeThumbAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetThumbAppearance()
		{
			if ( this.HasThumbAppearance )
			{
				this.thumbAppearanceHolder.Reset();
				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance );
			}
		}

			#endregion //ThumbAppearance

			#region TrackAppearance

		/// <summary>
		/// Returns or sets an <see cref="Infragistics.Win.AppearanceBase"/> object that specifies the attributes (back color, font, etc.) of the scrollbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">The TrackAppearance determines the back color, font, etc. used to draw the track. Any unspecified settings will use the <see cref="Appearance"/> settings. If nothing has been set in the <see cref="Appearance"/> either, default values are used. Any property that is not specifically defined in the <see cref="Appearance"/> of an object will use the TrackAppearance of the scrollbar.</p> 
		/// </remarks>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="ButtonAppearance"/>
		/// <seealso cref="ThumbAppearance"/>
		/// <seealso cref="ScrollBarLook.Appearance"/>
		/// <seealso cref="ScrollBarLook.ButtonAppearance"/>
		/// <seealso cref="ScrollBarLook.ThumbAppearance"/>
		/// <seealso cref="ScrollBarLook.TrackAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_ScrollBarLook_P_TrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase TrackAppearance
		{
			get
			{
				if ( this.trackAppearanceHolder == null )
				{
					this.trackAppearanceHolder = new AppearanceHolder();
					this.trackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.trackAppearanceHolder.Collection = this.appearances;

				return this.trackAppearanceHolder.Appearance;
			}

			set
			{
				if (this.trackAppearanceHolder == null
					|| false == this.trackAppearanceHolder.HasAppearance
					|| value != this.trackAppearanceHolder.Appearance)
				{
					if ( this.trackAppearanceHolder == null )
					{
						this.trackAppearanceHolder = new AppearanceHolder();
						this.trackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.trackAppearanceHolder.Collection = this.appearances;
					this.trackAppearanceHolder.Appearance = value;
					this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance );
				}
			}
		}
		
		/// <summary>
		/// Indicates whether the ScrollBarLook object has had TrackAppearance object created.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates whether the ScrollBarLook object has had TrackAppearance object created. If the ScrollBarLook object has had TrackAppearance created, it returns <strong>true</strong>, otherwise it returns <strong>false</strong>.</p>
		/// <p class="body">But even if this property is false, an TrackAppearance object can be created by Get accessor of  <see cref="TrackAppearance"/> property. Use this property to check if TrackAppearance object already created and need to be disposed. This is very useful for the controls that uses ScrollBarLook object, such as UltraDatetimeEditor, UltraMaskedEdit, UltraCalculator...</p>
		/// </value>
		/// <seealso cref="TrackAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasTrackAppearance
		{
			get{ return this.trackAppearanceHolder != null && this.trackAppearanceHolder.HasAppearance; }
		}
        
		/// <summary>
		/// Indicates whether Infragistics.Win.UltraWinScrollBar.ScrollBarLook.TrackAppearance is set to its default value.
		/// </summary>
		/// <returns>true if Infragistics.Win.UltraWinScrollBar.ScrollBarLook.TrackAppearance should be persisted.</returns>
		/// <seealso cref="TrackAppearance"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ResetTrackAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeTrackAppearance()
		{
			return this.HasTrackAppearance && this.trackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets Infragistics.Win.UltraWinScrollBar.ScrollBarLook.TrackAppearance to its default value.
		/// </summary>
		/// <seealso cref="TrackAppearance"/>
		/// <seealso cref="Reset"/>
		/// <seealso cref="ShouldSerializeTrackAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTrackAppearance()
		{
			if ( this.HasTrackAppearance )
			{
				this.trackAppearanceHolder.Reset();
				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance );
			}
		}
		#endregion // Appearance

			#region AppearanceCallback

		/// <summary>
		/// Specifies a callback for overriding the Appearance and BorderStyle properties when used (DisplayLayout.AppearanceMode = UltraAppearanceMode.Application).
		/// </summary>
		/// <remarks>
		/// AppearanceCallback is a Callback object that is called instead of the normal merging of appearance settings to calculate the final appearance of the object. AppearanceCallback settings overrides all other appearance settings not explicitly set on this object.
        /// Instead of Callback you can use events (e.g. LayoutAppearance event).
		/// </remarks>
		/// <seealso cref="ButtonAppearanceCallback"/>
		/// <seealso cref="ThumbAppearanceCallback"/>
		/// <seealso cref="TrackAppearanceCallback"/>
		/// <seealso cref="Appearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ResolveAppearanceCallback AppearanceCallback
		{
			get{ return this.appearanceCallback; }
			set{ this.appearanceCallback = value; }
		}

		#endregion// AppearanceCallback

		#region ButtonAppearanceCallback

		/// <summary>
		/// Specifies a callback for overriding the ButtonAppearance and BorderStyle properties when used (DisplayLayout.AppearanceMode = UltraAppearanceMode.Application).
		/// </summary>
		/// <remarks>
		/// ButtonAppearanceCallback is a Callback object that is called instead of the normal merging of appearance settings to calculate the final appearance of the object. ButtonAppearanceCallback settings overrides all other appearance settings not explicitly set on this object.
        /// Instead of Callback you can use events (e.g. LayoutArrowAppearance event, LayoutScrollThumbAppearance event and LayoutScrollTrackAppearance event).
		/// </remarks>
		/// <seealso cref="AppearanceCallback"/>
		/// <seealso cref="ThumbAppearanceCallback"/>
		/// <seealso cref="TrackAppearanceCallback"/>
		/// <seealso cref="ButtonAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ResolveAppearanceCallback ButtonAppearanceCallback
		{
			get{ return this.buttonAppearanceCallback; }
			set{ this.buttonAppearanceCallback = value; }
		}

		#endregion// ButtonAppearanceCallback

		#region ThumbAppearanceCallback

		/// <summary>
		/// Specifies a callback for overriding the ThumbAppearance and BorderStyle properties when used (DisplayLayout.AppearanceMode = UltraAppearanceMode.Application).
		/// </summary>
		/// <remarks>
		/// ThumbAppearanceCallback is a Callback object that is called instead of the normal merging of appearance settings to calculate the final appearance of the object. ThumbAppearanceCallback settings overrides all other appearance settings not explicitly set on this object.
        /// Instead of Callback you can use events (e.g. LayoutArrowAppearance event, LayoutScrollThumbAppearance event and LayoutScrollTrackAppearance event).
		/// </remarks>
		/// <seealso cref="AppearanceCallback"/>
		/// <seealso cref="ButtonAppearanceCallback"/>
		/// <seealso cref="TrackAppearanceCallback"/>
		/// <seealso cref="ThumbAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ResolveAppearanceCallback ThumbAppearanceCallback
		{
			get{ return this.thumbAppearanceCallback; }
			set{ this.thumbAppearanceCallback = value; }
		}

		#endregion// ThumbAppearanceCallback

		#region TrackAppearanceCallback

		/// <summary>
		/// Specifies a callback for overriding the TrackAppearance and BorderStyle properties when used (DisplayLayout.AppearanceMode = UltraAppearanceMode.Application).
		/// </summary>
		/// <remarks>
		/// TrackAppearanceCallback is a Callback object that is called instead of the normal merging of appearance settings to calculate the final appearance of the object. TrackAppearanceCallback settings overrides all other appearance settings not explicitly set on this object.
        /// Instead of Callback you can use events (e.g. LayoutArrowAppearance event, LayoutScrollThumbAppearance event and LayoutScrollTrackAppearance event).
		/// </remarks>
		/// <seealso cref="AppearanceCallback"/>
		/// <seealso cref="ButtonAppearanceCallback"/>
		/// <seealso cref="ThumbAppearanceCallback"/>
		/// <seealso cref="TrackAppearance"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ResolveAppearanceCallback TrackAppearanceCallback
		{
			get{ return this.trackAppearanceCallback; }
			set{ this.trackAppearanceCallback = value; }
		}

		#endregion// TrackAppearanceCallback

		#endregion //Properties

		#region Methods

		#region Public Methods

			#region InitializeAppearances

		/// <summary>
		/// Sets the subobject's collection to the specified collection
		/// </summary>
		/// <param name="appearances">The collection to be associated with.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void InitializeAppearances(AppearancesCollection appearances)
		{
			// The stored collection is used by holders that the getters create later. Existing
			// holders are updated now so all of them share the same collection.
			this.appearances = appearances;

			if (this.appearanceHolder != null)
				this.appearanceHolder.Collection = appearances;

			if (this.buttonAppearanceHolder != null)
				this.buttonAppearanceHolder.Collection = appearances;

			if (this.thumbAppearanceHolder != null)
				this.thumbAppearanceHolder.Collection = appearances;

			if (this.trackAppearanceHolder != null)
				this.trackAppearanceHolder.Collection = appearances;
		}

			#endregion // InitializeAppearances

			#region Reset

		/// <summary>
		/// Resets all of the properties of the ScrollBarLook object to their default values.
		/// </summary>
		public void Reset()
		{
			// Each reset notifies only when something actually changed, so calling this on a look
			// that is already at its defaults raises no change notifications.
			this.ResetAppearance();
			this.ResetButtonAppearance();
			this.ResetMinMaxButtonsVisible();
			this.ResetScrollBarArrowStyle();
			this.ResetThumbAppearance();
			this.ResetTrackAppearance();
			this.ResetTag();
		}

			#endregion // Reset

			#region ShouldSerialize

		/// <summary>
		/// Returns true if any of the properties of the ScrollBarLook object have been set to non-default values.
		/// </summary>
		public bool ShouldSerialize()
		{
			// True as soon as any single part differs from its default, Tag included. The
			// converter and designer use this to decide whether the look is emitted at all.
			return this.ShouldSerializeAppearance()
				|| this.ShouldSerializeButtonAppearance()
				|| this.ShouldSerializeMinMaxButtonsVisible()
				|| this.ShouldSerializeScrollBarArrowStyle()
				|| this.ShouldSerializeThumbAppearance()
				|| this.ShouldSerializeTrackAppearance()
				|| this.ShouldSerializeTag();
		}

			#endregion //ShouldSerialize

		#endregion // Public Methods

		#region Protected/Internal Methods

			#region OnDispose
		/// <summary>
		/// This function is called on object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Holders are unhooked before they are reset and dropped, so clearing them during
			// disposal does not route change notifications back through this object.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}

			if ( this.HasButtonAppearance )
			{
				this.buttonAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.buttonAppearanceHolder.Reset();
				this.buttonAppearanceHolder = null;
			}

			if ( this.HasThumbAppearance )
			{
				this.thumbAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.thumbAppearanceHolder.Reset();
				this.thumbAppearanceHolder = null;
			}

			if ( this.HasTrackAppearance )
			{
				this.trackAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.trackAppearanceHolder.Reset();
				this.trackAppearanceHolder = null;
			}

			// The base disposal runs last, after every holder has been released.
			base.OnDispose();
		}
			#endregion // OnDispose

			#region OnSubObjectPropChanged

		/// <summary>
		/// Called when when a change has occurred to a property on the sub object.
		/// </summary>
		/// <param name="propChangeInfo">PropChangeInfo object with the source of the change and any nested children. If called as part of two or more calls, this will only contain the source of this call.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// The source of a change is matched against each holder's root appearance in turn, and
			// the change is forwarded under that part's property id. Changes from any other source
			// are not forwarded.
			if ( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
				this.NotifyPropChange( ScrollBarPropertyIds.Appearance, propChangeInfo );
			else if ( this.HasButtonAppearance && propChangeInfo.Source == this.buttonAppearanceHolder.RootAppearance )
				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance, propChangeInfo );
			else if ( this.HasThumbAppearance && propChangeInfo.Source == this.thumbAppearanceHolder.RootAppearance )
				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance, propChangeInfo );
			else if ( this.HasTrackAppearance && propChangeInfo.Source == this.trackAppearanceHolder.RootAppearance )
				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance, propChangeInfo );
		}

			#endregion // OnSubObjectPropChanged

		#endregion // Protected/Internal Methods

			#region Resolving Appearances

		/// <summary>
		/// Resolves the ButtonAppearance.
		/// </summary>
		public void ResolveButtonAppearance( ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			// A callback, when present, replaces this whole chain, including the whole-bar
			// Appearance and the system defaults. The callback is then responsible for every
			// requested property.
			if ( null != this.ButtonAppearanceCallback )
				this.ButtonAppearanceCallback( ref appearance, ref requestedProps );
			else
			{
				if ( this.HasButtonAppearance )
					this.ButtonAppearance.MergeData( ref appearance, ref requestedProps );

				// The button settings are merged first, so they win over the whole-bar Appearance
				// for any property both set.
				this.ResolveAppearance( ref appearance, ref requestedProps );
			}

		}
		/// <summary>
		/// Resolves the ThumbAppearance.
		/// </summary>
		public void ResolveScrollThumbAppearance( ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			if ( null != this.ThumbAppearanceCallback )
				this.ThumbAppearanceCallback( ref appearance, ref requestedProps );
			else
			{
				if ( this.HasThumbAppearance )
					this.ThumbAppearance.MergeData( ref appearance, ref requestedProps );

				// The thumb is resolved as a kind of button: after its own settings, the button
				// callback and then ButtonAppearance fill in whatever the thumb left unset, before
				// the whole-bar Appearance does.
				if ( null != this.ButtonAppearanceCallback )
					this.ButtonAppearanceCallback( ref appearance, ref requestedProps );

				if ( this.HasButtonAppearance )
					this.ButtonAppearance.MergeData( ref appearance, ref requestedProps );

				this.ResolveAppearance( ref appearance, ref requestedProps );

			}			

		}
		/// <summary>
		/// Resolves the TrackAppearance.
		/// </summary>
		public void ResolveScrollTrackAppearance( ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			if ( null != this.TrackAppearanceCallback )
				this.TrackAppearanceCallback( ref appearance, ref requestedProps );
			else
			{
				if ( this.HasTrackAppearance )
					this.TrackAppearance.MergeData( ref appearance, ref requestedProps );

				// The track falls back to its own back colour here, before the general chain, so a
				// BackColor from Appearance is only used as a base and is never copied onto the
				// track as it stands.
				if ( ( (long)requestedProps & (long)AppearancePropFlags.BackColor ) > 0 
					&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					if ( this.HasAppearance && this.Appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						// When the merged track colour equals SystemColors.Control, the system
						// scrollbar colour is used instead. Any other colour is lightened from the
						// Appearance back colour, so the track stays paler than the rest of the
						// bar.
						if ( SystemColors.Control == appearance.BackColor )
							appearance.BackColor = SystemColors.ScrollBar;
						else
							appearance.BackColor = DrawUtility.LightLight( this.Appearance.BackColor );
					}
					else
						appearance.BackColor = SystemColors.ControlLight;

					// remove the flag
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				this.ResolveAppearance( ref appearance, ref requestedProps );

			}			

		}

		/// <summary>
		/// Resolves the Appearance.
		/// </summary>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// With AppearanceCallback set, none of the defaults below are applied, so requested
			// properties the callback leaves unresolved stay unresolved.
			if ( null != this.AppearanceCallback )
				this.AppearanceCallback( ref appearance, ref requestedProps );
			else
			{
				if ( this.HasAppearance )
					this.Appearance.MergeData( ref appearance, ref requestedProps );

				// SmartAccessor for the borders.
				// If the base color has been set, and the BorderColor3DBase hasn't, and we
				// need it, copy it down from the BackColor. The ShadowColor and 
				// BorderColorHighlight have their defaults based off the BorderColor3DBase.
				//
				if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
					&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase )
					&& ( (long)requestedProps & (long)AppearancePropFlags.BorderColor3D ) > 0 )
				{
					appearance.BorderColor3DBase = appearance.BackColor;

					// remove the border color flag, if hasn't been set
					requestedProps &= ~AppearancePropFlags.BorderColor3D;
				}

				// Check control defaults for all properties that still haven't been resolved
				//
				if ( ( (long)requestedProps & (long)AppearancePropFlags.BackColor ) > 0 
					&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
					&& appearance.BackColor != Color.Transparent)
				{
					appearance.BackColor = SystemColors.Control;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				// Check control defaults for all properties that still haven't been resolved
				//
				if ( ( (long)requestedProps & (long)AppearancePropFlags.ForeColor ) > 0 
					&& false == appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					appearance.ForeColor = SystemColors.ControlText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}
		}

			#endregion // Resolving Appearances

		#endregion //Methods

		#region ICloneable Implementation

		/// <summary>
		/// Method that creates a 'deep copy' of the object.
		/// </summary>
		public ScrollBarLook Clone()
		{
			// The new look shares this look's collection. Each appearance is cloned, so later
			// edits to the copy's appearances do not affect this look.
			ScrollBarLook newInstance = new ScrollBarLook( this.appearances );

			if ( this.HasAppearance )
				newInstance.Appearance = (AppearanceBase)this.Appearance.Clone();

			if ( this.HasButtonAppearance )
				newInstance.ButtonAppearance = (AppearanceBase)this.ButtonAppearance.Clone();

			if ( this.HasThumbAppearance )
				newInstance.ThumbAppearance = (AppearanceBase)this.ThumbAppearance.Clone();

			if ( this.HasTrackAppearance )
				newInstance.TrackAppearance = (AppearanceBase)this.TrackAppearance.Clone();

			
			// The field is written directly, so no change notification fires on an object that
			// nobody is listening to yet.
			newInstance.minMaxButtonsVisible = this.minMaxButtonsVisible;
			
			// The arrow style goes through the setter, so it is range checked and notifies only
			// when it differs from the default.
			newInstance.ScrollBarArrowStyle = this.scrollBarArrowStyle;


			return newInstance;
		}

		#endregion  // Implementation of ICloneable

	}

	/// <summary>
	/// Custom type converter for ScrollBarLook.
	/// </summary>
	public sealed class ScrollBarLookTypeConverter : ExpandableObjectConverter
	{
		#region CanConvertTo

		/// <summary>
		/// Override of the <see cref="TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)">CanConvertTo</see> method. Returns true for the conversion to <see cref="InstanceDescriptor"/>.
		/// </summary>
		/// <param name="context">Object that provides contextual information and services</param>
		/// <param name="destinationType">Destination type to test</param>
		/// <returns>true, when the <paramref name="destinationType"/> is <see cref="InstanceDescriptor"/>, false otherwise</returns>
		public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
		{
			// Declaring InstanceDescriptor support lets designer code generation build the look as
			// an object through the converter.
			if ( destinationType == typeof( InstanceDescriptor ) )
				return true;

			return base.CanConvertTo( context, destinationType );
		}

		#endregion //CanConvertTo
        
		#region ConvertTo

		/// <summary>
		/// Override of the <see cref="TypeConverter"/>.<see cref="ConvertTo(ITypeDescriptorContext,CultureInfo,Object,Type)">ConvertTo</see> method. Converts <see cref="ScrollBarLook"/> to <see cref="InstanceDescriptor"/>.
		/// </summary>
		/// <param name="context">Object that provides contextual information and services</param>
		/// <param name="culture"><see cref="CultureInfo"/></param>
		/// <param name="value"><see cref="ScrollBarLook"/> to convert</param>
		/// <param name="destinationType">Type to convert to; must be <see cref="InstanceDescriptor"/></param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
		{
			// A null destination type is rejected before any type comparison is made.
			if ( destinationType == null )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_173" ) );

			// The designer emits a call to the parameterless constructor. The last argument,
			// false, marks the description as incomplete, so the serializer also writes the
			// individual properties that have non-default values.
			if ( destinationType == typeof( InstanceDescriptor ) && value is ScrollBarLook )
			{
				ConstructorInfo ci = typeof( ScrollBarLook ).GetConstructor( new Type[] {} );

				// If no parameterless constructor is found, conversion falls through to the base
				// converter rather than failing here.
				if ( ci != null )
					return new InstanceDescriptor( ci, new object[] {}, false );
			}

			return base.ConvertTo( context, culture, value, destinationType );
		}

		#endregion //ConvertTo
	}
}
