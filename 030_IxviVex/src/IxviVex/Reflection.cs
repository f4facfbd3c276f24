/*
 * Lets callers create objects through non-public constructors and read, write or call instance
 * fields, properties and methods by name, private ones included. Every helper starts from
 * instance.GetType(), or from its BaseType in the Base variants, and passes the name to
 * Type.InvokeMember with a binding flag that picks the action. A null instance fails at GetType
 * with a NullReferenceException. A name that is not found raises a MissingMemberException subtype
 * instead of returning null.
 */
using System;

namespace IxviVex
{
	public class Reflection
	{
		/// <summary>
		/// Returns null rather than throwing when no constructor matches argumentTypes; an
		/// exception thrown inside the constructor reaches the caller wrapped in a
		/// TargetInvocationException.
		/// </summary>
		public static object invokeConstructor(Type objectType, Type[] argumentTypes, object[] argumentValues)
		{
			Object createdObject = null;
			// Only NonPublic is given, not Public, so a public constructor is never matched here,
			// and a type whose only fitting constructor is public yields null.
			System.Reflection.ConstructorInfo t_ctor = objectType.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, argumentTypes, null);
			if (t_ctor != null)
			{
				createdObject = t_ctor.Invoke(argumentValues);
			}

			return createdObject;
		}

		/// <summary>
		/// Looking up on BaseType reaches private fields declared by the direct parent, which a
		/// lookup on the runtime type does not return because private members of a base class are
		/// not visible through a derived type.
		/// </summary>
		public static object getBaseMember(Object instance, string MemberName) { return instance.GetType().BaseType.InvokeMember(MemberName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField, null, instance, new object[] { }); }
		public static object getBaseProperty(Object instance, string MemberName) { return instance.GetType().BaseType.InvokeMember(MemberName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty, null, instance, new object[] { }); }
		/// <summary>
		/// Searches the runtime type, so a private field declared only on an ancestor is not found
		/// here; getBaseMember reaches the direct parent's private fields.
		/// </summary>
		public static object getMember(Object instance, string MemberName) { return instance.GetType().InvokeMember(MemberName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.GetField, null, instance, new object[] { }); }
		public static object getProperty(Object instance, string PropertyName) { return instance.GetType().InvokeMember(PropertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty, null, instance, new object[] { }); }
		public static object invokeBaseMethod(Object instance, string MemberName, object[] arguments) { return instance.GetType().BaseType.InvokeMember(MemberName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, instance, arguments); }
		/// <summary>
		/// The default binder picks among overloads by the runtime types in arguments, and throws
		/// an AmbiguousMatchException when more than one fits equally well.
		/// </summary>
		public static object invokeMethod(Object instance, string MemberName, object[] arguments) { return instance.GetType().InvokeMember(MemberName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.InvokeMethod, null, instance, arguments); }
		public static object setMember(Object instance, string MemberName, object value) { return instance.GetType().InvokeMember(MemberName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.SetField, null, instance, new object[] { value }); }
		public static object setBaseMember(Object instance, string MemberName, object value) { return instance.GetType().BaseType.InvokeMember(MemberName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetField, null, instance, new object[] { value }); }
		/// <summary>
		/// A setter that throws surfaces as a TargetInvocationException wrapping the original
		/// error, as does any invoked getter or method in the helpers above.
		/// </summary>
		public static object setProperty(Object instance, string PropertyName, object value) { return instance.GetType().InvokeMember(PropertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetProperty, null, instance, new object[] { value }); }
		public static object setBaseProperty(Object instance, string MemberName, object value) { return instance.GetType().BaseType.InvokeMember(MemberName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetProperty, null, instance, new object[] { value }); }
	}
}
