/*
 * Holds two strings, an id and a preference, through plain get/set properties.
 */
namespace ActMailmerge.AWS
{
    public class MailmergePreference
    {
		private string id;
		private string preference;
		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				// Stored as given, with no check, so null or empty values are kept.
				id = value;
			}
		}
		public string Preference
		{
			get
			{
				return preference;
			}
			set
			{
				preference = value;
			}
		}
    }
}
