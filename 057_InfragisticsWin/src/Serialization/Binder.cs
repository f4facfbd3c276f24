using System;
namespace Infragistics.Win.Serialization
{
	/// <summary>
	/// A 'Binder' which specialized version of SerializationBinder that allows for deserialization of objects serialized with the older v1 dlls into the respective v2 ones
	/// </summary>
	public class Binder : Infragistics.Shared.Serialization.Binder
	{
		#region BindToType

		/// <summary>
		/// Retrieves type from the specified type name and assembly name.
		/// </summary>
		[System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true )]
		public override Type BindToType( string assemblyName, string typeName )
		{
			// Use the simple string.StartsWith check on the assembly name.
			//
			if ( null == assemblyName || ! assemblyName.StartsWith( "Infragistics.Win" ) )
				return base.BindToType( assemblyName, typeName );

			// Assembly names not starting with "Infragistics.Win", and a null name, go straight to
			// the base binder untouched.
			Type type = null;

			// Load version awareness
			//
			try
			{
				// The stored assembly name is replaced by the full name of the assembly loaded
				// now, so data written against an older build resolves to current types.
				assemblyName = typeof( Appearance ).Assembly.FullName;
			}
			catch
			{
				// Only if reading the loaded assembly's name throws is the stored name kept, with
				// ".v2" appended.
				assemblyName += ".v2";
			}

			// Resolve the type against the current assembly name.
			//
			// If it fails, call the base.BindToType
			//
			type = Type.GetType( typeName + ", " + assemblyName );
			// When the type is not in that assembly, the base binder gets the rewritten assembly
			// name, not the stored one.
			if ( type == null )
				return base.BindToType( assemblyName, typeName );

			return type;
		}

		#endregion // BindToType
	}
}
