// Stand-in for the Infragistics.Shared serialization binder: finds the type for a serialized assembly and type name.
using System;

namespace Infragistics.Shared.Serialization
{
    public class Binder : System.Runtime.Serialization.SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName) { return Type.GetType(typeName + ", " + assemblyName); }
    }
}
