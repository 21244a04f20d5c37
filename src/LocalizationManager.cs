using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the language files, in God's order, and gives the current text for a bracketed key.
/// Each file has one "KEY=text" line per key.
/// </summary>
public class LocalizationManager : MonoBehaviour {

    public static LocalizationManager _localizationManager;

    public TextAsset[] _languages;

    Dictionary<string, string> currentTable = new Dictionary<string, string>();

    void Awake()
    {
        _localizationManager = this;
    }

    void Start()
    {
        SetLanguage(_languages[God._god.currentLanguage]);
    }

    public void SetLanguage(TextAsset file)
    {
        currentTable = new Dictionary<string, string>();
        foreach (string line in file.text.Split('\n'))
        {
            int i = line.IndexOf('=');
            if (i > 0)
                currentTable["[" + line.Substring(0, i).Trim() + "]"] = line.Substring(i + 1).TrimEnd('\r');
        }
    }

    /// <summary>
    /// A key the current table lacks is given back as it is, so the missing text shows as "[KEY]".
    /// </summary>
    public static string Localize(string key)
    {
        string text;
        if (_localizationManager != null && _localizationManager.currentTable.TryGetValue(key, out text))
            return text;
        return key;
    }
}
