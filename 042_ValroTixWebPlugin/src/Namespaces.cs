// The add-on's own namespaces that 042 imports and uses no type of; no file of the first commit declares them, so they
// are declared here for the imports to resolve.
namespace ValroTix.Web.Shared.Utilities { }
namespace ValroTix.Web.Shared.Resources { }
