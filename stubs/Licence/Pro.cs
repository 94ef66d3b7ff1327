// Stand-in for the maker's licence check (Pro.Auto2). The real check reads a licence key from the
// ini file and asks the maker's licence service; here it ALWAYS REFUSES (returns 0), so the
// program's licence gate stays in force. It records nothing.
namespace SoltiLib
{
    public static class Pro
    {
        /// <summary>Licence level of the product under the ini file's key; always 0 (no licence).</summary>
        public static int Auto2(string iniPath, string key, int product)
        {
            return 0;
        }
    }
}
