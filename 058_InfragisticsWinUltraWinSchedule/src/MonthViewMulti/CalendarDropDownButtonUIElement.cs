using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// The drawing element for the embeddable dropdown button.
	/// </summary>
	/// <remarks>
	/// <para class="note"><b>Note:</b> For more information on ui element objects, see <see cref="UIElement"/>.</para>
	/// </remarks>
	public class CalendarDropDownButtonUIElement : DropDownButtonUIElement
	{
        #region Constructor

		/// <summary>
		/// Creates an instance of an <see cref="CalendarDropDownButtonUIElement"/>.
		/// </summary>
		/// <param name="parent"></param>
		public CalendarDropDownButtonUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion Constructor

        #region ButtonStyle

        /// <summary>
        /// Returns the button style used by this element.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get 
            {
                UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;

                CalendarComboEditorUIElement peElem = this.Parent as CalendarComboEditorUIElement;

                // Inside a combo editor, the owner supplies the style. Anywhere else, the month
                // view control does.
                if ( null != peElem )
                    peElem.Owner.GetButtonStyle( peElem.OwnerContext, out buttonStyle );
                else
                    buttonStyle = ((UltraMonthViewMultiBase)this.Control).ButtonStyle;

                // An unresolved style falls back to a 3D button.
                if ( buttonStyle == UIElementButtonStyle.Default )
                    return UIElementButtonStyle.Button3D;

                return buttonStyle;
            }
        }

        #endregion ButtonStyle

		#region OnMouseDown

		/// <summary>
		/// Handles the <see cref="UIElement.MouseDown"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        /// <param name="adjustableArea">Indicates whether the UIElement that receieved the mouse down is resizable.</param>
        /// <param name="captureMouseForElement">When this method returns, this value indicates whether the control should capture the mouse for this element.</param>
		/// <seealso cref="OnMouseDown"/>
		/// <seealso cref="UltraMonthViewMulti.MouseDown"/>
		/// <seealso cref="MouseEventArgs"/>
        /// <returns>if true, no further processing will occur for this event.</returns>
		protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // The default implementation doesn't return the result of base.OnMouseDown.
            // It doesn't just want to return when the mouse press was in the dropdown
            // button because when the combo is in drop down style, when the user
            // clicks on the combo element the drop down is not dropped immediately. It only
            // drops down when the user does a mouse up.
            //
            CalendarComboEditorUIElement peElem = this.Parent as CalendarComboEditorUIElement;

            if ( null == peElem )
                return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            // The mouse-down event is raised before any drop-down handling. Its result is returned
            // only on the paths that skip the base handling.
            bool cancelPerformAction = peElem.RaiseMouseDownEvent( peElem, e, true );

            if ( !peElem.Owner.IsEnabled( peElem.OwnerContext ) )
                return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement);
     
            bool closedDropDownOnMouseDown = false;

			if( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				// The editor must be in edit mode before it can drop down, and entry happens here
				// only when the owner allows edit mode on click.
				if ( ! peElem.Editor.IsInEditMode && peElem.Owner.EnterEditModeOnClick( peElem.OwnerContext ))
				{
					// make sure we're in edit mode before dropping down.
					// the behavior of the combo is such that you don't enter
					// edit mode until you either do an alt-down or you
					// click the dropdown button
					peElem.Editor.EnterEditMode( peElem );
				}
                
				if ( !peElem.Editor.IsInEditMode )
                {
                    // When edit mode could not be entered, the button does nothing more, including
                    // the base handling.
                    return cancelPerformAction;
                }

				// A press on an open drop-down closes it. The base press handling is skipped then,
				// and after a successful drop-down, which draws the pressed button itself.
				if ( peElem.Editor.IsDroppedDown )
				{
					peElem.Editor.CloseUp();
					closedDropDownOnMouseDown = true;
				}
				else
					closedDropDownOnMouseDown = peElem.Editor.DropDown();
			}
			if ( !closedDropDownOnMouseDown )
			{
				return base.OnMouseDown ( e, adjustableArea, ref captureMouseForElement);
			}
            return cancelPerformAction;
		}

		#endregion OnMouseDown


        #region InitAppearance

        /// <summary>
        /// Sets the specified Appearance object to the element's default appearance.
        /// </summary>
        /// <param name="appearance">The appearance which is to be initialized.</param>
        /// <param name="requestedProps">The requested properties which are already set.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            CalendarComboEditorUIElement compositeEditorUIElement = base.GetAncestor( typeof( CalendarComboEditorUIElement ) ) as CalendarComboEditorUIElement;

            if ( null == compositeEditorUIElement )
            {
                base.InitAppearance( ref appearance, ref requestedProps );
            }
            else
            {
                // The owner's appearance for the drop-down button area comes first. Defaults then
                // fill in any back and fore colours still unset. The base chain runs only when the
                // owner resolves nothing.
                if ( !compositeEditorUIElement.Owner.ResolveAppearance( compositeEditorUIElement.OwnerContext, 
                    ref appearance, ref requestedProps, EmbeddableEditorArea.DropDownButton, compositeEditorUIElement.IsHotTracking ) )
                {
                    this.ResolveDefaultAppearance( ref appearance, ref requestedProps );
                    base.InitAppearance( ref appearance, ref requestedProps );
                    return;
                }

                this.ResolveDefaultAppearance( ref appearance, ref requestedProps );
            }

        }

        #endregion InitAppearance

		#region ResolveDefaultAppearance

		/// <summary>
		/// Resolves the default appearance properties.
		/// </summary>
		/// <param name="appearance">The appearance which is to be initialized.</param>
		/// <param name="requestedProps">The requested properties which are already set.</param>
		internal void ResolveDefaultAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// always stop on the BackColor, if it is still unresolved, use
			// the control color
			//
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 &&
				! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.Control;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}

			// always stop on the ForeColor, if it is still unresolved, use
			// the disabled or the window text color
			//
			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 &&
				! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				bool isDisabled = false;
				bool isReadOnly = false;

				CalendarComboEditorUIElement peElem = base.GetAncestor(typeof(CalendarComboEditorUIElement)) as CalendarComboEditorUIElement;

				if ( null != peElem )
				{
					isDisabled = !peElem.Owner.IsEnabled( peElem.OwnerContext);
					isReadOnly = peElem.Owner.IsReadOnly( peElem.OwnerContext);				
				}

				// Disabled and read-only editors both get the dimmed text colour. With no combo
				// ancestor, the normal window text colour is used.
				if ( isDisabled || isReadOnly )
				{
					appearance.ForeColor = SystemColors.ControlDark;
				}
				else
				{
					appearance.ForeColor = SystemColors.WindowText;
				}
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
			}
		}
        
        #endregion ResolveDefaultAppearance
    }
}
