/*
 * Plain data holders for layout appearance settings and link-field settings, meant to be
 * serialized with Newtonsoft.Json. LayoutAppearanceSchema keeps a font, colours and style plus a
 * CustomAppearanceOptions object of on/off flags. LinkFieldProperties stores a table name and ID
 * and derives its pick-from name and link type from that table name.
 */
using Newtonsoft.Json;
using System.Drawing;

namespace ValroTix.Core
{
    public class LayoutAppearanceSchema
    {
        private Font _Font;
        /// <summary>
        /// Colours are held as plain int values, not as Color objects.
        /// </summary>
        private int _BackColor;
        private int _BackColor2;
        private int _ForeColor;
        private int _BorderColor;
        private FontStyle _FontStyleDelta;
        private CustomAppearanceOptions _Options;

        public Font Font { get => _Font; set => _Font = value; }
        public int BackColor { get => _BackColor; set => _BackColor = value; }
        public int BackColor2 { get => _BackColor2; set => _BackColor2 = value; }
        public int ForeColor { get => _ForeColor; set => _ForeColor = value; }
        public int BorderColor { get => _BorderColor; set => _BorderColor = value; }
        public FontStyle FontStyleDelta { get => _FontStyleDelta; set => _FontStyleDelta = value; }
        public CustomAppearanceOptions Options { get => _Options; set => _Options = value; }

        public LayoutAppearanceSchema()
        {
            // A new schema starts with a non-null Options whose flags are all false. The setter
            // can still replace it with null.
            Options = new CustomAppearanceOptions();
        }
    }

    public class CustomAppearanceOptions
    {
        private bool _UseBackColor;
        private bool _UseBorderColor;
        private bool _UseTextOptions;
        private bool _UseForeColor;
        private bool _UseImage;
        private bool _UseFont;

        public bool UseBackColor { get => _UseBackColor; set => _UseBackColor = value; }
        public bool UseBorderColor { get => _UseBorderColor; set => _UseBorderColor = value; }
        public bool UseTextOptions { get => _UseTextOptions; set => _UseTextOptions = value; }
        public bool UseForeColor { get => _UseForeColor; set => _UseForeColor = value; }
        public bool UseImage { get => _UseImage; set => _UseImage = value; }
        public bool UseFont { get => _UseFont; set => _UseFont = value; }
    }

    public class LinkFieldProperties
    {
        private string _TableName;
        public string TableName { get => _TableName; set => _TableName = value; }
        /// <summary>The link field's own ID, the kind of record it picks from (its table) and the host's link type of that kind.</summary>
        public System.Guid Guid { get; set; }
        /// <summary>
        /// JsonIgnore keeps these computed members out of the JSON, so only TableName and Guid are
        /// written.
        /// </summary>
        [JsonIgnore]
        public string PickFrom => TableName;
        /// <summary>
        /// The link type is worked out again from TableName on every read, so it follows any later
        /// change to the table name.
        /// </summary>
        [JsonIgnore]
        public Act.Framework.Database.LinkType LinkType => Act.Framework.Database.LinkType.ForTable(TableName);
        public LinkFieldProperties()
        {
            // TableName starts as an empty string instead of null.
            TableName = "";
        }
    }
}
