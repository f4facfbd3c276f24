// Stand-in for the CRM SDK's stage manager: the sales processes the data file declares.
namespace Act.Framework.Opportunities
{
    public class StageManager
    {
        private readonly ActFramework framework;

        internal StageManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public Process[] Processes => framework.Store.Processes.ToArray();

        /// <summary>The processes in use (the stand-in has no retired ones).</summary>
        public Process[] ActiveProcesses => Processes;
    }
}
