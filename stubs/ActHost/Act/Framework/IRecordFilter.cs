// Stand-in for how a filter criterion tests one record (the SDK's filter evaluation, kept inside the stand-in).
using Act.Framework.Entities;

namespace Act.Framework
{
    internal interface IRecordFilter
    {
        bool Passes(Entity record);
    }
}
