/*
 * Lays out the day view's top-level regions: a top-left corner, the heading area to its right, the
 * day area below the heading, and the time-slot descriptor column down the left side. Each layout
 * pass reuses the previous children by type, sizes them from day view metrics, and writes the
 * heading and descriptor rectangles back to the day view. The more-items flags are cleared and the
 * day area is verified before the descriptor column is added. Clicks inside the descriptor column
 * are forwarded to the day view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	public class MainUIElement : UIElement
	{
		public MainUIElement(UIElement parent) : base (parent)
		{
		}

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// don't draw borders
		}
		
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// don't draw foreground
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Merges only when the day view has its own appearance; otherwise the requested flags
			// are left for other resolvers.
			if (this.DayView.HasAppearance)
				this.DayView.Appearance.MergeData (ref appearance, ref requestedProps);
		}

		protected override void PositionChildElements()
		{
			// The old collection is kept so its elements can be reused; clearing the field makes
			// ChildElements start empty, so only elements added in this pass remain.
			UIElementsCollection oldChildElements = this.ChildElements;
			this.childElementsCollection = null;

			TopLeftAreaUIElement topLeftArea;

			topLeftArea = (TopLeftAreaUIElement)UIElement.ExtractExistingElement (oldChildElements, typeof(TopLeftAreaUIElement), true);
			if (topLeftArea == null)
				topLeftArea = new TopLeftAreaUIElement (this);

			System.Drawing.Rectangle r = this.RectInsideBorders;

			// The corner is as wide as the descriptor column and as tall as the heading, so it
			// fills the space where the two meet.
			r.Width = this.DayView.TimeSlotDescriptorAreaMetrics.Width;
			r.Height = this.DayView.HeadingAreaHeight;

			topLeftArea.Rect = r;

			this.ChildElements.Add (topLeftArea);

			HeadingAreaUIElement headingArea;

			headingArea = (HeadingAreaUIElement)UIElement.ExtractExistingElement (oldChildElements, typeof(HeadingAreaUIElement), true);
			if (headingArea == null)
				headingArea = new HeadingAreaUIElement (this);

			r = this.RectInsideBorders;

			r.X += this.DayView.TimeSlotDescriptorAreaMetrics.Width;
			r.Width = this.DayView.HeadingAreaWidth;
			r.Height = this.DayView.HeadingAreaHeight;

			headingArea.Rect = r;

			this.ChildElements.Add (headingArea);

			// The day view keeps this rectangle as its header bounds.
			this.DayView.HeaderRect = r;

			DayAreaUIElement dayArea;

			dayArea = (DayAreaUIElement)UIElement.ExtractExistingElement (oldChildElements, typeof(DayAreaUIElement), true);
			if (dayArea == null)
				dayArea = new DayAreaUIElement (this);

			r = this.RectInsideBorders;

			r.X += this.DayView.TimeSlotDescriptorAreaMetrics.Width;
			// The day area begins to the right of the descriptor column and below the heading.
			r.Y += this.DayView.HeadingAreaHeight;

			r.Width = this.DayView.DayAreaWidth;
			r.Height = this.DayView.DayAreaHeight;

			dayArea.Rect = r;

			this.ChildElements.Add (dayArea);

            // Reset the more items up/down indicators before the day area
            // positions its child elements.
            this.DayView.ShowMoreItemsDownIndicator = false;
            this.DayView.ShowMoreItemsUpIndicator = false;

			// Verification runs after the flags are reset, so any indicator state comes only from
			// this pass.
			dayArea.VerifyChildElements();

			TimeSlotDescriptorAreaUIElement timeSlotDescriptorArea;

			timeSlotDescriptorArea = (TimeSlotDescriptorAreaUIElement)UIElement.ExtractExistingElement (oldChildElements, typeof(TimeSlotDescriptorAreaUIElement), true);
			if (timeSlotDescriptorArea == null)
			{
				timeSlotDescriptorArea = new TimeSlotDescriptorAreaUIElement (this);
				// The handler is attached only when the element is created, so a reused element is
				// not subscribed twice.
				timeSlotDescriptorArea.TimeSlotClicked += new System.EventHandler (this.timeSlotClicked);
			}

			r = this.RectInsideBorders;

			r.Y += this.DayView.HeadingAreaHeight;
			r.Width = this.DayView.TimeSlotDescriptorAreaMetrics.Width;
			r.Height = this.DayView.TimeSlotDescriptorAreaMetrics.Height;

			// The column moves up one pixel and grows by one pixel, so its bottom stays put.
			// Example: with a heading height of 20 and a metrics height of 400, Y=20 and
			// Height=400 become Y=19 and Height=401.
			r.Y -= 1;
			r.Height += 1;

			timeSlotDescriptorArea.Rect = r;

			this.ChildElements.Add (timeSlotDescriptorArea);

			this.DayView.TimeSlotDescriptorRect = r;

			
		}

		private void timeSlotClicked (object sender, System.EventArgs e)
		{
			// The sender is whichever child of the descriptor area was clicked, passed through by
			// TimeSlotDescriptorAreaUIElement.element_Clicked.
			this.DayView.OnTimeSlotClicked ((UIElement)sender);
		}
		
		internal UltraDayView DayView
		{
			get { return (UltraDayView)this.Control; }
		}

	}

}
