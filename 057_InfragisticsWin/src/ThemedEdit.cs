using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Class used to access the themed edit parts.
	/// </summary>
	public class ThemedEdit : ThemeItemBase
	{
		#region Enums
		/// <summary>
		/// The edit state.
		/// </summary>
		public enum EditState
		{
			/// <summary>
			/// The edit is enabled.
			/// </summary>
			Normal		= 1,

			/// <summary>
			/// The edit is where the mouse is over.
			/// </summary>
			Hot			= 2,

			/// <summary>
			/// The edit is selected.
			/// </summary>
			Selected	= 3,

			/// <summary>
			/// The edit is disabled.
			/// </summary>
			Disabled	= 4,

			/// <summary>
			/// The edit is focused.
			/// </summary>
			Focused		= 5,

			/// <summary>
			/// The edit is read-only.
			/// </summary>
			ReadOnly	= 6,

			/// <summary>
			/// The edit is an assist.
			/// </summary>
			Assist		= 7
		}
		#endregion Enums

		/// <summary>
		/// The class string passed to the base selects the edit theme data.
		/// </summary>
		internal ThemedEdit() : base( "EDIT" ) { }

		#region DrawEditArea
		/// <summary>
		/// Draws a themed edit box area.
		/// </summary>
		/// <param name="editState">The state of the edit box to draw.</param>
		/// <param name="drawParams">The button draw params.</param>
		/// <param name="rect">The area to draw the edit box in.</param>
		/// <param name="clipRect">The area to draw the edit box in.</param>
		/// <returns>Whether the edit box was drawn. If false is returned, the operating system drawing function was called instead of using the themed image.</returns>
		public bool DrawEditArea( EditState editState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part = ( int )PartType.EDIT_EDITTEXT;
			// The EditState values are passed directly as the theme state, so each member's number
			// must match the matching edit text state.
			int state = ( int )editState;

			// Nothing here depends on whether the control is read-only; the caller chooses the
			// state.
			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawEditArea

		#region Edit Line Color Properties

		/// <summary>
		/// Returns the color used for the edit line.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				// Every colour in this class is read from the edit text part, using either the
				// Normal or the ReadOnly state.
				return this.GetThemeColor( ( int )PartType.EDIT_EDITTEXT,
											( int )EditState.Normal,
											ThemeColorProperty.BORDERCOLOR );
			}
		}

		#endregion // Edit Line Color Properties

		#region Edit Fill Color Properties

		/// <summary>
		/// Returns the fill color used for the edit line.
		/// </summary>
		public Color EditFillColor
		{
			get
			{
				return this.GetThemeColor( ( int )PartType.EDIT_EDITTEXT,
											( int )EditState.Normal,
											ThemeColorProperty.FILLCOLOR );
			}
		}

		/// <summary>
		/// Returns the fill color used for the edit line when it is read-only.
		/// </summary>
		public Color EditFillColorReadOnly
		{
			get
			{
				return this.GetThemeColor( ( int )PartType.EDIT_EDITTEXT,
											( int )EditState.ReadOnly,
											ThemeColorProperty.FILLCOLOR );
			}
		}

		#endregion // Edit Fill Color Properties

		#region Edit Text Color Properties

		/// <summary>
		/// Returns the text color used for an edit.
		/// </summary>
		public Color EditTextColor
		{
			get
			{
				return this.GetThemeColor( ( int )PartType.EDIT_EDITTEXT,
											( int )EditState.Normal,
											ThemeColorProperty.TEXTCOLOR );
			}
		}

		/// <summary>
		/// Returns the text color used for a read-only edit.
		/// </summary>
		public Color EditTextColorReadOnly
		{
			get
			{
				return this.GetThemeColor( ( int )PartType.EDIT_EDITTEXT,
											( int )EditState.ReadOnly,
											ThemeColorProperty.TEXTCOLOR );
			}
		}

		#endregion // Edit Text Color Properties

	}
}
