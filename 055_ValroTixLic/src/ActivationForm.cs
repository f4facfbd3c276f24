/*
 * Shows a ribbon form that hosts a web activation control. InitializeComponent sets up the control
 * with product identity, encryption keys, a public key and a web service URL taken from shared
 * licensing classes, and keys are stored in the registry. The constructor builds every control,
 * and the form closes itself when the control raises QlmClose. A helper turns the keyboard layout
 * of the foreground window into a CultureInfo, with a fixed fallback culture.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Act.Shared.Licensing.Operations.Licensing;
using Act.Shared.Licensing.Configuration;
using CryptoLicenseServer;
using System.Runtime.CompilerServices;
using Act.Shared.Licensing;

namespace ValroTix.Lic
{
    public class ActivationForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Private Variables
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Docked to fill the client area below the 27-pixel ribbon. Its QlmClose event is the only
        /// path in this class that closes the form.
        /// </summary>
        private QlmControls.QlmWebBasicActivationControl qlmWebBasicActivationControl1;
        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;

        [DllImport("user32.dll")]
        static extern IntPtr GetForegroundWindow();
        /// <summary>
        /// Passing IntPtr.Zero as the second argument asks only for the thread id and skips writing
        /// out the process id.
        /// </summary>
        [DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);
        [DllImport("user32.dll")]
        static extern IntPtr GetKeyboardLayout(uint idThread);
        /// <summary>
        /// The low 16 bits of the layout handle hold the language id. For example, a handle of
        /// 0x04090409 masked with 0xFFFF gives 0x0409, which is 1033.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        CultureInfo GetCurrentKeyboardLayout()
        {
            // The catch also covers a foreground window of zero or a language id that CultureInfo
            // rejects.
            try
            {
                // Get the window that currently has focus.
                var foregroundWindow = GetForegroundWindow();
                // Get the thread ID of the thread that created the foreground window.
                var foregroundWindowThread = GetWindowThreadProcessId(foregroundWindow, IntPtr.Zero);
                // Get the keyboard layout being used by the specified thread and extract the locale identifier from the low-order word.
                var localeId = GetKeyboardLayout(foregroundWindowThread).ToInt32() & 0xFFFF;
                // Create and return a corresponding CultureInfo object.
                return new CultureInfo(localeId);
            }
            catch
            {
                // If the value extracted from GetKeyboardLayout() is not a valid locale ID for the .NET framework, it defaults to English (US).
                return new CultureInfo(1033);
            }
        }
        #endregion Private Variables
        #region Constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActivationForm()
        {
            // Every field is null until this call runs, so no member may touch the controls before
            // it.
            InitializeComponent();
        }
        #endregion Constructor

        #region Dispose Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when disposing is true, and only if a container
            // exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            QlmControls.QlmBaseControlProperties qlmBaseControlProperties1 = new QlmControls.QlmBaseControlProperties();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationForm));
            this.qlmWebBasicActivationControl1 = new QlmControls.QlmWebBasicActivationControl();
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // qlmWebBasicActivationControl1
            // 
            this.qlmWebBasicActivationControl1.BackColor = System.Drawing.Color.FromArgb(205, 228, 255);
            this.qlmWebBasicActivationControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.qlmWebBasicActivationControl1.Location = new System.Drawing.Point(0, 27);
            this.qlmWebBasicActivationControl1.Name = "qlmWebBasicActivationControl1";
            this.qlmWebBasicActivationControl1.QlmActivationKey = "";
            this.qlmWebBasicActivationControl1.QlmCloseButtonVisible = true;
            this.qlmWebBasicActivationControl1.QlmComputerID = "";
            this.qlmWebBasicActivationControl1.QlmComputerKey = "";
            this.qlmWebBasicActivationControl1.QlmEnableMultiByte = true;
            this.qlmWebBasicActivationControl1.QlmEncryptionKey = LicenseKeyProperties.gAppTrademarkKey;
            this.qlmWebBasicActivationControl1.QlmEvaluationHaveKeyRadioButtonText = global::Act.Shared.Defs.eImages.R_000_ICO.GetLicenseResourceString();
            this.qlmWebBasicActivationControl1.QlmEvaluationLicenseKey = "";
#pragma warning disable 612, 618
            this.qlmWebBasicActivationControl1.QlmEvaluationPerUser = false;
#pragma warning restore 612, 618
            this.qlmWebBasicActivationControl1.QlmEvaluationTrialChecked = false;
            this.qlmWebBasicActivationControl1.QlmEvaluationTrialHelpText = "";
            this.qlmWebBasicActivationControl1.QlmEvaluationTrialRadioButtonText = global::Act.Shared.Defs.eImages.MdiActMaintenanceOrd_Grey.GetLicenseResourceString();
            this.qlmWebBasicActivationControl1.QlmEvaluationVisible = false;
            this.qlmWebBasicActivationControl1.QlmFavorMachineLevelLicenseKey = false;
            this.qlmWebBasicActivationControl1.QlmFormBackColor = System.Drawing.Color.LightGray;
            this.qlmWebBasicActivationControl1.QlmFormBackColor2 = System.Drawing.Color.WhiteSmoke;
            this.qlmWebBasicActivationControl1.QlmGUID = LicenseKeyProperties.gAppGuid;
            this.qlmWebBasicActivationControl1.QlmHeaderBackColor = System.Drawing.Color.Silver;
            this.qlmWebBasicActivationControl1.QlmHeaderBackColor2 = System.Drawing.Color.White;
            qlmBaseControlProperties1.EQlmEncryptionKey = global::CryptoLicenseServer.LicenseEncryption.AssemblyTrademarkKey;
#pragma warning disable 612, 618
            qlmBaseControlProperties1.EQlmGUID = global::CryptoLicenseServer.CryptoLicenseServerEx.AssemblyGuid_L;
#pragma warning restore 612, 618
            qlmBaseControlProperties1.EQlmProductID = "21";
            qlmBaseControlProperties1.EQlmWebCommunicationEncryptionKey = "";
            qlmBaseControlProperties1.QlmComputerID = "";
            qlmBaseControlProperties1.QlmEnableMultiByte = true;
            qlmBaseControlProperties1.QlmEnableSoapExtension = true;
            qlmBaseControlProperties1.QlmEncryptionKey = LicenseKeyProperties.gAppTrademarkKey;
            qlmBaseControlProperties1.QlmEvaluationLicenseKey = "";
#pragma warning disable 612, 618
            qlmBaseControlProperties1.QlmEvaluationPerUser = false;
#pragma warning restore 612, 618
            qlmBaseControlProperties1.QlmFavorMachineLevelLicenseKey = false;
            qlmBaseControlProperties1.QlmFormatLicenseKey = true;
            qlmBaseControlProperties1.QlmFormatLicenseKeyGroupSize = 5;
            qlmBaseControlProperties1.QlmGUID = LicenseKeyProperties.gAppGuid;
            qlmBaseControlProperties1.QlmLicenseStatus = QlmLicenseLib.ELicenseStatus.StatusUnknown;
            qlmBaseControlProperties1.QlmLicenseType = QlmControls.QlmBaseControl.LicenseType.Web;
            qlmBaseControlProperties1.QlmMajorVersion = 1;
            qlmBaseControlProperties1.QlmMinorVersion = 0;
            qlmBaseControlProperties1.QlmOverrideKeyStoreRegistry = "";
            qlmBaseControlProperties1.QlmProductID = 23;
            qlmBaseControlProperties1.QlmProductName = global::L4.Bus.eBusStrings.liiSalsPartneringActTeamAdmin.GetLicenseResourceString();
            qlmBaseControlProperties1.QlmPublicKey = QlmLicenseLibrary.LicenseKeyProperties.gRSAPublicKey;
            qlmBaseControlProperties1.QlmStoreKeysLocation = QlmLicenseLib.EStoreKeysTo.StoreKeysToRegistry;
            qlmBaseControlProperties1.QlmStoreKeysOptions = QlmLicenseLib.EStoreKeysOptions.StoreComputerKeys;
            qlmBaseControlProperties1.QlmValidateCertificate = true;
            qlmBaseControlProperties1.QlmVersion = "1.0";
            qlmBaseControlProperties1.QlmWebCommunicationEncryptionKey = global::CryptoLicenseServer.CryptoLicenseServerEx.AssemblyTrademarkWebSecureKey;
            qlmBaseControlProperties1.QlmWebServiceUrl = CryptoLicenseServer.CryptoLicenseServerEx.Web_Service_Url;
            this.qlmWebBasicActivationControl1.QlmLicenseProperties = qlmBaseControlProperties1;
            this.qlmWebBasicActivationControl1.QlmLicenseType = QlmControls.QlmBaseControl.LicenseType.Web;
            this.qlmWebBasicActivationControl1.QlmLogoFont = new System.Drawing.Font(global::Act.Shared.Defs.eFonts.SegoesUI.GetLicenseResourceString(), 13.0F);
            this.qlmWebBasicActivationControl1.QlmLogoImage = ((System.Drawing.Image)(resources.GetObject(global::Act.Shared.Defs.eImages.R_online_help_32_png.GetLicenseResourceString())));
            this.qlmWebBasicActivationControl1.QlmLogoText = global::L4.Bus.eBusStrings.liiSalsPartneringActTeam.GetLicenseResourceString();
            this.qlmWebBasicActivationControl1.QlmMajorVersion = 1;
            this.qlmWebBasicActivationControl1.QlmMinorVersion = 0;
            this.qlmWebBasicActivationControl1.QlmOverrideKeyStoreRegistry = "";
            this.qlmWebBasicActivationControl1.QlmProductID = 23;
            this.qlmWebBasicActivationControl1.QlmProductName = global::L4.Bus.eBusStrings.liiSalsPartneringActTeamAdmin.GetLicenseResourceString();
            this.qlmWebBasicActivationControl1.QlmProxyButtonVisible = true;
            this.qlmWebBasicActivationControl1.QlmPublicKey = global::QlmLicenseLibrary.LicenseKeyProperties.gRSAPublicKey;
            this.qlmWebBasicActivationControl1.QlmStoreKeysLocation = QlmLicenseLib.EStoreKeysTo.StoreKeysToRegistry;
            this.qlmWebBasicActivationControl1.QlmStoreKeysOptions = QlmLicenseLib.EStoreKeysOptions.StoreComputerKeys;
            this.qlmWebBasicActivationControl1.QlmValidateCertificate = true;
            this.qlmWebBasicActivationControl1.QlmVersion = global::L4.Bus.eBusStrings.liiSalsPartneringTeamsAdmin.GetLicenseResourceString();
            this.qlmWebBasicActivationControl1.QlmWebCommunicationEncryptionKey = global::CryptoLicenseServer.CryptoLicenseServerEx.AssemblyTrademarkWebSecureKey;
            this.qlmWebBasicActivationControl1.QlmWebServiceUrl = global::CryptoLicenseServer.CryptoLicenseServerEx.Web_Service_Url;
            this.qlmWebBasicActivationControl1.Size = new System.Drawing.Size(532, 422);
            this.qlmWebBasicActivationControl1.TabIndex = 1;
            this.qlmWebBasicActivationControl1.QlmClose += new QlmControls.QlmWebBasicActivationControl.QlmCloseHandler(this.QlmWebBasicActivationControl1_QlmClose);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.barStaticItem2});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 2;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.MacOffice;
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowCategoryInCaption = false;
            this.ribbonControl1.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ShowQatLocationSelector = false;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(532, 27);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Caption = "barStaticItem2";
            this.barStaticItem2.Id = 1;
            this.barStaticItem2.Name = "barStaticItem2";
            // 
            // ActivationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 449);
            this.Controls.Add(this.qlmWebBasicActivationControl1);
            this.Controls.Add(this.ribbonControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationForm";
            this.Ribbon = this.ribbonControl1;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::Act.Shared.Defs.eImages.R_000_ICO.GetLicenseResourceString();
            this.Load += new System.EventHandler(this.ActivationForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Load event
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActivationForm_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Close event when closed by web control or QlmCloseHandler fired
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QlmWebBasicActivationControl1_QlmClose()
        {
            // Reached from the control's close button, since QlmCloseButtonVisible is true.
            Close();
        }
        #endregion Event Handlers
    }
}
