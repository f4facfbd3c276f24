using System;

namespace ValroTix.Utilities.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The message of the innermost exception, the one that started the chain of wrappers.
        /// </summary>
        public static string TrueMessage(this Exception exception)
        {
            while (exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            return exception.Message;
        }
    }
}
