// Stand-in for a CRM SDK namespace that 054 imports and uses no type of (compiled into 054).
namespace Act.Framework.LinkedRecords.Collections { }
