/*
 * Loads the text table for the current game language into a shared static map from integer id to
 * string, then tells subscribers to redraw. Awake stores the component as the static instance.
 * Start does the first load through ChangeLanguage, and any later ChangeLanguage call reloads from
 * the resource that GameData.localGameLanguage selects before raising OnRefreshLanguage.
 * DetectAndSetupLanguage maps the device's system language onto LanguageType and stores it in
 * GameData, falling back to English, but it does not reload anything. The name helpers return each
 * language's display name in its own script.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLanguageManager : MonoBehaviour {
    /// <summary>
    /// Each Awake overwrites this, so the most recently awakened component is the one reached. It
    /// is null until then, which is why GameTextLoader checks it before subscribing.
    /// </summary>
    public static GameLanguageManager instance;

    public delegate void OnRefreshLanguageText();
    public event OnRefreshLanguageText OnRefreshLanguage;

    /// <summary>
    /// A new dictionary replaces this on every load rather than being cleared, so readers should
    /// look values up through the field each time instead of keeping the dictionary.
    /// </summary>
    public static Dictionary<int, string> languageMap = new Dictionary<int, string>();

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        ChangeLanguage();
    }

    private void InitText()
    {
        // Starting from an empty map means ids that exist only in the previous language's file do
        // not linger.
        languageMap = new Dictionary<int, string>();

        // If nothing exists at the path, the cast yields null and reading text on the next line
        // throws, so the map stays empty.
        TextAsset textasset = Resources.Load(getLanguagePath((int)GameData.localGameLanguage)) as TextAsset;
        string text = textasset.text;

        // Each line has the form id#text. For example "12#Start" splits into ["12","Start"] and
        // stores 12 → "Start". Empty pieces are dropped, so "12##Start" gives the same result,
        // while "12#A#B" keeps only "A".
        string[] lines = text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i] != string.Empty)
            {
                string[] param = lines[i].Split(new string[] { "#" }, System.StringSplitOptions.RemoveEmptyEntries);
                int tmpIndex = -1;
                // Lines whose first piece is not an integer are skipped. A numeric line with no
                // text after the id leaves param with one entry and is skipped too.
                if (param.Length > 1 && int.TryParse(param[0], out tmpIndex))
                {
                    // Add throws on a repeated key, so each id must appear once per file.
                    languageMap.Add(tmpIndex, param[1]);
                }
            }
        }
    }

    /// <summary>
    /// Callers set GameData.localGameLanguage first. The map is rebuilt before the event so that
    /// handlers read the new strings.
    /// </summary>
    public void ChangeLanguage()
    {
        InitText();

        // The event is null when nothing has subscribed.
        if(OnRefreshLanguage != null)
        {
            OnRefreshLanguage();
        }
    }

    /// <summary>
    /// Static and callable before any instance exists. It only writes the setting, and a
    /// ChangeLanguage call is needed to load the matching text.
    /// </summary>
    public static void DetectAndSetupLanguage()
    {
        if (Application.systemLanguage == SystemLanguage.English)
        {
            GameData.localGameLanguage = (int)LanguageType.English;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            GameData.localGameLanguage = (int)LanguageType.ChineseTraditional;
        }
        else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            GameData.localGameLanguage = (int)LanguageType.ChineseSimplified;
        }
        else if(Application.systemLanguage == SystemLanguage.Japanese)
        {
            GameData.localGameLanguage = (int)LanguageType.Japanese;
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            GameData.localGameLanguage = (int)LanguageType.Spanish;
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            GameData.localGameLanguage = (int)LanguageType.German;
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            GameData.localGameLanguage = (int)LanguageType.Portuguese;
        }
        else
        {
            // Every unlisted system language falls back to English.
            GameData.localGameLanguage = (int)LanguageType.English;
        }
    }

    /// <summary>
    /// Builds a path under Resources, for example Japanese gives "TextAsset/TextDatabase_JP".
    /// Values with no case keep the English default.
    /// </summary>
    private string getLanguagePath(int in_type)
    {
        string tmpLanguage = "TextDatabase_EN";
        switch((LanguageType)in_type)
        {
            case LanguageType.English: tmpLanguage = "TextDatabase_EN"; break;
            case LanguageType.ChineseTraditional: tmpLanguage = "TextDatabase_HK"; break;
            case LanguageType.ChineseSimplified: tmpLanguage = "TextDatabase_CN"; break;
            case LanguageType.Japanese: tmpLanguage = "TextDatabase_JP"; break;
            case LanguageType.Spanish: tmpLanguage = "TextDatabase_SP"; break;
            case LanguageType.German: tmpLanguage = "TextDatabase_DE"; break;
            case LanguageType.Portuguese: tmpLanguage = "TextDatabase_PG"; break;
        }
        return "TextAsset/" + tmpLanguage;
    }

    public static string getLanuageName()
    {
        return getLanuageName((LanguageType)(int)GameData.localGameLanguage);
    }

    public static string getLanuageName(LanguageType in_type)
    {
        switch (in_type)
        {
            case LanguageType.English: return "English";
            case LanguageType.ChineseTraditional: return "繁體中文";
            case LanguageType.ChineseSimplified: return "简体中文";
            case LanguageType.Japanese: return "日本語";
            case LanguageType.Spanish: return "Español";
            case LanguageType.German: return "Deutsch";
            case LanguageType.Portuguese: return "Português";
        }
        // Enum values with no case fall back to the enum name, or to the number if the value is
        // undefined.
        return in_type.ToString();
    }
}
