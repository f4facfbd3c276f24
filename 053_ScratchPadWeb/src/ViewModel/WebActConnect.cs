/*
 * Sends scratch pad text to the web service as a history, note or activity export. The five
 * IACTConnect methods reduce to two helpers. Both refresh the shared WebExportConfig from the
 * cached address-book entry before each export, so a database changed through configuration is
 * picked up without rebuilding this object. Any exception during the refresh or the export is
 * swallowed and reported as false.
 */
using System;
using ScratchPad;
using ScratchPad.Common.ViewModel;

namespace ScratchPadWeb.ViewModel
{
    public class WebActConnect : IACTConnect
    {
        /// <summary>
        /// This is built together with this object, so the address-book service must already be
        /// registered with the service provider.
        /// </summary>
        private WebExportConfig webExportConfig = new WebExportConfig();

        #region IACTConnect Members

        public bool ProcessHistory(string text)
        {
            return ProcessSubentity(WebExportType.History, text);
        }

        public bool ProcessNote(string text)
        {
            return ProcessSubentity(WebExportType.Note, text);
        }

        public bool ProcessCall(string text)
        {
            return ProcessActivity(WebActivityType.Call, text);
        }

        public bool ProcessMeeting(string text)
        {
            return ProcessActivity(WebActivityType.Meeting, text);
        }

        public bool ProcessTodo(string text)
        {
            return ProcessActivity(WebActivityType.Todo, text);
        }

        #endregion

        #region IACTConnect Methods

        private bool ProcessSubentity(WebExportType wet, string text)
        {
            bool result = true;

            try
            {
                webExportConfig.RefreshConfigVals();
                WebExportService.ExportDataToWeb(wet, text, webExportConfig);
            }
            catch (Exception ecx)
            {
                result = false;
            }
            return result;
        }

        private bool ProcessActivity(WebActivityType wat, string text)
        {
            bool result = true;

            try
            {
                webExportConfig.RefreshConfigVals();
                WebExportService.ExportDataToWeb(WebExportType.Activity, wat, text, webExportConfig);
            }
            catch(Exception ecx)
            {
                result = false;
            }
            return result;
        }
        #endregion
    }

}
