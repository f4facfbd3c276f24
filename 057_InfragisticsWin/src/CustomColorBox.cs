using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
namespace Infragistics.Win
{
	/// <summary>
	/// The CustomColorBox displays the four customizable tracking controls and also displays a solid color in the center.
	/// CustomColors control the colors that are shown in the four customizable tracking controls. These custom colors are different from the standard palette colors that 
	/// are shown in UltraColorEditor and are located at the top portion of the color box. CustomColors can also be shared among color selectors if you set the shared
	/// custom color box as the color box for the color selector. 
	/// </summary>
	[ToolboxItem(false)]
	public class CustomColorBox : UltraControlBase
	{
		private System.ComponentModel.Container components = null;
		private CustomColorBoxDisplayStyle customColorBoxDisplayStyle = CustomColorBoxDisplayStyle.Office2000;
		private CustomColorBoxUIElement mainElement = null;
		private CustomColor[] customColors;
        /// <summary>
        /// Static, so one array serves every CustomColorBox whose UseSharedCustomColors is true.
        /// </summary>
        private static CustomColor[] sharedCustomColors;
		private Color color;
		private ColorPickerEditor colorPickerEditor;
		/// <summary>
		/// Sharing is on by default, so a new box reads and writes the static array unless this is
		/// turned off.
		/// </summary>
		private bool useSharedCustomColors = true;
		
		/// <summary>
		/// CustomColorBox constructor initializes the Custom Colors array and then calls InitializeComponent.
		/// </summary>
		public CustomColorBox() : base()
		{
			// Goes through the CustomColors setter. With sharing on, only the first box fills the
			// shared array with sixteen fresh entries, keeping colors other boxes had set.
			if (sharedCustomColors == null)
				InitCustomColors();
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing) 
			{	
				if (components != null) 
				{
					components.Dispose();
				}

				if ( this.mainElement != null )
				{
					this.mainElement.Dispose();
					this.mainElement = null;
				}
			}
			
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		/// <summary>
		/// Gets user interface related properties and methods of the ultra control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{ 
				// If the object has not been created yet, create it now
				//
				if ( this.mainElement == null )
					this.mainElement = new CustomColorBoxUIElement( this ); 

