/*
 * Adds a Clear extension that empties a StringBuilder by removing its full length.
 */
namespace StringBuilderExtention
{
    public static class SBExtensions
    {
        public static void Clear(this System.Text.StringBuilder _sb)
        {
            _sb.Remove(0, _sb.Length);
        }
    }
}
