/*
 * Shows the entries of an XML log file in a list view with a detail pane below it, and prints or
 * exports them. The constructor sets up images and resources, points at the default log, and calls
 * ValidateLog, which appends any missing closing tags to the file on disk. It then calls
 * populateGrid, which streams Message elements into rows whose seven subitems follow the column
 * order. Selecting a row fills the detail pane from those subitems, and the toolbar can reload the
 * log, export it to HTML through an embedded XSL stylesheet, or switch to another file. Both kinds
 * of printing share one PrintDocument: pd_PrintPagesX is its default page handler, and PrintPane
 * swaps in pd_PrintPane for a single entry.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
using System.Text;
using System.Drawing.Printing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;

using Act.Shared.Images;
using Act.Shared.Windows.Forms;

#endregion

namespace Act.Shared.Diagnostics
{
	#region Class Viewer

	/// <summary>
	/// Form that displays the entries of the application log.
	/// </summary>
	public sealed class Viewer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns the image list created in InitializeComponent, so disposing it in Dispose releases
		/// that list.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolBarButton tlbbutHTML;
		private System.Windows.Forms.MenuItem menuItemPrintPane;
		private System.Windows.Forms.ContextMenu contextMenuPrintPane;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog;
		private System.Windows.Forms.MenuItem menuItemPageSetup;
		private System.Windows.Forms.MenuItem menuItemPrint;
		private System.Windows.Forms.MenuItem menuItemPrintPreview;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemPrinting;
		private System.Windows.Forms.ContextMenu contextMenu;
		private Act.Shared.Windows.Forms.PrintPreviewDialog printPreviewDialog;
		private System.Windows.Forms.PrintDialog printDialog;
		/// <summary>
		/// Shared by full-log printing, preview and single-entry printing; PrintPane temporarily
		/// replaces its PrintPage handler.
		/// </summary>
		private System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
		private System.Windows.Forms.ToolBarButton tlbbutprint;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.Panel panelsub;
		private System.Windows.Forms.Splitter split;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ListView lstview;
		private System.Windows.Forms.StatusBar statbar;
		private System.Windows.Forms.ImageList imglst;
		private System.Windows.Forms.ToolBarButton tlbbutrefresh;
		private System.Windows.Forms.ToolBar toolBar;
		/// <summary>
		/// Reused: populateGrid reads the log through it, and ExportToHTML reads the embedded
		/// stylesheet through it.
		/// </summary>
		private System.Xml.XmlTextReader reader;
		private System.IO.FileStream fs;
		private TraceSwitch traceSwitch;
		private System.Resources.ResourceManager ResMan;
		/// <summary>
		/// Standard format strings: "d" gives the culture's short date and "T" its long time.
		/// </summary>
		private const string DATEFORMAT = "d";
		private const string TIMEFORMAT = "T";
		/// <summary>
		/// Index of the next list row to print, kept between PrintPage calls so each page resumes
		/// where the last one stopped; 0 also marks the first page, which gets the header.
		/// </summary>
		private int curline;
		/// <summary>
		/// Page number for the footer, incremented just before each footer is drawn.
		/// </summary>
		private int curPage;
		private System.Windows.Forms.Panel panelLeft;
		private System.Windows.Forms.PictureBox pic;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox txtMsg;
		private System.Windows.Forms.Label lblWhen;
		private System.Windows.Forms.ToolBarButton tlbbutBrowse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Drawing.Printing.PrinterSettings settings;
		/// <summary>
		/// Full path of the log being shown; the Browse button replaces it.
		/// </summary>
		private string logFileName;
		/// <summary>
		/// Set by ValidateLog; false when the log could not be read or repaired.
		/// </summary>
		public static bool validated;

		#region Constructors and Disposers

		/// <summary>
		/// Default constructor.
		/// </summary>
		public Viewer()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// Must run after InitializeComponent because it clears and refills the image list that
			// InitializeComponent loaded from resources.
			GetBrandedImages();

			// Must exist before any GetString call, including the document name below and the
			// format strings used by populateGrid.
			this.ResMan = new ResourceManager("Act.Shared.Diagnostics.LogViewer.locres", this.GetType().Module.Assembly);

			this.traceSwitch = new TraceSwitch(typeof(Viewer).Module.Assembly);
			this.toolBar.Appearance = ToolBarAppearance.Flat;
			// Index 1 is the information image, used as the detail icon until a row is selected.
			this.pic.Image = this.imglst.Images[1];
			this.pd.DocumentName = this.ResMan.GetString("docname");
			this.pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPagesX);

			// Called with null arguments only to size the detail pane and message column before
			// the form is shown.
			this.frmViewer_Resize(null, null); // Resize narrative panes
			this.logFileName = GetAppDataPath() + LoggerInformation.FileName;
			// The grid is filled only when the file could be read; if it could not, ValidateLog
			// has already shown a message.
			bool validated = this.ValidateLog();
			if (validated)
				this.populateGrid();
		}

		/// <summary>
		/// obtain the branded icons.
		/// </summary>
		private void GetBrandedImages()
		{
			Icon = ImageManager.GetIcon("default_application.ico");
			// The order of the Adds fixes the indices: 1 information, 2 alert and 3 error are what
			// getSeverity returns for each row's image.
			imglst.Images.Clear();
			imglst.TransparentColor = Color.Transparent;
			imglst.Images.Add(ImageManager.GetImageFromIco("recurring.ico", ImageSize.Small));
			imglst.Images.Add(ImageManager.GetImageFromIco("information.ico", ImageSize.Small));
			imglst.Images.Add(ImageManager.GetImageFromIco("alert.ico", ImageSize.Small));
			imglst.Images.Add(ImageManager.GetImageFromIco("error.ico", ImageSize.Small));
			imglst.Images.Add(ImageManager.GetImageFromIco("print.ico", ImageSize.Small));
			imglst.Images.Add(ImageManager.GetImageFromIco("print.ico", ImageSize.Small));
			imglst.Images.Add(ImageManager.GetImageFromIco("undo.ico", ImageSize.Small));
			imglst.Images.Add(ImageManager.GetImageFromIco("folder.ico", ImageSize.Small));			
		}

		// Overloaded constructor
		public Viewer(bool showLast) : this()
		{
			// Select the last record in the list view
			if (showLast)
			{
				// The base constructor has already filled the list, so the last row exists here if
				// the log had entries.
				int count = this.lstview.Items.Count;
				if (count > 0)
				{
					ListViewItem lastitem = this.lstview.Items[count-1];
					lastitem.Selected = true;
					lastitem.EnsureVisible();
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( this.components != null )
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Viewer));
			this.contextMenuPrintPane = new System.Windows.Forms.ContextMenu();
			this.menuItemPrintPane = new System.Windows.Forms.MenuItem();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.imglst = new System.Windows.Forms.ImageList(this.components);
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItemPrinting = new System.Windows.Forms.MenuItem();
			this.menuItemPrintPreview = new System.Windows.Forms.MenuItem();
			this.menuItemPrint = new System.Windows.Forms.MenuItem();
			this.menuItemPageSetup = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.tlbbutrefresh = new System.Windows.Forms.ToolBarButton();
			this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			this.tlbbutHTML = new System.Windows.Forms.ToolBarButton();
			this.printPreviewDialog = new Act.Shared.Windows.Forms.PrintPreviewDialog();
			this.split = new System.Windows.Forms.Splitter();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.panelsub = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtMsg = new System.Windows.Forms.TextBox();
			this.lblWhen = new System.Windows.Forms.Label();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.pic = new System.Windows.Forms.PictureBox();
			this.statbar = new System.Windows.Forms.StatusBar();
			this.lstview = new System.Windows.Forms.ListView();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.tlbbutprint = new System.Windows.Forms.ToolBarButton();
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.tlbbutBrowse = new System.Windows.Forms.ToolBarButton();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.panelsub.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pic)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenuPrintPane
			// 
			this.contextMenuPrintPane.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {this.menuItemPrintPane});
			// 
			// menuItemPrintPane
			// 
			this.menuItemPrintPane.Index = 0;
			resources.ApplyResources(this.menuItemPrintPane, "menuItemPrintPane");
			this.menuItemPrintPane.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader5
			// 
			resources.ApplyResources(this.columnHeader5, "columnHeader5");
			// 
			// columnHeader4
			// 
			resources.ApplyResources(this.columnHeader4, "columnHeader4");
			// 
			// imglst
			// 
			this.imglst.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglst.ImageStream")));
			this.imglst.TransparentColor = System.Drawing.Color.Silver;
			this.imglst.Images.SetKeyName(0, "");
			this.imglst.Images.SetKeyName(1, "");
			this.imglst.Images.SetKeyName(2, "");
			this.imglst.Images.SetKeyName(3, "");
			this.imglst.Images.SetKeyName(4, "");
			this.imglst.Images.SetKeyName(5, "");
			this.imglst.Images.SetKeyName(6, "");
			this.imglst.Images.SetKeyName(7, "folder.ico");
			// 
			// columnHeader8
			// 
			resources.ApplyResources(this.columnHeader8, "columnHeader8");
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {this.menuItemPrinting,
				this.menuItem2});
			// 
			// menuItemPrinting
			// 
			this.menuItemPrinting.Index = 0;
			this.menuItemPrinting.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {
														this.menuItemPrintPreview,
														this.menuItemPrint,
														this.menuItemPageSetup});
			resources.ApplyResources(this.menuItemPrinting, "menuItemPrinting");
			// 
			// menuItemPrintPreview
			// 
			this.menuItemPrintPreview.Index = 0;
			resources.ApplyResources(this.menuItemPrintPreview, "menuItemPrintPreview");
			this.menuItemPrintPreview.Click += new System.EventHandler(this.menuItemPrintPreview_Click);
			// 
			// menuItemPrint
			// 
			this.menuItemPrint.Index = 1;
			resources.ApplyResources(this.menuItemPrint, "menuItemPrint");
			this.menuItemPrint.Click += new System.EventHandler(this.menuItemPrint_Click_1);
			// 
			// menuItemPageSetup
			// 
			this.menuItemPageSetup.Index = 2;
			resources.ApplyResources(this.menuItemPageSetup, "menuItemPageSetup");
			this.menuItemPageSetup.Click += new System.EventHandler(this.menuItemPageSetup_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			resources.ApplyResources(this.menuItem2, "menuItem2");
			// 
			// tlbbutrefresh
			// 
			resources.ApplyResources(this.tlbbutrefresh, "tlbbutrefresh");
			this.tlbbutrefresh.Name = "tlbbutrefresh";
			// 
			// tlbbutHTML
			// 
			resources.ApplyResources(this.tlbbutHTML, "tlbbutHTML");
			this.tlbbutHTML.Name = "tlbbutHTML";
			// 
			// printPreviewDialog
			// 
			resources.ApplyResources(this.printPreviewDialog, "printPreviewDialog");
			this.printPreviewDialog.Document = null;
			this.printPreviewDialog.MinimizeBox = false;
			this.printPreviewDialog.Name = "printPreviewDialog";
			this.printPreviewDialog.ShowInTaskbar = false;
			this.printPreviewDialog.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.printPreviewDialog.UseAntiAlias = false;
			this.printPreviewDialog.WindowState = FormWindowState.Maximized;
			// 
			// split
			// 
			this.split.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.split, "split");
			this.split.Name = "split";
			this.split.TabStop = false;
			// 
			// columnHeader7
			// 
			resources.ApplyResources(this.columnHeader7, "columnHeader7");
			// 
			// panelsub
			// 
			this.panelsub.BackColor = System.Drawing.Color.White;
			this.panelsub.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelsub.Controls.Add(this.panel1);
			this.panelsub.Controls.Add(this.panelLeft);
			resources.ApplyResources(this.panelsub, "panelsub");
			this.panelsub.Name = "panelsub";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.txtMsg);
			this.panel1.Controls.Add(this.lblWhen);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// txtMsg
			// 
			this.txtMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.txtMsg, "txtMsg");
			this.txtMsg.Name = "txtMsg";
			// 
			// lblWhen
			// 
			this.lblWhen.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.lblWhen, "lblWhen");
			this.lblWhen.Name = "lblWhen";
			// 
			// panelLeft
			// 
			this.panelLeft.Controls.Add(this.pic);
			resources.ApplyResources(this.panelLeft, "panelLeft");
			this.panelLeft.Name = "panelLeft";
			// 
			// pic
			// 
			resources.ApplyResources(this.pic, "pic");
			this.pic.Name = "pic";
			this.pic.TabStop = false;
			// 
			// statbar
			// 
			resources.ApplyResources(this.statbar, "statbar");
			this.statbar.Name = "statbar";
			// 
			// lstview
			// 
			this.lstview.Columns.AddRange(
				new System.Windows.Forms.ColumnHeader[] {
															this.columnHeader1,
															this.columnHeader2,
															this.columnHeader3,
															this.columnHeader4,
															this.columnHeader5,
															this.columnHeader7,
															this.columnHeader8});
			this.lstview.ContextMenu = this.contextMenuPrintPane;
			resources.ApplyResources(this.lstview, "lstview");
			this.lstview.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstview.FullRowSelect = true;
			this.lstview.MultiSelect = false;
			this.lstview.Name = "lstview";
			this.lstview.SmallImageList = this.imglst;
			this.lstview.UseCompatibleStateImageBehavior = false;
			this.lstview.View = System.Windows.Forms.View.Details;
			this.lstview.SelectedIndexChanged += new EventHandler(this.lstview_SelectedIndexChanged);
			// 
			// toolBar
			// 
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.Buttons.AddRange(
				new System.Windows.Forms.ToolBarButton[] {
															 this.tlbbutrefresh,
															 this.tlbbutprint,
															 this.tlbbutHTML,
															 this.tlbbutBrowse});
			this.toolBar.ImageList = this.imglst;
			this.toolBar.Name = "toolBar";
			this.toolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// tlbbutprint
			// 
			this.tlbbutprint.DropDownMenu = this.contextMenu;
			resources.ApplyResources(this.tlbbutprint, "tlbbutprint");
			this.tlbbutprint.Name = "tlbbutprint";
			this.tlbbutprint.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			// 
			// printDialog
			// 
			this.printDialog.AllowSelection = true;
			this.printDialog.AllowSomePages = true;
			// 
			// tlbbutBrowse
			// 
			resources.ApplyResources(this.tlbbutBrowse, "tlbbutBrowse");
			this.tlbbutBrowse.Name = "tlbbutBrowse";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "*.xml";
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// Viewer
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lstview);
			this.Controls.Add(this.split);
			this.Controls.Add(this.panelsub);
			this.Controls.Add(this.statbar);
			this.Controls.Add(this.toolBar);
			this.Name = "Viewer";
			this.Resize += new System.EventHandler(this.frmViewer_Resize);
			this.panelsub.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pic)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Opened from the list view's context menu; it prints only when a row is selected, because
		/// pd_PrintPane draws what the detail pane shows.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			if (this.lstview.SelectedItems.Count > 0)
				this.PrintPane();
		}

		private void menuItemPageSetup_Click(object sender, System.EventArgs e)
		{
			this.PageSetup();
		}

		private void menuItemPrint_Click_1(object sender, System.EventArgs e)
		{
			this.PrintAll();
		}

		private void menuItemPrintPreview_Click(object sender, System.EventArgs e)
		{
			this.PrintPreview();
		}

		/// <summary>
		/// Subitem indices follow the array built in populateGrid: 0 severity, 1 type, 2 date, 3
		/// time, 4 category, 5 message, 6 stack trace.
		/// </summary>
		private void lstview_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try 
			{
				if (this.lstview.SelectedItems.Count > 0)
				{		
					ListViewItem SItem = lstview.SelectedItems[0];
					// Record Image
					this.pic.Image = this.imglst.Images[SItem.ImageIndex];

					// Record Message
					StringBuilder newMsg = new StringBuilder();
					// FORMAT_MSG receives severity, type and message; the stack trace is appended
					// after the formatted text.
					newMsg.AppendFormat (this.ResMan.GetString("FORMAT_MSG"),
						SItem.SubItems[0].Text,
						SItem.SubItems[1].Text,
						SItem.SubItems[5].Text);

					this.txtMsg.Text = newMsg.ToString() + SItem.SubItems[6].Text;

					// Record Date and time
					newMsg = new StringBuilder();
					newMsg.AppendFormat (this.ResMan.GetString("FORMAT_DATETIME"),
						SItem.SubItems[2].Text,
						SItem.SubItems[3].Text);
					this.lblWhen.Text = newMsg.ToString();
				}
			}
			catch (Exception ex) 
			{
				if (this.traceSwitch.TraceError)
					Trace.WriteLine ("Logviewer: " + ex.Message, TraceCategory.Application, TraceLevel.Error);
				// Rethrows after tracing, so the exception reaches the caller of the event.
				throw ex;
			}
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// get button name
			string key = e.Button.Text;
			// Buttons are told apart by their displayed text, so two buttons with the same
			// localized text would both match the first branch.
			if (key == this.tlbbutrefresh.Text)
			{
				this.populateGrid();
			}
			else if (key == this.tlbbutHTML.Text)
			{
				this.ExportToHTML();
			}
			else if (key == this.tlbbutBrowse.Text)
			{
				if( this.openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// Use the new selected file
					this.logFileName = this.openFileDialog1.FileName;
					// populateGrid runs whatever ValidateLog returns; if the file cannot be
					// opened, its catch leaves an empty grid with a count of 0.
					this.ValidateLog();
					this.populateGrid();
				}
			}
		}

		private void frmViewer_Resize(object sender, System.EventArgs e)
		{
            // Shrinks the detail pane to a third of the form when it is taller than both a third
            // and the space left under the toolbar and status bar, then runs again. Example:
            // Height 600, pane 450, toolbar plus status 200: 450 > 200 and 450 > 400, so the pane
            // becomes 200; on the second call 200 > 200 is false and the else branch runs.
            if(WindowState == FormWindowState.Normal && panelsub.Height > Height / 3 && panelsub.Height > (Height - (toolBar.Height + statbar.Height)))
			{
				panelsub.Height = Height / 3;
				frmViewer_Resize(null, null);
			}
			else
			{
				// Column index 5 is the message column; it takes the form width left after the
				// first five columns, less 12.
				this.lstview.Columns[5].Width = this.Width - (this.columnHeader1.Width + this.columnHeader2.Width 
					+ this.columnHeader3.Width + this.columnHeader4.Width + this.columnHeader5.Width + 12);
			}
		}
		#endregion

		#region non-public methods
		private string GetAppDataPath()
		{
			// The result is joined directly to a file name with no separator added.
			return LoggerInformation.LogDirectoryPath;
		}

		private void populateGrid()
		{
			try
			{
				// Clearing first makes a refresh replace rows instead of adding duplicates.
				statbar.Text = String.Empty;
				lstview.Items.Clear();
				txtMsg.Text = String.Empty;
				lblWhen.Text = String.Empty;

				this.fs = new FileStream(this.logFileName, FileMode.Open, FileAccess.Read);
				this.reader = new XmlTextReader (this.fs);
				// With no resolver, external DTDs and entities referenced by the log are not
				// fetched.
				this.reader.XmlResolver = null;
				LogMessage logMessage;
				while (this.reader.Read())
				{
					if (this.reader.NodeType == XmlNodeType.Element && this.reader.LocalName.Equals("Message"))
					{
						// Get the attributes.
						logMessage = new LogMessage();
						// Message elements without attributes produce no row.
						if (reader.AttributeCount > 0)
						{
							logMessage.type = this.reader.GetAttribute("Type");
							logMessage.loctype = TraceFormatter.FormatMsg(logMessage.type);
							// DateTime.Parse uses the current culture; a timestamp it cannot parse
							// throws into the catch below, which stops the load but keeps the rows
							// already added.
							DateTime logDate = DateTime.Parse(reader.GetAttribute("Timestamp"));
							logMessage.date = logDate.ToString(DATEFORMAT, DateTimeFormatInfo.CurrentInfo);
							logMessage.time = logDate.ToString (TIMEFORMAT, DateTimeFormatInfo.CurrentInfo);
							logMessage.severity = this.reader.GetAttribute("Severity");
							logMessage.category = this.reader.GetAttribute("Category");
							// Now localize the text representations.
							logMessage.locsev = TraceFormatter.FormatEnum (typeof (TraceLevel), 
								Enum.Parse (typeof (TraceLevel), logMessage.severity));
							logMessage.loccat = TraceFormatter.FormatEnum (typeof (TraceCategory), 
								Enum.Parse (typeof (TraceCategory), logMessage.category));

							// Get the child elements.
							if (!this.reader.IsEmptyElement)
							{
								// Moves back from the attributes to the element so that Depth is
								// the element's own depth.
								this.reader.MoveToElement();
								int msgDepth = this.reader.Depth;
								bool advanced = false;
								// ReadElementString already leaves the reader on the node after
								// the end tag, so the advanced flag skips Read once. Example: for
								// ErrorType followed by a Message child, calling Read after
								// ErrorType would step over the Message start tag.
								while (advanced || this.reader.Read())
								{
									advanced = false;
									// Only the end tag at the depth of the outer Message element
									// ends the entry; nested end tags sit deeper.
									if (this.reader.NodeType == XmlNodeType.EndElement && this.reader.Depth == msgDepth)
									{
										break; // Exit out of loop after EndElement.
									}
									// Empty child elements are skipped, so their fields keep their
									// default values.
									if (this.reader.NodeType == XmlNodeType.Element && !this.reader.IsEmptyElement)
									{
										// If it's not not empty, then it has application supplied error type: message.
										switch (this.reader.LocalName)
										{
											case "ErrorType":
												// DecodeName turns _xHHHH_ escapes, as produced by
												// XmlConvert.EncodeName, back into characters.
												logMessage.errortype = XmlConvert.DecodeName(this.reader.ReadElementString());
												advanced = true;
												break;
											case "Message":
												logMessage.message = XmlConvert.DecodeName(this.reader.ReadElementString());
												advanced = true;
												break;
											case "StackTrace":
												logMessage.stacktrace = XmlConvert.DecodeName(this.reader.ReadElementString());
												advanced = true;
												break;
										}
									}
								}
							}
							// This order defines the subitem indices used by the selection handler
							// and the printing code; the first element becomes the item's Text.
							string[] msg = {logMessage.locsev,
											logMessage.loctype,
											logMessage.date,
											logMessage.time,
											logMessage.loccat,
											logMessage.message, 
											logMessage.stacktrace };
							// getSeverity returns the image list index shown at the start of the
							// row.
							this.lstview.Items.Add (new ListViewItem (msg, this.getSeverity (logMessage.severity)));
						}
					}
				}
				if (this.fs != null)					
				{
					this.fs.Close();
				}
				this.showNumMsgs();
			}
			catch 
			{
				// Any failure, including a missing file, ends up here: rows read so far stay, and
				// the count is still shown.
				if (this.fs != null)
				{
					this.fs.Close();
				}
				this.showNumMsgs();
			}
		}
		
		/// <summary>
		/// Writes the same "count plus label" text to the status bar and the detail message box.
		/// </summary>
		private void showNumMsgs()
		{
			try 
			{
				int count = this.lstview.Items.Count;
				StringBuilder msg = new StringBuilder();
				msg.AppendFormat (this.ResMan.GetString("FORMAT_LOGMSGS"),
					count.ToString(), this.ResMan.GetString("logmsgs"));
				this.statbar.Text = msg.ToString();
				this.txtMsg.Text = msg.ToString();
			}
			catch (Exception ex) 
			{
				if (this.traceSwitch.TraceError)
					Trace.WriteLine ("Logviewer: " + ex.Message, TraceCategory.Application, TraceLevel.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Returns an image index: Info 1, Warning 2, Error 3; Off and Verbose keep the default 1,
		/// and text that names no TraceLevel throws after tracing.
		/// </summary>
		private int getSeverity (string severity)
		{
			int nSeverity = 1; // Use information as the default.
			try 
			{
				switch ((TraceLevel) Enum.Parse (typeof (TraceLevel), severity))
				{
					case TraceLevel.Info:
						nSeverity = 1;
						break;
					case TraceLevel.Warning:
						nSeverity = 2;
						break;
					case TraceLevel.Error:
						nSeverity = 3;
						break;
				}
			}			
			catch (Exception ex) 
			{
				if (this.traceSwitch.TraceError)
					Trace.WriteLine ("Logviewer: " + ex.Message, TraceCategory.Application, TraceLevel.Error);
				throw ex;
			}
			return nSeverity;
		}

		private void PageSetup()
		{
			try 
			{
				// The dialog edits pd's settings directly, so the next print or preview uses the
				// chosen page setup.
				this.pageSetupDialog.Document = this.pd;
				this.pageSetupDialog.ShowDialog();
				this.settings = pd.PrinterSettings;
			}
			catch 
			{
				MessageBox.Show(this.ResMan.GetString("ERR_PRINT"), this.ResMan.GetString("ERR_PRINT_CAPTION"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void PrintAll()
		{
			try
			{
				// Resetting both counters makes the print start at the first row, with the header
				// and column titles.
				this.curline = 0;
				this.curPage = 0;
				this.printDialog.Document = this.pd;
				if (this.printDialog.ShowDialog() == DialogResult.OK)
				{
					this.pd.Print();
				}
			}
			catch
			{
				MessageBox.Show(this.ResMan.GetString("ERR_PRINT"), this.ResMan.GetString("ERR_PRINT_CAPTION"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void PrintPreview()
		{
			try 
			{
				// The preview renders by raising pd's PrintPage, so the counters must be reset as
				// they are before printing.
				this.curPage = 0;
				this.curline = 0;
				this.printPreviewDialog.Document = this.pd;
				this.printPreviewDialog.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
				this.printPreviewDialog.ShowDialog();
			} 
			catch 
			{
				MessageBox.Show(this.ResMan.GetString("ERR_PRINT"), this.ResMan.GetString("ERR_PRINT_CAPTION"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void PrintPane()
		{
			try
			{
				// No print dialog is shown here; pd prints with its current settings.
				this.pd.PrintPage -= new PrintPageEventHandler(this.pd_PrintPagesX);
				this.pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPane);
				try
				{
					this.pd.Print();
				}
				finally
				{
					// Runs in finally so that pd_PrintPagesX is restored even when printing
					// throws.
					this.pd.PrintPage -= new PrintPageEventHandler(this.pd_PrintPane);
					this.pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPagesX);
				}
			}
			catch 
			{
				MessageBox.Show(this.ResMan.GetString("ERR_PRINT"), this.ResMan.GetString("ERR_PRINT_CAPTION"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Shortens curItem in place when it is wider than the space from curwidth to the right
		/// margin. It removes characters from the end until the text plus the CHOP_CHARS marker
		/// fits, then appends the marker, and returns true if it cut anything. Example: margin
		/// width 600 and curwidth 500 give remwidth 100; with an item 160 wide and a marker 12
		/// wide, test is 60, and characters are removed until the text is at most 88 wide.
		/// </summary>
		private bool ChopString(PrintPageEventArgs ev, ref string curItem, Font printFont, float curwidth)
		{
			bool bSplit = false;
			string chopString = this.ResMan.GetString("CHOP_CHARS");
			int remwidth = ev.MarginBounds.Width - (int)curwidth;
			Graphics g = ev.Graphics;
			int cutwidth = (int)g.MeasureString(chopString, printFont).Width;
			int test = (int) g.MeasureString(curItem, printFont).Width - remwidth; 
			if (test > 0)
			{
                int len = curItem.Length - 1;
                StringBuilder sb = new StringBuilder(curItem, curItem.Length);
                int remainder = cutwidth - remwidth;
                while(len >= 0 && ((int)g.MeasureString(sb.ToString(), printFont).Width + remainder > 0))
                {	
                    sb.Remove(len--, 1);
                }
                sb.Append(chopString);
                curItem = sb.ToString();
				bSplit = true;
			}
			return bSplit;
		}

		/// <summary>
		/// Prints one page: the header, the detail image with the message text on the same line
		/// (curLeftPos is not recomputed between them), then the date and time on the next line,
		/// then footer page 1. HasMorePages is never set, so the document ends after this page.
		/// </summary>
		private void pd_PrintPane(object sender, PrintPageEventArgs ev)
		{
			try
			{
				float fontHeight = 0;
				float curLeftPos = 0;
				int printCount = 0;
				float left = ev.MarginBounds.Left;
				float top = ev.MarginBounds.Top;
				Font printFont = new Font(this.ResMan.GetString("PRINTFONT"), 10);
				Font bigFont = new Font(this.ResMan.GetString("BIGFONT"), 14, FontStyle.Underline);
				// Despite its name, this is the number of text lines that fit between the top and
				// bottom margins.
				fontHeight = ev.MarginBounds.Height/printFont.GetHeight(ev.Graphics);
				Graphics g = ev.Graphics;
				StringFormat Format = new StringFormat();

				// Print the header information
				this.DrawHeader(ev, this.ResMan.GetString("paneheader")); 
				
				// Print Image
				curLeftPos = top + printCount * printFont.GetHeight (ev.Graphics);
				g.DrawImage (this.pic.Image, left, curLeftPos, pic.Image.Size.Width, pic.Image.Size.Height);
				printCount++;

				// Print message
				string curItem = this.txtMsg.Text;
				int remwidth = (int)(ev.Graphics.MeasureString(curItem, printFont).Width + pic.Image.Size.Width) - ev.MarginBounds.Width; 
				ChopString(ev, ref curItem, printFont, 0);
				g.DrawString(curItem, printFont, Brushes.Black, left + pic.Image.Size.Width, curLeftPos, Format);
				printCount++;
        
				// Print Date and Time
				curLeftPos = top + printCount * printFont.GetHeight (ev.Graphics);
				curItem = this.lblWhen.Text;
				remwidth = (int)(ev.Graphics.MeasureString(curItem, printFont).Width) - ev.MarginBounds.Width; 
				ChopString(ev, ref curItem, printFont, 0);
				g.DrawString(curItem, printFont, Brushes.Black, left, curLeftPos, Format);

				printCount++;

				// Print the footer
				this.DrawFooter(ev, 1); // Only one page.
 			}
			catch
			{
				MessageBox.Show(this.ResMan.GetString("ERR_PRINT"), this.ResMan.GetString("ERR_PRINT_CAPTION"), 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}

		}


		/// <summary>
		/// Prints the list one page per call: it fills lines until the page is full or the rows run
		/// out, then sets HasMorePages so the document calls it again for the next page.
		/// </summary>
		private void pd_PrintPagesX(object sender, PrintPageEventArgs ev)
		{
			try
			{
				float fontHeight = 0;
				float curLeftPos = 0;
				int printCount = 0;
				float left = ev.MarginBounds.Left;
				float top = ev.MarginBounds.Top;
				Font printFont = new Font(this.ResMan.GetString("PRINTFONT"), 10);
                Font headerFont = new Font(this.ResMan.GetString("PRINTFONT"), 10, FontStyle.Regular);
                int columnCount = this.lstview.Columns.Count; 
				fontHeight = ev.MarginBounds.Height/printFont.GetHeight(ev.Graphics);
                Graphics g = ev.Graphics;
                StringFormat Format = new StringFormat();
 

				// Initialize the page if first time.
				if (this.curline == 0)
				{
					this.curPage = 0;
					// Print the header information
					this.DrawHeader(ev, this.ResMan.GetString("logheader")); 
					printCount++;
				}
					
				// Column titles print only on the first page, stopping before the last column or
				// at the first title that would cross the right margin. Each title is offset by
				// the list view column width plus 10.
				if (columnCount > 0 && this.curline == 0)
				{
					int j = 0;
					float curColumnWidth = 0;
					string curItem =  this.lstview.Columns[j].Text;
					curLeftPos = top + printCount * headerFont.GetHeight(ev.Graphics);
					while (j < columnCount-1 && 
						curColumnWidth + g.MeasureString(curItem, headerFont).Width < ev.MarginBounds.Width)
					{
						g.DrawString(curItem, headerFont, Brushes.Black, left + curColumnWidth, 
							curLeftPos, Format);
						curColumnWidth = curColumnWidth + this.lstview.Columns[j].Width + 10;
						j = j + 1;
						if (j < columnCount)
						{	curItem = this.lstview.Columns[j].Text; }
					}
					printCount++;
				}
                
				// Don't allow the text to touch the right margin. 
				int xAdjust = (int)g.MeasureString("i", printFont).Width;

				// Print out message rows and columns until the page is full.
				while (printCount < fontHeight && this.curline < this.lstview.Items.Count)
				{
					ListViewItem nxtLine = this.lstview.Items[this.curline];
				
					// Print the image in the left-most column.
					curLeftPos = top + printCount * printFont.GetHeight (ev.Graphics);
					// Each row image is drawn at the size of the detail image.
					g.DrawImage (this.imglst.Images[nxtLine.ImageIndex], left, curLeftPos, pic.Image.Size.Width, pic.Image.Size.Height);

					float curColumnWidth = 0;
					// Print the rest of the columns
					string curItem = nxtLine.Text;
                    // With i = -1 it prints the item Text, shifted right by the image width. Then
                    // subitems 1 to columnCount-2 follow, so with 7 columns the stack trace, the
                    // last one, is not printed.
                    for (int i = -1; i < columnCount-2; i++)
					{
						if (i >= 0)
						{
							curColumnWidth = curColumnWidth + this.lstview.Columns[i].Width + 10; 
							curItem = nxtLine.SubItems[i+1].Text;
						}
						bool bSplit = this.ChopString(ev, ref curItem, printFont, curColumnWidth);
						g.DrawString(curItem, printFont, Brushes.Black, left + ((i < 0) ? pic.Image.Size.Width : curColumnWidth), 
							curLeftPos, Format);
						// Once a column is cut at the right margin, the rest of that row is
						// skipped.
						if (bSplit)
						{ break; }
					}
					// Increment the line
					printCount++;
					this.curline = this.curline + 1;
				} 

				// Print the footer
				this.DrawFooter(ev, ++this.curPage);
				// Adjust for remaining narrative
				if (this.curline < this.lstview.Items.Count)
				{ ev.HasMorePages = true; }
				else 
				{ ev.HasMorePages = false; }
			}
			catch
			{
				// HasMorePages stays false here, so a failure ends the print job after this
				// message.
				MessageBox.Show(this.ResMan.GetString("ERR_PRINT"), this.ResMan.GetString("ERR_PRINT_CAPTION"), 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}

		}

		
		/// <summary>
		/// Draws the logo at a fixed 186 by 86 at y = 10, above the top margin, and places the
		/// title to its right using the bitmap's own width and half its height.
		/// </summary>
		private void DrawHeader(PrintPageEventArgs ev, string header)
		{
			Font bigFont = new Font(this.ResMan.GetString("BIGFONT"), 12, FontStyle.Regular);
            Bitmap images = new Bitmap(ImageManager.GetImageByName("logo.bmp"));
			ev.Graphics.DrawImage(images, ev.MarginBounds.Left, 10, 186, 86);
			ev.Graphics.DrawString(header, bigFont, Brushes.Black, ev.MarginBounds.Left + images.Width + 20, 
				images.Height/2);
		}

		private void DrawFooter(PrintPageEventArgs ev, int page)
		{
			 Font footFont = new Font(this.ResMan.GetString("BIGFONT"), 6);
			// Footer baseline is 60 units above the page bottom: a timestamp 50 from the left, the
			// page number ending at the page centre, and the footer text ending 50 from the right
			// edge.
			float top = ev.PageBounds.Height - 60;
			ev.Graphics.DrawString(DateTime.Now.ToString(), footFont, Brushes.Black, 50, top); 
            ev.Graphics.DrawString(page.ToString(), footFont, Brushes.Black, (ev.PageBounds.Width / 2) - ev.Graphics.MeasureString(page.ToString(), footFont).Width, top);
			string footer = this.ResMan.GetString("footer");
			ev.Graphics.DrawString(footer, footFont, Brushes.Black, ev.PageBounds.Width - ( ev.Graphics.MeasureString(footer, footFont).Width + 50 ), top);
		}

		/// <summary>
		/// Writes an HTML rendering of the log next to the log directory's other files and opens it
		/// with the program associated with that file type.
		/// </summary>
		private void ExportToHTML()
		{
			// Stylizes the file into HTML format.
			string xmlFile = this.logFileName;	
			string HTMLFile = GetAppDataPath() + ResMan.GetString("HTMLfilename");	
			try 
			{	
				// Repairs missing closing tags first, so doc.Load below can parse the log.
				this.ValidateLog();
                this.reader = new XmlTextReader(this.GetType().Module.Assembly.GetManifestResourceStream("Act.Shared.Diagnostics.LogViewer.LOG.xsl"));
                XslCompiledTransform transform = new XslCompiledTransform();
                transform.Load(this.reader, null, null);
				XmlDocument doc = new XmlDocument();
				doc.Load (xmlFile);	

				bool decode = false;
				string xml = doc.InnerXml;				
				try 
				{
					// Decodes escaped names across the whole XML text; if the result is no longer
					// valid XML, setting InnerXml throws, and the original text is kept while
					// decoding moves to the HTML output instead.
					doc.InnerXml = XmlConvert.DecodeName (xml);
				}
				catch (Exception) 
				{					
					doc.InnerXml = xml;
					decode = true;
				}
                XmlTextWriter writer = new XmlTextWriter(HTMLFile, null);
                transform.Transform(doc, null, writer);
                writer.Close();

				if (decode) 
				{
					StreamReader sr = new StreamReader (HTMLFile);	
					string html = sr.ReadToEnd();
					sr.Close ();
					sr.Dispose ();
					sr = null;
					StreamWriter sw = new StreamWriter (HTMLFile, false);
					sw.Write (XmlConvert.DecodeName (html));
					sw.Close ();
					sw.Dispose ();
					sw = null;
				}
				// Opens the file path with the shell's associated program.
				Process.Start (HTMLFile);
			}
			catch (Exception ex) 
			{
				// Any failure shows the full exception text.
				MessageBox.Show (ex.ToString());
			}
		}

		private bool ValidateLog()
		{
			// Holds the result for the caller, and reset on each call.
			validated = true;
			// Make sure that log tags aren't missing
			string strLogFile = this.logFileName;	
			string tags = null;

			// Check for the mandatory </Session> and </L:LOG> closing tags.

			try 
			{
				// The whole file is read as text, and the closing tags are found by plain
				// substring search rather than by parsing.
				StreamReader sr = new StreamReader(strLogFile);
				try 
				{
					string logContent = sr.ReadToEnd();
					if (logContent != null)
					{
						if (logContent.ToString().IndexOf("</Session>") == -1)
							tags = "</Session>";
						if (logContent.ToString().IndexOf("</L:LOG>") == -1)
							tags = tags + "</L:LOG>";
					}
				}
				finally
				{
					sr.Close();
				}
				
				// Add the necessary tags.
				if (tags != null)
				{
					// Appends the missing tags as one line at the end of the file on disk.
					// Example: if both are missing, the line "</Session></L:LOG>" is written.
					StreamWriter sw = new StreamWriter(strLogFile, true);
					try 
					{
						sw.BaseStream.Seek(0, SeekOrigin.End);
						sw.WriteLine(tags);
					}
					finally
					{
						sw.Close();
					}
				}
			} 
			catch (System.IO.IOException ex)
			{
				// FileNotFoundException derives from IOException, so a missing file also shows
				// this message and returns false.
				if (this.traceSwitch.TraceError)
					Trace.WriteLine ("Logviewer: " + ex.Message, TraceCategory.Application, TraceLevel.Error);
				MessageBox.Show ("The log file is in use by ACT!  Please close the application before launching Logviewer.",
					"LogViewer");
				validated = false;
			}
			catch (Exception ex)
			{
				if (this.traceSwitch.TraceError)
					Trace.WriteLine ("Logviewer: " + ex.Message, TraceCategory.Application, TraceLevel.Error);
				validated = false;
				// Other exceptions are rethrown after tracing; from the constructor they leave the
				// form uncreated.
				throw ex;
			}
			return validated;
		}
		#endregion
	}
	#endregion //  Class Viewer
}
