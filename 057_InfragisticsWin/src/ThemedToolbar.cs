using System.Drawing;
using System.Security.Permissions;

namespace Infragistics.Win
{
	/// <summary>
	/// Class used to access the themed toolbar parts.
	/// </summary>
	public class ThemedToolbar : ThemeItemBase
	{
		/// <summary>
		/// Part 1 is the plain toolbar button, used when the button is neither a split button nor a
		/// dropdown.
		/// </summary>
		private const int ToolbarButtonPart = 1;
		/// <summary>
		/// Numbered theme states for a checked button and for a checked button under the mouse.
		/// </summary>
		private const int CheckedState = 5;
		private const int HotCheckedState = 6;

		internal ThemedToolbar() : base("TOOLBAR") { }

		#region DrawToolbarButton
		/// <summary>
		/// Draws a themed toolbar button.
		/// </summary>
		/// <param name="splitButton">Specifies whether the button is a split button control.</param>
		/// <param name="dropDownButton">Specifies whether the button is a dropdown button control.</param>
		/// <param name="buttonState">The button state.</param>
		/// <param name="drawParams">The button draw params.</param>
		/// <param name="rect">The area to draw the button in.</param>
		/// <param name="clipRect">The area to draw the button in.</param>
		/// <returns>Whether the button was drawn. If false is returned, the operating system drawing function was called instead of using the Microsoft Themes API.</returns>
		public bool DrawToolbarButton( bool splitButton, bool dropDownButton, UIElementButtonState buttonState,
			ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect)
		{
			int part;

			int state;

			// Both flags together select the split button's dropdown part.
			if (splitButton & dropDownButton)
			{
				part = (int)PartType.TOOLBAR_SPLITBUTTONDROPDOWN;
			}
			else if (splitButton && !dropDownButton)
			{
				part = (int)PartType.TOOLBAR_SPLITBUTTON;
			}
			else if (!splitButton & dropDownButton)
			{
				part = (int)PartType.TOOLBAR_DROPDOWNBUTTON;
			}
			else
			{
				part = ToolbarButtonPart;
			}

			// A state button held down counts as checked.
			bool isChecked = (buttonState & UIElementButtonState.StateButtonDown) != 0;
			bool isEnabled = (buttonState & UIElementButtonState.Inactive) == 0;
			bool isInBounds = (buttonState & UIElementButtonState.MouseOver) != 0;
			bool isButtonDown = (buttonState & UIElementButtonState.MouseDown) != 0;

			// A disabled button that is checked draws with the disabled look, so it does not
			// appear usable.
			if (!isEnabled && isChecked)
			{
				state = (int)StateNormalHotPressedDisabled.DISABLED;
			}
			else if (!isEnabled)
			{
				state = (int)StateNormalHotPressedDisabled.DISABLED;
			}
			else if (isButtonDown && isInBounds)
			{
				state = (int)StateNormalHotPressedDisabled.PRESSED;
			}
			else if (isChecked && isInBounds)
			{
				state = HotCheckedState;
			}
			else if (isChecked && !isInBounds)
			{
				state = CheckedState;
			}
			else if (isInBounds)
			{
				state = (int)StateNormalHotPressedDisabled.HOT;
			}
			else
			{
				state = (int)StateNormalHotPressedDisabled.NORMAL;
			}

			return DrawThemeBackground(ref drawParams, part, state, rect, clipRect);
		}
		#endregion // DrawToolbarButton
	}
}
