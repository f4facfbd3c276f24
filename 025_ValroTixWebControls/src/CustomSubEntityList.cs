/*
 * Holds CustomSubEntity items in the base class's InnerList and exposes them to data binding and
 * LINQ. Binding controls get their columns from PropertyDescriptorList through GetItemProperties,
 * not from the entity type, so that list must be filled before binding. Each access to an
 * IQueryable member builds a new queryable over InnerList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Act.Framework.CustomEntities;

namespace ValroTix.Web.Controls
{
    public class CustomSubEntityList : System.Collections.CollectionBase, ITypedList, IQueryable, System.Collections.IEnumerable
    {
        private List<PropertyDescriptor> _propertyDescriptorList;

        public List<PropertyDescriptor> PropertyDescriptorList
        {
            get { return _propertyDescriptorList; }
            set { _propertyDescriptorList = value; }
        }

        public CustomSubEntityList()
        {
            _propertyDescriptorList = new List<PropertyDescriptor>();
        }

        #region ITypedList Members

        public System.ComponentModel.PropertyDescriptorCollection GetItemProperties(System.ComponentModel.PropertyDescriptor[] listAccessors)
        {
            // listAccessors is ignored, so nested lists get the same columns. An empty descriptor
            // list yields no columns.
            return new PropertyDescriptorCollection(_propertyDescriptorList.ToArray());
        }

        /// <summary>
        /// Returns the same empty name whatever accessors are passed.
        /// </summary>
        public string GetListName(System.ComponentModel.PropertyDescriptor[] listAccessors)
        {
            return "";
        }

        #endregion

        #region IQueryable Members

        /// <summary>
        /// Queries run over the stored entities in InnerList. Each getter wraps the current
        /// list again.
        /// </summary>
        public System.Linq.Expressions.Expression Expression
        {
            get { return InnerList.Cast<CustomSubEntity>().AsQueryable().Expression; }
        }

        public Type ElementType
        {
            get { return InnerList.Cast<CustomSubEntity>().AsQueryable().ElementType; }
        }

        public System.Linq.IQueryProvider Provider
        {
            get { return InnerList.Cast<CustomSubEntity>().AsQueryable().Provider; }
        }

        #endregion

        public void Add(CustomSubEntity item)
        {
            InnerList.Add(item);
        }

        /// <summary>
        /// Scans the items in order and returns the first whose EntityName equals name under
        /// ordinal, case-sensitive comparison, or null when none matches. Later items with the same
        /// name are never reached.
        /// </summary>
        public CustomSubEntity this[string name]
        {
            get
            {
                foreach (var item in this.InnerList)
                {
                    var entity = (CustomSubEntity)item;
                    if (entity.EntityName == name)
                    {
                        return entity;
                    }
                }
                return null;
            }
        }
    }
}
