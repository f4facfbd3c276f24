// Stand-in for the CRM SDK's phone number: a country code and the number as written.
using System.Linq;

namespace Act.Framework.Phones
{
    public class PhoneNumber
    {
        internal PhoneNumber(string countryCode, string formattedNumber)
        {
            CountryCode = countryCode;
            FormattedNumber = formattedNumber;
        }

        public string CountryCode { get; }
        public string FormattedNumber { get; }

        /// <summary>"+44 20 7946 0000" gives country code 44; a number without "+" is taken as country code 1.</summary>
        internal static PhoneNumber Parse(string text)
        {
            text = (text ?? "").Trim();
            if (!text.StartsWith("+")) return new PhoneNumber("1", text);
            string code = new string(text.Skip(1).TakeWhile(char.IsDigit).ToArray());
            return new PhoneNumber(code, text.Substring(1 + code.Length).Trim());
        }

        public override string ToString() => "+" + CountryCode + " " + FormattedNumber;
    }
}
