// The add-on's own namespaces that 037's files import and use no type of; no file of the first commit declares them
// (and an empty namespace of another assembly does not carry over), so they are declared here for the imports to resolve.
namespace ValroTix.Logger { }
namespace ValroTix.Common { }
namespace ValroTix.DataViews { }
namespace ValroTix.Language { }
namespace ValroTix.Core.Model { }
namespace ValroTix.Core.Model.Types { }
namespace ValroTix.Core.Active { }
namespace ValroTix.Core.Columns { }
namespace ValroTix.Core.Design { }
namespace ValroTix.Core.Lookup { }
namespace ValroTix.Core.TableSchemaMetadataStore { }
namespace ValroTix.Controls.SplashForm { }
namespace ValroTix.Shared.Extensions { }
namespace ValroTix.Shared.Lic { }
namespace ValroTix.Lang.Components { }
namespace ValroTix.Lang.Logs { }
namespace ValroTix.Scripting.Base { }
namespace ValroTix.Scripting.Base.ScriptingObjects { }
