/*
 * Builds and lays out the grid of color cells shown inside a CustomColorBox control, and tracks
 * which cell has focus. Each layout pass clears the child elements and recreates the grid through
 * PositionAndSizeColorBuckets. When DisplayStyle is VisualStudio the grid is 8x8 with 64 cells,
 * sixteen of them customizable; otherwise it is 8x5 with 40 cells, with an automatic button above
 * and a more-colors button below. The focusedElement field is shared state: layout carries it over
 * by index, arrow keys move it through ShiftFocus, and SelectedColor and ShowColorPicker read it.
 * ShiftFocus and FocusElement use state that layout sets, so PositionChildElements must have run
 * first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region CustomColorBoxUIElement

	/// <summary>
	/// A class for the UIElements that display in a CustomColorBox.
	/// </summary>
	public class CustomColorBoxUIElement : ControlUIElementBase
	{
		/// <summary>
		/// Created lazily by the ShowMoreColorsButton property and kept across layout passes,
		/// unlike the grid cells, which are rebuilt each time; OnDispose releases it.
		/// </summary>
		private CustomColorBoxHotTrackingButtonUIElement showMoreColorsButton;
		/// <summary>
		/// The cell that keyboard navigation starts from. As the layout's focus check allows, it
		/// may also be the more-colors button, which is not in colorElements, so index lookups on
		/// it give -1.
		/// </summary>
		private CustomColorBoxHotTrackingButtonUIElement focusedElement;
        /// <summary>
        /// Grid cells in row-major order, eight per row, so index i sits at row i / 8 and column i
        /// % 8; ShiftFocus and the focus carry-over both rely on this ordering.
        /// </summary>
        private CustomColorBoxHotTrackingButtonUIElement[] colorElements;
        private System.Windows.Forms.ToolTip toolTip;

		/// <summary>
		/// CustomColorBoxUIElement constructor
		/// </summary>
		/// <param name="colorChooser">The CustomColorBox where the Element is being displayed</param>
		public CustomColorBoxUIElement(CustomColorBox colorChooser)
			: base(colorChooser,colorChooser)
		{}

		/// <summary>
		/// Define and position/size the elements that belong to the color bucket type
		/// </summary>
		/// <param name="ShowCustomColors">Whether to show the custom colors</param>
		private void PositionAndSizeColorBuckets(bool ShowCustomColors)
		{
			// Taken before colorElements is replaced: the new array holds new element objects, so
			// the old reference could no longer be found in it. The result is -1 when focus is on
			// the more-colors button or on nothing.
			int oldFocusIndex = (this.colorElements != null && this.focusedElement != null) ? Array.IndexOf(this.colorElements, this.focusedElement) : -1;
			if (ShowCustomColors) //2007/2010- both VS07 and CS like styles
			{
				//Basic colors
				this.colorElements = new CustomColorBoxHotTrackingButtonUIElement[]
				{
 
    new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.White)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,192,192))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,224,192))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(223,255,192))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(192,255,192))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(192,255,255))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(192,192,255))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,192,255))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(224,224,224))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,128,128))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,192,128))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,255,128))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(128,255,128))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(128,255,255))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(128,128,255))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,128,255))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Silver)), 	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Red)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,128,0))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Yellow)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Lime)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Aqua)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Blue)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Magenta)),
	//Darker colors
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Gray)), 	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(192,0,0))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(192,64,0))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(192,192,0))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,192,0))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,192,192))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,0,192))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(192,0,192))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(64,64,64))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Maroon)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(128,64,0))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Olive)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Green)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Teal)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Navy)),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Purple)),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Black)), 	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(64,0,0))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(128,64,64))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(64,64,0))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,64,0))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,64,64))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,0,64))),	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(64,0,64))),
	
	//Custom color buckets
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[0],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[1],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[2],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[3],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[4],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[5],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[6],true),
 	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[7],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[8],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[9],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[10],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[11],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[12],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[13],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[14],true),
	new CustomColorBoxHotTrackingButtonUIElement(this,this.CustomColorBox.CustomColors[15],true)
				};
				// j walks colorElements in the order the array literal lists them, so the 48 fixed
				// colors fill rows 0 to 5 and the 16 custom colors fill rows 6 and 7.
				int j = 0;
				int origLeft = 4;
				int origTop = 4;

				for (int row = 0; row < 8; row++)
				{
					for (int col = 0; col < 8; col++)
					{
						// Cells are 24-pixel squares with a 4-pixel margin. Index 9 is row 1,
						// column 1, giving Rectangle(28, 28, 24, 24), and the grid spans 4 to 196
						// on both axes.
						Rectangle rect = new Rectangle(col * 24 + origLeft, row * 24 + origTop, 24, 24);
						this.colorElements[j].Rect = rect;
						j++;
					}
				}
			}
			else
			{
				//2003 style
				colorElements = new CustomColorBoxHotTrackingButtonUIElement[]
				{
					// first row
					new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.Black)),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(153,51,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(51,51,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,51,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,51,102))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,0,128))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(51,51,153))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(51,51,51))),

					// 2nd
					new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(128,0,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,102,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(128,128,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,128,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,128,128))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,0,255))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(102,102,153))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(128,128,128))),

					// 3rd
					new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,0,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,153,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(153,204,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(51,153,102))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(51,204,204))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(51,102,255))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(128,0,128))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(153,153,153))),

					//4th
					new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,0,255))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,204,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,255,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,255,0))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,255,255))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(0,204,255))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(153,51,102))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(192,192,192))),

					//5th
					new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,153,204))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,204,153))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,255,153))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(204,255,204))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(204,255,255))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(153,204,255))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(204,153,255))),
	new CustomColorBoxHotTrackingButtonUIElement(this,new CustomColor(Color.FromArgb(255,255,255)))
				};

				int j = 0;
				int origLeft = 3;
				// The top margin of 26 leaves room for the automatic button, which
				// PositionChildElements places at y 2 with height 23, so it ends at 25.
				int origTop = 26;

				for (int row = 0; row < 5; row++)
				{
					for (int col = 0; col < 8; col++)
					{
						// Cells are 18 pixels. Index 12 is row 1, column 4, giving Rectangle(75,
						// 44, 18, 18), and the last row ends at 26 + 5 * 18 = 116, where the
						// more-colors button starts.
						Rectangle rect = new Rectangle(col * 18 + origLeft, row * 18 + origTop, 18, 18);
						this.colorElements[j].Rect = rect;
						j++;
					}
				}
			}
			// Focus moves to the rebuilt bucket at the same index, or to the first bucket, which is
			// the initial focus target for keyboard navigation. The cached more-colours button
			// keeps focus.
			if (oldFocusIndex >= 0 && oldFocusIndex < this.colorElements.Length)
			{
				// Only the index survives the rebuild. Switching from the 64-cell grid to the
				// 40-cell grid with index 50 focused fails the length check and falls through to
				// the next branch.
				this.focusedElement = this.colorElements[oldFocusIndex];
			}
			else if (this.focusedElement == null || this.focusedElement != this.showMoreColorsButton)
			{
				// Index 0 always exists, since both layouts build non-empty arrays.
				this.focusedElement = this.colorElements[0];
			}
		}

		#region OnPreMouseDown

		/// <summary>
		/// Called before the control receives the MouseDown message.
		/// </summary>
		/// <param name="msgInfo"></param>
		/// <returns>True to prevent further processing of the message.</returns>
		protected override bool OnPreMouseDown(ref Infragistics.Win.MouseMessageInfo msgInfo)
		{
			//Necessary for keyboard navigation
			if (!this.CustomColorBox.Focused)
				this.CustomColorBox.Focus();
			// The base result is returned unchanged, so giving the control focus never consumes
			// the click itself.
			return base.OnPreMouseDown (ref msgInfo);


		}

		#endregion Call Base on OnPreMouseDown

		#region PositionChildElements

		/// <summary>
		/// Gets and sets the Rectangle Area of the element.
		/// </summary>
		protected override void PositionChildElements()
		{
			
			// Children are removed on each pass because the buckets, and in the 2003 style the
			// automatic element, are new objects every time; without clearing, elements from
			// earlier passes would pile up.
			this.ChildElements.Clear();

			//The positioning of the color buckets is done in the PositionAndSizeColorBuckets method,
			//since the styles do not require the same positioning logic.
			if ( this.CustomColorBox.DisplayStyle == Infragistics.Win.CustomColorBoxDisplayStyle.VisualStudio  )
			{
				// 2007/2010 style
				PositionAndSizeColorBuckets(true);
			}
			else //2003 and CS style
			{
				PositionAndSizeColorBuckets(false);

				// Created afresh on every layout and held only in ChildElements, while the
				// more-colors button comes from its cached property; it is seeded with
				// SystemColors.WindowText.
				CustomColorBoxAutomaticTrackingButtonUIElement automaticElement = new CustomColorBoxAutomaticTrackingButtonUIElement(this,SystemColors.WindowText);
				// The two buttons bracket the 40-cell grid: the automatic button ends at y 25,
				// just above the grid top at 26, and the more-colors button starts at 116, where
				// the grid ends.
				ShowMoreColorsButton.Rect = new Rectangle(2,116,144,23);
				automaticElement.Rect = new Rectangle(2, 2, 144, 23);

#region DefaultStrings
					ShowMoreColorsButton.Text  = SR.GetString("LDR_CustomColorBoxUIElement_MoreColors");
#endregion //DefaultStrings

#region DefaultStrings
					automaticElement.Text = SR.GetString("LDR_CustomColorBoxUIElement_Automatic");
#endregion //DefaultStrings

				this.ChildElements.Add(ShowMoreColorsButton);
				this.ChildElements.Add(automaticElement);				
			}

			// Added after the buttons; in the VisualStudio style the buckets are the only
			// children.
			this.ChildElements.AddRange(colorElements);
		}
			#endregion PositionChildElements

		#region ShowMoreColorsButton
		/// <summary>
		/// Creates the button once and returns the same instance afterwards, so the layout's
		/// comparison against showMoreColorsButton holds across passes.
		/// </summary>
		private CustomColorBoxHotTrackingButtonUIElement ShowMoreColorsButton
		{
			get
			{
				if ( this.showMoreColorsButton == null )
				{
					this.showMoreColorsButton = new CustomColorBoxHotTrackingButtonUIElement(this);
				}
				
				return this.showMoreColorsButton;
			}
		} 
		#endregion ShowMoreColorsButton

		#region CustomColorBox
		internal CustomColorBox CustomColorBox
		{
			get
			{
				// Casts the owning control given to the base constructor; the public constructor
				// passes a CustomColorBox there.
				return (CustomColorBox)this.Control;
			}
		} 
		#endregion CustomColorBox

		/// <summary>
		/// Invalidates the old and the new cell so both are repainted with the changed focus. It
		/// needs focusedElement to be set already, which layout ensures. Unlike ShiftFocus, it
		/// raises no color-changed notification.
		/// </summary>
		internal void FocusElement(CustomColorBoxHotTrackingButtonUIElement newBucket)
		{
			this.focusedElement.Invalidate();
			this.focusedElement = newBucket;
			this.focusedElement.Invalidate();

		}

		internal void ShowColorPicker()
		{
			// Only buckets whose IsCustomizable is set open the picker, which is seeded with the
			// bucket's current color; otherwise nothing happens.
			if (this.focusedElement != null && this.focusedElement.IsCustomizable)
				this.focusedElement.ShowColorPicker(this.focusedElement.CustomColor.Color);
		}

		/// <summary>
		/// Moves focus one cell within the 8-column grid and reports the new color. Non-arrow keys,
		/// and moves past an edge, return with no change.
		/// </summary>
		internal void ShiftFocus(Keys key)
		{
			if ( key != Keys.Right && key != Keys.Left && key != Keys.Up && key != Keys.Down)
				return;

			bool visualStyle = this.CustomColorBox.DisplayStyle == Infragistics.Win.CustomColorBoxDisplayStyle.VisualStudio;
			// This is -1 when focus is outside the grid; from there Up, Left and Right return,
			// while Down moves to index 7.
			int curIndex = Array.IndexOf(this.colorElements,this.focusedElement);

			switch ( key )
			{
				case Keys.Up:
					// Top-row indices 0 to 7 cannot move up.
					if ( curIndex < 8 )
						return;
					curIndex -= 8;
					break;
				case Keys.Down:
					// These are the last indices that have a row below: 55 + 8 = 63 in the 64-cell
					// grid and 31 + 8 = 39 in the 40-cell grid.
					int maxIndex = visualStyle ? 55 : 31;
                    if (curIndex > maxIndex)
						return;
					curIndex += 8;
					break;
				case Keys.Left:
					// Column 0 (indices 0, 8, 16, ...) is the left edge, so Left never wraps to
					// the previous row.
					if ( curIndex <= 0 || curIndex % 8 == 0 )
						return;
					curIndex -= 1;
					break;
				case Keys.Right:
					int maxIndex2 = visualStyle ? 63 : 40;
                    // Index 15 gives (15 + 1) % 8 == 0, the right edge, so Right stops there
                    // rather than wrapping to 16.
                    if (curIndex >= maxIndex2 || ((curIndex + 1) % 8) == 0)
						return;
					curIndex += 1;
					break;
			}

			this.focusedElement = this.colorElements[curIndex];
			// Unlike FocusElement, a keyboard move raises the color-changed notification and
			// invalidates the whole element rather than just two cells.
			this.CustomColorBox.FireColorChanged(this.focusedElement.CustomColor.Color);
			this.Invalidate();
		}

		/// <summary>
		/// Compares the four channels only. Color equality in System.Drawing also compares the
		/// known-color name, so Color.Red and Color.FromArgb(255, 0, 0) differ there but match
		/// here.
		/// </summary>
		private bool MatchesRGBA(Color lVal, Color rVal)
		{
			if ( lVal.R == rVal.R && lVal.G == rVal.G && lVal.B == rVal.B && lVal.A == rVal.A )
				return true;
			return false;
		}

		#region SelectedColor

		//Set from CustomColorBox.SelectedColor for outside consumers
		internal Color SelectedColor
		{
			get
			{
				// Returns white when nothing is focused yet, as before the first layout, or when
				// the focused element has no CustomColor.
				if (this.focusedElement == null || (null == this.focusedElement.CustomColor ))
					return System.Drawing.Color.White;
				
				return this.focusedElement.CustomColor.Color;
			}

			set
			{
				if ( colorElements != null )
				{
					for ( int i = 0; i < colorElements.GetUpperBound(0); i++ )
					{
						if ( MatchesRGBA(colorElements[i].CustomColor.Color,value) == true )
						{
							// setting the SelectedColor does not change the focus
							break;
						}
					}
				}
			}
		} 
		#endregion SelectedColor

		#region FocusedElement

		internal CustomColorBoxHotTrackingButtonUIElement FocusedElement
		{
			get
			{
				// May be null before the first layout.
				return this.focusedElement;
			}
		} 
		#endregion FocusedElement

		#region ToolTip

		internal System.Windows.Forms.ToolTip ToolTip
		{
			get
			{
				// Created on first use and reused afterwards.
				if( this.toolTip == null )
				{
					this.toolTip = new System.Windows.Forms.ToolTip();
					this.toolTip.InitialDelay = 0;
					this.toolTip.AutomaticDelay = 0;
					// AutoPopDelay is set last because assigning AutomaticDelay recomputes
					// AutoPopDelay, InitialDelay and ReshowDelay from its own value.
					this.toolTip.AutoPopDelay = 0;
				}
				return this.toolTip;
			}
		} 
		#endregion ToolTip

		internal int GetIndexOfColorBucket(CustomColorBoxHotTrackingButtonUIElement element)
		{
			// Returns -1 for the more-colors and automatic buttons, which are children but not
			// grid cells.
			return Array.IndexOf(this.colorElements,element);
		}

		#region OnDispose

		/// <summary>
		/// Called when the UIElement is being disposed
		/// </summary>
		protected override void OnDispose()
		{
			// Only the cached button is disposed here; setting it to null makes the property
			// create a fresh one if it is asked for again.
			if( this.showMoreColorsButton != null )
			{
				this.showMoreColorsButton.Dispose();
				this.showMoreColorsButton = null;
			}
			base.OnDispose();
		}
		#endregion OnDispose
	}
	#endregion CustomColorBoxUIElement
}
