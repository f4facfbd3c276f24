using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Design;



namespace Infragistics.Win
{
	/// <summary>
	/// Class that represents the offsets that can be applied to a rect.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( Infragistics.Win.Margins.MarginsTypeConverter ) )]
	public sealed class Margins : SubObjectBase, ICloneable, ISerializable
	{
		#region Member Variables

		private int left		= 0;
		private int top			= 0;
		private int right		= 0;
		private int bottom		= 0;

		private int leftDefault			= 0;
		private int topDefault			= 0;
		private int rightDefault		= 0;
		private int bottomDefault		= 0;

		private bool allowNegativeMarginValues								= false;
		private bool forceSerialization										= false;

		#endregion Member Variables

		#region Constructors

        /// <summary>
        /// Creates a <see cref="Margins"/> instance.
        /// </summary>
        public Margins() { }

		/// <summary>
		/// Creates a Margins object.
		/// </summary> 
		public Margins( int left, int top, int right, int bottom, bool allowNegativeMarginValues )
		{
			this.left = this.leftDefault	 = left;
			this.top = this.topDefault		 = top;
			this.right = this.rightDefault	 = right;
			this.bottom = this.bottomDefault = bottom;
			this.allowNegativeMarginValues   = allowNegativeMarginValues;
		}

		private Margins( int left, int top, int right, int bottom, 
				  int leftDefault, int topDefault, int rightDefault, int bottomDefault,
				  bool allowNegativeMarginValues )
		{
			this.left	= left;
			this.top	= top;
			this.right	= right;
			this.bottom	= bottom;

			this.leftDefault = leftDefault;
			this.topDefault = topDefault;
			this.rightDefault = rightDefault;
			this.bottomDefault = bottomDefault;
			
			this.allowNegativeMarginValues   = allowNegativeMarginValues;
		}

		#endregion Constructors

		#region ISerializable Implementation

		/// <summary>
		/// The formatter permission demand limits GetObjectData to callers allowed to serialize,
		/// since it writes out all stored values.
		/// </summary>
		[SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The assembly name is fixed so the stream names this assembly when it is read back,
			// not the caller's assembly.
			info.AssemblyName = "Infragistics.Win";

			// Defaults are always written, because the current values are written only when they
			// differ from them and the reader needs the defaults to restore the rest.
			Utils.SerializeProperty(info, "LeftDefault", this.leftDefault);
			Utils.SerializeProperty(info, "TopDefault", this.topDefault);
			Utils.SerializeProperty(info, "RightDefault", this.rightDefault);
			Utils.SerializeProperty(info, "BottomDefault", this.bottomDefault);

			if ( this.ShouldSerializeLeft() )
                Utils.SerializeProperty(info, "Left", this.left);

			if ( this.ShouldSerializeTop() )
                Utils.SerializeProperty(info, "Top", this.top);

			if ( this.ShouldSerializeRight() )
                Utils.SerializeProperty(info, "Right", this.right);

			if ( this.ShouldSerializeBottom() )
                Utils.SerializeProperty(info, "Bottom", this.bottom);
		}

		/// <summary>
		/// Entries are matched by name, so their order in the stream does not matter and unknown
		/// names are skipped. A value that is absent keeps its field initializer of zero, so a
		/// default other than zero must arrive in the stream for an unwritten value to come back
		/// right.
		/// </summary>
		private Margins( SerializationInfo info, StreamingContext context  ) 
		{
			SerializationInfoEnumerator infoEnum = info.GetEnumerator();

			while( infoEnum.MoveNext() )
			{
				SerializationEntry entry = infoEnum.Current;

				switch( entry.Name )
				{
					case "LeftDefault":
						this.leftDefault = (int)Utils.DeserializeProperty(entry, typeof(int), this.leftDefault);
						break;
					case "TopDefault":
						this.topDefault = (int)Utils.DeserializeProperty(entry, typeof(int), this.topDefault);
						break;
					case "RightDefault":
						this.rightDefault = (int)Utils.DeserializeProperty(entry, typeof(int), this.rightDefault);
						break;
					case "BottomDefault":
						this.bottomDefault = (int)Utils.DeserializeProperty(entry, typeof(int), this.bottomDefault);
						break;
					case "Left":
						this.left = (int)Utils.DeserializeProperty(entry, typeof(int), this.left);
						break;
					case "Top":
						this.top = (int)Utils.DeserializeProperty(entry, typeof(int), this.top);
						break;
					case "Right":
						this.right = (int)Utils.DeserializeProperty(entry, typeof(int), this.right);
						break;
					case "Bottom":
						this.bottom = (int)Utils.DeserializeProperty(entry, typeof(int), this.bottom);
						break;
				}
			}
		}

		#endregion ISerializable Implementation

