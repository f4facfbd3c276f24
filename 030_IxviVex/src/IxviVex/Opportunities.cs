/*
 * Reads, converts and writes fields of opportunity products, creates products and links them to
 * opportunities, and looks up opportunities, their notes, contacts, companies, processes, stages
 * and statuses through actfwk. Field access mostly runs in two steps: a name is resolved to a
 * field descriptor, either by display name compared case-insensitively or by an exact Table.Column
 * string, and a typed overload then reads the value through that descriptor. The readers turn
 * null, DBNull or an unexpected type into a fallback such as 0, false, DateTime.MinValue or an
 * empty string. Writes end in setField, which converts the incoming object by the descriptor's
 * ACTFieldType before calling PropertyDescriptor.SetValue. The descriptor searches throw when no
 * field matches, so name-based calls fail with an exception for unknown names rather than falling
 * back, and the class keeps no fields of its own.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Act.Shared;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.Notes;
using Act.Framework.Opportunities;
using Act.Framework.Phones;
using Act.Framework.Users;
using Act.Shared.Collections;

namespace IxviVex
{
    /// <summary>
    /// Most product helpers come in pairs, one taking a field name and resolving the descriptor on
    /// each call, one taking the descriptor directly, so a caller reading the same field across
    /// many products can resolve it once and reuse it.
    /// </summary>
    public class Opportunities : MutableEntities
    {
        /// <summary>
        /// Passes the library and RecordType.Opportunity to the base constructor; no other setup
        /// happens here.
        /// </summary>
        public Opportunities(ActLibrary actLibrary) : base(actLibrary, RecordType.Opportunity)
        {
        }

        /// <summary>
        /// Calculates the total discount amount of an opportunity's products.
        /// </summary>
        /// <returns>Total discount amount as a decimal.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public decimal TotalDiscount(Act.Framework.Opportunities.Opportunity opportunity)
        {
            // The sum starts at 0, so a null opportunity or one without products gives 0. Each
            // product adds (Price - DiscountPrice) * Quantity: Price 100, DiscountPrice 80 and
            // Quantity 3 add 60, a second product with Price 50 and DiscountPrice 50 adds 0, so
            // the total is 60.
            decimal total = 0;

            if (opportunity != null)
            {
                // Load the products
                CustomEntityList<OpportunityProduct> products = opportunity.GetProducts();

                // The null and count test skips the loop when GetProducts returns nothing; a
                // product whose DiscountPrice is above its Price adds a negative amount and lowers
                // the total.
                if (products != null && products.Count > 0)
                {
                    // Calculate the total
                    foreach (OpportunityProduct oppProduct in products)
                    {
                        // Get the product total
                        total += (oppProduct.Price - oppProduct.DiscountPrice) * oppProduct.Quantity;
                    }
                }
            }

            return total;
        }

        /// <summary>
        /// Loads an Opportunity from the Act! database.
        /// </summary>
        /// <param name="_ID">GUID of the Opportunity</param>
        /// <returns>Opportunity</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Opportunity getOppportunity(Guid _ID)
        {
            // Requests exactly one ID with no sort order and casts element 0 of the result to
            // Opportunity, so the ID has to belong to an existing opportunity for that element to
            // be there.
            return (Opportunity)actfwk.Opportunities.GetOpportunitiesByID(null, new Guid[] { _ID })[0];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Product getProduct(string _Name)
        {
            // Passes the name unchanged to actfwk.Products.GetProductByName; nothing here trims it
            // or changes its case, and the result is returned as given.
            return actfwk.Products.GetProductByName(_Name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Product getProductByItemNumber(string _ItemNumber)
        {
            // Passes the item number unchanged to actfwk.Products.GetProductByItemNumber and
            // returns its result as given.
            return actfwk.Products.GetProductByItemNumber(_ItemNumber);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomEntityFieldDescriptor getOpportunityProductFieldDescriptor(string _FieldName)
        {
            try
            {
                // Uses GetFieldDescriptors, which is a different list from the
                // GetCustomEntityFieldDescriptors list that the other descriptor searches in this
                // class walk.
                DBFieldDescriptor[] field_descriptors = actfwk.Products.OpportunityProductManager.GetFieldDescriptors();

                // Descriptors are tested in array order and the first one that passes either test
                // below is returned.
                for (int i = 0; i < field_descriptors.Length; i++)
                {
                    DBFieldDescriptor field_desc = field_descriptors[i];
                    // Display names match case-insensitively through ToLower on both sides, so
                    // "unit cost" matches a field shown as "Unit Cost". When DisplayName is null
                    // the && stops early and _FieldName is not touched for that descriptor.
                    bool isOK = (field_desc.DisplayName != null && _FieldName.ToLower() == field_desc.DisplayName.ToLower());

                    if (isOK)
                    {
                        // The cast throws InvalidCastException if the matched descriptor is not a
                        // CustomEntityFieldDescriptor; the empty catch absorbs it and the method
                        // then reports the field as not found.
                        return (CustomEntityFieldDescriptor)field_desc;
                    }
                    else if (String.Concat(field_desc.TableName, ".", field_desc.ColumnName) == _FieldName)
                    {
                        // This second test is exact and case-sensitive: "PRD.COST" matches only a
                        // descriptor whose TableName is "PRD" and ColumnName is "COST", and
                        // "prd.cost" would not.
                        return (CustomEntityFieldDescriptor)field_desc;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached when the loop ends without a match or when anything in the try throws, such
            // as a null _FieldName meeting a non-null DisplayName; the caught exception is
            // discarded, so callers only see this message with the field name.
            throw new Exception(String.Format("Field not found in fields of type Opportunity Product: {0}", _FieldName));
        }

        /// <summary>
        /// Returns the field descriptor for a Product Field.
        /// </summary>
        /// <param name="_FieldName">Display Name of the Field.</param>
        /// <returns>CustomEntityFieldDescriptor</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomEntityFieldDescriptor getProductFieldDescriptor(string _FieldName)
        {
            // Delegates to the display-name search, so a Table.Column string does not resolve
            // here; getProductFieldDescriptor_ByColumnName or getOpportunityProductFieldDescriptor
            // handle that form. An unknown name throws rather than returning null.
            return getSuperProductFieldDescriptor(_FieldName);
        }

        /// <summary>
        /// Returns the field descriptor for a Product Field.
        /// </summary>
        /// <param name="_FieldName">Display Name of the Field.</param>
        /// <returns>CustomEntityFieldDescriptor</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomEntityFieldDescriptor getSuperProductFieldDescriptor(string _FieldName)
        {
            // Only display names are compared, case-insensitively, and the first match in
            // enumeration order wins. Any exception during enumeration is swallowed and replaced
            // by the not-found exception below, so a caller cannot tell a missing field from a
            // failing manager.
            try
            {
                foreach (CustomEntityFieldDescriptor fieldDesc in actfwk.Products.OpportunityProductManager.GetCustomEntityFieldDescriptors())
                {
                    if (fieldDesc.DisplayName != null && _FieldName.ToLower() == fieldDesc.DisplayName.ToLower())
                    {
                        return (CustomEntityFieldDescriptor)fieldDesc;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Otherwise the field is not found.
            throw new Exception(String.Format("Field not found in fields of type Super Product: {0}", _FieldName));
        }

        /// <summary>
        /// Returns the field descriptor for a Product Field.
        /// </summary>
        /// <param name="_FieldName">Column Name of the Field, eg usrproducts.usrcost.</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomEntityFieldDescriptor getProductFieldDescriptor_ByColumnName(string _FieldName)
        {
            // Matches only when _FieldName equals TableName + "." + ColumnName exactly, case
            // included, so "prd.cost" and "PRD.COST" are different keys; display names play no
            // part here. The first match in enumeration order is returned.
            try
            {
                foreach (CustomEntityFieldDescriptor fieldDesc in actfwk.Products.OpportunityProductManager.GetCustomEntityFieldDescriptors())
                {
                    bool fieldIsFound = (_FieldName == fieldDesc.TableName + "." + fieldDesc.ColumnName);

                    if (fieldIsFound)
                    {
                        return fieldDesc;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Otherwise the field is not found.
            throw new Exception("Field not found in fields of type Product: " + _FieldName);
        }

        #region getProductField Methods

        /// <summary>
        /// Resolves by display name through getProductFieldDescriptor, which throws for an unknown
        /// name, then reads through the descriptor overload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DateTime getProductField_DateTime(OpportunityProduct _OppProduct, string _FieldName)
        {
            // The descriptor comes from the product descriptor search in this class.
            MutableEntityFieldDescriptor field_desc = getProductFieldDescriptor(_FieldName);

            return getProductField_DateTime(_OppProduct, field_desc);
        }

        /// <summary>
        /// DateTime.MinValue is the fallback for every case that yields no date: null product, null
        /// descriptor, null or DBNull value, text that TryParse rejects, or any other boxed type
        /// such as a double. Callers must compare the result with MinValue to spot an empty field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DateTime getProductField_DateTime(OpportunityProduct _OppProduct, MutableEntityFieldDescriptor _FieldDescriptor)
        {
            // Define a DateTime to return, and a bool
            // to determine whether we can parse a DateTime from the field.
            DateTime produceFieldVal;
            object fieldValue = null;
            bool fieldValueParsed;
            DateTime dateOut;

            if (_OppProduct != null)
            {
                if (_FieldDescriptor != null)
                {
                    fieldValue = _FieldDescriptor.GetValue(_OppProduct);

                    if (fieldValue != DBNull.Value && fieldValue != null)
                    {
                        // The type test is exact, so only a boxed DateTime is returned as is. A
                        // string goes through DateTime.TryParse with the current culture, so the
                        // same day-first text can read as a different date, or fail, on a machine
                        // set to month-first order.
                        if (fieldValue.GetType() == typeof(DateTime))
                        {
                            produceFieldVal = (DateTime)fieldValue;
                        }
                        else if (fieldValue.GetType() == typeof(string))
                        {
                            // Attempt to parse what we received as a string.
                            fieldValueParsed = DateTime.TryParse(fieldValue.ToString(), out dateOut);

                            if (fieldValueParsed == true)
                            {
                                produceFieldVal = dateOut;
                            }
                            else
                            {
                                produceFieldVal = DateTime.MinValue;
                            }
                        }
                        else
                        {
                            produceFieldVal = DateTime.MinValue;
                        }
                    }
                    else
                    {
                        produceFieldVal = DateTime.MinValue;
                    }
                }
                else
                {
                    produceFieldVal = DateTime.MinValue;
                }
            }
            else
            {
                produceFieldVal = DateTime.MinValue;
            }

            return produceFieldVal;
        }

        /// <summary>
        /// With a null product an empty string comes back without any lookup. Otherwise
        /// getOpportunityProductFieldDescriptor resolves the name, so it may be a display name in
        /// any case or an exact Table.Column string, and an unknown name throws from that lookup.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string getProductField_String(OpportunityProduct _OppProduct, string _FieldName, bool _LongDateFormat = false)
        {
            string stringToReturn;
            if (_OppProduct != null)
            {
                CustomEntityFieldDescriptor field_desc = getOpportunityProductFieldDescriptor(_FieldName);
                object field_val = null;

                if (field_desc != null)
                {
                    field_val = field_desc.GetValue(_OppProduct);

                    if (field_val != null)
                    {
                        // Date and AnnualEvent fields holding a DateTime show only the date. With
                        // _LongDateFormat the pattern dd/MM/yyyy puts day, month and a four-digit
                        // year in that order, and the '/' in a custom pattern stands for the
                        // culture's date separator; otherwise ToShortDateString follows the
                        // current culture.
                        if ((field_desc.ACTFieldType == FieldDataType.Date || field_desc.ACTFieldType == FieldDataType.AnnualEvent) && field_val.GetType() == typeof(DateTime))
                        {
                            DateTime dateFieldValue = (DateTime)field_val;
                            if (_LongDateFormat)
                            {
                                stringToReturn = dateFieldValue.ToString("dd/MM/yyyy");
                            }
                            else
                            {
                                stringToReturn = dateFieldValue.ToShortDateString();
                            }
                        }
                        else if (field_desc.ACTFieldType == FieldDataType.Decimal && field_val.GetType() == typeof(decimal))
                        {
                            decimal decimalFieldValue = (decimal)field_val;
                            // Format "F" gives fixed-point text with the culture's default number
                            // of decimal digits; with two digits 12.5 becomes "12.50" and 3
                            // becomes "3.00".
                            stringToReturn = decimalFieldValue.ToString("F");
                        }
                        else
                        {
                            // Every other value falls back to ToString. This overload has no
                            // DBNull test, but DBNull.Value.ToString() returns an empty string, so
                            // an empty database value still comes out as "".
                            stringToReturn = field_val.ToString() ?? "";
                        }
                    }
                    else
                    {
                        stringToReturn = "";
                    }
                }
                else
                {
                    stringToReturn = string.Empty;
                }
            }
            else
            {
                stringToReturn = string.Empty;
            }
            return stringToReturn;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string getProductField_StringHTML(OpportunityProduct _OppProduct, CustomEntityFieldDescriptor _FieldDescriptor, string _StringFormat = null)
        {
            // The descriptor overload formats the value first, and the newline replacement runs
            // only on a non-empty result.
            var stringToReturn = getProductField_String(_OppProduct, _FieldDescriptor, _StringFormat);
            if (!string.IsNullOrEmpty(stringToReturn))
            {
                // Only one newline form is replaced per call: if Environment.NewLine occurs
                // anywhere, each occurrence becomes <BR>; otherwise each bare "\n" does. On
                // Windows "a\r\nb" and "a\nb" both give "a<BR>b".
                bool stringBreak = stringToReturn.Contains(Environment.NewLine);
                // Turn \r\n, or else \n, into HTML line breaks
                if (stringBreak)
                    stringToReturn = stringToReturn.Replace(Environment.NewLine, "<BR>");
                else if (stringToReturn.Contains("\n"))
                    stringToReturn = stringToReturn.Replace("\n", "<BR>");
            }
            return stringToReturn;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string getProductField_String(OpportunityProduct _OppProduct, CustomEntityFieldDescriptor _FieldDescriptor, string _StringFormat = null)
        {
            string stringToReturn;
            // Both arguments must be non-null and the value must be neither null nor DBNull, or
            // the result is an empty string. Each branch below pairs an ACTFieldType with a
            // runtime type test, so a value whose type does not fit its field type falls through
            // to plain ToString.
            if (_OppProduct != null && _FieldDescriptor != null)
            {
                object field_val = _FieldDescriptor.GetValue(_OppProduct);

                if (field_val != null && field_val != DBNull.Value)
                {
                    if ((_FieldDescriptor.ACTFieldType == FieldDataType.Date || _FieldDescriptor.ACTFieldType == FieldDataType.AnnualEvent) && field_val.GetType() == typeof(DateTime))
                    {
                        DateTime dateFieldValue = (DateTime)field_val;
                        // Date and AnnualEvent values show only the date part, in the current
                        // culture's short date form.
                        stringToReturn = dateFieldValue.ToShortDateString();
                    }
                    else if (_FieldDescriptor.ACTFieldType == FieldDataType.Time && field_val is DateTime)
                    {
                        DateTime dateFieldValue = (DateTime)field_val;
                        // Time fields keep only the clock part in the culture's short time form,
                        // so a value at 14:30 shows as "2:30 PM" or "14:30" depending on the
                        // culture.
                        stringToReturn = dateFieldValue.ToShortTimeString();
                    }
                    else if (_FieldDescriptor.ACTFieldType == FieldDataType.DateTime && field_val is DateTime)
                    {
                        DateTime dateFieldValue = (DateTime)field_val;
                        // DateTime fields use the default ToString, which prints the date together
                        // with the long time in the current culture.
                        stringToReturn = dateFieldValue.ToString();
                    }
                    else if (_FieldDescriptor.ACTFieldType == FieldDataType.Decimal && field_val.GetType() == typeof(decimal))
                    {
                        decimal decimalFieldValue = (decimal)field_val;
                        // Same "F" formatting as the name-based overload, so 7.126 prints as
                        // "7.13" when the culture uses two decimal digits.
                        stringToReturn = decimalFieldValue.ToString("F");
                    }
                    else
                    {
                        stringToReturn = field_val.ToString() ?? "";
                    }
                }
                else
                {
                    stringToReturn = string.Empty;
                }
            }
            else
            {
                stringToReturn = string.Empty;
            }
            return stringToReturn;
        }

        /// <summary>
        /// Attempts to retreive the absolute value of any field in the Supplemental Product entity.
        /// </summary>
        /// <param name="_OppProduct">Product to read a field from.</param>
        /// <param name="_FieldDescriptor">FieldDescriptor to access the field.</param>
        /// <returns>Value of the field</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object getProductField(OpportunityProduct _OppProduct, CustomEntityFieldDescriptor _FieldDescriptor)
        {
            // No conversion or DBNull test is made, so whatever GetValue returns, DBNull.Value
            // included, is passed on; null also comes back when either argument is null.
            object fieldValue;
            if (_OppProduct != null && _FieldDescriptor != null)
            {
                fieldValue = _FieldDescriptor.GetValue(_OppProduct);
            }
            else
            {
                fieldValue = null;
            }
            return fieldValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int? getProductField_IntN(OpportunityProduct oppProduct, string fieldName)
        {
            // Resolves by display name, throwing for an unknown name, then reads through the
            // descriptor overload.
            var descriptor = getProductFieldDescriptor(fieldName);
            return getProductField_IntN(oppProduct, descriptor);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int? getProductField_IntN(OpportunityProduct _OppProduct, CustomEntityFieldDescriptor _FieldDescriptor)
        {
            // Define a int to return, and a bool
            // to determine whether we can parse a int from the field.
            if (_FieldDescriptor != null && _OppProduct != null)
            {
                // A null descriptor or product gives null before any value is read; otherwise the
                // value is converted according to its field type.
                object fieldValue = _FieldDescriptor.GetValue(_OppProduct);
                if (fieldValue != null)
                {
                    // A Number field holding a boxed int is returned directly.
                    if (_FieldDescriptor.ACTFieldType == FieldDataType.Number && fieldValue is int fieldValueInt)
                        return fieldValueInt;
                    // Decimal and Currency values go through Convert.ToInt32, which rounds to the
                    // nearest integer with ties to even: 2.5 gives 2, 3.5 gives 4 and 2.6 gives 3.
                    // A value outside the int range throws OverflowException.
                    if ((_FieldDescriptor.ACTFieldType == FieldDataType.Decimal || _FieldDescriptor.ACTFieldType == FieldDataType.Currency) && fieldValue is decimal)
                        return Convert.ToInt32(fieldValue);
                }
                // In every remaining case DBNull and null give null; anything else is unboxed as
                // int?, which works for a boxed int and throws InvalidCastException for other
                // boxed types, such as a string held in a Character field.
                return fieldValue != DBNull.Value && fieldValue != null ? (int?)fieldValue : null;
            }
            else
                return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public decimal getProductField_Decimal(OpportunityProduct _OppProduct, string _FieldName)
        {
            // Resolves by display name and delegates to the two-argument reader, so a null
            // product, null descriptor or empty field yields 0; an unknown name throws from the
            // lookup.
            CustomEntityFieldDescriptor field_desc = getProductFieldDescriptor(_FieldName);
            return getProductField_Decimal(_OppProduct, field_desc);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public decimal? getProductField_DecimalN(OpportunityProduct _OppProduct, string _FieldName)
        {
            // Uses the same lookup and decimal reader as getProductField_Decimal and converts its
            // result to decimal?, so an empty field returns 0 rather than null.
            CustomEntityFieldDescriptor field_desc = getProductFieldDescriptor(_FieldName);
            return getProductField_Decimal(_OppProduct, field_desc);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public decimal getProductField_Decimal(OpportunityProduct _OppProduct, string _FieldName, decimal _DefaultValue)
        {
            // The lookup throws for unknown names, so a missing field raises an exception here
            // instead of returning _DefaultValue.
            CustomEntityFieldDescriptor field_desc = getProductFieldDescriptor(_FieldName);
            var fieldValue = getProductField_Decimal(_OppProduct, field_desc, _DefaultValue);

            return fieldValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public decimal getProductField_Decimal(OpportunityProduct _OppProduct, CustomEntityFieldDescriptor _FieldDescriptor, decimal _DefaultValue)
        {
            // Define a decimal to return, and a bool
            // to determine whether we can parse a decimal from the field.
            decimal produceFieldVal;
            // _DefaultValue covers only a null product or descriptor, while a null or DBNull field
            // value gives 0: with a default of -1, an empty field reads as 0 and a null product as
            // -1.
            if (_OppProduct != null)
            {
                if (_FieldDescriptor != null)
                {
                    object fieldValue = _FieldDescriptor.GetValue(_OppProduct);

                    if (fieldValue != null)
                    {
                        // Currency and Decimal fields holding a boxed decimal are both returned as
                        // that decimal; the two branches give the same result.
                        if (_FieldDescriptor.ACTFieldType == FieldDataType.Currency &&
                            fieldValue is decimal)
                        {
                            produceFieldVal = (decimal)fieldValue;
                        }
                        else if ((_FieldDescriptor.ACTFieldType == FieldDataType.Decimal || _FieldDescriptor.ACTFieldType == FieldDataType.Currency) &&
                                 fieldValue is decimal)
                        {
                            produceFieldVal = Convert.ToDecimal(fieldValue);
                        }
                        else if (fieldValue == DBNull.Value)
                        {
                            produceFieldVal = decimal.Zero;
                        }
                        else
                        {
                            // Any other boxed type is unboxed as decimal directly, so a boxed int
                            // or double reaching this line throws InvalidCastException rather than
                            // being converted.
                            produceFieldVal = (decimal)fieldValue;
                        }
                    }
                    else
                    {
                        // An empty field counts as 0.
                        produceFieldVal = decimal.Zero;
                    }
                }
                else
                {
                    produceFieldVal = _DefaultValue;
                }
            }
            else
            {
                produceFieldVal = _DefaultValue;
            }

            return produceFieldVal;
        }

        /// <summary>
        /// Follows the default-taking overload branch for branch, except that a null product or
        /// descriptor also gives 0, so 0 comes back in every case without a usable value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public decimal getProductField_Decimal(OpportunityProduct _OppProduct, CustomEntityFieldDescriptor _FieldDescriptor)
        {
            // Define a decimal to return, and a bool
            // to determine whether we can parse a decimal from the field.
            decimal produceFieldVal;
            if (_OppProduct != null)
            {
                if (_FieldDescriptor != null)
                {
                    object fieldValue = _FieldDescriptor.GetValue(_OppProduct);

                    if (fieldValue != null)
                    {
                        if (_FieldDescriptor.ACTFieldType == FieldDataType.Currency &&
                            fieldValue is decimal)
                        {
                            produceFieldVal = (decimal)fieldValue;
                        }
                        else if ((_FieldDescriptor.ACTFieldType == FieldDataType.Decimal || _FieldDescriptor.ACTFieldType == FieldDataType.Currency) &&
                            fieldValue is decimal)
                        {
                            produceFieldVal = Convert.ToDecimal(fieldValue);
                        }
                        else if (fieldValue == DBNull.Value)
                        {
                            produceFieldVal = decimal.Zero;
                        }
                        else
                        {
                            // As in the overload above, a boxed type other than decimal throws
                            // InvalidCastException here.
                            produceFieldVal = (decimal)fieldValue;
                        }
                    }
                    else
                    {
                        // An empty field counts as 0.
                        produceFieldVal = decimal.Zero;
                    }
                }
                else
                {
                    produceFieldVal = decimal.Zero;
                }
            }
            else
            {
                produceFieldVal = decimal.Zero;
            }

            return produceFieldVal;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool getProductField_Bool(OpportunityProduct _OppProduct, string _FieldName)
        {
            bool boolProdFieldVal;
            // A null or empty field name returns false at once, before the descriptor lookup; a
            // non-empty unknown name still throws from getProductFieldDescriptor.
            if (!string.IsNullOrEmpty(_FieldName))
            {
                CustomEntityFieldDescriptor field_desc = getProductFieldDescriptor(_FieldName);
                if (field_desc != null && _OppProduct != null)
                {
                    object fieldValue = field_desc.GetValue(_OppProduct);

                    if (fieldValue != null)
                    {
                        // A YesNo field with a boxed bool is returned as is. Any other value goes
                        // through bool.TryParse of its string form, which accepts "true" or
                        // "false" in any case with surrounding spaces, so "Yes", "1" and the empty
                        // string from DBNull all give false. setField, by contrast, also accepts
                        // "yes" when writing.
                        if (field_desc.ACTFieldType == FieldDataType.YesNo && fieldValue is bool)
                        {
                            boolProdFieldVal = (bool)fieldValue;
                        }
                        else
                        {
                            // Attempt to convert
                            var parsedBool = bool.TryParse(fieldValue.ToString(), out var parsedValue);
                            if (parsedBool)
                            {
                                boolProdFieldVal = parsedValue;
                            }
                            else
                            {
                                boolProdFieldVal = false;
                            }
                        }

                    }
                    else
                    {
                        boolProdFieldVal = false;
                    }
                }
                else
                {
                    boolProdFieldVal = false;
                }
            }
            else
            {
                boolProdFieldVal = false;
            }

            return boolProdFieldVal;
        }

        /// <summary>
        /// Same conversion rules as the name-based overload, with the descriptor passed in. A null
        /// product, null descriptor or null value all give false, so a false result does not show
        /// whether the field was set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool getProductField_Bool(OpportunityProduct _OppProduct, CustomEntityFieldDescriptor _FieldDescriptor)
        {
            bool boolProdFieldVal; 
            object fieldValue;

            // Define a bool to return, and a bool
            // to determine whether we can parse a bool from the field.

            if (_OppProduct != null)
            {
                if (_FieldDescriptor != null)
                {
                    fieldValue = _FieldDescriptor.GetValue(_OppProduct);

                    if (fieldValue != null)
                    {
                        if (_FieldDescriptor.ACTFieldType == FieldDataType.YesNo && fieldValue is bool)
                        {
                            boolProdFieldVal = (bool)fieldValue;
                        }
                        else
                        {
                            // Attempt to convert
                            var parsedBool = bool.TryParse(fieldValue.ToString(), out var parsedValue);
                            if (parsedBool)
                            {
                                boolProdFieldVal = parsedValue;
                            }
                            else
                            {
                                boolProdFieldVal = false;
                            }
                        }

                    }
                    else
                    {
                        boolProdFieldVal = false;
                    }
                }
                else
                {
                    boolProdFieldVal = false;
                }
            }
            else
            {
                boolProdFieldVal = false;
            }

            return boolProdFieldVal;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int getProductField_Int(OpportunityProduct oppProduct, String fieldname, int defaultValue)
        {
            // Uses the nullable reader, so the default replaces only a null result from a null
            // product, null descriptor, null or DBNull value; a Decimal field holding 4.5 returns
            // 4, not the default.
            var value = getProductField_IntN(oppProduct, fieldname);
            return (value != null) ? value.Value : defaultValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int getProductField_Int(OpportunityProduct _OppProduct, CustomEntityFieldDescriptor _FieldDescriptor, int _DefaultValue)
        {
            var value = getProductField_IntN(_OppProduct, _FieldDescriptor);
            // Same as the name-based form but with the descriptor passed in, so no lookup
            // exception can occur here.
            return (value != null) ? value.Value : _DefaultValue;
        }

        #endregion

        #region setProductField Methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setProductField(OpportunityProduct _Product, string _FieldName, object _FieldValue)
        {
            User user;
            CustomEntityFieldDescriptor field_desc;
            try
            {
                // The pseudo name SELECT_USERNAME sets the record manager instead of a field. Any
                // other name, and also SELECT_USERNAME with a null or empty value, goes to the
                // display-name lookup below.
                bool isUserField = (_FieldName == "SELECT_USERNAME");
                if (isUserField && _FieldValue != null && !String.IsNullOrEmpty(_FieldValue.ToString()))
                {
                    // When ac.Users.getUser returns null for the given name, the method returns
                    // without changing the product and without raising an error.
                    user = ac.Users.getUser(null, _FieldValue.ToString(), false);
                    if (user == null)
                    {
                        return;
                    }

                    _Product.SetRecordManager(user);
                }
                // Otherwise we attempt to set a normal field on the super product.
                else
                {
                    // An unknown display name throws here and is rewrapped by the catch below. A
                    // null value is passed on as "", which setField treats as clearing the field.
                    field_desc = getSuperProductFieldDescriptor(_FieldName);
                    if (field_desc != null)
                    {
                        if (_FieldValue != null)
                        {
                            setField(_Product, field_desc, _FieldValue);
                        }
                        else
                        {
                            setField(_Product, field_desc, "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps every failure, from the lookup, the user search or setField, in a new
                // Exception with the field name; only the message text of the original exception
                // is kept.
                throw new Exception(string.Format("Unable to set value for Supplemental Product Field '{0}': {1}", _FieldName, ex.Message));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        /// <summary>
        /// Sets a field to a value.
        /// </summary>
        /// <param name="_Product">Product to set the field on.</param>
        /// <param name="_FieldDescriptor">FieldDescriptor to use.</param>
        /// <param name="_FieldValue">Value of the field.</param>
        public void setProductField(OpportunityProduct _Product, CustomEntityFieldDescriptor _FieldDescriptor, object _FieldValue)
        {
            try
            {
                // A null descriptor makes the call a silent no-op; a null value is passed on as ""
                // so setField clears the field.
                bool fieldValid = _FieldDescriptor != null;

                // We only set if it is valid.
                if (fieldValid == true)
                {
                    if (_FieldValue != null)
                    {
                        setField(_Product, _FieldDescriptor, _FieldValue);
                    }
                    else
                    {
                        setField(_Product, _FieldDescriptor, "");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in setField comes back as a new Exception whose message embeds the
                // original message.
                throw new Exception(string.Format("Unable to set value for Supplemental Product Field: {0}", ex.Message));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        /// <summary>
        /// Sets a field to a value.
        /// </summary>
        /// <param name="_Product">Product to set the field on.</param>
        /// <param name="_FieldDescriptor">FieldDescriptor to use.</param>
        /// <param name="_FieldValue">Value of the field.</param>
        public void setField(OpportunityProduct _Product, CustomEntityFieldDescriptor _FieldDescriptor, object _FieldValue)
        {
            string field_val = null;
            User user;

            // A null descriptor returns at once without touching the product.
            if (_FieldDescriptor == null)
            {
                return;
            }

            // An empty value clears the field.
            if (_FieldValue == null || _FieldValue.ToString() == string.Empty)
            {
                ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, "");
                // The test uses ToString, so DBNull.Value and any other object that prints as an
                // empty string also clear the field and stop here.
                return;
            }

            // From here field_val is a non-empty string, while the original _FieldValue object is
            // still used for the runtime type tests in the switch.
            field_val = _FieldValue.ToString();

            // The record manager is set through the user list.
            if (_FieldDescriptor.DisplayName == "Record Manager")
            {
                // Matched by display name rather than by field type. An unknown user leaves the
                // record manager as it was, and the method returns in both cases, so this field
                // never reaches the switch.
                user = ac.Users.getUser(null, field_val, false);
                if (user != null)
                {
                    _Product.SetRecordManager(user);
                }
                return;
            }

            // Field types without a case of their own go to the default branch and receive the
            // plain string.
            switch (_FieldDescriptor.ACTFieldType)
            {
                case FieldDataType.Decimal:
                case FieldDataType.Currency:
                    // The literal text "NULL" clears the field. A decimal is written as is and a
                    // double goes through Convert.ToDecimal. Anything else is handled as text: "$"
                    // and "," are removed along with trailing "%", and the rest is parsed in the
                    // current culture, so "$1,234.50" becomes 1234.50 and "15%" becomes 15, not
                    // 0.15. Text that still cannot be parsed throws FormatException.
                    if (field_val == "NULL")
                    {
                        ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, "");
                    }
                    else if (_FieldValue.GetType() == typeof(decimal))
                    {
                        ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, _FieldValue);
                    }
                    else if (_FieldValue.GetType() == typeof(double))
                    {
                        ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, Convert.ToDecimal(_FieldValue));
                    }
                    else
                    {
                        // Strip currency and percentage formatting before converting.
                        field_val = field_val.Replace("$", "").Replace(",", "").TrimEnd(new char[] { '%' });
                        ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, Convert.ToDecimal(field_val));
                    }
                    break;
                case FieldDataType.Character:
                case FieldDataType.InitialCaps:
                case FieldDataType.Lowercase:
                case FieldDataType.Uppercase:
                    {
                        // The text is cut to the size given by the descriptor's
                        // StringSizeAttribute: with a size of 10, "ABCDEFGHIJKL" is stored as
                        // "ABCDEFGHIJ", and text of ten characters or fewer is stored whole.
                        StringSizeAttribute field_length = (StringSizeAttribute)_FieldDescriptor.Attributes[typeof(StringSizeAttribute)];
                        bool stringLongerThanSize = field_length.Size < field_val.Length;
                        if (stringLongerThanSize)
                        {
                            ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, field_val.Substring(0, field_length.Size));
                        }
                        else
                        {
                            ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, field_val);
                        }
                        break;
                    }
                case FieldDataType.Date:
                case FieldDataType.DateTime:
                case FieldDataType.AnnualEvent:
                    // A DateTime other than MinValue is written as is, and a double or decimal is
                    // read as an OLE Automation date number, where the fraction is the time of day
                    // (0.5 is midday). Anything else, DateTime.MinValue included, is passed as
                    // text to ac.parseDate, and the field is cleared when that returns no value.
                    // Every exception in this branch is swallowed, so a failed conversion or
                    // SetValue call is not reported.
                    try
                    {
                        if (_FieldValue.GetType() == typeof(DateTime) && (DateTime)_FieldValue != DateTime.MinValue)
                        {
                            ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, _FieldValue);
                        }
                        else if (_FieldValue is double)
                        {
                            ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, DateTime.FromOADate((double)_FieldValue));
                        }
                        else if (_FieldValue is decimal)
                        {
                            ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, DateTime.FromOADate(Convert.ToDouble((decimal)_FieldValue)));
                        }
                        else
                        {
                            DateTime? date = ac.parseDate(field_val);
                            if (date.HasValue)
                            {
                                ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, date.Value);
                            }
                            else
                            {
                                ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, "");
                            }
                        }
                    }
                    catch
                    {
                    }
                    break;
                case FieldDataType.Phone:
                    // Phone fields are written through a separate phone descriptor fetched from
                    // actfwk.PhoneManager by the "Table.Column" key of the given descriptor. The
                    // text passes through ac.formatPhone with the country name that
                    // CountryNameFromEntity returns for this product before it is stored.
                    var phone_field_desc = (PhoneNumberFieldDescriptor)actfwk.PhoneManager.GetPhoneNumberFieldDescriptor(string.Concat(_FieldDescriptor.TableName, ".", (String)((DBFieldDescriptor)_FieldDescriptor).ColumnName));
                    var countryName = actfwk.PhoneManager.CountryNameFromEntity((MutableEntity)_Product);
                    ((PropertyDescriptor)phone_field_desc).SetValue(_Product, ac.formatPhone(field_val, countryName, false));
                    break;
                case FieldDataType.YesNo:
                    bool boolValue;
                    // bool.TryParse accepts "true" and "false" in any case; failing that, "yes" in
                    // any case gives true, and every other text, including "no", "1" and "Y",
                    // stores false.
                    if (bool.TryParse(field_val, out boolValue))
                    {
                        ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, boolValue);
                    }
                    else if (field_val.ToLower() == "yes")
                    {
                        ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, true);
                    }
                    else
                    {
                        ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, false);
                    }
                    break;
                case FieldDataType.Number:
                    // The literal "NULL" clears the field. A boxed int is stored unless it equals
                    // int.MinValue or int.MaxValue, which also clear the field. Other values are
                    // parsed as decimal after trailing "%" is removed and then cast to int, which
                    // truncates toward zero: "42%" stores 42, "3.9" stores 3 and "-3.9" stores -3.
                    if (field_val == "NULL")
                    {
                        ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, "");
                    }
                    else if (_FieldValue.GetType() == typeof(int))
                    {
                        if ((int)_FieldValue == int.MinValue || (int)_FieldValue == int.MaxValue)
                        {
                            ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, "");
                        }
                        else
                        {
                            ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, _FieldValue);
                        }
                    }
                    else
                    {
                        ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, (int)Convert.ToDecimal(field_val.TrimEnd(new char[] { '%' })));
                    }
                    break;
                // The remaining field types receive the string form of the value, so a non-string
                // object is stored as its ToString text.
                default:
                    ((PropertyDescriptor)_FieldDescriptor).SetValue(_Product, field_val);
                    break;
            }
        }

        #endregion

        #region new_Opp, OppPoduct

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.OpportunityProduct new_OpportunityProduct(string _Name, decimal _Cost, decimal _Price, decimal _Quantity, Opportunity opportunity = null)
        {
            // Fills in an empty item number and a zero discount, then defers to the longer
            // overload, which saves only when an opportunity is given.
            return new_OpportunityProduct(_Name, "", _Cost, _Price, _Quantity, 0, opportunity);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.OpportunityProduct new_OpportunityProduct(string _Name, string _ItemNumber, decimal _Cost, decimal _Price, decimal _Quantity, decimal _Discount, Opportunity opportunity = null)
        {
            // The product is built and its properties set here; with an opportunity it is linked
            // to a one-element list holding that opportunity and Update is called. With no
            // opportunity Update is not called, so linking and saving are left to the caller.
            OpportunityProduct product = actfwk.Products.OpportunityProductManager.CreateCustomEntity();
            product.Name = _Name;
            product.Cost = _Cost;
            product.Price = _Price;
            product.Quantity = _Quantity;
            product.ItemNumber = _ItemNumber;
            product.Discount = _Discount;

            if (opportunity != null)
            {
                product.SetOpportunities(actfwk.Opportunities.GetOpportunityAsOpportunityList(opportunity));
                product.Update();
            }

            return product;
        }

        /// <summary>
        /// Adds a product to an opportunity.
        /// </summary>
        /// <param name="_Opp">Opportunity to add product to.</param>
        /// <param name="_Name">Name of the product.</param>
        /// <param name="_Cost">Cost of the product.</param>
        /// <param name="_Price">Price of the product.</param>
        /// <param name="_Quantity">Quantity of the product</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.OpportunityProduct add_OpportunityProduct(Act.Framework.Opportunities.Opportunity _Opp, string _Name, decimal _Cost, decimal _Price, decimal _Quantity)
        {
            // Passes an empty item number to the retrying overload, so a failed save shows message
            // boxes and can return null.
            return add_OpportunityProduct(_Opp, _Name, "", _Cost, _Price, _Quantity);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.OpportunityProduct add_OpportunityProduct(Opportunity _Opp, string _Name, string _ItemNumber, decimal _Cost, decimal _Price, decimal _Quantity)
        {
            // Tries the save up to five times in total. Attempts one to four that throw show an
            // error box and loop straight back with the same arguments; the fifth failure shows a
            // stop box and returns null. MessageBox.Show blocks until the user closes each box, so
            // the retries wait on the user. The discount is fixed at 0.
            int failed_attempts = 0;
            OpportunityProduct newProduct;
            while (true)
            {
                try
                {
                    newProduct = add_OpportunityProduct(_Opp, _Name, _ItemNumber, _Cost, _Price, _Quantity, 0);

                    // A successful save leaves the loop at once with the new product.
                    break;
                }
                catch (Exception ex)
                {
                    failed_attempts++;

                    if (failed_attempts < 5)
                    {
                        System.Windows.Forms.MessageBox.Show(String.Format("Can not save product,\n\nFailure: {0}", ex.Message), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(String.Format("Failed to save opportunity product 5 times. Discarding data.\n\nFailure: {0}", ex.Message), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);

                        newProduct = null;

                        break;
                    }
                }
            }

            return newProduct;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.OpportunityProduct add_OpportunityProduct(Act.Framework.Opportunities.Opportunity _Opp, string _Name, decimal _Cost, decimal _Price, decimal _Quantity, decimal _Discount)
        {
            // Uses an empty item number and calls the seven-argument overload directly, with no
            // retry loop, so a failed save throws to the caller.
            return add_OpportunityProduct(_Opp, _Name, "", _Cost, _Price, _Quantity, _Discount);
        }

        /// <summary>
        /// Adds a product to an opportunity.
        /// </summary>
        /// <param name="_Opp">Opportunity to add product to.</param>
        /// <param name="_Name">Name of the product.</param>
        /// <param name="_Cost">Cost of the product.</param>
        /// <param name="_Price">Price of the product.</param>
        /// <param name="_Quantity">Quantity of the product</param>
        /// <param name="_Discount">Discount off of the products price if any..</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.OpportunityProduct add_OpportunityProduct(Act.Framework.Opportunities.Opportunity _Opp, string _Name, string _ItemNumber, decimal _Cost, decimal _Price, decimal _Quantity, decimal _Discount)
        {
            // The product is created through new_OpportunityProduct without an opportunity, so no
            // Update happens there; the link, discount and item number are then set and a single
            // Update saves everything. Exceptions from Update reach the caller.
            OpportunityProduct newProduct = new_OpportunityProduct(_Name, _Cost, _Price, _Quantity);
            newProduct.SetOpportunities(actfwk.Opportunities.GetOpportunityAsOpportunityList(_Opp));
            newProduct.Discount = _Discount;
            newProduct.ItemNumber = _ItemNumber;
            newProduct.Update();

            return newProduct;
        }

        #endregion new_Opp, OppPoduct

        #region User Fields

        /// <summary>
        /// Gets the value of any user field in the Opportunity entity.
        /// </summary>
        /// <param name="_Opportunity">Opportunity to get the User Field data from.</param>
        /// <param name="_UserFieldNumber">The Number of the User Field (1-8).</param>
        /// <returns>The variant value of the User Field.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object getUserFieldValue(Opportunity _Opportunity, int _UserFieldNumber)
        {
            // Numbers 1 to 8 read User1 to User8; any other number gives null without reading the
            // opportunity, while 1 to 8 with a null opportunity throw NullReferenceException.
            object userFieldValue;

            switch (_UserFieldNumber)
            {
                case 1:
                    userFieldValue = _Opportunity.User1;
                    break;

                case 2:
                    userFieldValue = _Opportunity.User2;
                    break;

                case 3:
                    userFieldValue = _Opportunity.User3;
                    break;

                case 4:
                    userFieldValue = _Opportunity.User4;
                    break;

                case 5:
                    userFieldValue = _Opportunity.User5;
                    break;

                case 6:
                    userFieldValue = _Opportunity.User6;
                    break;

                case 7:
                    userFieldValue = _Opportunity.User7;
                    break;

                case 8:
                    userFieldValue = _Opportunity.User8;
                    break;

                default:
                    userFieldValue = null;
                    break;
            }

            return userFieldValue;
        }

        /// <summary>
        /// Gets the value of any decimal user field in the Opportunity entity.
        /// </summary>
        /// <param name="_Opportunity">Opportunity to get the User Field data from.</param>
        /// <param name="_UserFieldNumber">The Number of the User Field (1-8).</param>
        /// <returns>The value of the User Field as a decimal.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public decimal getUserField_Decimal(Opportunity _Opportunity, int _UserFieldNumber)
        {
            // Only a value whose runtime type is exactly decimal is returned; null, a number
            // outside 1 to 8, and any other type, such as the string "12.5" or a boxed int, give
            // 0.
            object userFieldValObj = getUserFieldValue(_Opportunity, _UserFieldNumber);

            decimal returnVal;
            if (userFieldValObj != null)
            {
                if (userFieldValObj.GetType() == typeof(decimal))
                {
                    returnVal = (decimal)userFieldValObj;
                }
                else
                {
                    returnVal = decimal.Zero;
                }
            }
            else
            {
                returnVal = decimal.Zero;
            }

            return returnVal;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DateTime getUserField_DateTime(Opportunity _Opportunity, int _UserFieldNumber)
        {
            // A string is parsed with DateTime.TryParse in the current culture and a DateTime is
            // returned as is; null, unparsable text, other types or a number outside 1 to 8 give
            // DateTime.MinValue.
            object userFieldValObj = getUserFieldValue(_Opportunity, _UserFieldNumber);

            DateTime returnVal;
            if (userFieldValObj != null)
            {
                if (userFieldValObj.GetType() == typeof(string))
                {
                    if (DateTime.TryParse(userFieldValObj.ToString(), out DateTime value))
                    {
                        returnVal = value;
                    }
                    else
                    {
                        returnVal = DateTime.MinValue;
                    }
                }
                else if (userFieldValObj.GetType() == typeof(DateTime))
                {
                    returnVal = (DateTime)userFieldValObj;
                }
                else
                {
                    returnVal = DateTime.MinValue;
                }
            }
            else
            {
                returnVal = DateTime.MinValue;
            }

            return returnVal;
        }

        /// <summary>
        /// Sets the value of any user field in the Opportunity entity.
        /// </summary>
        /// <param name="_Opportunity">Opportunity to set the User Field data for.</param>
        /// <param name="_UserFieldNumber">The Number of the User Field (1-8).</param>
        /// <param name="_FieldValue">The variant value of the User Field being set.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setUserField(Opportunity _Opportunity, int _UserFieldNumber, object _FieldValue)
        {
            // Numbers outside 1 to 8 are ignored without error. The value is assigned as given
            // with no conversion, and nothing here calls Update on the opportunity.
            switch (_UserFieldNumber)
            {
                case 1:
                    _Opportunity.User1 = _FieldValue;
                    break;

                case 2:
                    _Opportunity.User2 = _FieldValue;
                    break;

                case 3:
                    _Opportunity.User3 = _FieldValue;
                    break;

                case 4:
                    _Opportunity.User4 = _FieldValue;
                    break;

                case 5:
                    _Opportunity.User5 = _FieldValue;
                    break;

                case 6:
                    _Opportunity.User6 = _FieldValue;
                    break;

                case 7:
                    _Opportunity.User7 = _FieldValue;
                    break;

                case 8:
                    _Opportunity.User8 = _FieldValue;
                    break;
                default:
                    break;
            }
        }
        #endregion User Fields

        //Gets the details field of the first note in the opportunity
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetDetailsText(Opportunity opportunity)
        {
            // Notes are sorted by date ascending, so notes[0] is the earliest note returned for
            // the opportunity, not the latest. Its text goes through Converters.ToPlainText; with
            // no notes an empty string comes back.
            var sortOrder = new NoteSortCriteria[] { new NoteSortCriteria(new NoteFieldDescriptor(NoteField.Date), ListSortDirection.Ascending) };

            NoteList notes = actfwk.Notes.GetNotes(sortOrder, opportunity, null, false);

            if (notes != null && notes.Count != 0)
            {
                // Only this first note is read; later notes are ignored.
                return Converters.ToPlainText(notes[0].NoteText);
            }
            return String.Empty;
        }

        //Gets the first note in the opportunity
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Note GetDetailsNote(Opportunity opportunity)
        {
            // Uses the same ascending date order as GetDetailsText, so both methods pick the same
            // note; null is returned when there are none.
            var sortOrder = new NoteSortCriteria[] { new NoteSortCriteria(new NoteFieldDescriptor(NoteField.Date), ListSortDirection.Ascending) };

            NoteList notes = actfwk.Notes.GetNotes(sortOrder, opportunity, null, false);

            if (notes != null && notes.Count != 0)
            {
                return notes[0];
            }
            return null;
        }

        //Add a note to the opportunity
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddDetailsNote(Opportunity opportunity, string noteDetails, DateTime? noteDateTime = null)
        {
            // Without a date the note is stamped with the local DateTime.Now at the moment of the
            // call.
            if (noteDateTime is null)
                noteDateTime = System.DateTime.Now;

            OpportunityList newOpp = actfwk.Opportunities.GetOpportunityAsOpportunityList(opportunity);

            NoteType nt = new NoteType(Act.Framework.Notes.SystemNoteType.Details);

            // Creates a note of the system Details type attached to a one-element list holding the
            // opportunity, with the current user's ID in both user positions, and Update saves it.
            // Each call adds another note, and GetDetailsNote keeps returning the earliest one by
            // date.
            Note note = actfwk.Notes.CreateNote(nt, noteDetails, (DateTime)noteDateTime, false, null, null, null, newOpp, null, actfwk.CurrentUser.ID, actfwk.CurrentUser.ID);

            note.Update();
        }

        /// <summary>
        /// Returns a list of Opportunities that have been edited after the specified date.
        /// </summary>
        /// <param name="_EditDate">Date for which Opportunities should be returned.</param>
        /// <returns>OpportunityList: The result list of Opportunities.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public OpportunityList getOpportunitiesEditedAfter(DateTime _EditDate)
        {
            // The field is found by its display name "Date Edited"; if that lookup returns null,
            // the method returns null rather than an empty list.
            MutableEntityFieldDescriptor datField = this.getFieldDescriptor("Date Edited");

            OpportunityList result;
            if (datField != null)
            {
                // A single GreaterThan criterion is built with the date as its current-culture
                // ToString text, so only opportunities edited strictly after _EditDate match;
                // results are read with no sort order.
                Criteria[] criteriaArr = {
          new Criteria(LogicalOperator.And, 0, 0, actfwk.Lookups.GetCriteriaColumn(datField), OperatorEnum.GreaterThan, _EditDate.ToString())
        };

                result = (OpportunityList)actfwk.Lookups.LookupOpportunitiesReplace(criteriaArr).GetOpportunities(null);
            }
            else
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// If getFieldDescriptor returns null for the name, the overload below returns null rather
        /// than an empty list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public OpportunityList getOpportunitiesByField(string _SearchFieldName, object _SearchValue)
        {
            // Gets the field being searched for, if we turn out to not have one
            // its no big deal,
            // this is checked for on the next line.
            MutableEntityFieldDescriptor fieldSearched = this.getFieldDescriptor(_SearchFieldName);

            // Call the main method, Return it.
            return this.getOpportunitiesByField(fieldSearched, _SearchValue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public OpportunityList getOpportunitiesByField(MutableEntityFieldDescriptor _SearchField, object _SearchValue)
        {
            // If we found a valid field to search on, then
            // find the documents with this.
            bool fieldFound = _SearchField != null;
            OpportunityList opportunities;

            // A single Equal criterion compares the field with _SearchValue as passed, and the
            // matches come back sorted by Date Created ascending through SortByCreateDate.
            if (fieldFound == true)
            {
                // Define our lookup criterias.
                Criteria[] lookupCriteria =
                {
          new Criteria(LogicalOperator.And,
            0,
            0,
            actfwk.Lookups.GetCriteriaColumn(_SearchField),
            OperatorEnum.Equal,
            _SearchValue)
        };
                opportunities = (OpportunityList)actfwk.Lookups.LookupOpportunitiesReplace(lookupCriteria).GetOpportunities(SortByCreateDate);
            }
            else
            {
                opportunities = null;
            }

            // Give back them for which we found.
            return opportunities;
        }

        /// <summary>
        /// Generates a SortCriteria descriptor of the form in which
        /// the Opportunity entity is expecting when results are to be
        /// sorted.
        /// </summary>
        /// <param name="_FieldName">Field Name to sort the DataList on.</param>
        /// <returns>SortCriteria</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SortCriteria[] SortByField(string _FieldName)
        {
            // Returns a one-element array that sorts ascending on the named field; the descriptor
            // from getFieldDescriptor is used as is, without a null check.
            return new SortCriteria[1]{
        new SortCriteria(this.getFieldDescriptor(_FieldName), ListSortDirection.Ascending)
      };
        }

        /// <summary>
        /// Retrieves the default sorting descriptor used when determining
        /// how to sort Opportunities by the Date Created field, this is the
        /// default for when one is not provided explicitly.
        /// </summary>
        public SortCriteria[] SortByCreateDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Each read builds a new array and looks up "Date Created" again.
                return this.SortByField("Date Created");
            }
        }

        /// <summary>
        /// Returns the primary contact for a given opportunity.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Contacts.Contact getContact(Act.Framework.Opportunities.Opportunity _Opportunity)
        {
            // Returns the first contact in the order set by ac.Contacts.SortBy_ContactName, or
            // null when the list is null or empty.
            ContactList contacts = (ContactList)_Opportunity.GetContacts(ac.Contacts.SortBy_ContactName);

            if (contacts != null && contacts.Count > 0)
                return contacts[0];

            return null;
        }

        /// <summary>
        /// Returns the primary company for a given opportunity.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Companies.Company getCompany(Act.Framework.Opportunities.Opportunity _Opportunity)
        {
            // Returns the first company in the order set by ac.Companies.SortBy_CompanyName, or
            // null when the list is null or empty.
            Act.Framework.Companies.CompanyList companies = _Opportunity.GetCompanies(ac.Companies.SortBy_CompanyName);

            if (companies != null && companies.Count > 0)
                return companies[0];

            return null;
        }

        /// <summary>
        /// Gets the process (e.g. "New Business Acquisition") by name.
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.Process GetProcess(string processName)
        {
            // Searches only actfwk.StageManager.ActiveProcesses. Each stored name is trimmed but
            // processName is not, and the comparison is case-sensitive: a stored "Sales " matches
            // "Sales", but " Sales" or "sales" does not. The first match wins, and no match
            // throws.
            Act.Framework.Opportunities.Process[] processes = actfwk.StageManager.ActiveProcesses;

            for (int index = 0; index < processes.Length; index++)
            {
                Act.Framework.Opportunities.Process process = processes[index];
                if (process.Name.Trim() == processName)
                {
                    return process;
                }
            }

            throw new Exception(String.Format("Process not found: {0}", processName));
        }

        /// <summary>
        /// Gets the specified stage in the specified process stage path.
        /// </summary>
        /// <param name="processStageNames"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.Stage GetStage(string processStageNames)
        {
            // Splits on '/' and uses the first two parts as process and stage name:
            // "Sales/Prospect" finds stage "Prospect" in process "Sales", "Sales/Prospect/Extra"
            // ignores "Extra", and text without a slash returns null instead of throwing like the
            // other overloads.
            string[] temp = processStageNames.Split(new char[1] { '/' });

            if (temp.Length > 1)
            {
                return GetStage(temp[0], temp[1]);
            }

            return null;
        }

        /// <summary>
        /// Gets the stage (e.g. "Suspect") by name in the process (e.g. "New Business Acquisition"). 
        /// </summary>
        /// <param name="processName"></param>
        /// <param name="stageName"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.Stage GetStage(string processName, string stageName)
        {
            // GetProcess throws for an unknown process, so only a found process is passed on.
            Act.Framework.Opportunities.Process process = GetProcess(processName);

            return GetStage(process, stageName);
        }

        /// <summary>
        /// Gets the stage (e.g. "Suspect") by name in the process (e.g. "New Business Acquisition").
        /// </summary>
        /// <param name="process"></param>
        /// <param name="stageName"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.Stage GetStage(Process process, string stageName)
        {
            // Stage names are compared exactly, case-sensitive and untrimmed, in the order of
            // process.Stages; no match throws with the process name in the message.
            foreach (Act.Framework.Opportunities.Stage stage in process.Stages)
            {
                if (stage.Name == stageName)
                {
                    return stage;
                }
            }

            throw new Exception(string.Format("Stage not found in process {0}: {1}", process.Name, stageName));
        }

        /// <summary>
        /// Gets the specified stage in the specified process stage path.
        /// </summary>
        /// <param name="processName"></param>
        /// <param name="stageNumber"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.Stage GetStage(string processName, int stageNumber)
        {
            // Resolves the process by name, throwing if it is unknown, then searches its stages by
            // number.
            Act.Framework.Opportunities.Process process = GetProcess(processName);
            return GetStage(process, stageNumber);
        }

        /// <summary>
        /// Gets the stage (e.g. "Suspect") by stage number in the process (e.g. "New Business Acquisition").
        /// </summary>
        /// <param name="process"></param>
        /// <param name="stageNumber"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.Stage GetStage(Process process, int stageNumber)
        {
            // Matches each stage's Number property, not its array position, so stage number 1 need
            // not be stages[0]; no match throws.
            int index;
            Act.Framework.Opportunities.Stage[] stages = process.Stages;

            for (index = 0; index < stages.Length; index++)
            {
                Act.Framework.Opportunities.Stage stage = stages[index];
                if (stage.Number == stageNumber)
                {
                    return stage;
                }
            }

            throw new Exception(string.Format("Stage number not found in process {0}: {1}", process.Name, stageNumber));
        }

        /// <summary>
        /// Convert an integer status number to its string equivalent
        /// </summary>
        /// <param name="statusNumber"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string StatusNumberToString(int statusNumber)
        {
            string statusString;
            // Maps the four OpportunityStatus values to display text, with "Closed Won" and
            // "Closed Lost" for Won and Lost; any other number gives an empty string.
            switch (statusNumber)
            {
                case (System.Int32)Act.Framework.Opportunities.OpportunityStatus.InProgress:
                    statusString = "InProgress";
                    break;
                case (System.Int32)Act.Framework.Opportunities.OpportunityStatus.Won:
                    statusString = "Closed Won";
                    break;
                case (System.Int32)Act.Framework.Opportunities.OpportunityStatus.Lost:
                    statusString = "Closed Lost";
                    break;
                case (System.Int32)Act.Framework.Opportunities.OpportunityStatus.Inactive:
                    statusString = "Inactive";
                    break;
                default:
                    statusString = "";
                    break;
            }
            return statusString;
        }

        /// <summary>
        /// Convert a string status to its integer equivalent
        /// </summary>
        /// <param name="statusString"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Act.Framework.Opportunities.OpportunityStatus GetOpportunityStatus(string statusString)
        {
            // Reverses StatusNumberToString using exact, case-sensitive text. Anything else,
            // including "", "Won" or "inprogress", falls back to InProgress, so an unrecognised
            // number passed through StatusNumberToString and back ends up as InProgress.
            switch (statusString)
            {
                case "InProgress":
                    return OpportunityStatus.InProgress;
                case "Closed Lost":
                    return OpportunityStatus.Lost;
                case "Closed Won":
                    return OpportunityStatus.Won;
                case "Inactive":
                    return OpportunityStatus.Inactive;
                default:
                    return OpportunityStatus.InProgress;
            }
        }
    }
}
