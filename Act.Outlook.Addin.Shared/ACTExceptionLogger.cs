using System;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Addin.Shared
{
    /// <summary>Logs add-in errors through the add-in's logging service, in the words its ILogExceptionHandler gives.</summary>
    public class ACTExceptionLogger : IACTExceptionLogger
    {
        private readonly IServiceProvider serviceProvider;

        public ACTExceptionLogger(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void LogException(Exception se, bool showMessage)
        {
            var handler = serviceProvider.GetService(typeof(ILogExceptionHandler)) as ILogExceptionHandler;
            string message = handler != null ? handler.GetErrorMessage(serviceProvider, se) : se.Message;
            var logging = serviceProvider.GetService(typeof(ILoggingService)) as ILoggingService;
            if (logging != null)
            {
                logging.Log(message + Environment.NewLine + se);
            }
            AppTraceLogger.LogMessage(message, LogLevel.ERROR);
            if (showMessage)
            {
                var resources = serviceProvider.GetService(typeof(IACTAddinResources)) as IACTAddinResources;
                MessageBox.Show(message, resources?.ACT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
