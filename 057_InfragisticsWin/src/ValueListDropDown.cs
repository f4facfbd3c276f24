/*
 * Shows a value list as an owner-drawn, hidden ComboBox that is parented to the owner's control,
 * and sizes and places the list so it stays on the screen. Items come either from AddString, which
 * wraps text and data in a ComboBoxItem, or from AddOwnerDrawItem, which adds ValueListItem
 * objects and can widen the control to fit them. Measuring and drawing first raise the value
 * list's MeasureValueListItem and DrawValueListItem events, which can cancel the default work
 * through the two event argument classes below. Owner-resolved appearance controls fonts, colors,
 * images and alignment. Close-up is found by a timer that polls DroppedDown, after which the owner
 * is told.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Act.Shared.Diagnostics;


namespace Infragistics.Win
{
	/// <summary>
	/// ValueListDropDown class
	/// </summary>
    internal class ValueListDropDown : ComboBox
    {
		/// <summary>
		/// Polling period, in milliseconds, of the timer that checks whether the list has closed.
		/// </summary>
		private const int closeupTimerInterval = 100;
		/// <summary>
		/// Created in OnDropDown only while null, and cleared when the tick sees the list closed or
		/// when the control is disposed.
		/// </summary>
		private System.Windows.Forms.Timer closeupTimer;								
		/// <summary>
		/// Kept so the same delegate can be removed from Tick at close-up and in Dispose.
		/// </summary>
		private EventHandler closeupTimerTickHandler;
		private ValueList valueList;
		// Keeps track of the verison of the items in the list so we can reload it
		// with new items if things have changed
		//
		protected int contentsVersion;
		/// <summary>
		/// Stored and returned through ContentSupplier only; nothing in this class reads it.
		/// </summary>
		protected object contentSupplier;

        /// <summary>
        /// Builds the hidden 10x10 control and forces handle creation, because AddString refuses
        /// items until Created is true.
        /// </summary>
        internal ValueListDropDown(ValueList valueList)
        {
			this.valueList = valueList;

			this.Hide();

			// The owner's control becomes the parent, and SetListOriginAndExtent works in that
			// parent's coordinates.
			if (this.ValueListOwner != null)
				this.Parent = this.ValueListOwner.Control; 

			// Copying the list's DrawMode means OnMeasureItem and OnDrawItem do the work when it
			// is owner-draw.
			this.DrawMode = this.valueList.DrawMode;
			this.Visible = false;
			this.Bounds = new Rectangle(0,0, 10,10);
			this.DropDownStyle = ComboBoxStyle.DropDownList;
          
			// Creates the handle now, so items can be added before the control is ever shown.
			this.CreateControl();
		}

		/// <summary>
		/// Null when there is no value list, so every caller checks it before use.
		/// </summary>
		internal IValueListOwner ValueListOwner
		{
			get
			{
				if (this.valueList == null)
					return null;

				return this.valueList.Owner;
			}
		}

		/// <summary>
		/// SelectionChangeCommitted raises this after an MRU update, which marks the loaded items
		/// as out of date.
		/// </summary>
		internal int ContentsVersion
		{
			get { return this.contentsVersion; }
			set { this.contentsVersion = value;	}
		}

		internal object ContentSupplier
		{
			get { return this.contentSupplier; }
			set { this.contentSupplier = value;	}
		}

		/// <summary>
		/// Returns false, adding nothing, if the handle does not yet exist.
		/// </summary>
		internal bool AddItem( string str, object itemData )
		{
			return this.AddString ( str, itemData );				
		}

        /// <summary>
        /// Places the combo's own top so its bottom meets the host's bottom: a host at Y 100 with
        /// height 120 and a control Height of 21 gives Y 199.
        /// </summary>
        internal Point CalcListOrigin(Rectangle hostRect)
        {
			Point ptSubList = new Point( hostRect.Left, hostRect.Bottom );
			ptSubList.Y -= Height;

			return ptSubList;
		}

		internal Size CalcListExtent(Rectangle hostRect)
		{
			return this.CalcListExtent(hostRect, false);
		}
		
        /// <summary>
        /// Height is a 3D-border allowance plus the heights of up to 10 items. With forceMaxHeight
        /// it is always 10 rows, and missing rows use ItemHeight. An empty list with no forcing
        /// gets at least 20 pixels. Width simply copies the host rectangle.
        /// </summary>
        internal Size CalcListExtent(Rectangle hostRect, bool forceMaxHeight)
		{
			Size size = new Size(0,0);
			int itemCount = this.Items.Count;
			int itemHeight = 0;
	        
			if (forceMaxHeight)
			{
				itemCount = 10;
			}
			else
			{
				// This is simply min(10, Items.Count); with 25 items the list is sized for 10
				// rows.
				itemCount = Math.Min( 10, itemCount != 0 ? itemCount : 0 );				
			}

			// add the borders.  3d border
			//
			itemHeight += SystemInformation.Border3DSize.Width * 4;

			// add heights of each item in the list...
			//
			if (itemCount > 0) 
			{
				// Under forceMaxHeight, indexes past the last existing item use the default
				// ItemHeight.
				for (int i =0; i < itemCount; i++)
				{
					// Example: with Border3DSize.Width of 2 and three items of 15 pixels each, the
					// height is 8 + 45 = 53.
					itemHeight += i < this.Items.Count ? this.GetItemHeight(i) : this.ItemHeight; 
				}
			}
			else
			{
				// No rows to measure, so reserve at least one row of 20 pixels or the control's
				// own Height.
				itemHeight += Math.Max(20, Height);
			}


			
			size.Width  = hostRect.Width;
			size.Height = itemHeight;

			return size;
		}

		internal void SetListOriginAndExtent(Rectangle hostRect)
		{
			this.SetListOriginAndExtent(hostRect, false);
		}
		
        internal void SetListOriginAndExtent(Rectangle hostRect, bool forceMaxHeight)
		{
			// This is the host bottom minus the combo Height, the same Y that CalcListOrigin
			// gives. It is the first choice for the list top.
			int newBottom = hostRect.Top - Height + hostRect.Height;
			int newWidth = 0;
			int x = 0;

			// A DropDownListWidth of -1 means the wider of the longest item and the host, 0 means
			// the host width, and any other value is used as given.
			if (this.valueList.DropDownListWidth == -1)
				newWidth = Math.Max( this.valueList.longestItemWidth, hostRect.Width );

			else if (this.valueList.DropDownListWidth == 0)
				newWidth = hostRect.Width;

			else
				newWidth = this.valueList.DropDownListWidth;

			// Calculate our x based on alignment...
			//
			if (this.valueList.DropDownListAlignment == DropDownListAlignment.Left)
				x = hostRect.Left;

			else if (this.valueList.DropDownListAlignment == DropDownListAlignment.Right)
				x = hostRect.Right - newWidth;

			else if (this.valueList.DropDownListAlignment == DropDownListAlignment.Center)
				x = hostRect.Left + (hostRect.Width / 2) - (newWidth / 2);
					
			// The height comes from CalcListExtent; its width, the host width, is later overridden
			// by newWidth in SetBounds.
			Size extent = this.CalcListExtent(hostRect, forceMaxHeight);

			// SEE IF LIST WILL FIT INSIDE THE SCREEN - FIRST CHECK BOTTOM!
			//
			hostRect = new Rectangle( x, hostRect.Top, newWidth, extent.Height );

			// hostRect now holds the chosen x, the width and the list height. The host's original
			// Top is still kept for the flip above it.
			Point pt = this.CalcListOrigin(hostRect);

			// A late parent assignment, for when there was no owner at construction time.
			if (this.Parent == null && this.ValueListOwner != null)
				this.Parent = this.ValueListOwner.Control; 
            
			// The screen for the list is found from its screen rectangle. Its bounds are then
			// turned back into parent client coordinates, so all later checks use one coordinate
			// space.
			Rectangle screenRect = this.Parent.RectangleToScreen(hostRect);
			Rectangle workArea = Utilities.ScreenFromRectangle(screenRect).Bounds;
			workArea = this.Parent.RectangleToClient(workArea);
			Rectangle listBounds = new Rectangle( x, newBottom, extent.Width, extent.Height );

			// Too low on the screen: move the list so its bottom meets the host's top. The clamps
			// below then keep it inside the work area on every edge.
			if (listBounds.Bottom > workArea.Bottom)
			{
				// We need a new origin - y will be shifted off view
				// so actually need to see if there is room on top for it.
				// If there is room on top, reposition it there.
				//
				listBounds.Y = hostRect.Y - extent.Height;
				// Clamping is done top first, then right, then left. So if the list is wider than
				// the screen, its left edge wins.
				listBounds.Height = extent.Height;
			}

			if (listBounds.Top < workArea.Top)
				listBounds.Offset(0, workArea.Top - listBounds.Top);
					
			if (listBounds.Right > workArea.Right)
				listBounds.Offset(workArea.Right - listBounds.Right, 0);
			
			if (listBounds.Left < workArea.Left)
				listBounds.Offset(workArea.Left - listBounds.Left, 0);

			// The width comes from newWidth and not extent.Width, so the DropDownListWidth rules
			// decide the final width.
			this.SetBounds(listBounds.Left, listBounds.Top, newWidth, extent.Height);
        }


        


		
		internal bool AddString( string str )
		{
			return AddString(str, null);			
		}

		/// <summary>
		/// Each entry is wrapped in a ComboBoxItem, so the list shows the string while
		/// GetSelectedItem returns the data.
		/// </summary>
		internal bool AddString( string str, object itemData )
		{
			if (!this.Created)
				return false;

			// The index returned by Add is not used.
			int index = this.Items.Add (new ComboBoxItem(str, itemData));

			return true;
		}

		/// <summary>
		/// Clears the items and text and collapses the bounds to zero, so the next placement must
		/// set the size again.
		/// </summary>
		internal bool ResetContents()
		{
			this.Items.Clear();
			this.Text = string.Empty;
			this.Bounds = new Rectangle(0,0,0,0);
			return true;
		}

		/// <summary>
		/// Unwraps ComboBoxItem entries to their data. Any other item object, such as a
		/// ValueListItem, is returned as it is.
		/// </summary>
		internal object GetSelectedItem()
		{
			object o = this.SelectedItem;

			if (o == null)
				return null;

			if (o is ComboBoxItem)
				return ((ComboBoxItem)o).data;
			else
				return o;
		}

        /// <summary>
        /// Reads the display text and data from a ValueListItem selection, and returns false with
        /// both outputs null when nothing is selected.
        /// </summary>
        internal bool GetSelectedItem(out string displayString, out object dataValue)
		{
			displayString = null;
			dataValue = null;

			ValueListItem valueItem = (ValueListItem)this.SelectedItem;

			if (valueItem == null)
				return false;

			displayString = valueItem.DisplayString;
			dataValue = valueItem.DataValue;
			return true;
		}

		/// <summary>
		/// The owner is told of each index change, including changes made in code, unlike
		/// SelectionChangeCommitted.
		/// </summary>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged (e);

			if (this.ValueListOwner != null)
				this.ValueListOwner.OnSelectedItemChanged();			
		}

		/// <summary>
		/// Returns or sets the text associated with this control.
		/// </summary>
		public override string Text
		{
			get{ return base.Text; }
			// While the value list is clearing its selection, an empty assignment is dropped once
			// if the current text still matches an item. The flag is reset in that case, so only
			// one such clear is ignored.
			set
			{
				string s = Text;

				if (this.valueList != null && this.valueList.isClearingSelectedItem)
				{
					if (value != null && value.Length == 0)
					{
						if (this.valueList.isClearingSelectedItem)
						{
							this.valueList.isClearingSelectedItem = false;
							bool edit = false;

							for (int i = 0; i < this.Items.Count; i++) 
							{
								// Matching uses each item's ToString, which is the display string
								// for a ComboBoxItem.
								if (this.Items[i].ToString() == s) 
								{
									edit = true;
									break;
								}
							}

							if ( edit )
								return;
						}
					}
				}

				base.Text = value;
			}
		}

		/// <summary>
		/// Lets the value list raise the committed logic for a selection it made itself.
		/// </summary>
		internal void InternalOnSelectionChangeCommitted()
		{
			this.OnSelectionChangeCommitted(new System.EventArgs());
		}

		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted(e);

			int selectedIndex = this.SelectedIndex;

			// The owner is notified only for an index that points at an existing item.
			if (selectedIndex >= 0 && selectedIndex < this.Items.Count)
			{
				if (this.ValueListOwner != null)
					this.ValueListOwner.OnSelectionChangeCommitted();
			}

			// After the MRU provider records the chosen item, ContentsVersion is bumped so the
			// contents are treated as changed.
			if (this.valueList.MRUListProvider != null && this.valueList.MRUListProvider.SupportsMRUList && this.SelectedItem != null)
			{
                ValueListItem valueItem = this.SelectedItem as ValueListItem;
				this.valueList.MRUListProvider.OnSelectionChangeCommitted(valueItem);
                this.ContentsVersion++;
			}
		}

		protected override void OnDropDown(EventArgs e)
		{
			// A timer that already exists is reused. A second drop-down while it runs does not add
			// another Tick handler.
			if (this.closeupTimer == null)
			{
				this.closeupTimer = Utilities.CreateTimer();
				this.closeupTimer.Enabled = false;
				this.closeupTimer.Interval = closeupTimerInterval;
				this.closeupTimerTickHandler = new EventHandler(this.OnCloseUpTimerTick);
				this.closeupTimer.Tick += this.closeupTimerTickHandler;

				this.closeupTimer.Enabled = true;
			}

			base.OnDropDown (e);
		}

		/// <summary>
		/// Called when we think the drop down list is not visible anymore and it's time to clean up stuff.
		/// </summary>
		protected void OnCloseUpTimerTick( object sender, EventArgs args )
		{
			if (this.Disposing)
				return;

			// Make sure we don't get this twice...
			//
			if (this.DroppedDown)
				return;

			// Disabling and unhooking before clearing the field means the next OnDropDown builds a
			// fresh timer.
			this.closeupTimer.Enabled = false;
			this.closeupTimer.Tick -= this.closeupTimerTickHandler;
			this.closeupTimer = null;

			if (this.ValueListOwner != null)
				this.ValueListOwner.OnCloseUp();			
		}

		/// <summary>
		/// -1 means no item and gives an empty string. Other indexes are read from the value list's
		/// ValueListItems and not from this combo's Items.
		/// </summary>
		internal string GetItemString(int index)
		{
			if (index == -1)
				return String.Empty;

			return this.valueList.ValueListItems[index].DisplayString;
		}

		internal object GetItemData(int index)
		{
			if (index == -1)
				return null;

			return this.valueList.ValueListItems[index].DataValue;
		}

		/// <summary>
		/// Merges the item's own appearance, then the value list's appearance, then the owner's
		/// resolution. The same flags are passed through each step. A null item gives an empty
		/// AppearanceData.
		/// </summary>
		public AppearanceData GetResolvedAppearanceData(ValueListItem valueListItem)
		{
			AppearanceData	appData = new AppearanceData();

			if (valueListItem == null)
				return appData;

			// Start with the default item appearance
			//
			AppearancePropFlags flags = AppearancePropFlags.AllRender;

			if (valueListItem.HasAppearance)
				valueListItem.Appearance.MergeData(ref appData, ref flags);

			// Then the list valuelist
			//
			if (valueListItem.ValueList != null && valueListItem.ValueList.HasAppearance)
				valueListItem.ValueList.Appearance.MergeData(ref appData, ref flags);
			
			// Now ask the owner, if there is one
			//
			if ( this.ValueListOwner != null )
				this.ValueListOwner.ResolveValueListAppearance( ref appData, flags );

			return appData;
		}

   		/// <summary>
   		/// Sets item height and width from the resolved font and any picture. The height is never
   		/// below the incoming default height. Items that are not ValueListItems, or have no owner,
   		/// are measured with the sample text and this.Font.
   		/// </summary>
   		protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
		{
			base.OnMeasureItem (e);

			int defaultItemHeight = e.ItemHeight;
			Size textSize = Size.Empty;
			Font fnt = this.Font;
			Font pictureFont = null;


			ValueListItem valueListItem = this.Items[e.Index] as ValueListItem;
			if ( valueListItem != null && this.ValueListOwner != null)
			{
				//	get the appearance for the item
				AppearanceData appData = this.GetResolvedAppearanceData(valueListItem);
                MeasureValueListItemEventArgs measureArgs = new MeasureValueListItemEventArgs(e, valueListItem, appData);
                // A handler that sets DoDefaultMeasuring to false keeps whatever it set on the
                // MeasureItemEventArgs. No font has been created yet, so returning here leaks
                // nothing.
                this.valueList.FireMeasureValueListItem(measureArgs);
                if (!measureArgs.DoDefaultMeasuring)
                    return;

				fnt = this.ValueListOwner.Control != null ? this.ValueListOwner.Control.Font :  this.Font;

				//	calculate the font of the item (if it has one)
				if (appData.HasFontData)
				{
					pictureFont = appData.CreateFont(fnt);

					if (pictureFont != null)
						fnt = pictureFont;
				}

				//	calculate the text size with this font
				string str = valueListItem.DisplayString;
				// An empty display string would measure as zero height, so a sample text sets the
				// row height.
				if (str.Length == 0)
					str = "Wp";

				textSize = e.Graphics.MeasureString(str, fnt).ToSize();
						
				e.ItemWidth = textSize.Width;

				//	add the image to the size if the item
                //	has an image...
                //
				if (this.ValueListOwner != null &&
					appData.Image != null &&
					valueListItem.ValueList != null &&
					valueListItem.ValueList.DisplayPicture)
				{
					// An image from the owner's ImageList gives the real size; otherwise the
					// owner's SizeOfImages is used.
					Image listImg = appData.GetImage(this.ValueListOwner.ImageList);
					Size imageSize = Size.Empty;
					if (listImg != null)
					{
						//	if the image is in an imagelist, 
						//	the size of the item will actually yield
						//	the size of the image
						imageSize = listImg.Size;
					}
					else
						imageSize = this.ValueListOwner.SizeOfImages;
						
					// The image is scaled to fit the default row height before it adds to the
					// row's height and width.
					imageSize = ReSizeImage(e.ItemHeight, imageSize);
						
					e.ItemHeight = Math.Max(textSize.Height, imageSize.Height);
					e.ItemHeight = Math.Max(e.ItemHeight, defaultItemHeight);
					e.ItemWidth += imageSize.Width;
				}
				else
				{
					e.ItemHeight = textSize.Height;
					e.ItemHeight = Math.Max(e.ItemHeight, defaultItemHeight);
				}
			}
			else
			{
				textSize = e.Graphics.MeasureString("Wp", fnt).ToSize();
						
				e.ItemHeight = textSize.Height;
				e.ItemHeight = Math.Max(e.ItemHeight, defaultItemHeight);
				e.ItemWidth = textSize.Width;
			}			

			// The appearance font was created only for measuring, so it is disposed here; the
			// control or owner font is left alone.
			if (pictureFont != null)
				pictureFont.Dispose ();
		}

		/// <summary>
		/// Draws one row. The DrawValueListItem event goes first and may cancel the default
		/// drawing. Then come the background color, an optional background image, the item image,
		/// and the aligned text. MRU separator lines are drawn last.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{           
			base.OnDrawItem(e);

			// Index -1 is drawn for the edit portion with no item, so there is nothing to render.
			if (-1 == e.Index)
				return;

			Rectangle oldRect = e.Bounds;
			ValueListItem valueListItem = (ValueListItem)this.Items[e.Index];
			if (valueListItem != null)
			{
				AppearanceData tempAppData = GetResolvedAppearanceData(valueListItem);
                DrawValueListItemEventArgs drawArgs = new DrawValueListItemEventArgs(e, valueListItem, tempAppData);
                this.valueList.FireDrawValueListItem(drawArgs);
                if (!drawArgs.DoDefaultDrawing)
                    return;
				string stringToDraw	= valueListItem.DisplayString; 
				int	length			= stringToDraw.Length;

				bool isSelected = 0 != (e.State & DrawItemState.Selected);
				Graphics g = e.Graphics;
				Brush foreBrush = null;
				// Selected rows switch to the system highlight colors, which replace the resolved
				// ones.
				if (isSelected)
				{
					tempAppData.ForeColor = SystemColors.HighlightText;
					tempAppData.BackColor = SystemColors.Highlight;
				}
			
				foreBrush  = new SolidBrush(tempAppData.ForeColor);

				// Unselected rows paint the background before the background image. Selected rows
				// paint it after, so the highlight covers the image.
				if (!isSelected)
					DrawUtility.DrawBackColor(this, g, ref tempAppData, e.Bounds, e.Bounds, true);


				Image img = tempAppData.ImageBackground;

				if(img != null)
				{
					Size size = img.Size;
					Rectangle rect = Rectangle.Empty;
					rect = e.Bounds;

					ImageAttributes imgAttr = new ImageAttributes();
					switch(tempAppData.ImageBackgroundStyle)
					{
						case ImageBackgroundStyle.Centered :
						{						
							// Example: bounds 0,0,100,20 with a 40x40 image gives rect
							// 30,-10,40,40. The intersection is 30,0,40,20, and the source crop is
							// 0,10,40,20, the middle band of the image.
							rect.X += (rect.Width  - size.Width ) / 2; 
							rect.Y += (rect.Height - size.Height) / 2;

							rect.Width  = size.Width;
							rect.Height = size.Height;

							Rectangle rectIntersect = Rectangle.Intersect(oldRect, rect);

							if (rectIntersect.IsEmpty)
								break;							
					
							Rectangle rectImg = Rectangle.Empty;

							rectImg.X = rectIntersect.X - rect.X;
							rectImg.Y = rectIntersect.Y - rect.Y;
							rectImg.Width  = rectIntersect.Width;
							rectImg.Height = rectIntersect.Height;
														 
							e.Graphics.DrawImage(img, rectIntersect, rectImg, GraphicsUnit.Pixel);
							break;
						}
													  
						case ImageBackgroundStyle.Stretched:
						{
							Rectangle imgRect = new Rectangle(new Point(0,0), img.Size);
							e.Graphics.DrawImage(img, oldRect, imgRect, GraphicsUnit.Pixel);
							break;
						}
			
						case ImageBackgroundStyle.Tiled:
						{						
							ImageAttributes imgAttrTile = new ImageAttributes();
							imgAttrTile.SetWrapMode(WrapMode.Tile);														 
							// With tiling wrap mode, the source rectangle is the item bounds, so
							// the image repeats across the row.
							e.Graphics.DrawImage(img, oldRect, rect.X, rect.Y, rect.Width, rect.Height, GraphicsUnit.Pixel, imgAttrTile);
							break;
						}
																								
						default :						
							// Any other style copies the part of the image at the row's own
							// coordinates into the row, with no scaling.
							e.Graphics.DrawImage(img, oldRect, rect, GraphicsUnit.Pixel);
							break;
					}
		
				}
				
				if (isSelected)
					DrawUtility.DrawBackColor(this, g, ref tempAppData, e.Bounds, e.Bounds, true);

                // oldRect marks where the text may go. Only left-aligned images push it to the
                // right.
                oldRect = e.Bounds;
                if (this.ValueListOwner != null &&
					tempAppData.Image != null &&
					valueListItem.ValueList.DisplayPicture)
				{
                    Image listImg = tempAppData.GetImage(this.ValueListOwner.ImageList);
					if (listImg != null)
					{
                        Rectangle imageTargetRectangle = e.Bounds;

                        oldRect = e.Bounds;
						// The image is scaled to the row height less 2. Example: a 32x32 image in
						// an 18-pixel row becomes 16x16.
						Size imageSize = ReSizeImage(oldRect.Height, listImg.Size); 
                        switch (tempAppData.ImageHAlign)
						{
							case HAlign.Left:							
                                imageTargetRectangle.Width = imageSize.Width;
                                // Left alignment moves the text area past the image, so text does
                                // not overlap it.
                                oldRect.X += imageSize.Width;
								break;

							case HAlign.Right:							
                                imageTargetRectangle.X = imageTargetRectangle.Right - imageSize.Width;
                                imageTargetRectangle.Width = imageSize.Width;
								break;
							
							case HAlign.Center:							
                                imageTargetRectangle.X += ((imageTargetRectangle.Width - imageSize.Width) / 2);
                                imageTargetRectangle.Width = imageSize.Width;
								break;							
						}

						// Top alignment, which is not listed, keeps the row's top Y.
						switch (tempAppData.ImageVAlign)
						{
							case VAlign.Bottom:							
                                imageTargetRectangle.Y = oldRect.Bottom - imageSize.Height;
								break;

							case VAlign.Middle:							
                                imageTargetRectangle.Y = oldRect.Top + (oldRect.Height - imageSize.Height) / 2;
								break;
						}

                        imageTargetRectangle.Height = imageSize.Height;

						ImageAttributes imgAttrImage = new ImageAttributes();
                        g.DrawImage(listImg, imageTargetRectangle, 0, 0, listImg.Width, listImg.Height, GraphicsUnit.Pixel, imgAttrImage);
  					}
  				}

				// Create the Font
				Font fnt = null;

				// With no owner, fnt stays null and only an appearance font, if CreateFont makes
				// one, can take its place.
				if (this.ValueListOwner != null)
					fnt = this.ValueListOwner.Control != null ? this.ValueListOwner.Control.Font : this.Font;

				Font pictureFont = tempAppData.CreateFont(fnt);

				if (pictureFont != null)
					fnt = pictureFont;

				Size textSize	= g.MeasureString(stringToDraw, fnt).ToSize();
				// Centers the text height plus 2 pixels. Example: a 20-pixel row with 14-pixel
				// text gives textTop = Top + 2. The draw rectangle then has height 20 - 4 = 16.
				int textTop		= oldRect.Top + Math.Max(0, (oldRect.Height - (textSize.Height + 2))  / 2);
				StringFormat strFormat = new StringFormat();


				switch (tempAppData.TextVAlign)
				{
					case VAlign.Top:
						strFormat.LineAlignment = StringAlignment.Near;
						break;

					case VAlign.Bottom:
						strFormat.LineAlignment = StringAlignment.Far;
						break;

					case VAlign.Middle:
					default:
						strFormat.LineAlignment = StringAlignment.Center;
						break;
				}

				switch (tempAppData.TextHAlign)
				{
					case HAlign.Center:
						strFormat.Alignment = StringAlignment.Center;
						break;

					case HAlign.Right:
						strFormat.Alignment = StringAlignment.Far;
						break;

					case HAlign.Left:
					default:
						strFormat.Alignment = StringAlignment.Near;
						break;
				}


				g.DrawString( stringToDraw, fnt, foreBrush, new Rectangle(oldRect.Left + 1, textTop, oldRect.Width - 2, oldRect.Height - (textTop - oldRect.Top) * 2), strFormat);
				
				if (pictureFont != null)
					pictureFont.Dispose();

				if (foreBrush != null)
					foreBrush.Dispose();

				foreBrush = null;

				// A line near the bottom of the last MRU row and one at the top of the first
				// non-MRU row set the MRU part apart from the rest.
				if (this.valueList.IsLastMRUItem(e.Index))
				{
					Pen pen = new Pen(SystemColors.ControlDark);
					g.DrawLine(pen, e.Bounds.Left + 1, oldRect.Bottom - 2, oldRect.Right, oldRect.Bottom - 2);
					pen.Dispose();
				}

				if (this.valueList.IsFirstNonMRUItem(e.Index))
				{
					Pen pen = new Pen(SystemColors.ControlDark);
					g.DrawLine(pen, e.Bounds.Left + 1, oldRect.Top, oldRect.Right, oldRect.Top);
					pen.Dispose();
				}
			}
		}

		/// <summary>
		/// Images taller than itemHeight - 2 are scaled down with their aspect ratio kept. Example:
		/// 40x20 in a 12-pixel row becomes 20x10. Rows of 2 pixels or less leave the size
		/// unchanged.
		/// </summary>
		private Size ReSizeImage(int itemHeight, Size imageSize)
		{
			Size retSize = imageSize;
			if (itemHeight > 2 && retSize.Height > itemHeight - 2)
			{
				retSize.Width  = (int)( (double)retSize.Width  * ((double)(itemHeight - 2) / (double)retSize.Height));				
				retSize.Height = itemHeight - 2;			
			}

			return retSize;
		}

        internal bool AddOwnerDrawItem(object itemData, Graphics graphics, Size sizeDefaultImage, ref AppearanceData defaultAppearanceData, ref int itemWidth)
		{
			return this.AddOwnerDrawItem(itemData, graphics, sizeDefaultImage, ref defaultAppearanceData, ref itemWidth, true);
		}

		/// <summary>
		/// Always returns true and adds any non-null item. When measuring is on and the text is not
		/// empty, it also reports the item width and widens the control to fit it.
		/// </summary>
		internal bool AddOwnerDrawItem(object itemData, Graphics graphics, Size sizeDefaultImage, ref AppearanceData defaultAppearanceData, ref int itemWidth, bool measureItem)
		{
			itemWidth = 0;

			ValueListItem valueItem = (ValueListItem)itemData;
			if (valueItem != null)
			{
				string text = valueItem.DisplayString;
				// Empty text or measureItem false leaves itemWidth at 0.
				if (measureItem && text.Length > 0)
				{
					// Create the font, to measure the correct width
					Font fnt = null;

					if (this.ValueListOwner != null)
						fnt = this.ValueListOwner.Control != null ? this.ValueListOwner.Control.Font : this.Font;
				
					Font pictureFont = null;
					Size fontSize;

					AppearanceData appToUse = new AppearanceData();

					if (valueItem.HasAppearance)
					{
						// Only font and image properties are merged, since measuring needs nothing
						// else.
						AppearancePropFlags flags = 
							AppearancePropFlags.FontName |
							AppearancePropFlags.Image	 |
							AppearancePropFlags.FontBold | 
							AppearancePropFlags.FontItalic | 
							AppearancePropFlags.FontUnderline | 
							AppearancePropFlags.FontStrikeout |
							AppearancePropFlags.FontSize;


						valueItem.Appearance.MergeData(ref appToUse, ref flags);
						pictureFont = appToUse.CreateFont(fnt); 
					}

					// With no font of its own, the item falls back to the default appearance's
					// font, and then to this.Font.
					if (pictureFont == null)
						pictureFont = defaultAppearanceData.CreateFont(fnt);

					if (pictureFont != null)
						fnt = pictureFont;

					if (fnt == null)
						fnt = this.Font;

					fontSize = graphics.MeasureString(text, fnt).ToSize();

					int scrollBarWidth = 0;


					scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
                    
					// The width reserves two 3D border widths, 4 pixels of padding, and a vertical
					// scrollbar. This way the text is not cut off when the list scrolls.
					fontSize.Width =  fontSize.Width + (2 * SystemInformation.Border3DSize.Width + 4 + scrollBarWidth);

					// Add size of the image
					if (this.ValueListOwner != null && valueItem.ValueList.DisplayPicture)
					{
						Image imageToMeasure =  appToUse.GetImage(this.ValueListOwner.ImageList);

						if (imageToMeasure == null)
						{
							// With no image of its own, the item takes the default appearance's
							// image before measuring.
							AppearancePropFlags loadProp = AppearancePropFlags.Image;
							AppearanceData.Merge(ref appToUse, ref defaultAppearanceData, ref loadProp);
							imageToMeasure =  appToUse.GetImage(this.ValueListOwner.ImageList);
						}

						if (imageToMeasure != null)
						{
							// The image is scaled to the control's ItemHeight, as in drawing,
							// before its width is added.
							Size imageSize = ReSizeImage(this.ItemHeight, imageToMeasure.Size);
							fontSize.Width  +=  imageSize.Width;
						}
					}

					// To resize the control
					if (this.Width < fontSize.Width)
						this.Bounds = new Rectangle(this.Left, this.Top, fontSize.Width, this.Height);
				   
					itemWidth = fontSize.Width;

					if (pictureFont != null)
						pictureFont.Dispose();

					pictureFont = null;
					fnt = null;
				}
			}
			

			if (itemData != null) 
				this.Items.Add(itemData);

			return true;
		}

		/// <summary>
		/// Unhooks and drops the close-up timer, so no tick runs against a disposed control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.closeupTimer != null)
				{
					this.closeupTimer.Enabled = false;
					this.closeupTimer.Tick -= this.closeupTimerTickHandler;
					this.closeupTimer = null;
				}
			}

			base.Dispose (disposing);
		}

		protected override void OnGotFocus(System.EventArgs e)
		{
			if (this.valueList != null && this.valueList.Owner != null)
				this.valueList.Owner.OnListGotFocus();

			base.OnGotFocus (e);
		}

		/// <summary>
		/// When the combo holds no items but the value list has some, a forced reload fills the
		/// combo again.
		/// </summary>
		internal void VerifyItemsCollection()
		{
			if (this.Items.Count == 0 && this.valueList != null && this.valueList.ValueListItems.Count > 0)
			{
				// The items may have been unloaded, so ask the value list
				// to force loading them.
				//
				this.valueList.forceLoadCombo = true;
				this.valueList.LoadCombo( this );
			}
		}

        /// <summary>
        /// Sends a WM_MOUSEWHEEL to this control. Delta times 65536 places the wheel delta in the
        /// high word of wParam; 120 becomes 0x00780000. Any failure, including handle creation, is
        /// only traced.
        /// </summary>
        internal void SendMouseWheelMessage(MouseEventArgs args)
		{
			try
			{
				System.Security.Permissions.SecurityPermission ePermission = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
				ePermission.Assert();

				IntPtr param = new System.IntPtr(args.Delta * 65536);
				IntPtr sender = new System.IntPtr(0);
				Infragistics.Win.NativeWindowMethods.SendMessage(this.Handle, (int)Infragistics.Win.NativeWindowMethods.WinMsg.WM_MOUSEWHEEL, param, sender);
			}
            catch (Exception ex)
            {
                Trace.WriteLine(ex, TraceCategory.ValueList, System.Diagnostics.TraceLevel.Info);
            }
		}
		
		/// <summary>
		/// Pairs display text with data; ToString gives the text the ComboBox shows and the Text
		/// setter compares.
		/// </summary>
		private class ComboBoxItem 
		{
			internal string str;
			internal object data;

			internal ComboBoxItem (string str, object data)
			{
				this.str = str;
				this.data = data;
			}

			public override string ToString() 
			{
				return str;
			}
		}
	}

    /// <summary>
    /// Event arguments for the ValueListItemDraw event
    /// </summary>
    public class DrawValueListItemEventArgs : EventArgs
    {
        /// <summary>
        /// Resolved appearance from GetResolvedAppearanceData, so handlers can draw with the same
        /// colors and fonts as the default path.
        /// </summary>
        private AppearanceData resolvedAppearance;
        /// <summary>
        /// Starts true; a handler sets it false to make OnDrawItem return right after the event.
        /// </summary>
        private bool doDefaultDrawing = true;
        private DrawItemEventArgs drawItemEventArgs = null;        
		private ValueListItem valueListItem = null;

        public DrawValueListItemEventArgs(DrawItemEventArgs drawItemEventArgs, ValueListItem valueListItem, AppearanceData resolvedAppearance)
        {
			this.drawItemEventArgs = drawItemEventArgs;
			this.valueListItem = valueListItem;
            this.resolvedAppearance = resolvedAppearance;
        }

        /// <summary>
        /// Gets / Sets whether the control should perform the default drawing of the item
        /// </summary>
        public bool DoDefaultDrawing
		{
			get { return this.doDefaultDrawing; }
			set { this.doDefaultDrawing = value; }
		}

        /// <summary>
        /// Gets the resolved appearance data of the item
        /// </summary>
        public AppearanceData ResolvedAppearance
		{
			get { return this.resolvedAppearance; }
		}

        /// <summary>
        /// Gets the info object containing the information about the item being drawn
        /// </summary>
        public DrawItemEventArgs DrawItemEventArgs
		{
		    get { return this.drawItemEventArgs; }
		}

        /// <summary>
        /// Gets the valuelist item that is being drawn
        /// </summary>
        public ValueListItem ValueListItem
		{
		    get { return this.valueListItem; }
		}
	}

    /// <summary>
    /// Event arguments for the ValueListChanged event
    /// </summary>
    public class ValueListChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ValueListChangedEventArgs"/> class.
		/// </summary>
		public ValueListChangedEventArgs()
		{
		}
	}


    /// <summary>
    /// Event arguments for the ValueListMeasureItem event
    /// </summary>
    public class MeasureValueListItemEventArgs : EventArgs
    {
        /// <summary>
        /// The same resolved appearance OnMeasureItem would measure with.
        /// </summary>
        private AppearanceData resolvedAppearance;
        /// <summary>
        /// Starts true; a handler sets it false so OnMeasureItem keeps the handler's sizes and
        /// returns.
        /// </summary>
        private bool doDefaultMeasuring = true;
        private MeasureItemEventArgs measureItemEventArgs = null;        
		private ValueListItem valueListItem = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="MeasureValueListItemEventArgs"/> class.
		/// </summary>
		public MeasureValueListItemEventArgs( MeasureItemEventArgs measureItemEventArgs, ValueListItem valueListItem, AppearanceData resolvedAppearance)
        {
            this.measureItemEventArgs = measureItemEventArgs;
			this.valueListItem = valueListItem;
            this.resolvedAppearance = resolvedAppearance;
        }

		/// <summary>
		/// Returns or sets whether the default ItemHeight and ItemWidth should be used
		/// </summary>
        public bool DoDefaultMeasuring
		{
			get { return this.doDefaultMeasuring; }
			set { this.doDefaultMeasuring = value; }
		}

        /// <summary>
        /// Gets the resolved appearance of the valuelist item
        /// </summary>
        public AppearanceData ResolvedAppearance
		{
			get { return this.resolvedAppearance; }
		}

        /// <summary>
        /// Gets the info object relating to the valuelist item being measured
        /// </summary>
        public MeasureItemEventArgs MeasureItemEventArgs
		{
		    get { return this.measureItemEventArgs; }
		}

		/// <summary>
		/// Gets the valuelist item being measured
		/// </summary>
        public ValueListItem ValueListItem
		{
		    get { return this.valueListItem; }
		}
	}
}
