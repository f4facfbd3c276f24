// Host namespaces that 025's files import and use no type of; the host stand-in declares no type in them, so they are
// declared here for the imports to resolve.
namespace Act.Application.Isolation { }
namespace Act.Framework.Contracts { }
namespace Act.Framework.Fields { }
