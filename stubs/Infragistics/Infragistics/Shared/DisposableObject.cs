// Stand-in for the Infragistics.Shared disposable base: an object with a Dispose that runs once, and the vendor key check.
using System;
using System.Reflection;

namespace Infragistics.Shared
{
    public abstract class DisposableObject : IDisposable
    {
        private bool disposed;

        [System.ComponentModel.Browsable(false)]
        public bool Disposed { get { return this.disposed; } }

        public void Dispose()
        {
            if (this.disposed)
                return;
            this.disposed = true;
            this.OnDispose();
            this.AfterDispose();
            GC.SuppressFinalize(this);
        }

        protected virtual void OnDispose() { }

        /// <summary>Runs after OnDispose, whatever the overrides of OnDispose do.</summary>
        internal virtual void AfterDispose() { }

        /// <summary>A deep copy of a serializable object, made by serializing it and reading it back through the binder.</summary>
        public static object CloneSerializableObject(object source, System.Runtime.Serialization.SerializationBinder binder)
        {
            if (source == null)
                return null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                formatter.Binder = binder;
                return formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// True when the type's assembly is signed with the same public key as this library. An unsigned
        /// assembly, as every build here is, never matches.
        /// </summary>
        public static bool HasSamePublicKey(Type type)
        {
            if (type == null)
                return false;
            byte[] mine = typeof(DisposableObject).Assembly.GetName().GetPublicKey();
            byte[] theirs = type.Assembly.GetName().GetPublicKey();
            if (mine == null || theirs == null || mine.Length == 0 || mine.Length != theirs.Length)
                return false;
            for (int i = 0; i < mine.Length; i++)
                if (mine[i] != theirs[i])
                    return false;
            return true;
        }
    }
}
