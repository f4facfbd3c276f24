/*
 * Wraps the Act framework's group API into helpers that look groups up by id, name, field value or
 * date range. They also create groups, compute the next sequential id stored in a group field,
 * build sort criteria and flatten a group's sub-group tree. Field names become group field
 * descriptors through getFieldDescriptor, and queries go through actfwk; both are reached without
 * qualification, so they come from the MutableEntities base class. Most lookups turn a descriptor
 * and value into Criteria for LookupGroupsReplace and then call GetGroups with a sort.
 * Single-record getters return the first hit or null.
 */
#pragma warning disable 1591, // warning CS1591: Missing XML comment for publicly visible type or member `Type_or_Member'  
#pragma warning disable 0109, // warning CS0109: The member `Type.Member' does not hide an inherited member; the new keyword is not required  
#pragma warning disable 0114, // warning CS0114: `Type.Method()' hides inherited member `BaseType.Method()'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword  
#pragma warning disable 0108  // warning CS0108: 'Entity.equals(object)' hides inherited member 'object.equals(object)'. Use the new keyword if hiding was intended.  

namespace IxviVex
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Act.Framework;
    using Act.Shared;
    using Act.Framework.Lookups;
    using Act.Framework.CustomFields;
    using Act.Framework.Groups;
    using Act.Framework.Activities;
    using Act.Framework.Companies;
    using Act.Framework.Contacts;
    using Act.Shared.Collections;
    using Act.Web.Framework;
    using Act.Web.Framework.Core;
    
    #region Groups Business Class
    
    /// <summary>
    /// Contains all the business logic for the Group DataObject.
    /// </summary>
    public class Groups : MutableEntities
    {
        
        #region Constructor
        
        /// <summary>
        /// Passing RecordType.Groups to the base makes its field lookups (getFieldDescriptor,
        /// getField_String) resolve against group fields.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Groups(ActLibrary actLibrary) : 
                base(actLibrary, Act.Framework.RecordType.Groups)
        {
        }

        #endregion
        
        #region FieldDescriptors Property
        
        /// <summary>
        /// Provides easy access to all of the FieldDescriptor objects for this DataObject.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.GroupFieldDescriptor getGroupFieldDescriptor(
                string fieldName)
        {
            // Returns null if the base returns null, and throws InvalidCastException if it returns
            // a descriptor of some other record type.
            return ((Act.Framework.Groups.GroupFieldDescriptor)(getFieldDescriptor(fieldName)));
        }
        
        /// <summary>
        /// Groups.GroupName - R,H,S,U
        /// 
        /// </summary>
        public Act.Framework.Groups.GroupFieldDescriptor fdGroupName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Re-resolves the descriptor on every access instead of caching it.
                return (getGroupFieldDescriptor("GroupName"));
            }
        }

