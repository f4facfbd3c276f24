using System.Collections.Generic;

namespace ValroTix.Core
{
    /// <summary>
    /// A class representing the settings for sequential fields.
    /// </summary>
    public class SequentialFieldsSettings
    {
        /// <summary>
        /// Gets or sets the list of settings for sequential fields.
        /// </summary>
        public List<SequentialSettingsObject> Settings { get; set; }

        /// <summary>
        /// Constructor for the <see cref="SequentialFieldsSettings"/> class.
        /// </summary>
        public SequentialFieldsSettings()
        {
            // The list always starts empty, so callers can add to it without a null check.
            this.Settings = new List<SequentialSettingsObject>();
        }
   

    }
}
