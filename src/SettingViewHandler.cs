using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;
using UnityEngine.Advertisements;

#if UNITY_IOS
using SA.IOSNative.StoreKit;
#endif 

#if UNITY_ANDROID
using SA.Android.GMS.Billing;
#endif
using SA.Common.Models;
using SA.Common.Pattern;
#if UNITY_IOS
using SA.IOSNative.GameKit;
#endif
public class SettingViewHandler : MonoBehaviour
{
    public static SettingViewHandler instance;
    public GameObject group;
    public Image frame;
    public Text versionText;
    public Image musicImage;
    public Image soundImage;
    public Sprite musicOn;
    public Sprite musicOff;
    public Sprite soundOn;
    public Sprite soundOff;
    public Dropdown languageMenu;

    public Toggle onEffect;
    public Toggle onCityProps;
    public Toggle onCityTraffic;
    public Toggle onShadow;

    public SettingViewRankHandler rankHandler;
    public GameObject saveLoadGroup;

    private string _totalVisitedCitiesRankID = "YOUR_TOTAL_VISITED_CITIES_LEADERBOARD_ID";
    private string _maximumDamageRankID = "YOUR_MAXIMUM_DAMAGE_LEADERBOARD_ID";
    private string _totalKilledEnemiesRankID = "YOUR_TOTAL_KILLED_ENEMIES_LEADERBOARD_ID";

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
		rankHandler.LoginRefreshRanking();

