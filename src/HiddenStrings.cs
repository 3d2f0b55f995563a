// Plain stand-in for the program's hidden-string table. It decodes nothing:
// GetString(id) returns the placeholder "STR_" + id and nsualCT6S6 always returns false.
// No real string or resource is recovered here.
namespace HiddenStrings
{
    internal static class StringTable
    {
        internal static string GetString(int id)
        {
            return "STR_" + id;
        }

        internal static bool nsualCT6S6(int id)
        {
            return false;
        }
    }
}
