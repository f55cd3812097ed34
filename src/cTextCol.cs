/// <summary>
/// Rich-text colour tags.
/// </summary>
public static class cTextCol
{
    /// <summary>
    /// Each helper wraps the text in a rich-text colour tag; any tags already inside the text are
    /// left as they are.
    /// </summary>
    public static string gold(string sIn) { return "<color=#FFD700>" + sIn + "</color>"; }
    public static string green(string sIn) { return "<color=#40C040>" + sIn + "</color>"; }
    public static string red(string sIn) { return "<color=#FF4040>" + sIn + "</color>"; }
}
