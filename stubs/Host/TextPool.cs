// Stand-in for the CAD host's text pool: the language-dependent texts behind the numeric text ids
// that dialogs show. The host loads them from its language files; without a host no text is loaded,
// so every id answers null (no text).
public static class HostTextPool
{
    public static string GetText(uint textId)
    {
        return null;
    }
}
