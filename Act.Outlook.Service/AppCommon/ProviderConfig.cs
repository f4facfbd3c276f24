namespace Act.Outlook.Service.AppCommon
{
    /// <summary>Where an Outlook service program finds the history-service provider it runs with: a program gives its main provider.</summary>
    public abstract class ProviderConfig
    {
        /// <summary>The main provider, or null when none is set.</summary>
        public Provider MainProvider => GetMainProvider();

        protected abstract Provider GetMainProvider();
    }
}
