/*
 * Declares the server controls of the link-to-parent user control: an update panel, the hidden
 * table-name field, the text box and two buttons. Separately, a serializable class holds three
 * booleans that start as true, false and false and are read and written only through paired get
 * and set methods.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace ValroTix.Web.Controls.Controls
{
	public partial class BRADEVIOLinkToParent
	{
		protected global::System.Web.UI.UpdatePanel UpdatePanel1;
		protected global::System.Web.UI.WebControls.HiddenField tbParentTableName;
		protected global::System.Web.UI.WebControls.TextBox ASPxTextBox1;
		protected global::System.Web.UI.WebControls.Button Button1;
		protected global::System.Web.UI.WebControls.Button Button2;
	}
}
namespace Flags
{
	[global::System.Serializable]
	internal class FlagSet
	{
		/// <summary>
		/// The only flag that starts set.
		/// </summary>
		private bool firstFlag = true;
		private bool secondFlag = false;
		private bool thirdFlag = false;

		public bool GetFirstFlag()
		{
			return firstFlag;
		}

		public void SetFirstFlag(bool value)
		{
			firstFlag = value;
		}

		public bool GetSecondFlag()
		{
			return secondFlag;
		}

		public void SetSecondFlag(bool value)
		{
			secondFlag = value;
		}

		public bool GetThirdFlag()
		{
			return thirdFlag;
		}

		public void SetThirdFlag(bool value)
		{
			thirdFlag = value;
		}
	}
}
