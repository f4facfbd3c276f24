/*
 * Reads, formats, writes and creates fields on contacts, companies, groups, opportunities and
 * opportunity products through the Act framework's field descriptors, addressing each field by
 * name. Each instance is tied to one record type in recordType. Name-only overloads resolve
 * against that type, while overloads that take an entity pick the type from the entity's runtime
 * class. getFieldDescriptor turns a name into a MutableEntityFieldDescriptor; the typed getters
 * read its raw value and coerce it, and getField_StringN is the shared formatting step that the
 * string, GUID and change-detection helpers build on. The setters compare formatted text before
 * writing, and the field-building methods create descriptors and save them through actfwk.Fields,
 * alongside helpers for accessors and for re-fetching entity lists by ID.
 */
namespace IxviVex
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using Act.Framework;
    using Act.Framework.Companies;
    using Act.Framework.Contacts;
    using Act.Framework.Database;
    using Act.Framework.Groups;
    using Act.Framework.Lookups;
    using Act.Framework.Opportunities;
    using Act.Framework.Phones;
    using Act.Framework.PickLists;
    using Act.Framework.Teams;
    using Act.Framework.Users;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;
    using Act.Framework.CustomEntities;

    using Act.Web.Framework;

    public partial class MutableEntities
    {
        /// <summary>
        /// The record type this instance serves; every overload that takes only a field name
        /// resolves against it, so an instance built with the one-argument constructor leaves it at
        /// the enum's default value and those lookups search that type.
        /// </summary>
        public RecordType recordType { get; private set; }

        /// <summary>
        /// The ActLibrary handed to the constructor; the picklist, user and phone helpers reach
        /// through it, and actfwk is taken from it.
        /// </summary>
        internal ActLibrary ac;
        /// <summary>
        /// Framework handle read from ac.actfwk at construction; most lookups, reads and saves in
        /// this class go through it.
        /// </summary>
        internal ActFramework actfwk;

        /// <summary>
        /// Strings that getField_Bool treats as true when bool.TryParse rejects a text value;
        /// Contains is exact and case-sensitive, so "YES" or " y" count as false.
        /// </summary>
        private List<string> TrueValues;

        /// <summary>
        /// Runs the one-argument constructor first, so ac, actfwk and TrueValues are ready before
        /// the record type is stored.
        /// </summary>
        public MutableEntities(ActLibrary actlibrary, RecordType type) : this(actlibrary)
        {
            recordType = type;
        }

        /// <summary>
        /// Binds the helpers to the library and its framework; recordType keeps its default value
        /// here, so name-only lookups then search whatever type that default is.
        /// </summary>
        public MutableEntities(ActLibrary actlibrary)
        {
            ac = actlibrary;
            actfwk = ac.actfwk;
            TrueValues = new List<string>() { "True", "true", "1", "Y", "y", "Yes", "yes", "X", "x" };
        }

        #region --- what was ---
        /// <summary>
        /// Resolves the name against recordType, not an entity's type; an unknown name throws from
        /// getFieldDescriptor before any criteria column is built.
        /// </summary>
        public Act.Framework.Lookups.CriteriaColumn GetCriteriaColumn(string fieldName)
        {
            return GetCriteriaColumn(getFieldDescriptor(fieldName));
        }
        /// <summary>
        /// Hands the descriptor to actfwk.Lookups and casts the result to CriteriaColumn.
        /// </summary>
        public Act.Framework.Lookups.CriteriaColumn GetCriteriaColumn(Act.Framework.MutableEntities.MutableEntityFieldDescriptor field)
        {
            return (Act.Framework.Lookups.CriteriaColumn)actfwk.Lookups.GetCriteriaColumn(field);
        }

        /// <summary>
        /// Lists the display names of all recordType fields, skipping blank names and sorting the
        /// rest with the default string comparer; duplicate display names are kept, and no
        /// qualifying names gives an empty list.
        /// </summary>
        public List<string> GetFieldNames()
        {
            MutableEntityFieldDescriptor[] fds = getFieldDescriptors(recordType);
            List<string> dispNames = new List<string>();
            foreach (MutableEntityFieldDescriptor fd in fds)
                if (!string.IsNullOrWhiteSpace(fd.DisplayName))
                    dispNames.Add(fd.DisplayName);
            if (dispNames.Count > 0)
                dispNames.Sort();
            return dispNames;
        }

        /// <summary>
        /// Chooses the record type from the entity's runtime type, testing Company, Contact, Group,
        /// Opportunity and then OpportunityProduct (mapped to Product), and ignores recordType. A
        /// null entity or any other type throws, with the type name or NULL and the field name in
        /// the message.
        /// </summary>
        public MutableEntityFieldDescriptor getFieldDescriptor(MutableEntity ExampleRecord, string fieldName)
        {
            MutableEntityFieldDescriptor fd;

            if (ExampleRecord is Company)
                fd = getFieldDescriptor(RecordType.Company, fieldName);
            else if (ExampleRecord is Contact)
                fd = getFieldDescriptor(RecordType.Contact, fieldName);
            else if (ExampleRecord is Group)
                fd = getFieldDescriptor(RecordType.Group, fieldName);
            else if (ExampleRecord is Opportunity)
                fd = getFieldDescriptor(RecordType.Opportunity, fieldName);
            else if (ExampleRecord is OpportunityProduct)
                fd = getFieldDescriptor(RecordType.Product, fieldName);
            else
                throw new Exception(string.Format("Can't determine type of ExampleRecord of type {0} for field {1}", ExampleRecord != null ? ExampleRecord.GetType().ToString() : "NULL", fieldName));
            return fd;
        }

        /// <summary>
        /// The name goes through GetRecordType, so an unrecognised type name searches Contact
        /// fields instead of failing.
        /// </summary>
        public MutableEntityFieldDescriptor getFieldDescriptor(string recordTypeName, string fieldName)
        {
            RecordType rt = GetRecordType(recordTypeName);
            return getFieldDescriptor(rt, fieldName);
        }

        /// <summary>
        /// Exact, case-sensitive match on four names; anything else, including "Product", "contact"
        /// or null, yields RecordType.Contact. For example, "Group" gives Group but "group" gives
        /// Contact.
        /// </summary>
        public RecordType GetRecordType(string recordTypeName)
        {
            RecordType rt;
            string searchRecordType = recordTypeName;

            switch (searchRecordType)
            {
                case "Company":
                    rt = RecordType.Company;
                    break;
                case "Contact":
                    rt = RecordType.Contact;
                    break;
                case "Group":
                    rt = RecordType.Group;
                    break;
                case "Opportunity":
                    rt = RecordType.Opportunity;
                    break;
                default:
                    rt = RecordType.Contact;
                    break;
            }
            return rt;
        }

        /// <summary>
        /// Resolves a field in two stages: first the framework's per-type lookup by alias or by
        /// column, then, if that yields nothing or throws, an exact case-insensitive scan of the
        /// type's full descriptor list by display name. A descriptor is returned or an exception is
        /// thrown; null is never returned.
        /// </summary>
        public MutableEntityFieldDescriptor getFieldDescriptor(RecordType rt, string fieldName)
        {
            MutableEntityFieldDescriptor fd = null;
            // Alias lookup is chosen when the name contains a lowercase "p" and its second
            // character is uppercase, otherwise column lookup. For example, "pTotal" goes by
            // alias, "Company" (has "p", but 'o' is lowercase) and "Phone" (no lowercase "p") go
            // by column.
            bool isNoteField = fieldName.IndexOf("p") > -1 ? char.IsUpper(fieldName[1]) : false;
            try
            {
                // Record types outside these five skip every case with fd still null;
                // getFieldDescriptors then returns null for them and the method throws
                // NullReferenceException.
                switch (rt)
                {
                    case RecordType.Company:
                        if (isNoteField)
                            fd = actfwk.Companies.GetCompanyFieldDescriptor(fieldName, FieldNameType.Alias);
                        else
                            fd = actfwk.Companies.GetCompanyFieldDescriptor(fieldName, FieldNameType.Column);
                        break;
                    case RecordType.Contact:
                        if (isNoteField)
                            fd = actfwk.Contacts.GetContactFieldDescriptor(fieldName, FieldNameType.Alias);
                        else
                            fd = actfwk.Contacts.GetContactFieldDescriptor(fieldName, FieldNameType.Column);
                        break;
                    case RecordType.Group:
                        if (isNoteField)
                            fd = actfwk.Groups.GetGroupFieldDescriptor(fieldName, FieldNameType.Alias);
                        else
                            fd = actfwk.Groups.GetGroupFieldDescriptor(fieldName, FieldNameType.Column);
                        break;
                    case RecordType.Opportunity:
                        // Opportunity and Product test the flag the other way round but map it to
                        // the same lookup kind as the branches above.
                        if (!isNoteField)
                            fd = actfwk.Opportunities.GetOpportunityFieldDescriptor(fieldName, FieldNameType.Column);
                        else
                            fd = actfwk.Opportunities.GetOpportunityFieldDescriptor(fieldName, FieldNameType.Alias);
                        break;
                    case RecordType.Product:
                        if (!isNoteField)
                            fd = actfwk.Products.OpportunityProductManager.GetCustomEntityFieldDescriptor(fieldName, FieldNameType.Column);
                        else
                            fd = actfwk.Products.OpportunityProductManager.GetCustomEntityFieldDescriptor(fieldName, FieldNameType.Alias);
                        break;
                }
            }
            catch (Exception)
            {
                // do nothing - the conditions below will handle the error
            }

            MutableEntityFieldDescriptor[] fds;
            // A hit from the direct lookup returns at once; only a miss loads the whole descriptor
            // list for the scan.
            if (fd == null)
            {
                fds = getFieldDescriptors(rt);
            }
            else
            {
                // don't search the mutable entity descriptor list because
                // it was already properly found by the code above
                return fd;
            }

            // Reached for record types that getFieldDescriptors has no case for.
            if (fds == null)
            {
                throw new NullReferenceException("Couldn't find any field descriptors");
            }

            // The first match in list order wins; null entries are skipped rather than compared.
            foreach (MutableEntityFieldDescriptor fd2 in fds)
            {
                if (fd2 == null)
                {
                    continue;
                }

                // make sure the fields file entry matches the searched for fieldName
                // exactly - otherwise it would allow MigrationStatus47 to return 
                // when searched for MigrationStatus
                if (fieldName.Equals(fd2.DisplayName, StringComparison.InvariantCultureIgnoreCase))
                {
                    fd = fd2;
                    break;
                }
            }

            if (fd == null)
            {
                throw new Exception(String.Format("Couldn't find field '{1}' on record type '{0}'.", recordType, fieldName));
            }
            return fd;
        }

        /// <summary>
        /// Uses recordType rather than an entity's type, which is why the name-only getters and
        /// setters below need an instance built for the matching record type.
        /// </summary>
        public MutableEntityFieldDescriptor getFieldDescriptor(string fieldName)
        {
            return getFieldDescriptor(recordType, fieldName);
        }

        /// <summary>
        /// The phone descriptor is looked up by TableName and ColumnName joined with no separator;
        /// for example, "CONTACT" and "BUSINESS_PHONE" give "CONTACTBUSINESS_PHONE".
        /// </summary>
        public PhoneNumberFieldDescriptor getPhoneNumberFieldDescriptor(MutableEntityFieldDescriptor fd)
        {
            return ac.actfwk.PhoneManager.GetPhoneNumberFieldDescriptor(string.Format("{0}{1}", fd.TableName, fd.ColumnName));
        }

        /// <summary>
        /// Collects the recordType fields whose VirtualTypeID equals the template's ID, in the
        /// order the framework lists them; a field that throws while being read is skipped instead
        /// of failing the whole call.
        /// </summary>
        public FieldDescriptor[] getAddressFields(AddressTemplate addressTemplate)
        {
            List<FieldDescriptor> list = new List<FieldDescriptor>();

            //list the context fields
            FieldDescriptorCollection fdc = ac.actfwk.Fields.GetFields(recordType);
            foreach (FieldDescriptor fd in fdc)
            {
                try
                {
                    bool bStreet = fd.ColumnName.EndsWith("Street");
                    if (fd.VirtualTypeID == addressTemplate.ID)
                        list.Add(fd);
                }
                catch
                {
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Same filter as the overload above, but for an explicit record type, so the result does
        /// not depend on recordType.
        /// </summary>
        public FieldDescriptor[] getAddressFields(RecordType entityType, AddressTemplate addressTemplate)
        {
            List<FieldDescriptor> list = new List<FieldDescriptor>();

            //list the context fields
            FieldDescriptorCollection fdc = ac.actfwk.Fields.GetFields(entityType);
            foreach (FieldDescriptor fd in fdc)
            {
                try
                {
                    bool bStreet = fd.ColumnName.EndsWith("Street");
                    if (fd.VirtualTypeID == addressTemplate.ID)
                        list.Add(fd);
                }
                catch
                {
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Loads the complete descriptor list for one of five record types and returns null for any
        /// other, which getFieldDescriptor turns into an exception.
        /// </summary>
        private Act.Framework.MutableEntities.MutableEntityFieldDescriptor[] getFieldDescriptors(RecordType type)
        {
            RecordType searchRecordType;
            MutableEntityFieldDescriptor[] field_descriptors;

            searchRecordType = type;

            switch (searchRecordType)
            {
                case RecordType.Contact:
                    field_descriptors = this.actfwk.Contacts.GetContactFieldDescriptors();
                    break;
                case RecordType.Company:
                    field_descriptors = this.actfwk.Companies.GetCompanyFieldDescriptors();
                    break;
                case RecordType.Group:
                    field_descriptors = this.actfwk.Groups.GetGroupFieldDescriptors();
                    break;
                case RecordType.Opportunity:
                    field_descriptors = this.actfwk.Opportunities.GetMutableEntityFieldDescriptors();
                    break;
                case RecordType.Product:
                    field_descriptors = this.actfwk.Products.OpportunityProductManager.GetCustomEntityFieldDescriptors();
                    break;
                default:
                    field_descriptors = null;
                    break;
            }
            return field_descriptors;
        }

        /// <summary>
        /// Filters descriptors by data type for recordType only; record types outside the five
        /// cases give null.
        /// </summary>
        public MutableEntityFieldDescriptor[] getFieldDescriptors(FieldDataType[] fieldDataTypes)
        {
            RecordType searchRecordType;
            MutableEntityFieldDescriptor[] field_descriptors;

            searchRecordType = recordType;

            switch (searchRecordType)
            {
                case RecordType.Contact:
                    field_descriptors = this.actfwk.Contacts.GetContactFieldDescriptors(fieldDataTypes);
                    break;
                case RecordType.Company:
                    field_descriptors = this.actfwk.Companies.GetCompanyFieldDescriptors(fieldDataTypes);
                    break;
                case RecordType.Group:
                    field_descriptors = this.actfwk.Groups.GetGroupFieldDescriptors(fieldDataTypes);
                    break;
                case RecordType.Opportunity:
                    field_descriptors = this.actfwk.Opportunities.GetOpportunityFieldDescriptors(fieldDataTypes);
                    break;
                case RecordType.Product:
                    field_descriptors = this.actfwk.Products.OpportunityProductManager.GetCustomEntityFieldDescriptors(fieldDataTypes);
                    break;
                default:
                    field_descriptors = null;
                    break;
            }

            return field_descriptors;

        }

        /// <summary>
        /// Primary descriptors for recordType, read through each manager viewed as a
        /// MutableEntityManager; record types outside the five cases return null.
        /// </summary>
        public MutableEntityFieldDescriptor[] GetPrimaryFieldDescriptors()
        {
            RecordType searchRecordType;
            MutableEntityFieldDescriptor[] mutableEntityFieldDescriptorArray;

            searchRecordType = recordType;

            switch (searchRecordType)
            {
                case RecordType.Contact:
                    mutableEntityFieldDescriptorArray = ((MutableEntityManager)this.actfwk.Contacts).GetPrimaryFieldDescriptors();
                    break;
                case RecordType.Company:
                    mutableEntityFieldDescriptorArray = ((MutableEntityManager)this.actfwk.Companies).GetPrimaryFieldDescriptors();
                    break;
                case RecordType.Group:
                    mutableEntityFieldDescriptorArray = ((MutableEntityManager)this.actfwk.Groups).GetPrimaryFieldDescriptors();
                    break;
                case RecordType.Opportunity:
                    mutableEntityFieldDescriptorArray = ((MutableEntityManager)this.actfwk.Opportunities).GetPrimaryFieldDescriptors();
                    break;
                case RecordType.Product:
                    mutableEntityFieldDescriptorArray = ((MutableEntityManager)this.actfwk.Products.OpportunityProductManager).GetPrimaryFieldDescriptors();
                    break;
                default:
                    mutableEntityFieldDescriptorArray = null;
                    break;
            }

            return mutableEntityFieldDescriptorArray;
        }

        /// <summary>
        /// Returns the first primary field, in framework order, whose column name begins with the
        /// given text ignoring case. For example, "Comp" matches whichever of "COMPANY" or
        /// "COMPANY_ID" comes first. Non-primary fields are never searched, and no match throws
        /// with the text and recordType in the message.
        /// </summary>
        public MutableEntityFieldDescriptor getFieldDescriptor_ColumnName_StartsWith(string columnName)
        {
            MutableEntityFieldDescriptor[] fdList;
            MutableEntityFieldDescriptor currentFD;
            MutableEntityFieldDescriptor targetFD = null;

            fdList = GetPrimaryFieldDescriptors();

            for (int i = 0; i < fdList.Length; i++)
            {
                currentFD = fdList[i];

                if (currentFD.ColumnName.StartsWith(columnName, StringComparison.InvariantCultureIgnoreCase))
                {
                    targetFD = currentFD;
                    break;
                }
            }

            if (targetFD == null)
            {
                throw new Exception(string.Format("Couldn't find field '{0}' for record type '{1}'.", columnName, recordType.ToString()));
            }

            return targetFD;
        }
        #endregion

        #region --- New ---
        /// <summary>
        /// Any exception, whether from an unknown name, a null name or an unsupported record type,
        /// becomes false; a successful lookup never yields null, so true means the name resolved
        /// against recordType.
        /// </summary>
        public bool FieldExists(string fieldName)
        {
            try
            {
                return getFieldDescriptor(fieldName) != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the raw value straight from the descriptor with no conversion; the typed getters
        /// below build on it.
        /// </summary>
        public object getField(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            return fd.GetValue(entity);
        }

        /// <summary>
        /// Unlike most name-based getters, this one resolves the name from the entity's own type,
        /// not from recordType.
        /// </summary>
        public object getField(MutableEntity entity, string fieldName)
        {
            MutableEntityFieldDescriptor fd = getFieldDescriptor(entity, fieldName);
            return fd.GetValue(entity);
        }

        /// <summary>
        /// Resolves the name from the entity's type before converting.
        /// </summary>
        public bool getField_Bool(MutableEntity entity, string fieldName)
        {
            return getField_Bool(entity, getFieldDescriptor(entity, fieldName));
        }

        /// <summary>
        /// Converts by runtime type: a bool is kept, a string goes through bool.TryParse and then
        /// TrueValues, an int or decimal is true when greater than zero, and null, DBNull or any
        /// other type is false. For example, "TRUE" is true via TryParse, "Yes" via the list, -1 is
        /// false and 0.5m is true. A missing entity or descriptor also gives false instead of
        /// throwing.
        /// </summary>
        public bool getField_Bool(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            bool bRet;

            if (fd != null && entity != null)
            {
                // get the raw value for the field
                object val = getField(entity, fd);

                if (val != DBNull.Value && val != null)
                {
                    if (val is bool)
                        bRet = (bool)val;
                    else if (val is string)
                    {
                        // attempt a parse, then fall back to the list of true values
                        bool bVal;
                        // bool.TryParse accepts "true" and "false" in any letter case with
                        // surrounding whitespace, so only other spellings fall through to the
                        // list.
                        bool tryParse = bool.TryParse(val.ToString(), out bVal);
                        if (tryParse)
                            bRet = bVal;
                        else
                            bRet = TrueValues.Contains((string)val);
                    }
                    else if (val is int)
                        bRet = (int)val > 0;
                    else if (val is decimal)
                    {
                        // kind of a hack - but assume that if there is a decimal value that isn't zero, then count it as true
                        bRet = (decimal)val > 0;
                    }
                    else    // all else fails, return false
                        bRet = false;
                }
                else
                {
                    bRet = false;
                }
            }
            else
            {
                bRet = false;
            }
            return bRet;
        }
        /// <summary>
        /// Maps the flag to caller-chosen text, such as a display pair of words for true and false.
        /// </summary>
        public string getField_Bool(MutableEntity entity, string fieldName, string trueValue, string falseValue)
        {
            return getField_Bool(entity, fieldName) ? trueValue : falseValue;
        }

        public string getField_Bool(MutableEntity entity, MutableEntityFieldDescriptor fd, string trueValue, string falseValue)
        {
            return getField_Bool(entity, fd) ? trueValue : falseValue;
        }

        /// <summary>
        /// Resolves by recordType; a missing value, a non-date value or an unparseable string all
        /// yield DateTime.MinValue, which serves as the "no date" marker for the nullable variant.
        /// </summary>
        public DateTime getField_DateTime(MutableEntity entity, string fieldName)
        {
            return getField_DateTime(entity, getFieldDescriptor(fieldName));
        }

        public DateTime getField_DateTime(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            DateTime dt = DateTime.MinValue;

            if (fd != null && entity != null)
            {
                object val = getField(entity, fd);
                if (val != DBNull.Value && val != null)
                {
                    if (val is DateTime)
                        dt = (DateTime)val;
                    else
                    {
                        // Strings are parsed with DateTime.TryParse under the current culture, so
                        // the same numeric text can read as different days in different locales; a
                        // failed parse leaves MinValue.
                        if (val.GetType() == typeof(string))
                        {
                            DateTime parsedDateTime;
                            bool tryParse = DateTime.TryParse(val.ToString(), out parsedDateTime);
                            if (tryParse)
                                dt = parsedDateTime;
                        }
                    }
                }
            }
            return dt;
        }

        public DateTime? getField_DateTimeN(MutableEntity entity, string fieldName)
        {
            return getField_DateTimeN(entity, getFieldDescriptor(fieldName));
        }

        /// <summary>
        /// Turns the MinValue marker into null, so a stored DateTime.MinValue cannot be told apart
        /// from an empty field.
        /// </summary>
        public DateTime? getField_DateTimeN(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            DateTime dt = getField_DateTime(entity, fd);
            if (dt == DateTime.MinValue)
                return null;
            else
                return dt;
        }

        /// <summary>
        /// Resolves by the entity's type; missing or unconvertible values read as 0m, so use
        /// getField_DecimalN when zero and empty must differ.
        /// </summary>
        public decimal getField_Decimal(MutableEntity entity, string fieldName)
        {
            return getField_Decimal(entity, getFieldDescriptor(entity, fieldName));
        }

        public decimal getField_Decimal(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            decimal result;
            decimal? value = getField_DecimalN(entity, fd);
            if (value.HasValue)
                result = value.Value;
            else
                result = 0m;

            return result;
        }

        public decimal? getField_DecimalN(MutableEntity entity, string fieldName)
        {
            MutableEntityFieldDescriptor fd = getFieldDescriptor(entity, fieldName);
            return getField_DecimalN(entity, fd);
        }

        /// <summary>
        /// Accepts decimal, int and text that decimal.TryParse reads under the current culture;
        /// DBNull, other numeric types such as double or long, and unparseable text all give null.
        /// </summary>
        public decimal? getField_DecimalN(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            if (fd != null && entity != null)
            {
                object val = fd.GetValue(entity);
                if (val != null)
                {
                    if (val is decimal)
                        return (decimal)val;
                    else if (val is int)
                        return (decimal)((int)val);
                    else if (val is string)
                    {
                        decimal parsedVal;
                        bool tryParse = decimal.TryParse((string)val, out parsedVal);
                        if (tryParse)
                            return parsedVal;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// The name "ID" in any letter case returns the entity's own ID; other names resolve
        /// against recordType.
        /// </summary>
        public Guid getField_Guid(MutableEntity entity, string fieldName, string stringFormat = null)
        {
            Guid result;

            if (fieldName.Equals("ID", StringComparison.CurrentCultureIgnoreCase))
            {
                result = entity.ID;
            }
            else
            {
                result = getField_Guid(entity, getFieldDescriptor(fieldName), stringFormat);
            }

            return result;
        }


        /// <summary>
        /// Reads the value as text through getField_StringN and parses it with the Guid
        /// constructor; null text, or text that is not a GUID (empty text included), gives
        /// Guid.Empty rather than an error.
        /// </summary>
        public Guid getField_Guid(MutableEntity entity, MutableEntityFieldDescriptor fd, string stringFormat = null)
        {
            string s;
            bool isGuidEmpty;
            Guid g;

            s = getField_StringN(entity, fd, stringFormat);
            isGuidEmpty = (s == null);
            if (!isGuidEmpty)
            {
                try
                {
                    g = new Guid(s);
                }
                catch
                {
                    g = Guid.Empty;
                }

            }
            else
            {
                g = Guid.Empty;
            }
            return g;
        }

        /// <summary>
        /// Resolves by recordType; null or unconvertible values read as 0.
        /// </summary>
        public int getField_Int(MutableEntity entity, string fieldName)
        {
            return getField_Int(entity, getFieldDescriptor(fieldName));
        }

        public int getField_Int(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            int result;
            int? value = getField_IntN(entity, fd);
            if (value.HasValue)
                result = value.Value;
            else
                result = 0;

            return result;
        }

        public int? getField_IntN(MutableEntity entity, string fieldName)
        {
            MutableEntityFieldDescriptor fd = getFieldDescriptor(fieldName);
            return getField_IntN(entity, fd);
        }

        /// <summary>
        /// Decimals go through Convert.ToInt32, which rounds to nearest with ties to even (2.5
        /// gives 2, 3.5 gives 4) and throws OverflowException outside the int range. Strings must
        /// be plain integers, so "12.0" gives null.
        /// </summary>
        public int? getField_IntN(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            if (fd != null && entity != null)
            {
                object val = fd.GetValue(entity);
                if (val != null)
                {
                    if (val is int)
                        return (int)val;
                    else if (val is decimal)
                        return Convert.ToInt32((decimal)val);
                    else if (val is string)
                    {
                        int parsedVal;
                        bool tryParse = int.TryParse((string)val, out parsedVal);
                        if (tryParse)
                            return parsedVal;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves by recordType.
        /// </summary>
        public PhoneNumber getField_Phone(MutableEntity entity, string fieldName)
        {
            return getField_Phone(entity, getFieldDescriptor(fieldName));
        }

        /// <summary>
        /// Reads through the phone descriptor paired with this field by
        /// getPhoneNumberFieldDescriptor, not through the field's own descriptor, and casts the
        /// value to PhoneNumber; a missing entity, descriptor or phone descriptor gives null.
        /// </summary>
        public PhoneNumber getField_Phone(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            PhoneNumber phNum;

            if (fd != null && entity != null)
            {
                PhoneNumberFieldDescriptor pfd = getPhoneNumberFieldDescriptor(fd);
                if (pfd != null)
                {
                    phNum = (PhoneNumber)pfd.GetValue(entity);
                }
                else
                    phNum = null;
            }
            else
                phNum = null;

            return phNum;
        }

        /// <summary>
        /// "ID" in any letter case returns the entity ID in the braced "B" format with hyphens;
        /// other names resolve by the entity's type.
        /// </summary>
        public string getField_String(MutableEntity entity, string fieldName, string stringFormat = null, string emptyValue = "")
        {
            string strResult;
            bool isGuid;

            isGuid = fieldName.Equals("ID", StringComparison.CurrentCultureIgnoreCase);
            if (isGuid == false)
            {
                strResult = getField_String(entity, getFieldDescriptor(entity, fieldName), stringFormat, emptyValue);
            }
            else
            {
                strResult = entity.ID.ToString("B");
            }
            return strResult;
        }

        /// <summary>
        /// Wraps getField_StringN and replaces null, empty or whitespace-only text with emptyValue,
        /// so with the default this never returns null and "   " also comes back as "".
        /// </summary>
        public string getField_String(MutableEntity entity, MutableEntityFieldDescriptor fd, string stringFormat = null, string emptyValue = "")
        {
            string strResult;
            string s;
            bool isPropertyEmpty;

            s = getField_StringN(entity, fd, stringFormat);
            isPropertyEmpty = string.IsNullOrWhiteSpace(s);
            if (isPropertyEmpty)
            {
                strResult = emptyValue;
            }
            else
            {
                strResult = s;
            }
            return strResult;
        }

        public string getField_StringN(MutableEntity entity, string fieldName, string stringFormat = null)
        {
            return getField_StringN(entity, getFieldDescriptor(fieldName), stringFormat);
        }

        /// <summary>
        /// Strings pass through, DateTime and decimal follow the rules below, and anything else
        /// uses ToString(); a null entity, descriptor or value gives null. stringFormat only
        /// affects dates and non-currency decimals.
        /// </summary>
        public string getField_StringN(MutableEntity entity, MutableEntityFieldDescriptor fd, string stringFormat = null)
        {
            // takes a MutableEntityFieldDescriptor (i.e. a Company, Opportunity, or contact property) and formats it into a string
            // handles determining the fields type, and formatting accordingly
            string strResult;
            object obj;
            bool hasFormatSpecifier;

            hasFormatSpecifier = !string.IsNullOrWhiteSpace(stringFormat);

            if (fd != null && entity != null)
            {
                obj = getField(entity, fd);

                if (obj == null)
                {
                    // very important to set the value to null when it is null so null text will not be displayed
                    strResult = null;
                }
                else if (obj is string)
                {
                    strResult = (string)obj;
                }
                else if (obj is DateTime)
                {
                    DateTime result;

                    result = (DateTime)obj;
                    // The order matters: MinValue becomes empty text first, then an explicit
                    // format wins, and only then does the field's declared type choose full
                    // date-time, short time or short date. For example, a Time field read with
                    // "HH:mm" uses that format, not ToShortTimeString.
                    if (result == DateTime.MinValue)
                        strResult = string.Empty;
                    else if (hasFormatSpecifier)
                        strResult = result.ToString(stringFormat);
                    else if (fd.ACTFieldType == FieldDataType.DateTime)
                        strResult = result.ToString();
                    else if (fd.ACTFieldType == FieldDataType.Time)
                        strResult = result.ToShortTimeString();
                    else
                        strResult = result.ToShortDateString();
                }
                else if (obj is decimal)
                {
                    decimal result;

                    result = (decimal)obj;
                    // Currency fields always use the current culture's "C" format and ignore
                    // stringFormat; for example, 1234.5 gives "$1,234.50" under en-US. Other
                    // decimals use stringFormat if given, else plain ToString.
                    if (fd.ACTFieldType == FieldDataType.Currency)
                        strResult = result.ToString("C");
                    else if (hasFormatSpecifier)
                        strResult = result.ToString(stringFormat);
                    else
                        strResult = obj.ToString();
                }
                else
                {
                    // Covers bool, int, DBNull and every other type; DBNull.ToString() returns an
                    // empty string.
                    strResult = obj.ToString();
                }
            }
            else
            {
                // very important to set the value to null when it is null so null text will not be displayed
                strResult = null;
            }

            return strResult;
        }

        public string getField_StringHTML(MutableEntity entity, string fieldName, string stringFormat = null)
        {
            return getField_StringHTML(entity, getFieldDescriptor(fieldName), stringFormat);
        }

        /// <summary>
        /// Builds on getField_StringN and turns line breaks into "&lt;br /&gt;", first
        /// Environment.NewLine and then any remaining "\n". For example, where NewLine is "\r\n",
        /// "a\r\nb\nc" gives "a&lt;br /&gt;b&lt;br /&gt;c". Only line breaks are changed, a lone
        /// "\r" stays, and null stays null.
        /// </summary>
        public string getField_StringHTML(MutableEntity entity, MutableEntityFieldDescriptor fd, string stringFormat = null)
        { // eg line break and double quote, etc.
          // convert carriage-return-Linefeed and line feed to HTML break
            string strResult = getField_StringN(entity, fd, stringFormat);
            bool bDataExists = !string.IsNullOrEmpty(strResult);
            if (bDataExists)
            {
                if (strResult.Contains(Environment.NewLine))
                {
                    do
                    {
                        strResult = strResult.Replace(Environment.NewLine, "<br />");
                    }
                    while (strResult.Contains(Environment.NewLine));
                }
                if (strResult.Contains("\n"))
                {
                    do
                    {
                        strResult = strResult.Replace("\n", "<br />");
                    }
                    while (strResult.Contains("\n"));
                }
            }
            return strResult;
        }

        public string getField_String(MutableEntity entity, string fieldName, bool returnListDescription)
        {
            return getField_String(entity, getFieldDescriptor(fieldName), returnListDescription);
        }

        /// <summary>
        /// With returnListDescription true and a non-blank value, looks up the field's picklist and
        /// returns the matching item's Description when that description is non-blank; in every
        /// other case the formatted value itself is returned. For example, a value "NY" whose item
        /// has description "New York" gives "New York".
        /// </summary>
        public string getField_String(MutableEntity entity, MutableEntityFieldDescriptor fd, bool returnListDescription)
        {
            string strEntityValue;
            string strResult;
            PickList pickList;
            bool bPickListExists;

            strEntityValue = getField_String(entity, fd);

            // The single & evaluates both operands; neither has side effects, so the result is the
            // same as with &&.
            if (!string.IsNullOrWhiteSpace(strEntityValue) & returnListDescription)
            {
                pickList = actfwk.PickLists.GetPickList(fd);
                bPickListExists = pickList != null;
                if (bPickListExists)
                {
                    PickListItem pickListItem;

                    pickListItem = pickList.Items.FindByStringValue(strEntityValue, true);

                    if (pickListItem != null)
                    {
                        if (!string.IsNullOrWhiteSpace(pickListItem.Description) && returnListDescription == true)
                        {
                            strResult = pickListItem.Description;
                        }
                        else
                        {
                            strResult = strEntityValue;
                        }
                    }
                    else
                    {
                        strResult = strEntityValue;
                    }
                }
                else
                {
                    strResult = strEntityValue;
                }
            }
            else
            {
                strResult = strEntityValue;
            }

            return strResult;
        }

        /// <summary>
        /// Gets the value of the field - always converted to uppercase
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public string getField_String_ToUpper(MutableEntity entity, string fieldName)
        {
            // Resolves by recordType; blank values come back as empty text, never null.
            return getField_String_ToUpper(entity, getFieldDescriptor(fieldName));
        }

        /// <summary>
        /// Gets the value of the field - always converted to uppercase
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fd"></param>
        /// <returns></returns>
        public string getField_String_ToUpper(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            string strEntityValue, strResult;
            bool bDataExists;

            strEntityValue = getField_String(entity, fd);
            bDataExists = !string.IsNullOrEmpty(strEntityValue);
            if (bDataExists)
            {
                // string.ToUpper() uses the current culture, so results can differ by locale; in a
                // Turkish culture, for instance, "i" becomes a dotted capital I.
                strResult = strEntityValue.ToUpper();
            }
            else
            {
                strResult = string.Empty;
            }
            return strResult;
        }

        /// <summary>
        /// Gets the value of the field - always converted to lowercase
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public string getField_String_ToLower(MutableEntity entity, string fieldName)
        {
            // Resolves by recordType; blank values are handled the same way as in the upper-case
            // version.
            return getField_String_ToLower(entity, getFieldDescriptor(fieldName));
        }

        /// <summary>
        /// Gets the value of the field - always converted to lowercase
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fd"></param>
        /// <returns></returns>
        public string getField_String_ToLower(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            string strEntityValue, strResult;
            bool bDataExists;

            strEntityValue = getField_String(entity, fd);
            bDataExists = !string.IsNullOrEmpty(strEntityValue);
            if (bDataExists)
            {
                // string.ToLower() uses the current culture, like the upper-case version.
                strResult = strEntityValue.ToLower();
            }
            else
            {
                strResult = string.Empty;
            }
            return strResult;
        }

        /// <summary>
        /// Gets the value of the field - always converted to initial caps
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public string getField_String_ToInitialCaps(MutableEntity entity, string fieldName)
        {
            // Resolves by recordType.
            return getField_String_ToInitialCaps(entity, getFieldDescriptor(fieldName));
        }

        /// <summary>
        /// Gets the value of the field - always converted to initial caps
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fd"></param>
        /// <returns></returns>
        public string getField_String_ToInitialCaps(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            string strEntityValue, strResult;
            bool bDataExists;

            strEntityValue = getField_String(entity, fd);
            bDataExists = !string.IsNullOrEmpty(strEntityValue);
            if (bDataExists)
            {
                // Casing is delegated to ActLibrary.ToInitialCaps; blank text never reaches it.
                strResult = ActLibrary.ToInitialCaps(strEntityValue);
            }
            else
            {
                strResult = string.Empty;
            }
            return strResult;
        }

        /// <summary>
        /// Gets the value of a multiselect field - will return an empty list if no value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public List<string> getField_MultiSelect(MutableEntity entity, string fieldName)
        {
            // Resolves by recordType.
            return getField_MultiSelect(entity, getFieldDescriptor(fieldName));
        }

        /// <summary>
        /// Gets the value of a multiselect field - will return an empty list if no value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fd"></param>
        /// <returns></returns>
        public List<string> getField_MultiSelect(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            List<string> selections;
            string result;

            result = getField_String(entity, fd);
            if (!string.IsNullOrWhiteSpace(result))
            {
                // Splits on ";", drops empty pieces and trims each piece; whitespace-only pieces
                // survive the split and become empty strings. For example, "A; B;;C " gives A, B,
                // C, but "A; ;B" gives A, an empty string, and B.
                selections = new List<string>(result.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                if (selections.Count > 0)
                {
                    for (int i = 0; i < selections.Count; i++)
                    {
                        selections[i] = selections[i].Trim();
                    }
                }
            }
            else
            {
                selections = new List<string>();
            }

            return selections;
        }

        /// <summary>
        /// Joins the street lines, city, state, zip and optionally the country from fields named
        /// prefix + "_" + suffix, or just the suffix when the prefix is blank, each resolved by the
        /// entity's type. Every part sits in its own try, so a missing field is skipped silently.
        /// countryName receives the country text, or "" if that lookup fails, even when
        /// includeCountry is false.
        /// </summary>
        public string GetSingleLineAddress(MutableEntity entity, string addressFieldPrefix, out string countryName, bool includeCountry = false, char lineSeparator = ',', bool includeBlankValues = false)
        {
            StringBuilder address;
            string result;

            address = new StringBuilder();

            // A prefix of "Business" gives field names such as "Business_Street" and
            // "Business_City".
            if (!string.IsNullOrWhiteSpace(addressFieldPrefix))
                addressFieldPrefix += "_";

            //Generate the prefix + address + suite
            try
            {
                string streetFieldName;
                string address1;
                bool append;

                streetFieldName = addressFieldPrefix + "Street";
                address1 = getField_String(entity, streetFieldName);
                // The non-short-circuit | just ORs the two flags; with includeBlankValues true, an
                // empty street still adds an empty slot and a separator.
                append = !string.IsNullOrWhiteSpace(address1) | includeBlankValues;
                if (append == true)
                {
                    address.Append(address1);
                    address.Append(lineSeparator);
                }
            }
            catch { }
            try
            {
                string address2 = getField_String(entity, addressFieldPrefix + "Street2");
                bool append = !string.IsNullOrWhiteSpace(address2) | includeBlankValues;
                if (append)
                {
                    address.Append(address2);
                    address.Append(lineSeparator);
                }
            }
            catch { }
            try
            {
                string address3 = getField_String(entity, addressFieldPrefix + "Street3");
                bool append = !string.IsNullOrWhiteSpace(address3) | includeBlankValues;
                if (append)
                {
                    address.Append(address3);
                    address.Append(lineSeparator);
                }
            }
            catch { }
            //Generate the Location = City + State + Zip
            try
            {
                // City falls back to Locale1 both when City is empty and when looking City up
                // throws; if the fallback in the catch also throws, the outer catch drops the city
                // part.
                string city = null;

                try
                {
                    city = getField_String(entity, addressFieldPrefix + "City");
                    if (string.IsNullOrEmpty(city))
                    {
                        try
                        {
                            city = getField_String(entity, addressFieldPrefix + "Locale1");
                        }
                        catch { }
                    }
                }
                catch
                {
                    city = getField_String(entity, addressFieldPrefix + "Locale1");
                }
                if (!string.IsNullOrWhiteSpace(city) | includeBlankValues)
                {
                    address.Append(city);
                    address.Append(lineSeparator);
                }
            }
            catch { }
            try
            {
                string state = getField_String(entity, addressFieldPrefix + "Locale2");
                if (!string.IsNullOrWhiteSpace(state) | includeBlankValues)
                {
                    address.Append(state);
                    address.Append(lineSeparator);
                }
            }
            catch { }
            try
            {
                string zipCode = getField_String(entity, addressFieldPrefix + "Zipcode");
                if (!string.IsNullOrWhiteSpace(zipCode) | includeBlankValues)
                {
                    address.Append(zipCode);
                    address.Append(lineSeparator);
                }
            }
            catch { }
            countryName = "";
            try
            {
                countryName = getField_String(entity, addressFieldPrefix + "Country");
                // Country is appended only when includeCountry is true, and then only if it is
                // non-blank or blanks are kept.
                if ((!string.IsNullOrWhiteSpace(countryName) | includeBlankValues) & includeCountry)
                {
                    address.Append(countryName);
                    address.Append(lineSeparator);
                }
            }
            catch { }

            // No space follows the separator. For example, parts "1 Main", "Springfield", "IL" and
            // "62701" give "1 Main,Springfield,IL,62701" after trimming; with blanks kept and
            // empty Street2 and Street3, the result is "1 Main,,,Springfield,IL,62701," with its
            // trailing separator.
            if (includeBlankValues == false)
                // Need to remove ALL trailing line characters
                result = address.ToString().TrimEnd(new char[] { lineSeparator });
            else
                result = address.ToString();
            return result;
        }

        /// <summary>
        /// Looks the user up by logon; an unknown logon leaves the record manager unchanged without
        /// any error.
        /// </summary>
        public void setRecordManager(MutableEntity entity, string userLogon)
        {
            bool canContinue = true;
            User user = actfwk.Users.GetUser(userLogon);
            if (user == null)
                canContinue = false;
            if (canContinue)
            {
                entity.SetRecordManager(user);
            }
        }


        #region --- Set Fields ---
        /// <summary>
        /// Special names are handled before any descriptor lookup, with exact, case-sensitive
        /// comparison. "Stage" and "Status" on an Opportunity are assigned only when the value has
        /// the matching type and are otherwise ignored. "RecordManagerID" with a non-empty value is
        /// treated as a user logon. All other names, including "RecordManagerID" with a null or
        /// empty value, resolve by the entity's type and go to the descriptor-based setField.
        /// </summary>
        public void setField(MutableEntity entity, string fieldName, object value, string formatString = null)
        {
            if (entity is Act.Framework.Opportunities.Opportunity && fieldName == "Stage")
            {
                if (value is Stage)
                {
                    Opportunity opp = (Opportunity)entity;
                    opp.Stage = (Stage)value;
                }
            }
            else if (entity is Opportunity && fieldName == "Status")
            {
                Opportunity opp = (Opportunity)entity;
                if (value is OpportunityStatus ost)
                    opp.Status = ost;
            }
            else if (fieldName == "RecordManagerID" && value != null && !string.IsNullOrEmpty(value.ToString()))
                setRecordManager(entity, value.ToString());
            else
                setField(entity, getFieldDescriptor(entity, fieldName), value, formatString);
        }

        /// <summary>
        /// A null value, or one whose ToString() is empty or whitespace, is skipped and returns
        /// false; otherwise the field is written only if it differs. The name resolves by
        /// recordType, not by the entity.
        /// </summary>
        public bool setField_IfValueNotBlank(MutableEntity entity, string fieldName, object value, string formatString = null)
        {
            bool bHasValue;
            bool notBlank;
            bool bChanged;

            bHasValue = value != null;
            if (bHasValue == true)
            {
                notBlank = !string.IsNullOrWhiteSpace(value.ToString());
            }
            else
            {
                notBlank = false;
            }
            if (notBlank == true)
            {
                bChanged = setField_IfDifferent(entity, getFieldDescriptor(fieldName), value, formatString);
            }
            else
            {
                bChanged = false;
            }
            return bChanged;
        }

        /// <summary>
        /// Same rules as the name-based overload, but with a descriptor; no format string is passed
        /// on.
        /// </summary>
        public bool setField_IfValueNotBlank(MutableEntity entity, MutableEntityFieldDescriptor fd, object value)
        {
            bool bHasValue;
            bool notBlank;
            bool bChanged;

            bHasValue = value != null;
            if (bHasValue == true)
            {
                notBlank = !string.IsNullOrWhiteSpace(value.ToString());
            }
            else
            {
                notBlank = false;
            }
            if (notBlank == true)
            {
                bChanged = setField_IfDifferent(entity, fd, value);
            }
            else
            {
                bChanged = false;
            }
            return bChanged;
        }

        /// <summary>
        /// Sets a field if a field is empty
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <param name="formatString"></param>
        public void setField_IfFieldBlank(MutableEntity entity, string fieldName, object value, string formatString = null)
        {
            // Resolves by the entity's type; the written-or-not result is discarded.
            setField_IfFieldBlank(entity, getFieldDescriptor(entity, fieldName), value, formatString);
        }

        /// <summary>
        /// Sets a field if a field is empty
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fd"></param>
        /// <param name="value"></param>
        /// <param name="formatString"></param>
        public bool setField_IfFieldBlank(MutableEntity entity, MutableEntityFieldDescriptor fd, object value, string formatString = null)
        {
            string field;
            bool isEmpty;

            // Blankness is judged on the formatted text, and getField_String maps whitespace-only
            // values to "", so a field holding only spaces is overwritten as well; returns true
            // when it writes.
            field = getField_String(entity, fd);
            isEmpty = string.IsNullOrEmpty(field);
            if (isEmpty)
            {
                setField(entity, fd, value, formatString);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets a field if the new value is different
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fieldname"></param>
        /// <param name="value"></param>
        /// <param name="notBlank">Only changes data if there is new data.  If false, then it will set to empty as well</param>
        /// <param name="formatString"></param>
        /// <param name="addFieldChangeHistory"></param>
        public bool setField_IfDifferent(MutableEntity entity, string fieldname, object value, bool notBlank = true, string formatString = null, bool addFieldChangeHistory = false)
        {
            bool result;
            // With notBlank true, a null or whitespace value returns false and nothing changes;
            // with notBlank false, such values compare as "" and can clear a filled field. The
            // name resolves by recordType, and getFieldDescriptor throws for unknown names.
            if (notBlank && (value == null || string.IsNullOrWhiteSpace(value.ToString())))
            {
                result = false;
            }
            else
            {
                MutableEntityFieldDescriptor fd = getFieldDescriptor(fieldname);
                if (fd != null)
                {
                    result = setField_IfDifferent(entity, fd, value, formatString, addFieldChangeHistory);
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Sets a field if the new value is different (added 2014.11.20)
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fd"></param>
        /// <param name="value"></param>
        /// <param name="formatString"></param>
        /// <param name="addFieldChangeHistory">Adds the change to the contact's history</param>
        public bool setField_IfDifferent(MutableEntity entity, MutableEntityFieldDescriptor fd, object value, string formatString = null, bool addFieldChangeHistory = false)
        {
            // Compares the formatted current text with value.ToString() ignoring case, so "abc"
            // over "ABC" counts as unchanged, while formatting can make equal values look
            // different. For example, a currency field shown as "$5.00" against a new value 5m
            // ("5") is written again. A null new value compares as "".
            string currentValue = getField_String(entity, fd);
            string newValue = value != null ? value.ToString() : "";
            bool isDifferent = !newValue.Equals(currentValue, StringComparison.InvariantCultureIgnoreCase);
            if (isDifferent)
            {
                // The change is logged as text before the write.
                Logging.WriteLine(fd.DisplayName + " changed from " + currentValue + " to " + newValue, null, true, false, false, null);
                setField(entity, fd, value, formatString);
                if (addFieldChangeHistory)
                {
                    // field history is only added for contacts
                    if (entity is Contact)
                    {
                        // Creates a history record whose type is looked up by the name "Field",
                        // with the current time for both times, the text "field change", and a
                        // detail line naming the field with its old and new text.
                        actfwk.Histories.CreateHistory((Contact)entity, Guid.Empty, actfwk.Histories.GetHistoryType("Field"), false, DateTime.Now, DateTime.Now, "field change", fd.DisplayName + " changed from " + currentValue + " to " + newValue);
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Returns whether the field's pick list is limited to its items
        /// </summary>
        /// <param name="FD"></param>
        public bool isLimitList(MutableEntityFieldDescriptor FD)
        {
            Act.Framework.PickLists.IPickListControlSupport pm;
            Act.Framework.PickLists.PickListFieldBindingInfo pfbi;

            // Reads the limit-to-list flag from the picklist binding that the framework reports
            // for this descriptor.
            pm = actfwk.PickLists;
            pfbi = pm.GetPickListBindingInfo(FD);

            return pfbi.IsLimitToList;
        }
        #endregion

        #region --- Building Fields ---
        /// <summary>
        /// Builds an unsaved descriptor on recordType, mapping allowBlank to AllowEmpty,
        /// isPrimaryField to IsPrimary and generateHistory to IsTracked; the callers save it
        /// through actfwk.Fields.Save.
        /// </summary>
        private FieldDescriptor newFieldDescriptor(string fieldName, string fieldAlias, FieldDataType fieldType, bool allowBlank, bool isPrimaryField, bool generateHistory)
        {
            FieldDescriptor fd;

            fd = new FieldDescriptor(fieldName, fieldAlias, recordType, fieldType);
            fd.AllowEmpty = allowBlank;
            fd.IsPrimary = isPrimaryField;
            fd.IsTracked = generateHistory;

            return fd;
        }

        // adds a field to the database with FieldName and FieldAlias set to the same value
        private void addField(string fieldName, string fieldAlias, FieldDataType fieldType, bool allowBlank, bool isPrimaryField, bool generateHistory)
        {
            FieldDescriptor field_descriptor;

            // Creates and saves the descriptor at once with only the base flags, so no length,
            // default value or picklist is attached.
            field_descriptor = newFieldDescriptor(fieldName, fieldAlias, fieldType, allowBlank, isPrimaryField, generateHistory);
            actfwk.Fields.Save(field_descriptor);
        }

        /// <summary>
        /// Returns null for a null or empty name, or when the library returns no picklist.
        /// Otherwise it wraps the picklist from ac.PickLists.getPickList in an attribute that
        /// addField_Character accepts as dropdownList.
        /// </summary>
        public PickListAttribute newPickListAttribute(string pickListName, string pickListDescription, System.Collections.Generic.List<PickListItem> pickListItems)
        {
            PickListAttribute pickListInfo = null;
            if (pickListName != null)
            {
                if (pickListName != "")
                {
                    //Create the PickList Control
                    //      create / update an existing picklist
                    PickList control = ac.PickLists.getPickList(pickListName, true, pickListDescription, pickListItems, PickListType.PickList);

                    //Create the Field
                    if (control != null)
                        pickListInfo = new PickListAttribute(control, false, false, true, false);
                }
            }
            return pickListInfo;
        }

        /// <summary>
        /// The alias always equals the name. Length, default value, mask and picklist are attached
        /// only for the text types Character, InitialCaps, Lowercase and Uppercase; any other
        /// fieldType is saved with the base flags alone, and fieldLength is then ignored.
        /// </summary>
        public void addField_Character(string fieldName, int fieldLength, FieldDataType fieldType = FieldDataType.Character, bool allowBlank = true, bool isPrimaryField = false, bool generateHistory = false, string defaultValue = null, string fieldMask = null, PickListAttribute dropdownList = null)
        {
            string fieldAlias;
            FieldDescriptor field_descriptor;
            FieldDataType fd;

            fieldAlias = fieldName;
            field_descriptor = newFieldDescriptor(fieldName, fieldAlias, fieldType, allowBlank, isPrimaryField, generateHistory);
            fd = fieldType;

            switch (fd)
            {
                case FieldDataType.Character:
                case FieldDataType.InitialCaps:
                case FieldDataType.Lowercase:
                case FieldDataType.Uppercase:
                    field_descriptor.Attributes[FieldProperty.Length] = new LengthAttribute(fieldLength);
                    field_descriptor.Attributes[FieldProperty.DefaultValue] = new DefaultValueAttribute(defaultValue);
                    field_descriptor.Attributes[FieldProperty.Mask] = new MaskAttribute(fieldMask);
                    // The picklist is optional; without one, the field has no dropdown.
                    if (dropdownList != null)
                        field_descriptor.Attributes[FieldProperty.PickListID] = (FieldDescriptorAttribute)dropdownList;
                    break;
            }
            actfwk.Fields.Save(field_descriptor);
        }

        public void addField_Currency(string fieldName, bool allowBlank = true, bool isPrimaryField = false, bool generateHistory = false, decimal defaultValue = 0m)
        {
            FieldDataType fdt = FieldDataType.Currency;

            // The allowBlank, isPrimaryField and generateHistory arguments are passed on here.
            // The FieldDataType is Currency, so the Decimal case below does not apply and the
            // precision is not set; the Currency case sets the default value.
            addField_Decimal(fieldName, fieldName, fdt, allowBlank, isPrimaryField, generateHistory, defaultValue, 16, 2, null);
        }

        /// <summary>
        /// The Date, DateTime and Time helpers save a plain descriptor with only the base flags,
        /// and name and alias are the same.
        /// </summary>
        public void addField_Date(string fieldname, bool allowBlank = true, bool isPrimaryField = false, bool generateHistory = false)
        {
            addField(fieldname, fieldname, FieldDataType.Date, allowBlank, isPrimaryField, generateHistory);
        }

        public void addField_DateTime(string fieldName, bool allowBlank = true, bool isPrimaryField = false, bool generateHistory = false)
        {
            addField(fieldName, fieldName, FieldDataType.DateTime, allowBlank, isPrimaryField, generateHistory);
        }

        public void addField_Time(string fieldName, bool allowBlank = true, bool isPrimaryField = false, bool generateHistory = false)
        {
            addField(fieldName, fieldName, FieldDataType.Time, allowBlank, isPrimaryField, generateHistory);
        }

        /// <summary>
        /// Decimal field with 16 digits left and 9 right of the point by default; blank allowed,
        /// not primary, not tracked, default 0, and no picklist.
        /// </summary>
        public void addField_Decimal(string fieldName, int leftPrecision = 16, int rightPrecision = 9)
        {
            addField_Decimal(fieldName, fieldName, FieldDataType.Decimal, true, false, false, 0m, leftPrecision, rightPrecision, null);
        }

        private void addField_Decimal(string fieldName, string fieldAlias, FieldDataType fieldType, bool allowBlank, bool isPrimaryField, bool generateHistory, decimal defaultValue, int leftPrecision, int rightPrecision, PickListAttribute dropdownList)
        {
            FieldDescriptor field_descriptor;
            FieldDataType fd;

            field_descriptor = newFieldDescriptor(fieldName, fieldAlias, fieldType, allowBlank, isPrimaryField, generateHistory);
            fd = fieldType;
            // Only Decimal gets precision and picklist, Currency gets only its default value, and
            // any other type is saved with the base flags alone, so the numeric arguments have no
            // effect for it.
            switch (fd)
            {
                case FieldDataType.Decimal:
                    field_descriptor.Attributes[FieldProperty.DecimalPrecision] = new DecimalPrecisionAttribute(leftPrecision, rightPrecision);
                    field_descriptor.Attributes[FieldProperty.DefaultValue] = new DefaultValueAttribute(defaultValue);
                    if (dropdownList != null)
                        field_descriptor.Attributes[FieldProperty.PickListID] = dropdownList;
                    break;
                case FieldDataType.Currency:
                    field_descriptor.Attributes[FieldProperty.DefaultValue] = new DefaultValueAttribute(defaultValue);
                    break;
            }
            actfwk.Fields.Save(field_descriptor);
        }

        /// <summary>
        /// Yes/No field whose stored default is defaultValue, false unless given.
        /// </summary>
        public void addField_YesNo(string fieldName, bool allowBlank = true, bool isPrimaryField = false, bool generateHistory = false, bool defaultValue = false)
        {
            addField_YesNo(fieldName, fieldName, allowBlank, isPrimaryField, generateHistory, defaultValue);
        }
        private void addField_YesNo(string fieldName, string fieldAlias, bool allowBlank = true, bool isPrimaryField = false, bool generateHistory = false, bool defaultValue = false)
        {
            FieldDescriptor field_descriptor;

            field_descriptor = newFieldDescriptor(fieldName, fieldAlias, FieldDataType.YesNo, allowBlank, isPrimaryField, generateHistory);
            field_descriptor.Attributes[FieldProperty.DefaultValue] = new DefaultValueAttribute(defaultValue);
            actfwk.Fields.Save(field_descriptor);
        }


        /// <summary>
        /// Matches by the team's Name.
        /// </summary>
        public Accessor getAccessor_ForTeam(Team t)
        {
            return getAccessor_ForTeam(t.Name);
        }

        /// <summary>
        /// Scans the contact accessors for the first whose AccessorType text, ":" and Name equal
        /// "team:" + teamName exactly, so the enum text must read "team" and the name must match
        /// case-sensitively. An empty or null name, or no match, gives Accessor.Empty.
        /// </summary>
        public Accessor getAccessor_ForTeam(string teamName)
        {
            bool canContinue = !string.IsNullOrEmpty(teamName);
            Accessor team = Accessor.Empty;
            if (canContinue)
            {
                Accessor[] accessors =ac.actfwk.Contacts.GetAccessors();
                string teamCriteria = "team:" + teamName;
                for (int i = 0; i < accessors.Length; i++)
                {
                    Accessor a = accessors[i];
                    string source = a.AccessorType.ToString() + ":" + a.Name;
                    bool IsTeam = source == teamCriteria;
                    if (IsTeam)
                    {
                        team = accessors[i];
                        break;
                    }

                }
            }
            return team;
        }

        /// <summary>
        /// Matches by the user's DisplayName, not the logon.
        /// </summary>
        public Accessor getAccessor_ForUser(Act.Framework.Users.User u)
        {
            return getAccessor_ForUser(u.DisplayName);
        }

        /// <summary>
        /// Same case-sensitive "type:name" match, with "user:"; there is no empty-name guard, and
        /// no match gives Accessor.Empty.
        /// </summary>
        public Accessor getAccessor_ForUser(string userName)
        {
            Accessor user = Accessor.Empty;
            Accessor[] accessors = actfwk.Contacts.GetAccessors(); 
            string userCriteria = "user:" + userName;
            for (int i = 0; i < accessors.Length; i++)
            {
                Accessor a = accessors[i];
                string importUserName = a.AccessorType.ToString() + ":" + a.Name;
                if (importUserName == userCriteria)
                {
                    user = accessors[i];
                    break;
                }
            }

            return user;
        }

        /// <summary>
        /// Resolves by recordType.
        /// </summary>
        public Accessor getAccessor_ForUser_FromField(MutableEntity entity, string fieldName)
        {
            return getAccessorForUser_FromField(entity, getFieldDescriptor(fieldName));
        }

        /// <summary>
        /// Reads the field as text, looks the user up through ac.Users.getUser, then matches an
        /// accessor by that user's DisplayName. A null descriptor, blank text, a null user or any
        /// exception from the user lookup all give Accessor.Empty.
        /// </summary>
        public Accessor getAccessorForUser_FromField(MutableEntity entity, MutableEntityFieldDescriptor fd)
        {
            string userName;
            User user;
            bool canContinue;
            bool notEmpty;

            canContinue = fd != null;
            if (canContinue)
            {
                // GET USER'S EMAIL ADDRESS FIELD VALUE
                userName = getField_String(entity, fd);
                // getField_String never returns null with its default emptyValue, so comparing
                // with string.Empty catches blank fields.
                notEmpty = userName != string.Empty;
                if (notEmpty)
                {
                    try
                    {
                        user = ac.Users.getUser(userName, null, true);
                        if (user != null)
                        {
                            return getAccessor_ForUser(user);
                        }
                    }
                    catch { }
                }
            }
            return Accessor.Empty;
        }

        /// <summary>
        /// Verify all of the primary fields have a value.
        /// </summary>
        /// <param name="entity">The entity to check.</param>
        /// <param name="emptyFields">A list containing a list display names of all fields that don't contain a value.
        /// This parameter will not be null even if the method returns true.</param>
        /// <returns>true if all fields contain a value, otherwise false.</returns>
        public bool check_AllPrimaryFieldsHaveValues(MutableEntity entity, out System.Collections.Generic.List<string> emptyFields)
        {
            // Only a null raw value counts as empty, so an empty string or a zero number counts as
            // filled; the fields checked are recordType's primary fields, whatever the entity's
            // own type.
            emptyFields = new System.Collections.Generic.List<string>();
            MutableEntityFieldDescriptor[] primaryFD;
            foreach (MutableEntityFieldDescriptor fd in primaryFD = GetPrimaryFieldDescriptors())
            {
                object objVal = getField(entity, fd);
                if (objVal == null)
                {
                    emptyFields.Add(fd.DisplayName);
                }
            }
            return emptyFields.Count == 0;
        }

        /// <summary>
        /// Re-fetches the same records as contacts by ID, collected in list order, passing null as
        /// the first argument; an empty list requests an empty ID array.
        /// </summary>
        public ContactList ConvertToContactList(MutableEntityList meList)
        {
            System.Collections.Generic.List<Guid> guidList;
            Guid[] guidArray;
            ContactList contactList;

            guidList = new System.Collections.Generic.List<Guid>();
            foreach (MutableEntity me in meList)
            {
                guidList.Add(me.ID);
            }

            guidArray = guidList.ToArray();
            contactList = actfwk.Contacts.GetContactsByID(null, guidArray);
            return contactList;

        }

        /// <summary>
        /// Same ID re-fetch as for contacts, returning companies.
        /// </summary>
        public CompanyList ConvertToCompanyList(MutableEntityList meList)
        {
            System.Collections.Generic.List<Guid> guidList;
            Guid[] guidArray;
            CompanyList companyList;

            guidList = new System.Collections.Generic.List<Guid>();
            foreach(MutableEntity me in meList)
            {
                guidList.Add(me.ID);
            }

            guidArray = guidList.ToArray();
            companyList = actfwk.Companies.GetCompaniesByID(null, guidArray);
            return companyList;
        }

        /// <summary>
        /// Same ID re-fetch as for contacts, returning groups.
        /// </summary>
        public GroupList ConvertToGroupList(MutableEntityList meList)
        {
            System.Collections.Generic.List<Guid> guidList;
            Guid[] guidArray;
            GroupList groupList;

            guidList = new List<Guid>();
            foreach (MutableEntity me in meList)
            {
                guidList.Add(me.ID);
            }

            guidArray = guidList.ToArray();
            groupList = actfwk.Groups.GetGroupsByID(null, guidArray);
            return groupList;
        }

        /// <summary>
        /// Same ID re-fetch as for contacts, returning opportunities.
        /// </summary>
        public OpportunityList ConvertToOpportunityList(MutableEntityList meList)
        {
            System.Collections.Generic.List<Guid> guidList;
            Guid[] guidArray;
            OpportunityList oppList;

            guidList = new System.Collections.Generic.List<Guid>();
            foreach (MutableEntity me in meList)
            {
                guidList.Add(me.ID);
            }

            guidArray = guidList.ToArray();
            oppList = actfwk.Opportunities.GetOpportunitiesByID(null, guidArray);
            return oppList;
        }
        #endregion
    }
}
