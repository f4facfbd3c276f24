// The host SDK's namespaces that usings of the first commit name and whose types the plug-in does not use.
namespace Act.Framework.Contacts.Addressing { }
namespace Act.Framework.Contacts.Phone { }
namespace Act.Framework.Collections { }
namespace Act.Framework.Communications { }
namespace Act.Framework.Identity { }
namespace Act.Framework.Jobs { }
namespace Act.Framework.Extensibility { }
namespace Act.Framework.Providers.History { }
namespace Act.Framework.Providers.Contact { }
namespace Act.Framework.Contexts { }
namespace Act.UI.LayoutDesigner { }
