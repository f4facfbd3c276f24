namespace ValroTix.Core
{
    using System;
    using System.ComponentModel;
    using Act.Framework.CustomEntities;

    public partial class CustomPropertyDescriptor
    {
        private readonly Type m_entityType;
        private readonly PropertyDescriptor m_fieldInfo;
        private readonly CRecordType m_recordType;
        private readonly FieldLinkType m_linkType;
        private readonly Type m_type;

        /// <summary>
        /// A grid column over custom sub-entity rows that shows a field of the row, or of the record of the given type
        /// it belongs to; a link or activity field shows as text.
        /// </summary>
        public CustomPropertyDescriptor(string name, PropertyDescriptor fieldInfo, CRecordType recordType, FieldLinkType linkType)
            : base(name, null)
        {
            m_entityType = typeof(CustomSubEntity);
            m_fieldInfo = fieldInfo;
            m_recordType = recordType;
            m_linkType = linkType;
            m_type = linkType == FieldLinkType.None && fieldInfo != null ? fieldInfo.PropertyType : typeof(string);
        }
    }
}
