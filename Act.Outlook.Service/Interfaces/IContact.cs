using System;

namespace Act.Outlook.Service.Interfaces
{
    /// <summary>A CRM contact as the add-in hands it on: by its ID.</summary>
    public interface IContact
    {
        Guid ID { get; }
    }
}
