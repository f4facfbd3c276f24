using System;

namespace Act.Outlook.Addin.Shared
{
    /// <summary>Logs an add-in error, and shows it when asked.</summary>
    public interface IACTExceptionLogger
    {
        void LogException(Exception se, bool showMessage);
    }
}
