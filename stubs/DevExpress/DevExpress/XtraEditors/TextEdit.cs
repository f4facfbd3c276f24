// Stand-in for DevExpress.XtraEditors.TextEdit: a one-line text editor (a TextBox inside the edit); its text is its edit value.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class TextEdit : BaseEdit {
		readonly Control box;
		bool syncing;
		public TextEdit() {
			box = CreateBox();
			box.Dock = DockStyle.Fill;
			box.TextChanged += (s, e) => { if (!syncing) SetValueFromText(box.Text); };
			box.Click += (s, e) => OnClick(e);
			box.DoubleClick += (s, e) => OnDoubleClick(e);
			Controls.Add(box);
			Size = new Size(100, 20);
		}
		protected virtual Control CreateBox() { return new TextBox(); }
		// The text shown for a value, and the value read from a typed text.
		protected virtual string FormatValue(object value) { return Convert.ToString(value); }
		protected virtual object ParseText(string text) { return text; }
		void SetValueFromText(string text) {
			syncing = true;
			try { base.EditValue = ParseText(text); } finally { syncing = false; }
		}
		protected Control Box { get { return box; } }
		/// <summary>The text box inside the editor.</summary>
		public TextBox MaskBox { get { return box as TextBox; } }
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
		public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
		public override string Text {
			get { return box == null ? base.Text : box.Text; }
			set { EditValue = value; }
		}
		public override object EditValue {
			get { return base.EditValue; }
			set {
				syncing = true;
				try { box.Text = FormatValue(value); } finally { syncing = false; }
				base.EditValue = value;
			}
		}
		protected internal override void OnPropertiesChanged() {
			TextBox textBox = box as TextBox;
			if (textBox != null) {
				textBox.PasswordChar = Properties.PasswordChar;
				textBox.ReadOnly = Properties.ReadOnly;
				textBox.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
				textBox.CharacterCasing = Properties.CharacterCasing;
			}
			if (Properties.Appearance.Options.UseFont && Properties.Appearance.Font != null) box.Font = Properties.Appearance.Font;
			if (Properties.Appearance.Options.UseForeColor) box.ForeColor = Properties.Appearance.ForeColor;
		}
	}
}
