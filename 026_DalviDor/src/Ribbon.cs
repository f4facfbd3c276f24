using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using System.Diagnostics;
using Microsoft.Office.Interop.Outlook;
using DalviDor.Properties;
using Act.Outlook.API;
using Act.Outlook.API.Services;
using System.Web;

namespace DalviDor
{
    /// <summary>
    /// This class is used to deserialize the checkActivityType API call.
    /// </summary>
    public class RibbonActivity
    {
        /// <summary>
        /// The Activity's unique ID.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// True if the activity has been cleared.
        /// </summary>
        public Boolean isCleared { get; set; }

        /// <summary>
        /// True if an alarm on this activity has been cleared.
        /// </summary>
        public Boolean isAlarmCleared { get; set; }

        /// <summary>
        /// True if this activity has an alarm set
        /// </summary>
        public Boolean isAlarmed { get; set; }

        /// <summary>
        /// The amount of lead time (in minutes) allocated in the lead time representation.
        /// </summary>
        public int leadMinutes { get; set; }

        /// <summary>
        /// The time that an alarm will fire, if the alarm for this activity is armed.
        /// </summary>
        public string alarmDue { get; set; }

        /// <summary>
        /// The ID of the series header if this activity is part of recurring series
        /// </summary>
        public string seriesID { get; set; }

        /// <summary>
        /// The date and time at which the activity begins
        /// </summary>
        public DateTime startTime { get; set; }

        /// <summary>
        /// The date and time at which the activity ends
        /// </summary>
        public DateTime endTime { get; set; }

        /// <summary>
        /// The ID of the activity in an external application specified by the type property of the custom protocol
        /// </summary>
        public string externalId { get; set; }

        /// <summary>
        /// Location property of an activity
        /// </summary>
        public string location { get; set; }

        /// <summary>
        /// True if this activity is not time related
        /// </summary>
        public Boolean isTimeless { get; set; }

        /// <summary>
        /// True if this activity is marked as private
        /// </summary>
        public Boolean isPrivate { get; set; }

        /// <summary>
        /// This activity's priority level
        /// </summary>
        public string activityPriorityName { get; set; }

        /// <summary>
        /// This activity's activity type ID
        /// </summary>
        public int activityTypeId { get; set; }

        /// <summary>
        /// This activity's activity type name
        /// </summary>
        public string activityTypeName { get; set; }

        /// <summary>
        /// This activity's attachment label
        /// </summary>
        public RibbonAttachment attachment { get; set; }

        /// <summary>
        /// The activity's details.  For activities of type Note, this is the contents of the note.
        /// </summary>
        public string details { get; set; }

        /// <summary>
        /// This activity's subject
        /// </summary>
        public string subject { get; set; }

        /// <summary>
        /// This activity's recurrence specification, if this activity is set to recur
        /// </summary>
        public RibbonRecurSpec recurSpec { get; set; }

        /// <summary>
        /// The timestamp for when this activity was created
        /// </summary>
        public DateTime created { get; set; }

        /// <summary>
        /// The timestamp for when any changes were made to this activity
        /// </summary>
        public DateTime edited { get; set; }

        /// <summary>
        /// This activity's Scheduled By user ID
        /// </summary>
        public string scheduledById { get; set; }

        /// <summary>
        /// This activity's Scheduled By user
        /// </summary>
        public string scheduledBy { get; set; }

        /// <summary>
        /// This activity's Scheduled For user's ID
        /// </summary>
        public string scheduledForId { get; set; }

        /// <summary>
        /// This activity's Scheduled For user, if this activity is not `My Tasks`
        /// </summary>
        public string scheduledFor { get; set; }

        /// <summary>
        /// This activity's associated Companies, if any
        /// </summary>
        public List<RibbonCompanyID> companies { get; set; }

        /// <summary>
        /// This activity's associated Contacts, if any
        /// </summary>
        public List<RibbonContactID> contacts { get; set; }

        /// <summary>
        /// This activity's associated Groups, if any
        /// </summary>
        public List<RibbonGroupID> groups { get; set; }

        /// <summary>
        /// This activity's associated Opportunities, if any
        /// </summary>
        public List<RibbonOpportunityID> opportunities { get; set; }
    }

    /// <summary>
    /// This class is an attachment property of RibbonActivity.
    /// </summary>
    public class RibbonAttachment
    {
        /// <summary>
        /// This attachment's display name.
        /// </summary>
        public string displayName { get; set; }

        /// <summary>
        /// This attachment's file extension
        /// </summary>
        public string fileExtension { get; set; }

        /// <summary>
        /// This attachment's file name
        /// </summary>
        public string fileName { get; set; }

