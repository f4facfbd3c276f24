/*
 * Builds a snapshot of one Act field's settings from the attributes on its FieldDescriptor: length
 * limit, default value, linked pick list and its items, decimal bounds and read-only state.
 * Initialize sets the defaults, and each attribute found then overrides its own defaults. JSON
 * serialization leaves out the framework, the descriptor and the pick list items.
 * ParentTableLinkSettings pairs a parent table name with a field name and compares two links by
 * those names alone.
 */
using System;
using Act.Framework;
using Act.Framework.Database;
using Act.Framework.PickLists;
using Newtonsoft.Json;

namespace ValroTix.Core
{
    public class ExtendedFieldProperties
    {
        [JsonIgnore]
        private ActFramework framework;
        private FieldDescriptor fieldDescriptor;
        private int maxLength;
        private object defaultValue;
        private bool isReadOnly;
        private bool isPickListLinked;
        private System.Collections.Generic.List<PickListItemValue> pickListValues;
    
        private bool isTypeAhead;
        private bool isLimitedToList;
        private bool isDescriptionVisible;
        private bool isMultiSelect;
        private bool isEditable;

        private int rightDecimals;
        private decimal maxValue;
        private string picklistName;
        private bool isCalculated;

        [JsonIgnore]
        public FieldDescriptor FieldDescriptor { get => fieldDescriptor; private set => fieldDescriptor = value; }
        public int MaxLength { get => maxLength; private set => maxLength = value; }
        public object DefaultValue { get => defaultValue; private set => defaultValue = value; }
        public bool IsReadOnly { get => isReadOnly; set => isReadOnly = value; }
        public bool IsPickListLinked { get => isPickListLinked; set => isPickListLinked = value; }
        [JsonIgnore]
        public System.Collections.Generic.List<PickListItemValue> PickListValues { get => pickListValues; set => pickListValues = value; }
        public bool IsTypeAhead { get => isTypeAhead; set => isTypeAhead = value; }
        public bool IsLimitedToList { get => isLimitedToList; set => isLimitedToList = value; }
        public bool IsDescriptionVisible { get => isDescriptionVisible; set => isDescriptionVisible = value; }
        public bool IsMultiSelect { get => isMultiSelect; set => isMultiSelect = value; }
        public bool IsEditable { get => isEditable; set => isEditable = value; }

        public int RightDecimals { get => rightDecimals; set => rightDecimals = value; }
        public decimal MaxValue { get => maxValue; set => maxValue = value; }

        public string PicklistName { get => picklistName; set => picklistName = value; }
        public bool IsCalculated { get => isCalculated; set => isCalculated = value; }

        /// <summary>
        /// This reads through FieldDescriptor with no null check, so it throws when the
        /// parameterless constructor was used. FieldName below returns null in that case instead.
        /// </summary>
        public string FieldDescriptorName { get => FieldDescriptor.Name; }
        /// <summary>The field's name in its table (the column), and whether it takes its values from a pick list.</summary>
        public string FieldName => FieldDescriptor?.ColumnName;
        /// <summary>
        /// This is true only when the pick list was actually found, not merely when the descriptor
        /// names one.
        /// </summary>
        public bool IsPickField => IsPickListLinked;



        /// <summary>
        /// To avoid serialization problems
        /// </summary>
        public ExtendedFieldProperties()
        {
            Initialize();
        }