		/// <summary>
		/// Size of all left margins.
		/// </summary>
		[ Description( "Returns/sets the left margin value" ), Category( "Data" ) ]
		public int Left
		{
			get
			{
				return this.left;
			}
			set
			{
				// An unchanged value returns early so no change notification is raised.
				if ( this.left == value )
					return;

				// If the value received is not the same as that memebers 
				// default value, do not allow it to be a negative number.
				//
				if ( ( value != this.leftDefault ) && 
					 ( ! this.allowNegativeMarginValues ) && 
					 ( value < 0 ) )
					throw new ArgumentOutOfRangeException( "Margins.Left", value, SR.GetString("LE_ArgumentOutOfRangeException_181") );

				this.left = value; 
				
				// Notify property change
				//
				this.NotifyPropChange( MarginsPropertyIds.Left );	
			}
		}

		/// <summary>
		/// Returns true if the left value differs from its default value
		/// </summary>
		public bool ShouldSerializeLeft()
		{
			return (this.left != this.leftDefault);
		}

		/// <summary>
		/// Size of all top margins.
		/// </summary>
		[ Description( "Returns/sets the top margin value" ), Category( "Data" ) ]
		public int Top
		{
			get
			{
				return this.top;
			}
			set
			{
				if ( this.top == value )
					return;

				// If the value received is not the same as that memebers 
				// default value, do not allow it to be a negative number.
				//
				if ( ( value != this.topDefault ) && 
					 ( ! this.allowNegativeMarginValues ) && 
					 ( value < 0 ) )
					throw new ArgumentOutOfRangeException( "Margins.Top", value, SR.GetString("LE_ArgumentOutOfRangeException_181") );

				this.top = value; 
				
				// Notify property change
				//
				this.NotifyPropChange( MarginsPropertyIds.Top );	
			}
		}

		/// <summary>
		/// Returns true if the top value differs from its default value
		/// </summary>
		public bool ShouldSerializeTop()
		{
			return (this.top != this.topDefault);
		}


		/// <summary>
		/// Size of all right margins.
		/// </summary>
		[ Description( "Returns/sets the right margin value" ), Category( "Data" ) ]
		public int Right
		{
			get
			{
				return this.right;
			}
			set
			{
				if ( this.right == value )
					return;

				// If the value received is not the same as that memebers 
				// default value, do not allow it to be a negative number.
				//
				if ( ( value != this.rightDefault ) && 
					 ( ! this.allowNegativeMarginValues ) && 
					 ( value < 0 ) )
					throw new ArgumentOutOfRangeException( "Margins.Right", value, SR.GetString("LE_ArgumentOutOfRangeException_181") );

				this.right = value; 
				
				// Notify property change
				//
				this.NotifyPropChange( MarginsPropertyIds.Right );	
			}
		}

		/// <summary>
		/// Returns true if the right value differs from its default value
		/// </summary>
		public bool ShouldSerializeRight()
		{
			return (this.right != this.rightDefault);
		}

		/// <summary>
		/// Size of all bottom margins.
		/// </summary>
		[ Description( "Returns/sets the bottom margin value" ), Category( "Data" ) ]
		public int Bottom
		{
			get
			{
				return this.bottom;
			}
			set
			{
				if ( this.bottom == value )
					return;

				// If the value received is not the same as that memebers 
				// default value, do not allow it to be a negative number.
				//
				if ( ( value != this.bottomDefault ) && 
					 ( ! this.allowNegativeMarginValues ) && 
					 ( value < 0 ) )
					throw new ArgumentOutOfRangeException( "Margins.Bottom", value, SR.GetString("LE_ArgumentOutOfRangeException_181") );

				this.bottom = value; 
				
				// Notify property change
				//
				this.NotifyPropChange( MarginsPropertyIds.Bottom );	
			}
		}

		/// <summary>
		/// Returns true if the bottom value differs from its default value
		/// </summary>
		public bool ShouldSerializeBottom()
		{
			return (this.bottom != this.bottomDefault);
		}

		#region ForceSerialization

		[Browsable( false ), 
		EditorBrowsable( EditorBrowsableState.Never ), 
		DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
		DefaultValue( false )]
		public bool ForceSerialization
		{
			get
			{
				// This reports true only when forcing is on and no value differs from its default.
				// When a value already differs, the four values are written anyway and this flag
				// is not needed as well.
				return this.forceSerialization && !this.ShouldSerializeInternal();
			}
			set
			{
				this.forceSerialization = value;
			}
		}

		#endregion ForceSerialization

