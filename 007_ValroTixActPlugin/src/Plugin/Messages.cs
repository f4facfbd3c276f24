namespace ValroTix.Plugin
{
	public static class Messages
	{
		/// <summary>
		/// The caption of the add-on's message boxes.
		/// </summary>
		public static string GetCaption()
		{
			return "ValroTix";
		}
	}
}
