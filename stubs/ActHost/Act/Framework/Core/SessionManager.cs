// Stand-in for the CRM SDK's database session: the schema version of the stand-in database (its data file has one schema).
using System;

namespace Act.Framework.Core
{
    public class SessionManager
    {
        internal SessionManager() { }

        public Version SchemaVersionFromDb { get; } = new Version(1, 0);
    }
}
