using System;
using Infragistics.Win;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters;
using Infragistics.Shared.Serialization;
using System.Security.Permissions;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.Serialization
{
	/// <summary>
	/// A serialization binder to handle binding UltraWinSchedule types against 
	/// the correct assembly, depending on whether the user is using our v2
	/// assemblies or not.
	/// </summary>
	public class Binder : Infragistics.Win.Serialization.Binder
	{
		#region BindToType

		/// <summary>
		/// Returns the .NET type using the specified assembly name and type name.
		/// </summary>
		/// <param name="assemblyName">Name of the assemly.</param>
		/// <param name="typeName">Name of the type.</param>
		/// <returns>The requested System.Type</returns>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Only this assembly name is redirected. Every other assembly name goes straight to
			// the base binder.
			if (assemblyName != "Infragistics.Win.UltraWinSchedule")
				return base.BindToType(assemblyName, typeName);

			Type type = null;

			// Try to determine whether we're binding against Infragistics2 or Infragistics
			// by checking the assebly name of our type that we know comes
			// from this assembly.
			try
			{
				// The full name of the loaded assembly that defines UltraCalendarInfo is used. If
				// that name cannot be read, ".v2" is appended to the saved name instead.
				assemblyName = typeof(UltraCalendarInfo).Assembly.FullName;
			}
			catch
			{
				assemblyName += ".v2";
			}

			type = Type.GetType(
				string.Format("{0}, {1}",
				typeName, assemblyName)
				);

			// If the type cannot be found in that assembly, the base binder is tried.
			return type == null ? base.BindToType(assemblyName, typeName) : type;
		}

		#endregion //BindToType
	}
}
