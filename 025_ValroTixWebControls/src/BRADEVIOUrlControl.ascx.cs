/*
 * Wraps a DevExpress text box so it looks like a hyperlink and exposes the box's value through
 * Value and its CSS width through Width. On load, the control registers a startup script once per
 * control ID. The script defines a function named onClick plus the box's client ID. When the box
 * holds more than three characters, that function opens the box's text as a URL in a new window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Drawing;

namespace ValroTix.Web.Controls
{
    public partial class BRADEVIOUrlControl : UserControl
    {
        protected ASPxTextBox ASPxTextBox1;
        private string _width = "";

        public BRADEVIOUrlControl()
        {
            // The box is created here so Value and Width can be used before the page lifecycle
            // runs.
            this.ASPxTextBox1 = new ASPxTextBox();
        }

        public Object Value
        {
            get
            {
                return (this.ASPxTextBox1.Value);
            }
            set
            {
                this.ASPxTextBox1.Value = value;
            }
        }

        /// <summary>
        /// The setter both stores the string and writes it straight into the box's inline style, so
        /// Width reads back exactly what was set.
        /// </summary>
        public string Width { get { return (this._width); } internal set { this._width = value; this.ASPxTextBox1.Style.Add("width", value); } }
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Web.UI.ClientScriptManager clientScript;
            string url, key, script;

            this.ASPxTextBox1.Font.Underline = true;
            this.ASPxTextBox1.ForeColor = Color.DarkBlue;
            this.ASPxTextBox1.Cursor = "pointer";

            // The client ID is both the element looked up in the script and the suffix of the
            // function name, so each instance gets its own function.
            url = this.ASPxTextBox1.ClientID;
            key = "LinkControl" + this.ID;
            clientScript = this.Page.ClientScript;

            // The registration is keyed by the control type and ID, so a second instance with the
            // same ID does not add its script again.
            if (!clientScript.IsStartupScriptRegistered(this.GetType(), key))
            {
                script =
                    "<script language=\"JavaScript\">" +
                    "function onClick" + url + "(e){ var theTextBox = document.getElementById('" + url + "');if (theTextBox.value.length > 3) { window.open(theTextBox.value, \"_blank\"); } "
                    + "};</Script>";

                // Passing false because the string already contains its own script tags.
                clientScript.RegisterStartupScript(this.GetType(), key, script, false);
            }
        }

    }
}
