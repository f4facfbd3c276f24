/*
 * Identifies a column to customize by record type and field name. It renders that column as text
 * built from the field name, a localized record-type label and two strings fetched through
 * CryptoHelper. That rendered text is the object's identity: Equals compares it case-insensitively
 * and GetHashCode hashes it. Two objects with the same field name and record type are therefore
 * interchangeable in lists and hashed sets.
 */
using System.Runtime.CompilerServices;
using Security.Helpers;
using ValroTix.Lang;

namespace ValroTix.Core
{
    public class CustomizeColumnsObject
    {
        private CRecordType recordType;
        private string fieldName;

        public CRecordType RecordType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return recordType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                recordType = value;
            }
        }

        public string FieldName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fieldName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fieldName = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomizeColumnsObject(CRecordType rt, string fieldName)
        {
            RecordType = rt;
            FieldName = fieldName;
        }

        /// <summary>
        /// Leaves FieldName null and RecordType at the enum's default value. ToString still works,
        /// because string.Concat treats a null part as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomizeColumnsObject()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Record types without a branch below keep this empty label, so the result is just the
            // field name followed by the two fetched strings.
            string text = "";
            if (RecordType == CRecordType.CustomTable)
            {
                text = (string)CustomTableLabel();
            }
            else if (RecordType == CRecordType.Contact)
            {
                text = (string)ContactLabel();
            }
            else if (RecordType == CRecordType.Group)
            {
                text = (string)GroupLabel();
            }
            else if (RecordType == CRecordType.Company)
            {
                text = (string)CompanyLabel();
            }
            else if (RecordType == CRecordType.Opporunity)
            {
                text = (string)OpportunityLabel();
            }
            // The parts always come in this order: field name, string 12696, type label, string
            // 10856. For example, FieldName "Email" with RecordType Contact yields "Email", then
            // the first string, the Contact label and the second string.
            return (string)ConcatParts(FieldName, GetResourceString(12696), text, GetResourceString(10856));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Both sides are lowercased with the current culture before an ordinal Equals, so
            // "Email" and "EMAIL" on the same record type match. An object of any other type
            // counts as equal when its lowered ToString matches, and a null obj throws instead of
            // returning false.
            return AreEqualText(ToLowerText(ToString()), ToLowerText(obj.ToString()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CustomTableLabel()
        {
            return Strings.CustomizeColumnsForm_ManageTablesForm_Load_Custom_Table;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ContactLabel()
        {
            return Strings.CustomizeColumnsForm_ManageTablesForm_Load_Contact;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GroupLabel()
        {
            return Strings.CustomizeColumnsForm_ManageTablesForm_Load_Group;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompanyLabel()
        {
            return Strings.CustomizeColumnsForm_ManageTablesForm_Load_Company;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpportunityLabel()
        {
            return Strings.CustomizeColumnsForm_ManageTablesForm_Load_Opportunity;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceString(int index)
        {
            // The number is passed to CryptoHelper.DecryptString, and its result is the text
            // placed around the record-type label.
            return CryptoHelper.DecryptString(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatParts(object first, object second, object third, object fourth)
        {
            // string.Concat turns null parts into empty ones, so a missing field name does not
            // throw.
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object text)
        {
            return ((string)text).ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreEqualText(object left, object right)
        {
            return ((string)left).Equals((string)right);
        }
    }
}
