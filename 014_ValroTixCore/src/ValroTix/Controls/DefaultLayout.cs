#region Using Directives


using ValroTix.Utilities;
#endregion


namespace ValroTix.Controls
{
    /// <summary>
    /// Plain holder with no validation; both names stay null until set.
    /// </summary>
    public  class DefaultLayout
	{
  		#region Methods (1) 


		// Public Methods (1) 

        /// <summary>
        /// Initializes a new instance of the DefaultLayout class.
        /// </summary>
        public DefaultLayout()
        {
        }
  		#endregion Methods 

		#region Fields (1) 

 		#region Fields (1) 

        /// <summary>
        /// The _table name
        /// </summary>
        private string _tableName;

        /// <summary>
        /// Gets or sets the name of the table.
        /// </summary>
        /// <value>
        /// The name of the table.
        /// </value>
        public string TableName { get { return _tableName; } set { _tableName = value; } }
        /// <summary>
        /// The _layout name
        /// </summary>
        private string _layoutName;

        /// <summary>
        /// Gets or sets the name of the layout.
        /// </summary>
        /// <value>
        /// The name of the layout.
        /// </value>
        public string LayoutName { get { return _layoutName; } set { _layoutName = value; } }
        /// <summary>
        /// Alias of LayoutName, left out of JSON so the value is written once and only LayoutName
        /// sets it on reading.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string DefaultLayoutName { get { return LayoutName; } set { LayoutName = value; } }

        #endregion Fields 
		#endregion Fields 
	}
}
