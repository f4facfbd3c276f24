using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// User Interface Element for Automatic Tracking Button
	/// Autotracking For Fixed Areas with with a color equal to the property within the control containing the custom color box.
	/// It is simply a colored opaque RectUIElement. Mostly used for the Automatic tracking color button above the tracking colors for the ColorSelector
	/// </summary>
	public class CustomColorBoxAutomaticTrackingButtonUIElement : Infragistics.Win.ButtonUIElement
	{

		/// <summary>
		/// Creates an automatic tracking button with the specified color.
		/// </summary>
		/// <param name="parent">The UI Element this Element will be a child of.</param>
		/// <param name="color">The color shown by this automatic tracking button.</param>
		public CustomColorBoxAutomaticTrackingButtonUIElement(UIElement parent, Color color) : base(parent)
		{
			// PrimaryContext holds a Color here. The private Color property casts it back, so it
			// must never hold another type.
			this.PrimaryContext = color;
		}

		/// <summary>
		/// Called when the UIElement initializes its appearance properties. Set the border color and back color.
		/// </summary>
		/// <param name="appearance">The AppearanceData object filled in with default properties</param>
		/// <param name="requestedProps">Indicates which appearance properties still need to be resolved. E.g. a property may have already been resolved by an object derived from this class.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Set before the base call so the button background stays transparent unless the base
			// resolves it differently.
			appearance.BackColor = Color.Transparent;
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Gets a value indicating the appearance and behavior of this UIElement.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.OfficeXP)
					return UIElementButtonStyle.OfficeXPToolbarButton;
				else if (this.CustomColorBoxUIElement.CustomColorBox.DisplayStyle == CustomColorBoxDisplayStyle.Office2000)
					return UIElementButtonStyle.PopupSoftBorderless;
				else
					return base.ButtonStyle;
			}
		}

		#region Private Methods
		internal CustomColorBoxUIElement CustomColorBoxUIElement
		{
			get
			{
				// Null when the parent is some other element type. Every caller here dereferences
				// it directly.
				return this.parentElement as CustomColorBoxUIElement;
			}
		}
		#endregion

		/// <summary>
		/// Draws the element using a theme. This element never draws themed.
		/// </summary>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			return false;
		}

		#region Overriden Methods
		/// <summary>
		/// Fires ColorChanged event in relative custom color box object with the color of this automatic tracking.
		/// </summary>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			// The box's color and events are updated before base handling of the mouse up.
			this.CustomColorBoxUIElement.CustomColorBox.FireColorChanged(this.Color);

			base.OnMouseUp (e);
			return true;
		}
		#endregion

		#region Private Properties
		private Color Color 
		{
			get
			{
				return (Color)this.PrimaryContext;
			}
			set
			{
				this.PrimaryContext = value;
			}
		}
		private ColorBoxUIElement colorBox;
		#endregion

		#region Overriden Methods
		/// <summary>
		/// PositionChildElements is used to add a new ColorBoxUIElement the child element list. This is the colored rectangle that shows the automatic tracking color.
		/// </summary>
		protected override void PositionChildElements( ) 
		{
			// Clear out the current elements
			//
			this.ChildElements.Clear();
			// The base children are positioned first, then the color box is added last so it draws
			// above them.
			base.PositionChildElements();
			
			// If the color box has not been created yet, create it now
			//
			if ( this.colorBox == null )
				this.colorBox = new ColorBoxUIElement (this);
			
			this.colorBox.Color = Color;
				
			// A fixed 12 by 12 swatch at offset 8,7, independent of the button's size.
			this.colorBox.Rect = new Rectangle(this.Rect.X + 8,this.Rect.Y + 7,12,12);
			this.ChildElements.Add(this.colorBox);
		}			
		#endregion

	}
}
