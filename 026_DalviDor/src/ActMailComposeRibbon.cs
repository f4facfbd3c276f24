/*
 * An Outlook ribbon tab for mail compose and appointment windows, offering an address book button
 * and history logging settings for the primary Act database. On load it labels the controls from
 * resources. For a mail item, it fills the history combo from HistoryRecordingLookup and selects
 * the entry whose position matches the stored HistoryRecordOption. It then wires the combo and the
 * private checkbox to write any change straight back to preferences. Appointments hide the history
 * group, and a disconnected API disables all three controls.
 */
using DalviDor.Properties;
using Act.Outlook.API;
using Act.Outlook.API.Services.Preferences;
using Act.Outlook.API.Services.Activities;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Act.Outlook.API.Services;
using Act.Outlook.UI.ViewModels;
using Act.Outlook.UI.Dialogs;
using Act.WebAPI;

namespace DalviDor
{
    public partial class ActMailComposeRibbon : RibbonBase
    {
        private IPreferenceService _prefService;
        /// <summary>
        /// Only assigned for mail items; HandleChangedHistorySelection enumerates it, which relies
        /// on its TextChanged handler being attached in that same branch.
        /// </summary>
        private HistoryRecordingLookup _options;

        private void ActMailComposeRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // Both handlers below write through this preference reference.
            _prefService = ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase.Preferences;
            btnAddressBook.Label = Properties.Resources.ActMailComposeRibbon_button1;
            cboActHistory.Label = Resources.ActMailComposeRibbon_cboActHistory;
            chkPrivate.Label = Resources.PrivateCheck;
            groupHistoryLogging.Label = Resources.ActMailComposeRibbon_Group;  
            
            var inspector = Context as Inspector;
            if (inspector != null)
            {
                var currentItem = inspector.CurrentItem;
                if (currentItem != null)
                {
                    if (currentItem is MailItem)
                    {
                        cboActHistory.Items.Clear();
                        // The stored option is read as a zero-based position in the lookup's
                        // enumeration order, so a value of 2 selects the third option's text;
                        // out-of-range values leave the combo text unset.
                        int historyOption = _prefService.HistoryRecordOption;
                        bool historyIsPrivate = _prefService.IsHistoryPrivate;
                        chkPrivate.Checked = historyIsPrivate;

                        _options = new HistoryRecordingLookup();
                        var index = 0;
                        var indexItemText = string.Empty;

                        foreach (var option in _options)
                        {
                            cboActHistory.Items.Add(CreateRibbonItem(option.DisplayText));

                            if (index == historyOption)
                            {
                                indexItemText = option.DisplayText;
                            }

                            index++;
                        }

                        if (!string.IsNullOrEmpty(indexItemText))
                        {
                            cboActHistory.Text = indexItemText;
                        }

                        // Handlers are attached only after the preselection above, so setting the
                        // initial text does not write the preference back.
                        cboActHistory.TextChanged += (o, args) =>  { HandleChangedHistorySelection(); };
                        chkPrivate.Click += (o, args) => { _prefService.IsHistoryPrivate = chkPrivate.Checked;  };
                    }
                    else if (currentItem is AppointmentItem)
                    {
                        groupHistoryLogging.Visible = false; //<-- Hide history recording group
                    }
                }
            }

            var api = ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase.Api;

            // This check runs after the history setup, so the handlers stay attached but the
            // disabled controls cannot raise them.
            if (!api.Connected)
            {
                btnAddressBook.Enabled = false;
                cboActHistory.Enabled = false;
                chkPrivate.Enabled = false;
            }
        }
        
        #region History Settings
        private void HandleChangedHistorySelection()
        {
            string selectedText = cboActHistory.Text;
            
            // Stays -1 when the text matches no option, and that -1 is stored; with duplicate
            // display texts the first match wins.
            int index = -1;
            int indexCount = 0;

            foreach (var option in _options)
            {
                if (option.DisplayText == selectedText)
                {
                    index = indexCount;
                    break;
                }

                indexCount++;
            }

            _prefService.HistoryRecordOption = index;
        }

