using System.Drawing;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Main UI element of the month popup control.
	/// </summary>
	public class MonthPopupControlUIElement : ControlUIElementBase
	{
		/// <summary>
		/// Initializes a new <see cref="MonthPopupControlUIElement"/>.
		/// </summary>
		/// <param name="owningControl"></param>
		public MonthPopupControlUIElement(UltraMonthPopupControl owningControl) : base(owningControl, owningControl)
		{
		}

		/// <summary>
		/// Returns the owning popup control.
		/// </summary>
		public UltraMonthPopupControl MonthPopupControl { get { return (UltraMonthPopupControl)this.UltraControl; }}

		/// <summary>
		/// Returns the resolved border style of the month popup.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return this.MonthPopupControl.MonthViewMulti.BorderStyleMonthPopupResolved; }
		}

		/// <summary>
		/// Resolves the appearance of the month popup.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.MonthPopupControl.MonthViewMulti.ResolveMonthPopupAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Positions the child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			// remove any existing child elements.
			UIElementsCollection oldElements = this.childElementsCollection;
			// Detached the old collection is still read from below: each pass takes the next item
			// back out and reindexes it, so the item objects survive redraws.
			this.ChildElements.Clear();

			Rectangle contentRect = this.RectInsideBorders;
			int itemCount = this.MonthPopupControl.ItemCount;
			Size itemSize = this.MonthPopupControl.GetItemSize();

			// Items are stacked top to bottom at one fixed size, so row i starts i item heights
			// below the top of the inner rect.
			for (int i = 0; i < itemCount; i++)
			{
				MonthPopupItemUIElement itemElement = (MonthPopupItemUIElement)MonthPopupControlUIElement.ExtractExistingElement(oldElements, typeof(MonthPopupItemUIElement), true);

				// Disposed elements cannot be reused and are replaced by a new item with the same
				// index.
				if (null == itemElement || itemElement.Disposed)
					itemElement = new MonthPopupItemUIElement( this, this.MonthPopupControl, i);
				else
					itemElement.Reset(i);

				// Width comes from GetItemSize, not from the element's width, so a wider popup
				// leaves a gap on the right.
				itemElement.Rect = new Rectangle(contentRect.Location, itemSize);
				contentRect.Y += itemSize.Height;

				this.ChildElements.Add (itemElement);			
			}
		}

	}
}
