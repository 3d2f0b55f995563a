// Plain stand-in for the obfuscated build's hidden-string class. It decodes nothing:
// lRtaW9Zmr1(id) returns the placeholder "STR_" + id (the first commit's own placeholder form)
// and nsualCT6S6 always returns false. No real string or resource is recovered here.
namespace dl4pTOyHsMQbSo8Rxd
{
    internal static class bymALRf1lpiBkvXQPs
    {
        internal static string lRtaW9Zmr1(int id)
        {
            return "STR_" + id;
        }

        internal static bool nsualCT6S6(int id)
        {
            return false;
        }
    }
}
