namespace Infragistics.Win
{
	/// <summary>
	/// Border widths of a UI element.
	/// </summary>
	public struct UIElementBorderWidths
	{
        /// <summary>
        /// A plain value type with no validation, so any int is accepted, including negative
        /// widths.
        /// </summary>
        private int left;
        private int top;
        private int right;
        private int bottom;

		/// <summary>
		/// Left border.
		/// </summary>
		public int Left
		{
			get { return this.left; }
            set { this.left = value;  }
		}

		/// <summary>
		/// Top border.
		/// </summary>
		public int Top
		{
			get { return this.top; }
            set { this.top = value; }
        }

		/// <summary>
		/// Right border.
		/// </summary>
		public int Right
		{
			get { return this.right; }
            set { this.right = value; }
        }

		/// <summary>
		/// Bottom border.
		/// </summary>
		public int Bottom
		{
			get { return this.bottom; }
            set { this.bottom = value; }
        }
	}
}
