/*
 * Adapts four rich-edit option classes for the web control: bookmarks, range permissions,
 * authentication and the horizontal ruler. Each class overrides its base properties so every value
 * is read from and written to a RichEditOptionsStateManager that the instance owns, keyed by
 * property name with a fallback default. The manager is exposed only through the explicit
 * ISettingsWithExternalStateManager.StateManager member. Each Assign runs the base copy first.
 * When the source is the same web class, it then copies every overridden property through its
 * setter, so the values end up in this instance's manager.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using System.ComponentModel;
using System.Drawing;
namespace DevExpress.Web.ASPxRichEdit {
	public class ASPxRichEditBookmarkSettings : BookmarkOptions, ISettingsWithExternalStateManager {
		/// <summary>
		/// The field initializer runs before the base constructor, so the overridden properties
		/// already have a manager if the base type uses them during construction.
		/// </summary>
		RichEditOptionsStateManager stateManager = new RichEditOptionsStateManager();
		/// <summary>
		/// This is an explicit interface implementation, so code must cast to
		/// ISettingsWithExternalStateManager to reach the manager.
		/// </summary>
		RichEditOptionsStateManager ISettingsWithExternalStateManager.StateManager {
			get { return stateManager; }
		}
		/// <summary>
		/// Hidden from the property grid, from IntelliSense and from designer serialization, yet
		/// still kept in the manager and copied by Assign.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ConflictNameAction ConflictNameResolution {
			// Rename is the fallback whenever no value is stored under this key.
			get { return stateManager.GetPropertyValue<ConflictNameAction>("ConflictNameResolution", ConflictNameAction.Rename); }
			set { stateManager.SetPropertyValue<ConflictNameAction>("ConflictNameResolution", ConflictNameAction.Rename, value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditBookmarkSettingsDisplayBookmarksInPdfNavigationPane"), DefaultValue(PdfBookmarkDisplayMode.None)]
		public override PdfBookmarkDisplayMode DisplayBookmarksInPdfNavigationPane {
			get { return stateManager.GetPropertyValue<PdfBookmarkDisplayMode>("DisplayBookmarksInPdfNavigationPane", PdfBookmarkDisplayMode.None); }
			set { stateManager.SetPropertyValue<PdfBookmarkDisplayMode>("DisplayBookmarksInPdfNavigationPane", PdfBookmarkDisplayMode.None, value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditBookmarkSettingsColor")]
		public override Color Color {
			// Color has no DefaultValue attribute because a Color cannot be an attribute argument.
			// The fallback comes from the inherited defaultColor member.
			get { return stateManager.GetPropertyValue<Color>("Color", defaultColor); }
			set { stateManager.SetPropertyValue<Color>("Color", defaultColor, value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditBookmarkSettingsVisibility"), DefaultValue(RichEditBookmarkVisibility.Auto)]
		public override RichEditBookmarkVisibility Visibility {
			get { return stateManager.GetPropertyValue<RichEditBookmarkVisibility>("Visibility", RichEditBookmarkVisibility.Auto); }
			set { stateManager.SetPropertyValue<RichEditBookmarkVisibility>("Visibility", RichEditBookmarkVisibility.Auto, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool CaseSensitiveNames {
			get { return stateManager.GetPropertyValue<bool>("CaseSensitiveNames", true); }
			set { stateManager.SetPropertyValue<bool>("CaseSensitiveNames", true, value); }
		}
		public override void Assign(DevExpress.Utils.Controls.BaseOptions options) {
			// For a source that is a plain BookmarkOptions, only base.Assign runs, and the
			// overridden properties are not copied.
			base.Assign(options);
			var src = options as ASPxRichEditBookmarkSettings;
			if(src == null)
				return;
			Color = src.Color;
			Visibility = src.Visibility;
			ConflictNameResolution = src.ConflictNameResolution;
			DisplayBookmarksInPdfNavigationPane = src.DisplayBookmarksInPdfNavigationPane;
			// The hidden CaseSensitiveNames setting is copied as well, so hiding it from the
			// designer does not stop it from being transferred.
			CaseSensitiveNames = src.CaseSensitiveNames;
		}
	}
	public class ASPxRichEditRangePermissionSettings : RangePermissionOptions, ISettingsWithExternalStateManager {
		RichEditOptionsStateManager stateManager = new RichEditOptionsStateManager();
		RichEditOptionsStateManager ISettingsWithExternalStateManager.StateManager {
			get { return stateManager; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BracketsColor {
			// GetColor() is evaluated on every get and every set. The fallback therefore reflects
			// whatever it returns at the time of the call.
			get { return stateManager.GetPropertyValue<Color>("BracketsColor", GetColor()); }
			set { stateManager.SetPropertyValue<Color>("BracketsColor", GetColor(), value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditRangePermissionSettingsVisibility"), DefaultValue(RichEditBookmarkVisibility.Auto)]
		public override RichEditRangePermissionVisibility Visibility {
			get { return stateManager.GetPropertyValue<RichEditRangePermissionVisibility>("Visibility", RichEditRangePermissionVisibility.Auto); }
			set { stateManager.SetPropertyValue<RichEditRangePermissionVisibility>("Visibility", RichEditRangePermissionVisibility.Auto, value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditRangePermissionSettingsHighlightBracketsColor")]
		public override Color HighlightBracketsColor {
			// The fallback comes from the inherited defaultHighlightBracketsColor member.
			// HighlightColor below uses defaultHighlightColor the same way.
			get { return stateManager.GetPropertyValue<Color>("HighlightBracketsColor", defaultHighlightBracketsColor); }
			set { stateManager.SetPropertyValue<Color>("HighlightBracketsColor", defaultHighlightBracketsColor, value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditRangePermissionSettingsHighlightColor")]
		public override Color HighlightColor {
			get { return stateManager.GetPropertyValue<Color>("HighlightColor", defaultHighlightColor); }
			set { stateManager.SetPropertyValue<Color>("HighlightColor", defaultHighlightColor, value); }
		}
		public override void Assign(DevExpress.Utils.Controls.BaseOptions options) {
			base.Assign(options);
			var src = options as ASPxRichEditRangePermissionSettings;
			if(src == null)
				return;
			// Only a source of this same web class reaches this point. Any other source leaves the
			// four colour and visibility values as base.Assign left them.
			BracketsColor = src.BracketsColor;
			Visibility = src.Visibility;
			HighlightBracketsColor = src.HighlightBracketsColor;
			HighlightColor = src.HighlightColor;
		}
	}
	public class ASPxRichEditAuthenticationSettings : AuthenticationOptions, ISettingsWithExternalStateManager {
		RichEditOptionsStateManager stateManager = new RichEditOptionsStateManager();
		RichEditOptionsStateManager ISettingsWithExternalStateManager.StateManager {
			get { return stateManager; }
		}
		[NotifyParentProperty(true), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAuthenticationSettingsEMail"), DefaultValue(""), Localizable(false)]
		public override string EMail {
			// The empty-string fallback matches DefaultValue(""). When nothing is stored, the
			// getter returns "" rather than null.
			get { return stateManager.GetPropertyValue<string>("EMail", string.Empty); }
			set { stateManager.SetPropertyValue<string>("EMail", string.Empty, value); }
		}
		[NotifyParentProperty(true), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAuthenticationSettingsGroup"), DefaultValue(""), Localizable(false)]
		public override string Group {
			get { return stateManager.GetPropertyValue<string>("Group", string.Empty); }
			set { stateManager.SetPropertyValue<string>("Group", string.Empty, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Password {
			get { return stateManager.GetPropertyValue<string>("Password", string.Empty); }
			set { stateManager.SetPropertyValue<string>("Password", string.Empty, value); }
		}
		[NotifyParentProperty(true), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditAuthenticationSettingsUserName"), DefaultValue(""), Localizable(false)]
		public override string UserName {
			get { return stateManager.GetPropertyValue<string>("UserName", string.Empty); }
			set { stateManager.SetPropertyValue<string>("UserName", string.Empty, value); }
		}
		public override void Assign(DevExpress.Utils.Controls.BaseOptions options) {
			base.Assign(options);
			var src = options as ASPxRichEditAuthenticationSettings;
			if(src == null)
				return;
			EMail = src.EMail;
			Group = src.Group;
			// Assign copies all four strings, including the hidden Password.
			Password = src.Password;
			UserName = src.UserName;
		}
	}
	public class ASPxRichEditHorizontalRulerSettings : HorizontalRulerOptions, ISettingsWithExternalStateManager {
		RichEditOptionsStateManager stateManager = new RichEditOptionsStateManager();
		RichEditOptionsStateManager ISettingsWithExternalStateManager.StateManager {
			get { return stateManager; }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditHorizontalRulerSettingsVisibility"), DefaultValue(RichEditRulerVisibility.Auto)]
		public override RichEditRulerVisibility Visibility {
			// Auto is the fallback and matches the DefaultValue attribute. The three Show flags
			// below fall back to true.
			get { return stateManager.GetPropertyValue<RichEditRulerVisibility>("Visibility", RichEditRulerVisibility.Auto); }
			set { stateManager.SetPropertyValue<RichEditRulerVisibility>("Visibility", RichEditRulerVisibility.Auto, value); }
		}
		[DefaultValue(true), DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditHorizontalRulerSettingsShowLeftIndent")]
		public override bool ShowLeftIndent {
			get { return stateManager.GetPropertyValue<bool>("ShowLeftIndent", true); }
			set { stateManager.SetPropertyValue<bool>("ShowLeftIndent", true, value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditHorizontalRulerSettingsShowRightIndent"), DefaultValue(true)]
		public override bool ShowRightIndent {
			get { return stateManager.GetPropertyValue<bool>("ShowRightIndent", true); }
			set { stateManager.SetPropertyValue<bool>("ShowRightIndent", true, value); }
		}
		[DevExpressWebASPxRichEditLocalizedDescription("ASPxRichEditHorizontalRulerSettingsShowTabs"), DefaultValue(true)]
		public override bool ShowTabs {
			get { return stateManager.GetPropertyValue<bool>("ShowTabs", true); }
			set { stateManager.SetPropertyValue<bool>("ShowTabs", true, value); }
		}
		public override void Assign(DevExpress.Utils.Controls.BaseOptions options) {
			base.Assign(options);
			var src = options as ASPxRichEditHorizontalRulerSettings;
			if(src == null)
				return;
			// Values are copied only from another ASPxRichEditHorizontalRulerSettings, so a plain
			// HorizontalRulerOptions source leaves these four properties as base.Assign left them.
			Visibility = src.Visibility;
			ShowLeftIndent = src.ShowLeftIndent;
			ShowRightIndent = src.ShowRightIndent;
			ShowTabs = src.ShowTabs;
		}
	}
}
