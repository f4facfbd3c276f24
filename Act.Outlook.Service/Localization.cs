using System.Resources;

namespace Act.Outlook.Service
{
    /// <summary>The Outlook integration's texts, by name.</summary>
    public static class Localization
    {
        private static readonly ResourceManager Resources = new ResourceManager("Act.Outlook.Service.Localization", typeof(Localization).Assembly);

        public static string GetText(string name) => Resources.GetString(name) ?? name;
    }
}
