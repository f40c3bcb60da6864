// Stand-in for the store of the resize component's hidden strings. It decodes nothing and holds
// no text: every key gives the empty string.
namespace Brarevia.NetResize
{
    internal static class StringTable
    {
        public static string GetString(int key)
        {
            return string.Empty;
        }
    }
}
