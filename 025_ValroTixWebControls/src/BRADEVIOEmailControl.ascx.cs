/*
 * Shows a DevExpress text box styled as a link (underlined, dark blue, pointer cursor). On page
 * load it registers a client startup script so that clicking the box opens a mailto link for the
 * box's current text. Value and Width pass straight through to the inner text box.
 */
using System;
using System.Web.UI;
using System.Drawing;
using DevExpress.Web;
using DevExpress.Web.Internal;

namespace ValroTix.Web.Controls
{
    public class BRADEVIOEmailControl : UserControl
    {
        #region fields&props
        string _width = "";

        /// <summary>
        /// Created in the constructor, so Value and Width work on a new instance.
        /// </summary>
        protected ASPxTextBox ASPxTextBox1;

        public object Value
        {
            get { return ASPxTextBox1.Value; }
            set { ASPxTextBox1.Value = value; }
        }

        public string Width
        {
            get { return _width; }
            internal set
            {
                // The setter stores the string and also writes it as the box's inline CSS width.
                _width = value;
                ASPxTextBox1.Style["width"] = value;
            }
        }
        #endregion

        #region constructor
        public BRADEVIOEmailControl()
        {
            ASPxTextBox1 = new ASPxTextBox();
        }
        #endregion

        #region events
        protected void Page_Load(object sender, EventArgs e)
        {
            string script;

            ASPxTextBox1.Font.Underline = true;
            ASPxTextBox1.ForeColor = Color.DarkBlue;
            ASPxTextBox1.Cursor = "pointer";

            string node = "document.getElementById('" + ASPxTextBox1.ClientID + "')";
            // The key includes the control ID, so each instance on a page registers its own script
            // once per request.
            string databind = "EmailLink_DataBinding_" + this.ID;
            ClientScriptManager clientScript = Page.ClientScript;

            if (!clientScript.IsStartupScriptRegistered(this.GetType(), databind))
            {
                // The handler reads the box's value when clicked: an empty box opens nothing, and
                // returning false cancels the default click.
                script = String.Concat("var node = ", node, "; if (node != null) node.onclick = function() { if (", node, ".value != '') { window.open('mailto:'+this.value); } return false; };");
                clientScript.RegisterStartupScript(this.GetType(), databind, script, true);
            }
        }

        #endregion
    }
}
