// Stand-in for VSTO's ribbon manager (Microsoft.Office.Tools.Ribbon.RibbonManager): writes ribbon XML for designer ribbons and turns the host's callbacks into their events.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public sealed class RibbonManager : IRibbonExtensibility
    {
        private static readonly XNamespace Ns = "http://schemas.microsoft.com/office/2009/07/customui";
        private readonly RibbonFactory factory;
        private readonly List<RibbonBase> ribbons;
        private List<RibbonBase> loading = new List<RibbonBase>();
        private string loadingId = "";

        internal RibbonManager(RibbonFactory factory, IRibbonExtension[] ribbons)
        {
            this.factory = factory;
            this.ribbons = ribbons.OfType<RibbonBase>().ToList();
        }

        // The XML of the ribbons whose RibbonType names this ribbon id; null when none does.
        public string GetCustomUI(string RibbonID)
        {
            loadingId = RibbonID ?? "";
            loading = ribbons.Where(r => (r.RibbonType ?? "").Split(',').Any(t => t.Trim() == loadingId)).ToList();
            if (loading.Count == 0) return null;
            var tabs = new XElement(Ns + "tabs");
            foreach (RibbonTab tab in loading.SelectMany(r => r.Tabs))
            {
                var t = Element("tab", tab);
                if (tab.ControlId.ControlIdType == RibbonControlIdType.Office && !string.IsNullOrEmpty(tab.ControlId.OfficeId))
                    t.Attribute("id").Remove();
                if (t.Attribute("id") == null) t.Add(new XAttribute("idMso", tab.ControlId.OfficeId));
                foreach (RibbonGroup group in tab.Groups)
                {
                    var g = Element("group", group);
                    foreach (RibbonControl c in group.Items) g.Add(Control(c));
                    t.Add(g);
                }
                tabs.Add(t);
            }
            return new XElement(Ns + "customUI", new XAttribute("onLoad", "OnLoad"), new XElement(Ns + "ribbon", tabs)).ToString();
        }

        public void OnLoad(IRibbonUI ribbonUI)
        {
            var app = factory.Application as global::Microsoft.Office.Interop.Outlook.Application;
            object context = loadingId.Contains("Explorer") ? (object)app?.ActiveExplorer() : app?.ActiveInspector();
            foreach (RibbonBase r in loading)
            {
                r.Context = context;
                r.OnLoad(ribbonUI);
            }
        }

        public void OnAction(IRibbonControl control)
        {
            RibbonControl c = Find(control);
            if (c is RibbonButton b) b.OnClick();
            else if (c is RibbonCheckBox box) box.OnClick(!box.Checked);
        }

        public bool GetEnabled(IRibbonControl control) => Find(control)?.Enabled ?? false;

        public bool GetVisible(IRibbonControl control) => Find(control)?.Visible ?? false;

        public string GetLabel(IRibbonControl control) => Find(control)?.Label;

        private static XElement Element(string kind, RibbonControl c)
        {
            var e = new XElement(Ns + kind, new XAttribute("id", c.Name ?? ""), new XAttribute("getVisible", "GetVisible"));
            if (c.Label != null) e.Add(new XAttribute("label", c.Label));
            return e;
        }

        private static XElement Control(RibbonControl c)
        {
            string kind = c is RibbonButton ? "button" : c is RibbonCheckBox ? "checkBox" : c is RibbonDropDown ? "dropDown" : c is RibbonComboBox ? "comboBox" : "labelControl";
            XElement e = Element(kind, c);
            e.Add(new XAttribute("getEnabled", "GetEnabled"), new XAttribute("getLabel", "GetLabel"));
            if (c is RibbonButton || c is RibbonCheckBox) e.Add(new XAttribute("onAction", "OnAction"));
            return e;
        }

        // The named control, looked up first in the ribbons shown in the control's window.
        private RibbonControl Find(IRibbonControl control)
        {
            foreach (RibbonBase r in ribbons.OrderBy(r => r.Context == control.Context ? 0 : 1))
            {
                RibbonControl found = r.Tabs.SelectMany(t => new RibbonControl[] { t }.Concat(t.Groups).Concat(t.Groups.SelectMany(g => g.Items)))
                    .FirstOrDefault(c => c.Name == control.Id);
                if (found == null) continue;
                if (control.Context != null) r.Context = control.Context;
                return found;
            }
            return null;
        }
    }
}