        /// <summary>
        /// The descriptor must not be null, because its FieldDataType is read at once.
        /// </summary>
        public ExtendedFieldProperties(ActFramework framework, FieldDescriptor descriptor)
        {
            this.framework = framework;
            FieldDescriptor = descriptor;

            IsCalculated = descriptor.FieldDataType == FieldDataType.Calculate;

            // Initialize leaves IsCalculated, PicklistName and RightDecimals alone, so
            // IsCalculated survives this call. The call must come before the attribute reads
            // below, or it would reset what they set.
            Initialize();

            // This caps the integer digits used for MaxValue, so that 10 to that power still fits
            // in a decimal.
            int maxDecimalPlaces = 28;

            if (descriptor.Attributes.Contains(FieldProperty.Length))
            {
                LengthAttribute la = (LengthAttribute)descriptor.Attributes[FieldProperty.Length];
                MaxLength = la.Length;
            }

            if (descriptor.Attributes.Contains(FieldProperty.DefaultValue))
            {
                DefaultValueAttribute da = (DefaultValueAttribute)descriptor.Attributes[FieldProperty.DefaultValue];
                DefaultValue = da.DefaultValue;
            }

            if (descriptor.Attributes.Contains(FieldProperty.Picklist))
            {
                PickListAttribute pla = (PickListAttribute)descriptor.Attributes[FieldProperty.Picklist];
                // If no pick list comes back, the field stays unlinked: IsPickListLinked remains
                // false and PickListValues remains null.
                PickList pickList = (PickList)this.framework.PickLists.GetPickList(pla.PickListID);
                if (pickList != null)
                {
                    IsPickListLinked = true;
                    PicklistName = pickList.Name;
                    IsEditable = pickList.IsEditable;

                    // Process the pick list items into the fields' pickListValues.
                    PickListValues = new System.Collections.Generic.List<PickListItemValue>();
                    // Each item's value and description are copied into a new PickListItemValue,
                    // so the list does not hold the framework's items.
                    foreach (PickListItem item in pickList.Items)
                    {
                        PickListItemValue piv = new PickListItemValue();
                        piv.Value = item.Value;
                        piv.Description = item.Description;

                        PickListValues.Add(piv);
                    }

                    IsMultiSelect = pla.IsMultiSelect;
                    IsTypeAhead = pla.IsTypeAhead;
                    IsLimitedToList = pla.IsLimitToList;
                    IsDescriptionVisible = pla.ShowDescription;
                }
            }

            if (descriptor.Attributes.Contains(FieldProperty.DecimalPrecision))
            {
                DecimalPrecisionAttribute a = (DecimalPrecisionAttribute)descriptor.Attributes[FieldProperty.DecimalPrecision];

                int maxLengthtmp;
                // For example, a LeftPrecision of 5 gives a MaxValue of 10^5 - 1 = 99999. A
                // LeftPrecision of 40 is capped at 28, which gives 10^28 - 1.
                if (a.LeftPrecision > maxDecimalPlaces)
                {
                    maxLengthtmp = maxDecimalPlaces;
                }
                else
                {
                    maxLengthtmp = a.LeftPrecision;
                }
                // This assigns the backing field directly, which has the same effect as setting
                // MaxValue.
                maxValue = (decimal)Math.Pow(10, maxLengthtmp) - 1;
                RightDecimals = a.RightPrecision;
            }

            // This is taken from the descriptor whether or not any attributes were present.
            this.IsReadOnly = descriptor.IsReadOnly;
        }


        private void Initialize()
        {
            // MaxLength stays at -1 whenever the descriptor has no Length attribute.
            MaxLength = -1;    // -1 indicates no maximum length
            DefaultValue = null;
            IsPickListLinked = false;
            PickListValues = null;
            IsTypeAhead = false;
            IsLimitedToList = false;
            IsDescriptionVisible = false;
            IsMultiSelect = false;
            IsEditable = false;
            IsReadOnly = false;

            // Without a DecimalPrecision attribute, no upper bound applies beyond what decimal can
            // hold.
            MaxValue = decimal.MaxValue;
        }
        



    }

    public partial class ParentTableLinkSettings
    {
        public string ParentTableName { get; set; }
        public string FieldName { get; set; }
        public string DisplayFieldAlias { get; set; }
        // The same link under the names 037's grid reads.
        [Newtonsoft.Json.JsonIgnore]
        public string TableName => ParentTableName;
        [Newtonsoft.Json.JsonIgnore]
        public string DisplayAlias => DisplayFieldAlias;

        /// <summary>
        /// The names are assigned after Initialize, so these arguments win over anything it sets.
        /// </summary>
        public ParentTableLinkSettings(string parentTableName, string parentFieldName)
        {
            this.Initialize();
            ParentTableName = parentTableName;
            FieldName = parentFieldName;
        }

        public ParentTableLinkSettings()
        {
            this.Initialize();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Equality rests only on ParentTableName and FieldName. DisplayFieldAlias is ignored.
            ParentTableLinkSettings other = obj as ParentTableLinkSettings;
            // Two links whose names are both null count as equal, since string == treats null ==
            // null as true.
            return other != null && ParentTableName == other.ParentTableName && FieldName == other.FieldName;
        }

        public override int GetHashCode()
        {
            // Equal links always concatenate to the same string, so the hash agrees with Equals.
            // Distinct pairs such as ("A","BC") and ("AB","C") share a hash, but Equals still
            // tells them apart.
            return (ParentTableName + FieldName).GetHashCode();
        }

        public override String ToString()
        {
            // Only the table name is shown, so two links to different fields of one table print
            // alike.
            return ParentTableName;
        }
    }

}
