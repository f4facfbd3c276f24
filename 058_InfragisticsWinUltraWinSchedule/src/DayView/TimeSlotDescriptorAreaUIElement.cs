/*
 * Builds the descriptor column. It creates one TimeSlotDescriptorUIElement for each visible
 * descriptor, stacks them from the top, and shifts the first one upward when scrolling leaves it
 * only partly visible. It adds up and down more-items images in the right-hand corners when the
 * day view's flags ask for them. Children are reused by type from one pass to the next. Clicks on
 * any child are re-raised through TimeSlotClicked, and children are clipped to this element's
 * bounds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	public class TimeSlotDescriptorAreaUIElement : UIElement
	{
		// Event to be fired when one of the TimeSlots is clicked
		public System.EventHandler TimeSlotClicked;

		public TimeSlotDescriptorAreaUIElement(UIElement parent) : base(parent)
		{
		}
	

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Clipping is needed because a partly scrolled first descriptor starts above this
		/// element's top edge.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            // The base is not called, so the day view alone resolves this element's appearance.
            this.DayView.ResolveTimeSlotDescriptorAppearance(ref appearance, ref requestedProps);
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldChildElements = this.ChildElements;
			this.childElementsCollection = null;

			// With no visible descriptors the children have already been cleared, so the method
			// returns with no descriptors and no indicators.
			if ( this.DayView.TotalVisibleTimeSlotDescriptors < 1 )
				return;

			System.Drawing.Rectangle r;

			int nextTop = this.RectInsideBorders.Top;
			int firstTimeSlot = this.DayView.FirstVisibleTimeSlotIndex;
			// Ensures that only one descriptor per pass is flagged as the first completely visible
			// one.
			bool firstFullDrawn = false;

			// create descriptors for each time slot.
			for ( int i = 0; i < this.DayView.TotalVisibleTimeSlotDescriptors; i++ )
			{
				int descriptorStartSlot;
				// The first visible slot of this descriptor; after the first iteration it equals
				// the previous descriptor's start plus TimeSlotsPerDescriptor.
				int descriptorFirstSlot = firstTimeSlot ; 

				if ( i == 0 )
				{
					// determine where this range starts
					int slotPos = this.DayView.GetTimeSlotPositionInDescriptor( descriptorFirstSlot );

					if ( slotPos != 0 )
					{
						// Example: with 4 slots per descriptor and first visible slot 10, if
						// GetTimeSlotPositionInDescriptor returns 2, the descriptor starts at slot
						// 8 and the next one at slot 12.
						descriptorStartSlot = descriptorFirstSlot - slotPos;
					}
					else
						descriptorStartSlot = descriptorFirstSlot;
						
				}
				else
				{
					descriptorStartSlot = descriptorFirstSlot;
				}
				
				// set next descriptor range
				firstTimeSlot = descriptorStartSlot + this.DayView.TimeSlotsPerDescriptor;
				// Create the child

				UIElement timeDescriptor = UIElement.ExtractExistingElement (oldChildElements, typeof(TimeSlotDescriptorUIElement), true );

				if ( timeDescriptor == null )
				{
					// see if we need to force a first fully drawn descriptor
					
					if ( descriptorStartSlot == descriptorFirstSlot && !firstFullDrawn )
					{
						timeDescriptor = 
							new TimeSlotDescriptorUIElement (
							this, 
							descriptorStartSlot, 
							descriptorFirstSlot, 
							i == 0, 
							true,
							i == this.DayView.TotalVisibleTimeSlotDescriptors -1);

						firstFullDrawn = true;
					}
					else
					
						timeDescriptor = 
							new TimeSlotDescriptorUIElement (
							this, 
							descriptorStartSlot, 
							descriptorFirstSlot, 
							i == 0, 
							false,
							i == this.DayView.TotalVisibleTimeSlotDescriptors -1);

				}
				else
				{
					((TimeSlotDescriptorUIElement)timeDescriptor).FirstTimeSlotIndex = descriptorStartSlot;
					((TimeSlotDescriptorUIElement)timeDescriptor).FirstVisibleTimeSlotIndex = descriptorFirstSlot;
					((TimeSlotDescriptorUIElement)timeDescriptor).IsFirstDescriptor = i == 0;
					((TimeSlotDescriptorUIElement)timeDescriptor).IsLastDescriptor = i == this.DayView.TotalVisibleTimeSlotDescriptors -1;

					// A reused element follows the same flagging rule as a newly created one.
					if ( descriptorStartSlot == descriptorFirstSlot && !firstFullDrawn )
					{
						((TimeSlotDescriptorUIElement)timeDescriptor).IsFirstCompletelyVisibleDescriptor = true;

						firstFullDrawn = true;
					}
					else
					
						((TimeSlotDescriptorUIElement)timeDescriptor).IsFirstCompletelyVisibleDescriptor = false;
				}

				r = this.RectInsideBorders;

				// determine offset
				if ( descriptorStartSlot == descriptorFirstSlot )
					r.Y = nextTop;
				else
				{
					// Hidden slots push the rectangle above nextTop. Example: 2 hidden slots with
					// a TimeSlotHeight of 20 and nextTop 0 give Y=-40.
					r.Y = nextTop - ((descriptorFirstSlot - descriptorStartSlot) * this.DayView.TimeSlotHeight);
				}


				r.Height = this.DayView.TimeSlotDescriptorHeight;

				// Each descriptor's top follows on from the previous descriptor's bottom.
				nextTop = r.Y + this.DayView.TimeSlotDescriptorHeight;

				timeDescriptor.Rect = r;

				// Removing the handler before adding it leaves a reused element with exactly one
				// subscription.
				timeDescriptor.Clicked -= new System.EventHandler(this.element_Clicked);
				timeDescriptor.Clicked += new System.EventHandler(this.element_Clicked);

				// add child
				this.ChildElements.Add (timeDescriptor);
			}

            // add more activity up indicator
            if (this.DayView.ShowMoreItemsUpIndicator)
			{
                // A new image element is created on every pass; the up indicator sits in the
                // top-right corner.
                ImageUIElement moreItemsIndicatorUI = new ImageUIElement(this, this.DayView.MoreItemsUpImage);

                r = this.RectInsideBorders;

                r.X = r.Right - moreItemsIndicatorUI.Image.Width;
                r.Width = moreItemsIndicatorUI.Image.Width;
                r.Height = moreItemsIndicatorUI.Image.Height;

                moreItemsIndicatorUI.Rect = r;

                moreItemsIndicatorUI.Clicked += new EventHandler(element_Clicked);
                this.ChildElements.Add(moreItemsIndicatorUI);
                
			}

            // add more activity down indicator
            if (this.DayView.ShowMoreItemsDownIndicator)
			{
                // The down indicator sits in the bottom-right corner.
                ImageUIElement moreItemsIndicatorUI = new ImageUIElement(this, this.DayView.MoreItemsDownImage);

                r = this.RectInsideBorders;

                r.X = r.Right - moreItemsIndicatorUI.Image.Width;
                r.Y = r.Bottom - moreItemsIndicatorUI.Image.Height;
                r.Width = moreItemsIndicatorUI.Image.Width;
                r.Height = moreItemsIndicatorUI.Image.Height;

                moreItemsIndicatorUI.Rect = r;

                // A click on an indicator also raises TimeSlotClicked, with the image element as
                // sender.
                moreItemsIndicatorUI.Clicked += new EventHandler(element_Clicked);
                this.ChildElements.Add(moreItemsIndicatorUI);
                
			}
		}

		private void element_Clicked(object sender, System.EventArgs e)
		{
			// raise our clicked event in this context, not theirs.
			if ( this.TimeSlotClicked != null )
			{
				// The original sender is forwarded, not this element.
				this.TimeSlotClicked (sender, new EventArgs());
			}
		}
		
		internal UltraDayView DayView
		{
			get { return (UltraDayView)this.Control; }
		}
	}
}
