/*
 * Holds two switches for updating fields: one before printing and one on paste. Both default to
 * true and are kept in the base class's keyed bool storage. Assign copies them from another
 * instance of the same class.
 */
namespace DevExpress.Web.ASPxRichEdit {
    using System.ComponentModel;
    public class ASPxRichEditFieldsSettings : ASPxRichEditSettingsBase {
        #region Properties
        [NotifyParentProperty(true), DefaultValue(true), AutoFormatDisable]
        public bool UpdateFieldsBeforePrint {
            // The getter and setter pass the same key and the same default of true as the
            // DefaultValue attribute, so all three must change together.
            get { return GetBoolProperty("UpdateFieldsBeforePrint", true); }
            set { SetBoolProperty("UpdateFieldsBeforePrint", true, value); }
        }
        [DefaultValue(true), NotifyParentProperty(true), AutoFormatDisable]
        public bool UpdateFieldsOnPaste {
            get { return GetBoolProperty("UpdateFieldsOnPaste", true); }
            set { SetBoolProperty("UpdateFieldsOnPaste", true, value); }
        }
        #endregion
        public override void Assign(PropertiesBase source) {
            // The finally block always pairs EndUpdate with BeginUpdate, even if base.Assign
            // throws. A source of another type gets only the base copy.
            BeginUpdate();
            try {
                base.Assign(source);
                var src = source as ASPxRichEditFieldsSettings;
                if(src != null) {
                    UpdateFieldsBeforePrint = src.UpdateFieldsBeforePrint;
                    UpdateFieldsOnPaste = src.UpdateFieldsOnPaste;
                }
            }
            finally {
                EndUpdate();
            }
        }
    }
}
