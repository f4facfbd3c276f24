using System;
using System.ComponentModel;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;

using Resources = Infragistics.Win.UltraWinSchedule.Resources;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Represents an item in the month popup list.
	/// </summary>
	public class MonthPopupItemUIElement : DependentTextUIElement
	{
		#region Private Vars

		private int index;
		/// <summary>
		/// Starts as true, but the constructor and Reset replace it right away with a real hit
		/// test, without invalidating.
		/// </summary>
		private bool isMouseOver = true;

		#endregion Private Vars

		#region Constructor
		/// <summary>
		/// Constructs a new MonthPopupItemUIElement
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="monthPopupControl">The month popup that is being used.</param>
		/// <param name="index">The index of the row we are trying to display.</param>
		public MonthPopupItemUIElement( UIElement parent, UltraMonthPopupControl monthPopupControl, int index )
			: base( parent, monthPopupControl )
		{
			this.index = index;
			this.CheckIfMouseOverElement( false );
		}
		#endregion Constructor	

		#region Public Properties

		#region Index

		/// <summary>
		/// Returns the current index this row is bound to.
		/// </summary>
		public int Index
		{
			get
			{
				return index;
			}
		}
		#endregion Index

		#region Reset

		/// <summary>
		/// Resets the monthPopupItemUIElement to point to the row at the requested index and position.
		/// </summary>
		/// <param name="index">The index of the row we are trying to display</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new void Reset( int index )
		{
			this.index = index;
			// Setting the flag to true before the check means that a later check with invalidation
			// will repaint only if the mouse has moved off.
			this.isMouseOver = true;
			this.CheckIfMouseOverElement( false );
		}
		#endregion Reset

		#endregion Public Properties
		
		#region Base Class Implementations

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse has been moved over the element.
		/// </summary>
		protected override void OnMouseEnter()
		{
			this.isMouseOver = true;
			this.Invalidate();
		}
		#endregion OnMouseEnter

		#region OnMouseLeave
		/// <summary>
		/// Called when the mouse has left the element.
		/// </summary>
		protected override void OnMouseLeave()
		{
			this.isMouseOver = false;			
			this.Invalidate();
		}
		#endregion OnMouseLeave

        #region DrawBackColor

        /// <summary>
        /// Draws the back color.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawBackColor(this.RectInsideBorders);
        }
        #endregion // DrawBackColor
				
		#endregion Base Class Implementations

		#region Non-Public Methods

		#region IsMouseOver
		/// <summary>
		/// Returns a value indicating whether the mouse is directly over this element.
		/// </summary>
		public bool IsMouseOver
		{
			get
			{
				// The mouse position is read fresh on every read, so the value stays correct even
				// when no enter or leave event has come.
				this.CheckIfMouseOverElement( false );
				return this.isMouseOver;
			}
		}
		#endregion IsMouseOver

		#region CheckIfMouseOverElement
		/// <summary>
		/// Called to check if the mouse is over the element and if so, will respond to
		/// such a condition.
		/// </summary>
		/// <param name="invalidate">Whether or not to check if a repaint is needed.</param>
		public void CheckIfMouseOverElement( bool invalidate )
		{
            Point pt = System.Windows.Forms.Control.MousePosition;
            pt = this.Control.PointToClient(pt);
            bool hadPreviousHoverState = this.isMouseOver;
            this.isMouseOver = this.PointInElement(pt);
            // A repaint happens only when asked for and the hover state has actually changed.
            if (invalidate && this.isMouseOver != hadPreviousHoverState)
                this.Invalidate();
		}
		#endregion CheckIfMouseOverElement (Non-Public Methods)

		#endregion Non-Public Methods		
	}
}
