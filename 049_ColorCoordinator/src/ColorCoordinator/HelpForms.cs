using System.Windows.Forms;

namespace ColorCoordinator
{
	internal static class HelpForms
	{
		/// <summary>
		/// Puts the plug-in's logo into a help window before it is shown.
		/// </summary>
		internal static void LoadSplashScreen(this Form help)
		{
			help.BackgroundImage = Properties.Resources.kgilogo;
			help.BackgroundImageLayout = ImageLayout.None;
		}
	}
}
