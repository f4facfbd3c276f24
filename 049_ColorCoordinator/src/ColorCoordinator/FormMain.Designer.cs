namespace ColorCoordinator
{
	partial class FormMain
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
				this.dataSet1.Tables.Remove(this.dataTable1);
				this.dataTab.Tables.Remove(this.dataTable2);
				this.dataGridView.DataSource = null;
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.bSave = new System.Windows.Forms.Button();
			this.dataGridView = new System.Windows.Forms.DataGridView();
			this.lTask = new System.Windows.Forms.Label();
			this.panelTop = new System.Windows.Forms.Panel();
			this.panelMiddle = new System.Windows.Forms.Panel();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.cbkDeactivatedActivities = new System.Windows.Forms.CheckBox();
			this.bReplaceText = new System.Windows.Forms.Button();
			this.tbReplaceNew = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.dataSet1 = new System.Data.DataSet();
			this.dataTab = new System.Data.DataSet();
			this.bSaveList = new System.Windows.Forms.Button();
			this.dataTable1 = new System.Data.DataTable();
			this.dataTable2 = new System.Data.DataTable();
			this.tbReplaceOld = new System.Windows.Forms.TextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.bColorStriked = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.columnTable1ActivityName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTable1Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTable1AwayOrOrphaned = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTable2Task = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTable2SubTaskId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.panelTop.SuspendLayout();
			this.panelMiddle.SuspendLayout();
			this.panelBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTab)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// bSave
			// 
			this.bSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bSave.Enabled = false;
			this.bSave.Location = new System.Drawing.Point(620, 6);
			this.bSave.Name = "bSave";
			this.bSave.Size = new System.Drawing.Size(75, 23);
			this.bSave.TabIndex = 17;
			this.bSave.Text = "🖬 S&ave";
			this.toolTip1.SetToolTip(this.bSave, "Save team coordination");
			this.bSave.UseVisualStyleBackColor = true;
			this.bSave.Click += new System.EventHandler(this.bSave_Click);
			// 
			// dataGridView
			// 
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.GridColor = System.Drawing.SystemColors.ControlLightLight;
			this.dataGridView.Location = new System.Drawing.Point(0, 93);
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.ReadOnly = true;
			this.dataGridView.RowHeadersVisible = false;
			this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView.Size = new System.Drawing.Size(800, 178);
			this.dataGridView.TabIndex = 0;
			// 
			// lTask
			// 
			this.lTask.AutoSize = true;
			this.lTask.Font = new System.Drawing.Font("GenericSansSerif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lTask.Location = new System.Drawing.Point(3, 3);
			this.lTask.Name = "lTask";
			this.lTask.Size = new System.Drawing.Size(12, 17);
			this.lTask.TabIndex = 0;
			this.lTask.Text = "?";
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.SystemColors.Window;
			this.panelTop.Controls.Add(this.bSaveList);
			this.panelTop.Controls.Add(this.cbkDeactivatedActivities);
			this.panelTop.Controls.Add(this.bSave);
			this.panelTop.Controls.Add(this.bReplaceText);
			this.panelTop.Controls.Add(this.tbReplaceNew);
			this.panelTop.Controls.Add(this.label1);
			this.panelTop.Controls.Add(this.tbReplaceOld);
			this.panelTop.Controls.Add(this.lTask);
			this.panelTop.Controls.Add(this.bColorStriked);
			this.panelTop.Controls.Add(this.pictureBox1);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(800, 31);
			this.panelTop.TabIndex = 0;
			// 
			// panelMiddle
			// 
			this.panelMiddle.AutoScroll = true;
			this.panelMiddle.BackColor = System.Drawing.SystemColors.Window;
			this.panelMiddle.Controls.Add(this.dataGridView);
			this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMiddle.Location = new System.Drawing.Point(0, 31);
			this.panelMiddle.Name = "panelMiddle";
			this.panelMiddle.Size = new System.Drawing.Size(800, 271);
			this.panelMiddle.TabIndex = 0;
			// 
			// panelBottom
			// 
			this.panelBottom.BackColor = System.Drawing.SystemColors.Window;
			this.panelBottom.Controls.Add(this.panelTop);
			this.panelBottom.Controls.Add(this.panelMiddle);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBottom.Location = new System.Drawing.Point(0, 0);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(800, 302);
			this.panelBottom.TabIndex = 0;
			// 
			// cbkDeactivatedActivities
			// 
			this.cbkDeactivatedActivities.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cbkDeactivatedActivities.AutoSize = true;
			this.cbkDeactivatedActivities.Location = new System.Drawing.Point(501, 9);
			this.cbkDeactivatedActivities.Name = "cbkDeactivatedActivities";
			this.cbkDeactivatedActivities.Size = new System.Drawing.Size(113, 18);
			this.cbkDeactivatedActivities.TabIndex = 16;
			this.cbkDeactivatedActivities.Text = "Show full tasks";
			this.toolTip1.SetToolTip(this.cbkDeactivatedActivities, "Use this only if a task was deactivated or transferred away. (Slow)");
			this.cbkDeactivatedActivities.UseVisualStyleBackColor = true;
			this.cbkDeactivatedActivities.CheckedChanged += new System.EventHandler(this.cbkDeactivatedActivities_CheckedChanged);
			// 
			// bReplaceText
			// 
			this.bReplaceText.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bReplaceText.Image = ((System.Drawing.Image)(resources.GetObject("bReplaceText.Image")));
			this.bReplaceText.Location = new System.Drawing.Point(323, 6);
			this.bReplaceText.Name = "bReplaceText";
			this.bReplaceText.Size = new System.Drawing.Size(23, 23);
			this.bReplaceText.TabIndex = 10;
			this.toolTip1.SetToolTip(this.bReplaceText, "Replace Text 💉\r\nReplace source text with new.\r\n(Case-insensitive.)\r\nOld text is " +
					"just a string.");
			this.bReplaceText.UseVisualStyleBackColor = true;
			this.bReplaceText.Click += new System.EventHandler(this.bReplaceText_Click);
			// 
			// tbReplaceNew
			// 
			this.tbReplaceNew.Location = new System.Drawing.Point(352, 7);
			this.tbReplaceNew.Name = "tbReplaceNew";
			this.tbReplaceNew.Size = new System.Drawing.Size(100, 21);
			this.tbReplaceNew.TabIndex = 2;
			this.tbReplaceNew.Text = "+";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(231, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 14);
			this.label1.TabIndex = 1;
			this.label1.Text = "Replace";
			// 
			// dataSet1
			// 
			this.dataSet1.DataSetName = "dataSetActivity";
			this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
			this.dataTable1});
			// 
			// dataTab
			// 
			this.dataTab.DataSetName = "dataSetTable";
			this.dataTab.Tables.AddRange(new System.Data.DataTable[] {
			this.dataTable2});
			// 
			// bSaveList
			// 
			this.bSaveList.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bSaveList.Enabled = false;
			this.bSaveList.Location = new System.Drawing.Point(620, 6);
			this.bSaveList.Name = "bSaveList";
			this.bSaveList.Size = new System.Drawing.Size(75, 23);
			this.bSaveList.TabIndex = 17;
			this.bSaveList.Text = "📄 Save &List";
			this.toolTip1.SetToolTip(this.bSaveList, "Save shown coordination");
			this.bSaveList.UseVisualStyleBackColor = true;
			this.bSaveList.Click += new System.EventHandler(this.bSaveList_Click);
			// 
			// dataTable1
			// 
			this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn1,
			this.dataColumn2,
			this.dataColumn3});
			this.dataTable1.TableName = "Activity";
			// 
			// dataTable2
			// 
			this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn4,
			this.dataColumn5});
			this.dataTable2.TableName = "Data";
			// 
			// tbReplaceOld
			// 
			this.tbReplaceOld.Location = new System.Drawing.Point(285, 7);
			this.tbReplaceOld.Name = "tbReplaceOld";
			this.tbReplaceOld.Size = new System.Drawing.Size(35, 21);
			this.tbReplaceOld.TabIndex = 0;
			this.tbReplaceOld.Text = "-";
			// 
			// bColorStriked
			// 
			this.bColorStriked.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bColorStriked.Image = ((System.Drawing.Image)(resources.GetObject("bColorStriked.Image")));
			this.bColorStriked.Location = new System.Drawing.Point(458, 6);
			this.bColorStriked.Name = "bColorStriked";
			this.bColorStriked.Size = new System.Drawing.Size(23, 23);
			this.bColorStriked.TabIndex = 18;
			this.toolTip1.SetToolTip(this.bColorStriked, "Color Striked 🎨\r\nColor task-text that still shows the previous activity.");
			this.bColorStriked.UseVisualStyleBackColor = true;
			this.bColorStriked.Click += new System.EventHandler(this.bColorStriked_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = global::ColorCoordinator.Properties.Resources.kgilogo;
			this.pictureBox1.Location = new System.Drawing.Point(738, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabIndex = 17;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.DoubleClick += new System.EventHandler(this.fUnknown_DblClick);
			// 
			// columnTable1ActivityName
			// 
			this.columnTable1ActivityName.DataPropertyName = "ActivityName";
			this.columnTable1ActivityName.HeaderText = "Activity";
			this.columnTable1ActivityName.MinimumWidth = 200;
			this.columnTable1ActivityName.Name = "columnTable1ActivityName";
			this.columnTable1ActivityName.ReadOnly = true;
			this.columnTable1ActivityName.Width = 200;
			// 
			// columnTable1Id
			// 
			this.columnTable1Id.DataPropertyName = "Id";
			this.columnTable1Id.HeaderText = "Id";
			this.columnTable1Id.MinimumWidth = 320;
			this.columnTable1Id.Name = "columnTable1Id";
			this.columnTable1Id.ReadOnly = true;
			this.columnTable1Id.Width = 320;
			// 
			// columnTable1AwayOrOrphaned
			// 
			this.columnTable1AwayOrOrphaned.DataPropertyName = "AwayOrOrphaned";
			this.columnTable1AwayOrOrphaned.HeaderText = "AoO";
			this.columnTable1AwayOrOrphaned.Name = "columnTable1AwayOrOrphaned";
			this.columnTable1AwayOrOrphaned.ReadOnly = true;
			this.columnTable1AwayOrOrphaned.Width = 35;
			// 
			// columnTable2Task
			// 
			this.columnTable2Task.DataPropertyName = "Task";
			this.columnTable2Task.HeaderText = "Task";
			this.columnTable2Task.MinimumWidth = 550;
			this.columnTable2Task.Name = "columnTable2Task";
			this.columnTable2Task.ReadOnly = true;
			this.columnTable2Task.Width = 550;
			// 
			// columnTable2SubTaskId
			// 
			this.columnTable2SubTaskId.DataPropertyName = "SubTaskId";
			this.columnTable2SubTaskId.HeaderText = "SubId";
			this.columnTable2SubTaskId.MaxInputLength = 2;
			this.columnTable2SubTaskId.MinimumWidth = 35;
			this.columnTable2SubTaskId.Name = "columnTable2SubTaskId";
			this.columnTable2SubTaskId.ReadOnly = true;
			this.columnTable2SubTaskId.Width = 35;
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 302);
			this.Controls.Add(this.panelBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EVTAVIK Colors";
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.panelTop.ResumeLayout(false);
			this.panelTop.PerformLayout();
			this.panelMiddle.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTab)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button bSave;
		private System.Windows.Forms.Label lTask;
		private System.Windows.Forms.DataGridView dataGridView;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelMiddle;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Button bReplaceText;
		private System.Windows.Forms.TextBox tbReplaceNew;
		private System.Windows.Forms.TextBox tbReplaceOld;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox cbkDeactivatedActivities;

		private System.Data.DataColumn dataColumn1 = new System.Data.DataColumn("Id", typeof(System.Guid));
		private System.Data.DataColumn dataColumn2 = new System.Data.DataColumn("ActivityName", typeof(string));
		private System.Data.DataColumn dataColumn3 = new System.Data.DataColumn("AwayOrOrphaned", typeof(bool));
		private System.Data.DataColumn dataColumn4 = new System.Data.DataColumn("Task", typeof(string));
		private System.Data.DataColumn dataColumn5 = new System.Data.DataColumn("SubTaskId", typeof(int));
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTable1ActivityName;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTable1Id;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTable1AwayOrOrphaned;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTable2Task;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTable2SubTaskId;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Data.DataTable dataTable1;
		private System.Data.DataTable dataTable2;
		private System.Windows.Forms.Button bSaveList;
		private System.Windows.Forms.Button bColorStriked;

		private System.Data.DataSet dataSet1;
		private System.Data.DataSet dataTab;
	}
}
