/*
 * Returns its argument unchanged as the same reference, including null.
 */
namespace NeverTranslateNS
{
    public static class NeverTranslateClass
    {
        public static string NeverTranslate(string s)
        {
            return s;
        }
    }
}
