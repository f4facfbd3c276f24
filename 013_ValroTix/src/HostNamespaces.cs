// Stand-in for the host SDK namespaces that ActHelper imports and uses no type of: declaring them lets the imports resolve.
namespace Act.Framework.RelationshipHelpers { }
namespace Act.Framework.Security { }
