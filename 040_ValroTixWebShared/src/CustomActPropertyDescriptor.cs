/*
 * Exposes an Act database field as a read-only PropertyDescriptor. When fieldType is None, Name
 * joins the field's table name, label 0 and the column name; for ID, Name is label 6. GetValue
 * calls readValue and turns any failure into a default value. Writes and resets do nothing. The
 * static constructor registers the resource handler first, and the small static helpers wrap the
 * casts and calls that these members make.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Act.Framework.ComponentModel;
using Act.Framework.Entities;
using App.Bootstrap2;
using Embedded;

namespace ValroTix.Web.Shared
{

    public partial class CustomActPropertyDescriptor : PropertyDescriptor
    {
        public override string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Both helpers cast @field to DBFieldDescriptor, so a None field of any other type
                // throws InvalidCastException. A table "T" and a column "C" give "T", then label
                // 0, then "C", with nothing else between them.
                if (fieldType == NonStandardFieldType.None) return (string)BuildName(GetTableName(@field), GetLabel(0), GetColumnName(@field));
                if (fieldType == NonStandardFieldType.ID) return (string)GetLabel(6);
                // RecordManager and every other kind fall through to an empty name.
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanResetValue(object o)
        {
            return (AlwaysFalse());
        }

        public override Type ComponentType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (componentType);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GetValue(object o)
        {
            // Any exception from readValue is swallowed, so a failed read ends in the fallback
            // below instead of reaching the caller.
            try
            {
                return readValue(o);
            }
            catch
            { }

            // Only an exact bool matches here, so a bool? or any other value type falls back to
            // null.
            if (IsSameType(propertyType, GetTypeOf(typeof(bool).TypeHandle))) return false;
            return null;
        }

        public override bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Always true, which fits SetValue and ResetValue: both ignore their arguments and
                // change nothing.
                return (AlwaysTrue());
            }
        }

        public override Type PropertyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (propertyType);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetValue(object o)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetValue(object o, object value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldSerializeValue(object o)
        {
            return (AlwaysFalse());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CustomActPropertyDescriptor()
        {
            // Runs InitializeStatics once, before any static or instance member is first used.
            InitializeStatics();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTableName(object descriptor)
        {
            return ((DBFieldDescriptor)descriptor).TableName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLabel(int index)
        {
            // Passes the index straight to LabelStore.gk.
            return LabelStore.gk(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetColumnName(object descriptor)
        {
            return ((DBFieldDescriptor)descriptor).ColumnName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object BuildName(object first, object second, object third)
        {
            // Each argument is cast to string, so a non-string throws InvalidCastException. A null
            // piece adds nothing, so ("T", null, "C") gives "TC".
            return (string)first + (string)second + (string)third;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return (true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return (false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            // The static constructor calls InitializeStatics, not this method.
            Bootstrapper.Prime();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeOf(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSameType(Type left, Type right)
        {
            // Type equality matches only the identical runtime type, not a base or derived type.
            return left == right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDescriptorValue(object descriptor, object component)
        {
            return ((PropertyDescriptor)descriptor).GetValue(component);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetEntityId(object entity)
        {
            // A null entity throws NullReferenceException when ID is read, and a non-Entity throws
            // InvalidCastException.
            return ((Entity)entity).ID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeStatics()
        {
            ResourceLoader.EnsureHandlerRegistered();
        }
    }
}
