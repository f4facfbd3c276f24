// Stand-in for host SDK namespaces that 030 (IxviVex and PrinoLio.Web) imports and takes no type from.
namespace Act.WebFramework { }
namespace Act.WebFramework.Core { }
namespace Act.Web.Framework.Tools { }
namespace Act.Web.Framework.DataEntry { }
namespace Act.Shared.Extensions { }
namespace Act.Framework.Organizations { }
namespace Act.Framework.CustomFields { }
namespace Act.Framework.AccountFields { }
namespace Act.Framework.CoreObjects { }
namespace Act.Framework.Configuration { }
namespace Act.Framework.Security { }
