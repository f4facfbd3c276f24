// The add-on's own namespaces that 025's files import and use no type of; no file of the first commit declares them
// (and an empty namespace of another assembly does not carry over), so they are declared here for the imports to resolve.
namespace ValroTix.Logger { }
namespace ValroTix.Export.Handler { }
namespace ValroTix.Implementation { }
namespace ValroTix.Core.Logic.ACT.ListObjects { }
namespace ValroTix.Shared.Classes { }
namespace ValroTix.Shared.Data { }
namespace ValroTix.Shared.Shared { }
namespace ValroTix.Web.Shared.Shared { }
