/*
 * Holds one switch for the insert-picture dialog, ShowFileUploadSection, which defaults to true in
 * keyed base storage. The constructor passes its owner to the base. Assign copies the switch from
 * another instance inside a BeginUpdate/EndUpdate pair, whose finally block always calls
 * EndUpdate.
 */
using System.ComponentModel;
using System.Web.UI;
namespace DevExpress.Web.ASPxRichEdit {
    public class RichEditInsertPictureDialogSettings : ASPxRichEditSettingsBase {
        public RichEditInsertPictureDialogSettings(IPropertiesOwner owner) : base(owner) { }
        [DefaultValue(true), DevExpressWebASPxRichEditLocalizedDescription("RichEditInsertPictureDialogSettingsShowFileUploadSection"), NotifyParentProperty(true)]
        public bool ShowFileUploadSection {
            get { return GetBoolProperty("ShowFileUploadSection", true); }
            set { SetBoolProperty("ShowFileUploadSection", true, value); }
        }
        public override void Assign(PropertiesBase source) {
            BeginUpdate();
            try {
                base.Assign(source);
                var src = source as RichEditInsertPictureDialogSettings;
                if(src != null)
                    ShowFileUploadSection = src.ShowFileUploadSection;
            }
            finally {
                EndUpdate();
            }
        }
    }
}
