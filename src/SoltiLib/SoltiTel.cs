using System.Linq;
using System.Text.RegularExpressions;

namespace SoltiLib
{
    /// <summary>Telephone numbers as stored in the contacts (at most 24 characters).</summary>
    public static class SoltiTel
    {
        public const int MAX_LENGTH = 24;

        /// <summary>
        /// Rewrites the number in place. Format 0: left as typed (trimmed). Any other format: a
        /// French number is grouped by pairs, "01 23 45 67 89" (10 digits starting with 0) or
        /// "+33 1 23 45 67 89"; other numbers stay as typed. 0 = done, 1 = longer than 24 characters.
        /// </summary>
        public static int Format(ref string tel, int format)
        {
            tel = (tel ?? "").Trim();
            string digits = new string(tel.Where(char.IsDigit).ToArray());
            if (format != 0 && tel.Length != 0 && Regex.IsMatch(tel, @"^\+?[0-9 .\-/()]+$"))
            {
                if (digits.Length == 10 && digits[0] == '0' && tel[0] != '+')
                    tel = Regex.Replace(digits, "(..)(?!$)", "$1 ");
                else if (digits.Length == 11 && digits.StartsWith("33") && tel[0] == '+')
                    tel = "+33 " + digits[2] + " " + Regex.Replace(digits.Substring(3), "(..)(?!$)", "$1 ");
            }
            return tel.Length > MAX_LENGTH ? 1 : 0;
        }
    }

    /// <summary>Mail addresses.</summary>
    public static class SoltiSmtp
    {
        // name@domain.tld: letters, digits and . _ % + - ' before the @, no dot at either end of
        // the name nor two dots in a row; dot-separated labels of letters, digits and - after it,
        // ending with a label of 2 letters or more.
        static readonly Regex m_Mail = new Regex(
            @"^[A-Za-z0-9_%+'\-]+(\.[A-Za-z0-9_%+'\-]+)*@([A-Za-z0-9]([A-Za-z0-9\-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}$");

        /// <summary>True for one well-formed address; false for null, blank, or a malformed text.</summary>
        public static bool CheckMail(string mail)
        {
            return mail != null && m_Mail.IsMatch(mail.Trim());
        }
    }
}
