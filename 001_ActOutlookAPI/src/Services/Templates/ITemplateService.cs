namespace Act.Outlook.API.Services.Templates
{
    using System.Collections.Generic;

    /// <summary>
    /// Template service interface: the e-mail templates kept in the app data "Templates" folder
    /// </summary>
    public interface ITemplateService
    {
        List<TemplateDescription> GetTemplates();

        string GetTemplateBody(string templateId);

        void Save(TemplateDescription description, string body);

        bool HasTemplates();
    }
}
