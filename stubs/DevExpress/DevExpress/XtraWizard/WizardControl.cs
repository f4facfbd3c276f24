// Stand-in for DevExpress.XtraWizard.WizardControl: a wizard: a header with the page's title and description, the selected page, and Back, Next (Finish on the last shown page) and Cancel buttons.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace DevExpress.XtraWizard {
	public class WizardControl : Control, ISupportInitialize {
		const int HeaderHeight = 58, FooterHeight = 44;
		readonly Label title = new Label { Name = "title", AutoSize = true, BackColor = Color.White, Location = new Point(14, 10) };
		readonly Label description = new Label { Name = "description", AutoSize = true, BackColor = Color.White, Location = new Point(28, 32) };
		readonly Button back = new Button { Name = "btnBack", Text = "< Back" };
		readonly Button next = new Button { Name = "btnNext", Text = "Next >" };
		readonly Button cancel = new Button { Name = "btnCancel", Text = "Cancel" };
		BaseWizardPage selected;
		public WizardControl() {
			Pages = new WizardPageCollection(this);
			title.Font = new Font(Font, FontStyle.Bold);
			back.Click += (s, e) => Step(-1);
			next.Click += (s, e) => {
				if (Neighbour(1) >= 0) Step(1);
				else FinishClick?.Invoke(this, new CancelEventArgs());
			};
			cancel.Click += (s, e) => {
				if (CancelClick != null) { CancelClick(this, new CancelEventArgs()); return; }
				Form form = FindForm();
				if (form != null) form.Close();
			};
			Controls.AddRange(new Control[] { title, description, back, next, cancel });
		}
		public WizardPageCollection Pages { get; private set; }
		public int SelectedPageIndex {
			get { return Pages.IndexOf(selected); }
			set { if (value >= 0 && value < Pages.Count) Select(Pages[value]); }
		}
		public event WizardPageChangingEventHandler SelectedPageChanging;
		public event WizardPageChangedEventHandler SelectedPageChanged;
		public event CancelEventHandler FinishClick;
		/// <summary>Raised by Cancel; without a handler Cancel closes the form.</summary>
		public event CancelEventHandler CancelClick;
		void Select(BaseWizardPage page) {
			BaseWizardPage prev = selected;
			if (page == prev) return;
			Direction direction = prev == null || Pages.IndexOf(page) > Pages.IndexOf(prev) ? Direction.Forward : Direction.Backward;
			if (prev != null) {
				WizardPageChangingEventArgs changing = new WizardPageChangingEventArgs(prev, page, direction);
				SelectedPageChanging?.Invoke(this, changing);
				if (changing.Cancel) return;
			}
			selected = page;
			ShowSelected();
			if (prev != null) SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prev, page, direction));
		}
		// The index of the nearest shown page before (-1) or after (1) the selected one, or -1.
		int Neighbour(int step) {
			for (int i = SelectedPageIndex + step; i >= 0 && i < Pages.Count; i += step)
				if (Pages[i].Visible) return i;
			return -1;
		}
		void Step(int step) {
			int index = Neighbour(step);
			if (index >= 0) SelectedPageIndex = index;
		}
		void ShowSelected() {
			foreach (BaseWizardPage page in Pages) page.Shown = page == selected;
			UpdatePage();
			PerformLayout();
		}
		// Shows the selected page's title, description and allowed buttons.
		internal void UpdatePage() {
			if (selected == null) return;
			title.Text = selected.Text;
			WizardPage interior = selected as WizardPage;
			description.Text = interior == null ? "" : interior.DescriptionText;
			bool last = Neighbour(1) < 0;
			next.Text = last ? "Finish" : "Next >";
			next.Enabled = last ? selected.AllowFinish : selected.AllowNext;
			back.Enabled = selected.AllowBack && Neighbour(-1) >= 0;
			cancel.Enabled = selected.AllowCancel;
		}
		void SelectFirstShownPage() {
			if (selected != null) return;
			foreach (BaseWizardPage page in Pages)
				if (page.Visible) { selected = page; ShowSelected(); return; }
		}
		protected override void OnLayout(LayoutEventArgs levent) {
			base.OnLayout(levent);
			int y = Height - FooterHeight + 10;
			cancel.SetBounds(Width - 87, y, 75, 23);
			next.SetBounds(Width - 172, y, 75, 23);
			back.SetBounds(Width - 252, y, 75, 23);
			if (selected != null) selected.SetBounds(0, HeaderHeight, Width, Height - HeaderHeight - FooterHeight);
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			e.Graphics.FillRectangle(Brushes.White, 0, 0, Width, HeaderHeight);
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, HeaderHeight - 1, Width, HeaderHeight - 1);
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - FooterHeight, Width, Height - FooterHeight);
		}
		protected override void OnHandleCreated(System.EventArgs e) {
			base.OnHandleCreated(e);
			SelectFirstShownPage();
		}
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { SelectFirstShownPage(); }
	}
}
