/*
 * A DevExpress user control that pairs a read-only, underlined blue link box with an edit button
 * on its right, and stores an untyped edit value, a lead-company flag and an owning record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using j;

namespace ValroTix.Controls
{
	public class ucLinkToCompanies : XtraUserControl
	{
		private IContainer components;
		private TextEdit txt_Link;
		private SimpleButton Button_Edit;

		public ucLinkToCompanies()
		{
			InitializeComponent();
		}

		public object EditValue { get; set; }

		/// <summary>The companies linked (the edit value), whether only the lead company is, and the record the links belong to.</summary>
		public object SelectedCompanies { get { return EditValue; } }
		public bool IsForLeadCompany { get; set; }
		public object Entity { get; set; }

		void Button_Edit_Click(object sender, EventArgs e)
		{
		}

		void txt_Link_DoubleClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Copies the references in order into a new list, so adding or removing items on either
		/// list leaves the other unchanged; the items are shared, and a null argument throws when
		/// foreach enumerates it.
		/// </summary>
		public List<object> CreateCopyOfList(List<object> cpnList)
		{
			List<object> newList = new List<object>();
			foreach (object cpn in cpnList)
			{
				newList.Add(cpn);
			}

			return newList;
		}

		void ucLinkToCompanies_Load(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The anchors let the text box stretch with the control's width while the button stays
		/// pinned to the right edge.
		/// </summary>
		private void InitializeComponent()
		{
			txt_Link = new TextEdit();
			Button_Edit = new SimpleButton();
			((ISupportInitialize)txt_Link.Properties).BeginInit();
			SuspendLayout();

			txt_Link.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			txt_Link.Cursor = Cursors.Hand;
			txt_Link.Location = new Point(1, 2);
			txt_Link.Name = (string)ResourceLookup.aut(15204);
			txt_Link.Properties.Appearance.Font = new Font((string)ResourceLookup.aut(5230), 8.25f, FontStyle.Underline, GraphicsUnit.Point, (byte)0);
			txt_Link.Properties.Appearance.ForeColor = Color.Blue;
			txt_Link.Properties.Appearance.Options.UseFont = true;
			txt_Link.Properties.Appearance.Options.UseForeColor = true;
			txt_Link.Properties.ReadOnly = true;
			txt_Link.Size = new Size(149, 20);
			txt_Link.TabIndex = 1;
			txt_Link.ToolTip = (string)ResourceLookup.aut(15428);
			txt_Link.DoubleClick += new EventHandler(txt_Link_DoubleClick);

			Button_Edit.Anchor = AnchorStyles.Right;
			Button_Edit.Location = new Point(156, 0);
			Button_Edit.Name = (string)ResourceLookup.aut(15226);
			Button_Edit.Size = new Size(30, 24);
			Button_Edit.TabIndex = 2;
			Button_Edit.Text = (string)ResourceLookup.aut(15248);
			Button_Edit.Click += new EventHandler(Button_Edit_Click);

			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(Button_Edit);
			Controls.Add(txt_Link);
			MaximumSize = new Size(9999, 30);
			MinimumSize = new Size(0, 24);
			Name = (string)ResourceLookup.aut(15546);
			Size = new Size(189, 24);
			Load += new EventHandler(ucLinkToCompanies_Load);
			((ISupportInitialize)txt_Link.Properties).EndInit();
			ResumeLayout(false);
		}
	}
}
