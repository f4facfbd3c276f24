/*
 * One loaded plugin: its live instance and the DLL path it came from.
 */
using ValroTix.Plugin;

namespace ValroTix.ActPlugin.Structures
{
	public class AvailablePlugin
	{
		public IA4TPlugin Instance { get; set; }

		public string AssemblyPath { get; set; } = "";
	}
}
