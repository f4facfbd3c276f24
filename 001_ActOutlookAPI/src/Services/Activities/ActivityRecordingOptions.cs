/*
 * Supplies the three choices for how appointment edits turn into activities, None, AutoCreate and
 * EditAndCreate, each keyed by its enum name and shown with a localized label.
 */
using Act.Outlook.API.Services.Preferences;

namespace Act.Outlook.API.Services.Activities
{
    public class ActivityRecordingOptions : System.Collections.Generic.List<LookupOption>
    {
        public ActivityRecordingOptions()
        {
            Add(new LookupOption(AppointmentEditCreateOption.None.ToString(), Properties.Resources.Preferences_None_QUAREVAN));
            Add(new LookupOption(AppointmentEditCreateOption.AutoCreate.ToString(), Properties.Resources.AppointmentEditCreateOption_AutoCreate));
            Add(new LookupOption(AppointmentEditCreateOption.EditAndCreate.ToString(), Properties.Resources.AppointmentEditCreateOptions_EditAndCreate));
        }
    }
}
