/*
 * Shows one color choice across three tab pages: a custom color box, a web color list and a system
 * color list. Whichever page changes its selection reports through FireColorChanged, which stores
 * the color and raises ColorChanged. Setting Color goes the other way: it picks the page that
 * suits the kind of color and pushes the value into that page's control. Mouse-up on any page
 * control is re-raised as this control's MouseUp and as MouseUpOnColor. Keys pressed in the tab
 * container are forwarded to this control's key handlers.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;


using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing.Drawing2D;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;

namespace Infragistics.Win
{
    /// <summary>
    /// A tabbed color picker with pages for custom, web and system colors.
    /// </summary>
    [ToolboxItem(false)]
    public class TabbedColorPicker : UserControl
    {
        /// <summary>
        /// Occurs when the selected color changes.
        /// </summary>
        public event EventHandler ColorChanged;

        /// <summary>
        /// Occurs when a mouse button is released over one of the colors.
        /// </summary>
        public event MouseEventHandler MouseUpOnColor;

        /// <summary>
        /// Each tab page holds a single child control, and TabControl_KeyDown relies on that child
        /// being Controls[0] of the selected page.
        /// </summary>
        private System.Windows.Forms.TabPage tabCustom;
        private CustomColorBox customColorBox;

        private System.Windows.Forms.TabPage tabWeb;
        private ColorListBox webColorListBox;

        private System.Windows.Forms.TabPage tabSystem;
        private ColorListBox systemColorListBox;

        private System.Windows.Forms.TabControl tabContainer;

        // locals properties:
        private Color color;

        /// <summary>
        /// The container for the color picker's components.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Initializes a new instance of the TabbedColorPicker.
        /// </summary>
        public TabbedColorPicker()
        {
            // ensure intial color
            this.color = SystemColors.Control;

            // initialize the user control
            this.InitializeComponent();

            // set text for tabs
            this.tabCustom.Text = SR.GetString("ColorEditorTabCustom");
            this.tabWeb.Text = SR.GetString("ColorEditorTabWeb");
            this.tabSystem.Text = SR.GetString("ColorEditorTabSystem");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The page order added here (Custom, Web, System) gives the indices 0, 1 and 2 that the
        /// Color setter selects, so reordering the pages requires changing the setter too. The tab
        /// captions set here are replaced by the localized strings in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabContainer = new System.Windows.Forms.TabControl();
            this.tabCustom = new System.Windows.Forms.TabPage();
            this.customColorBox = new CustomColorBox();
            this.tabWeb = new System.Windows.Forms.TabPage();
            this.webColorListBox = new ColorListBox();
            this.tabSystem = new System.Windows.Forms.TabPage();
            this.systemColorListBox = new ColorListBox();
            this.tabContainer.SuspendLayout();
            this.tabCustom.SuspendLayout();
            this.tabWeb.SuspendLayout();
            this.tabSystem.SuspendLayout();
            this.SuspendLayout();

            this.tabContainer.Controls.AddRange(new System.Windows.Forms.Control[] { tabCustom, tabWeb, tabSystem });
            this.tabContainer.Name = "tabContainer";
            this.tabContainer.SelectedIndex = 0;
            this.tabContainer.Size = new System.Drawing.Size(205, 223);
            this.tabContainer.TabIndex = 2;
            this.tabContainer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            this.tabContainer.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            this.tabContainer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TabControl_KeyDown);

            this.tabCustom.Controls.AddRange(new System.Windows.Forms.Control[] { customColorBox });
            this.tabCustom.Location = new System.Drawing.Point(4, 22);
            this.tabCustom.Name = "tabCustom";
            this.tabCustom.Size = new System.Drawing.Size(197, 197);
            this.tabCustom.TabIndex = 0;
            this.tabCustom.Text = "Custom";

            this.customColorBox.Color = System.Drawing.Color.White;
            this.customColorBox.Name = "customColorBox";
            this.customColorBox.TabIndex = 0;
            this.customColorBox.Text = "customColorBox1";
            this.customColorBox.ColorChanged += new System.EventHandler(this.customColorBox_ColorChanged);
            this.customColorBox.MouseUpOnColor += new System.Windows.Forms.MouseEventHandler(this.SubControl_MouseUp);

            this.tabWeb.Controls.AddRange(new System.Windows.Forms.Control[] { webColorListBox });
            this.tabWeb.Location = new System.Drawing.Point(4, 22);
            this.tabWeb.Name = "tabWeb";
            this.tabWeb.Size = new System.Drawing.Size(197, 197);
            this.tabWeb.TabIndex = 1;
            this.tabWeb.Text = "Web";

            this.webColorListBox.Color = System.Drawing.Color.White;
            this.webColorListBox.ColorStyle = Infragistics.Win.ColorStyle.WebColors;
            this.webColorListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.webColorListBox.ItemHeight = 14;
            this.webColorListBox.Name = "webColorListBox";
            this.webColorListBox.Size = new System.Drawing.Size(200, 200);
            this.webColorListBox.TabIndex = 0;
            this.webColorListBox.SelectedIndexChanged += new System.EventHandler(this.webColorListBox_SelectedIndexChanged);
            this.webColorListBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SubControl_MouseUp);


            this.tabSystem.Controls.AddRange(new System.Windows.Forms.Control[] { systemColorListBox });
            this.tabSystem.Location = new System.Drawing.Point(4, 22);
            this.tabSystem.Name = "tabSystem";
            this.tabSystem.Size = new System.Drawing.Size(197, 197);
            this.tabSystem.TabIndex = 2;
            this.tabSystem.Text = "System";

            this.systemColorListBox.Color = System.Drawing.Color.White;
            this.systemColorListBox.ColorStyle = Infragistics.Win.ColorStyle.SystemColors;
            this.systemColorListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.systemColorListBox.ItemHeight = 14;
            this.systemColorListBox.Name = "systemColorListBox";
            this.systemColorListBox.Size = new System.Drawing.Size(200, 200);
            this.systemColorListBox.TabIndex = 0;
            this.systemColorListBox.SelectedIndexChanged += new System.EventHandler(this.systemColorListBox_SelectedIndexChanged);
            this.systemColorListBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SubControl_MouseUp);

            this.Controls.AddRange(new System.Windows.Forms.Control[] { tabContainer });
            this.Name = "TabbedColorPicker";
            this.Size = new System.Drawing.Size(205, 223);
            this.tabContainer.ResumeLayout(false);
            this.tabCustom.ResumeLayout(false);
            this.tabWeb.ResumeLayout(false);
            this.tabSystem.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Gets the default size of the color picker.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                // Matches the width and height that SetBoundsCore forces, so the default layout
                // and every later resize agree.
                return new Size(205, 223);
            }
        }


        /// <summary>
		/// Gets/Sets the list of custom colors
		/// </summary>
        public CustomColor[] CustomColors
		{
			set
			{
				this.customColorBox.CustomColors = value;
			}
			get 
			{
				return this.customColorBox.CustomColors;
			}
		}


        /// <summary>
        /// Validates the bounds of the control.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
        {
            // Ignores the requested width and height, so a request for 300x300 still yields
            // 205x223; only x and y take effect.
            base.SetBoundsCore(x, y, 205, 223, specified);
        }

        /// <summary>
        /// Event handler for the ColorChanged event from the custom color box control.
        /// </summary>
        private void customColorBox_ColorChanged(object sender, System.EventArgs e)
        {
            // ColorChanged is raised on every change from the box, even when the new color equals
            // the stored one, because FireColorChanged does no comparison.
            this.FireColorChanged(this.customColorBox.Color);
        }

        /// <summary>
        /// Event handler for the SelectedIndexChanged event from the web color list control.
        /// </summary>
        private void webColorListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.FireColorChanged(this.webColorListBox.Color);
        }

        /// <summary>
        /// Event handler for the SelectedIndexChanged event from the system color list control.
        /// </summary>
        private void systemColorListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.FireColorChanged(this.systemColorListBox.Color);
        }

        private void Control_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        private void Control_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.OnKeyPress(e);
        }

        private void Control_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.OnKeyUp(e);
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }





        internal void ProcessKeyDown(System.Windows.Forms.Keys keyData) { }

        /// <summary>
        /// Uses an exact match on the whole key value, so only the four bare arrow keys count;
        /// Keys.Up | Keys.Shift is a different value and returns false.
        /// </summary>
        internal bool InternalIsInputKey(System.Windows.Forms.Keys keyData)
        {
            switch (keyData)
            {
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Down:
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Right:
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Event handler for MouseUp o any of the controls of the color picker.
        /// </summary>
        private void SubControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The event args are passed on unchanged, so their coordinates are relative to the
            // page control that raised the mouse-up, not to this picker.
            this.OnMouseUp(e);
            if (this.MouseUpOnColor != null)
            {
                this.MouseUpOnColor(this, e);
            }
        }

        private void TabControl_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
            // After forwarding the key, moves focus to the selected page's single child so that
            // later keys reach the list or color box.
            this.tabContainer.TabPages[this.tabContainer.SelectedIndex].Controls[0].Focus();
        }


        /// <summary>
        /// Called when the selected color changes.
        /// </summary>
        private void FireColorChanged(Color newColor)
        {
            // Stored before the event is raised, so handlers that read Color see the new value.
            this.color = newColor;

            if (this.ColorChanged != null)
            { this.ColorChanged(this, new EventArgs()); }
        }


        /// <summary>
        /// Gets or sets the selected color.
        /// </summary>
        public Color Color 
        {
            set 
            { 
                // The page selection below runs even when the value is unchanged, so assigning the
                // same color still selects its page and resynchronizes that page's control.
                if (value != this.color)
                    this.color = value;

                // System colors are also known colors, so this test must come before the known or
                // named test. For example, SystemColors.Control selects page 2, Color.Red selects
                // page 1, and Color.FromArgb(1, 2, 3) selects page 0.
                if (this.color.IsSystemColor)
				{
                    this.tabContainer.SelectedIndex = 2;
                    this.systemColorListBox.Color = this.color;
				}
                else if (this.color.IsKnownColor || this.color.IsNamedColor)
				{
                    this.tabContainer.SelectedIndex = 1;
                    // The Color property setting seem to be independent of the list box control
                    // so the property is set on them to keep them in sync.
                    this.webColorListBox.Color = this.color;
				}
				else
				{
                    this.tabContainer.SelectedIndex = 0;
                    this.customColorBox.Color = this.color;
				}
				this.Invalidate();
            }
            get 
            {
                return this.color; 
            
            }
        }
        
        // Make this property internal, since this user control will only use it internally.
        internal CustomColorBox CustomColorBox { get { return this.customColorBox; } }
    }

}
