using System;

namespace Act.Outlook.Addin.Shared
{
    /// <summary>Turns an add-in error into the message the user reads.</summary>
    public interface ILogExceptionHandler
    {
        string GetErrorMessage(IServiceProvider serviceProvider, Exception exception);
    }
}
