using System;
using System.ComponentModel;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
	/// <summary>
	/// Defines an Integer that can represent an undefined value.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(Infragistics.Win.Design.DefaultableIntegerTypeConverter))]
	public struct DefaultableInteger : IComparable, IFormattable, IConvertible
	{
		/// <summary>
		/// False for a default instance; new DefaultableInteger() and Default both leave it false
		/// with a value of 0.
		/// </summary>
		private bool hasValueBeenSet;
		private int integerValue;

		/// <summary>
		/// Initializes a new instance of the DefaultableInteger structure using the specified integer.
		/// </summary>
		/// <param name="value">The value for the instance.</param>
		public DefaultableInteger(int value)
		{
			this.hasValueBeenSet = true;
			this.integerValue = value;
		}

        public DefaultableInteger( DefaultableInteger value )
        {
            this.hasValueBeenSet = value.hasValueBeenSet;
            this.integerValue = value.integerValue;
        }

		/// <summary>
		/// Returns a default instance of the DefaultableInteger object.
		/// </summary>
        public static DefaultableInteger Default
		{
			get { return new DefaultableInteger(); }
		}

		/// <summary>
		/// Indicates whether the current instance is a default instance of the DefaultableInteger object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDefault
		{
			get { return !this.hasValueBeenSet; }
		}
	
		/// <summary>
		/// The actual integer value if set. If the current instance is a default instance of the <see cref="DefaultableInteger"/> structure, this property is of no practical value.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Value
		{
			get { return this.integerValue; }
		}

		/// <summary>
		/// Compares this instance to the specified object.
		/// </summary>
		/// <param name="value">The object to compare with.</param>
		/// <returns>A signed number indicating the relative order of this instance and the value.</returns>
		public int CompareTo(object value)
		{
			// Unset instances sort below set ones; two of the same kind compare by their integer
			// value.
			if (value is DefaultableInteger)
			{
				if (this.hasValueBeenSet != ((DefaultableInteger)value).hasValueBeenSet)
				{
					if (this.hasValueBeenSet)
						return 1;

					return -1;
				}

				return this.integerValue.CompareTo(((DefaultableInteger)value).integerValue);
			}
			else
			{
				// An unset instance is below any non-DefaultableInteger; a set one is above
				// anything that is not an int.
				if (!this.hasValueBeenSet)
					return -1;

				if (!(value is int))
					return 1;

				return this.integerValue.CompareTo((int)value);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultableInteger"/> structure using the specified integer. Same as using the constructor.
		/// </summary>
		/// <param name="value">The integer to use to initialize the <see cref="DefaultableInteger"/>.</param>
		/// <returns>An instance of the <see cref="DefaultableInteger"/> structure set to the specified integer value.</returns>
		public static DefaultableInteger FromInteger(int value)
		{
			return new DefaultableInteger( value );
		}

		#region Parse

		/// <summary>
		/// Converts the string representation of a number to its 32-bit signed integer equivalent.
		/// </summary>
		/// <param name="s">A String containing the number to parse.</param>
		/// <returns>A DefaultableInteger equivalent to the number contained in s.</returns>
		public static DefaultableInteger Parse(string s)
		{
			// Null or empty input gives an unset instance; other input is handed to Int32.Parse,
			// whose format and overflow exceptions pass through.
			if (s == null || s.Length < 1)
				return new DefaultableInteger();

			return new DefaultableInteger(Int32.Parse(s));
		}

		/// <summary>
		/// Converts the string representation of a number in a specified culture-specific format to its 32-bit signed integer equivalent.
		/// </summary>
		/// <param name="s">A string containing the number to parse.</param>
		/// <param name="provider">An IFormatProvider interface implementation that supplies culture-specific parsing information about s.</param>
		/// <returns>A DefaultableInteger equivalent to the number contained in s.</returns>
		public static DefaultableInteger Parse(string s, IFormatProvider provider)
		{
			if (s == null || s.Length < 1)
				return new DefaultableInteger();

			return new DefaultableInteger(Int32.Parse(s, provider));
		}

		/// <summary>
		/// Converts the string representation of a number in a specified style and culture-specific format to its 32-bit signed integer equivalent.
		/// </summary>
		/// <param name="s">A string containing a number to parse.</param>
		/// <param name="style">A bitwise combination of enumeration values that indicates the permitted format of s.</param>
		/// <param name="provider">An IFormatProvider interface implementation that supplies culture-specific information about the format of s.</param>
		/// <returns>A DefaultableInteger equivalent to the number contained in s.</returns>
		public static DefaultableInteger Parse(string s, System.Globalization.NumberStyles style, System.IFormatProvider provider)
		{
			if (s == null || s.Length < 1)
				return new DefaultableInteger();

			return new DefaultableInteger(Int32.Parse(s, style, provider));
		}

		/// <summary>
		/// Converts the string representation of a number in a specified style to its 32-bit signed integer equivalent.
		/// </summary>
		/// <param name="s">A string containing a number to convert.</param>
		/// <param name="style">A bitwise combination of enumeration values that indicates the permitted format of s.</param>
		/// <returns>A DefaultableInteger equivalent to the number contained in s.</returns>
		public static DefaultableInteger Parse(string s, System.Globalization.NumberStyles style)
		{
			if (s == null || s.Length < 1)
				return new DefaultableInteger();

			return new DefaultableInteger(Int32.Parse(s, style));
		}

		#endregion //Parse	
    
		/// <summary>
		/// Determines whether two <see cref="DefaultableInteger"/> structures are equal.
		/// </summary>
		/// <param name="obj">The <see cref="DefaultableInteger"/> to compare with.</param>
		/// <returns>True if the object is equal to this instance; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj is DefaultableInteger)
			{
				if (this.hasValueBeenSet != ((DefaultableInteger)obj).hasValueBeenSet)
					return false;

				return this.integerValue == ((DefaultableInteger)obj).integerValue;
			}

			// Comparing with an int ignores whether the value was set, so an unset instance equals
			// 0.
			if (!(obj is int))
				return false;

			return this.integerValue == (int)obj;
		}

		/// <summary>
		/// Returns the hash code for the <see cref="DefaultableInteger"/> structure.
		/// </summary>
		/// <returns>Returns the hash code for the <see cref="DefaultableInteger"/> structure.</returns>
		public override int GetHashCode()
		{
			// Only the integer is hashed, so an unset instance and a set 0 share a hash code while
			// being unequal.
			return this.integerValue.GetHashCode();
		}

		/// <summary>
		/// Returns the <see cref="String"/> representation of the <see cref="DefaultableInteger"/>.
		/// </summary>
		/// <returns>An empty string for a default instance; otherwise the integer value as a string.</returns>
		public override string ToString()
		{
			if (this.IsDefault)
				return string.Empty;

			return this.integerValue.ToString();
		}

		#region Operators

		/// <summary>
		/// Determines whether two instances are equal.
		/// </summary>
		public static bool operator ==(DefaultableInteger x, DefaultableInteger y)
		{
			// Unlike Equals against an int, this operator also requires the set flags to match.
			return x.hasValueBeenSet == y.hasValueBeenSet && x.integerValue == y.integerValue;
		}

		/// <summary>
		/// Determines whether two instances are not equal.
		/// </summary>
		public static bool operator !=(DefaultableInteger x, DefaultableInteger y)
		{
			return !(x == y);
		}

		/// <summary>
		/// Adds an instance of <see cref="DefaultableInteger"/> to another.
		/// </summary>
		public static DefaultableInteger operator +(DefaultableInteger a, DefaultableInteger b)
		{
			// Arithmetic treats an unset operand as 0 unless both are unset, e.g. unset + 5 gives
			// a set 5; overflow wraps as unchecked int math by default.
			if (a.IsDefault && b.IsDefault)
				return new DefaultableInteger();

			return new DefaultableInteger(a.integerValue + b.integerValue);
		}

		/// <summary>
		/// Subtracts an instance of <see cref="DefaultableInteger"/> from another.
		/// </summary>
		public static DefaultableInteger operator -(DefaultableInteger a, DefaultableInteger b)
		{
			if (a.IsDefault && b.IsDefault)
				return new DefaultableInteger();

			return new DefaultableInteger(a.integerValue - b.integerValue);
		}

		/// <summary>
		/// Multiplies an instance of <see cref="DefaultableInteger"/> by another.
		/// </summary>
		public static DefaultableInteger operator *(DefaultableInteger a, DefaultableInteger b)
		{
			if (a.IsDefault && b.IsDefault)
				return new DefaultableInteger();

			return new DefaultableInteger(a.integerValue * b.integerValue);
		}

		/// <summary>
		/// Divides an instance of <see cref="DefaultableInteger"/> by another.
		/// </summary>
		public static DefaultableInteger operator /(DefaultableInteger a, DefaultableInteger b)
		{
			if (a.IsDefault && b.IsDefault)
				return new DefaultableInteger();

			// A set divisor of 0, or an unset divisor used with a set dividend, throws
			// DivideByZeroException.
			return new DefaultableInteger(a.integerValue / b.integerValue);
		}

		/// <summary>
		/// Casts instance of <see cref="DefaultableInteger"/> implicitly to int.
		/// </summary>
		public static implicit operator int(DefaultableInteger value)
		{
			// An unset instance converts to 0.
			return value.integerValue;
		}

		/// <summary>
		/// Converts an int to an instance of <see cref="DefaultableInteger"/>.
		/// </summary>
		public static implicit operator DefaultableInteger(int value)
		{
			return new DefaultableInteger(value);
		}

		#endregion //Operators

		#region IFormattable Members

		/// <summary>
		/// Converts the value of this instance to its equivalent string representation using the specified format.
		/// </summary>
		public string ToString(string format)
		{
			return this.ToString(format, null);
		}

		/// <summary>
		/// Converts the value of this instance to its equivalent string representation, except using the specified culture-specific format information.
		/// </summary>
		public string ToString(System.IFormatProvider formatProvider)
		{
			return this.ToString(null, formatProvider);
		}

		/// <summary>
		/// Converts the value of this instance to its equivalent string representation using the specified format and culture-specific format information.
		/// </summary>
		public string ToString(string format, System.IFormatProvider formatProvider)
		{
			if (this.IsDefault)
				return string.Empty;

			return this.integerValue.ToString(format, formatProvider);
		}

		#endregion //IFormattable Members

		#region IConvertible Members

		/// <summary>
		/// The IConvertible conversions act on the raw integer, so an unset instance converts as 0.
		/// </summary>
		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToUInt64(provider);
		}

		sbyte IConvertible.ToSByte(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToSByte(provider);
		}

		double IConvertible.ToDouble(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToDouble(provider);
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToDateTime(provider);
		}

		float IConvertible.ToSingle(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToSingle(provider);
		}

		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToBoolean(provider);
		}

		int IConvertible.ToInt32(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToInt32(provider);
		}

		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToUInt16(provider);
		}

		short IConvertible.ToInt16(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToInt16(provider);
		}

		byte IConvertible.ToByte(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToByte(provider);
		}

		char IConvertible.ToChar(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToChar(provider);
		}

		long IConvertible.ToInt64(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToInt64(provider);
		}

		TypeCode IConvertible.GetTypeCode()
		{
			return ((IConvertible)this.integerValue).GetTypeCode();
		}

		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToDecimal(provider);
		}

		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			if (conversionType == typeof(DefaultableInteger))
				return new DefaultableInteger(this);

			// Strings go through ToString, which gives an empty string for an unset instance,
			// unlike the other conversions.
			if (conversionType == typeof(string))
				return this.ToString(provider);

			return ((IConvertible)this.integerValue).ToType(conversionType, provider);
		}

		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToUInt32(provider);
		}

		#endregion //IConvertible Members
	}
}
