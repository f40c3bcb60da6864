// Stand-in for the store of the hidden strings of MainForm2's copy. It decodes nothing and holds no text:
// every key gives the empty string, so what the code reads through it stays blank.
internal static class IntegrityGuard
{
    public static string rn(int key)
    {
        return string.Empty;
    }
}
