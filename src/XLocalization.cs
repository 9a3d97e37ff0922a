using System.Collections.Generic;
using System.IO;

/// <summary>
/// Texts by id, read from Localization.txt (lines of id=text) shipped inside the game's assembly.
/// </summary>
public static class XLocalization
{
    private static Dictionary<string, string> _texts;

    /// <summary>An unknown id comes back unchanged, so texts pass through as they are.</summary>
    public static string Get(string id)
    {
        if (_texts == null)
        {
            _texts = new Dictionary<string, string>();
            using (var reader = new StreamReader(typeof(XLocalization).Assembly.GetManifestResourceStream("Game.Localization.txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int split = line.IndexOf('=');
                    if (split > 0) _texts[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
        }
        string text;
        return _texts.TryGetValue(id, out text) ? text : id;
    }
}
