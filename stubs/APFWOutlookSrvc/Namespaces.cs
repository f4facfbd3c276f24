// Stand-in for the CRM host namespaces that 043's files import and use no type of: declaring them lets the imports resolve.
namespace Act.Framework.Displays { }
namespace Act.Framework.SupplementalFields { }
namespace Act.Framework.Tickets { }
namespace Act.Framework.PluginEntities { }
namespace Act.Framework.PluginFields { }
namespace Act.Framework.Sets.Criteria { }
namespace Act.Framework.EntityAttachments { }
namespace Act.Shared.Serialization { }
