/*
 * Abstract base for filter widgets hosted as user controls: subclasses supply the key, label,
 * hidden-field id, parsing of an initial value and a content tree, and the base gives each
 * instance a new GUID string as its ID until ID is assigned. Children are built only when
 * ReconstructChildControls is called.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace DataChartContent
{
	public abstract class FilterControl : UserControl
	{
		private string _sId;
			
		 public abstract string FilterKey
		 {
			 set;
			 get;
		 }

		public abstract string PreEditFilterValue
		{
			get;
		}

		public abstract string Label
		{
			set;
			get;
		}

		public abstract string HiddenValueFieldId
		{
			set;
			get;
		}

		public abstract void InitFromString(string initValue);

		public abstract HtmlContainerControl CreateContent();

		public FilterControl() : base()
		{
			this._sId = Guid.NewGuid().ToString();
		}

		public override string ID
		{
			get
			{
				return this._sId;
			}
			set
			{
				this._sId = value;
			}
		}

        // left empty because it is called after every postback; ReconstructChildControls is called explicitly instead
        protected sealed override void CreateChildControls() { }
		public void ReconstructChildControls()
		{
			// Clearing first stops repeated calls from leaving an old content tree beside the new
			// one.
			this.Controls.Clear();
			this.Controls.Add( this.CreateContent() );
		}
	}
}
