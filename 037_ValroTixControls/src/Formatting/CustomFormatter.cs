/*
 * Turns a raw argument into display text chosen by a format key: a date becomes a local short
 * time, and an ID string becomes the text of the first matching Act activity, contact,
 * opportunity, group or company, or one field of a custom table row. The same object acts as both
 * provider and formatter. An unknown key or any exception gives an empty string.
 */
namespace Formatting
{
    using System;
    using System.Data;
    using System.Linq;

    using Act.Framework;
    using Act.Framework.Activities;
    using Act.Framework.Contacts;
    using Act.Framework.Opportunities;
    using Act.Framework.Groups;
    using Act.Framework.Companies;
    using Act.Framework.CustomEntities;
    using ValroTix.Shared;
    using Act.Shared.Collections;
    using ValroTix.Core;
    internal class CustomFormatter : IFormatProvider, ICustomFormatter
    {
        #region Methods

        /// <summary>
        /// Returns itself for every requested type, so composite formatting calls back into Format
        /// below.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return this;
        }

        public string Format(string formatString, object arg, IFormatProvider formatProvider)
        {
            try
            {
                string toReturn = "";
                // A null arg throws here, and the catch turns that into an empty result.
                string formatStringUp = arg.ToString();

                if(formatString.Equals("Time"))
                {
                    DateTime? date = arg as DateTime?;
                    // A non-DateTime arg makes the cast yield null, so the result is empty.
                    toReturn = date.HasValue ? date.Value.ToLocalTime().ToShortTimeString() : "";
                }                
                else if (formatString.Equals("Activity:"))
                {
                    // Text that is not a GUID makes the Guid constructor throw, which also ends in
                    // an empty string.
                    Activity a = String.IsNullOrEmpty(formatStringUp) ? null : (Act.Framework.Activities.Activity)ActHelper.GetActivityByID(new Guid(formatStringUp));
                    toReturn = a == null ? "" : a.OccurTime.ToString();
                }
                else if (formatString.Equals("Contact:"))
                {
                    ContactList contacts = String.IsNullOrEmpty(formatStringUp) ? null : (ContactList)ActHelper.GetContactsByIDObject(formatStringUp);
                    // Only the first matching record's ToString is used; further matches are
                    // ignored.
                    toReturn = contacts != null && contacts.Count > 0 ? contacts[0].ToString() : "";                   
                }
                else if (formatString.Equals("Opportunity:"))
                {
                    OpportunityList opps = String.IsNullOrEmpty(formatStringUp) ? null : (OpportunityList)ActHelper.GetOpportunitiesByIDObject(formatStringUp);
                    toReturn = opps != null && opps.Count > 0 ? opps[0].ToString() : "";
                }
                else if (formatString.Equals("Group:"))
                {
                    GroupList groups = String.IsNullOrEmpty(formatStringUp) ? null : (GroupList)ActHelper.GetGroupsByIDObject(formatStringUp);
                    toReturn = groups != null && groups.Count > 0 ? groups[0].ToString() : "";
                }
                else if (formatString.Equals("Company:"))
                {
                    CompanyList companies = String.IsNullOrEmpty(formatStringUp) ? null : (CompanyList)ActHelper.GetCompaniesByIDObject(formatStringUp);
                    toReturn = companies != null && companies.Count > 0 ? companies[0].ToString() : "";
                }
                else if (formatString.StartsWith("Record:"))
                {                    
                    // The key must have three colon-separated parts, e.g. "Record:Orders:Total"
                    // gives table "Orders" and alias "Total"; fewer parts throw and end in "".
                    var parentTable = formatString.Split(new[] { ':' })[1];
                    string fieldAlias = formatString.Split(new[] { ':' })[2];

                    // Table names and field aliases are compared after lowercasing. If nothing
                    // matches, table stays null, and the next use throws, ending in "".
                    var table = ValroTix.Core.TableManager.GetInstance.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == parentTable.ToLower());
                    var customEntities = ValroTix.Shared.ActHelper.GetActFwk().CustomEntities;

                    var subEntityManager = customEntities.GetSubEntityManager<CustomSubEntity>(table.Table);
                    var field = table.CustomFields.FirstOrDefault(x => x.Alias != null && x.Alias.ToLower() == fieldAlias.ToLower());

                    Act.Framework.CustomEntities.CustomEntityList<CustomSubEntity> entities = null;

                    if (!String.IsNullOrEmpty(formatStringUp))
                    {
                        // The row is fetched by its single GUID with an empty sort-criteria array.
                        entities = subEntityManager.GetCustomEntitiesByID(new Act.Shared.Collections.SortCriteria[0], new Guid(formatStringUp));
                    }

                    if (entities != null && entities.Count > 0)
                    {
                        toReturn = (string)ValroTix.Shared.ActHelper.GetValue(field, entities[0]);
                    }
                    else
                    {
                        toReturn = "";
                    }
                }
                else
                    toReturn = "";

                return toReturn;
            }
            catch (Exception ex)
            {
                //do nothing
            }

            // Reached only when an exception was caught above.
            return "";
        }

        #endregion
    }
}
