/*
 * Runs a wizard that collects a web service address, database name, user name and password,
 * downloads table properties and a table schema from that service on a background thread, and then
 * lets the user pick a table and create, edit, duplicate, export or upload its layouts.
 * OnSelectedPageChanging checks the inputs on each page before the wizard may move forward.
 * Entering the connecting page starts OnLoginDoWork, whose StateHolder result OnLoginCompleted
 * uses either to step back with an error or to fill the table list and advance. The schema and
 * tableProperties fields are set only in OnLoginCompleted and are then shared by ReloadLayouts and
 * the layout handlers, which all find the current table's settings by the combo box text. Layout
 * changes stay in memory in the schema object until a layout is written to a file or uploaded.
 */
namespace ValroTix.Web.LayoutDesigner
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using System.Collections.Specialized;
	
	using DevExpress.XtraBars;
	using DevExpress.XtraBars.Ribbon;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraWizard;
    
    using Newtonsoft.Json;

    using App.State;
    using ValroTix.Core;
    using ValroTix.Lang;
    using ValroTix.Security;
    using ValroTix.UI.Entry.Forms;
    using ValroTix.Web.Interop;
    
	/// <summary>
	/// This Form Class is the heart of TableLayoutDesigner application      
	/// </summary>
    public class Form1 : RibbonForm
    {
        #region member data
        /// <summary>
        /// Deserialized from the login response in OnLoginCompleted. Each entry's TableName fills
        /// the table combo box, and the whole list is handed to EditLayoutForm.
        /// </summary>
        private List<BRADEVIOWebTableProperties> tableProperties;
        
        /// <summary>
        /// Holds each table's settings and layout list. The create, edit and duplicate handlers
        /// change it in place, and ReloadLayouts reads it back.
        /// </summary>
        private TableSchema schema;
        
        /// <summary>
        /// Captured in the constructor on the UI thread so OnLoginDoWork can apply the same culture
        /// on its worker thread.
        /// </summary>
        private string cultureName;
        
        /// <summary>
        /// Rebuilt by every ReloadLayouts call with two columns: the layout name text and a bool
        /// default flag.
        /// </summary>
        private System.Data.DataTable layoutTable;
        
        /// <summary>
        /// Replaced on every reload and bound to the grid, so it always wraps the current
        /// layoutTable.
        /// </summary>
        private BindingSource layoutBindingSource;

        private System.ComponentModel.IContainer components;

        private DevExpress.XtraBars.FormAssistant formAssistant;

        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;

        private DevExpress.XtraWizard.WizardControl wizardControl1;

        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage;

        private DevExpress.XtraWizard.WizardPage connectionWizardPage;

        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage;

        private DevExpress.XtraEditors.TextEdit passwordTextEdit;

        private System.Windows.Forms.Label passwordLabel;

        private DevExpress.XtraEditors.TextEdit userNameTextEdit;

        private System.Windows.Forms.Label userNameLabel;

        private DevExpress.XtraEditors.TextEdit databaseTextEdit;

        private System.Windows.Forms.Label databaseLabel;

        private DevExpress.XtraEditors.TextEdit serviceUrlTextEdit;

        private System.Windows.Forms.Label serviceUrlLabel;

        private System.Windows.Forms.Label connectionInfoLabel;

        private DevExpress.XtraWizard.WizardPage connectingWizardPage;

        private DevExpress.XtraEditors.LabelControl connectingLabel;

        private DevExpress.XtraWizard.WizardPage selectTableWizardPage;

        private DevExpress.XtraEditors.ComboBoxEdit tableComboBox;

        private DevExpress.XtraEditors.LabelControl selectTableLabel;

        private DevExpress.XtraWizard.WizardPage layoutsWizardPage;

        private DevExpress.XtraEditors.GroupControl availableLayoutsGroup;

        private DevExpress.XtraGrid.GridControl dataGridView1;

        /// <summary>
        /// The layout handlers read the first selected row of this view, and take its column 0 as
        /// the layout name.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView dataGridViewPrimary;

        private DevExpress.XtraEditors.GroupControl layoutManagementGroup;

        private DevExpress.XtraEditors.HyperlinkLabelControl duplicateLayoutLink;

        private DevExpress.XtraEditors.HyperlinkLabelControl editLayoutLink;

        private DevExpress.XtraEditors.HyperlinkLabelControl createLayoutLink;

        /// <summary>
        /// Its Click is wired to OnUploadLayout in InitializeComponent, so this link uploads the
        /// selected layout to the service.
        /// </summary>
        private DevExpress.XtraEditors.HyperlinkLabelControl saveLayoutLink;

        private DevExpress.XtraEditors.GroupControl webServiceGroup;

        private System.Windows.Forms.Label webServiceInfoLabel;

        private DevExpress.XtraEditors.GroupControl databaseGroup;
        #endregion

        public Form1()
        {
            InitializeComponent();
            // Must be read here on the UI thread. The background worker's thread does not inherit
            // this UI culture unless OnLoginDoWork sets it from this value.
            this.cultureName = Thread.CurrentThread.CurrentUICulture.Name;
        }
        
        #region UI Codes

        #region LoadUI

        #region LoadOptions
        /// <summary>
        /// Called from OnFormLoad after InitializeComponent. It replaces the designer texts with
        /// localized Strings resources, so any text set here wins over the one set in
        /// InitializeComponent.
        /// </summary>
        private void LoadStrings()
        {
            // Windows Section
            this.Text = Strings.Form1_LoadStrings_Custom_Table_Layout_Editor;
            // Database connection Section
            connectionWizardPage.Text = Strings.Form1_LoadStrings_Database_Connection;
            connectionInfoLabel.Text = Strings.Form1_LoadStrings_Please_enter_the_database_connection_information_below;
            // Web Service section
            webServiceGroup.Text = Strings.Form1_LoadStrings_Web_Service;
            serviceUrlLabel.Text = Strings.Form1_LoadStrings_Web_Service_address_;
            webServiceInfoLabel.Text = Strings.Form1_LoadStrings_The_Web_Service_address_can_be_found_in_the_E_mail_Integration_section_of_the_E_mail_Preferences_dialog_in_Act__Premium_for_Web_;
            databaseGroup.Text = Strings.Form1_LoadStrings_Database;
            databaseLabel.Text = Strings.Form1_LoadStrings_Act__Premium_for_Web_Database;
            userNameLabel.Text = Strings.Form1_LoadStrings_User_name;
            passwordLabel.Text = Strings.Form1_LoadStrings_Password;
            // Connecting Section
            connectingWizardPage.Text = Strings.Form1_LoadStrings_Connecting;
            connectingLabel.Text = Strings.Form1_LoadStrings_Please_wait_while_we_connect_to_the_Act__database_and_download_layout_information__This_may_take_a_few_minutes;
            // Table Selection Section
            selectTableWizardPage.Text = Strings.Form1_LoadStrings_Select_Table;
            selectTableLabel.Text = Strings.Form1_LoadStrings_Select_Custom_Table;
            // Layout Selection Section
            layoutsWizardPage.Text = Strings.DesignLayoutForm_LoadLanguageStrings_Layout_Management;
            layoutManagementGroup.Text = Strings.DesignLayoutForm_LoadLanguageStrings_Layout_Management;
            availableLayoutsGroup.Text = Strings.DesignLayoutForm_LoadLanguageStrings_Available_Layouts;
            // Page Header Links
            createLayoutLink.Text = Strings.DesignLayoutForm_LoadLanguageStrings_Create_Layout;
            editLayoutLink.Text = Strings.DesignLayoutForm_LoadLanguageStrings_Edit_Layout;
            duplicateLayoutLink.Text = Strings.DesignLayoutForm_LoadLanguageStrings_Duplicate_Layout;
            saveLayoutLink.Text = Strings.Form1_LoadStrings_Save_Layout;
        }
        #endregion

        #region EventHandlers
        #region OnPageChanging
        /// <summary>
        /// Setting e.Cancel keeps the wizard on its current page. Only the first empty field is
        /// reported, checked in the order address, database, user name. The password is never
        /// checked, so it may be empty.
        /// </summary>
        private void OnSelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (e.PrevPage == connectionWizardPage && e.Direction == Direction.Forward)
            {
                if (string.IsNullOrEmpty(this.serviceUrlTextEdit.Text))
                {
                    MessageBox.Show("Service Url cannot be empty.", Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
                else if (string.IsNullOrEmpty(this.databaseTextEdit.Text))
                {
                    MessageBox.Show("The applicaton database name cannot be empty.", Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
                else if (string.IsNullOrEmpty(this.userNameTextEdit.Text))
                {
                    MessageBox.Show("Username cannot be empty.", Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            }
            // The table combo box hides its text editor, so its Text is empty until the user picks
            // one of the names that OnLoginCompleted added.
            if (e.PrevPage == selectTableWizardPage && e.Direction == Direction.Forward)
            {
                if (string.IsNullOrEmpty(this.tableComboBox.Text))
                {
                    MessageBox.Show(GetResourceString(248), Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region OnPageChanged
        /// <summary>
        /// Runs after the page has changed. Going forward onto the connecting page starts the
        /// login, and going forward onto the layouts page fills the grid.
        /// </summary>
        private void OnSelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            if (e.Page == connectingWizardPage && e.Direction == Direction.Forward)
            {
                // The three values are written one per line, in the order address, database, user
                // name. OnFormLoad reads them back by index in this order. The password is not
                // saved.
                string connectionInfo = this.serviceUrlTextEdit.Text + Environment.NewLine + this.databaseTextEdit.Text + Environment.NewLine + this.userNameTextEdit.Text;
                File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "T4Act Web Connection.txt"), connectionInfo);
                // The worker runs OnLoginDoWork off the UI thread. Because it is started from the
                // UI thread, RunWorkerCompleted is raised back on the UI thread, where
                // OnLoginCompleted may touch controls. The connecting page disallows Back, Next,
                // Cancel and Finish, so only OnLoginCompleted moves the wizard on from it.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(this.OnLoginDoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnLoginCompleted);
                worker.RunWorkerAsync();
            }
            if (e.Page == layoutsWizardPage && e.Direction == Direction.Forward)
            {
                this.ReloadLayouts();
            }
        }
        #endregion

        #region OnBindsTableLayoutWizardPageToGrid
        /// <summary>
        /// Rebuilds the grid from the schema's layouts for the table named in the combo box. The
        /// edit, duplicate, save and upload handlers later look up a layout by comparing a row's
        /// first cell with the layout's Name, ignoring case, so the text that ToString writes there
        /// has to match Name for those lookups to find it.
        /// </summary>
        private void ReloadLayouts()
        {
            TableSchemaSettings tableSchemaSettings = schema.GetSchemaSettingsByTableName(this.tableComboBox.Text);
            // Detaching the old source first lets the columns be cleared and rebuilt from the new
            // table.
            dataGridView1.DataSource = null;
            this.layoutTable = new DataTable();
            this.layoutTable.Columns.Add("Layout Name");
            this.layoutTable.Columns.Add("Is Default");
            // Setting the bool type before any rows are added lets the grid treat the column as a
            // flag rather than text.
            this.layoutTable.Columns["Is Default"].DataType = typeof(bool);

            foreach (CustomTableLayout cstLayout in tableSchemaSettings.Layouts)
            {
                DataRow tmpRow = this.layoutTable.NewRow();
                tmpRow["Layout Name"] = cstLayout.ToString();
                tmpRow["Is Default"] = cstLayout.IsDefault;
                this.layoutTable.Rows.Add(tmpRow);
            }
            Application.DoEvents();
            dataGridView1.BeginUpdate();
            // With the columns cleared, the grid creates fresh columns from the new binding
            // source. Index 0 is the name and index 1 is the default flag, following the Add order
            // above.
            this.dataGridViewPrimary.Columns.Clear();
            this.layoutBindingSource = new BindingSource();
            this.layoutBindingSource.DataSource = this.layoutTable;
            dataGridView1.DataSource = this.layoutBindingSource;
            this.dataGridView1.RefreshDataSource();
            this.dataGridView1.EndUpdate();
            // The captions are set after EndUpdate because the columns only exist once the data
            // source has been applied.
            this.dataGridViewPrimary.Columns[0].Caption = Strings.DesignLayoutForm_ReloadLayouts_Layout_Name;
            this.dataGridViewPrimary.Columns[1].Caption = Strings.DesignLayoutForm_ReloadLayouts_Default_Layout;
            // Sorts the rows by the displayed default-flag text in ascending order.
            this.dataGridViewPrimary.Columns[1].SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.dataGridViewPrimary.Columns[1].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
        }
        #endregion

        #region HandlersRegion
        /// <summary>
        /// Interprets the StateHolder built by OnLoginDoWork. GetReady returning true marks a
        /// failure carrying a message label. Subtracting 1 from the page index moves from the
        /// connecting page back to the connection page, and adding 1 moves on to table selection,
        /// following the order in which the pages are added to Pages in InitializeComponent.
        /// </summary>
        private void OnLoginCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
	        try {
	            StateHolder result = e.Result as StateHolder;
	            if (result.GetReady())
	            {
	                this.wizardControl1.SelectedPageIndex -= 1;
	                MessageBox.Show(result.GetLabel(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
	            }
	            else
	            {
	                // The note holds an encrypted JSON string. It is decrypted with StringCipher
	                // and parsed into the result object, which itself carries two further JSON
	                // strings.
	                BRADEVIOWebResult bradeVioWebResult = JsonConvert.DeserializeObject<BRADEVIOWebResult>(new StringCipher().Decrypt(result.GetNote()));
	                if (bradeVioWebResult.HasError)
	                {
	                    this.wizardControl1.SelectedPageIndex -= 1;
	                    MessageBox.Show(bradeVioWebResult.ErrorDetails, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
	                }
	                else
	                {
	                    // Both of these are JSON strings nested inside the result and must be
	                    // parsed separately. The combo box is sorted, so the table names appear
	                    // alphabetically whatever order they arrive in.
	                    this.tableProperties = JsonConvert.DeserializeObject<List<BRADEVIOWebTableProperties>>(bradeVioWebResult.TableProperties);
	                    this.schema = JsonConvert.DeserializeObject<TableSchema>(bradeVioWebResult.SchemaData);
	                    foreach (BRADEVIOWebTableProperties customTableProperty in this.tableProperties)
	                    {
	                        this.tableComboBox.Properties.Items.Add(customTableProperty.TableName);
	                    }
	                    this.wizardControl1.SelectedPageIndex += 1;
	                }
	            }
	        } catch(Exception ex) {
                 // Rollback previous TAB state transaction
                 MessageBox.Show(ex.Message, Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Error);
                 // Any exception in this handler, including a decryption or parse failure, shows
                 // its message and returns to the connection page.
                 this.wizardControl1.SelectedPageIndex -= 1;		         
	        }
        }

        /// <summary>
        /// Buffers a whole multipart/form-data body in a MemoryStream before sending, so that
        /// ContentLength can be set first. The boundary is the current tick count in hex after a
        /// run of dashes. Each name/value pair becomes a form field. Each file gets a boundary, a
        /// header formatted from a resource template, and its raw bytes copied in 1024-byte chunks.
        /// A closing boundary ending in "--" finishes the body. The method returns the whole
        /// response body as text.
        /// </summary>
        public static string UploadFilesToRemoteUrl(string url, string[] files, NameValueCollection nvc = null)
        {
            string boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = true;
            Stream stream = new MemoryStream();
            byte[] boundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
            byte[] endBoundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
            string formdataTemplate = "\r\n--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
            if (nvc != null)
            {
                foreach (string key in nvc.Keys)
                {
                    byte[] formItemBytes = Encoding.UTF8.GetBytes(string.Format(formdataTemplate, key, nvc[key]));
                    stream.Write(formItemBytes, 0, formItemBytes.Length);
                }
            }
            string headerTemplate = GetResourceString(714);
            for (int i = 0; i < files.Length; i++)
            {
                stream.Write(boundaryBytes, 0, boundaryBytes.Length);
                string header = string.Format(headerTemplate, GetResourceString(922), files[i]);
                byte[] headerBytes = Encoding.UTF8.GetBytes(header);
                stream.Write(headerBytes, 0, headerBytes.Length);
                using (FileStream fileStream = new FileStream(files[i], FileMode.Open, FileAccess.Read))
                {
                    byte[] buffer = new byte[1024];
                    int bytesRead = 0;
                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        stream.Write(buffer, 0, bytesRead);
                    }
                }
            }
            stream.Write(endBoundaryBytes, 0, endBoundaryBytes.Length);
            // ContentLength has to be set before GetRequestStream is called, which is why the body
            // is built in memory first.
            httpWebRequest.ContentLength = stream.Length;
            Stream requestStream;
            using (requestStream = httpWebRequest.GetRequestStream())
            {
                // The buffer is rewound to the start and copied into one array, then written to
                // the request in a single call.
                stream.Position = 0L;
                byte[] tempBuffer = new byte[stream.Length];
                stream.Read(tempBuffer, 0, tempBuffer.Length);
                stream.Close();
                requestStream.Write(tempBuffer, 0, tempBuffer.Length);
            }
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                return new StreamReader(httpWebResponse.GetResponseStream()).ReadToEnd();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It always leaves a StateHolder in e.Result. On success only
        /// the note is set. On failure SetReady(true) is called together with a message label,
        /// either a resource message when no marker line is found or the exception's message.
        /// </summary>
        private void OnLoginDoWork(object sender, DoWorkEventArgs e)
        {
            string resultText = null;
            try
            {
                // Setting both cultures makes any localized text produced on this thread use the
                // user's language.
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(this.cultureName);
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(this.cultureName);
                string serviceUrl = this.serviceUrlTextEdit.Text;
                if (!serviceUrl.EndsWith("/"))
                {
                    serviceUrl = serviceUrl + "/";
                }

                if (!serviceUrl.ToLower().StartsWith("https://") && !serviceUrl.ToLower().StartsWith("http://"))
                {
                    serviceUrl = "https://" + serviceUrl;
                }

                // Appends a path formatted from a resource template with the database, user name
                // and password, in that order.
                serviceUrl = serviceUrl + string.Format(GetResourceString(990), this.databaseTextEdit.Text, this.userNameTextEdit.Text, this.passwordTextEdit.Text);
                using (WebClient webClient = new WebClient())
                {
                    webClient.Headers[GetResourceString(1118)] = GetResourceString(1142);
                    webClient.Encoding = Encoding.UTF8;

                    using (StringReader theReader = new StringReader(webClient.DownloadString(serviceUrl)))
                    {
                        string lineOfText = string.Empty;

                        // Scans the response line by line. The first trimmed line that starts with
                        // the marker has that marker and a second resource string removed, and the
                        // rest becomes the note. Later lines are ignored.
                        while ((lineOfText = theReader.ReadLine()) != null)
                        {
                            resultText = lineOfText.Trim();
                            if (resultText.StartsWith(GetResourceString(1328)))
                            {
                                resultText = resultText.Replace(GetResourceString(1328), "").Replace(GetResourceString(1362), "");
                                StateHolder result = new StateHolder();
                                result.SetNote(resultText);
                                e.Result = result;
                                break;
                            }
                        }

                        // A null result means no line carried the marker, and this is reported as
                        // a failure.
                        if (e.Result == null)
                        {
                            StateHolder failure = new StateHolder();
                            failure.SetReady(true);
                            failure.SetLabel(GetResourceString(1378));
                            e.Result = failure;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StateHolder failure = new StateHolder();
                failure.SetReady(true);
                failure.SetLabel(ex.Message);
                e.Result = failure;
            }
        }
        #endregion
        
        #region OnFormLoad
        /// <summary>
        /// Loads the localized strings, then pre-fills the connection fields from the file written
        /// on the previous login, if that file exists.
        /// </summary>
        private void OnFormLoad(object sender, System.EventArgs e)
        {
            this.LoadStrings();
            string connectionFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "T4Act Web Connection.txt");
            if (File.Exists(connectionFile))
            {
                string[] lines = File.ReadAllLines(connectionFile);
                // The empty catch covers a file with fewer than three lines. Fields assigned
                // before the missing index keep their values, so a two-line file fills the address
                // and database but leaves the user name blank.
                try
                {
                    this.serviceUrlTextEdit.Text = lines[0];
                    this.databaseTextEdit.Text = lines[1];
                    this.userNameTextEdit.Text = lines[2];
                }
                catch
                {
                }
            }                
        }
        #endregion

        #region OnNewLayout
        /// <summary>
        /// Opens the layout editor for the selected table. On OK, it appends a new layout built
        /// from the editor's XML and name to that table's layout list, leaving IsDefault at its
        /// default value, and refreshes the grid. The using block disposes the dialog whichever
        /// button closes it.
        /// </summary>
        private void OnCreateLayout(object sender, System.EventArgs e)
        {
            using (EditLayoutForm editLayoutForm = new EditLayoutForm())
            {
                editLayoutForm.TableName = this.tableComboBox.Text;
                editLayoutForm.TableFieldProperties = this.tableProperties;
                editLayoutForm._schema = this.schema;
                if (editLayoutForm.ShowDialog() == DialogResult.OK)
                {
	                CustomTableLayout cstTableLayout = new CustomTableLayout();
	                TableSchemaSettings tableSchemaSettings = this.schema.GetSchemaSettingsByTableName(this.tableComboBox.Text);	            
	                cstTableLayout.LayoutXML = editLayoutForm.LayoutXML;
	                cstTableLayout.Name = editLayoutForm.LayoutName;
	                tableSchemaSettings.Layouts.Add(cstTableLayout);
	                this.ReloadLayouts();
	            }
            }
        }
        #endregion

        #region OnEditLayout
        /// <summary>
        /// Finds the selected row's layout by name, ignoring case. First throws when no layout
        /// matches. The editor is opened in editing mode, and on OK the XML and name are written
        /// back into the same object, so the schema holds the change without the layout being
        /// re-added.
        /// </summary>
        private void OnEditLayout(object sender, System.EventArgs e)
        {
            if (this.dataGridViewPrimary.SelectedRowsCount > 0)
            {
                DataRow dataRow = dataGridViewPrimary.GetDataRow(dataGridViewPrimary.GetSelectedRows()[0]);
                string sLayoutName = dataRow[0].ToString();
                CustomTableLayout cstLayout = schema.GetSchemaSettingsByTableName(this.tableComboBox.Text).Layouts.Where(x => x.Name.ToLower() == sLayoutName.ToLower()).First();
                EditLayoutForm editLayoutForm = new EditLayoutForm();
                editLayoutForm._schema = this.schema;
                editLayoutForm.TableFieldProperties = this.tableProperties;
                editLayoutForm.LayoutXML = cstLayout.LayoutXML;
                editLayoutForm.LayoutName = cstLayout.Name;
                editLayoutForm.TableName = this.tableComboBox.Text;
                editLayoutForm.IsEditing = true;
                if (editLayoutForm.ShowDialog() == DialogResult.OK)
                {
                    cstLayout.LayoutXML = editLayoutForm.LayoutXML;
                    cstLayout.Name = editLayoutForm.LayoutName;
                    // Reload renaming layout
                    this.ReloadLayouts();
                }                
            }
        }
        #endregion
        
        #region OnDuplicateLayout
        /// <summary>
        /// Adds a copy of the selected layout to the same table. The copy takes the source's XML, a
        /// localized "Copy of" prefix before its name, and is never marked as the default.
        /// Duplicating the same layout twice gives two layouts with the same name.
        /// </summary>
        private void OnDuplicateLayout(object sender, System.EventArgs e)
        {
            if (this.dataGridViewPrimary.SelectedRowsCount > 0)
            {
                DataRow dataRow = dataGridViewPrimary.GetDataRow(dataGridViewPrimary.GetSelectedRows()[0]);
                string sLayoutName = dataRow[0].ToString();
                TableSchemaSettings tableSchemaSettings = schema.GetSchemaSettingsByTableName(this.tableComboBox.Text);
                CustomTableLayout cstLayout = tableSchemaSettings.Layouts.Where(x => x.Name.ToLower() == sLayoutName.ToLower()).First();
                CustomTableLayout newLayout = new CustomTableLayout();
                newLayout.LayoutXML = cstLayout.LayoutXML;
                newLayout.Name = Strings.DesignLayoutForm_lnkDuplicateLayout_Click_Copy_of_ + sLayoutName;
                newLayout.IsDefault = false;
                tableSchemaSettings.Layouts.Add(newLayout);
                this.ReloadLayouts();
            }
        }
        #endregion

        #region OnSaveLayout
        /// <summary>
        /// Serializes the selected layout to JSON, encrypts it with StringCipher, and writes it to
        /// a .j4a file chosen by the user. The dialog starts in the desktop folder and suggests the
        /// layout name as the file name. Cancelling the dialog writes nothing.
        /// </summary>
        private void OnSaveLayout(object sender, System.EventArgs e)
        {
            if (this.dataGridViewPrimary.SelectedRowsCount > 0)
            {
                DataRow dataRow = dataGridViewPrimary.GetDataRow(dataGridViewPrimary.GetSelectedRows()[0]);
                string sLayoutName = dataRow[0].ToString();
                CustomTableLayout cstLayout = this.schema.GetSchemaSettingsByTableName(this.tableComboBox.Text).Layouts.Where(x => x.Name.ToLower() == sLayoutName.ToLower()).First();
                string tmpJsonString = JsonConvert.SerializeObject(cstLayout);
                tmpJsonString = new StringCipher().Encrypt(tmpJsonString);
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Json Serialized File *.j4a|*.j4a";
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                saveFileDialog.FileName = cstLayout.Name;
                if ( saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    File.WriteAllText(saveFileDialog.FileName, tmpJsonString);
                }
            }
        }
        #endregion
        
        #region UploadLayout
        /// <summary>
        /// Sends the selected layout to the service. It serializes and encrypts the layout as
        /// OnSaveLayout does, builds the address in the same way as OnLoginDoWork, writes the text
        /// to a file, and uploads that file. Any exception is shown in a message box and nothing
        /// else changes.
        /// </summary>
        private void OnUploadLayout(object sender, System.EventArgs e)
        {
            try
            {
                if (this.dataGridViewPrimary.SelectedRowsCount > 0)
                {
                    DataRow dataRow = dataGridViewPrimary.GetDataRow(dataGridViewPrimary.GetSelectedRows()[0]);
                    string sLayoutName = dataRow[0].ToString();
                    string uploadJson = JsonConvert.SerializeObject(schema.GetSchemaSettingsByTableName(this.tableComboBox.Text).Layouts.Where(x => x.Name.ToLower() == sLayoutName.ToLower()).First());
                    uploadJson = new StringCipher().Encrypt(uploadJson);
                    string serviceUrl = this.serviceUrlTextEdit.Text;
                    if (!serviceUrl.EndsWith("/"))
                    {
                        serviceUrl = serviceUrl + "/";
                    }

                    if (!serviceUrl.ToLower().StartsWith("http://") && !serviceUrl.ToLower().StartsWith("https://"))
                    {
                        serviceUrl = "https://" + serviceUrl;
                    }

                    // Each path segment is escaped, so a database named "Sales DB" is sent as
                    // "Sales%20DB".
                    serviceUrl = serviceUrl + string.Format("ValroTixEngine.svc/uploadlayout/{0}/{1}/{2}/{3}", Uri.EscapeDataString(databaseTextEdit.Text), Uri.EscapeDataString(userNameTextEdit.Text), Uri.EscapeDataString(tableComboBox.Text), Uri.EscapeDataString(passwordTextEdit.Text));
                    // The relative path puts the file in the process's current working directory,
                    // overwriting any earlier copy there.
                    System.IO.File.WriteAllText("uploadjson.txt", uploadJson);
                    new WebClient().UploadFile(serviceUrl, "uploadjson.txt");
                    MessageBox.Show("Layout uploaded to server", Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
	            MessageBox.Show(ex.Message, Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Error);
	        }
        }
        #endregion
        
        #region OnLayoutManagementGroupPaint
        /// <summary>
        /// Empty handler attached to the management group's Paint event in InitializeComponent.
        /// Removing it also requires removing that subscription.
        /// </summary>
        private void OnLayoutManagementGroupPaint(object sender, PaintEventArgs e)
        {

        }
        #endregion
        
        #region OnFinishClick
        /// <summary>
        /// Closes the form when Finish is clicked. Any layout changes that have not been saved or
        /// uploaded are lost.
        /// </summary>
        private void OnFinishClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region OnWizardClick
        private void OnWizardClick(object sender, EventArgs e)
        {
        }
        #endregion
        #endregion
        #endregion
        
        #region Dispose
        /// <summary>
        /// Disposes the designer component container when present, then lets the base form release
        /// its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Resources
        /// <summary>
        /// Returns the resource text for a numeric id. The result is cast to string, so a
        /// non-string value throws InvalidCastException. It supplies control names and texts,
        /// messages, a header template and URL pieces.
        /// </summary>
        private static string GetResourceString(int id)
        {
            return (string)global::j.ResourceLookup.aut(id);
        }
        #endregion
        
        #region InitalizeComponent
        /// <summary>
        /// Builds and places every control. The BeginInit and SuspendLayout calls are paired with
        /// the EndInit and ResumeLayout calls at the end. The order of pages in Pages.AddRange
        /// (welcome, connection, connecting, table selection, layouts, completion) fixes the page
        /// indexes that OnLoginCompleted steps through. Many Text values set here are overwritten
        /// later by LoadStrings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.formAssistant = new DevExpress.XtraBars.FormAssistant();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.connectionWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.databaseGroup = new DevExpress.XtraEditors.GroupControl();
            this.databaseLabel = new System.Windows.Forms.Label();
            this.databaseTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.passwordTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.userNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.webServiceGroup = new DevExpress.XtraEditors.GroupControl();
            this.webServiceInfoLabel = new System.Windows.Forms.Label();
            this.serviceUrlLabel = new System.Windows.Forms.Label();
            this.serviceUrlTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.connectionInfoLabel = new System.Windows.Forms.Label();
            this.completionWizardPage = new DevExpress.XtraWizard.CompletionWizardPage();
            this.connectingWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.connectingLabel = new DevExpress.XtraEditors.LabelControl();
            this.selectTableWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.tableComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.selectTableLabel = new DevExpress.XtraEditors.LabelControl();
            this.layoutsWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.availableLayoutsGroup = new DevExpress.XtraEditors.GroupControl();
            this.dataGridView1 = new DevExpress.XtraGrid.GridControl();
            this.dataGridViewPrimary = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutManagementGroup = new DevExpress.XtraEditors.GroupControl();
            this.saveLayoutLink = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.duplicateLayoutLink = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.editLayoutLink = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.createLayoutLink = new DevExpress.XtraEditors.HyperlinkLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardControl1.SuspendLayout();
            this.connectionWizardPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.databaseGroup)).BeginInit();
            this.databaseGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.databaseTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.webServiceGroup)).BeginInit();
            this.webServiceGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serviceUrlTextEdit.Properties)).BeginInit();
            this.connectingWizardPage.SuspendLayout();
            this.selectTableWizardPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tableComboBox.Properties)).BeginInit();
            this.layoutsWizardPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.availableLayoutsGroup)).BeginInit();
            this.availableLayoutsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrimary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutManagementGroup)).BeginInit();
            this.layoutManagementGroup.SuspendLayout();
            this.SuspendLayout();
            // ribbonPage1
            this.ribbonPage1.Name = GetResourceString(2228);
            this.ribbonPage1.Text = GetResourceString(2228);
            // ribbon
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem});
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.MaxItemId = 1;
            this.ribbon.Name = "ribbon";
            this.ribbon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowCategoryInCaption = false;
            this.ribbon.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbon.ShowQatLocationSelector = false;
            this.ribbon.ShowToolbarCustomizeItem = false;
            this.ribbon.Size = new System.Drawing.Size(582, 32);
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            // wizardControl1
            this.wizardControl1.Controls.Add(this.welcomeWizardPage);
            this.wizardControl1.Controls.Add(this.connectionWizardPage);
            this.wizardControl1.Controls.Add(this.completionWizardPage);
            this.wizardControl1.Controls.Add(this.connectingWizardPage);
            this.wizardControl1.Controls.Add(this.selectTableWizardPage);
            this.wizardControl1.Controls.Add(this.layoutsWizardPage);
            this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl1.Location = new System.Drawing.Point(0, 32);
            this.wizardControl1.Name = "WizardControl1";
            this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage,
            this.connectionWizardPage,
            this.connectingWizardPage,
            this.selectTableWizardPage,
            this.layoutsWizardPage,
            this.completionWizardPage});
            this.wizardControl1.Size = new System.Drawing.Size(582, 455);
            this.wizardControl1.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.OnSelectedPageChanged);
            this.wizardControl1.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.OnSelectedPageChanging);
            this.wizardControl1.FinishClick += new System.ComponentModel.CancelEventHandler(this.OnFinishClick);
            this.wizardControl1.Click += new System.EventHandler(this.OnWizardClick);
            // welcomeWizardPage
            this.welcomeWizardPage.Name = GetResourceString(2302);
            this.welcomeWizardPage.Size = new System.Drawing.Size(365, 323);
            this.welcomeWizardPage.Visible = false;
            // connectionWizardPage
            this.connectionWizardPage.AllowBack = false;
            this.connectionWizardPage.Controls.Add(this.databaseGroup);
            this.connectionWizardPage.Controls.Add(this.webServiceGroup);
            this.connectionWizardPage.Controls.Add(this.connectionInfoLabel);
            this.connectionWizardPage.DescriptionText = "";
            this.connectionWizardPage.Name = "xtraWizardPage8";
            this.connectionWizardPage.Size = new System.Drawing.Size(550, 312);
            this.connectionWizardPage.Text = "Act! Username and Password";
            // databaseGroup
            this.databaseGroup.Controls.Add(this.databaseLabel);
            this.databaseGroup.Controls.Add(this.databaseTextEdit);
            this.databaseGroup.Controls.Add(this.passwordTextEdit);
            this.databaseGroup.Controls.Add(this.userNameLabel);
            this.databaseGroup.Controls.Add(this.passwordLabel);
            this.databaseGroup.Controls.Add(this.userNameTextEdit);
            this.databaseGroup.Location = new System.Drawing.Point(6, 151);
            this.databaseGroup.Name = GetResourceString(2412);
            this.databaseGroup.Size = new System.Drawing.Size(523, 122);
            this.databaseGroup.TabIndex = 6;
            this.databaseGroup.Text = GetResourceString(2442);
            // databaseLabel
            this.databaseLabel.AutoSize = true;
            this.databaseLabel.Location = new System.Drawing.Point(5, 31);
            this.databaseLabel.Name = GetResourceString(2462);
            this.databaseLabel.Size = new System.Drawing.Size(161, 13);
            this.databaseLabel.TabIndex = 0;
            this.databaseLabel.Text = GetResourceString(2478);
            // databaseTextEdit
            this.databaseTextEdit.Location = new System.Drawing.Point(8, 47);
            this.databaseTextEdit.Name = GetResourceString(2540);
            this.databaseTextEdit.Size = new System.Drawing.Size(510, 20);
            this.databaseTextEdit.TabIndex = 2;
            // passwordTextEdit
            this.passwordTextEdit.Location = new System.Drawing.Point(268, 86);
            this.passwordTextEdit.Name = GetResourceString(2572);
            this.passwordTextEdit.Properties.PasswordChar = '*';
            this.passwordTextEdit.Size = new System.Drawing.Size(249, 20);
            this.passwordTextEdit.TabIndex = 4;
            // userNameLabel
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Location = new System.Drawing.Point(5, 70);
            this.userNameLabel.Name = GetResourceString(2596);
            this.userNameLabel.Size = new System.Drawing.Size(62, 13);
            this.userNameLabel.TabIndex = 0;
            this.userNameLabel.Text = GetResourceString(2612);
            // passwordLabel
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(265, 70);
            this.passwordLabel.Name = GetResourceString(2636);
            this.passwordLabel.Size = new System.Drawing.Size(53, 13);
            this.passwordLabel.TabIndex = 0;
            this.passwordLabel.Text = GetResourceString(2652);
            // userNameTextEdit
            this.userNameTextEdit.Location = new System.Drawing.Point(8, 86);
            this.userNameTextEdit.Name = GetResourceString(2672);
            this.userNameTextEdit.Size = new System.Drawing.Size(241, 20);
            this.userNameTextEdit.TabIndex = 3;
            // webServiceGroup
            this.webServiceGroup.Controls.Add(this.webServiceInfoLabel);
            this.webServiceGroup.Controls.Add(this.serviceUrlLabel);
            this.webServiceGroup.Controls.Add(this.serviceUrlTextEdit);
            this.webServiceGroup.Location = new System.Drawing.Point(6, 37);
            this.webServiceGroup.Name = GetResourceString(2696);
            this.webServiceGroup.Size = new System.Drawing.Size(523, 108);
            this.webServiceGroup.TabIndex = 5;
            this.webServiceGroup.Text = GetResourceString(2726);
            // webServiceInfoLabel
            this.webServiceInfoLabel.Location = new System.Drawing.Point(5, 67);
            this.webServiceInfoLabel.Name = GetResourceString(2752);
            this.webServiceInfoLabel.Size = new System.Drawing.Size(513, 31);
            this.webServiceInfoLabel.TabIndex = 0;
            this.webServiceInfoLabel.Text = GetResourceString(2768);
            // serviceUrlLabel
            this.serviceUrlLabel.AutoSize = true;
            this.serviceUrlLabel.Location = new System.Drawing.Point(5, 28);
            this.serviceUrlLabel.Name = GetResourceString(3028);
            this.serviceUrlLabel.Size = new System.Drawing.Size(112, 13);
            this.serviceUrlLabel.TabIndex = 0;
            this.serviceUrlLabel.Text = GetResourceString(3044);
            // serviceUrlTextEdit
            this.serviceUrlTextEdit.EditValue = "";
            this.serviceUrlTextEdit.Location = new System.Drawing.Point(8, 44);
            this.serviceUrlTextEdit.MenuManager = this.ribbon;
            this.serviceUrlTextEdit.Name = GetResourceString(3088);
            this.serviceUrlTextEdit.Size = new System.Drawing.Size(510, 20);
            this.serviceUrlTextEdit.TabIndex = 1;
            // connectionInfoLabel
            this.connectionInfoLabel.AutoSize = true;
            this.connectionInfoLabel.Location = new System.Drawing.Point(3, 11);
            this.connectionInfoLabel.Name = GetResourceString(3102);
            this.connectionInfoLabel.Size = new System.Drawing.Size(277, 13);
            this.connectionInfoLabel.TabIndex = 0;
            this.connectionInfoLabel.Text = GetResourceString(3118);
            // completionWizardPage
            this.completionWizardPage.Name = GetResourceString(3230);
            this.completionWizardPage.Size = new System.Drawing.Size(365, 323);
            this.completionWizardPage.Visible = false;
            // connectingWizardPage
            this.connectingWizardPage.AllowBack = false;
            this.connectingWizardPage.AllowCancel = false;
            this.connectingWizardPage.AllowFinish = false;
            this.connectingWizardPage.AllowNext = false;
            this.connectingWizardPage.Controls.Add(this.connectingLabel);
            this.connectingWizardPage.DescriptionText = "";
            this.connectingWizardPage.Name = "xtraWizardPage2";
            this.connectingWizardPage.Size = new System.Drawing.Size(550, 312);
            this.connectingWizardPage.Text = GetResourceString(3304);
            // connectingLabel
            this.connectingLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.connectingLabel.Location = new System.Drawing.Point(3, 15);
            this.connectingLabel.Name = GetResourceString(3328);
            this.connectingLabel.Size = new System.Drawing.Size(523, 26);
            this.connectingLabel.TabIndex = 0;
            this.connectingLabel.Text = GetResourceString(3358);
            // selectTableWizardPage
            this.selectTableWizardPage.AllowBack = false;
            this.selectTableWizardPage.AllowCancel = false;
            this.selectTableWizardPage.Controls.Add(this.tableComboBox);
            this.selectTableWizardPage.Controls.Add(this.selectTableLabel);
            this.selectTableWizardPage.DescriptionText = "";
            this.selectTableWizardPage.Name = GetResourceString(3582);
            this.selectTableWizardPage.Size = new System.Drawing.Size(550, 312);
            this.selectTableWizardPage.Text = GetResourceString(3612);
            // tableComboBox
            this.tableComboBox.Location = new System.Drawing.Point(3, 27);
            this.tableComboBox.MenuManager = this.ribbon;
            this.tableComboBox.Name = "comboBoxEdit3";
            this.tableComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.tableComboBox.Properties.Sorted = true;
            this.tableComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.tableComboBox.Size = new System.Drawing.Size(212, 20);
            this.tableComboBox.TabIndex = 1;
            // selectTableLabel
            this.selectTableLabel.Location = new System.Drawing.Point(3, 8);
            this.selectTableLabel.Name = GetResourceString(3670);
            this.selectTableLabel.Size = new System.Drawing.Size(93, 13);
            this.selectTableLabel.TabIndex = 0;
            this.selectTableLabel.Text = GetResourceString(3700);
            // layoutsWizardPage
            this.layoutsWizardPage.AllowCancel = false;
            this.layoutsWizardPage.Controls.Add(this.availableLayoutsGroup);
            this.layoutsWizardPage.Controls.Add(this.layoutManagementGroup);
            this.layoutsWizardPage.DescriptionText = "";
            this.layoutsWizardPage.Name = GetResourceString(3742);
            this.layoutsWizardPage.Size = new System.Drawing.Size(550, 312);
            this.layoutsWizardPage.Text = GetResourceString(3774);
            // availableLayoutsGroup
            this.availableLayoutsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.availableLayoutsGroup.Controls.Add(this.dataGridView1);
            this.availableLayoutsGroup.Location = new System.Drawing.Point(163, 3);
            this.availableLayoutsGroup.Name = GetResourceString(3812);
            this.availableLayoutsGroup.Size = new System.Drawing.Size(384, 309);
            this.availableLayoutsGroup.TabIndex = 12;
            this.availableLayoutsGroup.Text = GetResourceString(3842);
            // dataGridView1
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.Location = new System.Drawing.Point(5, 26);
            this.dataGridView1.MainView = this.dataGridViewPrimary;
            this.dataGridView1.MenuManager = this.ribbon;
            this.dataGridView1.Name = GetResourceString(3880);
            this.dataGridView1.Size = new System.Drawing.Size(374, 278);
            this.dataGridView1.TabIndex = 6;
            this.dataGridView1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dataGridViewPrimary});
            // dataGridViewPrimary
            this.dataGridViewPrimary.GridControl = this.dataGridView1;
            this.dataGridViewPrimary.Name = "columnView1";
            this.dataGridViewPrimary.OptionsBehavior.Editable = false;
            this.dataGridViewPrimary.OptionsMenu.EnableColumnMenu = false;
            this.dataGridViewPrimary.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.dataGridViewPrimary.OptionsView.ShowGroupPanel = false;
            this.dataGridViewPrimary.OptionsView.ShowIndicator = false;
            // layoutManagementGroup
            this.layoutManagementGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.layoutManagementGroup.Controls.Add(this.saveLayoutLink);
            this.layoutManagementGroup.Controls.Add(this.duplicateLayoutLink);
            this.layoutManagementGroup.Controls.Add(this.editLayoutLink);
            this.layoutManagementGroup.Controls.Add(this.createLayoutLink);
            this.layoutManagementGroup.Location = new System.Drawing.Point(3, 3);
            this.layoutManagementGroup.Name = GetResourceString(3930);
            this.layoutManagementGroup.Size = new System.Drawing.Size(154, 309);
            this.layoutManagementGroup.TabIndex = 11;
            this.layoutManagementGroup.Text = GetResourceString(3774);
            this.layoutManagementGroup.Paint += new System.Windows.Forms.PaintEventHandler(this.OnLayoutManagementGroupPaint);
            // saveLayoutLink
            this.saveLayoutLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.saveLayoutLink.Location = new System.Drawing.Point(5, 83);
            this.saveLayoutLink.Name = GetResourceString(3968);
            this.saveLayoutLink.Size = new System.Drawing.Size(60, 13);
            this.saveLayoutLink.TabIndex = 5;
            this.saveLayoutLink.Text = GetResourceString(3990);
            this.saveLayoutLink.Click += new System.EventHandler(this.OnUploadLayout);
            // duplicateLayoutLink
            this.duplicateLayoutLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.duplicateLayoutLink.Location = new System.Drawing.Point(5, 64);
            this.duplicateLayoutLink.Name = GetResourceString(4016);
            this.duplicateLayoutLink.Size = new System.Drawing.Size(80, 13);
            this.duplicateLayoutLink.TabIndex = 4;
            this.duplicateLayoutLink.Text = GetResourceString(4056);
            this.duplicateLayoutLink.Click += new System.EventHandler(this.OnDuplicateLayout);
            // editLayoutLink
            this.editLayoutLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.editLayoutLink.Location = new System.Drawing.Point(5, 45);
            this.editLayoutLink.Name = GetResourceString(4092);
            this.editLayoutLink.Size = new System.Drawing.Size(54, 13);
            this.editLayoutLink.TabIndex = 1;
            this.editLayoutLink.Text = GetResourceString(4122);
            this.editLayoutLink.Click += new System.EventHandler(this.OnEditLayout);
            // createLayoutLink
            this.createLayoutLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.createLayoutLink.Location = new System.Drawing.Point(5, 26);
            this.createLayoutLink.Name = GetResourceString(4148);
            this.createLayoutLink.Size = new System.Drawing.Size(69, 13);
            this.createLayoutLink.TabIndex = 0;
            this.createLayoutLink.Text = GetResourceString(4182);
            this.createLayoutLink.Click += new System.EventHandler(this.OnCreateLayout);
            // Form1
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 487);
            this.Controls.Add(this.wizardControl1);
            this.Controls.Add(this.ribbon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Ribbon = this.ribbon;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Act! Table Layout Web";
            this.Load += new System.EventHandler(this.OnFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardControl1.ResumeLayout(false);
            this.connectionWizardPage.ResumeLayout(false);
            this.connectionWizardPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.databaseGroup)).EndInit();
            this.databaseGroup.ResumeLayout(false);
            this.databaseGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.databaseTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.webServiceGroup)).EndInit();
            this.webServiceGroup.ResumeLayout(false);
            this.webServiceGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serviceUrlTextEdit.Properties)).EndInit();
            this.connectingWizardPage.ResumeLayout(false);
            this.selectTableWizardPage.ResumeLayout(false);
            this.selectTableWizardPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tableComboBox.Properties)).EndInit();
            this.layoutsWizardPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.availableLayoutsGroup)).EndInit();
            this.availableLayoutsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPrimary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutManagementGroup)).EndInit();
            this.layoutManagementGroup.ResumeLayout(false);
            this.layoutManagementGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        
        #endregion
        
    }
}
