// Stand-in for the Infragistics.Win colour collections base: a fixed list of colours a colour list shows.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public abstract class ColorsCollectionBase : IEnumerable
    {
        private readonly List<Color> colors = new List<Color>();

        protected ColorsCollectionBase(bool systemColors)
        {
            foreach (KnownColor known in System.Enum.GetValues(typeof(KnownColor)))
            {
                Color color = Color.FromKnownColor(known);
                if (color.IsSystemColor == systemColors && known != KnownColor.Transparent)
                    this.colors.Add(color);
            }
        }

        public int Count { get { return this.colors.Count; } }

        public Color this[int index] { get { return this.colors[index]; } }

        public IEnumerator GetEnumerator() { return this.colors.GetEnumerator(); }
    }
}
