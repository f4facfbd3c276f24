// Stand-in for VSTO's Outlook add-in base (Microsoft.Office.Tools.Outlook.OutlookAddInBase): the host starts it through IStartup, hands it the Application, and asks it for its ribbon.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Tools.Outlook
{
    public abstract class OutlookAddInBase : Component, IStartup, ISupportInitialize
    {
        private readonly Factory factory;
        private readonly IServiceProvider serviceProvider;
        private IRibbonExtensibility ribbon;

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.factory = factory;
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        // Cached document data; Outlook add-ins have none.
        protected CachedDataHost DataHost => serviceProvider.GetService(typeof(CachedDataHost)) as CachedDataHost;

        protected virtual void Initialize()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);

        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);

        // The host object the host registered for this type, e.g. the Outlook Application.
        protected T GetHostItem<T>(Type type, string primaryCookie) => (T)serviceProvider.GetService(type);

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public FormRegionCollectionBase GetFormRegions() => GetFormRegions(null, typeof(FormRegionList));

        public FormRegionCollectionBase GetFormRegions(object window, Type type)
        {
            return (FormRegionCollectionBase)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { new List<IFormRegion>() }, null);
        }

        // Every designer ribbon in the add-in's assembly.
        protected virtual IRibbonExtension[] CreateRibbonObjects()
        {
            Type[] types;
            try { types = GetType().Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            return types
                .Where(t => IsRibbon(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (IRibbonExtension)Activator.CreateInstance(t)).ToArray();
        }

        // A type whose fields name an assembly the runtime lacks (WPF on Mono) does not load: it is no ribbon.
        private static bool IsRibbon(Type t)
        {
            try { return typeof(RibbonBase).IsAssignableFrom(t); }
            catch (TypeLoadException) { return false; }
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return factory.GetRibbonFactory().CreateRibbonManager(CreateRibbonObjects());
        }

        // The host asks for the add-in's ribbon by the IRibbonExtensibility interface id.
        public object RequestService(Guid serviceGuid)
        {
            if (serviceGuid != typeof(IRibbonExtensibility).GUID) return null;
            return ribbon ?? (ribbon = CreateRibbonExtensibilityObject());
        }

        void IStartup.Initialize() => Initialize();

        void IStartup.FinishInitialization() => FinishInitialization();

        void IStartup.InitializeDataBindings() => InitializeDataBindings();

        void IStartup.OnShutdown() => OnShutdown();

        private sealed class FormRegionList : FormRegionCollectionBase
        {
            public FormRegionList(IList<IFormRegion> list)
                : base(list)
            {
            }
        }
    }
}
