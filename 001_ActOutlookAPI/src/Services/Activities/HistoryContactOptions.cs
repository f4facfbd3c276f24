/*
 * Supplies the four choices for which email recipients get a history record, From, To, CC and All,
 * in that order, each keyed by its enum name and labelled from localized resources.
 */
using Act.Outlook.API.Services.Preferences;

namespace Act.Outlook.API.Services.Activities
{
    public class HistoryContactOptions : System.Collections.Generic.List<LookupOption>
    {
        public HistoryContactOptions()
        {
            Add(new LookupOption(HistoryContactsOption.From.ToString(), Properties.Resources.Preferences_From));
            Add(new LookupOption(HistoryContactsOption.To.ToString(), Properties.Resources.Preferences_To));
            Add(new LookupOption(HistoryContactsOption.CarbonCopy.ToString(), Properties.Resources.Preferences_CC));
            Add(new LookupOption(HistoryContactsOption.All.ToString(), Properties.Resources.Preferences_All));
        }
    }
}
