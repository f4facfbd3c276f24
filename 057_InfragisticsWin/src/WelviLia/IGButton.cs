using System.Windows.Forms;
using System.ComponentModel;

namespace Infragistics.Win.WelviLia
{
	/// <summary>
	/// Implements a Button control that adds support for determining if it is possible to select the control.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// Look at the <see cref="System.Windows.Forms.Control.CanSelect"/> property of the base class for more information.
	/// </para>
	/// </remarks>
	/// <seealso cref="System.Windows.Forms.Button.CanSelect"/>
	[ToolboxItem(false)]
	public class IGButton : Button
	{
		/// <summary>
		/// Returns or sets a value that indicates if the control will process mnemonic characters.
		/// </summary>
		/// <param name="ch">The character to evaluate</param>
		/// <returns>
		/// <b>true</b> if the control can process mnemonic characters; otherwise, <b>false</b>.
		/// </returns>
		/// <remarks>
		/// <para class="body">
		/// This is meant to be an internal method. Controls that receive focus themselves (usually controls that are not a top-level control)
		/// must override the <see cref="System.Windows.Forms.Control.ProcessMnemonic"/> method and determine if the control 
		/// should process mnemonics before calling base.ProcessMnemonic. This will not matter to top-most Windows Forms controls.
		/// </para>
		/// </remarks>
		protected override bool ProcessMnemonic(char ch)
		{
			// A control that cannot be selected ignores its access key, so pressing it neither
			// focuses nor clicks a hidden or disabled button.
			if (!CanSelect)
				return false;

			return base.ProcessMnemonic (ch);
		}
	}
    
	
	/// <summary>
	/// Implements a CheckBox control that adds support for determining if it is possible to select the control.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// Look at the <see cref="System.Windows.Forms.Control.CanSelect"/> property of the base class for more information.
	/// </para>
	/// </remarks>
	/// <seealso cref="System.Windows.Forms.CheckBox.CanSelect"/>
	[ToolboxItem(false)]
	public class IGCheckBox : CheckBox
	{
		/// <summary>
		/// Returns or sets a value that indicates if the control will process mnemonic characters.
		/// </summary>
		/// <param name="ch">The character to evaluate</param>
		/// <returns>
		/// <b>true</b> if the control can process mnemonic characters; otherwise, <b>false</b>.
		/// </returns>
		/// <remarks>
		/// <para class="body">
		/// This is meant to be an internal method. Controls that receive focus themselves (usually controls that are not a top-level control)
		/// must override the <see cref="System.Windows.Forms.Control.ProcessMnemonic"/> method and determine if the control 
		/// should process mnemonics before calling base.ProcessMnemonic. This will not matter to top-most Windows Forms controls.
		/// </para>
		/// </remarks>
		protected override bool ProcessMnemonic(char ch)
		{
			// A check box that cannot be selected ignores its access key, so it is not toggled
			// while hidden or disabled.
			if (!CanSelect)
				return false;

			return base.ProcessMnemonic (ch);
		}
	}
    
	
	/// <summary>
	/// Implements a RadioButton control that adds support for determining if it is possible to select the control.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// Look at the <see cref="System.Windows.Forms.Control.CanSelect"/> property of the base class for more information.
	/// </para>
	/// </remarks>
	/// <seealso cref="System.Windows.Forms.RadioButton.CanSelect"/>
	[ToolboxItem(false)]
	public class IGRadioButton : RadioButton
	{
		/// <summary>
		/// Returns or sets a value that indicates if the control will process mnemonic characters.
		/// </summary>
		/// <param name="ch">The character to evaluate</param>
		/// <returns>
		/// <b>true</b> if the control can process mnemonic characters; otherwise, <b>false</b>.
		/// </returns>
		/// <remarks>
		/// <para class="body">
		/// This is meant to be an internal method. Controls that receive focus themselves (usually controls that are not a top-level control)
		/// must override the <see cref="System.Windows.Forms.Control.ProcessMnemonic"/> method and determine if the control 
		/// should process mnemonics before calling base.ProcessMnemonic. This will not matter to top-most Windows Forms controls.
		/// </para>
		/// </remarks>
		protected override bool ProcessMnemonic(char ch)
		{
			// An option button that cannot be selected ignores its access key, so it cannot be
			// checked while hidden or disabled.
			if (!CanSelect)
				return false;

			return base.ProcessMnemonic (ch);
		}
	}
}
