// Stand-in for the CRM SDK's stage of a sales process.
namespace Act.Framework.Opportunities
{
    public class Stage
    {
        internal Stage(Process process, string name)
        {
            Process = process;
            Name = name;
        }

        public Process Process { get; }
        public string Name { get; }
        /// <summary>The stage's place in its process, from 1.</summary>
        public int Number => System.Array.IndexOf(Process.Stages, this) + 1;
    }
}
