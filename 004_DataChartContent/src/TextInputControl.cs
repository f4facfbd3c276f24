/*
 * Text filter that wraps a label and a text box in a fieldset inside a full-width table. The text
 * box holds the state: its text is the pre-edit value and its hdnValFldId attribute holds the
 * hidden field id. Both controls are created once in the constructor and reused, so that state
 * stays in place when CreateContent runs again.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace DataChartContent
{
	public class TextInputControl : FilterControl
	{
		protected Label lblText;
        protected TextBox tbValue;

		private string _filterKey;

		public TextInputControl( )
		{
			this.lblText = new Label();
			this.tbValue = new TextBox();
			// Wires the box to the client-side handleTextInputChanged handler, passing the input
			// element itself.
			this.tbValue.Attributes[ "onchange" ] = "handleTextInputChanged(this);";
		}

		public override string FilterKey
		{
			get
			{
				return this._filterKey;
			}
			set
			{
				this._filterKey = value;
			}
		}

		public override string PreEditFilterValue
		{
			get
			{
                return this.tbValue.Text;
			}
		}

		public override string HiddenValueFieldId
		{
			get
			{
				// Kept as an attribute on the text box rather than in a field, so it is written
				// out with the input element's markup.
				return this.tbValue.Attributes[ "hdnValFldId" ];
			}
			set
			{
				this.tbValue.Attributes[ "hdnValFldId" ] = value;
			}
		}

		public override string Label
		{
			get
			{
				return this.lblText.Text;
			}
			set
			{
				// The getter reads lblText.Text, so what it returns depends on what
				// AccessKeyHelper.InitLabel put there, not necessarily this exact value.
				AccessKeyHelper.InitLabel( this.lblText, this.tbValue, value );
			}
		}

		public override void InitFromString( string initVal )
		{
			// No parsing: unlike the picker, the raw string, quotes included, goes straight into
			// the box.
			this.tbValue.Text = initVal;
		}

		public override HtmlContainerControl CreateContent()
		{
			HtmlTable outerTable = new HtmlTable();
			outerTable.CellPadding = 0;
			outerTable.CellSpacing = 0;
			outerTable.Width = "100%";
			HtmlTableRow tableRow = new HtmlTableRow();
			outerTable.Rows.Add( tableRow );
			HtmlTableCell tableCell = new HtmlTableCell();
			tableRow.Cells.Add( tableCell );
			tableCell.Controls.Add( this.CreateFieldset() );
			return outerTable;
		}

		private HtmlGenericControl CreateFieldset()
		{
			HtmlGenericControl fieldSet = new HtmlGenericControl( "fieldset" );
			fieldSet.Style[ HtmlTextWriterStyle.Margin ] = "0px";
            fieldSet.Style[HtmlTextWriterStyle.PaddingTop] = "5px";
			fieldSet.Style[ HtmlTextWriterStyle.PaddingBottom ] = "5px";
			HtmlTable table = new HtmlTable();
			table.CellPadding = 0;
			table.CellSpacing = 0;
			table.Width = "100%";
			HtmlTableRow tableRow = new HtmlTableRow();
			table.Rows.Add( tableRow );
			HtmlTableCell labelCell = new HtmlTableCell();
			labelCell.Style[ "text-indent" ] = "3px";
			tableRow.Cells.Add( labelCell );
			labelCell.Controls.Add( this.lblText );
			HtmlTableCell txtBoxCell = new HtmlTableCell();
			txtBoxCell.Align = "right";
			tableRow.Cells.Add( txtBoxCell );
			txtBoxCell.Controls.Add( this.tbValue );
			fieldSet.Controls.Add( table );
			return fieldSet;
		}
	}
}
