namespace ValroTix.Core
{
    /// <summary>
    /// A class representing an item in a pick list.
    /// </summary>
    public class PickListItemValue
    {
        /// <summary>
        /// Gets or sets the value of the pick list item.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets the description of the pick list item.
        /// </summary>
        public object Description { get; set; }

        /// <summary>
        /// Constructor for the <see cref="PickListItemValue"/> class.
        /// </summary>
        public PickListItemValue()
        {
            
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // An empty or missing description shows the value alone, so "5" rather than "5 - ".
            // Value must not be null, since it is always converted to text.
            if (Description == null || Description.ToString() == "")
            {
                return Value.ToString();
            }
            else
                return Value.ToString() + " - " + Description.ToString();
        }
    }
}
