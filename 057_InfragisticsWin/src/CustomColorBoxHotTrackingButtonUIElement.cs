using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// User Interface Element for HotTracking Button. If color doesn't have a value, then a dotted rectangle is the highlight behind the button. Otherwise, a solid rectangle is the highlight.
	/// </summary>
 	public class CustomColorBoxHotTrackingButtonUIElement : Infragistics.Win.ButtonUIElement
	{

		/// <summary>
		/// The parameters are passed by the code UI frame work. This method should not be called from user code
        /// The constructor sets the <see cref="UIElement.PrimaryContext"/> to null.
        /// </summary>
        /// <param name="parent">The parent UIELement. This must not be null.</param>
        /// 
        /// <seealso cref="UIElement.PrimaryContext"/>
		public CustomColorBoxHotTrackingButtonUIElement(UIElement parent) : base(parent)
		{
            // A null context means the button has no color. HasColor is then false, and a mouse up
            // opens the dialog instead of reporting a color.
            this.PrimaryContext = null;
		}

		/// <summary>
		/// This constructor is used to create hot trackable color boxes for the custom color box.
		/// </summary>
		/// <param name="parent">The UI Element this Element will be a child of.</param>
		/// <param name="color">The color property of the CustomColors array of this hot tracking button.</param>
        /// <param name="customizable">The flag to indicate if this hot tracking button is customizable.</param>
		public CustomColorBoxHotTrackingButtonUIElement(UIElement parent, CustomColor color, bool customizable) : base(parent)
		{
			this.PrimaryContext = color;
            this.customizable = customizable;
		}
		
		/// <summary>
		/// This constructor is used to create hot trackable color boxes for the custom color box.
		/// </summary>
		/// <param name="parent">The UI Element this Element will be a child of.</param>
		/// <param name="color">The color property of the CustomColors array of this hot tracking button.</param>
		public CustomColorBoxHotTrackingButtonUIElement(UIElement parent, CustomColor color) : base(parent)
		{
			this.PrimaryContext = color;
		}
		#region Private Methods
		/// <summary>
		/// Gets the parent <see cref="CustomColorBoxUIElement"/> for this element.
		/// </summary>
		internal CustomColorBoxUIElement CustomColorBoxUIElement
		{
			get
			{
				return this.parentElement as CustomColorBoxUIElement;
			}
		}

		#endregion

		#region Internal Properties

		internal CustomColor CustomColor 
		{
			get
			{
				return (CustomColor)this.PrimaryContext;
			}
			set
			{
				this.PrimaryContext = value;
			}
		}

		internal bool IsCustomizable
		{
			get
			{
				return this.customizable;
			}
		}
		#endregion
		
		#region Private Properties
		private Color Color
		{
			get
			{
				// The cast throws when PrimaryContext is null, so callers check HasColor or
				// CustomColor first.
				return ((CustomColor)this.PrimaryContext).Color;
			}
			set
			{
				((CustomColor)this.PrimaryContext).Color = value;
			}
		}
		#endregion
		#region Overriden Methods
		/// <summary>
		/// Sends focus to this Button and also to the parent custom color box UI element.
		/// </summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Focus moves before base handling so DrawsFocusRect sees this element as focused when
			// it repaints.
			this.CustomColorBoxUIElement.FocusElement( this );
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}
		#endregion

		#region ToolTips

		/// <summary>
		/// Overriden property indicating if this UI Element handles the ILM_MOUSEHOVER message.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				// Hover tooltips exist only for styles other than Office2000, matching
				// OnMouseHover and OnMouseLeave.
				if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle != CustomColorBoxDisplayStyle.Office2000  )
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Overriden OnMouseHover method used to set tooltip text for the custom color boxes whose display style is not Office2000.
		/// </summary>
		protected internal override void OnMouseHover()
		{
			Debug.WriteLine("HT Button UI Element OnMouseHover", "UI Element Mouse Messages");

			if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle != CustomColorBoxDisplayStyle.Office2000)
			{
				if (this.HasColor)
				{
					string toolTipText = this.GetToolTipText();
					// An empty string means no tooltip applies: the index is out of range, there
					// is no color, or the style is Office2000.
					if (toolTipText != "")
					{
						this.CustomColorBoxUIElement.ToolTip.SetToolTip(this.CustomColorBoxUIElement.Control,toolTipText);
						this.CustomColorBoxUIElement.ToolTip.Active = true;
					}
				}
			}

			base.OnMouseHover();
		}

		/// <summary>
		/// Overriden OnMouseLeave method used to deactivate the tool tip for custom color boxes whose display style is not Office2000.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			Debug.WriteLine("HotTracking Button UI Element OnMouseLeave", "UI Element Mouse Messages");

			if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle != CustomColorBoxDisplayStyle.Office2000)
			{
				this.CustomColorBoxUIElement.ToolTip.Active = false;
			}

			base.OnMouseLeave();
		}
		#endregion


		/// <summary>
		/// Overriden DrawFocus method that draws the default focus for the Office2000 display style and a focus highlight for colored buttons otherwise.
		/// </summary>
		protected override void DrawFocus( ref UIElementDrawParams drawParams )
		{
			if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.Office2000)
			{
				base.DrawFocus( ref drawParams );
			}
			else

			if ( this.HasColor )
				this.DrawFocusHighlight( ref drawParams );
		}

		/// <summary>
		/// DrawForeground draws a solid, opaque rectangle in the tracking colors.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			base.DrawForeground( ref drawParams );

			if (this.CustomColor != null)
			{
				SolidBrush sb = drawParams.CreateSolidBrush(this.Color);
			
				Rectangle r = this.Rect;

				// draw with style if on Office2000
				if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.Office2000)
				{
					// Shrinking by 2 and then by 1 in width and height keeps Right and Bottom
					// inside the cell. For example, a 20x20 rect becomes 16x16 at an offset of 2.
					r.Inflate(- 2 , - 2 );
					r.Width -= 1;
					r.Height -=1;
					drawParams.Graphics.FillRectangle (sb , r);				
					// Dark on the top and left, light on the bottom and right, gives the swatch a
					// sunken bevel. The inner ring repeats it one pixel in.
					drawParams.Graphics.DrawLine( drawParams.GetPen(DrawCache.PenType.ControlDarkDark, SystemColors.ControlDarkDark), r.Left, r.Bottom , r.Left, r.Top );
					drawParams.Graphics.DrawLine( drawParams.GetPen(DrawCache.PenType.ControlDarkDark, SystemColors.ControlDarkDark), r.Left, r.Top , r.Right , r.Top );
					drawParams.Graphics.DrawLine( drawParams.GetPen(DrawCache.PenType.ControlLightLight, SystemColors.ControlLightLight) , r.Right , r.Top , r.Right , r.Bottom );
					drawParams.Graphics.DrawLine( drawParams.GetPen(DrawCache.PenType.ControlLightLight, SystemColors.ControlLightLight) , r.Right , r.Bottom , r.Left , r.Bottom );
					r.Inflate( -1 , -1 );
					drawParams.Graphics.DrawLine( drawParams.GetPen(DrawCache.PenType.ControlDark, SystemColors.ControlDark), r.Left, r.Bottom , r.Left , r.Top );
					drawParams.Graphics.DrawLine( drawParams.GetPen(DrawCache.PenType.ControlDark, SystemColors.ControlDark), r.Left, r.Top , r.Right , r.Top );
					drawParams.Graphics.DrawLine( drawParams.GetPen(DrawCache.PenType.ControlLight, SystemColors.ControlLight), r.Right , r.Top , r.Right , r.Bottom );
					drawParams.Graphics.DrawLine( drawParams.GetPen(DrawCache.PenType.ControlLight, SystemColors.ControlLight), r.Right , r.Bottom , r.Left , r.Bottom );
				}
				else
				// not office2000
				{
					// Filled at the inflated size first. The size is then reduced by 1 so
					// DrawRectangle's outline stays within the filled area.
					r.Inflate(- 3, - 3);
					drawParams.Graphics.FillRectangle (sb , r);
					r.Width -= 1;
					r.Height -= 1;
					drawParams.Graphics.DrawRectangle (drawParams.GetPen(DrawCache.PenType.ControlDark, SystemColors.ControlDark), r); 
				}

				// The brush comes from CreateSolidBrush and is disposed here after drawing.
				sb.Dispose();
			}
		}
		
		/// <summary>
		/// Overriden InitAppearance method used to make the appearance transparent.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			appearance.BackColor = Color.Transparent;
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Draws the element using a theme. This element never draws themed.
		/// </summary>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			return false;
		}

		/// <summary>
		/// Fires ColorChanged event in relative custom color box object with the color of this snap in tracking. Also called ShowColorPicker to display the more color dialog, 
		/// if the right button is pressed to activate ColorChanged event.
		/// </summary>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			if (HasColor)
			{
				// A right click on a customizable button edits the color. ShowColorPicker may
				// write the new color into this entry, and the event then reports it without mouse
				// data.
				if (e.Button == MouseButtons.Right && this.IsCustomizable)
				{
					this.ShowColorPicker(Color);
					this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged(Color);
				}
				else
					this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged(Color, e);
			}
			else
				//firecolorchanged with the selected color from colorpicker editor
				this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged(this.ShowColorPicker(this.CustomColorBoxUIElement.CustomColorBox.Color));

			base.OnMouseUp (e);
			return true;
		}
		/// <summary>
		/// Overridden property indicating the UI Element's button style will match the display style for the custom color box.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.OfficeXP)
					return UIElementButtonStyle.OfficeXPToolbarButton;
				else
				if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.Office2000)
					return UIElementButtonStyle.PopupSoftBorderless;
				else
					return UIElementButtonStyle.Borderless;
			}
		}

		/// <summary>
		/// Returns true if this button drawn when having focus.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				return (this == this.CustomColorBoxUIElement.FocusedElement);
			}
		}

		#region Private Properties

		private bool customizable;		
		private string GetToolTipText()
		{
			int index = this.CustomColorBoxUIElement.GetIndexOfColorBucket( this );
			
			// Tooltips exist only for bucket indices 0 through 39.
			if ((index < 0) || (index > 39) )
				return "";

			// No tooltips for these colors, when appearance display style 2000.
			if ( !this.HasColor || (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.Office2000) )
				return "";

			// The tooltip key is built by appending the index to a base string, and that result is
			// then looked up a second time.
			string toolTipText = SR.GetString("LDR_CustomColorBoxHotTrackElement_Tip");
			toolTipText = toolTipText + index;
			return SR.GetString( toolTipText );
		}
		private bool HasColor
		{
			get
			{
				return (this.CustomColor != null);
			}
		}
		private void DrawFocusHighlight(ref UIElementDrawParams drawParams)
		{
			Graphics g = drawParams.Graphics;
			Rectangle rectColor = this.Rect;
			Rectangle rectInner = this.Rect;
			// if there is AppearanceDataType than border is 3
			rectInner.Inflate (-3, -3);

			if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.OfficeXP)
			{
				RectangleF clipREct = g.ClipBounds;
				SolidBrush brush = drawParams.CreateSolidBrush(XPItemColor.HighlightMouseOver);

				// Excluding the inner rect leaves only a 3-pixel ring for the highlight fill, so
				// the swatch itself stays visible.
				g.SetClip(rectInner, System.Drawing.Drawing2D.CombineMode.Exclude);
				g.FillRectangle(brush,rectColor);
			
				{
					// Reduced by 1 so DrawRectangle, which draws width+1 pixels, stays inside the
					// element.
					rectColor.Width -= 1;
					rectColor.Height -= 1;
					g.DrawRectangle(drawParams.GetPen(DrawCache.PenType.Solid, XPItemColor.HighlightBorder), rectColor);
				}
				// The saved clip is restored so later drawing is not limited to the ring.
				g.SetClip(clipREct);
			    brush.Dispose();
			}
			else
			{
				g.DrawLine( drawParams.GetPen( DrawCache.PenType.ControlDark, SystemColors.ControlDark ), rectColor.Left, rectColor.Bottom-1 , rectColor.Left, rectColor.Top );
				g.DrawLine( drawParams.GetPen( DrawCache.PenType.ControlDark, SystemColors.ControlDark ), rectColor.Left, rectColor.Top , rectColor.Right-1 , rectColor.Top );
				g.DrawLine( drawParams.GetPen( DrawCache.PenType.ControlLightLight, SystemColors.ControlLightLight ), rectColor.Right-1 , rectColor.Top , rectColor.Right-1 , rectColor.Bottom-1 );
				g.DrawLine( drawParams.GetPen( DrawCache.PenType.ControlLightLight, SystemColors.ControlLightLight ), rectColor.Right-1 , rectColor.Bottom-1 , rectColor.Left , rectColor.Bottom-1 );
			}
		}
		#endregion

		#region Internal Methods
		internal Color ShowColorPicker(Color colorInit)
		{
			// Returns true when a handler cancelled. The dialog is then skipped and colorInit is
			// returned unchanged.
			bool cancel = this.CustomColorBoxUIElement.CustomColorBox.FireBeforeShowMoreColorsDialog();

			if (!cancel)
			{
				ColorDialog colorPicker = new ColorDialog();
				DialogResult result = DialogResult.Cancel;

				try
				{
					colorPicker.Color = colorInit;
					colorPicker.FullOpen = true;

					// All sixteen entries are copied into the dialog as ARGB ints, so CustomColors
					// must hold at least sixteen non-null entries.
					colorPicker.CustomColors = new int[]{this.CustomColorBoxUIElement.CustomColorBox.CustomColors[0].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[1].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[2].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[3].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[4].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[5].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[6].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[7].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[8].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[9].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[10].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[11].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[12].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[13].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[14].Color.ToArgb()
															,this.CustomColorBoxUIElement.CustomColorBox.CustomColors[15].Color.ToArgb() };

					try
					{
						// Keeps an open dropdown from closing when the modal dialog takes
						// activation. The finally block always resumes it.
						DropDownManager.SuspendCloseOnDeactivate();

						// Use the overload that passes in the owner
						// so the dialog is properly modal
						Form owner = null;

						CustomColorBox customColorBox = this.Control as CustomColorBox;

						ColorPickerEditor editor = customColorBox != null ? customColorBox.ColorPickerEditor : null;
						// An owner form is found only when an editor is editing an element.
						// Otherwise owner stays null.
						if (editor != null && editor.ElementBeingEdited != null)
						{
							Control ownerControl = editor.ElementBeingEdited.Owner.GetControl(editor.ElementBeingEdited.OwnerContext);
							if (ownerControl != null )
								owner = ownerControl.FindForm();
						}
						
						result = colorPicker.ShowDialog(owner);

						if (this.CustomColorBoxUIElement != null)
							this.CustomColorBoxUIElement.DirtyChildElements(true);
					}
					catch
					{
						// If anything above throws, the dialog is shown again without an owner.
						result = colorPicker.ShowDialog();
					}
					finally
					{
						DropDownManager.ResumeCloseOnDeactivate();
					}

					// On any result other than OK, the custom colors stay untouched and the
					// starting color is returned.
					if (result != DialogResult.OK)
						return colorInit;
			
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[0].Color = Color.FromArgb(colorPicker.CustomColors[0]);
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[1].Color = Color.FromArgb(colorPicker.CustomColors[1]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[2].Color = Color.FromArgb(colorPicker.CustomColors[2]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[3].Color = Color.FromArgb(colorPicker.CustomColors[3]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[4].Color = Color.FromArgb(colorPicker.CustomColors[4]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[5].Color = Color.FromArgb(colorPicker.CustomColors[5]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[6].Color = Color.FromArgb(colorPicker.CustomColors[6]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[7].Color = Color.FromArgb(colorPicker.CustomColors[7]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[8].Color = Color.FromArgb(colorPicker.CustomColors[8]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[9].Color = Color.FromArgb(colorPicker.CustomColors[9]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[10].Color = Color.FromArgb(colorPicker.CustomColors[10]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[11].Color = Color.FromArgb(colorPicker.CustomColors[11]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[12].Color = Color.FromArgb(colorPicker.CustomColors[12]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[13].Color = Color.FromArgb(colorPicker.CustomColors[13]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[14].Color = Color.FromArgb(colorPicker.CustomColors[14]); 
					this.CustomColorBoxUIElement.CustomColorBox.CustomColors[15].Color = Color.FromArgb(colorPicker.CustomColors[15]); 

					// Only a button that has a color takes the picked color into its own entry.
					if (this.HasColor)
						if (Color != colorPicker.Color )
							this.Color = colorPicker.Color;

					return colorPicker.Color;
				}
				finally
				{
					if (colorPicker != null )
						colorPicker.Dispose();
					// Runs even when the dialog was dismissed without OK. It does not run when
					// BeforeShowMoreColorsDialog cancelled.
					this.CustomColorBoxUIElement.CustomColorBox.FireAfterShowMoreColorsDialog();
				}
			}
			else
				return colorInit;
		}
		#endregion
	}
}
