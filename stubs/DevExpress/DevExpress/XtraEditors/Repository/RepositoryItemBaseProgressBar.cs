// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemBaseProgressBar: a progress bar's colours, style and whether it shows its percentage.
using System.Drawing;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemBaseProgressBar : RepositoryItem {
		Color startColor = SystemColors.Highlight, endColor = SystemColors.Highlight;
		bool showTitle;
		ProgressViewStyle progressViewStyle;
		public Color StartColor { get { return startColor; } set { startColor = value; OnPropertiesChanged(); } }
		public Color EndColor { get { return endColor; } set { endColor = value; OnPropertiesChanged(); } }
		public bool ShowTitle { get { return showTitle; } set { showTitle = value; OnPropertiesChanged(); } }
		public ProgressViewStyle ProgressViewStyle { get { return progressViewStyle; } set { progressViewStyle = value; OnPropertiesChanged(); } }
	}
}
