namespace ValroTix.Controls
{
    /// <summary>Where and how large a record form was when the user closed it.</summary>
    public class FormPropertiesObject
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        // The same place under the names the form's helpers use.
        public int XLocation { get { return Left; } set { Left = value; } }
        public int YLocation { get { return Top; } set { Top = value; } }
    }
}
