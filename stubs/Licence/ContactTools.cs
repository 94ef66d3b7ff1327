// ContactTools: keyword handling of the text selected in a company's journal (FormContact.Special).
// KeyWord is real. MakeLicense and MakeLicense9 are STAND-INS for the maker's licence key makers:
// they make no key and return an empty text, so nothing is put in front of the journal.
namespace YodaLib
{
    public static class ContactTools
    {
        /// <summary>
        /// Which job the selected text asks for: 3 a licence request for version 9, 1 a licence
        /// request, 2 a mail header holding an address ([...@...] or &lt;...@...&gt;), 0 none.
        /// </summary>
        public static int KeyWord(string Txt)
        {
            if (Txt == null) return 0;
            string T = Txt.ToUpper();
            bool Licence = T.Contains("LICENCE") || T.Contains("LICENSE");
            if (Licence && (T.Contains("LICENCE 9") || T.Contains("LICENSE 9") || T.Contains("V9"))) return 3;
            if (Licence) return 1;
            int At = T.IndexOf('@');
            if (At > 0 && ((T.IndexOf('[') >= 0 && T.IndexOf('[') < At) || (T.IndexOf('<') >= 0 && T.IndexOf('<') < At))) return 2;
            return 0;
        }

        /// <summary>Stand-in: makes no licence key.</summary>
        public static string MakeLicense(string Txt)
        {
            return "";
        }

        /// <summary>Stand-in: makes no licence key (version 9).</summary>
        public static string MakeLicense9(string Txt)
        {
            return "";
        }
    }
}
