// Stand-in for the CRM SDK's choice of records a list of notes or histories for a company or group holds (the stand-in's links are direct).
namespace Act.Framework.ComponentModel
{
    public enum AggregationType
    {
        Direct,
        /// <summary>The record's own and its sub-records' (the stand-in's links are direct, so the same).</summary>
        MyselfAndChildrenRecursive
    }
}
