namespace ValroTix.Controls
{
    /// <summary>A value a grid cell holds for a linked record: the record's ID (Data) and the text shown for it.</summary>
    public class DataResult
    {
        public object Data { get; set; }
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
