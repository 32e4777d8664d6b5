/*
 * Puts the string for languageIndex from GameLanguageManager.languageMap onto the Text component
 * on this object, and stays subscribed to OnRefreshLanguage while enabled so it updates when the
 * language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTextLoader : MonoBehaviour {

    public int languageIndex;

    private Text _text;

    void OnEnable()
    {
        // If this runs before the manager's Awake, no subscription happens and the text stays as
        // authored.
        if(GameLanguageManager.instance != null)
        {
            GameLanguageManager.instance.OnRefreshLanguage += OnRefreshLanguage;
            OnRefreshLanguage();
        }
    }

    void OnDisable()
    {
        if (GameLanguageManager.instance != null)
        {
            GameLanguageManager.instance.OnRefreshLanguage -= OnRefreshLanguage;
        }
    }

    void OnRefreshLanguage()
    {
        if(_text == null)
        {
            _text = GetComponent<Text>();
        }

        if(_text != null)
        {
            string tmpText = string.Empty;
            // An id missing from the map leaves the current text unchanged.
            if (GameLanguageManager.languageMap.TryGetValue(languageIndex, out tmpText))
            {
                _text.text = tmpText;
            }
        }
    }
}