        private RibbonDropDownItem CreateRibbonItem(string label)
        {
            var item = Factory.CreateRibbonDropDownItem();
            item.Label = label;

            return item;
        }
        #endregion

        private void button1_Click(object sender, RibbonControlEventArgs e)
        {
            var inspector = Context as Inspector;

            object msg = inspector?.CurrentItem;
            // Only mail and appointment items pass; the view model then receives the item cast to
            // MailItem, which is null for appointments.
            if (!(msg is MailItem) && !(msg is AppointmentItem))
            {
                msg = null;
            }

            ILogSupport logger = ServiceContainer.Current.Get<ILogSupport>();
            var adrBook = new ActAddressBook(new AddressbookVm(msg as MailItem));
            // Modal: blocks the ribbon callback until the dialog closes.
            adrBook.ShowDialog();
        }

        #region Designer generated code

        /// <summary>
        /// Releases designer components only on explicit disposal, then defers to the base ribbon.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer labels set here are replaced from resources at load; RibbonType ties this
        /// ribbon to appointment and mail compose inspectors.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActMailComposeRibbon));
            this.tab1 = this.Factory.CreateRibbonTab();
            this.groupAddressBook = this.Factory.CreateRibbonGroup();
            this.btnAddressBook = this.Factory.CreateRibbonButton();
            this.groupHistoryLogging = this.Factory.CreateRibbonGroup();
            this.cboActHistory = this.Factory.CreateRibbonComboBox();
            this.chkPrivate = this.Factory.CreateRibbonCheckBox();
            this.tab1.SuspendLayout();
            this.groupAddressBook.SuspendLayout();
            this.groupHistoryLogging.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tab1.Groups.Add(this.groupAddressBook);
            this.tab1.Groups.Add(this.groupHistoryLogging);
            this.tab1.Label = "Act!";
            this.tab1.Name = "tab1";
            // 
            // groupAddressBook
            // 
            this.groupAddressBook.Items.Add(this.btnAddressBook);
            this.groupAddressBook.Name = "groupAddressBook";
            // 
            // btnAddressBook
            // 
            this.btnAddressBook.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAddressBook.Image = ((System.Drawing.Image)(resources.GetObject("btnAddressBook.Image")));
            this.btnAddressBook.Label = "Address Book";
            this.btnAddressBook.Name = "btnAddressBook";
            this.btnAddressBook.ShowImage = true;
            this.btnAddressBook.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button1_Click);//<--Address Book
            // 
            // groupHistoryLogging
            // 
            this.groupHistoryLogging.Items.Add(this.cboActHistory);
            this.groupHistoryLogging.Items.Add(this.chkPrivate);
            this.groupHistoryLogging.Label = "History Logging";
            this.groupHistoryLogging.Name = "groupHistoryLogging";
            // 
            // cboActHistory
            // 
            this.cboActHistory.Label = "Act! History";
            this.cboActHistory.Name = "cboActHistory";
            this.cboActHistory.SizeString = "E-mail subject and message (Recommended)";
            this.cboActHistory.Text = null;
            // 
            // chkPrivate
            // 
            this.chkPrivate.Label = "Private";
            this.chkPrivate.Name = "chkPrivate";
            // 
            // ActMailComposeRibbon
            // 
            this.Name = "ActMailComposeRibbon";
            this.RibbonType = "Microsoft.Outlook.Appointment, Microsoft.Outlook.Mail.Compose";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.ActMailComposeRibbon_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.groupAddressBook.ResumeLayout(false);
            this.groupAddressBook.PerformLayout();
            this.groupHistoryLogging.ResumeLayout(false);
            this.groupHistoryLogging.PerformLayout();
            this.ResumeLayout(false);

        }



        #endregion
    }
}
