using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// Spin button used by the UltraCalendarCombo.
	/// </summary>
	public class SpinButtonUIElement : Infragistics.Win.SpinButtonUIElement
	{
		#region private variables
		private UltraCalendarCombo calendarCombo = null;
		#endregion // private variables

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="autoRepeatDelay">Delay used to determine when an 
		/// action should be repeated.</param>
		/// <param name="initialDelay">Delay before repeating an action.</param>
		public SpinButtonUIElement(UIElement parent,  int autoRepeatDelay, int initialDelay) 
			: base(Orientation.Vertical, parent, autoRepeatDelay, initialDelay)
		{
			// This is null when the element is not hosted in an UltraCalendarCombo, and every
			// override below falls back to the base behaviour or does nothing in that case.
			this.calendarCombo = this.Control as UltraCalendarCombo;
		} 
		#endregion // Constructor

		#region Overridden Methods
		#region SpinButtonClick
		/// <summary>
		/// Invoked when a button is clicked.
		/// </summary>
		/// <param name="direction"></param>
		protected override void SpinButtonClick(ScrollButton direction)
		{
			if (this.calendarCombo == null)
				return;

			this.calendarCombo.Spin(direction);
		}
		#endregion // SpinButtonClick

		#region CanSpin
		/// <summary>
		/// Returns a boolean indicating if we can spin.
		/// </summary>
		/// <param name="direction">Item direction.</param>
		protected override bool CanSpin(ScrollButton direction)
		{
			if (this.calendarCombo == null)
				return base.CanSpin(direction);

			// Asking the combo whether it can spin is what disables a button at the minimum or
			// maximum month offset. IsActionAllowed relies on this when it always allows spinning.
			return this.calendarCombo.CanSpin(direction);
		}
		#endregion // CanSpin

		#region ButtonStyle
		/// <summary>
		/// Returns the button style to use.
		/// </summary>
		protected override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// call the appearance resolution on our editor element
				CalendarComboEditorUIElement editorElement = this.GetAncestor(typeof(CalendarComboEditorUIElement)) as CalendarComboEditorUIElement;

				if (editorElement == null)
					return UIElementButtonStyle.Default;

				UIElementButtonStyle style = UIElementButtonStyle.Default;

				// If the owner does not assign a style, the style stays Default and is then mapped
				// to Button below.
				editorElement.Owner.GetButtonStyle(editorElement.OwnerContext, out style);

				// we currently do not support default for the calendar combo so return
				// the button style in that case
				if (style == UIElementButtonStyle.Default)
					return UIElementButtonStyle.Button;

				return style;				
			}
		}
		#endregion // ButtonStyle

		#region InitAppearance
		/// <summary>
		/// Initializes the appearance for the element.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// call the appearance resolution on our editor element
			CalendarComboEditorUIElement editorElement = this.GetAncestor(typeof(CalendarComboEditorUIElement)) as CalendarComboEditorUIElement;

			if (editorElement == null)
			{
				base.InitAppearance(ref appearance, ref requestedProps);
				return;
			}

			if (!editorElement.Owner.ResolveAppearance(editorElement.OwnerContext, 
				ref appearance, 
				ref requestedProps, 
				EmbeddableEditorArea.SpinButton,
				editorElement.IsHotTracking))
			{
				// otherwise, we'll let them have the base call
				// determine the appearance
				base.InitAppearance(ref appearance, ref requestedProps);
			}


			#region Resolve "In Spin button Area" Appearances
			// default the backcolor if it has not been set yet
			if ((AppearancePropFlags.BackColor & requestedProps) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				// Each defaulted property is removed from requestedProps so that later resolution
				// does not overwrite it.
				appearance.BackColor = System.Drawing.SystemColors.Control;

				// remove the property from the requestedProps flag
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// see if a forecolor has not been specified
			if ( ( AppearancePropFlags.ForeColor & requestedProps ) != 0 && 
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				bool disabled = false;
				bool readOnly = false;

				// determine if the embeddable element is enabled/read only
				CalendarComboEditorUIElement comboEditorElement = this.GetAncestor(typeof(CalendarComboEditorUIElement)) as CalendarComboEditorUIElement;

				if ( comboEditorElement != null )
				{
					disabled	= !comboEditorElement.Owner.IsEnabled(comboEditorElement.OwnerContext);
					readOnly	= comboEditorElement.Owner.IsReadOnly(comboEditorElement.OwnerContext);
				}

				// Disabled and read-only controls share the dimmed ControlDark text colour.
				if ( disabled || readOnly )
				{
					appearance.ForeColor = SystemColors.ControlDark;
				}
					// otherwise, use regular ForeColor
				else
				{
					appearance.ForeColor	= SystemColors.ControlText;
				}

				// remove the property from the requestedProps flag
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			#endregion // Resolve "In Spin button Area" Appearances
		}
		#endregion // InitAppearance

		#region OnMouseDown
		/// <summary>
		/// Performs user interface processing when the mouse has been pressed over
		/// the spin button' associated with a CalendarCombo.
		/// </summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// determine the element that contains the button
			CalendarComboEditorUIElement editorElement = this.Parent as CalendarComboEditorUIElement;

			if (editorElement == null)
				return base.OnMouseDown(e, adjustableArea,  ref captureMouseForElement);

			// allow the interaction to keep the editor element selected as well
			bool resetSelected = editorElement.RaiseMouseDownEvent(editorElement, e,
				e.Button == MouseButtons.Left);

			if (!editorElement.Owner.IsEnabled(editorElement.OwnerContext))
				return base.OnMouseDown(e, adjustableArea,  ref captureMouseForElement);

			// check if we should enter edit mode
			if (e.Button == MouseButtons.Left)
			{
				// A left click enters edit mode first, so the spin that the base call performs
				// acts on a control that is already being edited.
				if (!editorElement.Editor.IsInEditMode && editorElement.Owner.EnterEditModeOnClick(editorElement.OwnerContext))
				{
					editorElement.Editor.EnterEditMode(editorElement);
				}

				// if after the clicking, we are not in edit mode, then
				// do the normal mouse processing. a case where we wouldn't
				// be in edit mode would be clicking on selected text with the
				// left button
				if (!editorElement.Editor.IsInEditMode)
					return resetSelected;
			}

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}
		#endregion // OnMouseDown
		#endregion // Overridden Methods
	}
}
