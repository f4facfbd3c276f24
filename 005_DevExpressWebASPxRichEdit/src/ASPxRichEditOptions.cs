/*
 * Stores editor option values in per-instance state managers keyed by property name, so values
 * live in web control state instead of plain fields. Every getter and setter passes the default
 * that applies when nothing has been stored. The auto-correct settings own a replacement-table
 * settings object, which owns a collection of what/with pairs. Assign walks down that chain,
 * copying values only when the source has the same type. Serialize builds nested Hashtables: a
 * case-sensitivity flag plus a list of pair tables sorted by What.
 */
namespace DevExpress.Web.ASPxRichEdit {
	using System;
	using System.ComponentModel;
	using DevExpress.Services;
	using DevExpress.XtraRichEdit;
	using DevExpress.Web.ASPxRichEdit.Internal;
	using DevExpress.Utils.Diagnostics;
	using DevExpress.XtraPrinting.Internal;
	using DevExpress.Utils.Controls;
	using System.Web.UI;
	using System.Collections;
	using System.Linq;
	using System.Collections.Generic;


	/// <summary>
	/// Each of the three list capabilities is read from the state manager and falls back to
	/// DocumentCapability.Default when nothing has been stored under its key.
	/// </summary>
	public class ASPxRichEditNumberingSettings : NumberingOptions, ISettingsWithExternalStateManager {
		/// <summary>
		/// The manager is reachable only through the explicit interface member below, so outside
		/// code must cast to ISettingsWithExternalStateManager to get it.
		/// </summary>
		RichEditOptionsStateManager stateManager = new RichEditOptionsStateManager();
		RichEditOptionsStateManager ISettingsWithExternalStateManager.StateManager { get { return stateManager; } }

		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditNumberingSettingsBulleted")]
		public override DocumentCapability Bulleted {
			// The key string and the default are repeated in the getter and the setter; keep both
			// pairs identical or reads and writes will disagree.
			get { return stateManager.GetPropertyValue("Bulleted", DocumentCapability.Default); }
			set { stateManager.SetPropertyValue("Bulleted", DocumentCapability.Default, value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditNumberingSettingsMultiLevel")]
		public override DocumentCapability MultiLevel {
			get { return stateManager.GetPropertyValue("MultiLevel", DocumentCapability.Default); }
			set { stateManager.SetPropertyValue("MultiLevel", DocumentCapability.Default, value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditNumberingSettingsSimple")]
		public override DocumentCapability Simple {
			get { return stateManager.GetPropertyValue("Simple", DocumentCapability.Default); }
			set { stateManager.SetPropertyValue("Simple", DocumentCapability.Default, value); }
		}
	}

	public class ASPxRichEditCharacterFormattingDetailedSettings : CharacterFormattingDetailedOptions, ISettingsWithExternalStateManager {
		RichEditOptionsStateManager stateManager = new RichEditOptionsStateManager();
		RichEditOptionsStateManager ISettingsWithExternalStateManager.StateManager { get { return stateManager; } }

		[DefaultValue(Mask.UseAll)]
		protected internal override Mask Val {
			get { return stateManager.GetPropertyValue("Val", Mask.UseAll); }
			set { stateManager.SetPropertyValue("Val", Mask.UseAll, value); }
		}
	}
	
	public class ASPxRichEditAutoCorrectSettings : AutoCorrectOptions, ISettingsWithExternalStateManager {
		/// <summary>
		/// Created once in the constructor and never reassigned, because
		/// ReplaceInfoCollectionSettings has no setter.
		/// </summary>
		private ASPxRichEditAutoCorrectReplaceInfoCollectionSettings replaceTable;
		RichEditOptionsStateManager stateManager = new RichEditOptionsStateManager();
		RichEditOptionsStateManager ISettingsWithExternalStateManager.StateManager { get { return stateManager; } }

		public ASPxRichEditAutoCorrectSettings()
			: base() {
			replaceTable = new ASPxRichEditAutoCorrectReplaceInfoCollectionSettings();
		}
		
		[NotifyParentProperty(true), DefaultValue(true)]
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAutoCorrectSettingsEnableAutomaticNumbering")]
		public bool EnableAutomaticNumbering {
			get { return stateManager.GetPropertyValue("EnableAutomaticNumbering", true); }
			set { stateManager.SetPropertyValue("EnableAutomaticNumbering", true, value); }
		}

		[DefaultValue(false)]
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAutoCorrectSettingsCorrectTwoInitialCapitals")]
		public override bool CorrectTwoInitialCapitals {
			get { return stateManager.GetPropertyValue("CorrectTwoInitialCapitals", false); }
			set { stateManager.SetPropertyValue("CorrectTwoInitialCapitals", false, value); }
		}
		[DefaultValue(false)]
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAutoCorrectSettingsDetectUrls")]
		public override bool DetectUrls {
			get { return stateManager.GetPropertyValue("DetectUrls", false); }
			set { stateManager.SetPropertyValue("DetectUrls", false, value); }
		}
		[DefaultValue(false)]
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAutoCorrectSettingsReplaceTextAsYouType")]
		public override bool ReplaceTextAsYouType {
			get { return stateManager.GetPropertyValue("ReplaceTextAsYouType", false); }
			set { stateManager.SetPropertyValue("ReplaceTextAsYouType", false, value); }
		}
		
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAutoCorrectSettingsReplaceInfoCollectionSettings"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty),
		MergableProperty(false),
		AutoFormatDisable,
		NotifyParentProperty(true)]
		public ASPxRichEditAutoCorrectReplaceInfoCollectionSettings ReplaceInfoCollectionSettings {
			get { return replaceTable; }
		}
		/// <summary>
		/// Hidden from the designer, the property grid and serialization, and Assign below does not
		/// copy it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool UseSpellCheckerSuggestions {
			get { return stateManager.GetPropertyValue("UseSpellCheckerSuggestions", false); }
			set { stateManager.SetPropertyValue("UseSpellCheckerSuggestions", false, value); }
		}
		/// <summary>
		/// The base copy runs first, then the flags stored here are copied when the source is also
		/// this type; any other source gets only the base behaviour.
		/// </summary>
		public override void Assign(BaseOptions options) {
			base.Assign(options);
			ASPxRichEditAutoCorrectSettings a = options as ASPxRichEditAutoCorrectSettings;
			if(a != null) {
				EnableAutomaticNumbering = a.EnableAutomaticNumbering;
				CorrectTwoInitialCapitals = a.CorrectTwoInitialCapitals;
				DetectUrls = a.DetectUrls;
				ReplaceTextAsYouType = a.ReplaceTextAsYouType;
				// The read-only table is filled in place from the source rather than replaced, so
				// the object this instance owns keeps its identity.
				ReplaceInfoCollectionSettings.Assign(a.ReplaceInfoCollectionSettings);
			}
		}
	}
	/// <summary>
	/// Stores CaseSensitive through the base class's bool property helpers and carries the
	/// replacement pairs used by auto-correct.
	/// </summary>
	public class ASPxRichEditAutoCorrectReplaceInfoCollectionSettings : ASPxRichEditSettingsBase {
		private ASPxRichEditAutoCorrectReplaceInfoCollection infosList;
		
		public ASPxRichEditAutoCorrectReplaceInfoCollectionSettings()
			: base() {
			infosList = new ASPxRichEditAutoCorrectReplaceInfoCollection();
		}
		[NotifyParentProperty(true), DefaultValue(false)]
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAutoCorrectReplaceInfoCollectionSettingsCaseSensitive")]
		[AutoFormatDisable]
		public bool CaseSensitive {
			get { return GetBoolProperty("CaseSensitive", false); }
			set { SetBoolProperty("CaseSensitive", false, value); }
		}
		
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAutoCorrectReplaceInfoCollectionSettingsAutoCorrectReplaceInfoCollection"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty),
		MergableProperty(false),
		NotifyParentProperty(true),
		AutoFormatDisable]
		public ASPxRichEditAutoCorrectReplaceInfoCollection AutoCorrectReplaceInfoCollection {
			get {
				// The constructor already creates the list, so this branch only guards a null
				// field and then keeps that same instance.
				if(infosList == null)
					infosList = new ASPxRichEditAutoCorrectReplaceInfoCollection();
				return infosList;
			}
		}
		/// <summary>
		/// Returning the collection lets its own state take part in this object's state handling
		/// alongside CaseSensitive.
		/// </summary>
		protected override IStateManager[] GetStateManagedObjects() {
			return new IStateManager[] { AutoCorrectReplaceInfoCollection };
		}
		protected internal Hashtable Serialize() {
			Hashtable table = new Hashtable();
			table["caseSensitive"] = CaseSensitive;
			// The same flag that is written out also picks the sort order, so the client receives
			// a dictionary ordered consistently with its case rule.
			table["dictionary"] = infosList.Serialize(CaseSensitive);
			return table;
		}
		public override void Assign(PropertiesBase options) {
			base.Assign(options);
			ASPxRichEditAutoCorrectReplaceInfoCollectionSettings infosAutoCorrectSettings = options as ASPxRichEditAutoCorrectReplaceInfoCollectionSettings;
			if(infosAutoCorrectSettings != null) {
				CaseSensitive = infosAutoCorrectSettings.CaseSensitive;
				// The existing collection is refilled from the source instead of being swapped for
				// the source's instance.
				AutoCorrectReplaceInfoCollection.Assign(infosAutoCorrectSettings.AutoCorrectReplaceInfoCollection);
			}
		}
	}
	public class ASPxRichEditAutoCorrectReplaceInfoCollection : Collection<ASPxRichEditAutoCorrectReplaceInfo> {
		/// <summary>
		/// Adds nothing to the base copy and is kept only as an override point.
		/// </summary>
		public override void Assign(DevExpress.Utils.IAssignableCollection source) {
			base.Assign(source);
		}
		protected internal List<Hashtable> Serialize(bool caseSensitive) {
			List<Hashtable> tables = new List<Hashtable> ();
			// Ordinal sorts uppercase before lowercase, so What values "b","A","a" become
			// "A","a","b". OrdinalIgnoreCase treats "A" and "a" as equal, and the stable OrderBy
			// keeps them in insertion order, giving "A","a","b" here too. Inserting "a" before "A"
			// would flip that pair only in the ignore-case sort.
			foreach (var item in this.OrderBy(i => i.What, caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase)) {
				tables.Add(item.Serialize());
			}
			return tables;
		}
	}

	/// <summary>
	/// A single replacement pair whose strings are held in the item's property state rather than in
	/// fields.
	/// </summary>
	public class ASPxRichEditAutoCorrectReplaceInfo : CollectionItem {
		
		public ASPxRichEditAutoCorrectReplaceInfo() : base() { }

		/// <summary>
		/// Sets both values through the property setters, so they are stored the same way as when a
		/// designer edits them.
		/// </summary>
		public ASPxRichEditAutoCorrectReplaceInfo(string what, string with) : this() {
			What = what;
			With = with;
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAutoCorrectReplaceInfoWhat"), NotifyParentProperty(true), DefaultValue("")]
		[Localizable(false)]
		public string What {
			// An unset value reads back as the empty string.
			get { return GetStringProperty("What", ""); }
			set { SetStringProperty("What", "", value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAutoCorrectReplaceInfoWith"), NotifyParentProperty(true), DefaultValue("")]
		[Localizable(false)]
		public string With {
			get { return GetStringProperty("With", ""); }
			set { SetStringProperty("With", "", value); }
		}
		/// <summary>
		/// Copies What and With only when the source is a replace-info item; otherwise only the
		/// base copy applies.
		/// </summary>
		public override void Assign(CollectionItem source) {
			base.Assign(source);
			ASPxRichEditAutoCorrectReplaceInfo replaceInfo = source as ASPxRichEditAutoCorrectReplaceInfo;
			if(replaceInfo != null) {
				What = replaceInfo.What;
				With = replaceInfo.With;
			}
		}
		/// <summary>
		/// Uses lowercase keys "what" and "with", which sit inside the "dictionary" list built by
		/// the collection settings.
		/// </summary>
		protected internal Hashtable Serialize() {
			Hashtable table = new Hashtable();
			table["what"] = What;
			table["with"] = With;
			return table;
		}
	}
}
