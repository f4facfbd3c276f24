// Stand-in for the host SDK namespaces that CustomTable imports and uses no type of: declaring them lets the imports resolve.
namespace Act.Framework.Attributes { }
namespace Act.Framework.Collections { }
namespace Act.Framework.CustomEntities.EntityConfigurator { }
