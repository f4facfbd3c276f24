// Stand-in for the CRM SDK's lookup criterion: column, operator and value, and how it joins the next criterion.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Act.Framework.Lookups
{
    public class Criteria
    {
        /// <summary>Parentheses a criterion closes after itself (callers pass the number of them).</summary>
        public enum PreOrPostParens : byte
        {
            None, One, Two, Three
        }

        public Criteria(LogicalOperator logicalOperator, int openParentheses, int closeParentheses, CriteriaColumn column, OperatorEnum op, object value)
        {
            LogicalOperator = logicalOperator;
            OpenParentheses = openParentheses;
            CloseParentheses = closeParentheses;
            Column = column;
            Operator = op;
            Value = value;
        }

        public LogicalOperator LogicalOperator { get; set; }
        public CriteriaColumn Column { get; }
        internal int OpenParentheses { get; }
        internal int CloseParentheses { get; }
        public OperatorEnum Operator { get; }
        public object Value { get; }

        internal bool Test(Dictionary<string, object> row)
        {
            object field;
            // ANY_ADDRESS stands for every e-mail column of the record: one passing is enough.
            if (Column.ColumnName == LookupManager.AnyAddress)
            {
                foreach (var pair in row)
                    if (pair.Key.IndexOf("EMAIL", StringComparison.OrdinalIgnoreCase) >= 0 && Test(pair.Value, Operator, Value)) return true;
                return false;
            }
            row.TryGetValue(Column.ColumnName, out field);
            return Test(field, Operator, Value);
        }

        /// <summary>Whether a field value passes an operator and value; text compares without case.</summary>
        internal static bool Test(object field, OperatorEnum op, object value)
        {
            string text = Convert.ToString(field, CultureInfo.InvariantCulture) ?? "";
            string wanted = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            if (op == OperatorEnum.IsNotEmpty || op == OperatorEnum.opcIsNotEmpty || op == OperatorEnum.Some)
                return text.Length > 0;
            if (value is ValueEnum)
                return (ValueEnum)value == ValueEnum.fvEmpty ? text.Length == 0 : text.Length > 0;
            switch (op)
            {
                case OperatorEnum.Equal:
                case OperatorEnum.EqualTo:
                case OperatorEnum.ItemIsEqualTo:
                    return string.Equals(text, wanted, StringComparison.OrdinalIgnoreCase);
                case OperatorEnum.Contains:
                case OperatorEnum.Like:
                    return text.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0;
                case OperatorEnum.StartsWith:
                    return text.StartsWith(wanted, StringComparison.OrdinalIgnoreCase);
                case OperatorEnum.GreaterThan:
                case OperatorEnum.Higher:
                case OperatorEnum.After:
                    return Compare(field, value) > 0;
                case OperatorEnum.GreaterOrEqualThan:
                    return Compare(field, value) >= 0;
                case OperatorEnum.Lower:
                case OperatorEnum.Before:
                    return Compare(field, value) < 0;
                case OperatorEnum.LessOrEqualThan:
                    return Compare(field, value) <= 0;
                default:
                    return false;
            }
        }

        private static int Compare(object field, object value)
        {
            if (field is DateTime) return ((DateTime)field).CompareTo(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
            if (field is decimal || field is int || field is double) return Convert.ToDecimal(field).CompareTo(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
            return string.Compare(Convert.ToString(field, CultureInfo.InvariantCulture), Convert.ToString(value, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
        }
    }
}
