using Act.WebAPI;

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Act.Outlook.API.Services.Templates
{
    /// <summary>
    /// This service manages (downloads, saves) to app data "Templates" directory.
    /// </summary>
    public class TemplateService : ITemplateService
    {
        #region Private member variables

        /// <summary>
        /// In-memory copy of Templates.xml. Template bodies live separately in
        /// Templates\&lt;Id&gt;.xml.
        /// </summary>
        private List<TemplateDescription> _descriptions;
        private const string Filename = "Templates.xml";

        #endregion
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TemplateService()
        {
            _descriptions = new List<TemplateDescription>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Loads descriptions (just metadata for the template) from disk
        /// </summary>
        /// <returns></returns>
        public List<TemplateDescription> GetTemplates()
        {
            // Always re-reads from disk and hands out clones, so edits by callers reach the cache
            // only through Save.
            Load();
            var templates = new List<TemplateDescription>();
            foreach (var description in _descriptions)
                templates.Add((TemplateDescription)description.Clone());

            return templates;
        }

        /// <summary>
        /// Gets a template body for the template being downloaded
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public string GetTemplateBody(string templateId)
        {
            // Does not load from disk, so GetTemplates or HasTemplates must have filled the cache
            // first. An unknown Id gives an empty string.
            var description = this._descriptions.FirstOrDefault(d => d.Id == templateId);
            if (description == null)
                return string.Empty;

            return File.ReadAllText(Path.Combine(TemplatePath, description.Id + ".xml"));
        }

        /// <summary>
        /// Saves the description AND the body.
        /// </summary>
        /// <param name="description"></param>
        /// <param name="body"></param>
        public void Save(TemplateDescription description, string body)
        {
            // Matches by Id. An existing entry takes the new name and description, while a new one
            // stores the passed object itself.
            Ensure();
            var item = this._descriptions.FirstOrDefault(d => d.Id == description.Id);
            if (item != null)
            {
                item.Name = description.Name;
                item.Description = description.Description;
            }
            else
            {
                _descriptions.Add(description);
            }

            // The index is written before the body. If writing the body fails, the index still
            // lists the template.
            XmlSerializerUtil.Serialize(FilePath, _descriptions);

            // Overwrites any existing body for this Id.
            File.WriteAllText(Path.Combine(TemplatePath, description.Id + ".xml"), body);
        }

        /// <summary>
        /// If there are templates
        /// </summary>
        /// <returns></returns>
        public bool HasTemplates()
        {
            Ensure();
            return _descriptions.Count > 0;
        }

        #endregion

        #region Private methods

        private void Ensure()
        {
            // Loads only while the cache is empty. Once templates are held, later file changes are
            // not seen here, and an empty file is re-read on every call.
            if (_descriptions.Count == 0)
                Load();
        }

        private void Load()
        {
            // A null result from the file leaves an empty list.
            this._descriptions = XmlSerializerUtil.Deserialize<List<TemplateDescription>>(FilePath) ?? new List<TemplateDescription>();
        }

        /// <summary>
        /// Descriptions file
        /// </summary>
        private string FilePath => Path.Combine(PathProvider.RootFolder(), Filename);

        /// <summary>
        /// This is the main folder for the templates
        /// </summary>
        private string TemplatePath
        {
            get
            {
                // The folder is created on first use, so File.WriteAllText in Save always has a
                // folder to write into.
                var templateFolder = Path.Combine(PathProvider.RootFolder(), "Templates");
                if (!Directory.Exists(templateFolder))
                    Directory.CreateDirectory(templateFolder);

                return templateFolder;
            }
        }

        #endregion
    }
}