				// Return the main element
				//
				return this.mainElement;
			}		
		}

		/// <summary>
		/// The default size of the custom color box depends upon the display style. DisplayStyle of Office2000 will make the width and height of the custom color box 195 by 195.
		/// Other display styles will make the width and height of the custom color box 148 by 144.
		/// </summary>
		protected override System.Drawing.Size DefaultSize 
		{
			get
			{
				// Must give the same sizes SetBoundsCore forces, or the default size and the
				// applied bounds would disagree.
				if (this.DisplayStyle == CustomColorBoxDisplayStyle.Office2000)
					return new Size(195,195);
				else
					return new Size(148,144);
			}
			
		}

		/// <summary>
		/// SetBoundsCore for the CustomColorBox.
		/// </summary>
		/// <param name="x">The X coordinate of the CustomColorBox</param>
		/// <param name="y">The Y coordinate of the CustomColorBox</param>
		/// <param name="width">The width of the CustomColorBox</param>
		/// <param name="height">The height of the CustomColorBox</param>
		/// <param name="specified">The flags that specifies what bounds are to be set.</param>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// set fixed bounds based on displayStyle
			//
			if (this.DisplayStyle == CustomColorBoxDisplayStyle.Office2000)
				base.SetBoundsCore (x, y, 195, 195 ,specified);	
			else
				base.SetBoundsCore (x, y, 148,144,specified);	
		}
		
		/// <summary>
		/// OnKeyDown processes F2 key to show the UltraColorPicker control and also shifts focus among the tracking controls.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2)
			{
				this.mainElement.ShowColorPicker();
			}
			else
			{
				this.mainElement.ShiftFocus(e.KeyCode);
			}
			
			base.OnKeyDown(e);
		}
		/// <summary>
		/// IsInputKey returns true to make CustomColorBox realize that F2 and the arrow keys are input keys rather than navigation keys.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.F2:
				{
					return true;
				}
			}
			
			return base.IsInputKey(keyData);
		}
		/// <summary>
		/// Gets or sets one of the three CustomColorBoxDisplayStyle values. The CustomColorBoxDisplayStyle determines whether the color boxes are in OfficeXP Mode, Office2000 Mode, or have no display style.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public CustomColorBoxDisplayStyle DisplayStyle 
		{
			get
			{
				return this.customColorBoxDisplayStyle;
			}
			set
			{
				this.customColorBoxDisplayStyle = value;
				Invalidate();
				// Any size works here: SetBoundsCore replaces width and height with the fixed size
				// of the new style, so this only triggers the resize.
				this.Size = new Size(0,0);
			}
		}

		/// <summary>
		/// Gets or sets the array of the custom colors for this custom color box. If the custom colors are shared among several ColorSelectorTool instances, use UseSharedCustomColors property.
		/// </summary>
		public CustomColor[] CustomColors
		{
			get
			{
                if (this.useSharedCustomColors)
                {
                    // The lock is taken on this instance, while the array it guards is static and
                    // shared by all boxes.
                    lock (this)
                    {
                        return sharedCustomColors;
                    }
                }
                else
                {
                    // With sharing off, a local array is created lazily the first time it is read,
                    // for example after UseSharedCustomColors is switched off.
                    if (this.customColors == null)
                        this.InitCustomColors();

                    return customColors;
                }
			}
			set
			{
                if (this.useSharedCustomColors)
                {
                    lock (this)
                    {
                        sharedCustomColors = value;
                    }
                }
                else
                {
                    // The array is stored by reference, so callers that keep it see later edits
                    // made by the color dialog.
                    this.customColors = value;
                }
			}
		}

		/// <summary>
		/// Gets or sets the current solid color of the center portion of the custom color box.
		/// </summary>
		public Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}

		internal bool FireBeforeShowMoreColorsDialog()
		{
			CancelEventArgs e = new CancelEventArgs();

			if (this.BeforeShowMoreColorsDialog != null)
				this.BeforeShowMoreColorsDialog(this,e);
	
			// True means a handler cancelled the dialog. When nobody is subscribed this is false
			// and the dialog opens.
			return e.Cancel;
		}

		internal void FireAfterShowMoreColorsDialog()
		{
			System.EventArgs e = new EventArgs();

			if (this.AfterShowMoreColorsDialog != null)
				this.AfterShowMoreColorsDialog(this,e);
		}
		
		internal void FireColorChanged(Color color)
		{
			this.FireColorChanged(color, null);
		}

		internal void FireColorChanged(Color color, MouseEventArgs mouseArgs)
		{
			// The color is stored before the events fire so handlers reading Color see the new
			// value.
			this.Color = color;

			if (this.ColorChanged != null)
				this.ColorChanged(this,System.EventArgs.Empty);

			// MouseUpOnColor fires only from the overload that passes mouse data, and always after
			// ColorChanged.
			if ( mouseArgs != null && this.MouseUpOnColor != null )
				this.MouseUpOnColor( this, mouseArgs );
		}

		private void InitCustomColors()
		{
			// Exactly sixteen entries, indexed 0 to 15. ShowColorPicker reads and writes indices 0
			// through 15, so a replacement array needs at least that many entries.
			this.CustomColors  = new CustomColor[]{ new CustomColor(0),
											   new CustomColor(1), 
											   new CustomColor(2), 
											   new CustomColor(3),
											   new CustomColor(4), 
											   new CustomColor(5), 
											   new CustomColor(6),
											   new CustomColor(7),
											   new CustomColor(8), 
											   new CustomColor(9),
											   new CustomColor(10),
											   new CustomColor(11),
											   new CustomColor(12),
											   new CustomColor(13),
											   new CustomColor(14),
											   new CustomColor(15)};
		}

		/// <summary>
		/// Gets or sets whether the custom color box uses the static sharedCustomColors variables as its CustomColors; otherwise, the custom color box will have its own local array of CustomColors.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public bool UseSharedCustomColors
		{
			get
			{
				return this.useSharedCustomColors;
			}
			set
			{
				// Switching does not copy colors between the shared and local arrays. The box
				// simply starts reading the other one.
				this.useSharedCustomColors = value;
			}
		}

		internal ColorPickerEditor ColorPickerEditor
		{
			get
			{
				return this.colorPickerEditor;
			}
			set
			{
				this.colorPickerEditor = value;
			}
		}
		#region Event Delegates

		/// <summary>
		/// Occurs after the color changes in the color selector. This occurs whenever a tracking color or ultra color editor's color changes.
		/// </summary>
		public event System.EventHandler ColorChanged = null;
		/// <summary>
		/// Occurs after a mouse event occurs over one of the four color tracking controls.
		/// </summary>
		public event System.Windows.Forms.MouseEventHandler MouseUpOnColor = null;
		/// <summary>
		/// Occurs before showing the UltraColorPicker control, triggered by a right clicking on on a non custom color tracking color box. You can disallow the more color dialog by setting the cancel property in your event handler to true.
		/// </summary>
		public event System.ComponentModel.CancelEventHandler BeforeShowMoreColorsDialog = null;
		/// <summary>
		/// Occurs after showing the UltraColorPicker control, triggered by a right clicking on on a non custom color tracking color box.
		/// </summary>
		public event System.EventHandler AfterShowMoreColorsDialog = null;
		#endregion
		#region Shared Variables
		static CustomColorBox()
		{
		}
		#endregion
	}
}
