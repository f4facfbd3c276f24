namespace Act.Outlook.Service.AppCommon
{
    /// <summary>A history-service provider, by its name.</summary>
    public class Provider
    {
        public Provider(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }
}
