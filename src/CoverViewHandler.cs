/*
 * Drives the cover screen. It shows a language dropdown and a pulsing start prompt, compares a
 * version string fetched over HTTP with the app version, and on start loads the Game scene in the
 * background while filling a progress bar. A stored server version is set up first and is
 * overwritten only when the download succeeds, so a failed fetch falls back to the last known
 * value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;

public class CoverViewHandler : MonoBehaviour
{
    public Text languageText;
    public Text startText;
    public GameObject startButton;
    public GameObject languageGroup;
    public GameObject progressBarGroup;
    public Image progressBar;
    public Text progressText;
    public GameObject versionGroup;
	public GameObject versionUIGroup;
    public Dropdown languageMenu;
    public Image gameNameImage;
    /// <summary>
    /// Sets the first screen state: the language choice and start button are visible, and the
    /// progress bar stays hidden until StartButton runs.
    /// </summary>
    void Awake()
    {
        languageGroup.SetActive(true);
        startButton.SetActive(true);
        progressBarGroup.SetActive(false);
    }

    void Start()
    {
        SoundHandler.CoverBackgroundMusic();

        CheckVersion();

        languageMenu.value = GameData.localGameLanguage;
        LeanTween.cancel(startText.gameObject);
        // Fades the prompt's alpha from 1 to 0 over one second and back again in a loop; the
        // cancel just before it stops any tween already running on that object.
        LeanTween.value(startText.gameObject, 1, 0, 1).setOnUpdate((float f) =>
        {
            startText.color = new Color(startText.color.r, startText.color.g, startText.color.b, f);
        }).setLoopPingPong();
    }

    private void OnEnable()
    {
        languageMenu.onValueChanged.AddListener(delegate (int a) { ChangeLanguage(languageMenu); });
    }

    private void OnDisable()
    {
        languageMenu.onValueChanged.RemoveListener(delegate (int a) { ChangeLanguage(languageMenu); });
    }

	/// <summary>
	/// Stores the chosen index as the game language and has the language manager reload. It then
	/// refreshes this screen's two texts from the new map by fixed keys.
	/// </summary>
	void ChangeLanguage(Dropdown in_menu)
    {
        GameData.localGameLanguage = in_menu.value;

        GameLanguageManager.instance.ChangeLanguage();

        languageText.text = GameLanguageManager.languageMap[4010];
        startText.text = GameLanguageManager.languageMap[1042];
    }

    public void StartButton()
    {
        SoundHandler.SelectButtonSound();

        if(Application.platform == RuntimePlatform.Android)
        {
            Singleton<GooglePlayConnection>.Instance.Connect();
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameCenterManager.Init();
        }

        // Hiding the start button also blocks the version popup, because
        // ConnectDatabaseToLoadVersion checks whether the button is still active.
        startButton.SetActive(false);
        languageGroup.SetActive(false);
        progressBarGroup.SetActive(true);

        progressBar.fillAmount = 0;

        StartCoroutine(ChangeScene());
    }

    IEnumerator ChangeScene()
    {
        yield return new WaitForEndOfFrame();

		AsyncOperation async = SceneManager.LoadSceneAsync("Game");
		// While activation is held off, Unity reports progress only up to 0.9, so the loop below
		// ends there rather than at 1.
		async.allowSceneActivation = false;

		while (async.progress < 0.9f)
        {
            progressBar.fillAmount = async.progress;
            progressText.text = Mathf.FloorToInt(async.progress * 100) + "%";
            yield return new WaitForEndOfFrame();
        }

        progressBar.fillAmount = 1;
        progressText.text = "100%";

        yield return new WaitForEndOfFrame();

        // The scene switches only after the bar has shown 100% for one frame.
        async.allowSceneActivation = true;

        Debug.Log("Done");
    }

    void PopUpVersionMessage()
    {
		SoundHandler.PopupMessageSound();
		versionGroup.SetActive(true);
        versionUIGroup.transform.localScale = Vector3.zero;
        LeanTween.scale(versionUIGroup, Vector3.one, 1).setEase(LeanTweenType.easeOutElastic);
    }

    /// <summary>
    /// Hides the popup and opens the app's store listing.
    /// </summary>
    public void LinkToUpgradeAppButton()
    {
        versionGroup.SetActive(false);

        Application.OpenURL("market://details?id=com.CaltaNo.GTA");
    }

    public void CheckVersion()
    {
        // Using the app's own version as the first value means that if the download fails on first
        // launch, the two versions compare equal and no popup appears.
        if (!PlayerPrefs.HasKey("ServerVersion"))
        {
            PlayerPrefs.SetString("ServerVersion", Application.version);
        }

        PlayerPrefs.Save();

        StartCoroutine(ConnectDatabaseToLoadVersion());
    }

    IEnumerator ConnectDatabaseToLoadVersion()
    {
        string server_url = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            server_url = "http://203.0.113.10/rungun/android/version.txt";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            server_url = "http://203.0.113.10/rungun/ios/version.txt";
        }
        else
        {
            server_url = "http://203.0.113.10/rungun/android/version.txt";
        }

        WWW data = new WWW(server_url);
        yield return data;

        if (data.error == null)
        {
            // Newlines and spaces are removed so the text parses as plain dotted numbers.
            string version = data.text.Replace("\n", string.Empty).Replace(" ", string.Empty);

            PlayerPrefs.SetString("ServerVersion", version);
            PlayerPrefs.Save();

            Debug.Log("Server: " + version + " value: " + versionValue(PlayerPrefs.GetString("ServerVersion")) + " App: " + Application.version + " value: " + versionValue(Application.version));
        }

        // Shows the upgrade popup only while the start button is still visible and the server
        // version is strictly greater.
        if (startButton.activeSelf &&
            versionValue(PlayerPrefs.GetString("ServerVersion")) > versionValue(Application.version))
        {
            PopUpVersionMessage();
        }
    }

    /// <summary>
    /// Packs a three-part dotted version into one number; for example "1.2.3" gives 1*1000000 +
    /// 2*1000 + 3 = 1002003. A string without exactly three parts gives 0, and a part that fails to
    /// parse adds nothing.
    /// </summary>
    long versionValue(string in_version)
    {
        string[] versions = in_version.Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);

        long value = 0;

        if (versions.Length == 3)
        {
            for (int i = 0; i < versions.Length; i++)
            {
                int v = 0;
                if(int.TryParse(versions[i], out v))
                {
                    switch (i)
                    {
                        case 0:
                            value = value + (v * 1000000);
                            break;

                        case 1:
                            value = value + (v * 1000);
                            break;

                        case 2:
                            value = value + (v);
                            break;
                    }
                }
            }
        }

        return value;
    }
}
