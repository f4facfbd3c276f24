using System.IO;
using System.Xml.Linq;

namespace ScratchPad.Common.Persistence
{
    /// <summary>
    /// Keeps the scratch-pad text in an XML file, &lt;ScratchPad&gt;&lt;Text&gt;…&lt;/Text&gt;&lt;/ScratchPad&gt;, at the path
    /// each edition gives (FileFullPath). No file yet: an empty pad.
    /// </summary>
    public abstract class ScratchPadPersistenceService : IPersistenceService
    {
        public abstract string FileFullPath { get; }

        public string Load()
        {
            return File.Exists(FileFullPath) ? (string)XElement.Load(FileFullPath).Element("Text") ?? string.Empty : string.Empty;
        }

        public void Save(string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileFullPath));
            new XElement("ScratchPad", new XElement("Text", text ?? string.Empty)).Save(FileFullPath);
        }
    }
}
