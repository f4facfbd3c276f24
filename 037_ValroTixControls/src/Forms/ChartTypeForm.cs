/*
 * A two-branch wizard that turns the rows of a grid into either a chart or a KPI pivot view. On
 * the graph branch, the style, axis, function and legend choices are handed to a new ChartForm
 * when Finish is clicked. On the KPI branch, the user picks New or Open. Open loads a saved
 * settings file into the KPI page controls, and the pivot grid page is then filled from the grid's
 * current rows. The kpiFileName field carries the open/new choice from SelectedPageChanging to
 * SelectedPageChanged. rbGraph_CheckedChanged shows or hides pages so that the wizard walks only
 * the chosen branch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraCharts.UI;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using DevExpress.XtraGrid.Views.Grid;

using DevExpress.XtraWizard;

using ValroTix.Controls.Classes;
using ValroTix.Controls.Controls;
using ValroTix.Lang;

namespace ValroTix.Controls.Forms
{
  public class ChartTypeForm : DevExpress.XtraBars.Ribbon.RibbonForm
  {
    /// <summary>
    /// The table name, grid and both field lists are kept as given and passed on to ChartForm or to
    /// the pivot grid.
    /// </summary>
    readonly string tableName;
    readonly GridView grid;
    readonly List<string> numericFieldNames;
    readonly List<string> fieldNames;
    /// <summary>
    /// An empty value means the KPI is built from the page controls. LoadKpiSettings sets it, and
    /// it is cleared on each forward move off the open/new page and again once the pivot page has
    /// used it.
    /// </summary>
    string kpiFileName;

    IContainer components;
    FormAssistant formAssistant1;
    RibbonPage ribbonPage1;
    RibbonControl ribbon;
    CreateBarBaseItem createBarBaseItem1;
    CreateLineBaseItem createLineBaseItem1;
    CreatePieBaseItem createPieBaseItem1;
    CreateRotatedBarBaseItem createRotatedBarBaseItem1;
    CreateAreaBaseItem createAreaBaseItem1;
    CreateOtherSeriesTypesBaseItem createOtherSeriesTypesBaseItem1;
    ChangePaletteGalleryBaseItem changePaletteGalleryBaseItem1;
    ChangeAppearanceGalleryBaseItem changeAppearanceGalleryBaseItem1;
    RunDesignerChartItem runDesignerChartItem1;
    SaveAsTemplateChartItem saveAsTemplateChartItem1;
    LoadTemplateChartItem loadTemplateChartItem1;
    PrintPreviewChartItem printPreviewChartItem1;
    PrintChartItem printChartItem1;
    CreateExportBaseItem createExportBaseItem1;
    ExportToPDFChartItem exportToPDFChartItem1;
    ExportToHTMLChartItem exportToHTMLChartItem1;
    ExportToMHTChartItem exportToMHTChartItem1;
    ExportToXLSChartItem exportToXLSChartItem1;
    ExportToXLSXChartItem exportToXLSXChartItem1;
    ExportToRTFChartItem exportToRTFChartItem1;
    CreateExportToImageBaseItem createExportToImageBaseItem1;
    ExportToBMPChartItem exportToBMPChartItem1;
    ExportToGIFChartItem exportToGIFChartItem1;
    ExportToJPEGChartItem exportToJPEGChartItem1;
    ExportToPNGChartItem exportToPNGChartItem1;
    ExportToTIFFChartItem exportToTIFFChartItem1;
    BarEditItem barEditItem1;
    BarButtonItem barButtonItem1;
    BarButtonItem barButtonItem2;
    WizardControl wizardControl;
    WelcomeWizardPage welcomeWizardPage1;
    WizardPage wpChartType;
    CompletionWizardPage completionWizardPage1;
    RadioButton rbKpi;
    RadioButton rbGraph;
    LabelControl lblDescription;
    WizardPage grGraphDetails;
    GroupControl grGraphStyle;
    PictureEdit peBar;
    RadioButton rbBar;
    RadioButton rbLine;
    PictureEdit peLine;
    RadioButton rbPie;
    PictureEdit pePie;
    GroupControl lblX;
    ComboBoxEdit pcgcbeXAxies;
    LabelControl lblXField;
    GroupControl lblY;
    ComboBoxEdit pcgcbeYAxies;
    LabelControl lblField;
    ComboBoxEdit cbeGraphFunction;
    LabelControl lblFunction;
    RadioButton rbFunnel;
    PictureEdit peFunnel;
    GroupControl grLegend;
    RadioButton rbYRight;
    RadioButton rbXBottom;
    RadioButton rbYLeft;
    RadioButton rbXTop;
    WizardPage grKPIDetails;
    LabelControl lblKpiDescription;
    RadioButton rbKPIComplex;
    RadioButton rbKPISimple;
    LabelControl lblColumnField;
    ComboBoxEdit cbeField;
    LabelControl lblKpiFieldName;
    ComboBoxEdit pcgcbeCategories;
    LabelControl lblKPIField;
    ComboBoxEdit pcgcbeSummaryFunction;
    LabelControl lblSummaryFunction;
    WizardPage welKPIChartType;
    RadioButton rbOpen;
    RadioButton rbNew;
    LabelControl lblKPIOpenNew;
    ComboBoxEdit cbeSummaryField;
    LabelControl lblSummary;
    WizardPage wpPivotGrid;
    ucPivotGrid pivotGrid1;

    /// <summary>
    /// The arguments are stored before InitializeComponent, but they are only read in the Load
    /// handler and in later events.
    /// </summary>
    public ChartTypeForm(string tableName, GridView grid, List<string> numericFieldNames, List<string> fieldNames)
    {
      this.kpiFileName = "";
      this.tableName = tableName;
      this.grid = grid;
      this.numericFieldNames = numericFieldNames;
      this.fieldNames = fieldNames;
      InitializeComponent();
    }

    /// <summary>
    /// The pivot grid is created here rather than in InitializeComponent, so LoadKpiSettings and
    /// the pivot page handler depend on Load having run. Any failure during setup shows its message
    /// and closes the form.
    /// </summary>
    void ChartTypeForm_Load(object sender, EventArgs e)
    {
      try
      {
        pivotGrid1 = new ucPivotGrid();
        pivotGrid1.Dock = DockStyle.Fill;
        wpPivotGrid.Controls.Add(pivotGrid1);
        LoadStrings();
        LoadComboBoxes();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        Close();
      }
    }

    /// <summary>
    /// The order of the Add calls below matters because selected indexes are later cast straight to
    /// enums. Graph functions Count, Sum, Average become ValueFunction 0 to 2, and summary
    /// functions Count, Sum, Average, Min, Max become SummaryFunction 0 to 4.
    /// </summary>
    void LoadComboBoxes()
    {
      pcgcbeXAxies.Properties.Items.AddRange(fieldNames);
      if (pcgcbeXAxies.Properties.Items.Count > 0)
        pcgcbeXAxies.SelectedIndex = 0;

      cbeSummaryField.Properties.Items.AddRange(fieldNames);
      if (cbeSummaryField.Properties.Items.Count > 0)
        cbeSummaryField.SelectedIndex = 0;

      pcgcbeYAxies.Properties.Items.AddRange(numericFieldNames);
      if (pcgcbeYAxies.Properties.Items.Count > 0)
        pcgcbeYAxies.SelectedIndex = 0;

      cbeGraphFunction.Properties.Items.Add(Strings.ChartTypeForm_LoadComboBoxes_Count);
      cbeGraphFunction.Properties.Items.Add(Strings.ChartTypeForm_LoadComboBoxes_Sum);
      cbeGraphFunction.Properties.Items.Add(Strings.ChartTypeForm_LoadComboBoxes_Average);
      cbeGraphFunction.SelectedIndex = 0;

      pcgcbeCategories.Properties.Items.AddRange(fieldNames);
      cbeField.Properties.Items.AddRange(fieldNames);

      // cbeField gets a default selection only when there are at least two field names. With a
      // single field it stays unselected.
      if (fieldNames != null && fieldNames.Count > 0)
        pcgcbeCategories.SelectedIndex = 0;
      if (fieldNames != null && fieldNames.Count > 1)
        cbeField.SelectedIndex = 0;

      pcgcbeSummaryFunction.Properties.Items.Add(Strings.ChartTypeForm_LoadComboBoxes_Count);
      pcgcbeSummaryFunction.Properties.Items.Add(Strings.ChartTypeForm_LoadComboBoxes_Sum);
      pcgcbeSummaryFunction.Properties.Items.Add(Strings.ChartTypeForm_LoadComboBoxes_Average);
      pcgcbeSummaryFunction.Properties.Items.Add(Strings.ChartTypeForm_LoadComboBoxes_Min);
      pcgcbeSummaryFunction.Properties.Items.Add(Strings.ChartTypeForm_LoadComboBoxes_Max);
      pcgcbeSummaryFunction.SelectedIndex = 0;
    }
    /// <summary>
    /// Replaces the designer's fixed English captions with localized strings, so it must run after
    /// InitializeComponent has created the controls.
    /// </summary>
    void LoadStrings()
    {
      Text = Strings.ChartTypeForm_LoadStrings_Chart_Type;
      wpChartType.Text = Strings.ChartTypeForm_LoadStrings_Chart_Type;
      lblDescription.Text =Strings.ChartTypeForm_LoadStrings_Please_select_how_the_data_will_be_displayed;
      rbGraph.Text =Strings.ChartTypeForm_LoadStrings_Graph;
      rbKpi.Text =Strings.ChartTypeForm_LoadStrings_KPI;
      grGraphDetails.Text =Strings.ChartTypeForm_LoadStrings_Graph_Settings;
      grGraphStyle.Text = Strings.ChartTypeForm_LoadStrings_Graph_Style;
      rbBar.Text=Strings.ChartTypeForm_LoadStrings_Bar;
      rbLine.Text=Strings.ChartTypeForm_LoadStrings_Line;
      rbPie.Text=Strings.ChartTypeForm_LoadStrings_Pie;
      lblX.Text = Strings.ChartTypeForm_LoadStrings_X_Axis;
      lblY.Text = Strings.ChartTypeForm_LoadStrings_Y_Axis;
      lblField.Text = Strings.ChartTypeForm_LoadStrings_Value_Field;
      lblFunction.Text=Strings.ChartTypeForm_LoadStrings_Function;
      rbFunnel.Text=Strings.ChartTypeForm_LoadStrings_Funnel;
      rbXBottom.Text=Strings.ChartTypeForm_LoadStrings_Bottom;
      rbYLeft.Text=Strings.ChartTypeForm_LoadStrings_Left;
      rbYRight.Text=Strings.ChartTypeForm_LoadStrings_Right;
      rbXTop.Text=Strings.ChartTypeForm_LoadStrings_Top;
      grKPIDetails.Text=Strings.ChartTypeForm_LoadStrings_KPI_Settings;
      lblKpiDescription.Text = Strings.ChartTypeForm_LoadStrings_Please_choose_the_type_of_KPI_you_wish_to_display;
      rbKPISimple.Text=Strings.ChartTypeForm_LoadStrings_Simple;
      rbKPIComplex.Text=Strings.ChartTypeForm_LoadStrings_Complex;
      lblKPIField.Text=Strings.ChartTypeForm_LoadStrings_Please_choose_how_the_field_data_will_be_displayed;
      lblSummaryFunction.Text = Strings.ChartTypeForm_LoadStrings_Summary_Function;
      lblKPIOpenNew.Text=Strings.ChartTypeForm_LoadStrings_Please_select_if_you_would_like_to_create_a_new_KPI_report_or_load_an_existing_one;
      rbNew.Text=Strings.CAPTION_NEW;
      rbOpen.Text=Strings.CAPTION_OPEN;
      lblSummary.Text= Strings.ChartTypeForm_LoadStrings_Summary_Field_Name;
    }
    void wizardControl_CancelClick(object sender, CancelEventArgs e)
    {
      Close();
    }
    /// <summary>
    /// On the KPI branch the pivot grid has already been shown on the previous page, so Finish only
    /// closes the form.
    /// </summary>
    void wizardControl_FinishClick(object sender, CancelEventArgs e)
    {
      if (rbGraph.Checked)
      {
        CreateGraph();
      }
      else
      {
        Close();
      }
    }
    /// <summary>
    /// The axis field and value field are read from the combo Text, while the function is cast from
    /// its index. The defaults checked in the designer (Bar for style, Right for legend) make sure
    /// one style and one legend position are always set. The chart form is shown modelessly and
    /// this wizard then closes.
    /// </summary>
    void CreateGraph()
    {
      Visible = false;
      var chartForm = new ChartForm();
      chartForm.TableName = tableName;
      chartForm.FieldNames = fieldNames;
      chartForm.NumericFieldNames = numericFieldNames;
      chartForm.Grid = grid;
      chartForm.UseQuickSettings = true;
      chartForm.ArgumentDataMember = pcgcbeXAxies.Text;
      chartForm.ValueFunction = (ValueFunction)cbeGraphFunction.SelectedIndex;
      chartForm.ValueField = pcgcbeYAxies.Text;

      if (rbBar.Checked)
        chartForm.ViewType = DevExpress.XtraCharts.ViewType.Bar;
      else
      if (rbLine.Checked)
        chartForm.ViewType = DevExpress.XtraCharts.ViewType.Line;
      else if (rbPie.Checked)
        chartForm.ViewType = DevExpress.XtraCharts.ViewType.Pie;
      else if (rbFunnel.Checked)
        chartForm.ViewType = DevExpress.XtraCharts.ViewType.Funnel;

      if (rbXBottom.Checked)
        chartForm.LegendPosition = LegendPosition.Bottom;
      else if (rbYLeft.Checked)
        chartForm.LegendPosition = LegendPosition.Left;
      else if (rbYRight.Checked)
        chartForm.LegendPosition = LegendPosition.Right;
      else if (rbXTop.Checked)
        chartForm.LegendPosition = LegendPosition.Top;

      chartForm.Show();
      Close();
    }
    private void wizardControl_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
    {
      // This runs only when moving forward off the open/new page. Any earlier file choice is
      // cleared first, so New or a cancelled dialog builds the KPI from the page controls.
      if (e.PrevPage == welKPIChartType && e.Direction == DevExpress.XtraWizard.Direction.Forward)
      {
        kpiFileName = "";
        if (rbOpen.Checked)
        {
          using (var dialog = new OpenFileDialog())
          {
            // The start folder lies under the user's Documents folder, named by a localized
            // string. It is created if it is missing so the dialog can open there.
            var directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Strings.ChartTypeForm_wizardControl_SelectedPageChanging_KPI_Settings);

            if (!Directory.Exists(directory))
              Directory.CreateDirectory(directory);
            dialog.InitialDirectory = directory;
            dialog.Filter = Strings.PopulationTemplates_tsbtnSavegrid_Click_Configuration_files__cfgx___cfgx;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
              // If LoadConfig throws, kpiFileName is never set, so the KPI falls back to the page
              // controls and the user sees only the message.
              try
              {
                LoadKpiSettings(dialog.FileName);
              }
              catch (Exception ex)
              {
                MessageBox.Show(ex.Message);
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Copies a saved KPI into the KPI page controls so the user can review it before the pivot
    /// page. Any KpiType other than Simple selects Complex. The summary function first takes the
    /// enum's name, then is replaced by the localized item text for the five known values.
    /// </summary>
    void LoadKpiSettings(string name)
    {
      var kpiSettings = (KpiSettings)KpiSettingsManager.LoadConfig(name);

      kpiFileName = name;
      pcgcbeCategories.Text = kpiSettings.KpiFieldName;
      pivotGrid1.TableName = kpiSettings.TableName;
      switch (kpiSettings.KpiType)
      {
        case KpiType.Simple:
          rbKPISimple.Checked = true;
          break;
        default:
          rbKPIComplex.Checked = true;
          break;
      }
      pcgcbeSummaryFunction.Text = kpiSettings.SummaryFunction.ToString();
      switch (kpiSettings.SummaryFunction)
      {
        case SummaryFunction.Count:
          pcgcbeSummaryFunction.Text = Strings.ChartTypeForm_LoadComboBoxes_Count;
          break;
        case SummaryFunction.Average:
          pcgcbeSummaryFunction.Text = Strings.ChartTypeForm_LoadComboBoxes_Average;
          break;
        case SummaryFunction.Max:
          pcgcbeSummaryFunction.Text = Strings.ChartTypeForm_LoadComboBoxes_Max;
          break;
        case SummaryFunction.Min:
          pcgcbeSummaryFunction.Text = Strings.ChartTypeForm_LoadComboBoxes_Min;
          break;
        case SummaryFunction.Sum:
          pcgcbeSummaryFunction.Text = Strings.ChartTypeForm_LoadComboBoxes_Sum;
          break;
      }
      pcgcbeCategories.Text = kpiSettings.KpiFieldName;
      cbeField.Text = kpiSettings.ColumnFieldName;
      cbeSummaryField.Text = kpiSettings.SummaryFieldName;
    }
    /// <summary>
    /// Runs for every page change but acts only on arrival at the pivot page. In both branches the
    /// data is the grid's filtered and sorted rows and the layout comes from the KPI page controls.
    /// The branches differ only in whether the table name comes from the saved file or from this
    /// form.
    /// </summary>
    void wizardControl_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
    {
      if (e.Page != wpPivotGrid)
        return;

      // GetAllFilteredAndSortedRows reflects the grid's filter and sort at the moment the page is
      // entered, not when the wizard opened.
      var currentRow = grid.DataController.GetAllFilteredAndSortedRows();
      if (string.IsNullOrEmpty(kpiFileName))
      {
        pivotGrid1.KpiFieldName = pcgcbeCategories.Text;
        pivotGrid1.TableName = tableName;
        pivotGrid1.KpiType = rbKPISimple.Checked ? KpiType.Simple : KpiType.Complex;
        pivotGrid1.DataSource = currentRow;
        pivotGrid1.SummaryFunction = (SummaryFunction)pcgcbeSummaryFunction.SelectedIndex;
        pivotGrid1.KpiFieldName = pcgcbeCategories.Text;
        pivotGrid1.ColumnFieldName = cbeField.Text;
        pivotGrid1.SummaryFieldName = cbeSummaryField.Text;
        pivotGrid1.RefreshData();
      }
      else
      {
        // The file is read again here for its table name, since LoadKpiSettings wrote only the KPI
        // page controls and the pivot's table name.
        var kpiSettings = (KpiSettings)KpiSettingsManager.LoadConfig(kpiFileName);
        // Cleared right away so that leaving and re-entering the pivot page uses the form's own
        // table name, unless Open is chosen again on the open/new page.
        kpiFileName = "";

        pivotGrid1.KpiFieldName = pcgcbeCategories.Text;
        pivotGrid1.TableName = kpiSettings.TableName;
        pivotGrid1.KpiType = rbKPISimple.Checked ? KpiType.Simple : KpiType.Complex;
        // Saved settings supply the table name and the KPI page (filled from the file) supplies the
        // layout, but the data always comes from the current grid rows and not from the saved table.
        pivotGrid1.DataSource = currentRow;
        pivotGrid1.SummaryFunction = (SummaryFunction)pcgcbeSummaryFunction.SelectedIndex;
        pivotGrid1.KpiFieldName = pcgcbeCategories.Text;
        pivotGrid1.ColumnFieldName = cbeField.Text;
        pivotGrid1.SummaryFieldName = cbeSummaryField.Text;
      }
      pivotGrid1.RefreshData();
    }
    /// <summary>
    /// Index 0 is Count in LoadComboBoxes. The value field is enabled only for Sum or Average,
    /// since a count needs no value column.
    /// </summary>
    void cbeGraphFunction_SelectedIndexChanged(object sender, EventArgs e)
    {
      pcgcbeYAxies.Enabled = cbeGraphFunction.SelectedIndex != 0;
    }
    /// <summary>
    /// Wired to both KPI radio buttons. The column field matters only for a Complex KPI, and the
    /// designer starts it disabled to match the default Simple choice.
    /// </summary>
    void rbKPIType_CheckedChanged(object sender, EventArgs e)
    {
      cbeField.Enabled = rbKPIComplex.Checked;
    }
    /// <summary>
    /// Wired to both rbGraph and rbKpi. The designer starts with Graph checked and the KPI pages
    /// hidden, which matches the state this handler sets for Graph.
    /// </summary>
    void rbGraph_CheckedChanged(object sender, EventArgs e)
    {
      if (rbGraph.Checked)
      {
        grGraphDetails.Visible = true;
        welKPIChartType.Visible = false;
        grKPIDetails.Visible = false;
        wpPivotGrid.Visible = false;
      }
      else
      {
        grGraphDetails.Visible = false;
        welKPIChartType.Visible = true;
        grKPIDetails.Visible = true;
        wpPivotGrid.Visible = true;
      }
    }
    /// <summary>
    /// Wired to both rbOpen and rbNew but does nothing; the choice is read only in
    /// SelectedPageChanging when moving forward.
    /// </summary>
    void rbNew_CheckedChanged(object sender, EventArgs e)
    {
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The wizard walks its pages in this order: welcome, chart type, graph settings, open/new, KPI
    /// settings, pivot, completion. The welcome and completion pages are hidden, and the KPI pages
    /// start hidden until rbGraph_CheckedChanged changes them. The wizard events, radio handlers
    /// and Load handler are all connected here.
    /// </summary>
    void InitializeComponent()
    {
      components = new Container();
      var resources = new ComponentResourceManager(typeof(ChartTypeForm));
      formAssistant1 = new FormAssistant();
      ribbonPage1 = new RibbonPage();
      ribbon = new RibbonControl();
      createBarBaseItem1 = new CreateBarBaseItem();
      createLineBaseItem1 = new CreateLineBaseItem();
      createPieBaseItem1 = new CreatePieBaseItem();
      createRotatedBarBaseItem1 = new CreateRotatedBarBaseItem();
      createAreaBaseItem1 = new CreateAreaBaseItem();
      createOtherSeriesTypesBaseItem1 = new CreateOtherSeriesTypesBaseItem();
      changePaletteGalleryBaseItem1 = new ChangePaletteGalleryBaseItem();
      changeAppearanceGalleryBaseItem1 = new ChangeAppearanceGalleryBaseItem();
      runDesignerChartItem1 = new RunDesignerChartItem();
      saveAsTemplateChartItem1 = new SaveAsTemplateChartItem();
      loadTemplateChartItem1 = new LoadTemplateChartItem();
      printPreviewChartItem1 = new PrintPreviewChartItem();
      printChartItem1 = new PrintChartItem();
      createExportBaseItem1 = new CreateExportBaseItem();
      exportToPDFChartItem1 = new ExportToPDFChartItem();
      exportToHTMLChartItem1 = new ExportToHTMLChartItem();
      exportToMHTChartItem1 = new ExportToMHTChartItem();
      exportToXLSChartItem1 = new ExportToXLSChartItem();
      exportToXLSXChartItem1 = new ExportToXLSXChartItem();
      exportToRTFChartItem1 = new ExportToRTFChartItem();
      createExportToImageBaseItem1 = new CreateExportToImageBaseItem();
      exportToBMPChartItem1 = new ExportToBMPChartItem();
      exportToGIFChartItem1 = new ExportToGIFChartItem();
      exportToJPEGChartItem1 = new ExportToJPEGChartItem();
      exportToPNGChartItem1 = new ExportToPNGChartItem();
      exportToTIFFChartItem1 = new ExportToTIFFChartItem();
      barEditItem1 = new BarEditItem();
      barButtonItem1 = new BarButtonItem();
      barButtonItem2 = new BarButtonItem();
      wizardControl = new WizardControl();
      welcomeWizardPage1 = new WelcomeWizardPage();
      wpChartType = new WizardPage();
      rbKpi = new RadioButton();
      rbGraph = new RadioButton();
      lblDescription = new LabelControl();
      completionWizardPage1 = new CompletionWizardPage();
      grGraphDetails = new WizardPage();
      grLegend = new GroupControl();
      rbYRight = new RadioButton();
      rbXBottom = new RadioButton();
      rbYLeft = new RadioButton();
      rbXTop = new RadioButton();
      lblY = new GroupControl();
      cbeGraphFunction = new ComboBoxEdit();
      lblFunction = new LabelControl();
      pcgcbeYAxies = new ComboBoxEdit();
      lblField = new LabelControl();
      lblX = new GroupControl();
      pcgcbeXAxies = new ComboBoxEdit();
      lblXField = new LabelControl();
      grGraphStyle = new GroupControl();
      rbFunnel = new RadioButton();
      peFunnel = new PictureEdit();
      rbLine = new RadioButton();
      peLine = new PictureEdit();
      rbPie = new RadioButton();
      pePie = new PictureEdit();
      rbBar = new RadioButton();
      peBar = new PictureEdit();
      grKPIDetails = new WizardPage();
      cbeSummaryField = new ComboBoxEdit();
      lblSummary = new LabelControl();
      pcgcbeSummaryFunction = new ComboBoxEdit();
      lblSummaryFunction = new LabelControl();
      lblKPIField = new LabelControl();
      lblColumnField = new LabelControl();
      cbeField = new ComboBoxEdit();
      lblKpiFieldName = new LabelControl();
      pcgcbeCategories = new ComboBoxEdit();
      lblKpiDescription = new LabelControl();
      rbKPIComplex = new RadioButton();
      rbKPISimple = new RadioButton();
      welKPIChartType = new WizardPage();
      rbOpen = new RadioButton();
      rbNew = new RadioButton();
      lblKPIOpenNew = new LabelControl();
      wpPivotGrid = new WizardPage();
      ((ISupportInitialize)ribbon).BeginInit();
      ((ISupportInitialize)wizardControl).BeginInit();
      wizardControl.SuspendLayout();
      wpChartType.SuspendLayout();
      grGraphDetails.SuspendLayout();
      ((ISupportInitialize)grLegend).BeginInit();
      grLegend.SuspendLayout();
      ((ISupportInitialize)lblY).BeginInit();
      lblY.SuspendLayout();
      ((ISupportInitialize)cbeGraphFunction.Properties).BeginInit();
      ((ISupportInitialize)pcgcbeYAxies.Properties).BeginInit();
      ((ISupportInitialize)lblX).BeginInit();
      lblX.SuspendLayout();
      ((ISupportInitialize)pcgcbeXAxies.Properties).BeginInit();
      ((ISupportInitialize)grGraphStyle).BeginInit();
      grGraphStyle.SuspendLayout();
      ((ISupportInitialize)peFunnel.Properties).BeginInit();
      ((ISupportInitialize)peLine.Properties).BeginInit();
      ((ISupportInitialize)pePie.Properties).BeginInit();
      ((ISupportInitialize)peBar.Properties).BeginInit();
      grKPIDetails.SuspendLayout();
      ((ISupportInitialize)cbeSummaryField.Properties).BeginInit();
      ((ISupportInitialize)pcgcbeSummaryFunction.Properties).BeginInit();
      ((ISupportInitialize)cbeField.Properties).BeginInit();
      ((ISupportInitialize)pcgcbeCategories.Properties).BeginInit();
      welKPIChartType.SuspendLayout();
      SuspendLayout();
      // 
      // ribbonPage1
      // 
      ribbonPage1.Name = "ribbonPage1";
      ribbonPage1.Text = "ribbonPage1";
      // 
      // ribbon
      // 
      ribbon.ExpandCollapseItem.Id = 0;
      ribbon.Items.AddRange(new BarItem[] {
        ribbon.ExpandCollapseItem,
        createBarBaseItem1,
        createLineBaseItem1,
        createPieBaseItem1,
        createRotatedBarBaseItem1,
        createAreaBaseItem1,
        createOtherSeriesTypesBaseItem1,
        changePaletteGalleryBaseItem1,
        changeAppearanceGalleryBaseItem1,
        runDesignerChartItem1,
        saveAsTemplateChartItem1,
        loadTemplateChartItem1,
        printPreviewChartItem1,
        printChartItem1,
        createExportBaseItem1,
        exportToPDFChartItem1,
        exportToHTMLChartItem1,
        exportToMHTChartItem1,
        exportToXLSChartItem1,
        exportToXLSXChartItem1,
        exportToRTFChartItem1,
        exportToBMPChartItem1,
        exportToGIFChartItem1,
        exportToJPEGChartItem1,
        exportToPNGChartItem1,
        exportToTIFFChartItem1,
        createExportToImageBaseItem1,
        barEditItem1,
        barButtonItem1,
        barButtonItem2});
      ribbon.Location = new Point(0, 0);
      ribbon.MaxItemId = 37;
      ribbon.Name = "ribbon";
      ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
      ribbon.ShowCategoryInCaption = false;
      ribbon.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
      ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
      ribbon.ShowPageHeadersMode = ShowPageHeadersMode.Show;
      ribbon.ShowQatLocationSelector = false;
      ribbon.ShowToolbarCustomizeItem = false;
      ribbon.Size = new Size(651, 27);
      ribbon.Toolbar.ShowCustomizeItem = false;
      // 
      // createBarBaseItem1
      // 
      createBarBaseItem1.Id = 1;
      createBarBaseItem1.Name = "createBarBaseItem1";
      // 
      // createLineBaseItem1
      // 
      createLineBaseItem1.Id = 2;
      createLineBaseItem1.Name = "createLineBaseItem1";
      // 
      // createPieBaseItem1
      // 
      createPieBaseItem1.Id = 3;
      createPieBaseItem1.Name = "createPieBaseItem1";
      // 
      // createRotatedBarBaseItem1
      // 
      createRotatedBarBaseItem1.Id = 4;
      createRotatedBarBaseItem1.Name = "createRotatedBarBaseItem1";
      // 
      // createAreaBaseItem1
      // 
      createAreaBaseItem1.Id = 5;
      createAreaBaseItem1.Name = "createAreaBaseItem1";
      // 
      // createOtherSeriesTypesBaseItem1
      // 
      createOtherSeriesTypesBaseItem1.Id = 6;
      createOtherSeriesTypesBaseItem1.Name = "createOtherSeriesTypesBaseItem1";
      // 
      // changePaletteGalleryBaseItem1
      // 
      changePaletteGalleryBaseItem1.Id = 7;
      changePaletteGalleryBaseItem1.Name = "changePaletteGalleryBaseItem1";
      // 
      // changeAppearanceGalleryBaseItem1
      // 
      changeAppearanceGalleryBaseItem1.Gallery.ColumnCount = 7;
      changeAppearanceGalleryBaseItem1.Gallery.ImageSize = new Size(80, 50);
      changeAppearanceGalleryBaseItem1.Gallery.RowCount = 4;
      changeAppearanceGalleryBaseItem1.Id = 8;
      changeAppearanceGalleryBaseItem1.Name = "changeAppearanceGalleryBaseItem1";
      // 
      // runDesignerChartItem1
      // 
      runDesignerChartItem1.Caption = "Run Designer";
      runDesignerChartItem1.Id = 9;
      runDesignerChartItem1.Name = "runDesignerChartItem1";
      // 
      // saveAsTemplateChartItem1
      // 
      saveAsTemplateChartItem1.Id = 10;
      saveAsTemplateChartItem1.Name = "saveAsTemplateChartItem1";
      // 
      // loadTemplateChartItem1
      // 
      loadTemplateChartItem1.Id = 11;
      loadTemplateChartItem1.Name = "loadTemplateChartItem1";
      // 
      // printPreviewChartItem1
      // 
      printPreviewChartItem1.Id = 12;
      printPreviewChartItem1.Name = "printPreviewChartItem1";
      // 
      // printChartItem1
      // 
      printChartItem1.Id = 13;
      printChartItem1.Name = "printChartItem1";
      // 
      // createExportBaseItem1
      // 
      createExportBaseItem1.Caption = "Export";
      createExportBaseItem1.Id = 14;
      createExportBaseItem1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
        new LinkPersistInfo(exportToPDFChartItem1),
        new LinkPersistInfo(exportToHTMLChartItem1),
        new LinkPersistInfo(exportToMHTChartItem1),
        new LinkPersistInfo(exportToXLSChartItem1),
        new LinkPersistInfo(exportToXLSXChartItem1),
        new LinkPersistInfo(exportToRTFChartItem1),
        new LinkPersistInfo(createExportToImageBaseItem1)});
      createExportBaseItem1.MenuDrawMode = MenuDrawMode.SmallImagesText;
      createExportBaseItem1.Name = "createExportBaseItem1";
      createExportBaseItem1.PaintStyle = BarItemPaintStyle.CaptionInMenu;
      // 
      // exportToPDFChartItem1
      // 
      exportToPDFChartItem1.Id = 15;
      exportToPDFChartItem1.Name = "exportToPDFChartItem1";
      // 
      // exportToHTMLChartItem1
      // 
      exportToHTMLChartItem1.Id = 16;
      exportToHTMLChartItem1.Name = "exportToHTMLChartItem1";
      // 
      // exportToMHTChartItem1
      // 
      exportToMHTChartItem1.Id = 17;
      exportToMHTChartItem1.Name = "exportToMHTChartItem1";
      // 
      // exportToXLSChartItem1
      // 
      exportToXLSChartItem1.Id = 18;
      exportToXLSChartItem1.Name = "exportToXLSChartItem1";
      // 
      // exportToXLSXChartItem1
      // 
      exportToXLSXChartItem1.Id = 19;
      exportToXLSXChartItem1.Name = "exportToXLSXChartItem1";
      // 
      // exportToRTFChartItem1
      // 
      exportToRTFChartItem1.Id = 20;
      exportToRTFChartItem1.Name = "exportToRTFChartItem1";
      // 
      // createExportToImageBaseItem1
      // 
      createExportToImageBaseItem1.Id = 26;
      createExportToImageBaseItem1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
        new LinkPersistInfo(exportToBMPChartItem1),
        new LinkPersistInfo(exportToGIFChartItem1),
        new LinkPersistInfo(exportToJPEGChartItem1),
        new LinkPersistInfo(exportToPNGChartItem1),
        new LinkPersistInfo(exportToTIFFChartItem1)});
      createExportToImageBaseItem1.MenuDrawMode = MenuDrawMode.SmallImagesText;
      createExportToImageBaseItem1.Name = "createExportToImageBaseItem1";
      // 
      // exportToBMPChartItem1
      // 
      exportToBMPChartItem1.Id = 21;
      exportToBMPChartItem1.Name = "exportToBMPChartItem1";
      // 
      // exportToGIFChartItem1
      // 
      exportToGIFChartItem1.Id = 22;
      exportToGIFChartItem1.Name = "exportToGIFChartItem1";
      // 
      // exportToJPEGChartItem1
      // 
      exportToJPEGChartItem1.Id = 23;
      exportToJPEGChartItem1.Name = "exportToJPEGChartItem1";
      // 
      // exportToPNGChartItem1
      // 
      exportToPNGChartItem1.Id = 24;
      exportToPNGChartItem1.Name = "exportToPNGChartItem1";
      // 
      // exportToTIFFChartItem1
      // 
      exportToTIFFChartItem1.Id = 25;
      exportToTIFFChartItem1.Name = "exportToTIFFChartItem1";
      // 
      // barEditItem1
      // 
      barEditItem1.Caption = "barEditItem1";
      barEditItem1.Edit = null;
      barEditItem1.EditWidth = 200;
      barEditItem1.Id = 28;
      barEditItem1.Name = "barEditItem1";
      // 
      // barButtonItem1
      // 
      barButtonItem1.Caption = "barButtonItem1";
      barButtonItem1.Id = 29;
      barButtonItem1.ImageOptions.Image = (Image)resources.GetObject("barButtonItem1.ImageOptions.Image");
      barButtonItem1.ImageOptions.LargeImage = (Image)resources.GetObject("barButtonItem1.ImageOptions.LargeImage");
      barButtonItem1.Name = "barButtonItem1";
      // 
      // barButtonItem2
      // 
      barButtonItem2.Caption = "Summary Function";
      barButtonItem2.Id = 34;
      barButtonItem2.ImageOptions.Image = (Image)resources.GetObject("barButtonItem2.ImageOptions.Image");
      barButtonItem2.ImageOptions.LargeImage = (Image)resources.GetObject("barButtonItem2.ImageOptions.LargeImage");
      barButtonItem2.Name = "barButtonItem2";
      // 
      // wizardControl
      // 
      wizardControl.Controls.Add(welcomeWizardPage1);
      wizardControl.Controls.Add(wpChartType);
      wizardControl.Controls.Add(completionWizardPage1);
      wizardControl.Controls.Add(grGraphDetails);
      wizardControl.Controls.Add(grKPIDetails);
      wizardControl.Controls.Add(welKPIChartType);
      wizardControl.Controls.Add(wpPivotGrid);
      wizardControl.Dock = DockStyle.Fill;
      wizardControl.Location = new Point(0, 27);
      wizardControl.Name = "wizardControl";
      wizardControl.Pages.AddRange(new BaseWizardPage[] {
        welcomeWizardPage1,
        wpChartType,
        grGraphDetails,
        welKPIChartType,
        grKPIDetails,
        wpPivotGrid,
        completionWizardPage1});
      wizardControl.Size = new Size(651, 505);
      wizardControl.SelectedPageChanged += new WizardPageChangedEventHandler(wizardControl_SelectedPageChanged);
      wizardControl.SelectedPageChanging += new WizardPageChangingEventHandler(wizardControl_SelectedPageChanging);
      wizardControl.CancelClick += new CancelEventHandler(wizardControl_CancelClick);
      wizardControl.FinishClick += new CancelEventHandler(wizardControl_FinishClick);
      // 
      // welcomeWizardPage1
      // 
      welcomeWizardPage1.Name = "welcomeWizardPage1";
      welcomeWizardPage1.Size = new Size(434, 372);
      welcomeWizardPage1.Visible = false;
      // 
      // wpChartType
      // 
      wpChartType.AllowBack = false;
      wpChartType.Controls.Add(rbKpi);
      wpChartType.Controls.Add(rbGraph);
      wpChartType.Controls.Add(lblDescription);
      wpChartType.DescriptionText = "";
      wpChartType.Name = "wpChartType";
      wpChartType.Size = new Size(619, 360);
      wpChartType.Text = "Chart Type";
      // 
      // rbKpi
      // 
      rbKpi.AutoSize = true;
      rbKpi.Location = new Point(16, 57);
      rbKpi.Name = "rbKpi";
      rbKpi.Size = new Size(41, 17);
      rbKpi.TabIndex = 2;
      rbKpi.Text = "KPI";
      rbKpi.UseVisualStyleBackColor = true;
      rbKpi.CheckedChanged += new EventHandler(rbGraph_CheckedChanged);
      // 
      // rbGraph
      // 
      rbGraph.AutoSize = true;
      rbGraph.Checked = true;
      rbGraph.Location = new Point(16, 34);
      rbGraph.Name = "rbGraph";
      rbGraph.Size = new Size(54, 17);
      rbGraph.TabIndex = 1;
      rbGraph.TabStop = true;
      rbGraph.Text = "Graph";
      rbGraph.UseVisualStyleBackColor = true;
      rbGraph.CheckedChanged += new EventHandler(rbGraph_CheckedChanged);
      // 
      // lblDescription
      // 
      lblDescription.Location = new Point(16, 15);
      lblDescription.Name = "lblDescription";
      lblDescription.Size = new Size(209, 13);
      lblDescription.TabIndex = 0;
      lblDescription.Text = "Please select how the data will be displayed";
      // 
      // completionWizardPage1
      // 
      completionWizardPage1.Name = "completionWizardPage1";
      completionWizardPage1.Size = new Size(434, 372);
      completionWizardPage1.Visible = false;
      // 
      // grGraphDetails
      // 
      grGraphDetails.Controls.Add(grLegend);
      grGraphDetails.Controls.Add(lblY);
      grGraphDetails.Controls.Add(lblX);
      grGraphDetails.Controls.Add(grGraphStyle);
      grGraphDetails.DescriptionText = "";
      grGraphDetails.Name = "grGraphDetails";
      grGraphDetails.Size = new Size(619, 360);
      grGraphDetails.Text = "Graph Settings";
      // 
      // grLegend
      // 
      grLegend.Controls.Add(rbYRight);
      grLegend.Controls.Add(rbXBottom);
      grLegend.Controls.Add(rbYLeft);
      grLegend.Controls.Add(rbXTop);
      grLegend.Location = new Point(386, 13);
      grLegend.Name = "grLegend";
      grLegend.Size = new Size(230, 130);
      grLegend.TabIndex = 4;
      grLegend.Text = "Legend Position";
      // 
      // rbYRight
      // 
      rbYRight.AutoSize = true;
      rbYRight.Checked = true;
      rbYRight.Location = new Point(10, 28);
      rbYRight.Name = "rbYRight";
      rbYRight.Size = new Size(50, 17);
      rbYRight.TabIndex = 3;
      rbYRight.TabStop = true;
      rbYRight.Text = "Right";
      rbYRight.UseVisualStyleBackColor = true;
      // 
      // rbXBottom
      // 
      rbXBottom.AutoSize = true;
      rbXBottom.Location = new Point(10, 97);
      rbXBottom.Name = "rbXBottom";
      rbXBottom.Size = new Size(59, 17);
      rbXBottom.TabIndex = 2;
      rbXBottom.Text = "Bottom";
      rbXBottom.UseVisualStyleBackColor = true;
      // 
      // rbYLeft
      // 
      rbYLeft.AutoSize = true;
      rbYLeft.Location = new Point(9, 51);
      rbYLeft.Name = "rbYLeft";
      rbYLeft.Size = new Size(44, 17);
      rbYLeft.TabIndex = 1;
      rbYLeft.Text = "Left";
      rbYLeft.UseVisualStyleBackColor = true;
      // 
      // rbXTop
      // 
      rbXTop.AutoSize = true;
      rbXTop.Location = new Point(10, 74);
      rbXTop.Name = "rbXTop";
      rbXTop.Size = new Size(43, 17);
      rbXTop.TabIndex = 0;
      rbXTop.Text = "Top";
      rbXTop.UseVisualStyleBackColor = true;
      // 
      // lblY
      // 
      lblY.Controls.Add(cbeGraphFunction);
      lblY.Controls.Add(lblFunction);
      lblY.Controls.Add(pcgcbeYAxies);
      lblY.Controls.Add(lblField);
      lblY.Location = new Point(3, 220);
      lblY.Name = "lblY";
      lblY.Size = new Size(613, 84);
      lblY.TabIndex = 3;
      lblY.Text = "Y Axis";
      // 
      // cbeGraphFunction
      // 
      cbeGraphFunction.Location = new Point(98, 29);
      cbeGraphFunction.MenuManager = ribbon;
      cbeGraphFunction.Name = "cbeGraphFunction";
      cbeGraphFunction.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      cbeGraphFunction.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      cbeGraphFunction.Size = new Size(197, 20);
      cbeGraphFunction.TabIndex = 3;
      cbeGraphFunction.SelectedIndexChanged += new EventHandler(cbeGraphFunction_SelectedIndexChanged);
      // 
      // lblFunction
      // 
      lblFunction.Location = new Point(19, 32);
      lblFunction.Name = "lblFunction";
      lblFunction.Size = new Size(41, 13);
      lblFunction.TabIndex = 2;
      lblFunction.Text = "Function";
      // 
      // pcgcbeYAxies
      // 
      pcgcbeYAxies.Location = new Point(98, 55);
      pcgcbeYAxies.MenuManager = ribbon;
      pcgcbeYAxies.Name = "pcgcbeYAxies";
      pcgcbeYAxies.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      pcgcbeYAxies.Properties.Sorted = true;
      pcgcbeYAxies.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      pcgcbeYAxies.Size = new Size(197, 20);
      pcgcbeYAxies.TabIndex = 1;
      // 
      // lblField
      // 
      lblField.Location = new Point(19, 58);
      lblField.Name = "lblField";
      lblField.Size = new Size(51, 13);
      lblField.TabIndex = 0;
      lblField.Text = "Value Field";
      // 
      // lblX
      // 
      lblX.Controls.Add(pcgcbeXAxies);
      lblX.Controls.Add(lblXField);
      lblX.Location = new Point(3, 149);
      lblX.Name = "lblX";
      lblX.Size = new Size(613, 65);
      lblX.TabIndex = 2;
      lblX.Text = "X Axis";
      // 
      // pcgcbeXAxies
      // 
      pcgcbeXAxies.Location = new Point(97, 31);
      pcgcbeXAxies.MenuManager = ribbon;
      pcgcbeXAxies.Name = "pcgcbeXAxies";
      pcgcbeXAxies.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      pcgcbeXAxies.Properties.Sorted = true;
      pcgcbeXAxies.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      pcgcbeXAxies.Size = new Size(197, 20);
      pcgcbeXAxies.TabIndex = 1;
      // 
      // lblXField
      // 
      lblXField.Location = new Point(18, 34);
      lblXField.Name = "lblXField";
      lblXField.Size = new Size(70, 13);
      lblXField.TabIndex = 0;
      lblXField.Text = "Field";
      // 
      // grGraphStyle
      // 
      grGraphStyle.Controls.Add(rbFunnel);
      grGraphStyle.Controls.Add(peFunnel);
      grGraphStyle.Controls.Add(rbLine);
      grGraphStyle.Controls.Add(peLine);
      grGraphStyle.Controls.Add(rbPie);
      grGraphStyle.Controls.Add(pePie);
      grGraphStyle.Controls.Add(rbBar);
      grGraphStyle.Controls.Add(peBar);
      grGraphStyle.Location = new Point(3, 13);
      grGraphStyle.Name = "grGraphStyle";
      grGraphStyle.Size = new Size(377, 130);
      grGraphStyle.TabIndex = 1;
      grGraphStyle.Text = "Graph Style";
      // 
      // rbFunnel
      // 
      rbFunnel.AutoSize = true;
      rbFunnel.Location = new Point(277, 98);
      rbFunnel.Name = "rbFunnel";
      rbFunnel.Size = new Size(57, 17);
      rbFunnel.TabIndex = 7;
      rbFunnel.Text = "Funnel";
      rbFunnel.UseVisualStyleBackColor = true;
      // 
      // peFunnel
      // 
      peFunnel.EditValue = resources.GetObject("peFunnel.EditValue");
      peFunnel.Location = new Point(274, 36);
      peFunnel.MenuManager = ribbon;
      peFunnel.Name = "peFunnel";
      peFunnel.Properties.Appearance.BackColor = Color.Transparent;
      peFunnel.Properties.Appearance.Options.UseBackColor = true;
      peFunnel.Properties.BorderStyle = BorderStyles.NoBorder;
      peFunnel.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
      peFunnel.Properties.SizeMode = PictureSizeMode.Stretch;
      peFunnel.Size = new Size(53, 56);
      peFunnel.TabIndex = 6;
      // 
      // rbLine
      // 
      rbLine.AutoSize = true;
      rbLine.Location = new Point(202, 98);
      rbLine.Name = "rbLine";
      rbLine.Size = new Size(44, 17);
      rbLine.TabIndex = 5;
      rbLine.Text = "Line";
      rbLine.UseVisualStyleBackColor = true;
      // 
      // peLine
      // 
      peLine.EditValue = resources.GetObject("peLine.EditValue");
      peLine.Location = new Point(194, 36);
      peLine.MenuManager = ribbon;
      peLine.Name = "peLine";
      peLine.Properties.Appearance.BackColor = Color.Transparent;
      peLine.Properties.Appearance.Options.UseBackColor = true;
      peLine.Properties.BorderStyle = BorderStyles.NoBorder;
      peLine.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
      peLine.Properties.SizeMode = PictureSizeMode.Stretch;
      peLine.Size = new Size(53, 56);
      peLine.TabIndex = 4;
      // 
      // rbPie
      // 
      rbPie.AutoSize = true;
      rbPie.Location = new Point(119, 98);
      rbPie.Name = "rbPie";
      rbPie.Size = new Size(39, 17);
      rbPie.TabIndex = 3;
      rbPie.Text = "Pie";
      rbPie.UseVisualStyleBackColor = true;
      // 
      // pePie
      // 
      pePie.EditValue = resources.GetObject("pePie.EditValue");
      pePie.Location = new Point(111, 36);
      pePie.MenuManager = ribbon;
      pePie.Name = "pePie";
      pePie.Properties.Appearance.BackColor = Color.Transparent;
      pePie.Properties.Appearance.Options.UseBackColor = true;
      pePie.Properties.BorderStyle = BorderStyles.NoBorder;
      pePie.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
      pePie.Properties.SizeMode = PictureSizeMode.Stretch;
      pePie.Size = new Size(53, 56);
      pePie.TabIndex = 2;
      // 
      // rbBar
      // 
      rbBar.AutoSize = true;
      rbBar.Checked = true;
      rbBar.Location = new Point(38, 98);
      rbBar.Name = "rbBar";
      rbBar.Size = new Size(41, 17);
      rbBar.TabIndex = 1;
      rbBar.TabStop = true;
      rbBar.Text = "Bar";
      rbBar.UseVisualStyleBackColor = true;
      // 
      // peBar
      // 
      peBar.EditValue = resources.GetObject("peBar.EditValue");
      peBar.Location = new Point(32, 36);
      peBar.MenuManager = ribbon;
      peBar.Name = "peBar";
      peBar.Properties.Appearance.BackColor = Color.Transparent;
      peBar.Properties.Appearance.Options.UseBackColor = true;
      peBar.Properties.BorderStyle = BorderStyles.NoBorder;
      peBar.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
      peBar.Properties.SizeMode = PictureSizeMode.Stretch;
      peBar.Size = new Size(55, 56);
      peBar.TabIndex = 0;
      // 
      // grKPIDetails
      // 
      grKPIDetails.Controls.Add(cbeSummaryField);
      grKPIDetails.Controls.Add(lblSummary);
      grKPIDetails.Controls.Add(pcgcbeSummaryFunction);
      grKPIDetails.Controls.Add(lblSummaryFunction);
      grKPIDetails.Controls.Add(lblKPIField);
      grKPIDetails.Controls.Add(lblColumnField);
      grKPIDetails.Controls.Add(cbeField);
      grKPIDetails.Controls.Add(lblKpiFieldName);
      grKPIDetails.Controls.Add(pcgcbeCategories);
      grKPIDetails.Controls.Add(lblKpiDescription);
      grKPIDetails.Controls.Add(rbKPIComplex);
      grKPIDetails.Controls.Add(rbKPISimple);
      grKPIDetails.DescriptionText = "";
      grKPIDetails.Name = "grKPIDetails";
      grKPIDetails.Size = new Size(619, 360);
      grKPIDetails.Text = "KPI Settings";
      grKPIDetails.Visible = false;
      // 
      // cbeSummaryField
      // 
      cbeSummaryField.Location = new Point(17, 290);
      cbeSummaryField.MenuManager = ribbon;
      cbeSummaryField.Name = "cbeSummaryField";
      cbeSummaryField.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      cbeSummaryField.Properties.Sorted = true;
      cbeSummaryField.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      cbeSummaryField.Size = new Size(238, 20);
      cbeSummaryField.TabIndex = 13;
      // 
      // lblSummary
      // 
      lblSummary.Location = new Point(17, 271);
      lblSummary.Name = "lblSummary";
      lblSummary.Size = new Size(99, 13);
      lblSummary.TabIndex = 12;
      lblSummary.Text = "Summary Field Name";
      // 
      // pcgcbeSummaryFunction
      // 
      pcgcbeSummaryFunction.Location = new Point(17, 245);
      pcgcbeSummaryFunction.MenuManager = ribbon;
      pcgcbeSummaryFunction.Name = "pcgcbeSummaryFunction";
      pcgcbeSummaryFunction.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      pcgcbeSummaryFunction.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      pcgcbeSummaryFunction.Size = new Size(238, 20);
      pcgcbeSummaryFunction.TabIndex = 11;
      // 
      // lblSummaryFunction
      // 
      lblSummaryFunction.Location = new Point(17, 226);
      lblSummaryFunction.Name = "lblSummaryFunction";
      lblSummaryFunction.Size = new Size(88, 13);
      lblSummaryFunction.TabIndex = 10;
      lblSummaryFunction.Text = "Summary Function";
      // 
      // lblKPIField
      // 
      lblKPIField.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      lblKPIField.Appearance.Options.UseFont = true;
      lblKPIField.Location = new Point(17, 201);
      lblKPIField.Name = "lblKPIField";
      lblKPIField.Size = new Size(279, 13);
      lblKPIField.TabIndex = 9;
      lblKPIField.Text = "Please choose how the field data will be displayed";
      // 
      // lblColumnField
      // 
      lblColumnField.Location = new Point(17, 122);
      lblColumnField.Name = "lblColumnField";
      lblColumnField.Size = new Size(60, 13);
      lblColumnField.TabIndex = 6;
      lblColumnField.Text = "Column Field";
      // 
      // cbeField
      // 
      cbeField.Enabled = false;
      cbeField.Location = new Point(17, 141);
      cbeField.MenuManager = ribbon;
      cbeField.Name = "cbeField";
      cbeField.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      cbeField.Properties.Sorted = true;
      cbeField.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      cbeField.Size = new Size(238, 20);
      cbeField.TabIndex = 5;
      // 
      // lblKpiFieldName
      // 
      lblKpiFieldName.Location = new Point(17, 77);
      lblKpiFieldName.Name = "lblKpiFieldName";
      lblKpiFieldName.Size = new Size(41, 13);
      lblKpiFieldName.TabIndex = 4;
      lblKpiFieldName.Text = "KPI Field";
      // 
      // pcgcbeCategories
      // 
      pcgcbeCategories.Location = new Point(17, 96);
      pcgcbeCategories.MenuManager = ribbon;
      pcgcbeCategories.Name = "pcgcbeCategories";
      pcgcbeCategories.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      pcgcbeCategories.Properties.Sorted = true;
      pcgcbeCategories.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
      pcgcbeCategories.Size = new Size(238, 20);
      pcgcbeCategories.TabIndex = 3;
      // 
      // lblKpiDescription
      // 
      lblKpiDescription.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      lblKpiDescription.Appearance.Options.UseFont = true;
      lblKpiDescription.Location = new Point(17, 16);
      lblKpiDescription.Name = "lblKpiDescription";
      lblKpiDescription.Size = new Size(277, 13);
      lblKpiDescription.TabIndex = 2;
      lblKpiDescription.Text = "Please choose the type of KPI you wish to display";
      // 
      // rbKPIComplex
      // 
      rbKPIComplex.AutoSize = true;
      rbKPIComplex.Location = new Point(116, 35);
      rbKPIComplex.Name = "rbKPIComplex";
      rbKPIComplex.Size = new Size(66, 17);
      rbKPIComplex.TabIndex = 1;
      rbKPIComplex.Text = "Complex";
      rbKPIComplex.UseVisualStyleBackColor = true;
      rbKPIComplex.CheckedChanged += new EventHandler(rbKPIType_CheckedChanged);
      // 
      // rbKPISimple
      // 
      rbKPISimple.AutoSize = true;
      rbKPISimple.Checked = true;
      rbKPISimple.Location = new Point(17, 35);
      rbKPISimple.Name = "rbKPISimple";
      rbKPISimple.Size = new Size(55, 17);
      rbKPISimple.TabIndex = 0;
      rbKPISimple.TabStop = true;
      rbKPISimple.Text = "Simple";
      rbKPISimple.UseVisualStyleBackColor = true;
      rbKPISimple.CheckedChanged += new EventHandler(rbKPIType_CheckedChanged);
      // 
      // welKPIChartType
      // 
      welKPIChartType.Controls.Add(rbOpen);
      welKPIChartType.Controls.Add(rbNew);
      welKPIChartType.Controls.Add(lblKPIOpenNew);
      welKPIChartType.DescriptionText = "";
      welKPIChartType.Name = "welKPIChartType";
      welKPIChartType.Size = new Size(619, 360);
      welKPIChartType.Text = "";
      welKPIChartType.Visible = false;
      // 
      // rbOpen
      // 
      rbOpen.AutoSize = true;
      rbOpen.Location = new Point(15, 56);
      rbOpen.Name = "rbOpen";
      rbOpen.Size = new Size(51, 17);
      rbOpen.TabIndex = 2;
      rbOpen.Text = "Open";
      rbOpen.UseVisualStyleBackColor = true;
      rbOpen.CheckedChanged += new EventHandler(rbNew_CheckedChanged);
      // 
      // rbNew
      // 
      rbNew.AutoSize = true;
      rbNew.Checked = true;
      rbNew.Location = new Point(15, 33);
      rbNew.Name = "rbNew";
      rbNew.Size = new Size(46, 17);
      rbNew.TabIndex = 1;
      rbNew.TabStop = true;
      rbNew.Text = "New";
      rbNew.UseVisualStyleBackColor = true;
      rbNew.CheckedChanged += new EventHandler(rbNew_CheckedChanged);
      // 
      // lblKPIOpenNew
      // 
      lblKPIOpenNew.AutoSizeMode = LabelAutoSizeMode.Vertical;
      lblKPIOpenNew.Location = new Point(15, 14);
      lblKPIOpenNew.Name = "lblKPIOpenNew";
      lblKPIOpenNew.Size = new Size(588, 13);
      lblKPIOpenNew.TabIndex = 0;
      lblKPIOpenNew.Text = "Please select if you would like to create a new KPI report or load an existing one";
      // 
      // wpPivotGrid
      // 
      wpPivotGrid.DescriptionText = "";
      wpPivotGrid.Name = "wpPivotGrid";
      wpPivotGrid.Size = new Size(619, 360);
      wpPivotGrid.Text = "";
      wpPivotGrid.Visible = false;
      // 
      // ChartTypeForm
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(651, 532);
      Controls.Add(wizardControl);
      Controls.Add(ribbon);
      Icon = (Icon)resources.GetObject("$this.Icon");
      Name = "ChartTypeForm";
      Ribbon = ribbon;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Chart Type";
      Load += new EventHandler(ChartTypeForm_Load);
      ((ISupportInitialize)ribbon).EndInit();
      ((ISupportInitialize)wizardControl).EndInit();
      wizardControl.ResumeLayout(false);
      wpChartType.ResumeLayout(false);
      wpChartType.PerformLayout();
      grGraphDetails.ResumeLayout(false);
      ((ISupportInitialize)grLegend).EndInit();
      grLegend.ResumeLayout(false);
      grLegend.PerformLayout();
      ((ISupportInitialize)lblY).EndInit();
      lblY.ResumeLayout(false);
      lblY.PerformLayout();
      ((ISupportInitialize)cbeGraphFunction.Properties).EndInit();
      ((ISupportInitialize)pcgcbeYAxies.Properties).EndInit();
      ((ISupportInitialize)lblX).EndInit();
      lblX.ResumeLayout(false);
      lblX.PerformLayout();
      ((ISupportInitialize)pcgcbeXAxies.Properties).EndInit();
      ((ISupportInitialize)grGraphStyle).EndInit();
      grGraphStyle.ResumeLayout(false);
      grGraphStyle.PerformLayout();
      ((ISupportInitialize)peFunnel.Properties).EndInit();
      ((ISupportInitialize)peLine.Properties).EndInit();
      ((ISupportInitialize)pePie.Properties).EndInit();
      ((ISupportInitialize)peBar.Properties).EndInit();
      grKPIDetails.ResumeLayout(false);
      grKPIDetails.PerformLayout();
      ((ISupportInitialize)cbeSummaryField.Properties).EndInit();
      ((ISupportInitialize)pcgcbeSummaryFunction.Properties).EndInit();
      ((ISupportInitialize)cbeField.Properties).EndInit();
      ((ISupportInitialize)pcgcbeCategories.Properties).EndInit();
      welKPIChartType.ResumeLayout(false);
      welKPIChartType.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
