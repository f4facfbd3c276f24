using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework;
using Act.Framework.Database;

namespace ValroTix.Web.Controls
{
    /// <summary>The phone fields of the main record types: lists them and adds one (a phone field of the record type's table).</summary>
    internal class TemplateManager
    {
        private readonly ActFramework framework;

        public TemplateManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public List<PhoneTemplate> GetPhoneTemplates(RecordType recordType)
        {
            return framework.Fields.GetFields(recordType).Where(f => f.FieldDataType == FieldDataType.Phone).Select(f => new PhoneTemplate(f.Name, recordType)).ToList();
        }

        /// <summary>Adds the phone field; one of that name already there is refused.</summary>
        public void Save(PhoneTemplate template)
        {
            if (GetPhoneTemplates(template.RecordType).Any(t => string.Equals(t.Name, template.Name, StringComparison.OrdinalIgnoreCase)))
                throw new InvalidOperationException("The phone field " + template.Name + " is already defined.");
            framework.Fields.Save(new FieldDescriptor(template.Name, template.Name, template.RecordType, FieldDataType.Phone));
        }
    }
}
