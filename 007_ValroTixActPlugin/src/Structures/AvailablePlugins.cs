/*
 * Typed add and remove over CollectionBase's untyped list, holding AvailablePlugin entries for
 * PluginServices.
 */
using System.Collections;

namespace ValroTix.ActPlugin.Structures
{
	public class AvailablePlugins : CollectionBase
	{
		public void Add(AvailablePlugin plugin)
		{
			List.Add(plugin);
		}

		public void Remove(AvailablePlugin plugin)
		{
			List.Remove(plugin);
		}
	}
}
