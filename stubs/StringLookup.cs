// Stand-in for the program's hidden string table. Nothing is decoded: each id returns its own text,
// so every hidden string is a distinct key (resource names, object names, settings, menu texts).
using System.Globalization;

namespace Utility
{
    public static class StringLookup
    {
        public static string cm(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
