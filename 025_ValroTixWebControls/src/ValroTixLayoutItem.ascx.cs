/*
 * Wraps one child control in a placeholder, alongside a label and a styled div that sizes it.
 * Callers place the child through LayoutItem and read its edited value through Value. HideLabel,
 * SetHeight and the width helpers only change inline styles on ControlDiv.
 */
using System;
using System.Web.UI.WebControls;

using ValroTix.Controls;
using ValroTix.Shared;
using ValroTix.Web.Shared;

using Act.Web.Controls;
using DevExpress.Web;


namespace ValroTix.Web.Controls
{
    public class ValroTixLayoutItem : Act.Web.Framework.WebUserControl
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ControlDiv;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;

        public ValroTixLayoutItem()
        {
            // The placeholder and label are created here so Label and LayoutItem do not hit null
            // on an instance built in code.
            PlaceHolder1 = new System.Web.UI.WebControls.PlaceHolder();
            Label1 = new System.Web.UI.WebControls.Label();
        }

        protected override void OnInit(EventArgs a)
        {
            base.OnInit(a);
            Page.RegisterRequiresControlState(this);
        }

        public string Label
        {
            get { return Label1.Text; }
            set { Label1.Text = value; }
        }

        public object Value
        {
            get
            {
                try
                {
                    // A child that is not an ASPxEditBase throws on the cast, and a missing child
                    // throws on the member access; both are swallowed and give null.
                    return ((ASPxEditBase)LayoutItem).Value;
                }
                catch { }
                return null;
            }
        }

        public System.Web.UI.Control LayoutItem
        {
            get 
            {
                // Only the first child is reported, which the setter keeps as the only one.
                if (PlaceHolder1.Controls.Count > 0)
                    return PlaceHolder1.Controls[0];
                return null;
            }
            set
            {
                // Clearing first means a new control replaces the old one instead of stacking
                // beside it.
                PlaceHolder1.Controls.Clear();
                PlaceHolder1.Controls.Add(value);
            }
        }

        public void HideLabel()
        {
            Label1.Visible = false;
            // Once the label is hidden, the div takes the full-width value so the control fills
            // the row.
            ControlDiv.Style[FormattingProp.Width] = FormattingProp.Value_100;
        }

        public void SetHeight(string b_height)
        {
            ControlDiv.Style[FormattingProp.Height] = b_height;
        }

        public void ShowLabel()
        {
            Label1.Visible = true;
        }

        public void SetLabelAssociatedControlID(string b_id)
        {
            Label1.AssociatedControlID = b_id;
            // The prefix keeps the label's ID distinct from the ID of the control it points to.
            Label1.ID = FormattingProp.LayoutItemDivId + b_id;
        }

        public void SetControlWidthBasedOnLabel(int b_numOfChars, bool b_useSmallestParentCellWidth = false)
        {
            ControlDiv.Style[FormattingProp.Padding] = 
                string.Format($"{FormattingProp.Value} {FormattingProp.Value_3} {FormattingProp.Value} {FormattingProp.Value_0}");
            ControlDiv.Style[FormattingProp.Width] = GetControlWidthLabelFormula(b_numOfChars);
        }

        public string GetControlWidthLabelFormula(int b_numOfChars)
        {
            int labelWidth = WebHelper.CalculateLabelWidth(b_numOfChars);
            // The result is Value_100Minus, then the computed label width in pixels, then
            // Value_pxPlusValue_16px, joined into one style string.
            string formula = FormattingProp.Value_100Minus + $"{labelWidth}" + FormattingProp.Value_pxPlusValue_16px;
            return formula;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
