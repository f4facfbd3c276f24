/*
 * Holds a table name together with the name of its id field as two independent settable strings.
 * Nothing checks or links them, and both stay null until assigned.
 */
using System.Runtime.CompilerServices;

namespace ValroTix.Core
{
    public class TableInformation
    {
        private string tableName;
        private string idFieldName;

        public string TableName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tableName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                tableName = value;
            }
        }

        public string IdFieldName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return idFieldName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                idFieldName = value;
            }
        }
    }
}