        /// <summary>
        /// This attachment's file size
        /// </summary>
        public int fileSize { get; set; }

        /// <summary>
        /// This attachment's file size, in display amount
        /// </summary>
        public string fileSizeDisplay { get; set; }

        /// <summary>
        /// This attachment's file type
        /// </summary>
        public string fileType { get; set; }

        /// <summary>
        /// The last time this attachment was modified
        /// </summary>
        public DateTime lastModified { get; set; }

        /// <summary>
        /// Whether this attachment is considered personal or not. If true, this attachment is one that a user has uploaded for themselves,
        /// as opposed to a shared attachment.
        /// </summary>
        public Boolean personal { get; set; }
    }

    /// <summary>
    /// This class is the day property used in RibbonRecurSpec.
    /// </summary>
    public class RibbonDay
    {
        /// <summary>
        /// The ordinal value for monthly series.
        /// </summary>
        public int dayAsInt { get; set; }

        /// <summary>
        /// The actual days of the week the activity should recur on.
        /// </summary>
        public List<string> daysOfWeek { get; set; }

        /// <summary>
        /// this day's name
        /// </summary>
        public string typedDay { get; set; }

        /// <summary>
        /// Carries no summary of its own. It is a plain string filled from the payload, so nothing
        /// here limits which values it can hold.
        /// </summary>
        public string dayType { get; set; }

        /// <summary>
        /// this day's ordinal
        /// </summary>
        public string ordinal { get; set; }
    }

    /// <summary>
    /// This class helps create the recurSpec property of RibbonActivity.
    /// </summary>
    public class RibbonRecurSpec
    {
        /// <summary>
        /// First date of the series. Like the other DateTime members it is not nullable, so a
        /// payload without it leaves DateTime.MinValue rather than null.
        /// </summary>
        public DateTime seriesStart { get; set; }

        /// <summary>
        /// Day rules for the series. It is a reference type, so it stays null when the payload has
        /// no day object. Check it before reading dayAsInt or daysOfWeek.
        /// </summary>
        public RibbonDay day { get; set; }

        /// <summary>
        /// Last date of the series. Read it only when isEndless is false, because a payload for an
        /// endless series may leave it at DateTime.MinValue.
        /// </summary>
        public DateTime seriesEnd { get; set; }

        /// <summary>
        /// specifies whether or not a series is endless
        /// </summary>
        public Boolean isEndless { get; set; }

        /// <summary>
        /// this is the month that weeks begin or -1 for monthly series.
        /// </summary>
        public int month { get; set; }

        /// <summary>
        /// the frequency an activity recurs, every day, week, month, or year.
        /// </summary>
        public int frequency { get; set; }

        /// <summary>
        /// type of recurrance an activity recurs at
        /// </summary>
        public string recurType { get; set; }
    }

    /// <summary>
    /// This class is used in RibbonActivity
    /// </summary>
    public class RibbonCompanyID
    {
        /// <summary>
        /// This company's id
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// This company's name
        /// </summary>
        public string name { get; set; }
    }

    /// <summary>
    /// This class is included in RibbonActivity
    /// </summary>
    public class RibbonContactID
    {
        /// <summary>
        /// This contact's ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// This contact's name
        /// </summary>
        public string name { get; set; }
    }

    /// <summary>
    /// This class is used in RibbonActivity
    /// </summary>
    public class RibbonGroupID
    {
        /// <summary>
        /// This group's ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// This group's name
        /// </summary>
        public string name { get; set; }
    }

    /// <summary>
    /// This class is used in RibbonActivity
    /// </summary>
    public class RibbonOpportunityID
    {
        /// <summary>
        /// This opportunity's ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// This opportunity's name
        /// </summary>
        public string name { get; set; }
    }

    /// <summary>
    /// This class is the json to deserialize a contact.
    /// </summary>
    public class RibbonContact
    {
        /// <summary>
        /// This contact's ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// This is the status of this contact's ID, for example 'New' for a new contact and 'Old' for a contact that has been shared.
        /// </summary>
        public string idStatus { get; set; }

        /// <summary>
        /// Whether this contact is a user or not.
        /// </summary>
        public Boolean isUser { get; set; }

        /// <summary>
        /// This Contact's company name.
        /// </summary>
        public string company { get; set; }

        /// <summary>
        /// This Contact's department.
        /// </summary>
        public string department { get; set; }

        /// <summary>
        /// This Contact's company ID.
        /// </summary>
        public string companyID { get; set; }

        /// <summary>
        /// The Contact's contact type.  For example 'Person' or 'Company'.
        /// </summary>
        public string contactType { get; set; }

        /// <summary>
        /// This Contact's first name.
        /// </summary>
        public string firstName { get; set; }

