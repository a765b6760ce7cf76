using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key and language type, read from the table Resources/Language.txt: one row a key,
/// "key|type 1|type 2|...|type 14", '#' starts a comment line.
/// </summary>
public static class Language
{
    /// <summary>
    /// PlayerPrefs key of the chosen type.
    /// </summary>
    public const string LanguageTag = "LanguageType";
    public const string buyfail = "buyfail";

    /// <summary>
    /// 1 ChineseSimplified, 2 ChineseTraditional, 3 English, 4 Japanese, 5 Korean, ... as in lts.
    /// </summary>
    public static int Type = 1;

    /// <summary>
    /// The engine's SystemLanguage names; the index is the type. Index 0 is unused.
    /// </summary>
    public static readonly string[] lts = new string[]
    {
        "", "ChineseSimplified", "ChineseTraditional", "English", "Japanese", "Korean", "French", "German",
        "Spanish", "Portuguese", "Russian", "Italian", "Thai", "Vietnamese", "Indonesian"
    };

    private static Dictionary<string, string[]> table = new Dictionary<string, string[]>();

    public static void Init()
    {
        table.Clear();
        TextAsset asset = Resources.Load("Language") as TextAsset;
        if (asset == null)
        {
            Debug.LogError("Language: no table");
            return;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            string row = line.TrimEnd('\r');
            if (row.Length == 0 || row.StartsWith("#"))
            {
                continue;
            }
            string[] cols = row.Split('|');
            table[cols[0]] = cols;
        }
    }

    /// <summary>
    /// The text for the current type, the type 1 text when that one is missing, else the key.
    /// </summary>
    public static string GetLanguage(string key)
    {
        string[] cols;
        if (!table.TryGetValue(key, out cols))
        {
            return key;
        }
        if (Type > 0 && Type < cols.Length && cols[Type].Length > 0)
        {
            return cols[Type];
        }
        return cols.Length > 1 ? cols[1] : key;
    }
}
