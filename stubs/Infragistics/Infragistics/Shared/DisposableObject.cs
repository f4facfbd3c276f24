// Stand-in for the Infragistics.Shared disposable base: an object with a Dispose that runs once, and the vendor key check.
using System;
using System.Reflection;

namespace Infragistics.Shared
{
    public abstract class DisposableObject : IDisposable
    {
        private bool disposed;

        public bool Disposed { get { return this.disposed; } }

        public void Dispose()
        {
            if (this.disposed)
                return;
            this.disposed = true;
            this.OnDispose();
            GC.SuppressFinalize(this);
        }

        protected virtual void OnDispose() { }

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
