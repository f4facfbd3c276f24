using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Act.Outlook.API.Services.Logging
{
  using WebAPI;
  using WebAPI.Exceptions;

  /// <summary>
  /// Writes debug log entries for services.
  /// </summary>
  /// <seealso cref="ILogSupport" />
  public class LogSupport : ILogSupport
  {
    private readonly Logger _log;

    /// <summary>
    /// All entries from this class share this single source name, whatever service calls it.
    /// </summary>
    private const string LogSource = "DalviDor";


    /// <summary>
    /// Gets the log writer.
    /// </summary>
    /// <value>
    /// The log writer.
    /// </value>
    public Logger LogWriter
    {
      get { return _log; }
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="LogSupport"/> class.
    /// </summary>
    public LogSupport()
    {
      _log = new Logger();
    }


    /// <summary>
    /// Logs an error.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="method">The method.</param>
    public void LogError(Exception exception, [CallerMemberName]string method = "")
    {
      // Each known exception kind writes exactly one entry and returns, so no exception is also
      // logged by the generic line at the end.
      if (exception is WebApiException wae)
      {
        _log.WriteDebug(LogSource, $"{method} * WebApiException: {wae.StatusCode} {wae.Message}");
        return;
      }

      if (exception is COMException ce)
      {
        _log.WriteDebug(LogSource, $"{method} * COMException: {ce.ErrorCode} {ce.Message}");
        return;
      }

      // Cancellation gets a fixed text and no exception message; the '@' marker here and on the
      // generic line sets these apart from the '*' entries for service and COM errors.
      if (exception is TaskCanceledException)
      {
        _log.WriteDebug(LogSource, $"{method} @ TaskCanceledException: No Token (Task Cancelled)");
        return;
      }

      // Any exception not matched above lands here, so a null exception throws on this line.
      _log.WriteDebug(LogSource, $"{method} @ failed: {exception.Message}");
    }


    /// <summary>
    /// Logs the debug.
    /// </summary>
    /// <param name="message">The message.</param>
    public void LogDebug(string message)
    {
      _log.WriteDebug(LogSource, message);
    }


    /// <summary>
    /// Logs the debug.
    /// </summary>
    /// <param name="condition">if set to <c>true</c> [condition].</param>
    /// <param name="message">The message.</param>
    public void LogDebug(bool condition, string message)
    {
      // When the condition is false nothing is written and the message is ignored.
      if (condition)
      {
        _log.WriteDebug(LogSource, message);
      }
    }


    /// <summary>
    /// Begins the method.
    /// </summary>
    /// <param name="typeName">Name of the type.</param>
    /// <param name="methodName">Name of the method.</param>
    public void BeginMethod(string typeName, [CallerMemberName]string methodName = "")
    {
      // The entry marker '>>' pairs with '<<' in EndMethod, giving for example
      // ">>ContactService_Load()" and "<<ContactService_Load" to match in the log.
      LogDebug($">>{typeName}_{methodName}()");
    }


    /// <summary>
    /// Ends the method.
    /// </summary>
    /// <param name="typeName">Name of the type.</param>
    /// <param name="methodName">Name of the method.</param>
    public void EndMethod(string typeName, [CallerMemberName]string methodName = "")
    {
      LogDebug($"<<{typeName}_{methodName}");
    }
  }
}
