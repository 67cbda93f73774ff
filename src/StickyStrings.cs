/*
 * Memoizes lower- and upper-case conversions in two static dictionaries, so equal inputs return
 * the same stored string. Entries are never removed, and a null input throws from the dictionary
 * lookup.
 */
using System.Collections.Generic;

public static class StickyStrings
{
    private static Dictionary<string, string> lowerCaseStrings = new Dictionary<string, string>();
    private static Dictionary<string, string> upperCaseStrings = new Dictionary<string, string>();

    public static string ToStickyLower(this string orig)
    {
        string newString;
        if (!lowerCaseStrings.TryGetValue(orig, out newString))
        {
            newString = orig.ToLower();
            // Runs only after a failed lookup, so Add never meets a duplicate key.
            lowerCaseStrings.Add(orig, newString);
        }

        return newString;
    }

    public static string ToStickyUpper(this string orig)
    {
        string newString;
        if (!upperCaseStrings.TryGetValue(orig, out newString))
        {
            newString = orig.ToUpper();
            upperCaseStrings.Add(orig, newString);
        }

        return newString;
    }
}
