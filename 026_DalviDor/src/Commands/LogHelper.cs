/*
 * Writes begin and end markers to the log service for the calling method.
 */
using System.Runtime.CompilerServices;

using Act.WebAPI;

using Act.Outlook.API;

namespace DalviDor.Commands
{
    public static class LogHelper
    {
        /// <summary>
        /// CallerMemberName fills in the caller's name, so a call made inside Execute logs
        /// "Execute".
        /// </summary>
        public static void LogBegin([CallerMemberName] string member = "") 
        {
            var log = ServiceContainer.Current.Get<ILogSupport>();
            log.BeginMethod(member);
        }

        public static void LogEnd([CallerMemberName] string member = "")
        {
            var log = ServiceContainer.Current.Get<ILogSupport>();
            log.EndMethod(member);
        }
    }
}
