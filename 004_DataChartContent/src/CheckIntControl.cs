/*
 * Renders a single checkbox filter whose value is the string "1" when checked and "0" otherwise.
 * The constructor links the label to the checkbox through a generated id, and the Label setter
 * takes an ampersand caption and sets the checkbox access key. CreateContent wraps both controls
 * in a one-cell table holding a fieldset. HiddenValueFieldId has to be set before CreateContent
 * runs, because the fieldset builder bakes that id into the checkbox's client-side click script.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace DataChartContent
{
    /// <summary>
    /// Generated Control Type: Checkbox. Always returns 0/1.
    /// </summary>
    public class CheckIntControl : FilterControl
    {
        protected CheckBox cbCheckBox;
        protected Label lblText;

        private string _filterKey;
        private string _hdnValFldId;

        public CheckIntControl()
        {
            cbCheckBox = new CheckBox();
            // A fresh GUID per instance keeps ids distinct when several checkbox filters share one
            // page; the label's for attribute copies it just below.
            cbCheckBox.Attributes["id"] = Guid.NewGuid().ToString();
            lblText = new Label();
            lblText.Attributes["for"] = cbCheckBox.Attributes["id"];
        }

        public override string FilterKey
        {
            get { return _filterKey; }
            set { _filterKey = value; }
        }

        public override string PreEditFilterValue
        {
            get
            {
                if (!cbCheckBox.Checked)
                    return "0";
                else
                    return "1";
            }
        }

        public override string HiddenValueFieldId
        {
            get
            {
                return _hdnValFldId;
            }
            set
            {
                _hdnValFldId = value;
            }
        }

        public override string Label
        {
            get 
            {
                return lblText.Text;
            }
            set
            {
                // The label text receives underline markup around the shortcut character, and the
                // checkbox, not the label, gets the access key; the getter returns that marked-up
                // text rather than the raw value.
                AccessKeyHelper.InitLabel(lblText, cbCheckBox, value);
            }
        }

        public override void InitFromString(string initVal)
        {
            // Only the exact string "1" checks the box; "0", "true", empty or null all leave it
            // unchecked.
            cbCheckBox.Checked = initVal == "1";
        }

        public override HtmlContainerControl CreateContent()
        {
            #region Create main Container

            //<table cellpadding="0" cellspacing="0" width="100%">
            //    <tr>
            //        <td>
            //        </td>
            //    </tr>
            //</table>
            //
            HtmlTable container = new HtmlTable()
            {
                CellPadding = 0,
                CellSpacing = 0,
                Width = "100%"
            };

            HtmlTableRow row = new HtmlTableRow();
            container.Rows.Add(row);

            HtmlTableCell cell = new HtmlTableCell();
            row.Cells.Add(cell);

            #endregion

            #region <Fieldset\>

            //     <fieldset style="margin:0px; padding-top:5px; padding-bottom:5px ">
            //         <asp Checkbox control>
            //         <asp label control>
            //      </fieldset>
            //
            cell.Controls.Add(CreateFieldset());

            #endregion

            return container;
        }

        #region Filter Control Creation

        private HtmlGenericControl CreateFieldset()
        {
            HtmlGenericControl fieldSet = new HtmlGenericControl("fieldset")
            {
                Style =
                {
                    [HtmlTextWriterStyle.Margin] = "0px",
                    [HtmlTextWriterStyle.PaddingTop] = "5px",
                    [HtmlTextWriterStyle.PaddingBottom] = "5px"
                }
            };

            // The hidden field id is concatenated into the script at build time, so if it is still
            // unset the handler receives an empty id.
            cbCheckBox.Attributes["onclick"] = "handleCheckIntChecboxClicked(this, '" + _hdnValFldId + "');";
            fieldSet.Controls.Add(cbCheckBox);
            fieldSet.Controls.Add(lblText);
            return fieldSet;
        }
        #endregion
    }
}
