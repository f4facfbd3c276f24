/*
 * Picks one culture for the current thread and applies it to both formatting and UI text. The
 * culture comes from the web configuration's globalization section first, then from a registry
 * value, and otherwise stays invariant. Strings such as section names, registry paths and culture
 * names come from an index-based resource table. Thin object-typed wrappers do each library call,
 * and the static constructor runs its startup steps before the logger is fetched.
 */
namespace ValroTix.Lang
{
    public partial class LanguageSelector
    {
        /// <summary>
        /// Created lazily by GetInstance and never reset.
        /// </summary>
        private static LanguageSelector instance;
        /// <summary>
        /// Static, so every instance shares it, and the last SetCurrentCulture call decides its
        /// value.
        /// </summary>
        private static System.Globalization.CultureInfo currentCulture;
        private static ValroTix.Utilities.Logger logger;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static LanguageSelector GetInstance()
        {
            // The check and assignment are not under a lock.
            if (instance == null)
            {
                instance = new LanguageSelector();
            }

            return instance;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCurrentCulture()
        {
            string cultureName;
            object registryValue;
            // An empty name gives the invariant culture, which stays in place if neither source
            // yields a match.
            currentCulture = new System.Globalization.CultureInfo("");

            System.Web.Configuration.GlobalizationSection section = GetGlobalizationSection(LookupResource(0)) as System.Web.Configuration.GlobalizationSection;
            // With no section, the name is null and the registry fallback runs.
            object configuredCulture = section != null ? GetConfiguredUICulture(section) : null;
            cultureName = (string)configuredCulture;

            // A configured UI culture wins outright, and the registry is not read at all.
            if (!IsNullOrEmptyName(cultureName))
            {
                currentCulture = new System.Globalization.CultureInfo(cultureName);
            }
            else
            {
                // Registry.GetValue returns the null default when the value is absent and null
                // when the key is absent, so both cases leave the invariant culture.
                registryValue = ReadRegistryValue(LookupResource(52), LookupResource(134), null);
                if (registryValue != null)
                {
                    // This check stands apart from the if/else-if chain below, so its culture
                    // holds only if neither later comparison also matches.
                    if (IsSameString(registryValue.ToString(), LookupResource(154)))
                    {
                        currentCulture = new System.Globalization.CultureInfo((string)LookupResource(162));
                    }

                    if (IsSameString(registryValue.ToString(), LookupResource(176)))
                    {
                        currentCulture = new System.Globalization.CultureInfo((string)LookupResource(184));
                    }
                    else if (IsSameString(registryValue.ToString(), LookupResource(198)))
                    {
                        currentCulture = new System.Globalization.CultureInfo((string)LookupResource(206));
                    }
                }
            }

            // Formatting and UI culture get the same value, so dates, numbers and resource lookups
            // agree.
            SetThreadCulture(GetCurrentThread(), currentCulture);
            SetThreadUICulture(GetCurrentThread(), currentCulture);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private LanguageSelector()
        {
            // Runs on every construction, in addition to the call made during type initialization.
            Initialize();
            aw(this);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static LanguageSelector()
        {
            // Order matters: the startup call runs, then the warmup, and only after both is the
            // logger fetched.
            RunInitialization();
            Initialize();
            logger = (ValroTix.Utilities.Logger)GetLogger();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUICulture()
        {
            return System.Globalization.CultureInfo.CurrentUICulture;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCultureName(object o)
        {
            return ((System.Globalization.CultureInfo)o).Name;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LookupResource(int o)
        {
            // Integer keys map to table entries; each caller casts the result to the type it
            // needs.
            return c.ResourceTable.dn(o);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGlobalizationSection(object o)
        {
            // The name is looked up through the web configuration hierarchy; a section of another
            // type gives null at the 'as' cast in SetCurrentCulture.
            return System.Web.Configuration.WebConfigurationManager.GetSection((string)o);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetConfiguredUICulture(object o)
        {
            return ((System.Web.Configuration.GlobalizationSection)o).UICulture;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmptyName(object o)
        {
            // Null and "" both count as empty, sending control to the registry fallback.
            return string.IsNullOrEmpty((string)o);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentThread()
        {
            return System.Threading.Thread.CurrentThread;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetThreadCulture(object o, object culture)
        {
            ((System.Threading.Thread)o).CurrentCulture = (System.Globalization.CultureInfo)culture;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetThreadUICulture(object o, object culture)
        {
            ((System.Threading.Thread)o).CurrentUICulture = (System.Globalization.CultureInfo)culture;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadRegistryValue(object o, object valueName, object defaultValue)
        {
            // The path must begin with a valid registry root name, or the library throws
            // ArgumentException.
            return Microsoft.Win32.Registry.GetValue((string)o, (string)valueName, defaultValue);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsSameString(object o, object other)
        {
            // Ordinal, case-sensitive comparison; two nulls compare equal, and a non-string
            // argument throws InvalidCastException.
            return (string)o == (string)other;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
            App.Bootstrap2.Bootstrapper.Warmup();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunInitialization()
        {
            e.Runtime2.kLjw4iIsCLsZtxc4lksN0j();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLogger()
        {
            // Returns the value of the Logger's GetInstance property, which the static constructor
            // casts and stores.
            return ValroTix.Utilities.Logger.GetInstance;
        }
    }
}
