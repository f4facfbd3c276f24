namespace Act.Outlook.Sync.Common
{
    /// <summary>The answer of a call to the CRM's services: success, or the failure and the type of exception that caused it.</summary>
    public class ServiceOperationResult
    {
        public bool Success { get; set; }

        public string ExceptionType { get; set; }

        public string Message { get; set; }
    }
}
