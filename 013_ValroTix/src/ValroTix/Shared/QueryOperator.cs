using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using ValroTix.Lang;

namespace ValroTix.Shared
{
    /// <summary>
    /// An enumeration to use for identifying queries such as 
    /// greater than, less than, contains, less than or equal to.
    /// </summary>
    public class QueryOperator : TypeConverter
    {
        /// <summary>
        /// Defaults to the enum's zero value when the parameterless constructor is used.
        /// </summary>
        private QueryOperatorEnum m_Operator;
        #region converter

        /// <summary>
        /// Only string is accepted on top of the base conversions, so property grids and other
        /// designers can turn a typed label into an operator.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if(sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Matching is against the translated label, lower-cased with the current culture,
                // so text saved under one UI language may not resolve under another. No match
                // yields null rather than an exception.
                return GetAllOperators().FirstOrDefault(x => x.ToString().ToLower().Equals(value.ToString().ToLower()));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if(destinationType == typeof(string)) {
                // Returns the translated label from ToString. This assumes value is a
                // QueryOperator or another object whose ToString gives that label; a null value
                // throws.
                return value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        /// <value>The operator.</value>
        public QueryOperatorEnum Operator
        {
            get => m_Operator;
            set => m_Operator = value;
        }
        /// <summary>
        /// Constructor for query operator enumeration
        /// </summary>
        public QueryOperator()
        {
        }
        /// <summary>
        /// Constructor for query operator enumeration.
        /// Initialize to the operator.
        /// </summary>
        /// <param name="Operator">operator from enumeration</param>
        public QueryOperator(QueryOperatorEnum Operator)
        {
            this.Operator = Operator;
        }

        /// <summary>
        /// Gets a list of all query operators.
        /// </summary>
        /// <returns>query operators</returns>
        public static List<QueryOperator> GetAllOperators()
        {
            var listobj = new List<QueryOperator>();

            // Every enum member is included, None too, in declaration order. Adding an enum member
            // therefore makes it available to string lookup, but it only gets a non-empty label
            // once ToString handles it.
            var values = Enum.GetValues(typeof (QueryOperatorEnum));
            // Casting each boxed value back to QueryOperatorEnum lets the constructor take it
            // directly.
            foreach (QueryOperatorEnum operatr in values)
            {
                var obj = new QueryOperator(operatr);
                listobj.Add(obj);
            }
            return listobj;
        }

        /// <summary>
        /// Gets a list of operators for Character (string) data
        /// </summary>
        /// <returns>list of operators</returns>
        public static List<QueryOperator> GetCharOperators()
        {
            var listobj = new List<QueryOperator>();

            // Each call returns a new list of new instances, so callers may change the list
            // without affecting other callers. Entry order is the order the choices are offered
            // in.
            listobj.Add(new QueryOperator(QueryOperatorEnum.EqualTo));
            listobj.Add(new QueryOperator(QueryOperatorEnum.Contains));
            listobj.Add(new QueryOperator(QueryOperatorEnum.DoesNotContain));
            listobj.Add(new QueryOperator(QueryOperatorEnum.ContainsData));
            listobj.Add(new QueryOperator(QueryOperatorEnum.DoesNotContainData));
            listobj.Add(new QueryOperator(QueryOperatorEnum.EndsWith));
            listobj.Add(new QueryOperator(QueryOperatorEnum.GreaterThan));
            listobj.Add(new QueryOperator(QueryOperatorEnum.GreaterThanOrEqualTo));
            listobj.Add(new QueryOperator(QueryOperatorEnum.LessThan));
            listobj.Add(new QueryOperator(QueryOperatorEnum.LessThanOrEqualTo));
            listobj.Add(new QueryOperator(QueryOperatorEnum.NotEqualTo));
            listobj.Add(new QueryOperator(QueryOperatorEnum.StartsWith));

            return listobj;
        }

        /// <summary>
        /// Gets a list for query operators for Numeric data.
        /// </summary>
        /// <returns>A list of query operators</returns>
        public static List<QueryOperator> GetNumericOperators()
        {
            var listobj = new List<QueryOperator>();
            
            // Text-only matches (Contains, StartsWith, EndsWith) are left out of the numeric set.
            listobj.Add(new QueryOperator(QueryOperatorEnum.ContainsData));
            listobj.Add(new QueryOperator(QueryOperatorEnum.DoesNotContainData));
            listobj.Add(new QueryOperator(QueryOperatorEnum.EqualTo));
            listobj.Add(new QueryOperator(QueryOperatorEnum.GreaterThan));
            listobj.Add(new QueryOperator(QueryOperatorEnum.GreaterThanOrEqualTo));
            listobj.Add(new QueryOperator(QueryOperatorEnum.LessThan));
            listobj.Add(new QueryOperator(QueryOperatorEnum.LessThanOrEqualTo));
            listobj.Add(new QueryOperator(QueryOperatorEnum.NotEqualTo));
            
            return listobj;
        }

        /// <summary>
        /// Gets a list for query operators for yes/no data.
        /// </summary>
        /// <returns>A list of query operators</returns>
        public static List<QueryOperator> GetYesNoOperators()
        {
            var listobj = new List<QueryOperator>();
            // Yes/no fields offer only equality.
            listobj.Add(new QueryOperator(QueryOperatorEnum.EqualTo));
            return listobj;
        }
        /// <summary>
        /// Gets the date operators.
        /// </summary>
        /// <returns>List of applicable query operators</returns>
        public static List<QueryOperator> GetDateOperators()
        {
            var listobj = new List<QueryOperator>();

            // The "days" and "number" operators (AfterNext, WithinLast, DayEquals and the like)
            // take a count or a date part as their operand, while CurrentMonth, LastYear and
            // similar ones are relative to the current date.
            listobj.Add(new QueryOperator(QueryOperatorEnum.AfterNext));
            listobj.Add(new QueryOperator(QueryOperatorEnum.ContainsData));
            listobj.Add(new QueryOperator(QueryOperatorEnum.DayEquals));
            listobj.Add(new QueryOperator(QueryOperatorEnum.DoesNotContainData));
            listobj.Add(new QueryOperator(QueryOperatorEnum.EqualTo));
            listobj.Add(new QueryOperator(QueryOperatorEnum.MonthEquals));
            listobj.Add(new QueryOperator(QueryOperatorEnum.CurrentMonth));
            listobj.Add(new QueryOperator(QueryOperatorEnum.LastMonth));
            listobj.Add(new QueryOperator(QueryOperatorEnum.NextMonth));
            listobj.Add(new QueryOperator(QueryOperatorEnum.NotEqualTo));
            listobj.Add(new QueryOperator(QueryOperatorEnum.OlderThan));
            listobj.Add(new QueryOperator(QueryOperatorEnum.OnOrAfter));
            listobj.Add(new QueryOperator(QueryOperatorEnum.OnOrBefore));
            listobj.Add(new QueryOperator(QueryOperatorEnum.WithinLast));
            listobj.Add(new QueryOperator(QueryOperatorEnum.WithinNext));
            listobj.Add(new QueryOperator(QueryOperatorEnum.YearEquals));
            listobj.Add(new QueryOperator(QueryOperatorEnum.CurrentYear));
            listobj.Add(new QueryOperator(QueryOperatorEnum.LastYear));
            listobj.Add(new QueryOperator(QueryOperatorEnum.NextYear));

            return listobj;
        }

        /// <summary>
        /// To the string
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            switch (Operator)
            {
                case QueryOperatorEnum.None:
                    // None, and any value without a case below, produce an empty label. Because
                    // ConvertFrom and FromString match on labels, every operator that must
                    // round-trip through text needs its own case and a distinct label.
                    return "";
                case QueryOperatorEnum.Contains:
                    return Strings.QueryOperator_ToString_Contains;
                case QueryOperatorEnum.ContainsData:
                    return Strings.QueryOperator_ToString_Contains_Data;
                case QueryOperatorEnum.DoesNotContain:
                    return Strings.QueryOperator_ToString_Does_Not_Contain;
                case QueryOperatorEnum.DoesNotContainData:
                    return Strings.QueryOperator_ToString_Does_Not_Contain_Data;
                case QueryOperatorEnum.EndsWith:
                    return Strings.QueryOperator_ToString_Ends_With;
                case QueryOperatorEnum.EqualTo:
                    return Strings.QueryOperator_ToString_Equal_To;
                case QueryOperatorEnum.GreaterThan:
                    return Strings.QueryOperator_ToString_Greater_Than;
                case QueryOperatorEnum.GreaterThanOrEqualTo:
                    return Strings.QueryOperator_ToString_Greater_Than_Or_Equal_To;
                case QueryOperatorEnum.LessThan:
                    return Strings.QueryOperator_ToString_Less_Than;
                case QueryOperatorEnum.LessThanOrEqualTo:
                    return Strings.QueryOperator_ToString_Less_Than_Or_Equal_To;
                case QueryOperatorEnum.NotEqualTo:
                    return Strings.QueryOperator_ToString_Not_Equal_To;
                case QueryOperatorEnum.StartsWith:
                    return Strings.QueryOperator_ToString_Starts_With;

                case QueryOperatorEnum.AfterNext:
                    return Strings.QueryOperator_ToString_After_Next__days_;
                case QueryOperatorEnum.DayEquals:
                    return Strings.QueryOperator_ToString_Day_Equals__number_;
                case QueryOperatorEnum.MonthEquals:
                    return Strings.QueryOperator_ToString_Month_Equals__number_;
                case QueryOperatorEnum.OlderThan:
                    return Strings.QueryOperator_ToString_Older_Than__days_;
                case QueryOperatorEnum.OnOrAfter:
                    return Strings.QueryOperator_ToString_On_or_After;
                case QueryOperatorEnum.OnOrBefore:
                    return Strings.QueryOperator_ToString_On_or_Before;
                case QueryOperatorEnum.WithinLast:
                    return Strings.QueryOperator_ToString_Within_Last__days_;
                case QueryOperatorEnum.WithinNext:
                    return Strings.QueryOperator_ToString_Within_Next__days_;
                case QueryOperatorEnum.YearEquals:
                    return Strings.QueryOperator_ToString_Year_Equals__number_;
                case QueryOperatorEnum.CurrentMonth:
                    return Strings.QueryOperator_ToString_Current_Month;
                case QueryOperatorEnum.LastMonth:
                    return Strings.QueryOperator_ToString_Last_Month;
                case QueryOperatorEnum.NextMonth:
                    return Strings.QueryOperator_ToString_Next_Month;
                case QueryOperatorEnum.CurrentYear:
                    return Strings.QueryOperator_ToString_Current_Year;
                case QueryOperatorEnum.LastYear:
                    return Strings.QueryOperator_ToString_Last_Year;
                case QueryOperatorEnum.NextYear:
                    return Strings.QueryOperator_ToString_Next_Year;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <remarks>
        /// This object only deals with strings.  So all other object types will be directly
        /// converted, but only if they are not null.
        /// 
        /// This method is required so that the composite __TACT query control will be able to
        /// tell which of the choices is selected.
        /// </remarks>
        public override bool Equals(object o)
        {
            if(o != null) {
                // Another QueryOperator is equal when it holds the same operator. Any other object
                // is compared by the enum member name (e.g. "EqualTo") with o.ToString(), not
                // the translated label that this class's ToString returns.
                if (o is QueryOperator other) {
                    return Operator == other.Operator;
                }
                return Operator.ToString().Equals(o.ToString());
            }
            return false;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes the enum member name, so two instances with the same Operator always hash
            // alike, matching the left-hand side used by Equals.
            return Operator.ToString().GetHashCode();
        }

        /// <summary>
        /// Gets the query operator from a string.
        /// </summary>
        /// <param name="value">string to convert</param>
        /// <returns>query operator</returns>
        /// <remarks>If the operator cannot be resolved then null is returned</remarks>
        public static QueryOperator FromString(string value)
        {
            // Same lookup as ConvertFrom. A null value throws on ToLower, and an unmatched value
            // returns null. The None operator's label is "", so an empty string resolves to None
            // if None is among the enum values.
            return GetAllOperators().FirstOrDefault(x => x.ToString().ToLower().Equals(value.ToLower()));
        }
    }
}
