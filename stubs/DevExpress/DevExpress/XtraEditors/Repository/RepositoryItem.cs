// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItem: an editor's settings; changes reach the editor after EndInit, or at once outside BeginInit/EndInit.
using System.ComponentModel;
using DevExpress.Utils;
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItem : Component, ISupportInitialize {
		int initCount;
		bool readOnly;
		public RepositoryItem() {
			Appearance = new AppearanceObject();
			DisplayFormat = new FormatInfo();
			EditFormat = new FormatInfo();
		}
		public string Name { get; set; }
		public FormatInfo DisplayFormat { get; private set; }
		public FormatInfo EditFormat { get; private set; }
		public DefaultBoolean AllowNullInput { get; set; }
		public bool AutoHeight { get; set; } = true;
		public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
		internal BaseEdit OwnerEdit { get; set; }
		public AppearanceObject Appearance { get; private set; }
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnPropertiesChanged(); } }
		protected void OnPropertiesChanged() {
			if (initCount == 0 && OwnerEdit != null) OwnerEdit.OnPropertiesChanged();
		}
		public virtual void BeginInit() { initCount++; }
		public virtual void EndInit() {
			if (initCount > 0) initCount--;
			OnPropertiesChanged();
		}
	}
}
