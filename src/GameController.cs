/*
 * Scene-wide singleton that loads city maps and starts play, toggles ad networks and debug render
 * options, and runs an action only after a server check passes. Start chooses between new-account
 * setup and InitGame. InitGame, SwitchCity, SwitchCaptureMap and SwitchBackToNormalMap each start
 * a coroutine that shows the loading view, destroys the current BattleManager.cityGroup,
 * instantiates a city prefab from Resources under BattleManager, then refreshes shops and bonuses.
 * They differ in what they reset first and how play resumes: tutorial and offline rewards,
 * GameStart, PvP capture setup, or a stopped battle. The Testing and SetOn methods each flip one
 * flag and relabel a Text in green or red.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Kirnu;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last instance to wake wins; other scripts' Start methods can rely on it
	/// because Unity runs every Awake before any Start for objects loaded with the scene.
	/// </summary>
	public static GameController instance;

	public Text testingPerformance;
	public Text mainUIText;
	public Text mapText;
	public Text fpsText;
	public Text enemyText;

	public GameObject enemyGroup;
	public GameObject policeGroup;

	public Transform centerPosition;
	/// <summary>
	/// Seconds or units of offline time passed to OfflineRewardHandler.StartButton once the city
	/// has loaded; Start forces it to 0 for a new player.
	/// </summary>
	public  ObscuredInt offlineTime = 0;

    /// <summary>
    /// All five testing flags start true, so a button's first press turns its feature off (or, for
    /// FPS, switches to 60).
    /// </summary>
    private ObscuredBool _boolPerformance = true;
    private ObscuredBool _boolUI = true;
    private ObscuredBool _boolMap = true;
    private ObscuredBool _boolFps = true;
    private ObscuredBool _boolEnemy = true;

	public Text onUnityText;
	public Text onHeyzapText;
	public Text onAdColonyText;

	/// <summary>
	/// Flips the shared flag on CombineAdsManager rather than a local copy, so the label always
	/// reflects the manager's current state after the toggle.
	/// </summary>
	public void SetOnUnityAds(){
		CombineAdsManager.instance.onUnityAds = !CombineAdsManager.instance.onUnityAds;

		if (CombineAdsManager.instance.onUnityAds) {
			onUnityText.text = "Enable";
			onUnityText.color = Color.green;
		} else {
			onUnityText.text = "Disable";
			onUnityText.color = Color.red;
		}
	}

	public void SetOnHeyzapyAds(){
		CombineAdsManager.instance.onHeyzapAds = !CombineAdsManager.instance.onHeyzapAds;

		if (CombineAdsManager.instance.onHeyzapAds) {
			onHeyzapText.text = "Enable";
			onHeyzapText.color = Color.green;
		} else {
			onHeyzapText.text = "Disable";
			onHeyzapText.color = Color.red;
		}
	}

	public void SetOnAnColonyAds(){
		CombineAdsManager.instance.onAdColonyAds = !CombineAdsManager.instance.onAdColonyAds;

		if (CombineAdsManager.instance.onAdColonyAds) {
			onAdColonyText.text = "Enable";
			onAdColonyText.color = Color.green;
		} else {
			onAdColonyText.text = "Disable";
			onAdColonyText.color = Color.red;
		}
	}

    public void HeyzapTesting()
    {
        CombineAdsManager.instance.HeyzapTestingButton();
    }

    /// <summary>
    /// Passes AdsReward as the completion callback, so the reward text appears only when the ad
    /// manager reports the ad finished; otherwise the manager shows its limit popup.
    /// </summary>
    public void AdsButton()
    {
        if (CombineAdsManager.instance.IsAdsAvailable())
        {
            CombineAdsManager.instance.ShowAdsAndGetReward(AdsReward);
        }
        else
        {
            CombineAdsManager.instance.PopupLimitedAd();
        }
    }

    private void AdsReward()
    {
        Debug.Log("AdsReward");
        // Floating text is spawned at the centerPosition world point but parented under the UI
        // base so it draws with the interface.
        VisualEffectManager.instance.TextEffect(centerPosition.position, "VideoAds", Color.red, InterfaceManager.instance.uiBase.transform, 20f);
    }

    void Awake()
	{
		instance = this;
	}

	void Start()
	{
        // A new player skips city loading here; offline time is zeroed so no offline reward is
        // granted, and account setup takes over.
        if (StaticHelper.GetUserProfile().getUserNewPlayer())
        {
            offlineTime = 0;
            SetupNewAccountHandler.instance.StartButton();
        }
        else
        {
            SoundHandler.CityBackgroundMusic();
            InitGame();
        }
    }

	/// <summary>
	/// The prefab name is built from the current city index, e.g. index 3 gives "City_3", loaded
	/// from "Prefabs/City/City_3".
	/// </summary>
	public void InitGame()
	{
        // Change Map
        StartCoroutine(InitCity("City_" + Formula.getCityModelIndex()));
	}

	public void SwitchCity()
	{
        StartCoroutine(SwitchCity("City_" + Formula.getCityModelIndex()));
	}

    public void SwitchCaptureMap()
    {
        StartCoroutine(SwitchToCaptureMap());
    }

    public void SwitchBackToNormalMap()
    {
        StartCoroutine(BackToNormalMap("City_" + Formula.getCityModelIndex()));
    }

    IEnumerator InitCity(string in_name)
	{
        LoadingViewHandler.instance.EnableLoading();
        // Waiting until the end of the frame lets the loading overlay render before the blocking
        // destroy and instantiate work begins.
        yield return new WaitForEndOfFrame();

        // Clamps a saved shop target down to the current floor's requirement, e.g. saved 12 with a
        // requirement of 10 becomes 10; smaller values are kept.
        if (GameData.targetShopCount > Formula.getNextFloorTargetCount())
        {
            GameData.targetShopCount = Formula.getNextFloorTargetCount();
        }

        WeatherManager.instance.RandomWeather();

        if (BattleManager.instance.cityGroup != null)
        {
            // Unity's Destroy is deferred to the end of the frame, so the old city still exists
            // until the following wait.
            Destroy(BattleManager.instance.cityGroup.gameObject);
        }
        Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(0.1f);
        // The new city replaces cityGroup and is parented under BattleManager, which the other map
        // switches and TestingMapButton rely on to find and remove it.
        BattleManager.instance.cityGroup = (Instantiate(Resources.Load("Prefabs/City/" + in_name)) as GameObject).transform;
        BattleManager.instance.cityGroup.SetParent(BattleManager.instance.transform);
        yield return new WaitForSeconds(0.1f);
        MapBuildingManager.instance.RefreshMapShop();
        // Bonuses, UI and player models are refreshed only after the shops have been rebuilt on
        // the new map.
        yield return new WaitForSeconds(0.5f);

        LoadingViewHandler.instance.DisableLoading();
        BattleManager.instance.RefreshCarBonus();
        BattleManager.instance.RefreshPotionBonus();
        BattleManager.instance.RefreshTowerBonus();
        InterfaceManager.instance.RefreshTargetShopInterface();
        BattleManager.instance.player.bodyNode.RefreshEquipmentAllModel();
        BattleManager.instance.player.RefreshWeapon();

        // Index 0 means the tutorial has not started: it runs the introduction unless skipping was
        // requested, in which case time and offline rewards are set up directly.
        if (GameData.localTutorialIndex == 0)
        {
            if (GameStartUpManager.instance.isSkipTutor == false)
            {
                TutorialManager.instance.InitTutorial(TutorialType.Introduction);
            }
            else
            {
                TimeManager.instance.Init();

                OfflineRewardHandler.instance.StartButton(offlineTime);
            }
        }
        else
        {
            TutorialManager.instance.LoginInitTutorialUI();
            TimeManager.instance.Init();
            // Check Spin Wheel
            if (GameData.localTutorialIndex > 18 && GameData.localFreeSpinWheelTime <= 0)
            {
                NoticeManager.instance.AddNoticeList(NoticeType.SpinWheel);
            }

            OfflineRewardHandler.instance.StartButton(offlineTime);
            AchievementManager.instance.LoginCheckAchievement();
        }
    }

    IEnumerator SwitchCity(string in_name)
	{
        LoadingViewHandler.instance.EnableLoading();
        yield return new WaitForEndOfFrame();

        // Police attention is cleared and the star display refreshed before the old city goes, so
        // the new city starts with no stars.
        GameData.policeAttentionValue = 0;
        InterfaceManager.instance.RefreshPoliceStars();
        WeatherManager.instance.RandomWeather();

        if (BattleManager.instance.cityGroup != null)
        {
            Destroy(BattleManager.instance.cityGroup.gameObject);
        }
        Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(0.1f);
        BattleManager.instance.cityGroup = (Instantiate(Resources.Load("Prefabs/City/" + in_name)) as GameObject).transform;
        BattleManager.instance.cityGroup.SetParent(BattleManager.instance.transform);
        yield return new WaitForSeconds(0.1f);
        MapBuildingManager.instance.RefreshMapShop();
        yield return new WaitForSeconds(0.5f);

        LoadingViewHandler.instance.DisableLoading();
        BattleManager.instance.RefreshCarBonus();
        BattleManager.instance.RefreshPotionBonus();
        BattleManager.instance.RefreshTowerBonus();

        // Unlike InitCity, a city switch skips tutorial and offline reward handling and goes
        // straight into play through GameStart.
        GameStart();
	}

    IEnumerator SwitchToCaptureMap()
    {
        LoadingViewHandler.instance.EnableLoading();
        // Music is stopped for the whole load and restarted at the end.
        SoundHandler.StopBackgroundMusic();
        yield return new WaitForEndOfFrame();

        GameData.policeAttentionValue = 0;
        WeatherManager.instance.RandomWeather();

        if (BattleManager.instance.cityGroup != null)
        {
            Destroy(BattleManager.instance.cityGroup.gameObject);
        }
        Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(0.1f);
        // Always loads the fixed capture-map prefab instead of an indexed city.
        BattleManager.instance.cityGroup = (Instantiate(Resources.Load("Prefabs/City/City_CaptureMap")) as GameObject).transform;
        BattleManager.instance.cityGroup.SetParent(BattleManager.instance.transform);
        yield return new WaitForSeconds(0.1f);
        MapBuildingManager.instance.RefreshMapShop();
        yield return new WaitForSeconds(0.5f);

        LoadingViewHandler.instance.DisableLoading();
        BattleManager.instance.RefreshCarBonus();
        BattleManager.instance.RefreshPotionBonus();
        BattleManager.instance.RefreshTowerBonus();

        SmoothCamera.instance.isFollow = true;
        BattleManager.instance.car.status = AIStatus.Idle;
        BattleManager.instance.status = BattleManager.Status.NonBattle;
        BattleManager.instance.car.StartAI();

        // The banner combines the capture target's player name with localized string 1090 instead
        // of the default city name.
        CityNameAnimationHandler.instance.DisplayCityName(GameData.capturePvpLocationData.playerName + " " + GameLanguageManager.languageMap[1090]);

        BattleManager.instance.RefreshPotionBonus();
        BattleManager.instance.player.RefreshPlayerAbility();
        BattleManager.instance.player.bodyNode.RefreshEquipmentAllModel();
        BattleManager.instance.player.RefreshWeapon();
        BattleManager.instance.player.RegenAllHp();
        BattleManager.instance.TeleportToSpawningPosition();
        InterfaceManager.instance.RefreshTargetShopInterface();
        InterfaceManager.instance.ResetTalentCdTime(false);
        BattleManager.instance.EnablePvpName();
        BattleManager.instance.ResetDeadCount();

        SoundHandler.CityBackgroundMusic();
    }

    IEnumerator BackToNormalMap(string in_name)
    {
        // The game mode is set back to single player before any loading, so code running during
        // the load already sees normal mode.
        BattleManager.instance.gameMode = GameModeStatus.Normal_SinglePlayer;

        LoadingViewHandler.instance.EnableLoading();
        yield return new WaitForEndOfFrame();

        // Resets the shop target to the full requirement for the next floor, unlike InitCity,
        // which only lowers a larger value.
        GameData.targetShopCount = Formula.getNextFloorTargetCount();
        InterfaceManager.instance.CloseTopUIInterface();

        GameData.policeAttentionValue = 0;
        InterfaceManager.instance.RefreshPoliceStars();
        WeatherManager.instance.RandomWeather();

        if (BattleManager.instance.cityGroup != null)
        {
            Destroy(BattleManager.instance.cityGroup.gameObject);
        }
        Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(0.1f);
        BattleManager.instance.cityGroup = (Instantiate(Resources.Load("Prefabs/City/" + in_name)) as GameObject).transform;
        BattleManager.instance.cityGroup.SetParent(BattleManager.instance.transform);
        yield return new WaitForSeconds(0.1f);
        MapBuildingManager.instance.RefreshMapShop();
        yield return new WaitForSeconds(0.5f);
        BattleManager.instance.RefreshCarBonus();
        BattleManager.instance.RefreshPotionBonus();
        BattleManager.instance.RefreshTowerBonus();

        SmoothCamera.instance.isFollow = true;
        BattleManager.instance.RefreshPotionBonus();
        BattleManager.instance.player.RefreshPlayerAbility();
        BattleManager.instance.player.bodyNode.RefreshEquipmentAllModel();
        BattleManager.instance.player.RefreshWeapon();
        BattleManager.instance.player.RegenAllHp();
        BattleManager.instance.TeleportToSpawningPosition();
        InterfaceManager.instance.RefreshTargetShopInterface();
        InterfaceManager.instance.ResetTalentCdTime(false);

        InterfaceManager.instance.towerButton.gameObject.SetActive(true);
        CaptureViewHandler.instance.group.SetActive(true);

        // The map is left in a stopped state: BattleManager's coroutines are halted, battle is
        // disabled, the car stops and tower music plays instead of city music.
        BattleManager.instance.StopAllCoroutines();
        BattleManager.instance.DisableBattle();
        BattleManager.instance.status = BattleManager.Status.StopBattle;
        BattleManager.instance.car.StopGame();
        BattleManager.instance.DisablePvpName();
        SoundHandler.TowerBackgroundMusic();
        // The loading view is hidden only at the very end here, after the battle has been stopped,
        // whereas the other switches hide it before the final refresh.
        LoadingViewHandler.instance.DisableLoading();
    }

    /// <summary>
    /// Resumes play on the current map: the camera follows, the car AI restarts from Idle outside
    /// battle, and the player is refreshed, fully healed and moved to the spawn point.
    /// </summary>
    public void GameStart()
    {
        SmoothCamera.instance.isFollow = true;
        BattleManager.instance.car.status = AIStatus.Idle;
        BattleManager.instance.status = BattleManager.Status.NonBattle;
        BattleManager.instance.car.StartAI();

        CityNameAnimationHandler.instance.DisplayCityName();

        BattleManager.instance.RefreshPotionBonus();
        BattleManager.instance.player.RefreshPlayerAbility();
        BattleManager.instance.player.bodyNode.RefreshEquipmentAllModel();
        BattleManager.instance.player.RefreshWeapon();
        BattleManager.instance.player.RegenAllHp();
        BattleManager.instance.TeleportToSpawningPosition();
        InterfaceManager.instance.RefreshTargetShopInterface();
        InterfaceManager.instance.ResetTalentCdTime(false);
    }

	public void TestingPerformanceButton()
	{
        _boolPerformance = !_boolPerformance;

        if (_boolPerformance)
		{
			testingPerformance.text = "Enable";
			testingPerformance.color = Color.green;
		}
		else
		{
			testingPerformance.text = "Disable";
			testingPerformance.color = Color.red;
		}

		// Turns the camera's blend and bloom effects and the weather lighting on or off together,
		// for comparing performance.
		SmoothCamera.instance.GetComponent<ScreenTextureBlend>().enabled = _boolPerformance;
		SmoothCamera.instance.GetComponent<MarvelousBloom>().enabled = _boolPerformance;
		WeatherManager.instance.lighting.enabled = _boolPerformance;
	}

	public void TestingUIButton()
	{
        _boolUI = !_boolUI;

        if (_boolUI)
        {
            mainUIText.text = "Enable";
			mainUIText.color = Color.green;
        }
        else
        {
			mainUIText.text = "Disable";
			mainUIText.color = Color.red;
        }

		// Hides or shows the whole interface by deactivating InterfaceManager's GameObject.
		InterfaceManager.instance.gameObject.SetActive(_boolUI);
	}

	public void TestingMapButton()
	{
        _boolMap = !_boolMap;

        if (_boolMap)
        {
            mapText.text = "Enable";
			mapText.color = Color.green;
        }
        else
        {
			mapText.text = "Disable";
			mapText.color = Color.red;
        }

		// A map may not be loaded yet, so the toggle only touches cityGroup when it exists; the
		// label still changes either way.
		if (BattleManager.instance.cityGroup != null)
		{
			BattleManager.instance.cityGroup.gameObject.SetActive(_boolMap);
		}
	}

	public void TestingFpsButton()
	{
        // The flag picks the frame cap: true gives 30 and false gives 60, so the first press sets
        // 60 because the flag starts true.
        _boolFps = !_boolFps;

        if (_boolFps)
        {
            fpsText.text = "30";
			fpsText.color = Color.green;
			Application.targetFrameRate = 30;
        }
        else
        {
			fpsText.text = "60";
			fpsText.color = Color.red;
			Application.targetFrameRate = 60;
        }
	}

	public void TestingEnemyButton()
	{
        _boolEnemy = !_boolEnemy;

        if (_boolEnemy)
        {
            enemyText.text = "Enable";
			enemyText.color = Color.green;
        }
        else
        {
			enemyText.text = "Disable";
			enemyText.color = Color.red;
        }

		// Police and ordinary enemies are shown or hidden together.
		policeGroup.SetActive(_boolEnemy);
		enemyGroup.SetActive(_boolEnemy);
	}

    /// <summary>
    /// Calls in_action only after the server check passes; each failure path shows a message
    /// instead.
    /// </summary>
    public void NetworkCheck(Action in_action)
    {
        StartCoroutine(ConnectCheckUserNetwork(in_action));
    }

    IEnumerator ConnectCheckUserNetwork(Action in_action)
    {
        // The connecting overlay stays up for the whole request and is closed once at the end,
        // whichever branch is taken.
        LoadingViewHandler.instance.EnableConnectingLoading();

        yield return new WaitForEndOfFrame();

        ObscuredInt flagId = GameData.localPlayerInfoMap[0].getUserCountryIndex();

        string server_url = "http://203.0.113.10/rungun/networkcheck_get.php?";

        WWW data = new WWW(server_url);
        // Yielding the WWW object suspends the coroutine until the download finishes or fails.
        yield return data;
        if (data.error == null)
        {
            Debug.Log("WWW Ok!: " + data.text);
            int result = 0;

            // The response body must parse as an integer and equal a fixed expected value; a
            // non-numeric body, a different number or a network error all show the same localized
            // message 5028.
            if (Int32.TryParse(data.text, out result))
            {
                if (result == 808052210)
                {
                    // A null action is allowed; a passing check then only closes the overlay.
                    if (in_action != null)
                    {
                        in_action();
                    }
                }
                else
                {
                    PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5028]);
                }
            }
            else
            {
                PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5028]);
            }
        }
        else
        {
            Debug.Log("WWW Error: " + data.error);
            PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5028]);
        }

        LoadingViewHandler.instance.DisableConnectingLoading();
    }
}