        if (GameData.localOnShadow)
        {
            QualitySettings.SetQualityLevel(0); // low
        }
        else
        {
            QualitySettings.SetQualityLevel(1); // medium
        }
    }
    private void OnEnable()
    {
        // add listener for dropdown
        this.languageMenu.onValueChanged.AddListener(delegate
        {
            this.ChangeLanguage(this.languageMenu);
        });
        this.onEffect.onValueChanged.AddListener(delegate
        {
            GameData.localOnEffect = this.onEffect.isOn;
        });
        this.onCityProps.onValueChanged.AddListener(delegate
        {
            GameData.localOnCityProps = this.onCityProps.isOn;
            MapBuildingManager.instance.propsGroup.SetActive(GameData.localOnCityProps);
        });
        this.onCityTraffic.onValueChanged.AddListener(delegate
        {
            GameData.localOnCityTraffic = this.onCityTraffic.isOn;
            TransportHandler.instance.SetOnOff(GameData.localOnCityTraffic);
        });
        this.onShadow.onValueChanged.AddListener(delegate
        {
            GameData.localOnShadow = this.onShadow.isOn;

            if (GameData.localOnShadow)
            {
                QualitySettings.SetQualityLevel(0); // low
            }
            else
            {
                QualitySettings.SetQualityLevel(1); // medium
            }
        });
    }
    private void ChangeLanguage(Dropdown in_menu)
    {
        // update language data
        
        GameData.localGameLanguage = in_menu.value;
        GameLanguageManager.instance.ChangeLanguage();

        if (BattleManager.instance.gameMode == GameMode.City)
        {

            InterfaceManager.instance.floorCountryName.text = GameLanguageManager.languageMap[(int)(GameTextCVSType.Country + Formula.getDatabaseCurrentFloorIndex(GameData.currentFloor))] + " - " + CityNameAnimationHandler.instance.getCityName();
        }
        else
        {
            InterfaceManager.instance.floorCountryName.text = string.Empty;
        }
        versionText.text = GameLanguageManager.languageMap[(int)GameTextCVSType.VersionInformation] + ": " + Application.version;
        BattleManager.instance.RefreshBossInfoLanguage();
    }

    // refresh game setting
    public void Refresh()
    {
        languageMenu.value = GameData.localGameLanguage;
        // background image
        musicImage.sprite = GameData.localMusic ? musicOn : musicOff;
        soundImage.sprite = GameData.localSound ? soundOn : soundOff;
        versionText.text = GameLanguageManager.languageMap[(int)GameTextCVSType.VersionInformation] + ": " + Application.version;

        // all option
        onEffect.isOn = GameData.localOnEffect;
        onCityProps.isOn = GameData.localOnCityProps;
        onCityTraffic.isOn = GameData.localOnCityTraffic;
        onShadow.isOn = GameData.localOnShadow;
    }

    // on click music button
    public void MusicButton()
    {
        SoundHandler.SelectButtonSound();
        GameData.localMusic = !GameData.localMusic;

        if (GameData.localMusic)
        {
            SoundHandler.CityBackgroundMusic();
        }
        else
        {
            SoundHandler.StopBackgroundMusic();
        }
        Refresh();
    }

    // on click sound effect button
    public void SoundButton()
    {
        SoundHandler.SelectButtonSound();
        GameData.localSound = !GameData.localSound;
        Refresh();
    }
    public void FacebookButton()
    {
        SoundHandler.SelectButtonSound();
        Application.OpenURL("https://www.facebook.com/examplegame/");
    }
    public void TwitterButton()
    {
        SoundHandler.SelectButtonSound();
        Application.OpenURL("https://twitter.com/examplestudio");
    }
    public void InstagramButton()
    {
        SoundHandler.SelectButtonSound();
        Application.OpenURL("https://instagram.com/examplestudio/");
    }

    // open menu
    public void OpenMenuButton()
    {
        if (!group.activeSelf)
        {
            SoundHandler.SelectButtonSound();
            saveLoadGroup.SetActive(false);
            Refresh();
            languageMenu.Hide();
            if (InterfaceManager.instance.IsOpenedTopUI())
            {

                group.SetActive(true);

                frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, 750);
            }
            else
            {


                LeanTween.cancel(frame.gameObject);

                group.SetActive(true);
                SmoothCamera.instance.OpenMenu(0.5f);
                LeanTween.value(frame.gameObject, 0.0f, 750.0f, 0.1f).setOnUpdate(delegate (float in_float)
                {
                    frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
                });
            }
            languageMenu.Hide();
        }
        InterfaceManager.instance.CloseTopUIInterface(TopUIViewType.Setting);

    }
    // close menu
    public void CloseMenuButton()
    {
        // only do something when already open
        if (group.activeSelf)
        {
            SoundHandler.CloseButtonSound();
            LeanTween.cancel(frame.gameObject);
            SmoothCamera.instance.CloseMenu(0.5f);
            LeanTween.value(frame.gameObject, 750.0f, 0.0f, 0.15f).setOnUpdate(delegate (float in_float)
            {
                frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
            }).setOnComplete(delegate
            {
                group.SetActive(false);
                InterfaceManager.instance.EnableDisableEmptyScreenButton();
            });
        }
    }

    // disable all listener when disable game object
    private void OnDisable()
    {
        // disable for dropdown menu
        this.languageMenu.onValueChanged.RemoveListener(delegate
        {
            this.ChangeLanguage(this.languageMenu);
        });

        // remove google listener
        if (Application.platform == RuntimePlatform.Android)
        {
            GooglePlayConnection.ActionPlayerConnected -= OnConnectGoogleForLeaderboard;
            GooglePlayManager.ActionScoreSubmited -= GooglePlaySubmittedScore;
            GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;
            GooglePlayConnection.ActionPlayerConnected -= OnConnectGoogleForAchievement;
        }

        // remove ios listener
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameCenterManager.OnAuthFinished -= SumbitScore_IOS;
            GameCenterManager.OnScoreSubmitted -= OpenBoard_IOS;

        }
    }

    public void GPGSButton()
    {

        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        GooglePlayConnection.Instance.Connect();
        
    }


    public void CloudButton()
    {
        SoundHandler.SelectButtonSound();
        saveLoadGroup.SetActive(true);
        saveLoadGroup.transform.localScale = Vector3.one * 0.8f;
        LeanTween.scale(saveLoadGroup, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutElastic);
    }

    public void CloudUploadSaveButton()
    {
        SoundHandler.SelectButtonSound();
        PopupMessageHandler.instance.ActionMessage(GameLanguageManager.languageMap[5015], GameLanguageManager.languageMap[1014], GameLanguageManager.languageMap[1015], UploadSave);
    }

    void UploadSave()
    {
        CloudSaveManager.GetInstance().UploadSaveToCloud();
    }

    public void CloudLoadSaveButton()
    {
        SoundHandler.SelectButtonSound();
        PopupMessageHandler.instance.ActionMessage(GameLanguageManager.languageMap[5016], GameLanguageManager.languageMap[1014], GameLanguageManager.languageMap[1015], LoadSave);
    }

    void LoadSave()
    {
        CloudSaveManager.GetInstance().LoadSaveFromCloud();
    }

    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            Debug.Log("Connected!");
        }
        else
        {
            Debug.Log("Connect failed with code: " + result.code);
        }
    }

    public void LeaderBoardButton()
    {
        SoundHandler.SelectButtonSound();
        if (Application.platform == RuntimePlatform.Android)
        {
            // check connect status
            if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
            {
                // prepare for listener
                GooglePlayManager.ActionScoreSubmited += GooglePlaySubmittedScore;
 
                // update data
                LoadingViewHandler.instance.EnableConnectingLoading();

                GooglePlayManager.Instance.SubmitScoreById(_totalVisitedCitiesRankID, (long)GameData.getCountingData(CountingDataType.TotalVisitedCities));
                GooglePlayManager.Instance.SubmitScoreById(_maximumDamageRankID, (long)GameData.getCountingData(CountingDataType.MaximunDamage));
                GooglePlayManager.Instance.SubmitScoreById(_totalKilledEnemiesRankID, (long)GameData.getCountingData(CountingDataType.TotalKilledEnemies));
                
            }
            else
            {
                GooglePlayConnection.ActionPlayerConnected += OnConnectGoogleForLeaderboard;
                GooglePlayConnection.Instance.Connect();
            }
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (GameCenterManager.IsPlayerAuthenticated)
            {
                // prepare for listener
                GameCenterManager.OnScoreSubmitted += OpenBoard_IOS;
                // update data
                LoadingViewHandler.instance.EnableConnectingLoading();
                GameCenterManager.ReportScore((long)GameData.getCountingData(CountingDataType.TotalVisitedCities), this._totalVisitedCitiesRankID);
                GameCenterManager.ReportScore((long)GameData.getCountingData(CountingDataType.MaximunDamage), this._maximumDamageRankID);
                GameCenterManager.ReportScore((long)GameData.getCountingData(CountingDataType.TotalKilledEnemies), this._totalKilledEnemiesRankID);
            }
            else
            {
                GameCenterManager.OnAuthFinished += SumbitScore_IOS;
                GameCenterManager.Init();
            }
        }
    }
    void GooglePlaySubmittedScore(GP_LeaderboardResult result)
    {
        GooglePlayManager.ActionScoreSubmited -= GooglePlaySubmittedScore;
        LoadingViewHandler.instance.DisableConnectingLoading();
        GooglePlayManager.Instance.ShowLeaderBoardsUI();
    }

    

    private void OnConnectGoogleForLeaderboard()
    {
        LoadingViewHandler.instance.EnableConnectingLoading();
        GooglePlayConnection.ActionPlayerConnected -= OnConnectGoogleForLeaderboard;
        
        // prepare for listener
        GooglePlayManager.ActionScoreSubmited += GooglePlaySubmittedScore;
        GooglePlayManager.Instance.SubmitScoreById(_totalVisitedCitiesRankID, (long)GameData.getCountingData(CountingDataType.TotalVisitedCities));
        GooglePlayManager.Instance.SubmitScoreById(_maximumDamageRankID, (long)GameData.getCountingData(CountingDataType.MaximunDamage));
        GooglePlayManager.Instance.SubmitScoreById(_totalKilledEnemiesRankID, (long)GameData.getCountingData(CountingDataType.TotalKilledEnemies));
        
    }

    // ios call back for open baord
    private void OpenBoard_IOS(GK_LeaderboardResult result)
    {
        GameCenterManager.OnScoreSubmitted -= OpenBoard_IOS;
        LoadingViewHandler.instance.DisableConnectingLoading();
        GameCenterManager.ShowLeaderboards();
    }

    // ios call back for sumbitting score
    private void SumbitScore_IOS(SA.Common.Models.Result result)
    {
        GameCenterManager.OnAuthFinished -= SumbitScore_IOS;
        GameCenterManager.OnScoreSubmitted += OpenBoard_IOS;
        GameCenterManager.ReportScore((long)GameData.getCountingData(CountingDataType.TotalVisitedCities), this._totalVisitedCitiesRankID);
        GameCenterManager.ReportScore((long)GameData.getCountingData(CountingDataType.MaximunDamage), this._maximumDamageRankID);
        GameCenterManager.ReportScore((long)GameData.getCountingData(CountingDataType.TotalKilledEnemies), this._totalKilledEnemiesRankID);
    }

    public void AchievementButton()
    {
        SoundHandler.SelectButtonSound();
        if (Application.platform == RuntimePlatform.Android)
        {
            if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
            {
                GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
                GooglePlayManager.Instance.LoadAchievements();
                LoadingViewHandler.instance.EnableConnectingLoading();
                
            }
            else
            {
                GooglePlayConnection.ActionPlayerConnected += OnConnectGoogleForAchievement;
                GooglePlayConnection.Instance.Connect();
            }
            
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (GameCenterManager.IsPlayerAuthenticated)
            {
                GameCenterManager.OnAchievementsLoaded += OnAchievementsLoaded;
                GameCenterManager.LoadAchievements();
            }
            else
            {
                GameCenterManager.OnAuthFinished += OnConnectIOSForAchievement;
                GameCenterManager.Init();
            }
        }
    }

    private void OnAchivmentsLoaded(GooglePlayResult result)
    {
        LoadingViewHandler.instance.DisableConnectingLoading();
        GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;

        if (result.IsSucceeded)
        {
            foreach (GPAchievement a in GooglePlayManager.Instance.Achievements)
            {
                Debug.Log(a.Id);
                Debug.Log(a.Name);
                Debug.Log(a.Description);
                Debug.Log(a.Type);
                Debug.Log(a.State);
                Debug.Log(a.CurrentSteps);
                Debug.Log(a.TotalSteps);
            }

            Debug.Log("Total Achievements:" + GooglePlayManager.Instance.Achievements.Count);
        }
        else
        {
            AndroidMessage.Create("Achievements Loaded error: ", result.Message);
        }

        GooglePlayManager.Instance.ShowAchievementsUI();
    }

    private void OnAchievementsLoaded(SA.Common.Models.Result result)
    {
        LoadingViewHandler.instance.DisableConnectingLoading();
        GameCenterManager.OnAchievementsLoaded -= OnAchievementsLoaded;

        if (result.IsSucceeded)
        {
            Debug.Log("Achievemnts was loaded from IOS Game Center");
            foreach (GK_AchievementTemplate a in GameCenterManager.Achievements)
            {
                Debug.Log(a.Id + ":  " + a.Progress);
            }
        }
        GameCenterManager.ShowAchievements();
        
    }

    private void OnConnectGoogleForAchievement()
    {
        LoadingViewHandler.instance.EnableConnectingLoading();
        GooglePlayConnection.ActionPlayerConnected -= OnConnectGoogleForAchievement;
        // prepare for achievemnet
        GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
        GooglePlayManager.Instance.LoadAchievements();
    }

    private void OnConnectIOSForAchievement(SA.Common.Models.Result result)
    {
        LoadingViewHandler.instance.EnableConnectingLoading();
        GameCenterManager.OnAuthFinished -= OnConnectIOSForAchievement;
        // prepare for achievemnet
        GameCenterManager.OnAchievementsLoaded += OnAchievementsLoaded;
        GameCenterManager.LoadAchievements();

    }
}
