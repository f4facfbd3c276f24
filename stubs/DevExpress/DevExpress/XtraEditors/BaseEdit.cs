// Stand-in for DevExpress.XtraEditors.BaseEdit: the base of the editors: a control with an edit value, its settings (Properties) and its look.
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class BaseEdit : Control {
		readonly RepositoryItem properties;
		object editValue;
		public BaseEdit() {
			properties = CreateRepositoryItem();
			properties.OwnerEdit = this;
			LookAndFeel = new UserLookAndFeel();
		}
		protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }
		public RepositoryItem Properties { get { return properties; } }
		public virtual object EditValue {
			get { return editValue; }
			set {
				if (Equals(editValue, value)) return;
				editValue = value;
				EditValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}
		public event EventHandler EditValueChanged;
		public bool ReadOnly { get { return properties.ReadOnly; } set { properties.ReadOnly = value; } }
		/// <summary>Raised for the text an editor shows for its value; a handler may change it.</summary>
		public event DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler CustomDisplayText;
		// The text shown for a value: the display format's, then what CustomDisplayText makes of it.
		protected internal string GetDisplayText(object value) {
			string text = properties.DisplayFormat.GetDisplayText(value);
			if (CustomDisplayText == null) return text;
			DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e = new DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs(value, text);
			CustomDisplayText(this, e);
			return e.DisplayText;
		}
		public IDXMenuManager MenuManager { get; set; }
		public string ToolTip { get; set; }
		public UserLookAndFeel LookAndFeel { get; private set; }
		// Called when the settings change (after their EndInit, or at once outside one).
		protected internal virtual void OnPropertiesChanged() { }
	}
}