        /// <summary>
        /// This Contact's last name
        /// </summary>
        public string lastName { get; set; }

        /// <summary>
        /// This Contact's last results.
        /// </summary>
        public string lastResults { get; set; }

        /// <summary>
        /// This Contact's latitude.
        /// </summary>
        public int latitude { get; set; }

        /// <summary>
        /// This Contact's longitude.
        /// </summary>
        public int longitude { get; set; }

        /// <summary>
        /// This Contact's messenger ID.
        /// </summary>
        public string messengerID { get; set; }

        /// <summary>
        /// This Contact's middle name.
        /// </summary>
        public string middleName { get; set; }

        /// <summary>
        /// This Contact's name suffix.
        /// </summary>
        public string nameSuffix { get; set; }

        /// <summary>
        /// This Contact's name prefix.
        /// </summary>
        public string namePrefix { get; set; }

        /// <summary>
        /// This Contact's full name.
        /// </summary>
        public string fullName { get; set; }

        /// <summary>
        /// Whether this Contact was referred by another Contact in the database.
        /// </summary>
        public string referredBy { get; set; }

        /// <summary>
        /// This Contact's salutation, such as 'Mr.' or 'Mrs.'
        /// </summary>
        public string salutation { get; set; }

        /// <summary>
        /// This Contact's job title and occupation
        /// </summary>
        public string jobTitle { get; set; }

        /// <summary>
        /// This Contact's primary email address.
        /// </summary>
        public string emailAddress { get; set; }

        /// <summary>
        /// This Contact's alternate email address.
        /// </summary>
        public string altEmailAddress { get; set; }

        /// <summary>
        /// This Contact's personal email address.
        /// </summary>
        public string personalEmailAddress { get; set; }

        /// <summary>
        /// This Contact's business phone number.
        /// </summary>
        public string businessPhone { get; set; }

        /// <summary>
        /// This Contact's business extension.
        /// </summary>
        public string businessExtension { get; set; }

        /// <summary>
        /// This Contact's mobile phone number.
        /// </summary>
        public string mobilePhone { get; set; }

        /// <summary>
        /// This Contact's mobile extension.
        /// </summary>
        public string mobileExtension { get; set; }

        /// <summary>
        /// This contact's home phone number.
        /// </summary>
        public string homePhone { get; set; }

        /// <summary>
        /// This Contacts home extension.
        /// </summary>
        public string homeExtension { get; set; }

        /// <summary>
        /// This Contact's website URL.
        /// </summary>
        public string website { get; set; }

        /// <summary>
        /// This contact's birthday.
        /// </summary>
        public string birthday { get; set; }

        /// <summary>
        /// This Contacts business address.
        /// </summary>
        public RibbonBusinessAddress businessAddress { get; set; }

        /// <summary>
        /// This Contact's home address.
        /// </summary>
        public RibbonHomeAddress homeAddress { get; set; }

        /// <summary>
        /// This Contact's pager phone number.
        /// </summary>
        public string pagerPhone { get; set; }

        /// <summary>
        /// This Contact's pager extension.
        /// </summary>
        public string pagerExtension { get; set; }

        /// <summary>
        /// This Contact's fax phone number.
        /// </summary>
        public string faxPhone { get; set; }

        /// <summary>
        /// This Contact's fax phone extension.
        /// </summary>
        public string faxExtension { get; set; }

        /// <summary>
        /// This Contact's alternate phone number.
        /// </summary>
        public string alternatePhone { get; set; }

        /// <summary>
        /// This user's alternate phone extension.
        /// </summary>
        public string alternateExtension { get; set; }

        /// <summary>
        /// This Contact's custom fields, if any.
        /// </summary>
        public RibbonCustomFields customFields { get; set; }

        /// <summary>
        /// The timestamp when this Contact was created.
        /// </summary>
        public DateTime created { get; set; }

        /// <summary>
        /// The timestamp when this contact was last edited.
        /// </summary>
        public DateTime edited { get; set; }

        /// <summary>
        /// The ID of the last user to edit this contact.
        /// </summary>
        public string editedBy { get; set; }

        /// <summary>
        /// The record owner of this contact.
        /// </summary>
        public string recordOwner { get; set; }

        /// <summary>
        /// The record manager of this contact.
        /// </summary>
        public string recordManager { get; set; }
    }

    /// <summary>
    /// This class is used in RibbonContact.
    /// </summary>
    public class RibbonBusinessAddress
    {
        /// <summary>
        /// This business address's first line.
        /// </summary>
        public string line1 { get; set; }

        /// <summary>
        /// This business address's second line.
        /// </summary>
        public string line2 { get; set; }

