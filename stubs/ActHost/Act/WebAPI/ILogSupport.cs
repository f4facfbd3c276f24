// Stand-in for the CRM web API client library's log interface: the sink its clients and their callers write debug entries to.
using System;
using System.Runtime.CompilerServices;

namespace Act.WebAPI
{
    public interface ILogSupport
    {
        void LogError(Exception exception, [CallerMemberName] string method = "");

        void LogDebug(string message);

        void LogDebug(bool condition, string message);

        void BeginMethod(string typeName, [CallerMemberName] string methodName = "");

        void EndMethod(string typeName, [CallerMemberName] string methodName = "");
    }
}
