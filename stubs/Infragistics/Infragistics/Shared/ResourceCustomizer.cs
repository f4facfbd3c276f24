// Stand-in for the Infragistics.Shared resource customizer: strings an application puts in place of the resource strings.
using System;
using System.Collections.Generic;

namespace Infragistics.Shared
{
    public class ResourceCustomizer
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public void SetCustomizedString(string name, string value)
        {
            if (value == null)
                this.strings.Remove(name);
            else
                this.strings[name] = value;
        }

        /// <summary>The application's string for the name, or null when it set none.</summary>
        public string GetCustomizedString(string name)
        {
            string value;
            return this.strings.TryGetValue(name, out value) ? value : null;
        }

        public void ResetAllCustomizedStrings() { this.strings.Clear(); }
    }
}
