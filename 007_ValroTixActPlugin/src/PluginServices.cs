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
		/// Static, so every PluginServices instance shares the host object most recently passed to
		/// a constructor.
		/// </summary>
		private static ActApplication _ca;
		private AvailablePlugins _cb;

		public PluginServices(ActApplication application)
		{
			_ca = application;
			_cb = new AvailablePlugins();
		}

		public AvailablePlugins AvailablePlugins
		{
			get => _cb;
			set => _cb = value;
		}

		public void FindPlugins()
		{
			var str = AppDomain.CurrentDomain.BaseDirectory + "Plugins\\";
			// Cleared before the folder check, so a missing Plugins folder leaves the list empty.
			_cb.Clear();
			if (!Directory.Exists(str))
			{
				return;
			}

			var files = Directory.GetFiles(str);
			foreach (var path in files)
			{
				try
				{
					// Case-sensitive match: a file ending ".DLL" is skipped.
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
			foreach (AvailablePlugin current in _cb)
			{
				// A plugin throwing here stops the loop and leaves the list uncleared.
				current.Instance.OnActLogoff();
				current.Instance = null;
			}

			_cb.Clear();
		}
		
		private void AddPlugin(string path)
		{
			Assembly a;
			try
			{
				a = Assembly.LoadFrom(path);
			}
			catch
			{
				return;
			}

			// GetTypes throws if any type fails to load; the caller's empty catch then skips the
			// whole assembly silently.
			var types = a.GetTypes();
			foreach (var type in types)
			{
				try
				{
					// One assembly may yield several plugins, one per matching public concrete
					// type.
					if (type.IsPublic && !type.IsAbstract && type.GetInterface(nameof(IA4TPlugin), true) != null)
					{
						var availablePlugin = new AvailablePlugin
						{
							AssemblyPath = path,
							Instance = (IA4TPlugin)Activator.CreateInstance(a.GetType(type.ToString()))
						};
						availablePlugin.Instance.ActApp = _ca;
						_cb.Add(availablePlugin);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("Error loading plugin:\r\n" + ex,
						Messages.GetCaption(),
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}
	}
}