		/// <summary>
		/// Offsets the specified rectangle by the specified number of Pixels.
		/// </summary>
		/// <param name="rect">The rectangle that will be offset</param>
		/// <param name="addMargins">Specifies whether the margins should be added (true) or subtracted (false) from the specified rectangle.</param>
		/// <returns>New Rectangle after the margins were applied.</returns>
		public Rectangle AdjustRect( Rectangle rect, bool addMargins )
		{
			// Adding margins grows the rectangle outward. With Left 2, Right 3, a rect at X 10,
			// Width 50 becomes X 8, Width 55.
			if ( addMargins )
			{
				Rectangle newRect = rect;

				newRect.X		-= this.Left;
				newRect.Width	+= this.Left + this.Right;
				newRect.Y		-= this.Top;
				newRect.Height	+= this.Top + this.Bottom;

				return newRect;
			}
			else
			{
				// Subtracting shrinks it inward, and the same rect becomes X 12, Width 45. Margins
				// wider than the rectangle give a negative Width, which is not clamped.
				Rectangle newRect = rect;

				newRect.X			+= this.Left;
				newRect.Width		-= this.Left + this.Right;
				newRect.Y			+= this.Top;
				newRect.Height		-= this.Top + this.Bottom;

				return newRect;
			}
		}

		#region Clone

		/// <summary>
		/// Returns a copy of the current object.
		/// </summary>
		public object Clone()
		{
			// The private constructor is used so the copy keeps the current values and the
			// defaults as separate fields. The public constructor would make the current values
			// the defaults.
			return new Margins( this.left, this.top, this.right, this.bottom,
							 this.leftDefault, this.topDefault, this.rightDefault, this.bottomDefault,
							 this.allowNegativeMarginValues );
		}

		#endregion Clone

		#region Reset

		/// <summary>
		/// Reset assigns the fields directly, so no change notifications are raised and the
		/// negative check is not applied.
		/// </summary>
		public void Reset()
		{
			this.left = this.leftDefault;
			this.right = this.rightDefault;
			this.top = this.topDefault;
			this.bottom = this.bottomDefault;
		}

		#endregion Reset

		#region ShouldSerialize

		public bool ShouldSerialize()
		{
			// forceSerialization makes the object serialize even when every value equals its
			// default.
			return this.forceSerialization || this.ShouldSerializeInternal();
		}

		private bool ShouldSerializeInternal()
		{
			return this.ShouldSerializeLeft() ||
				   this.ShouldSerializeTop() ||
				   this.ShouldSerializeRight() ||
				   this.ShouldSerializeBottom();
		}

		#endregion ShouldSerialize

		public override string ToString()
		{
			return String.Format("Left = {0}, Top = {1}, Right = {2}, Bottom = {3}", 
				this.Left.ToString(), this.Top.ToString(), this.Right.ToString(), this.Bottom.ToString());
		}

		/// <summary>
		/// Only the four current values are compared. Defaults and the negative flag are ignored,
		/// so objects with different defaults can still be equal.
		/// </summary>
		public override bool Equals( Object obj )
		{
			if (!(obj is Margins))
				return false;

			// The is test already returns false for null, so this check is never reached with
			// null.
			if (obj == null)
				return false;

			Margins other = (Margins)obj;

			return this.left == other.left && 
				this.top == other.top && 
				this.right == other.right && 
				this.bottom == other.bottom;
		}

		/// <summary>
		/// The hash comes from the base class, not from the four values compared in Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#region MarginsTypeConverter

		public sealed class MarginsTypeConverter : ExpandableObjectConverter
		{
			#region GetPropertiesSupported

			public override bool GetPropertiesSupported( ITypeDescriptorContext context )
			{
				return true;
			}

			#endregion GetPropertiesSupported

			#region GetProperties

			public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value,
				Attribute[] attributes )
			{
				// we can't cache this off because we don't know why this method is being called
				PropertyDescriptorCollection pdc = null;

				// A null value or one that is not Margins gives a null collection.
				Margins margins = value as Margins;
				if (margins != null)
				{

					// The collection is built again on every call rather than kept.
					PropertyDescriptorCollection allProps = TypeDescriptor.GetProperties( margins );

					// Returns the properties for value in the order: Left, top, right, bottom
					PropertyDescriptor[] props = new PropertyDescriptor[4];	
					int i=0;
					// This relies on exactly the four named properties being found. A fifth match
					// would overflow the four-slot array, and fewer would leave null entries.
					foreach ( PropertyDescriptor pd in allProps )
					{		
						string name = pd.Name;
						if (name == "Left" || 
							name == "Top" || 
							name == "Right" || 
							name == "Bottom")
						{				
							props[i] = pd;
							i++;
						}
					}
					// The sort puts the values in a fixed Left, Top, Right, Bottom order in the
					// designer, whatever order TypeDescriptor returned them in.
					pdc = new PropertyDescriptorCollection( props ).Sort( new string[] { "Left", "Top", "Right", "Bottom" } );
				}
				return pdc;
			}
			#endregion GetProperties
		}
		#endregion MarginsTypeConverter
	}
}
