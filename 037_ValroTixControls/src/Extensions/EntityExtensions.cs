using System;
using Act.Framework.Entities;

namespace ValroTix.Controls.Extensions
{
    /// <summary>The ID a record (an entity of a list read as object) is referred to by.</summary>
    public static class EntityExtensions
    {
        public static Guid GetReferenceID(this object entity)
        {
            return ((Entity)entity).ID;
        }
    }
}
