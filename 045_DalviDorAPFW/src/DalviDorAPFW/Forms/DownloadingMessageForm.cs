/*
 * Shows a modal wait dialog while preferences are fetched asynchronously, and returns them once
 * the completion event ends the dialog. GetPreferences subscribes the handler, starts the request
 * and blocks in ShowDialog. When the stored preference is off, or the user dismisses it, the form
 * turns transparent instead of closing, so the wait lasts until completion.
 */
namespace DalviDorAPFW.Forms
{
    using System;
    using System.Windows.Forms;
    using Act.Outlook.Service.Web;

    public partial class DownloadingMessageForm : Form
    {
        #region class vars
        /// <summary>
        /// Set only by a successful completion; stays null if the first request fails or is
        /// cancelled.
        /// </summary>
        string[] prefs;
        #endregion

        #region class constructor

        public DownloadingMessageForm()
        {
            this.InitializeComponent();
            this.Text = GlobalResources.ACT;
            // Transparency still runs the modal loop, so GetPreferences blocks the same way
            // without the user seeing anything.
            if (!ShouldShowDialog)
            {
                this.Opacity = 0;
            }
        }

        #endregion

        #region public class props

        bool ShowInFuture
        {
            get { return !this.doNotShowAgainCheckBox.Checked; }
        }

        #endregion

        #region public methods

        public string[] GetPreferences(string[] prefIds, WebDatabaseInfo databaseInfo)
        {
            APFWAddinActionHandler.OutlookHelper.GetPreferencesCompleted += this.OutlookHelper_GetPreferencesCompleted;
            APFWAddinActionHandler.OutlookHelper.GetPreferencesAsync(prefIds, databaseInfo);

            // Returns only after the completion handler sets DialogResult and hides the form.
            this.ShowDialog();

            return this.prefs;
        }

        #endregion

        #region private methods/handlers

        void OutlookHelper_GetPreferencesCompleted(
            APFWOutlookServiceClient.OutlookHistoryService.GetPreferencesCompletedEventArgs e)
        {
            APFWAddinActionHandler.OutlookHelper.GetPreferencesCompleted -= this.OutlookHelper_GetPreferencesCompleted;

            // On error or cancellation the dialog still ends, leaving prefs unchanged.
            if (e.Cancelled.Equals(false) && e.Error == null)
            {
                this.prefs = e.Result;
            }
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ShouldShowDialog = this.ShowInFuture;
            this.Opacity = 0;
        }

        private void DownloadingMessageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Opacity = 0;
                // Cancelling keeps the modal wait alive until the request completes.
                e.Cancel = true;
            }
        }

        private static bool ShouldShowDialog
        {
            get { return APFWAddinActionHandler.AppPreferences.ShowDownloadPrefsDialog; }
            set { APFWAddinActionHandler.AppPreferences.ShowDownloadPrefsDialog = value; APFWAddinActionHandler.AppPreferences.Save(); }
        }
        #endregion
    }
}
