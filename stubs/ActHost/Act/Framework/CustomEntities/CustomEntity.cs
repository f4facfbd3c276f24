// Stand-in for the CRM SDK's record of a custom table.
using Act.Framework.MutableEntities;

namespace Act.Framework.CustomEntities
{
    public abstract class CustomEntity : MutableEntity
    {
        /// <summary>The custom table the record belongs to.</summary>
        public string EntityName => Manager.TableName;
    }
}
