// Stand-in for the CRM SDK's feature (a right a role may hold, such as database maintenance), known by its name.
namespace Act.Framework.Features
{
    public class Feature
    {
        internal Feature(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }
}
