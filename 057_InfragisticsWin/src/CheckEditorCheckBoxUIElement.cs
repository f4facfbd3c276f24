#region Using directives

using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using System.Drawing.Imaging;

#endregion // Using directives



namespace Infragistics.Win
{
    #region CheckEditorCheckBoxUIElement Class
    /// <summary>
    /// CheckEditorCheckBoxUIElement derived from the CheckBoxWithImageUIEelement that is used for displaying the check portion, usually in the top right corner, of the CheckEditor.
    /// </summary>
    public class CheckEditorCheckBoxUIElement : CheckBoxWithImageUIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the CheckEditorCheckBoxUIElement class.
        /// </summary>
        /// <param name="parentElement">The reference to the parent UIElement.</param>
        public CheckEditorCheckBoxUIElement(UIElement parentElement)
            : base(parentElement)
        {
        }				
		#endregion //Constructor

		#region CheckUIElement

		/// <summary>
		/// Returns null when the parent is not an EmbeddableCheckUIElement, so callers that
		/// dereference it assume this element was created by one.
		/// </summary>
		private EmbeddableCheckUIElement CheckUIElement
		{
			get
			{
				return this.parentElement as EmbeddableCheckUIElement;
			}
		}

		#endregion // CheckUIElement
		
		#region overrides

		#region OnMouseDown

		/// <summary>
		/// Called when the mouse is pressed down.
		/// </summary>
		/// <param name="e">Mouse event args.  Specifies where the mouse button clicked.</param>
		/// <param name="adjustableArea">Indicates if the site where pressed should have a special area represeting adjustment (sizing/scaling) area.</param>
		/// <param name="captureMouseForElement">Allows for an element to return another element that should capture the mouse.  The element that was clicked on is passed to this method allowing the UI elements to delegate mouse capture.</param> 
		/// <returns>True if this element can receive mouse events, false otherwise.</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Read once so the design-mode test and the left-button path below use the same parent
			// reference.
			EmbeddableCheckUIElement element = CheckUIElement;

			// Let the CheckBoxUIElement handle the mouse down when in design mode
			if ( element != null &&
				element.Owner != null &&
				element.Owner.DesignMode )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// Only the left button is handled; any other button returns false without reaching the
			// base handler.
			if ( e.Button == MouseButtons.Left )
			{
				// When the owner reports the mouse down as handled, the element still claims the
				// event, but the base toggle only runs while the editor is in edit mode.
				if ( element.RaiseMouseDownEvent( this, e, false ) )
				{
					if ( element.CheckEditor.IsInEditMode )
					{
						base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
					}
					return true;
				}

                // Outside edit mode the base handler is skipped, so a click does not change the
                // displayed check state by itself.
                if (element.CheckEditor.IsInEditMode)
                    base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			}
			
			return false;
		}

		#endregion //OnMouseDown
        
        #region OnCheckStateChange

        /// <summary>
        /// Called when the value of the CheckState has changed.
        /// </summary>
        protected override void OnCheckStateChange()
        {
            // The new state is computed by the editor rather than taken from this element, so
            // three-state cycling follows the editor's rules.
            this.CheckUIElement.CheckEditor.SetNextState();
        }
        #endregion //OnCheckStateChange

        #region PositionChildElements
        /// <summary>
        /// Override PositionChildElements
        /// </summary>
        protected override void PositionChildElements()
        {
            // The base layout creates the text element, so it has to run before the wrapping and
            // hotkey settings below are applied to it.
            base.PositionChildElements();

            if (this.textElement != null)
            {
                this.textElement.WrapText = true;
                // The parent may not be an EmbeddableCheckUIElement; the hotkey setting is skipped
                // then and text wrapping alone is applied.
                if (this.CheckUIElement != null)
                {
                    bool showHotkeyPrefix = this.CheckUIElement.Owner.ShowHotkeyPrefix(this.CheckUIElement.OwnerContext);
                    this.textElement.HotkeyPrefix = showHotkeyPrefix ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
                }
            }  
        }
        #endregion //PositionChildElements
		
		#endregion //overrides
    }
    #endregion //CheckEditorCheckBoxUIElement Class
}
