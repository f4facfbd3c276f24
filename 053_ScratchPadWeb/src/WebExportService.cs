using Act.Outlook.Service.Web.Domain;
using ScratchPadWeb.Views;
using System;

namespace ScratchPadWeb
{
    public enum WebExportType
    {
        Activity,
        History,
        Note
    }

    /// <summary>
    /// If the Export type is an activity, the Activity Type
    /// will determine the intended result of exportation.
    /// </summary>
    public enum WebActivityType
    {
        None,
        Call,
        Meeting,
        Todo
    }

    internal class WebExportService
    {
        /// <summary>
        /// Displays the web browser view with the given export type
        /// and the formatted record data.
        /// </summary>
        /// <param name="exportType"></param>
        /// <param name="recordData"></param>
        public static void ExportDataToWeb(WebExportType exportType, WebActivityType activityType, string recordData, IWebExportConfig config)
        {
            string failReason;
            // The connection is checked before config is changed, so a failed check neither
            // changes the config nor opens a view.
            bool canConnect = config.ValidateServerConnection(out failReason);
            if (!canConnect)
            {
                System.Windows.MessageBox.Show("Unable to connect to server: " + failReason);
                return;
            } // End if...
            
            // These must be set before the view is built, because the view gets config in its
            // constructor.
            config.ExportType = exportType;
            config.ExportData = recordData;
            config.ActivityType = activityType;
            ScratchPadBrowserView view = new ScratchPadBrowserView(config);
            view.ShowDialog();
        }

        /// <summary>
        /// Displays the web browser view with the given export type
        /// and the formatted record data.
        /// </summary>
        /// <param name="exportType"></param>
        /// <param name="recordData"></param>
        public static void ExportDataToWeb(WebExportType exportType, string recordData, IWebExportConfig config)
        {
            // WebActivityType.None is used for History and Note exports, which have no activity
            // type.
            ExportDataToWeb(exportType, WebActivityType.None, recordData, config);
        }
    }
}
