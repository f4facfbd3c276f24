/*
 * Tests and clears bit flags on enum values by unboxing both operands to Int32, so they only work
 * for int-based enums or plain ints.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace System
{
    public static class EnumerationExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Has<T>(this Enum o, T x)
        {
            // True only when every bit of x is set in o. For example, o=5 and x=4 gives 5&4=4, so
            // true; x=0 is always true. A failed cast returns false.
            try { return (((Int32)(Object)o & (Int32)(Object)x) == (Int32)(Object)x); } catch { return false; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Is<T>(this Enum o, T x)
        {
            // Any cast failure returns false.
            try { return ((Int32)(Object)o == (Int32)(Object)x); } catch { return false; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Remove<T>(this Enum o, T x)
        {
            // Clears x's bits from o. For example, 7 & ~2 gives 5, which is then unboxed as T.
            try { return (T)(Object)((Int32)(Object)o & ~(Int32)(Object)x); }
            catch (Exception ex)
            { throw new ArgumentException(string.Format("Could not append value from enumerated type '{0}'.", typeof(T).Name), ex); }
        }
    }

}
