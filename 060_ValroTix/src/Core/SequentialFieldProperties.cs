/*
 * Holds settings for a sequential value: a text prefix and suffix, an initial number and a minimum
 * digit count.
 */
namespace ValroTix.Core
{
    public class SequentialFieldProperties
    {
        private string prefix;
        private string suffix;
        private int initialValue;
        private int minimumDigits;

        public string Prefix
        {
            get { return prefix; }
            set { prefix = value; }
        }

        public string Suffix
        {
            get { return suffix; }
            set { suffix = value; }
        }

        public int InitialValue
        {
            get { return initialValue; }
            set { initialValue = value; }
        }

        public int MinimumDigits
        {
            get { return minimumDigits; }
            set { minimumDigits = value; }
        }

        /// <summary>
        /// Prefix and Suffix start null and both numbers zero; the setters accept any int,
        /// negatives included.
        /// </summary>
        public SequentialFieldProperties()
        {
        }
    }
}
