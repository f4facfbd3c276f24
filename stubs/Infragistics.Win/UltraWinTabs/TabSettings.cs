// Stand-in for the Infragistics.Win.UltraWinTabs tab settings: the look and layout options of a tab strip, each reporting its change.
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
    public class TabSettings : SubObjectBase
    {
        private DefaultableBoolean autoSelect = DefaultableBoolean.Default;
        private int autoSelectDelay = 500;
        private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
        private CaptionOrientation captionOrientation = CaptionOrientation.Default;
        private bool hotTracking;
        private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.None;
        private ImageList imageList;
        private Size imageSize = new Size(16, 16);
        private DefaultableInteger interTabSpacing = DefaultableInteger.Default;
        private int maxTabWidth;
        private Size padding = Size.Empty;
        private ScaleImage scaleImages = ScaleImage.OnlyWhenNeeded;
        private ScrollArrowStyle scrollArrowStyle = ScrollArrowStyle.Default;
        private TabScrollButtons scrollButtons = TabScrollButtons.Automatic;
        private bool showButtonSeparators;
        private bool showCloseButton;
        private bool showToolTips = true;
        private UIElementButtonStyle tabButtonStyle = UIElementButtonStyle.Default;
        private int tabHeight, tabWidth, tabsPerRow;
        private TabLocation tabLocation = TabLocation.Top;
        private TabSizing tabSizing = TabSizing.Default;
        private TabStyle tabStyle = TabStyle.Default;
        private readonly AppearanceHolder tabAreaAppearance = new AppearanceHolder();

        public TabSettings()
        {
            this.tabAreaAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
        }

        private void Set<T>(ref T field, T value, TabPropertyIds id)
        {
            if (object.Equals(field, value))
                return;
            field = value;
            this.NotifyPropChange(id);
        }

        public DefaultableBoolean AutoSelect { get { return this.autoSelect; } set { this.Set(ref this.autoSelect, value, TabPropertyIds.AutoSelect); } }

        public bool AutoSelectResolved { get { return this.autoSelect == DefaultableBoolean.True; } }

        public int AutoSelectDelay { get { return this.autoSelectDelay; } set { this.Set(ref this.autoSelectDelay, value, TabPropertyIds.AutoSelectDelay); } }

        public UIElementButtonStyle ButtonStyle { get { return this.buttonStyle; } set { this.Set(ref this.buttonStyle, value, TabPropertyIds.ButtonStyle); } }

        public CaptionOrientation CaptionOrientation { get { return this.captionOrientation; } set { this.Set(ref this.captionOrientation, value, TabPropertyIds.CaptionOrientation); } }

        public bool HotTracking { get { return this.hotTracking; } set { this.Set(ref this.hotTracking, value, TabPropertyIds.HotTracking); } }

        public HotkeyPrefix HotkeyPrefix { get { return this.hotkeyPrefix; } set { this.Set(ref this.hotkeyPrefix, value, TabPropertyIds.HotkeyPrefix); } }

        public ImageList ImageList { get { return this.imageList; } set { this.Set(ref this.imageList, value, TabPropertyIds.ImageList); } }

        public Size ImageSize { get { return this.imageSize; } set { this.Set(ref this.imageSize, value, TabPropertyIds.ImageSize); } }

        public DefaultableInteger InterTabSpacing { get { return this.interTabSpacing; } set { this.Set(ref this.interTabSpacing, value, TabPropertyIds.InterTabSpacing); } }

        public int MaxTabWidth { get { return this.maxTabWidth; } set { this.Set(ref this.maxTabWidth, value, TabPropertyIds.MaxTabWidth); } }

        public Size Padding { get { return this.padding; } set { this.Set(ref this.padding, value, TabPropertyIds.Padding); } }

        public ScaleImage ScaleImages { get { return this.scaleImages; } set { this.Set(ref this.scaleImages, value, TabPropertyIds.ScaleImages); } }

        public ScrollArrowStyle ScrollArrowStyle { get { return this.scrollArrowStyle; } set { this.Set(ref this.scrollArrowStyle, value, TabPropertyIds.ScrollArrowStyle); } }

        public TabScrollButtons ScrollButtons { get { return this.scrollButtons; } set { this.Set(ref this.scrollButtons, value, TabPropertyIds.ScrollButtons); } }

        public bool ShowButtonSeparators { get { return this.showButtonSeparators; } set { this.Set(ref this.showButtonSeparators, value, TabPropertyIds.ShowButtonSeparators); } }

        public bool ShowCloseButton { get { return this.showCloseButton; } set { this.Set(ref this.showCloseButton, value, TabPropertyIds.ShowCloseButton); } }

        public bool ShowToolTips { get { return this.showToolTips; } set { this.Set(ref this.showToolTips, value, TabPropertyIds.ShowToolTips); } }

        public UIElementButtonStyle TabButtonStyle { get { return this.tabButtonStyle; } set { this.Set(ref this.tabButtonStyle, value, TabPropertyIds.TabButtonStyle); } }

        public int TabHeight { get { return this.tabHeight; } set { this.Set(ref this.tabHeight, value, TabPropertyIds.TabHeight); } }

        public int TabWidth { get { return this.tabWidth; } set { this.Set(ref this.tabWidth, value, TabPropertyIds.TabWidth); } }

        public int TabsPerRow { get { return this.tabsPerRow; } set { this.Set(ref this.tabsPerRow, value, TabPropertyIds.TabsPerRow); } }

        public TabLocation TabLocation { get { return this.tabLocation; } set { this.Set(ref this.tabLocation, value, TabPropertyIds.TabLocation); } }

        public TabSizing TabSizing { get { return this.tabSizing; } set { this.Set(ref this.tabSizing, value, TabPropertyIds.TabSizing); } }

        public TabSizing TabSizingResolved { get { return this.tabSizing == TabSizing.Default ? TabSizing.AutoSize : this.tabSizing; } }

        public TabStyle TabStyle { get { return this.tabStyle; } set { this.Set(ref this.tabStyle, value, TabPropertyIds.TabStyle); } }

        public TabStyle TabStyleResolved { get { return this.tabStyle == TabStyle.Default ? TabStyle.PropertyPage : this.tabStyle; } }

        public AppearanceBase TabAreaAppearance
        {
            get { return this.tabAreaAppearance.Appearance; }
            set { this.tabAreaAppearance.Appearance = value; }
        }

        public bool HasTabAreaAppearance { get { return this.tabAreaAppearance.HasAppearance; } }

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            this.NotifyPropChange(TabPropertyIds.TabAreaAppearance, propChange);
        }

        /// <summary>True when any setting differs from its default.</summary>
        public bool ShouldSerialize()
        {
            TabSettings defaults = new TabSettings();
            foreach (System.Reflection.FieldInfo field in typeof(TabSettings).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                if (field.FieldType != typeof(AppearanceHolder) && !object.Equals(field.GetValue(this), field.GetValue(defaults)))
                    return true;
            return this.tabAreaAppearance.ShouldSerialize();
        }

        public void Reset()
        {
            TabSettings defaults = new TabSettings();
            foreach (System.Reflection.FieldInfo field in typeof(TabSettings).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                if (field.FieldType != typeof(AppearanceHolder))
                    field.SetValue(this, field.GetValue(defaults));
            this.tabAreaAppearance.Reset();
            this.NotifyPropChange(TabPropertyIds.Settings);
        }
    }
}
