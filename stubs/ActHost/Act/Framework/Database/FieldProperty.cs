// Stand-in for the CRM SDK's properties of a field definition.
namespace Act.Framework.Database
{
    public enum FieldProperty
    {
        Length, DefaultValue, Mask, PickListID, DecimalPrecision,
        Picklist = PickListID,
        PickList = PickListID,
        Precision = DecimalPrecision
    }
}
