/*
 * Exposes the client-side script handlers of the rich edit control as string properties, one per
 * event name. Each getter and setter passes its own property name as a key to the base class's
 * GetEventHandler and SetEventHandler, so the stored handler lives in the base class.
 * AddEventNames adds the same twenty names after the base class's names. Every property carries
 * the same designer attributes and differs only in the key and the description resource name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using DevExpress.Utils;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.API.Native.Implementation;
namespace DevExpress.Web.ASPxRichEdit {
    public class RichEditClientSideEvents : CallbackClientSideEventsBase {
		/// <summary>
		/// DefaultValue("") marks an empty string as the unset state, so designer serialization
		/// persists only handlers that have text. NotifyParentProperty(true) lets a designer edit
		/// mark the owning property as changed, and Localizable(false) keeps the script out of
		/// localized resources.
		/// </summary>
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsCustomCommandExecuted"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
		]
		public string CustomCommandExecuted {
            // This key string must match the name added in AddEventNames. Getter and setter must
            // use the same key, or a value that was set would not be read back.
            get { return GetEventHandler("CustomCommandExecuted"); }
            set { SetEventHandler("CustomCommandExecuted", value); }
        }
		/// <summary>
		/// The description resource name is "RichEditClientSideEvents" followed by the property
		/// name, a pattern that every property below follows.
		/// </summary>
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsBeginSynchronization"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
        ]
		public string BeginSynchronization {
            // BeginSynchronization and EndSynchronization use separate keys, so setting one leaves
            // the other unchanged.
            get { return GetEventHandler("BeginSynchronization"); }
            set { SetEventHandler("BeginSynchronization", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsEndSynchronization"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
		]
		public string EndSynchronization {
            // Stored under its own key, independent of BeginSynchronization.
            get { return GetEventHandler("EndSynchronization"); }
            set { SetEventHandler("EndSynchronization", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsDocumentLoaded"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
		]
		public string DocumentLoaded {
            // DocumentLoaded and DocumentChanged are distinct keys and hold separate handlers.
            get { return GetEventHandler("DocumentLoaded"); }
            set { SetEventHandler("DocumentLoaded", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsDocumentChanged"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
        ]
		public string DocumentChanged {
            // The value is kept as given; nothing here parses or checks the script text.
            get { return GetEventHandler("DocumentChanged"); }
            set { SetEventHandler("DocumentChanged", value); }
        }

		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsActiveSubDocumentChanged"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
		]
		public string ActiveSubDocumentChanged {
            // The key spells the whole property name, ActiveSubDocumentChanged, just as
            // AddEventNames does.
            get { return GetEventHandler("ActiveSubDocumentChanged"); }
            set { SetEventHandler("ActiveSubDocumentChanged", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsPointerDown"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
        ]
		public string PointerDown {
            // PointerDown and PointerUp form a pair with separate keys; each can be set without
            // the other.
            get { return GetEventHandler("PointerDown"); }
            set { SetEventHandler("PointerDown", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsPointerUp"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
        ]
		public string PointerUp {
            // Registered in AddEventNames directly after PointerDown, matching its place in the
            // declarations.
            get { return GetEventHandler("PointerUp"); }
            set { SetEventHandler("PointerUp", value); }
        }

		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsKeyDown"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))]
		public string KeyDown {
            // KeyDown is declared right after PointerUp, but AddEventNames registers it after
            // PopupMenuShowing and HyperlinkClick.
            get { return GetEventHandler("KeyDown"); }
            set { SetEventHandler("KeyDown", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsKeyUp"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))]
		public string KeyUp {
			// Paired with KeyDown; the two keys differ only in their suffix, so a copied getter or
			// setter must have its key changed too.
			get { return GetEventHandler("KeyUp"); }
			set { SetEventHandler("KeyUp", value); }
		}
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsContentInserted"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))]
		public string ContentInserted {
            // ContentInserted and ContentRemoved are registered one after the other, in the same
            // order as declared.
            get { return GetEventHandler("ContentInserted"); }
            set { SetEventHandler("ContentInserted", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsContentRemoved"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))]
		public string ContentRemoved {
            // Holds its own handler, independent of ContentInserted.
            get { return GetEventHandler("ContentRemoved"); }
            set { SetEventHandler("ContentRemoved", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsCharacterPropertiesChanged"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))]
		public string CharacterPropertiesChanged {
            // The character and paragraph property events are stored under separate keys, so one
            // handler does not serve both.
            get { return GetEventHandler("CharacterPropertiesChanged"); }
            set { SetEventHandler("CharacterPropertiesChanged", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsParagraphPropertiesChanged"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))]
		public string ParagraphPropertiesChanged {
            // Registered directly after CharacterPropertiesChanged, in declaration order.
            get { return GetEventHandler("ParagraphPropertiesChanged"); }
            set { SetEventHandler("ParagraphPropertiesChanged", value); }
        }

		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsAutoCorrect"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
        ]
		public string AutoCorrect {
            // AutoCorrect follows the same get/set pattern; the key equals the property name
            // exactly.
            get { return GetEventHandler("AutoCorrect"); }
            set { SetEventHandler("AutoCorrect", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsPopupMenuShowing"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))]
		public string PopupMenuShowing {
            // Declared after AutoCorrect but registered much earlier, right after PointerUp;
            // registration order therefore does not follow declaration order.
            get { return GetEventHandler("PopupMenuShowing"); }
            set { SetEventHandler("PopupMenuShowing", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsHyperlinkClick"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))]
		public string HyperlinkClick {
            // Registered together with PopupMenuShowing, ahead of the key events.
            get { return GetEventHandler("HyperlinkClick"); }
            set { SetEventHandler("HyperlinkClick", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsSelectionChanged"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
        ]
		public string SelectionChanged {
            // SelectionChanged is among the last three names registered, just before GotFocus and
            // LostFocus.
            get { return GetEventHandler("SelectionChanged"); }
            set { SetEventHandler("SelectionChanged", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsGotFocus"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
        ]
		public string GotFocus {
            // GotFocus and LostFocus form a pair with separate keys.
            get { return GetEventHandler("GotFocus"); }
            set { SetEventHandler("GotFocus", value); }
        }
		[
		DefaultValue(""), NotifyParentProperty(true),
		Localizable(false),
		DevExpressWebASPxRichEditLocalizedDescription("RichEditClientSideEventsLostFocus"),
		Editor("DevExpress.Web.Design.CommonDesignerEditor,DevExpress.Web.v18.1.Design, Version=18.1.5.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))
        ]
		public string LostFocus {
            // The last property; its name is also the last one added in AddEventNames.
            get { return GetEventHandler("LostFocus"); }
            set { SetEventHandler("LostFocus", value); }
        }
		/// <summary>
		/// Adds the names of all twenty properties to the list; a new property needs a matching
		/// entry here with the same string as its key.
		/// </summary>
		protected override void AddEventNames(List<string> names) {
			// The base class adds its own names first, so the inherited names come before the rich
			// edit names in the list.
			base.AddEventNames(names);
			names.Add("CustomCommandExecuted");
			names.Add("BeginSynchronization");
			names.Add("EndSynchronization");
			names.Add("DocumentLoaded");
			names.Add("DocumentChanged");
			names.Add("ActiveSubDocumentChanged");
			names.Add("PointerDown");
			names.Add("PointerUp");
			// The two names here are registered ahead of KeyDown and KeyUp, although they are
			// declared after AutoCorrect.
			names.Add("PopupMenuShowing");
			names.Add("HyperlinkClick");
			names.Add("KeyDown");
			names.Add("KeyUp");
			names.Add("ContentInserted");
			names.Add("ContentRemoved");
			names.Add("CharacterPropertiesChanged");
			names.Add("ParagraphPropertiesChanged");
			names.Add("AutoCorrect");
			names.Add("SelectionChanged");
			names.Add("GotFocus");
			names.Add("LostFocus");
		}
	}
}
