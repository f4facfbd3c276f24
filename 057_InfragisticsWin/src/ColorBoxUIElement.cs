#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using System.Drawing.Imaging;

#endregion // Using directives



namespace Infragistics.Win
{
    #region ColorBoxUIElement Class
    /// <summary>
    /// The ColorBoxUIElement derived from the UIElement which is used for displaying the color associated with the ColorPickerEditor.
    /// </summary>
    public class ColorBoxUIElement : UIElement
    {
        #region Private Member Variables

        /// <summary>
        /// A new swatch shows the system control color until Color is assigned.
        /// </summary>
        Color color = SystemColors.Control;

        #endregion Private Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ColorBoxUIElement class.
        /// </summary>
        /// <param name="parent">The reference to the parent UIElement.</param>
        public ColorBoxUIElement( UIElement parent ) : base( parent )
        {
        }		

		#endregion //Constructor	

		#region BorderStyle

		/// <summary>
		/// Indicates the BorderStyle of the UIElement.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// A solid border is always drawn, so light colors stay visible against the
				// background.
				return UIElementBorderStyle.Solid;
			}
		}
		#endregion //BorderStyle	

        #region InitAppearance

        /// <summary>
        /// Initialize appearance
        /// </summary>
        /// <param name="appearance">Object to initialize</param>
        /// <param name="requestedProps">Which props are actually required</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // Only BackColor is set and requestedProps is left unchanged, so the other properties
            // resolve through the normal appearance chain.
            appearance.BackColor = this.Color;
        }
        #endregion //InitAppearance

        #region Color

        internal Color Color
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
        #endregion //Color
    }
    #endregion //ColorBoxUIElement Class
}
