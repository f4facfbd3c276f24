/*
 * Pairs one import-side field with one Act field and a duplicate-check flag. Two pairings are
 * equal whenever their import fields are equal, so a hash-based collection keeps one entry per
 * import field.
 */
using System;
using System.Windows.Forms;
using Act.Framework.Fields;
using Act.Framework;
using ValroTix.Controls;
using ValroTix.Shared;
using ValroTix.Export;
using ValroTix.Export.Handler;
using ValroTix.Core;
using ValroTix.Web.Shared;
using ValroTix.Lang;
using System.Web.UI.WebControls;
using ValroTix.Logger;
using DevExpress.XtraEditors;
using System.Web.UI;
using DevExpress.Web;
using Act.Web.Framework.Email;
using Act.Web;

namespace ValroTix.Web.Controls
{
    public class LinkMap
    {
        public LinkMap()
        {
            // Fields start as empty strings rather than null because Equals and GetHashCode call
            // methods on ImportField directly.
            ActField = "";
            ImportField = "";
            DupeCheck = false;
               
        }
        public override bool Equals(object obj)
        {
            // Only ImportField decides equality, so two maps from the same import field to
            // different Act fields, or with different DupeCheck values, compare equal.
            return ImportField.Equals(((LinkMap)obj).ImportField);
        }

        public override int GetHashCode()
        {
            // Hashes the same member Equals compares, so equal maps always produce the same hash
            // code.
            return ImportField.GetHashCode();
        }

        public object ImportField { get; set; }
        public object ActField { get; set; }
        public bool DupeCheck { get;set; }
    }
}
