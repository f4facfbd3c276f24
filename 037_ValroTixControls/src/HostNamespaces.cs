// Stand-in for the host SDK namespaces that 037's files import and use no type of: declaring them lets the imports resolve.
namespace Act.Framework.Binding { }
namespace Act.Framework.Configuration { }
namespace Act.Framework.Reflections { }
namespace Act.Framework.Security { }
namespace Act.UI.Common { }
