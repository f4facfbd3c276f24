namespace ValroTix.Controls
{
    partial class ValroTixCustomTableGridView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValroTixCustomTableGridView));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            this.secondaryGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.mainGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnNewFromTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.btnAdd = new DevExpress.XtraBars.BarButtonItem();
            this.btnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.btnAssign = new DevExpress.XtraBars.BarButtonItem();
            this.btnCustomizeColumns = new DevExpress.XtraBars.BarButtonItem();
            this.groupToggleItem = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.filterToggleItem = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.toggleSummaryItem = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.confirmDeleteItem = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.barButtonItem13 = new DevExpress.XtraBars.BarButtonItem();
            this.btnExport = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportToCSV = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItem2 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barBottom = new DevExpress.XtraBars.Bar();
            this.filterStatusItem = new DevExpress.XtraBars.BarStaticItem();
            this.recordCountItem = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.btnColumnChooser = new DevExpress.XtraBars.BarButtonItem();
            this.barDockersList = new DevExpress.XtraBars.BarToolbarsListItem();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barEditItem6 = new DevExpress.XtraBars.BarEditItem();
            this.cbFieldNames = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.barButtonItem11 = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.btnReassignContacts = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem16 = new DevExpress.XtraBars.BarButtonItem();
            this.btnReassign = new DevExpress.XtraBars.BarSubItem();
            this.btnReassignCompanies = new DevExpress.XtraBars.BarButtonItem();
            this.btnReassignGroups = new DevExpress.XtraBars.BarButtonItem();
            this.btnReassignOpps = new DevExpress.XtraBars.BarButtonItem();
            this.btnEdit = new DevExpress.XtraBars.BarSubItem();
            this.btnDuplicate = new DevExpress.XtraBars.BarButtonItem();
            this.btnReplaceField = new DevExpress.XtraBars.BarButtonItem();
            this.btnCopyField = new DevExpress.XtraBars.BarButtonItem();
            this.btnSetDefaultValue = new DevExpress.XtraBars.BarButtonItem();
            this.btnAppentField = new DevExpress.XtraBars.BarButtonItem();
            this.contextSubItem = new DevExpress.XtraBars.BarSubItem();
            this.btnMergeToEmail = new DevExpress.XtraBars.BarButtonItem();
            this.btnMergeToWord = new DevExpress.XtraBars.BarButtonItem();
            this.btnGoTo = new DevExpress.XtraBars.BarSubItem();
            this.btnGoToContact = new DevExpress.XtraBars.BarButtonItem();
            this.btnGoToCompanies = new DevExpress.XtraBars.BarButtonItem();
            this.btnGoToGroups = new DevExpress.XtraBars.BarButtonItem();
            this.btnGoToOpps = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem4 = new DevExpress.XtraBars.BarStaticItem();
            this.btnCopyToLinkedRecords = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem20 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem21 = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnCustomizeColumns2 = new DevExpress.XtraBars.BarButtonItem();
            this.splashManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(ValroTix.Controls.Controls.WaitForm1), true, true, typeof(System.Windows.Forms.UserControl), true);
            this.btnReports = new DevExpress.XtraBars.BarSubItem();
            this.btnRetentionReport = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.secondaryGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFieldNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // secondaryGridView
            // 
            this.secondaryGridView.GridControl = this.gridControl;
            this.secondaryGridView.Name = "gridView2";
            this.secondaryGridView.OptionsBehavior.Editable = false;
            this.secondaryGridView.OptionsSelection.MultiSelect = true;
            this.secondaryGridView.OptionsView.ShowGroupPanel = false;
            this.secondaryGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.secondaryGridView.DoubleClick += new System.EventHandler(this.gridView2_DoubleClick);
            // 
            // gridControl
            // 
            this.gridControl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.secondaryGridView;
            gridLevelNode1.RelationName = "Relations";
            this.gridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl.Location = new System.Drawing.Point(0, 50);
            this.gridControl.MainView = this.mainGridView;
            this.gridControl.Name = "gridControl1";
            this.gridControl.Size = new System.Drawing.Size(1049, 176);
            this.gridControl.TabIndex = 7;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mainGridView,
            this.secondaryGridView});
            this.gridControl.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseDown);
            this.gridControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseMove);
            // 
            // mainGridView
            // 
            this.mainGridView.GridControl = this.gridControl;
            this.mainGridView.Name = "gridView1";
            this.mainGridView.OptionsBehavior.AutoPopulateColumns = false;
            this.mainGridView.OptionsBehavior.Editable = false;
            this.mainGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.mainGridView.OptionsFilter.ColumnFilterPopupMode = DevExpress.XtraGrid.Columns.ColumnFilterPopupMode.Classic;
            this.mainGridView.OptionsFilter.DefaultFilterEditorView = DevExpress.XtraEditors.FilterEditorViewMode.VisualAndText;
            this.mainGridView.OptionsFilter.UseNewCustomFilterDialog = true;
            this.mainGridView.OptionsLayout.StoreAllOptions = true;
            this.mainGridView.OptionsMenu.ShowConditionalFormattingItem = true;
            this.mainGridView.OptionsPrint.AutoWidth = false;
            this.mainGridView.OptionsPrint.PrintHorzLines = false;
            this.mainGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.mainGridView.OptionsSelection.MultiSelect = true;
            this.mainGridView.OptionsView.ColumnAutoWidth = false;
            this.mainGridView.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office;
            this.mainGridView.OptionsView.RowAutoHeight = true;
            this.mainGridView.OptionsView.ShowGroupPanel = false;
            this.mainGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            this.mainGridView.OptionsView.ShowIndicator = false;
            this.mainGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            this.mainGridView.MasterRowEmpty += new DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventHandler(this.gridView1_MasterRowEmpty);
            this.mainGridView.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.gridView1_MasterRowGetChildList);
            this.mainGridView.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.gridView1_MasterRowGetRelationName);
            this.mainGridView.MasterRowGetRelationCount += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventHandler(this.gridView1_MasterRowGetRelationCount);
            this.mainGridView.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gridView1_ColumnWidthChanged);
            this.mainGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.mainGridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.gridView1_InvalidRowException);
            this.mainGridView.ColumnFilterChanged += new System.EventHandler(this.gridView1_ColumnFilterChanged);
            this.mainGridView.ShowFilterPopupDate += new DevExpress.XtraGrid.Views.Grid.FilterPopupDateEventHandler(this.gridView1_ShowFilterPopupDate);
            this.mainGridView.CustomFilterDialog += new DevExpress.XtraGrid.Views.Grid.CustomFilterDialogEventHandler(this.gridView1_CustomFilterDialog);
            this.mainGridView.FilterEditorCreated += new DevExpress.XtraGrid.Views.Base.FilterControlEventHandler(this.gridView1_FilterEditorCreated);
            this.mainGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView1_CustomUnboundColumnData);
            this.mainGridView.FocusedRowLoaded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.gridView1_FocusedRowLoaded);
            this.mainGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView1_CustomColumnDisplayText);
            this.mainGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
            this.mainGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseUp);
            this.mainGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseMove);
            this.mainGridView.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            this.mainGridView.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.gridView1_InvalidValueException);
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.barBottom});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem2,
            this.btnAdd,
            this.btnDelete,
            this.btnColumnChooser,
            this.barDockersList,
            this.barEditItem1,
            this.filterStatusItem,
            this.barStaticItem1,
            this.barEditItem6,
            this.btnCustomizeColumns,
            this.barButtonItem11,
            this.groupToggleItem,
            this.barButtonItem6,
            this.btnNewFromTemplate,
            this.barStaticItem2,
            this.barButtonItem3,
            this.filterToggleItem,
            this.btnExport,
            this.barButtonItem4,
            this.barButtonItem5,
            this.barButtonItem8,
            this.btnExportToCSV,
            this.btnPrint,
            this.barButtonItem9,
            this.barStaticItem3,
            this.btnReassignContacts,
            this.barButtonItem16,
            this.btnReassign,
            this.btnReassignCompanies,
            this.btnReassignGroups,
            this.btnReassignOpps,
            this.toggleSummaryItem,
            this.btnEdit,
            this.btnReplaceField,
            this.contextSubItem,
            this.btnMergeToWord,
            this.btnMergeToEmail,
            this.btnGoTo,
            this.barStaticItem4,
            this.btnGoToContact,
            this.btnGoToCompanies,
            this.btnGoToGroups,
            this.btnGoToOpps,
            this.btnDuplicate,
            this.btnCopyField,
            this.btnSetDefaultValue,
            this.btnAppentField,
            this.recordCountItem,
            this.barEditItem2,
            this.btnCopyToLinkedRecords,
            this.barButtonItem20,
            this.confirmDeleteItem,
            this.btnAssign,
            this.barButtonItem21,
            this.barButtonItem13,
            this.btnReports,
            this.btnRetentionReport});
            this.barManager.MainMenu = this.bar1;
            this.barManager.MaxItemId = 65;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.cbFieldNames,
            this.repositoryItemComboBox2});
            this.barManager.StatusBar = this.barBottom;
            // 
            // bar1
            // 
            this.bar1.BarName = "Main menu";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewFromTemplate),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption | DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnAdd, "Add", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDelete, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnAssign, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnCustomizeColumns, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.groupToggleItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterToggleItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.toggleSummaryItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.confirmDeleteItem),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnReports, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonItem13, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExport, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnPrint, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle | DevExpress.XtraBars.BarLinkUserDefines.Width, this.barEditItem2, "", false, true, true, 200, null, DevExpress.XtraBars.BarItemPaintStyle.Caption)});
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Main menu";
            // 
            // btnNewFromTemplate
            // 
            this.btnNewFromTemplate.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnNewFromTemplate.Caption = "Template";
            this.btnNewFromTemplate.Id = 17;
            this.btnNewFromTemplate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewFromTemplate.ImageOptions.Image")));
            this.btnNewFromTemplate.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnNewFromTemplate.ImageOptions.LargeImage")));
            this.btnNewFromTemplate.Name = "btnNewFromTemplate";
            toolTipTitleItem1.Text = "New from Template(s)";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "To create a new record with pre-set data, assign a Template from the [Templates] folder in the Table Explorer to this child table. As such, after you insert a record and save it, the values in the record will be pre-populated with the same values from the template.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.btnNewFromTemplate.SuperTip = superToolTip1;
            this.btnNewFromTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem7_ItemClick);
            // 
            // btnAdd
            // 
            this.btnAdd.Caption = "Add Record";
            this.btnAdd.Id = 4;
            this.btnAdd.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.ImageOptions.Image")));
            this.btnAdd.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAdd.ImageOptions.LargeImage")));
            this.btnAdd.Name = "btnAdd";
            toolTipTitleItem2.Text = "Add";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Adds a new record to this table.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.btnAdd.SuperTip = superToolTip2;
            this.btnAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Caption = "Delete";
            this.btnDelete.Id = 5;
            this.btnDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.ImageOptions.Image")));
            this.btnDelete.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.ImageOptions.LargeImage")));
            this.btnDelete.Name = "btnDelete";
            toolTipTitleItem3.Text = "Delete";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Deletes the records selected in the grid.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.btnDelete.SuperTip = superToolTip3;
            this.btnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelete_Click);
            // 
            // btnAssign
            // 
            this.btnAssign.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnAssign.Caption = "Copy to Selected Company Names";
            this.btnAssign.Id = 57;
            this.btnAssign.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAssign.ImageOptions.Image")));
            this.btnAssign.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAssign.ImageOptions.LargeImage")));
            this.btnAssign.Name = "btnAssign";
            toolTipTitleItem4.Text = "Copy to Selected Company Names";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Copy to Selected Company Names";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.btnAssign.SuperTip = superToolTip4;
            this.btnAssign.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAssign_ItemClick);
            // 
            // btnCustomizeColumns
            // 
            this.btnCustomizeColumns.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnCustomizeColumns.Border = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnCustomizeColumns.Caption = "Field Names";
            this.btnCustomizeColumns.Id = 12;
            this.btnCustomizeColumns.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCustomizeColumns.ImageOptions.Image")));
            this.btnCustomizeColumns.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCustomizeColumns.ImageOptions.LargeImage")));
            this.btnCustomizeColumns.Name = "btnCustomizeColumns";
            this.btnCustomizeColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCustomizeColumns_Click);
            // 
            // groupToggleItem
            // 
            this.groupToggleItem.Caption = "Group";
            this.groupToggleItem.Id = 14;
            this.groupToggleItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("groupToggleItem.ImageOptions.Image")));
            this.groupToggleItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("groupToggleItem.ImageOptions.LargeImage")));
            this.groupToggleItem.Name = "groupToggleItem";
            toolTipTitleItem5.Text = "Group";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Shows or hides the group panel of the grid.";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.groupToggleItem.SuperTip = superToolTip5;
            this.groupToggleItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.ckbGroupToggle_CheckedChanged);
            // 
            // filterToggleItem
            // 
            this.filterToggleItem.Caption = "Filter";
            this.filterToggleItem.Id = 20;
            this.filterToggleItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("filterToggleItem.ImageOptions.Image")));
            this.filterToggleItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("filterToggleItem.ImageOptions.LargeImage")));
            this.filterToggleItem.Name = "filterToggleItem";
            toolTipTitleItem6.Text = "Filter Row";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "Shows or hides the auto filter row of the grid.";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.filterToggleItem.SuperTip = superToolTip6;
            this.filterToggleItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.ckbFilterToggle_CheckedChanged);
            // 
            // toggleSummaryItem
            // 
            this.toggleSummaryItem.Caption = "Summary";
            this.toggleSummaryItem.Id = 36;
            this.toggleSummaryItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("toggleSummaryItem.ImageOptions.Image")));
            this.toggleSummaryItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("toggleSummaryItem.ImageOptions.LargeImage")));
            this.toggleSummaryItem.Name = "toggleSummaryItem";
            this.toggleSummaryItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.ckbToggleSummary_CheckedChanged);
            // 
            // confirmDeleteItem
            // 
            this.confirmDeleteItem.Caption = "Child Table";
            this.confirmDeleteItem.Id = 56;
            this.confirmDeleteItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("confirmDeleteItem.ImageOptions.Image")));
            this.confirmDeleteItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("confirmDeleteItem.ImageOptions.LargeImage")));
            this.confirmDeleteItem.Name = "confirmDeleteItem";
            this.confirmDeleteItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.confirmDeleteItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.toggleChildTable_CheckedChanged);
            this.confirmDeleteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toggleChildTable_ItemClick);
            // 
            // barButtonItem13
            // 
            this.barButtonItem13.Caption = "Refresh";
            this.barButtonItem13.Id = 61;
            this.barButtonItem13.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem13.ImageOptions.Image")));
            this.barButtonItem13.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem13.ImageOptions.LargeImage")));
            this.barButtonItem13.Name = "barButtonItem13";
            this.barButtonItem13.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem13_ItemClick);
            // 
            // btnExport
            // 
            this.btnExport.Caption = "Export";
            this.btnExport.Id = 21;
            this.btnExport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.ImageOptions.Image")));
            this.btnExport.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnExport.ImageOptions.LargeImage")));
            this.btnExport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem6),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExportToCSV, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.btnExport.Name = "btnExport";
            toolTipTitleItem7.Text = "Export";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "Exports the records shown in the grid.";
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipItem7);
            this.btnExport.SuperTip = superToolTip7;
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "Excel";
            this.barButtonItem6.Id = 16;
            this.barButtonItem6.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem6.ImageOptions.Image")));
            this.barButtonItem6.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem6.ImageOptions.LargeImage")));
            this.barButtonItem6.Name = "barButtonItem6";
            toolTipTitleItem8.Text = "Export to Excel";
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = "Exports the records shown in the grid to an Excel file.";
            superToolTip8.Items.Add(toolTipTitleItem8);
            superToolTip8.Items.Add(toolTipItem8);
            this.barButtonItem6.SuperTip = superToolTip8;
            this.barButtonItem6.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem6_ItemClick);
            // 
            // btnExportToCSV
            // 
            this.btnExportToCSV.Caption = "CSV";
            this.btnExportToCSV.Id = 25;
            this.btnExportToCSV.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnExportToCSV.ImageOptions.Image")));
            this.btnExportToCSV.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnExportToCSV.ImageOptions.LargeImage")));
            this.btnExportToCSV.Name = "btnExportToCSV";
            toolTipTitleItem10.Text = "Export to CSV";
            toolTipItem10.LeftIndent = 6;
            toolTipItem10.Text = "Exports the records shown in the grid to a CSV file.";
            superToolTip10.Items.Add(toolTipTitleItem10);
            superToolTip10.Items.Add(toolTipItem10);
            this.btnExportToCSV.SuperTip = superToolTip10;
            this.btnExportToCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportToCSV_ItemClick);
            // 
            // btnPrint
            // 
            this.btnPrint.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnPrint.Caption = "Print";
            this.btnPrint.Id = 27;
            this.btnPrint.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.ImageOptions.Image")));
            this.btnPrint.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnPrint.ImageOptions.LargeImage")));
            this.btnPrint.Name = "btnPrint";
            toolTipTitleItem9.Text = "Print";
            toolTipItem9.LeftIndent = 6;
            toolTipItem9.Text = "Prints the records shown in the grid.";
            superToolTip9.Items.Add(toolTipTitleItem9);
            superToolTip9.Items.Add(toolTipItem9);
            this.btnPrint.SuperTip = superToolTip9;
            this.btnPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrint_ItemClick);
            // 
            // barEditItem2
            // 
            this.barEditItem2.Caption = "View";
            this.barEditItem2.Edit = this.repositoryItemComboBox2;
            this.barEditItem2.Id = 53;
            this.barEditItem2.Name = "barEditItem2";
            this.barEditItem2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // repositoryItemComboBox2
            // 
            this.repositoryItemComboBox2.AutoHeight = false;
            this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            // 
            // barBottom
            // 
            this.barBottom.BarName = "Status bar";
            this.barBottom.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barBottom.DockCol = 0;
            this.barBottom.DockRow = 0;
            this.barBottom.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barBottom.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.filterStatusItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.recordCountItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.barBottom.OptionsBar.AllowQuickCustomization = false;
            this.barBottom.OptionsBar.DrawDragBorder = false;
            this.barBottom.OptionsBar.UseWholeRow = true;
            this.barBottom.Text = "Status bar";
            // 
            // filterStatusItem
            // 
            this.filterStatusItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.filterStatusItem.Caption = "No filter";
            this.filterStatusItem.Id = 9;
            this.filterStatusItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("filterStatusItem.ImageOptions.Image")));
            this.filterStatusItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("filterStatusItem.ImageOptions.LargeImage")));
            this.filterStatusItem.Name = "filterStatusItem";
            this.filterStatusItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // recordCountItem
            // 
            this.recordCountItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.recordCountItem.Caption = "Records";
            this.recordCountItem.Id = 52;
            this.recordCountItem.Name = "recordCountItem";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(1049, 50);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 226);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(1049, 27);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 50);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 176);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1049, 50);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 176);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Id = 2;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Id = 3;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // btnColumnChooser
            // 
            this.btnColumnChooser.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnColumnChooser.Caption = "Field Names";
            this.btnColumnChooser.Id = 6;
            this.btnColumnChooser.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnColumnChooser.ImageOptions.Image")));
            this.btnColumnChooser.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnColumnChooser.ImageOptions.LargeImage")));
            this.btnColumnChooser.Name = "btnColumnChooser";
            this.btnColumnChooser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCustomizeColumns_Click);
            // 
            // barDockersList
            // 
            this.barDockersList.Caption = "barDockersList";
            this.barDockersList.Id = 7;
            this.barDockersList.Name = "barDockersList";
            // 
            // barEditItem1
            // 
            this.barEditItem1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barEditItem1.Caption = "Field Names";
            this.barEditItem1.Edit = this.repositoryItemComboBox1;
            this.barEditItem1.Id = 8;
            this.barEditItem1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barEditItem1.ImageOptions.Image")));
            this.barEditItem1.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barEditItem1.ImageOptions.LargeImage")));
            this.barEditItem1.Name = "barEditItem1";
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemComboBox1.Sorted = true;
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "barStaticItem1";
            this.barStaticItem1.Id = 10;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // barEditItem6
            // 
            this.barEditItem6.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barEditItem6.Caption = "Field Names";
            this.barEditItem6.Edit = this.cbFieldNames;
            this.barEditItem6.Id = 11;
            this.barEditItem6.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barEditItem6.ImageOptions.Image")));
            this.barEditItem6.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barEditItem6.ImageOptions.LargeImage")));
            this.barEditItem6.Name = "barEditItem6";
            this.barEditItem6.EditValueChanged += new System.EventHandler(this.cbFieldNames_EditValueChanged);
            // 
            // cbFieldNames
            // 
            this.cbFieldNames.AutoHeight = false;
            this.cbFieldNames.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbFieldNames.Name = "cbFieldNames";
            // 
            // barButtonItem11
            // 
            this.barButtonItem11.Id = 15;
            this.barButtonItem11.Name = "barButtonItem11";
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Caption = "Status";
            this.barStaticItem2.Id = 18;
            this.barStaticItem2.Name = "barStaticItem2";
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "Button";
            this.barButtonItem3.Id = 19;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "barButtonItem4";
            this.barButtonItem4.Id = 22;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "Item";
            this.barButtonItem5.Id = 23;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // barButtonItem8
            // 
            this.barButtonItem8.Id = 26;
            this.barButtonItem8.Name = "barButtonItem8";
            // 
            // barButtonItem9
            // 
            this.barButtonItem9.Caption = "Button";
            this.barButtonItem9.Id = 28;
            this.barButtonItem9.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem9.ImageOptions.Image")));
            this.barButtonItem9.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem9.ImageOptions.LargeImage")));
            this.barButtonItem9.Name = "barButtonItem9";
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Caption = "Status";
            this.barStaticItem3.Id = 29;
            this.barStaticItem3.Name = "barStaticItem3";
            // 
            // btnReassignContacts
            // 
            this.btnReassignContacts.Caption = "Contacts";
            this.btnReassignContacts.Id = 30;
            this.btnReassignContacts.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnReassignContacts.ImageOptions.Image")));
            this.btnReassignContacts.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnReassignContacts.ImageOptions.LargeImage")));
            this.btnReassignContacts.Name = "btnReassignContacts";
            this.btnReassignContacts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReassignRecords_ItemClick);
            // 
            // barButtonItem16
            // 
            this.barButtonItem16.Caption = "barButtonItem16";
            this.barButtonItem16.Id = 31;
            this.barButtonItem16.Name = "barButtonItem16";
            // 
            // btnReassign
            // 
            this.btnReassign.Caption = "Re-Assign";
            this.btnReassign.Id = 32;
            this.btnReassign.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnReassign.ImageOptions.Image")));
            this.btnReassign.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnReassign.ImageOptions.LargeImage")));
            this.btnReassign.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnReassignContacts, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnReassignCompanies, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReassignGroups),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReassignOpps)});
            this.btnReassign.Name = "btnReassign";
            // 
            // btnReassignCompanies
            // 
            this.btnReassignCompanies.Caption = "Companies";
            this.btnReassignCompanies.Id = 33;
            this.btnReassignCompanies.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnReassignCompanies.ImageOptions.Image")));
            this.btnReassignCompanies.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnReassignCompanies.ImageOptions.LargeImage")));
            this.btnReassignCompanies.Name = "btnReassignCompanies";
            this.btnReassignCompanies.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReassignCompanies_ItemClick);
            // 
            // btnReassignGroups
            // 
            this.btnReassignGroups.Caption = "Groups";
            this.btnReassignGroups.Id = 34;
            this.btnReassignGroups.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnReassignGroups.ImageOptions.Image")));
            this.btnReassignGroups.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnReassignGroups.ImageOptions.LargeImage")));
            this.btnReassignGroups.Name = "btnReassignGroups";
            this.btnReassignGroups.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReassignGroups_ItemClick);
            // 
            // btnReassignOpps
            // 
            this.btnReassignOpps.Caption = "Opportunities";
            this.btnReassignOpps.Id = 35;
            this.btnReassignOpps.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnReassignOpps.ImageOptions.Image")));
            this.btnReassignOpps.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnReassignOpps.ImageOptions.LargeImage")));
            this.btnReassignOpps.Name = "btnReassignOpps";
            this.btnReassignOpps.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReassignOpps_ItemClick);
            // 
            // btnEdit
            // 
            this.btnEdit.Caption = "Edit";
            this.btnEdit.Id = 37;
            this.btnEdit.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.ImageOptions.Image")));
            this.btnEdit.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnEdit.ImageOptions.LargeImage")));
            this.btnEdit.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDuplicate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReplaceField, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCopyField),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSetDefaultValue),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAppentField)});
            this.btnEdit.Name = "btnEdit";
            // 
            // btnDuplicate
            // 
            this.btnDuplicate.Caption = "Duplicate";
            this.btnDuplicate.Id = 48;
            this.btnDuplicate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDuplicate.ImageOptions.Image")));
            this.btnDuplicate.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDuplicate.ImageOptions.LargeImage")));
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDuplicate_Click);
            // 
            // btnReplaceField
            // 
            this.btnReplaceField.Caption = "Find and Replace Field Value(s)";
            this.btnReplaceField.Id = 38;
            this.btnReplaceField.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnReplaceField.ImageOptions.Image")));
            this.btnReplaceField.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnReplaceField.ImageOptions.LargeImage")));
            this.btnReplaceField.Name = "btnReplaceField";
            this.btnReplaceField.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReplaceField_ItemClick);
            // 
            // btnCopyField
            // 
            this.btnCopyField.Caption = "Copy Field Value";
            this.btnCopyField.Id = 49;
            this.btnCopyField.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyField.ImageOptions.Image")));
            this.btnCopyField.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCopyField.ImageOptions.LargeImage")));
            this.btnCopyField.Name = "btnCopyField";
            this.btnCopyField.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCopyField_ItemClick);
            // 
            // btnSetDefaultValue
            // 
            this.btnSetDefaultValue.Caption = "Set Default Value";
            this.btnSetDefaultValue.Id = 50;
            this.btnSetDefaultValue.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSetDefaultValue.ImageOptions.Image")));
            this.btnSetDefaultValue.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSetDefaultValue.ImageOptions.LargeImage")));
            this.btnSetDefaultValue.Name = "btnSetDefaultValue";
            this.btnSetDefaultValue.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem19_ItemClick);
            // 
            // btnAppentField
            // 
            this.btnAppentField.Caption = "Append Field";
            this.btnAppentField.Id = 51;
            this.btnAppentField.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAppentField.ImageOptions.Image")));
            this.btnAppentField.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAppentField.ImageOptions.LargeImage")));
            this.btnAppentField.Name = "btnAppentField";
            this.btnAppentField.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAppentField_ItemClick);
            // 
            // contextSubItem
            // 
            this.contextSubItem.Caption = "Mail Merge";
            this.contextSubItem.Id = 39;
            this.contextSubItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("contextSubItem.ImageOptions.Image")));
            this.contextSubItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("contextSubItem.ImageOptions.LargeImage")));
            this.contextSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMergeToEmail),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMergeToWord)});
            this.contextSubItem.Name = "contextSubItem";
            // 
            // btnMergeToEmail
            // 
            this.btnMergeToEmail.Caption = "Mail Merge to Email";
            this.btnMergeToEmail.Id = 41;
            this.btnMergeToEmail.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnMergeToEmail.ImageOptions.Image")));
            this.btnMergeToEmail.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnMergeToEmail.ImageOptions.LargeImage")));
            this.btnMergeToEmail.Name = "btnMergeToEmail";
            this.btnMergeToEmail.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMergeToEmail_ItemClick);
            // 
            // btnMergeToWord
            // 
            this.btnMergeToWord.Caption = "Mail Merge to Word";
            this.btnMergeToWord.Id = 40;
            this.btnMergeToWord.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnMergeToWord.ImageOptions.Image")));
            this.btnMergeToWord.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnMergeToWord.ImageOptions.LargeImage")));
            this.btnMergeToWord.Name = "btnMergeToWord";
            this.btnMergeToWord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMergeToWord_ItemClick);
            // 
            // btnGoTo
            // 
            this.btnGoTo.Caption = "Go To";
            this.btnGoTo.Id = 42;
            this.btnGoTo.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGoTo.ImageOptions.Image")));
            this.btnGoTo.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnGoTo.ImageOptions.LargeImage")));
            this.btnGoTo.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGoToContact),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGoToCompanies),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGoToGroups),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGoToOpps)});
            this.btnGoTo.Name = "btnGoTo";
            // 
            // btnGoToContact
            // 
            this.btnGoToContact.Caption = "Contacts";
            this.btnGoToContact.Id = 44;
            this.btnGoToContact.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGoToContact.ImageOptions.Image")));
            this.btnGoToContact.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnGoToContact.ImageOptions.LargeImage")));
            this.btnGoToContact.Name = "btnGoToContact";
            this.btnGoToContact.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGoToContact_ItemClick);
            // 
            // btnGoToCompanies
            // 
            this.btnGoToCompanies.Caption = "Companies";
            this.btnGoToCompanies.Id = 45;
            this.btnGoToCompanies.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGoToCompanies.ImageOptions.Image")));
            this.btnGoToCompanies.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnGoToCompanies.ImageOptions.LargeImage")));
            this.btnGoToCompanies.Name = "btnGoToCompanies";
            this.btnGoToCompanies.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGoToCompanies_ItemClick);
            // 
            // btnGoToGroups
            // 
            this.btnGoToGroups.Caption = "Groups";
            this.btnGoToGroups.Id = 46;
            this.btnGoToGroups.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGoToGroups.ImageOptions.Image")));
            this.btnGoToGroups.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnGoToGroups.ImageOptions.LargeImage")));
            this.btnGoToGroups.Name = "btnGoToGroups";
            this.btnGoToGroups.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGoToGroups_ItemClick);
            // 
            // btnGoToOpps
            // 
            this.btnGoToOpps.Caption = "Opportunities";
            this.btnGoToOpps.Id = 47;
            this.btnGoToOpps.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGoToOpps.ImageOptions.Image")));
            this.btnGoToOpps.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnGoToOpps.ImageOptions.LargeImage")));
            this.btnGoToOpps.Name = "btnGoToOpps";
            this.btnGoToOpps.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGoToOpps_ItemClick);
            // 
            // barStaticItem4
            // 
            this.barStaticItem4.Caption = "...";
            this.barStaticItem4.Id = 43;
            this.barStaticItem4.Name = "barStaticItem4";
            // 
            // btnCopyToLinkedRecords
            // 
            this.btnCopyToLinkedRecords.Caption = "Copy to Linked Record(s)";
            this.btnCopyToLinkedRecords.Id = 54;
            this.btnCopyToLinkedRecords.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyToLinkedRecords.ImageOptions.Image")));
            this.btnCopyToLinkedRecords.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCopyToLinkedRecords.ImageOptions.LargeImage")));
            this.btnCopyToLinkedRecords.Name = "btnCopyToLinkedRecords";
            this.btnCopyToLinkedRecords.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCopyToLinkedRecords_ItemClick);
            // 
            // barButtonItem20
            // 
            this.barButtonItem20.Id = 62;
            this.barButtonItem20.Name = "barButtonItem20";
            // 
            // barButtonItem21
            // 
            this.barButtonItem21.Id = 59;
            this.barButtonItem21.Name = "barButtonItem21";
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGoTo),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEdit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCopyToLinkedRecords),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnReassign, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.contextSubItem, true)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu1";
            this.popupMenu.Popup += new System.EventHandler(this.popupMenu1_Popup);
            // 
            // btnCustomizeColumns2
            // 
            this.btnCustomizeColumns2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnCustomizeColumns2.Border = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnCustomizeColumns2.Caption = "Field Names";
            this.btnCustomizeColumns2.Id = 12;
            this.btnCustomizeColumns2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCustomizeColumns2.ImageOptions.Image")));
            this.btnCustomizeColumns2.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCustomizeColumns2.ImageOptions.LargeImage")));
            this.btnCustomizeColumns2.Name = "btnCustomizeColumns2";
            // 
            // splashManager
            // 
            this.splashManager.ClosingDelay = 500;
            // 
            // btnReports
            // 
            this.btnReports.Caption = "Reports";
            this.btnReports.Id = 63;
            this.btnReports.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnReports.ImageOptions.Image")));
            this.btnReports.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnReports.ImageOptions.LargeImage")));
            this.btnReports.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRetentionReport)});
            this.btnReports.Name = "btnReports";
            // 
            // btnRetentionReport
            // 
            this.btnRetentionReport.Caption = "Retention Report";
            this.btnRetentionReport.Id = 64;
            this.btnRetentionReport.Name = "btnRetentionReport";
            this.btnRetentionReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRetentionReport_ItemClick);
            // 
            // ValroTixCustomTableGirdView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "ValroTixCustomTableGirdView";
            this.Size = new System.Drawing.Size(1049, 253);
            this.Load += new System.EventHandler(this.ValroTixCustomTableGirdView_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ValroTixCustomTableGirdView_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.secondaryGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFieldNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView secondaryGridView;
        private DevExpress.XtraGrid.Views.Grid.GridView mainGridView;
        private DevExpress.XtraBars.BarManager barManager;
        DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem btnCustomizeColumns;
        private DevExpress.XtraBars.BarButtonItem btnCustomizeColumns2;
        private DevExpress.XtraBars.BarButtonItem btnColumnChooser;
        private DevExpress.XtraBars.BarButtonItem btnDelete;
        private DevExpress.XtraBars.BarSubItem btnReassign;
        private DevExpress.XtraBars.BarButtonItem btnReassignCompanies;
        private DevExpress.XtraBars.BarButtonItem btnReassignContacts;
        private DevExpress.XtraBars.BarButtonItem btnReassignOpps;
        private DevExpress.XtraBars.BarButtonItem btnReassignGroups;
        private DevExpress.XtraBars.BarButtonItem btnCopyField;
        private DevExpress.XtraBars.BarButtonItem btnAssign;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit cbFieldNames;
        private DevExpress.XtraBars.BarEditItem barEditItem6;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraBars.BarEditItem barEditItem2;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarSubItem btnExport;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem btnExportToCSV;
        private DevExpress.XtraBars.BarButtonItem btnPrint;
        private DevExpress.XtraBars.BarSubItem btnGoTo;
        private DevExpress.XtraBars.BarButtonItem btnGoToCompanies;
        private DevExpress.XtraBars.BarButtonItem btnGoToContact;
        private DevExpress.XtraBars.BarButtonItem btnGoToOpps;
        private DevExpress.XtraBars.BarButtonItem btnGoToGroups;
        private DevExpress.XtraBars.BarSubItem btnReports;
        private DevExpress.XtraBars.BarButtonItem btnRetentionReport;
        private DevExpress.XtraBars.BarToolbarsListItem barDockersList;
        private DevExpress.XtraBars.BarSubItem contextSubItem;
        private DevExpress.XtraBars.BarButtonItem btnMergeToWord;
        private DevExpress.XtraBars.BarButtonItem btnMergeToEmail;
        private DevExpress.XtraBars.BarSubItem btnEdit;
        private DevExpress.XtraBars.BarButtonItem btnAppentField;
        private DevExpress.XtraBars.BarButtonItem btnCopyToLinkedRecords;
        private DevExpress.XtraBars.BarButtonItem btnReplaceField;
        private DevExpress.XtraBars.BarButtonItem btnSetDefaultValue;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashManager;
        private DevExpress.XtraBars.BarToggleSwitchItem confirmDeleteItem;
        private DevExpress.XtraBars.BarToggleSwitchItem groupToggleItem;
        private DevExpress.XtraBars.BarToggleSwitchItem filterToggleItem;
        private DevExpress.XtraBars.BarToggleSwitchItem toggleSummaryItem;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarStaticItem barStaticItem4;
        private DevExpress.XtraBars.BarStaticItem filterStatusItem;
        private DevExpress.XtraBars.BarStaticItem recordCountItem;
        private DevExpress.XtraBars.Bar barBottom;
        private DevExpress.XtraBars.BarButtonItem btnNewFromTemplate;
        private DevExpress.XtraBars.BarButtonItem btnDuplicate;
        private DevExpress.XtraBars.BarButtonItem btnAdd;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraBars.BarButtonItem barButtonItem11;
        private DevExpress.XtraBars.BarButtonItem barButtonItem13;
        private DevExpress.XtraBars.BarButtonItem barButtonItem16;
        private DevExpress.XtraBars.BarButtonItem barButtonItem20;
        private DevExpress.XtraBars.BarButtonItem barButtonItem21;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
    }
}
