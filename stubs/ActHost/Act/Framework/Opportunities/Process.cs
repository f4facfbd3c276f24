// Stand-in for the CRM SDK's sales process: a named series of stages an opportunity goes through.
using System.Linq;

namespace Act.Framework.Opportunities
{
    public class Process
    {
        internal Process(string name, string[] stageNames)
        {
            Name = name;
            Stages = stageNames.Select(s => new Stage(this, s)).ToArray();
        }

        public string Name { get; }
        public Stage[] Stages { get; }
    }
}