#endregion

        #region Group Field IDs Next Properties 
        
        /// <summary>
        /// Finds the highest existing id in field fd among groups whose value starts with prefix,
        /// and returns the next one, re-prefixed. Example: prefix "G", padChar '0', valueLength 4,
        /// initialNumber 1, with the descending sort yielding "G0042" first. The prefix is stripped
        /// to "0042", which parses to 42; 42 is at least 1, so the result is "G" + "0043" =
        /// "G0043".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string nextId(
            Act.Framework.Groups.GroupFieldDescriptor fd,
            string prefix,
            char padChar, int valueLength, int initialNumber)
        {
            // Fallback result, used when no group exists or no examined value can replace it, e.g.
            // initialNumber 1, length 4, '0' gives "0001".
            string paddedNextNumber = initialNumber.ToString().PadLeft(valueLength, padChar);
            // A descriptor is required here because both the lookup and the per-group field read
            // depend on it.
            bool fdIsNull = (fd == null);
            if (fdIsNull)
            {
                throw
                    new Exception(
                        "You must provide the FieldDescriptor for the nextId of " +
                            "Group" + "s");
            }
            // Descending order on fd puts the largest stored value first, so the loop below can
            // stop at the first usable one.
            Act.Shared.Collections.SortCriteria[] sort = new Act.Shared.Collections.SortCriteria[] {
                        new Act.Shared.Collections.SortCriteria(fd, ListSortDirection.Descending)};
            Act.Framework.Groups.GroupList glist;
            // With a prefix, only groups whose fd value starts with it are fetched, so ids of
            // other series are ignored.
            if (prefix != String.Empty)
            {
                glist =
                    ((Act.Framework.Groups.GroupList)(actfwk.Lookups.LookupGroupsReplace(prefix, Act.Framework.Lookups.OperatorEnum.StartsWith, fd).GetGroups(sort)));
            }
            else
            {
                // this is the case where we try to find a group without any prefix
                glist =
                    ((Act.Framework.Groups.GroupList)(actfwk.Lookups.LookupGroupsReplace((Act.Framework.Lookups.ValueEnum)100, (Act.Framework.Lookups.OperatorEnum)100, fd).GetGroups(sort)));
            }
            // Zero matches leaves the padded initialNumber as the result.
            if ((glist.Count > 0))
            {
                int lastNumber = initialNumber;
                foreach (Act.Framework.Groups.Group group in glist)
                {
                    // A group with no value in fd yields "", which fails to parse and moves the
                    // loop to the next group.
                    string paddedLastNumber = getField_String(group, fd, null, "");
                    // The prefix length is cut off so only the numeric tail is parsed; the
                    // StartsWith lookup is what makes these values begin with the prefix.
                    if (prefix != String.Empty)
                        paddedLastNumber = paddedLastNumber.Substring(prefix.Length);
                    // On a failed parse TryParse sets lastNumber to 0 and the loop continues with
                    // the next, lower-sorted group.
                    bool canParse = Int32.TryParse(paddedLastNumber, out lastNumber);
                    if (canParse)
                    {
                        // A parsed value below initialNumber keeps the fallback, e.g.
                        // initialNumber 100 with highest stored 42 still returns "0100"; the break
                        // happens either way, so only the first parseable value counts.
                        if (lastNumber >= initialNumber)
                            paddedNextNumber = ((lastNumber + 1).ToString().PadLeft(valueLength, padChar));
                        break;
                    }
                }
            }
            // The prefix is added after padding, so valueLength counts only the digits: "G" +
            // "0043" is five characters with valueLength 4.
            paddedNextNumber = (prefix + paddedNextNumber);
            return paddedNextNumber;
        }
        
        /// <summary>
        /// this procedure will be used to pulled out the modules nextId
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="defaultValue"></param>
        /// <param name="paddingCount"></param>
        /// <param name="paddingCharacter"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string nextId(string fieldName, int defaultValue, int paddingCount, char paddingCharacter)
        {
            // lookup all the groups ordering by the field reversed
            Act.Framework.Groups.GroupList groups = (Act.Framework.Groups.GroupList)actfwk.Groups.GetGroups(new Act.Shared.Collections.SortCriteria[] {
                    new Act.Shared.Collections.SortCriteria(this.getFieldDescriptor(fieldName), ListSortDirection.Descending)});
            // find the first number is valid // should be the first record
            int lastGroupNumber = defaultValue;
            // Unlike the prefixed overload, this reads every group, sorted descending on
            // fieldName, and stops at the first value that parses as an int.
            if ((groups != null) && (groups.Count > 0))
                foreach (Act.Framework.Groups.Group group in groups)
                {
                    // Any exception reading one group's field is swallowed so the scan moves on to
                    // the next group.
                    try
                    {
                        // The field is read by name, so fieldName must match the one used for the
                        // sort for the first parseable hit to be the largest.
                        string groupNumber = getField_String(group, fieldName, null, "");
                        int parsedGroupNumber;
                        // Non-numeric or empty values are skipped; only a successful parse
                        // replaces defaultValue.
                        if (int.TryParse(groupNumber, out parsedGroupNumber))
                        {
                            lastGroupNumber = parsedGroupNumber;
                            // Stopping here relies on the descending sort having placed the
                            // largest value first.
                            break;
                        }
                    }
                    catch { }
                }

            // There is no lower bound here: with defaultValue 0 and first parseable "0041", this
            // is 42 and pads to "0042" for paddingCount 4. If nothing parses, the result is
            // defaultValue + 1. At int.MaxValue the addition wraps to a negative number in the
            // default unchecked context.
            int nexGroupNumber = lastGroupNumber + 1;
            // PadLeft only widens, so a number already longer than paddingCount is returned
            // unpadded.
            return nexGroupNumber.ToString().PadLeft(paddingCount, paddingCharacter);
        }
        #endregion
        
        #region getEntity Routines
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.Group getGroupBy_Id(System.Guid groupId)
        {
            // The first argument to GetGroupsByID is passed as null and the id is wrapped in a
            // one-element array, so at most one group is expected.
            Act.Framework.Groups.GroupList groups =
                ((Act.Framework.Groups.GroupList)(actfwk.Groups.GetGroupsByID(null, new System.Guid[] {
                                groupId})));
            // An unknown id gives an empty or null list, and either is reported as null.
            if (((groups != null) && (groups.Count > 0)))
            {
                return groups[0];
            }
            return null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.Group getGroupBy_Id(string idStr)
        {
            // The Guid constructor throws FormatException for a malformed string and
            // ArgumentNullException for null, before any lookup runs.
            return getGroupBy_Id(new Guid(idStr));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.Group getGroup(string groupName)
        {
            // Exact-match lookup on the group name through the descriptor overload below.
            return getGroup(fdGroupName, groupName);
        }
        
        /// <summary>
        /// Gets the Group specified by the FieldDescriptor, value passed, and operator passed. 
        /// Returns null if the satisfying Group is not found.  
        /// If you try to pass in the wrong type of fieldValue, it will throw an exception.
        /// 
        /// i.e. getGroup(ac.Groups.GroupName", "test group" ) will find the group named test group
        /// and return.
        /// 
        /// See LookupGroups for more examples
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.Group getGroup(Act.Framework.Groups.GroupFieldDescriptor fd, string fieldValue, Act.Framework.Lookups.OperatorEnum operater=Act.Framework.Lookups.OperatorEnum.Equal)
        {
            // GetGroups(null) applies no sort, so when several groups match, which one comes back
            // first is left to the framework. The "as" cast yields null rather than throwing if
            // the result is not a GroupList.
            Act.Framework.Groups.GroupList glist =
                actfwk.Lookups.LookupGroupsReplace(fieldValue, operater, fd).GetGroups(null) as
                Act.Framework.Groups.GroupList;
            if ((glist != null) && (glist.Count > 0))
            {
                return glist[0];
            }
            return null;
        }
        
        
        #endregion
        
        #region Find Group(s) Routines
        
        /// <summary>
        /// A call with only a name binds to the one-parameter getGroup above, because C# prefers
        /// the overload that needs no default arguments. This one runs only when create or
        /// parentGroup is passed explicitly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.Group getGroup(
            string groupName,
            bool create = false,
            Act.Framework.Groups.Group parentGroup = null)
        {
            // An existing group with this name is returned as is, even if its parent differs from
            // parentGroup.
            Act.Framework.Groups.Group result = getGroup(fdGroupName, groupName);
            if ((null == result) && (create == true))
            {
                // A new group is created only when none matched and create is true; otherwise a
                // miss returns null.
                result = actfwk.Groups.CreateGroup();
                result.Name = groupName;
                // The parent is set before Update, so name and parent are saved by the same Update
                // call.
                if (null != parentGroup)
                    result.SetParent(parentGroup);
                result.Update();
            }

            return result;
        }
        
        
        /// <summary>
        /// this procedures allows you to do complex grouplookups (not constrained to named parameters)
        /// 
        /// e.g. LookupGroupsReplace(
        /// return actfwk.Lookups.LookupGroupsReplace(
        ///new Act.Framework.Lookups.Criteria[] {
        ///    new Act.Framework.Lookups.Criteria(
        ///        Act.Framework.Lookups.LogicalOperator.And,
        ///        Act.Framework.Lookups.GroupLookup.PreOrPostParens.None,
        ///        Act.Framework.Lookups.Criteria.PreOrPostParens.None,
        ///        actfwk.Lookups.GetCriteriaColumn(fdGroupName), 
        ///        Act.Framework.Lookups.OperatorEnum.Equal,
        ///        groupName)
        ///}).GetGroups();/
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <param name="operater"></param>
        /// <param name="sortByFieldName"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.GroupList lookupGroups(string fieldName, object fieldValue, Act.Framework.Lookups.OperatorEnum operater=Act.Framework.Lookups.OperatorEnum.Equal, 
            string sortByFieldName = null)
        {
            // Resolves fieldName to a group descriptor; an unknown name yields a null descriptor,
            // and the overload below then returns null.
            return lookupGroups(getGroupFieldDescriptor(fieldName), fieldValue, operater, sortByFieldName);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.GroupList lookupGroups(Act.Framework.Groups.GroupFieldDescriptor fd, object fieldValue, Act.Framework.Lookups.OperatorEnum operater = Act.Framework.Lookups.OperatorEnum.Equal,
            string sortByFieldName = null)
        {
            // A null descriptor returns null instead of running a lookup.
            if (fd != null)
            {
                // One criterion with no parentheses: column fd compared to fieldValue with the
                // given operator, Equal by default.
                Act.Framework.Lookups.Criteria[] criteria =
                    new Act.Framework.Lookups.Criteria[] {new Act.Framework.Lookups.Criteria(
                            Act.Framework.Lookups.LogicalOperator.And,
                            (byte)Act.Framework.Lookups.GroupLookup.PreOrPostParens.None,
                            (byte) Act.Framework.Lookups.Criteria.PreOrPostParens.None, 
                            actfwk.Lookups.GetCriteriaColumn(fd),
                            operater,
                            fieldValue)};
                // With no sort field given, results are ordered ascending by GroupName through
                // SortBy_Name; a given field is always sorted ascending.
                Act.Shared.Collections.SortCriteria[] sortCriteria =
                   (sortByFieldName != null) ? new SortCriteria[] { new SortCriteria(getFieldDescriptor(sortByFieldName), ListSortDirection.Ascending)} : SortBy_Name; 
                return
                    (Act.Framework.Groups.GroupList)(actfwk.Lookups.LookupGroupsReplace(criteria).
                    GetGroups(sortCriteria));
            }
            return null;
        }

        /// <summary>
        /// Lookup the groups based on a date range passed in using the field passed in.
        /// Works well as a sort tool to find updates after x date or created after x.
        /// </summary>
        /// <param name="fieldName">Field Name for identification</param>
        /// <param name="fromDate">The low date to set the range to</param>
        /// <param name="toDate">The high date to set the range to</param>
        /// <param name="sortByFieldName">The field to sort the results by</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.GroupList lookupGroups_DateRange(string fieldName, DateTime? fromDate, DateTime? toDate,
            string sortByFieldName = null)
        {
            return lookupGroups_DateRange(getGroupFieldDescriptor(fieldName), fromDate, toDate, sortByFieldName);
        }

        /// <summary>
        /// Lookup the groups based on a date range passed in using the field passed in.
        /// Works well as a sort tool to find updates after x date or created after x.
        /// </summary>
        /// <param name="fd">The column to sort and limit the range by.</param>
        /// <param name="fromDate">The low date to set the range to</param>
        /// <param name="toDate">The high date to set the range to</param>
        /// <param name="sortByFieldName">The field to sort the results by</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.GroupList lookupGroups_DateRange(Act.Framework.Groups.GroupFieldDescriptor fd, DateTime? fromDate, DateTime? toDate,
            string sortByFieldName = null)
        {
            if (fd != null)
            {
                Act.Framework.Lookups.CriteriaColumn myColumn = actfwk.Lookups.GetCriteriaColumn(fd);
                // The branches below pick criteria by which bounds are present. From only gives
                // Higher than fromDate. To only gives Lower than toDate. Both on the same calendar
                // day gives Equal to fromDate. Both on different days gives Higher than fromDate
                // plus Lower than toDate. With neither bound, criteria stays null and the method
                // returns null.
                Act.Framework.Lookups.Criteria[] criteria = null;

                // Dates are passed as DateTime.ToString() text, so their format follows the
                // current culture. In the same-day case only the .Date parts are compared, but the
                // full fromDate value, time included, is what gets sent.
                if (fromDate.HasValue && !toDate.HasValue)
                    criteria = new Criteria[]{
                        new Criteria(LogicalOperator.Or,
                        (byte)GroupLookup.PreOrPostParens.None,
                        (byte)Criteria.PreOrPostParens.None,
                        myColumn, Act.Framework.Lookups.OperatorEnum.Higher, fromDate.Value.ToString())};
                else if(!fromDate.HasValue && toDate.HasValue)
                    criteria = new Criteria[]{
                        new Criteria(LogicalOperator.And,
                        (byte)GroupLookup.PreOrPostParens.None,
                        (byte)Criteria.PreOrPostParens.None,
                        myColumn, Act.Framework.Lookups.OperatorEnum.Lower, toDate.Value.ToString())};
                else if (fromDate.HasValue && toDate.HasValue)
                {
                    // Special case where the date is equal
                    if (fromDate.Value.Date == toDate.Value.Date)
                        criteria = new Criteria[]{
                            new Criteria(LogicalOperator.And,
                            (byte)GroupLookup.PreOrPostParens.None,
                            (byte)Criteria.PreOrPostParens.None,
                            myColumn, Act.Framework.Lookups.OperatorEnum.Equal, fromDate.Value.ToString())};
                    else
                        criteria = new Criteria[] {
                                new Criteria(LogicalOperator.Or,
                                (byte)GroupLookup.PreOrPostParens.None,
                                (byte)Criteria.PreOrPostParens.None,
                                myColumn, Act.Framework.Lookups.OperatorEnum.Higher, fromDate.Value.ToString()),
                                new Criteria(LogicalOperator.And,
                                (byte)GroupLookup.PreOrPostParens.None,
                                (byte)Criteria.PreOrPostParens.None,
                                myColumn, Act.Framework.Lookups.OperatorEnum.Lower, toDate.Value.ToString()),
                        };
                }

                // Same default as lookupGroups: ascending by the given field, or by GroupName.
                Act.Shared.Collections.SortCriteria[] sortCriteria =
                   (sortByFieldName != null) ? new SortCriteria[] { new SortCriteria(getFieldDescriptor(sortByFieldName), ListSortDirection.Ascending) } : SortBy_Name;
                // Reached with null criteria only when both dates are null, which falls through to
                // the null return.
                if(criteria!=null)
                    return actfwk.Lookups.LookupGroupsReplace(criteria).GetGroups(sortCriteria);
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.GroupList lookupGroups_CreatedAfter(DateTime createDate)
        {
            // Only a lower bound is given, so this uses the Higher operator against
            // DateTime_Create, with results sorted by GroupName.
            return lookupGroups_DateRange("DateTime_Create", createDate, null, "GroupName");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.GroupList lookupGroups_EditedAfter(DateTime editDate)
        {
            // Same pattern on DateTime_LastEdit: groups whose last edit is Higher than editDate,
            // sorted by name.
            return lookupGroups_DateRange("DateTime_LastEdit", editDate, null, "GroupName");
        }

        #endregion

        #region "Helpful Loading & Utility Routines"
        
        /// <summary>
        /// Gets the static groups the contact belongs to, sorted by name.
        /// </summary>
        /// <param name="c">The contact whose groups you want</param>
        /// <returns>The groups of the contact</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.GroupList getContactsGroups(Act.Framework.Contacts.Contact c)
        {
            // Only groups the contact belongs to statically are fetched, sorted ascending by name.
            return actfwk.Groups.GetGroupsByStaticContact(c,this.SortBy_Name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Groups.Group new_Group(string groupName)
        {
            // Creates and saves straight away without checking for an existing group of the same
            // name; getGroup(name, true) checks first.
            Act.Framework.Groups.Group g = actfwk.Groups.CreateGroup();
            g.Name = groupName;
            g.Update();

            return g;
        }
        #endregion

        #region "Sort Criteria"

        /// <summary>
        /// Each get builds a new array, so a caller that changes the returned criteria does not
        /// affect later calls.
        /// </summary>
        public Act.Shared.Collections.SortCriteria[] SortBy_Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return new SortCriteria[] { new SortCriteria(this.getFieldDescriptor("GroupName"), System.ComponentModel.ListSortDirection.Ascending) }; }
        }

        /// <summary>
        /// Ascending by creation time; like SortBy_Name, a new array is returned on each access.
        /// </summary>
        public Act.Shared.Collections.SortCriteria[] SortBy_CreateDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return new SortCriteria[] { new SortCriteria(this.getFieldDescriptor("DateTime_Create"), System.ComponentModel.ListSortDirection.Ascending) }; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Shared.Collections.SortCriteria[] SortGroups_ByField(string _FieldName)
        {
            // The direction is fixed at ascending; an unknown field name yields a criterion built
            // on whatever getFieldDescriptor returns for it.
            return new SortCriteria[] { new SortCriteria(this.getFieldDescriptor(_FieldName), System.ComponentModel.ListSortDirection.Ascending) };
        }

        #endregion

        #region SubGroup functions

        /// <summary>
        /// Gets all sub-groups of a parent group in a List format
        /// </summary>
        /// <param name="Parent"> - The sub-groups you wish to get</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<Act.Framework.Groups.Group> GetAllSubGroups(Act.Framework.Groups.Group Parent)
        {
            // The result includes Parent itself first, followed by its descendants depth-first,
            // with siblings in name order at each level. Example: A with sub-groups B (which holds
            // C) and D gives [A, B, C, D].
            List<Act.Framework.Groups.Group> ParentGroups = new List<Act.Framework.Groups.Group>();
            ParentGroups.Add(Parent);

            // A null Parent throws NullReferenceException here; leaf groups return a one-element
            // list.
            if (Parent.HasSubGroups)
            {
                foreach (Group SubGroup in actfwk.Groups.GetSubGroups(Parent, SortBy_Name))
                {

                    // Each recursive call returns the child plus its whole subtree, so recursion
                    // depth equals the depth of the group tree.
                    ParentGroups.AddRange(GetAllSubGroups(SubGroup));
                }
            }


            return ParentGroups;
        }

        #endregion
        
    }
    #endregion
}
#pragma warning restore 1591, 0109, 0114, 0108
