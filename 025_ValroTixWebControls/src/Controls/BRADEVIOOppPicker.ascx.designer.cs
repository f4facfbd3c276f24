namespace ValroTix.Web.Controls.Controls {
    
    
    /// <summary>
    /// BRADEVIOOppPicker class.
    /// </summary>
    public partial class BRADEVIOOppPicker {
        
        /// <summary>
        /// OppLinkCallback control.
        /// </summary>
        protected global::DevExpress.Web.ASPxCallback OppLinkCallback;
        
        /// <summary>
        /// tbTableName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField tbTableName;
        
        /// <summary>
        /// ASPxTextBox1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox ASPxTextBox1;
        
        /// <summary>
        /// Button1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button Button1;
        
        /// <summary>
        /// Button2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
