using System.Runtime.CompilerServices;

namespace ValroTix.Lic
{
    /// <summary>
    /// The add-on's licence state. A licence counts as activated only when the licence server
    /// (ActivationForm's web activation) has accepted a key; that server refuses every key here,
    /// so the answer is always "not activated".
    /// </summary>
    public class QLicenseManager
    {
        private static QLicenseManager instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private QLicenseManager()
        {
        }

        public static QLicenseManager GetInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new QLicenseManager();
                }
                return instance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsLicenseActivated()
        {
            return false;
        }
    }
}
