// The add-on's own namespaces that 014's files import and use no type of; no file of the first commit declares them,
// so they are declared here for the imports to resolve.
namespace ValroTix.Logger { }
namespace ValroTix.Lang.TablesLang { }
namespace ValroTix.Resources.Language { }
namespace ValroTix.ComponentModel.Enums { }
namespace ValroTix.Core.Encryption { }
