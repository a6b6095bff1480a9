using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by id from the language table Resources/LocalModels/Z_Language.txt: tab-separated, the first
/// line holds the field names (ID, then one column per LanguageType name), one row per text id.
/// The column used is the current language of LanguageDataModule.
/// </summary>
public class ZLanguageManager
{
    private const string TablePath = "LocalModels/Z_Language";

    private static Dictionary<string, Dictionary<int, string>> m_columns;

    /// <summary>
    /// Reads the language table; GetInfoByID reads it on first use if this has not run.
    /// </summary>
    public static void LoadTable()
    {
        string[] lines = Resources.Load<TextAsset>(TablePath).text.Replace("\r", "").Split('\n');
        string[] fields = lines[0].Split('\t');
        Dictionary<string, Dictionary<int, string>> columns = new Dictionary<string, Dictionary<int, string>>();
        for (int f = 1; f < fields.Length; f++)
        {
            columns[fields[f]] = new Dictionary<int, string>();
        }
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                continue;
            }
            string[] values = lines[i].Split('\t');
            int id = int.Parse(values[0]);
            for (int f = 1; f < fields.Length && f < values.Length; f++)
            {
                columns[fields[f]][id] = values[f];
            }
        }
        m_columns = columns;
    }

    public static string GetInfoByID(int id)
    {
        if (m_columns == null)
        {
            LoadTable();
        }
        LanguageType language = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage;
        Dictionary<int, string> column;
        if (!m_columns.TryGetValue(language.ToString(), out column))
        {
            throw new KeyNotFoundException("The language table has no column " + language);
        }
        string text;
        if (!column.TryGetValue(id, out text))
        {
            throw new KeyNotFoundException("The language table has no text " + id + " in " + language);
        }
        return text;
    }
}
