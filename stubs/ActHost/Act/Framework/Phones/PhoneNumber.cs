// Stand-in for the CRM SDK's phone number: its country code, the number as written and the number as entered.
using System.Linq;

namespace Act.Framework.Phones
{
    public class PhoneNumber
    {
        public PhoneNumber(string formattedNumber, string rawNumber, Mask mask, int countryCode)
        {
            FormattedNumber = formattedNumber;
            RawNumber = rawNumber;
            Mask = mask;
            CountryCode = countryCode;
        }

        public int CountryCode { get; }
        public string FormattedNumber { get; }
        public string RawNumber { get; }
        public Mask Mask { get; }

        /// <summary>"+44 20 7946 0000" gives country code 44 and number "20 7946 0000"; a number without "+" is taken as country code 1.</summary>
        internal static PhoneNumber Parse(string text)
        {
            text = (text ?? "").Trim();
            if (!text.StartsWith("+")) return new PhoneNumber(text, text, new Mask(), 1);
            string code = new string(text.Skip(1).TakeWhile(char.IsDigit).ToArray());
            string number = text.Substring(1 + code.Length).Trim();
            return new PhoneNumber(number, number, new Mask(), code.Length == 0 ? 1 : int.Parse(code));
        }

        public override string ToString() => "+" + CountryCode + " " + FormattedNumber;
    }
}
