/*
 * One condition row of a saved query: optional opening and closing bracket text, a field name, an
 * operator, a value and an And/Or connective. Every part except the operator is kept as text.
 */
namespace ValroTix.Shared
{
    public class QueryLineItem
    {
        private string _LBracket;
        public string LBracket
        {
            get { return _LBracket; }
            set { _LBracket = value; }
        }
        private string _FieldName;
        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }
        private QueryOperator _OperatorObject;
        public QueryOperator OperatorObject
        {
            get { return _OperatorObject; }
            set { _OperatorObject = value; }
        }
        private string _Value;
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        private string _RBracket;
        public string RBracket
        {
            get { return _RBracket; }
            set { _RBracket = value; }
        }
        private string _AndOr;
        public string AndOr
        {
            get { return _AndOr; }
            set { _AndOr = value; }
        }

        /// <summary>
        /// Sets every string to empty and the operator to one built from QueryOperatorEnum.None, so
        /// a new row holds no nulls. A row that Json.NET reads from a file keeps these defaults for
        /// any property the file leaves out.
        /// </summary>
        public QueryLineItem()
        {
            this.LBracket = "";
            this.FieldName = "";
            this.OperatorObject = new QueryOperator(QueryOperatorEnum.None);
            this.Value = "";
            this.RBracket = "";
            this.AndOr = "";
        }
    }
}
