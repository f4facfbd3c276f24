using Act.UI;

namespace ValroTix.Plugin
{
	/// <summary>
	/// An add-on that PluginServices finds in the Plugins folder: it is handed the host program
	/// and told when the user logs off.
	/// </summary>
	public interface IA4TPlugin
	{
		ActApplication ActApp { get; set; }

		void OnActLogoff();
	}
}
