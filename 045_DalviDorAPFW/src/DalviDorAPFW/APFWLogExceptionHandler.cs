/*
 * Turns an exception into text for the user. When the configuration service reports debug mode,
 * the full exception text is used. A message that carries HTML start and end tags becomes a fixed
 * "web service cannot be reached" text, and any other message is returned as is.
 */
using System;
using Act.Outlook.Addin.Shared;
using Act.Outlook.Service.Interfaces;

namespace DalviDorAPFW
{
    public class APFWLogExceptionHandler : ILogExceptionHandler
    {
        #region ILogExceptionHandler Members

        public string GetErrorMessage(IServiceProvider serviceProvider, Exception exception)
        {
            IConfigDebug debug = null;
            // If the configuration service does not implement IConfigDebug, the cast gives null
            // and debug output is skipped.
            debug = serviceProvider.GetService(typeof(IConfigurationService)) as IConfigDebug;
            string errorMessage = string.Empty;

            if (debug != null)
            {
                if (debug.IsDebug.Equals(true))
                {
                    errorMessage =  exception.ToString();
                    return errorMessage;
                }
            }

            // Both checks are done on lowercased text, so "<HTML>" also matches, and both tags
            // must be present.
            if (exception.Message.ToLower().Contains("<html>") && exception.Message.ToLower().Contains("</html>"))
                errorMessage = GlobalResources.WebServiceCanNotBeReachedError;
            else
                errorMessage = exception.Message;

            return errorMessage;
        }

        #endregion
    }
}
