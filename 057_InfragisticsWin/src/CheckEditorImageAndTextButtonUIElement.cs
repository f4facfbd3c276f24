#region Using directives

using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Shared;

using System.Drawing.Imaging;

#endregion // Using directives



namespace Infragistics.Win
{
    #region CheckEditorImageAndTextButtonUIElement Class
    /// <summary>
    /// UIElement displaying image and text. Looks like an image overlayed with text.
    /// </summary>
    public class CheckEditorImageAndTextButtonUIElement : ImageAndTextButtonUIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the CheckEditorImageAndTextButtonUIElement class.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        /// <param name="buttonType">Type of the button.</param>
        public CheckEditorImageAndTextButtonUIElement( UIElement parent, UIElementButtonType buttonType ) : base( parent, buttonType )
        {
        }			
		#endregion //Constructor

		#region CheckUIElement

		/// <summary>
		/// Returns null when the parent is not an EmbeddableCheckUIElement; the mouse and state
		/// handlers dereference it without a check.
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
			EmbeddableCheckUIElement element = CheckUIElement;

			if ( e.Button == MouseButtons.Left )
			{
				if ( element.RaiseMouseDownEvent( this, e, false ) )
				{
					if ( element.CheckEditor.IsInEditMode )
					{
						base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
					}

					return true;
				}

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
            CheckEditorImageAndTextButtonUIElement element = this;

            // The editor only advances its state after a click has set this flag, so check-state
            // changes made during layout do not alter the value.
            if ( element.CheckUIElement.CheckEditor.buttonStateDirty == true )
            {
                element.CheckUIElement.CheckEditor.SetNextState();
            }
        }
        #endregion //OnCheckStateChange
        #region OnClick

        ///<summary>
        /// Called when element has been clicked.
        ///</summary>
        protected internal override void OnClick()
        {
            CheckEditorImageAndTextButtonUIElement element = this;

            // Set before the base click toggles the state, so OnCheckStateChange sees a click and
            // advances the editor.
            element.CheckUIElement.CheckEditor.buttonStateDirty = true;
            base.OnClick();
        }
        #endregion //OnClick
        #region InitAppearance
        /// <summary>
        /// Initialize appearance
        /// </summary>
        /// <param name="appearance">Object to initialize</param>
        /// <param name="requestedProps">Which props are actually required</param>
        protected override void InitAppearance( ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps )
        {
            CheckEditorImageAndTextButtonUIElement element = this;
            // Hot-tracking follows the mouse-over state of this button.
            element.CheckUIElement.CheckEditor.ResolveAppearance( ref appearance, ref requestedProps, element.IsMouseOver );

            // The owner overlay applies only while an element is being edited; otherwise only the
            // editor appearance is used.
            EmbeddableUIElementBase embeddableElem = element.CheckUIElement.CheckEditor.ElementBeingEdited;
            if ( null != embeddableElem)
                embeddableElem.Owner.ResolveAppearance( embeddableElem.OwnerContext, ref appearance, ref requestedProps );
        }
        #endregion //InitAppearance
        #region PositionChildElements

        /// <summary>
        /// Override PositionChildElements
        /// </summary>
        protected override void PositionChildElements()
        {
            // The base layout positions the image and text first; the wrap and hotkey settings are
            // applied after it.
            base.PositionChildElements();//child elements contained within this element has been adjusted

            this.WrapText = true;//specifies whether text will wrap to the next line if it does
            //  not fit in the (text rectangle).

            if (this.CheckUIElement != null)
            {
                bool showHotkeyPrefix = this.CheckUIElement.Owner.ShowHotkeyPrefix(this.CheckUIElement.OwnerContext);
                this.HotkeyPrefix = showHotkeyPrefix ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
            }
        }
        #endregion //PositionChildElements
		#endregion //overrides
    }
    #endregion//CheckEditorImageAndTextButtonUIElement
}
