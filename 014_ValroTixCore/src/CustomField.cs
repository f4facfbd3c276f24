/*
 * Wraps a custom entity field descriptor so that it can be listed and sorted by its display name.
 * Equality and hashing follow the wrapped descriptor itself. ToString drives both the visible text
 * and CompareTo, so two distinct fields with the same display name sort as equal but are not
 * Equal.
 */
using Act.Framework.CustomEntities;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ValroTix.Core
{
    public sealed class CustomField : IComparable
    {
        private CustomEntityFieldDescriptor descriptor;

        public CustomEntityFieldDescriptor Descriptor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return descriptor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                descriptor = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomField(CustomEntityFieldDescriptor fd)
        {
            Descriptor = fd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return (string)GetDisplayName(Descriptor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            try
            {
                // A null argument, or one that is not a CustomField, throws inside the try and
                // ends as false rather than as an exception.
                return ((object)Descriptor).Equals(GetDescriptor((CustomField)obj));
            }
            catch
            {
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return ((object)Descriptor).GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(object obj)
        {
            // The argument only needs a ToString, so any object can be ordered against a field by
            // its text. The string comparison is culture-sensitive, and a null argument throws.
            return CompareStrings(ToString(), obj.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDisplayName(object member)
        {
            // The cast requires the descriptor to be a MemberDescriptor, and a null descriptor
            // throws here.
            return ((MemberDescriptor)member).DisplayName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDescriptor(object field)
        {
            return ((CustomField)field).Descriptor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CompareStrings(object left, object right)
        {
            return ((string)left).CompareTo((string)right);
        }
    }
}
