// Stand-in for the web rich edit's ISettingsWithExternalStateManager: settings whose values are kept by a state manager of the rich edit.
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public interface ISettingsWithExternalStateManager {
		RichEditOptionsStateManager StateManager { get; }
	}
}
