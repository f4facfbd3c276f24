/*
 * Loads every public, concrete IA4TPlugin type from the DLLs in the base directory's Plugins
 * folder and gives each the ACT application. On close, it logs each plugin off and drops it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Act.UI;
using ValroTix.ActPlugin.Structures;
using ValroTix.Plugin;

namespace ValroTix.ActPlugin
{
	public class PluginServices
	{
		/// <summary>
		/// Static, so all instances share the application from the latest constructor call.
		/// </summary>
		private static ActApplication _application;
		private AvailablePlugins _availablePlugins;

		public PluginServices(ActApplication application)
		{
			_application = application;
			_availablePlugins = new AvailablePlugins();
		}

		public AvailablePlugins AvailablePlugins
		{
			get => _availablePlugins;
			set => _availablePlugins = value;
		}

		public void FindPlugins()
		{
			var pluginsFolder = AppDomain.CurrentDomain.BaseDirectory + "Plugins\\";
			// Cleared first, so a missing folder leaves an empty list rather than stale entries.
			_availablePlugins.Clear();
			if (!Directory.Exists(pluginsFolder))
			{
				return;
			}

			var files = Directory.GetFiles(pluginsFolder);
			foreach (var path in files)
			{
				try
				{
					// The comparison is case-sensitive, so a file ending in .DLL is skipped.
					if (new FileInfo(path).Extension.Equals(".dll"))
					{
						AddPlugin(path);
					}
				}
				catch
				{
				}
			}
		}

		public void ClosePlugins()
		{
			foreach (AvailablePlugin current in _availablePlugins)
			{
				current.Instance.OnActLogoff();
				current.Instance = null;
			}

			_availablePlugins.Clear();
		}
		
		private void AddPlugin(string path)
		{
			Assembly assembly;
			try
			{
				assembly = Assembly.LoadFrom(path);
			}
			catch
			{
				return;
			}

			// If GetTypes throws, FindPlugins' catch silently skips the whole file.
			var types = assembly.GetTypes();
			foreach (var type in types)
			{
				try
				{
					// The interface name match ignores case, and CreateInstance needs a public
					// parameterless constructor.
					if (type.IsPublic && !type.IsAbstract && type.GetInterface(nameof(IA4TPlugin), true) != null)
					{
						var availablePlugin = new AvailablePlugin
						{
							AssemblyPath = path,
							Instance = (IA4TPlugin)Activator.CreateInstance(assembly.GetType(type.ToString()))
						};
						availablePlugin.Instance.ActApp = _application;
						_availablePlugins.Add(availablePlugin);
					}
				}
				catch (Exception ex)
				{
					// The failure is reported, then loading continues with the next type.
					MessageBox.Show("Error loading plugin:\r\n" + ex,
						Messages.GetCaption(),
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}
	}
}