        /// <summary>
        /// This business address's third line.
        /// </summary>
        public string line3 { get; set; }

        /// <summary>
        /// The city in this business address.
        /// </summary>
        public string city { get; set; }

        /// <summary>
        /// The state in this business address.
        /// </summary>
        public string state { get; set; }

        /// <summary>
        /// The postal code in this business address.
        /// </summary>
        public string postalCode { get; set; }

        /// <summary>
        /// The country in this business address.
        /// </summary>
        public string country { get; set; }

        /// <summary>
        /// The latitude of this address.
        /// </summary>
        public int latitude { get; set; }

        /// <summary>
        /// The longitude of this address.
        /// </summary>
        public int longitude { get; set; }
    }

    /// <summary>
    /// This class is used in RibbonContact.
    /// </summary>
    public class RibbonHomeAddress
    {
        /// <summary>
        /// This home address's first line.
        /// </summary>
        public string line1 { get; set; }

        /// <summary>
        /// This home address's second line.
        /// </summary>
        public string line2 { get; set; }

        /// <summary>
        /// This home address's third line.
        /// </summary>
        public string line3 { get; set; }

        /// <summary>
        /// The city in this home address.
        /// </summary>
        public string city { get; set; }

        /// <summary>
        /// The state in this home address.
        /// </summary>
        public string state { get; set; }

        /// <summary>
        /// The postal code in this address.
        /// </summary>
        public string postalCode { get; set; }

        /// <summary>
        /// The country in this address.
        /// </summary>
        public string country { get; set; }

        /// <summary>
        /// The latitude in this address.
        /// </summary>
        public int latitude { get; set; }

        /// <summary>
        /// The longitude in this address.
        /// </summary>
        public int longitude { get; set; }
    }

    /// <summary>
    /// This class is used in RibbonContact and is empty because the fields are created by the user.
    /// </summary>
    public class RibbonCustomFields
    {
    }

    /// <summary>
    /// Office reaches this object through COM. It calls GetCustomUI via IRibbonExtensibility and
    /// calls the callbacks named in the ribbon XML by late binding. The class must therefore stay
    /// COM-visible, and those callbacks must stay public with their exact names and signatures.
    /// </summary>
    [ComVisible(true)]
    public class Ribbon : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Stays null until Office calls Ribbon_Load, so any code that uses it to refresh controls
        /// must allow for that.
        /// </summary>
        private Office.IRibbonUI ribbon; // the ribbon; this member is required to load the ribbon

        /// <summary>
        /// Nothing is set up at construction; all state arrives later through Ribbon_Load.
        /// </summary>
        public Ribbon() { }

        /// <summary>
        /// Office calls this for each ribbon it loads and passes that ribbon's ID. The ID is
        /// ignored here, so explorer and inspector ribbons all receive the same XML, and any
        /// difference between windows has to live inside that one document.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            // The name is the default namespace plus the embedded file's name. Renaming the file,
            // moving it into a folder or changing the namespace changes this name, and
            // GetResourceText then returns null.
            return GetResourceText("DalviDor.Ribbon.xml");
        }

        /// <summary>
        /// This method runs when the Ribbon is loaded
        /// </summary>
        /// <param name="ribbonUI">The ribbon being loaded</param>
        public void Ribbon_Load(Office.IRibbonUI ribbonUI)
        {
            // Office calls this as the onLoad callback after GetCustomUI. Keeping the handle is
            // what later allows Invalidate or InvalidateControl to refresh dynamic labels and
            // states.
            ribbon = ribbonUI; // load the ribbon
        }

        /// <summary>
        /// Returns the full text of the embedded resource whose name equals resourceName, ignoring
        /// case, or null when no resource matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            // The ribbon XML is embedded in this add-in's own assembly, so that is the only
            // assembly searched.
            var asm = Assembly.GetExecutingAssembly();
            // Listing the stored names first lets the lookup tolerate a difference in case, which
            // a direct GetManifestResourceStream(name) call would not.
            string[] resourceNames = asm.GetManifestResourceNames();
            foreach (string s in resourceNames)
            {
                // The comparison is ordinal, so culture settings on the user's machine cannot
                // change which resource matches. The first match wins.
                if (string.Compare(resourceName, s, StringComparison.OrdinalIgnoreCase) != 0)
                    continue;

                // The stream is opened with the exact stored name s, not the requested name.
                // Disposing the reader also closes the stream.
                using (var resourceReader = new System.IO.StreamReader(asm.GetManifestResourceStream(s)))
                {
                    if (resourceReader != null)
                        return resourceReader.ReadToEnd();
                }
            }

            // Reached only when no embedded resource matches. GetCustomUI passes this null
            // straight back to Office.
            return null;
        }
    }
}
