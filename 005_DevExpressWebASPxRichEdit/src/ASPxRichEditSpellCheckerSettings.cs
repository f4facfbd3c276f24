/*
 * Configures spell checking for the rich editor. The scalar options (enabled flag, suggestion
 * count, edit distance and culture) live in the base class's keyed property storage. The
 * dictionary collection and the spelling options are separate objects, created once in the
 * constructor and exposed without setters. Assign copies the scalars through their public setters,
 * which runs their value checks again, and hands each nested object to that object's own Assign.
 * GetStateManagedObjects gives both nested objects to the base class as IStateManager.
 * ASPxRichEditOptionsSpelling holds six ignore flags in the same keyed storage.
 */
using System.Web.UI;
using DevExpress.Web.Internal;
using DevExpress.Utils;
using DevExpress.Web.ASPxSpellChecker;
using System.ComponentModel;
using System.Globalization;
namespace DevExpress.Web.ASPxRichEdit {
    public class ASPxRichEditSpellCheckerSettings : ASPxRichEditSettingsBase {
        /// <summary>
        /// Never reassigned after construction, so callers can keep the reference. Assign fills
        /// this instance rather than replacing it.
        /// </summary>
        SpellCheckerDictionaryCollection dictionaries;
        ASPxRichEditOptionsSpelling optionsSpelling;
        public ASPxRichEditSpellCheckerSettings() {
            this.dictionaries = new SpellCheckerDictionaryCollection();
            this.optionsSpelling = new ASPxRichEditOptionsSpelling();
        }
        [DefaultValue(false), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditSpellCheckerSettingsEnabled"), NotifyParentProperty(true), AutoFormatDisable]
        public bool Enabled {
            // Unlike most flags in this file, the default here is false, both in the accessors and
            // in the DefaultValue attribute.
            get { return GetBoolProperty("Enabled", false); }
            set { SetBoolProperty("Enabled", false, value); }
        }
        [AutoFormatDisable, DefaultValue(4), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditSpellCheckerSettingsLevenshteinDistance"), NotifyParentProperty(true)]
        public int LevenshteinDistance {
            get { return GetIntProperty("LevenshteinDistance", 4); }
            set {
                // The check runs before SetIntProperty. This property uses CheckNegativeValue,
                // while SuggestionCount uses CheckNegativeOrZeroValue, so the two properties are
                // checked differently.
                CommonUtils.CheckNegativeValue(value, "LevenshteinDistance");
                SetIntProperty("LevenshteinDistance", 4, value);
            }
        }
        [DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditSpellCheckerSettingsSuggestionCount"), DefaultValue(5), NotifyParentProperty(true), AutoFormatDisable]
        public int SuggestionCount {
            get { return GetIntProperty("SuggestionCount", 5); }
            set {
                CommonUtils.CheckNegativeOrZeroValue(value, "SuggestionCount");
                SetIntProperty("SuggestionCount", 5, value);
            }
        }
        [DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditSpellCheckerSettingsCulture"), NotifyParentProperty(true), DefaultValue(null), AutoFormatDisable]
        public CultureInfo Culture {
            // The stored object is cast to CultureInfo. Anything stored under "Culture" must
            // therefore be a CultureInfo or null, otherwise the getter throws
            // InvalidCastException. A null result means no culture was set.
            get { return (CultureInfo)GetObjectProperty("Culture", null); }
            set { SetObjectProperty("Culture", null, value); }
        }
        [PersistenceMode(PersistenceMode.InnerProperty), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditSpellCheckerSettingsDictionaries"), MergableProperty(false), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), AutoFormatDisable]
        public SpellCheckerDictionaryCollection Dictionaries { get { return dictionaries; } }
        [PersistenceMode(PersistenceMode.InnerProperty), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditSpellCheckerSettingsOptionsSpelling"), MergableProperty(false), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), AutoFormatDisable]
        public ASPxRichEditOptionsSpelling OptionsSpelling { get { return optionsSpelling; } }

        public override void Assign(PropertiesBase source) {
            BeginUpdate();
            try {
                base.Assign(source);
                var src = source as ASPxRichEditSpellCheckerSettings;
                if(src != null) {
                    // Copying through the setters repeats the SuggestionCount and
                    // LevenshteinDistance checks on the incoming values before they are stored.
                    Enabled = src.Enabled;
                    SuggestionCount = src.SuggestionCount;
                    LevenshteinDistance = src.LevenshteinDistance;
                    Culture = src.Culture;
                    // The nested objects copy themselves into the existing instances. Their
                    // references stay the same, so anything already holding them sees the new
                    // values.
                    Dictionaries.Assign(src.Dictionaries);
                    OptionsSpelling.Assign(src.OptionsSpelling);
                }
            }
            finally {
                EndUpdate();
            }
        }
        protected override IStateManager[] GetStateManagedObjects() {
            // Lists the two nested objects that are not kept in this object's keyed storage, so
            // the base class can manage their state along with its own.
            return new IStateManager[] { OptionsSpelling, Dictionaries };
        }
    }
    /// <summary>
    /// Six bool ignore flags kept in keyed storage. Each getter default matches its DefaultValue
    /// attribute, and only IgnoreRepeatedWords defaults to false.
    /// </summary>
    public class ASPxRichEditOptionsSpelling : ASPxRichEditSettingsBase {
        #region Properties
        [DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditOptionsSpellingIgnoreUpperCaseWords"), NotifyParentProperty(true), DefaultValue(true), AutoFormatDisable]
        public bool IgnoreUpperCaseWords {
            get { return GetBoolProperty("IgnoreUpperCaseWords", true); }
            set { SetBoolProperty("IgnoreUpperCaseWords", true, value); }
        }
        [NotifyParentProperty(true), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditOptionsSpellingIgnoreMixedCaseWords"), DefaultValue(true), AutoFormatDisable]
        public bool IgnoreMixedCaseWords {
            get { return GetBoolProperty("IgnoreMixedCaseWords", true); }
            set { SetBoolProperty("IgnoreMixedCaseWords", true, value); }
        }
        [AutoFormatDisable, NotifyParentProperty(true), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditOptionsSpellingIgnoreWordsWithNumbers"), DefaultValue(true)]
        public bool IgnoreWordsWithNumbers {
            get { return GetBoolProperty("IgnoreWordsWithNumbers", true); }
            set { SetBoolProperty("IgnoreWordsWithNumbers", true, value); }
        }
        [NotifyParentProperty(true), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditOptionsSpellingIgnoreRepeatedWords"), DefaultValue(false), AutoFormatDisable]
        public bool IgnoreRepeatedWords {
            get { return GetBoolProperty("IgnoreRepeatedWords", false); }
            set { SetBoolProperty("IgnoreRepeatedWords", false, value); }
        }
        [DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditOptionsSpellingIgnoreEmails"), NotifyParentProperty(true), DefaultValue(true), AutoFormatDisable]
        public bool IgnoreEmails {
            get { return GetBoolProperty("IgnoreEmails", true); }
            set { SetBoolProperty("IgnoreEmails", true, value); }
        }
        [DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditOptionsSpellingIgnoreUri"), AutoFormatDisable, DefaultValue(true), NotifyParentProperty(true)]
        public bool IgnoreUri {
            get { return GetBoolProperty("IgnoreUri", true); }
            set { SetBoolProperty("IgnoreUri", true, value); }
        }
        #endregion
        /// <summary>
        /// The six flags are copied only when source is also an ASPxRichEditOptionsSpelling;
        /// otherwise only base.Assign runs. ASPxRichEditSpellCheckerSettings.Assign calls this on
        /// its nested instance.
        /// </summary>
        public override void Assign(PropertiesBase source) {
            base.Assign(source);
            var src = source as ASPxRichEditOptionsSpelling;
            if(src != null) {
                IgnoreMixedCaseWords = src.IgnoreMixedCaseWords;
                IgnoreRepeatedWords = src.IgnoreRepeatedWords;
                IgnoreUpperCaseWords = src.IgnoreUpperCaseWords;
                IgnoreUri = src.IgnoreUri;
                IgnoreWordsWithNumbers = src.IgnoreWordsWithNumbers;
                IgnoreEmails = src.IgnoreEmails;
            }
        }
    }
}
