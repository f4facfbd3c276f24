/*
 * Holds the save-file dialog's DisplaySectionMode, an enum kept in the base class's keyed storage
 * with ShowAllSections as the default. The constructor passes its owner to the base. Assign copies
 * the mode from another instance of the same class.
 */
namespace DevExpress.Web.ASPxRichEdit {
    using System.ComponentModel;
    using System.Web.UI;
    public class RichEditSaveFileDialogSettings : ASPxRichEditSettingsBase {
        public RichEditSaveFileDialogSettings(IPropertiesOwner owner) : base(owner) { }
        [DevExpressWebASPxRichEditLocalizedDescription("RichEditSaveFileDialogSettingsDisplaySectionMode"), DefaultValue(SaveFileDialogDisplaySectionMode.ShowAllSections), NotifyParentProperty(true)]
        public SaveFileDialogDisplaySectionMode DisplaySectionMode {
            // GetEnumProperty returns an object, so the result is cast back to the enum. The
            // getter and setter pass the same key and default.
            get { return (SaveFileDialogDisplaySectionMode)GetEnumProperty("DisplaySectionMode", SaveFileDialogDisplaySectionMode.ShowAllSections); }
            set { SetEnumProperty("DisplaySectionMode", SaveFileDialogDisplaySectionMode.ShowAllSections, value); }
        }
        public override void Assign(PropertiesBase source) {
            // The finally block always pairs EndUpdate with BeginUpdate. A source of another type
            // gets only the base copy.
            BeginUpdate();
            try {
                base.Assign(source);
                var src = source as RichEditSaveFileDialogSettings;
                if(src != null)
                    DisplaySectionMode = src.DisplaySectionMode;
            }
            finally {
                EndUpdate();
            }
        }
    }
}
