/*
 * Builds a plain-text diagnostic report when the page loads and shows it in mainDiv. The report
 * has the lowercased request host, whether a server file at a resource-supplied path exists, and
 * the URL scheme, each after a resource-string label.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Runtime;

namespace ValroTix.Web.Controls {
    public partial class Debug : Act.Web.Framework.Page {
        static Debug() {
            // The static constructor runs once, before the first Debug instance is created.
            global::Resources.ResourceLoader.EnsureLoaded();
        }

        public Debug() {
            global::Bootstrap.Bootstrapper.Prime();
            sh(this);
        }

        protected void Page_Load(object sender, EventArgs e) {
            string sVerbose = "";
            string host = Request.Url.Host.ToLower();
            // File.Exists returns false instead of throwing when the path is invalid or
            // inaccessible.
            bool messageFile = File.Exists(Server.MapPath(global::ResourceLookup.ResourceStrings.idw(1286)));
            sVerbose += global::ResourceLookup.ResourceStrings.idw(1364) + host + Environment.NewLine;
            sVerbose += string.Format(global::ResourceLookup.ResourceStrings.idw(1384), messageFile) + Environment.NewLine;
            sVerbose += global::ResourceLookup.ResourceStrings.idw(1418) + Request.Url.Scheme;
            // InnerText HTML-encodes its value, so the host is shown as literal text.
            mainDiv.InnerText = sVerbose;
        }

    }
}
