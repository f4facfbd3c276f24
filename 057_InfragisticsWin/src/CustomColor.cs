using System;
using System.Drawing;
using System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>
	/// A color entry of the custom color box. It holds a color and the index of the entry.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class CustomColor
	{
		/// <summary>
		/// Color.Empty is only a field default; every constructor assigns a color.
		/// </summary>
		private Color color = Color.Empty;
		/// <summary>
		/// -1 marks an entry that has no index, as set by the color-only constructor.
		/// </summary>
		private int index = -1;

		/// <summary>
		/// Creates a custom color with the specified color and no index.
		/// </summary>
		/// <param name="color">The color of this custom color.</param>
		public CustomColor(Color color)
		{
			this.index = -1;
			this.color = color;
		}

		/// <summary>
		/// Creates a custom color with the specified index and the default color.
		/// </summary>
		/// <param name="index">The index of this custom color.</param>
		public CustomColor(int index)
		{
			this.index = index;
			// Color.FromArgb(int) reads the value as ARGB, so this is white with zero alpha. Reset
			// and ColorShouldSerialize compare against the same value, so all three must stay in
			// step.
			this.color = Color.FromArgb(0xFFFFFF);
		}

		/// <summary>
		/// Creates a custom color with the specified color and index.
		/// </summary>
		/// <param name="color">The color of this custom color.</param>
		/// <param name="index">The index of this custom color.</param>
		public CustomColor(Color color, int index)
		{
			this.index = index;
			this.color = color;
		}

		/// <summary>
		/// Gets or sets the color of this custom color.
		/// </summary>
		public Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}

		internal int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}

		internal void Reset()
		{
			this.color = Color.FromArgb(0xFFFFFF);
		}

		internal bool ColorShouldSerialize
		{
			get
			{
				// True only when the color differs from the value the index constructor and Reset
				// assign.
				return this.Color != Color.FromArgb(0xFFFFFF);
			}
		}
	}
}
