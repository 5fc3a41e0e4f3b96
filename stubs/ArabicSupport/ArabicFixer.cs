// Stand-in for the ArabicSupport plug-in: a plain replacement that drops the harakat (U+064B to
// U+0652) when showTashkeel is false and writes 0-9 as Arabic-Indic digits when useHinduNumbers is
// true. Letter joining (contextual forms and right-to-left order) is left out.
using System.Linq;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            return new string(str.Where(c => showTashkeel || c < '\u064B' || c > '\u0652')
                .Select(c => useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + '\u0660') : c).ToArray());
        }
    }
}
