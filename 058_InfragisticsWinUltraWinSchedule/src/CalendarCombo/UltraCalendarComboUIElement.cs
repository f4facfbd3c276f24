/*
 * Root UI element of the calendar combo. It holds one editor element that fills the area inside
 * the borders. Appearance and border style come from the owning control. Keyboard handling passes
 * through the control's KeyActionMappings, CurrentState and PerformAction. Themed borders are
 * drawn only for Inset or Default styles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;


namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// Main element of the UltraCalendarCombo control.
	/// </summary>
	public class UltraCalendarComboUIElement : ControlUIElementBase
	{
		private CalendarComboEditorUIElement calendarComboElement;

		public UltraCalendarComboUIElement(UltraCalendarCombo owningControl): base(owningControl, owningControl)
		{
		}

		public UltraCalendarCombo UltraCalendarCombo
		{
			get
			{
				return (UltraCalendarCombo)base.UltraControl;
			}
		}

		private CalendarComboEditorUIElement CalendarComboElement
		{
			get
			{
				if (this.calendarComboElement == null)
				{
					// Created on first use and then reused, so each layout pass repositions the
					// same editor element rather than a new one.
					this.calendarComboElement = new CalendarComboEditorUIElement(
						this, 
						this.UltraCalendarCombo.EmbeddableOwner,
						this.UltraCalendarCombo.Editor, 
						null,
						true,
						false, 
						true,
						false);
				}

				return this.calendarComboElement;
			}
		}

		#region Properties

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.UltraCalendarCombo.BorderStyleResolved;
			}
		}

		#endregion Properties

		#region Initialization Overridden

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.UltraCalendarCombo.ResolveAppearance(ref appearance, ref requestedProps);
		}

		#endregion Initialization Overridden

		#region Positioning

		protected override void PositionChildElements()
		{
			Rectangle elementRect = this.RectInsideBorders;

			// Children are cleared and the cached element re-added on each pass, so the element
			// list always holds exactly that one child.
			this.ChildElements.Clear();

			UIElement element = this.CalendarComboElement;
			element.Rect = this.RectInsideBorders;
			this.ChildElements.Add(element);
		}

		#endregion Positioning

		#region Keyboard-related Overrides

		protected override KeyActionMappingsBase KeyActionMappings
		{
			get { return this.UltraCalendarCombo.KeyActionMappings; }
		}


		protected override long CurrentState
		{
			get { return (long)this.UltraCalendarCombo.CurrentState; }
		}


		protected override bool PerformKeyAction(Enum actionCode, bool shift, bool control)
		{
			return this.UltraCalendarCombo.PerformAction((CalendarComboAction)actionCode, shift, control);
		}


		#endregion Keyboard-related Overrides

		#region Painting-related Overrides

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if (this.UltraCalendarCombo.SupportThemes)
			{
				// With themes on, only Inset or Default styles get the themed border; every other
				// case uses the base drawing.
				if (this.UltraCalendarCombo.BorderStyle == UIElementBorderStyle.Inset
				 || this.UltraCalendarCombo.BorderStyle == UIElementBorderStyle.Default)
					drawParams.DrawThemedBorder();
				else
					base.DrawBorders(ref drawParams);
			}
			else
				base.DrawBorders(ref drawParams);
		}

		#endregion Painting-related Overrides
	}
}
