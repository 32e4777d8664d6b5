/*
 * Shows a timed banner with a city name. The frame widens with an elastic ease, the backdrop and
 * then the name fade in, and after a hold everything fades and shrinks before the group is hidden.
 * The parameterless DisplayCityName looks up the name for the current floor and may then start a
 * tutorial or notice chosen by floor and tutorial progress. The string overload plays the same
 * banner with a given name and triggers nothing. Every call first cancels all tweens on the
 * animated objects, so a new banner restarts over one still playing.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CityNameAnimationHandler : MonoBehaviour
{
    public static CityNameAnimationHandler instance;
    public GameObject group;
    public CanvasGroup canvasGroup;
    public CanvasGroup nameCanvasGroup;
    public Text nameText;
    public Image flagImage;
    public Image frame;

    void Awake( )
    {
        instance = this;
    }

    public void DisplayCityName( )
    {
        // Cancelling first stops tweens from an earlier banner from resizing the frame or hiding
        // the group partway through this one.
        LeanTween.cancel( canvasGroup.gameObject );
        LeanTween.cancel( nameCanvasGroup.gameObject );
        LeanTween.cancel( frame.gameObject );
        LeanTween.cancel( group );

        nameText.text = getCityName( );
        // Start state is a zero-width frame with both canvas groups transparent, so the tweens
        // below always begin from the same values.
        frame.rectTransform.sizeDelta = new Vector2( 0, 100 );
        canvasGroup.alpha = 0;
        nameCanvasGroup.alpha = 0;
        group.SetActive( true );

        // Width grows from 0 to 530 over 1.2 s with an elastic overshoot, while the height stays
        // at 100.
        LeanTween.value( frame.gameObject, 0, 530, 1.2f ).setEase( LeanTweenType.easeOutElastic ).setOnUpdate
        (
            ( float in_float ) =>
            {
                frame.rectTransform.sizeDelta = new Vector2( in_float, 100 );
            }
        );

        // Timeline from the call: the backdrop is faded in by 0.3 s and the name by 0.6 s. The
        // name then fades out from 2.4 to 2.7 s and the backdrop from 2.6 to 3.0 s. The frame
        // shrinks from 520 to 0 between 2.6 and 2.8 s, after which the group is hidden.
        LeanTween.alphaCanvas( canvasGroup, 1, 0.3f ).setOnComplete
        (
            ( ) =>
            {
                LeanTween.alphaCanvas( nameCanvasGroup, 1, 0.3f ).setOnComplete
                (
                    ( ) =>
                    {
                        LeanTween.alphaCanvas( nameCanvasGroup, 0, 0.3f ).setDelay( 1.8f );
                        LeanTween.alphaCanvas( canvasGroup, 0, 0.4f ).setDelay( 2f );
                        LeanTween.value( frame.gameObject, 520, 0, 0.2f ).setDelay( 2f ).setOnUpdate
                        (
                            ( float in_float ) =>
                            {
                                frame.rectTransform.sizeDelta = new Vector2( in_float, 100 );
                            }
                        ).setOnComplete
                        (
                            ( ) =>
                            {
                                // Hides the group at about 2.8 s, while the backdrop fade-out is
                                // still running; it fires only if no later call cancelled the
                                // frame tween.
                                group.SetActive( false );
                            }
                        );
                    }
                );
            }
        );

        // Trigger Tutorial
        if ( GameData.localTutorialIndex < 20 )
        {
            // Tutorial hooks run only while localTutorialIndex is below 20, and are chosen by the
            // floor just reached.
            switch ( GameData.currentFloor )
            {
                // Floor 3 starts one of two tutorials depending on progress: index 5 with no shop
                // target left, or index 15. Any other index starts nothing.
                case 3:
                    if ( GameData.localTutorialIndex == 5 && GameData.targetShopCount <= 0 )
                    {
                        TutorialManager.instance.InitTutorial( TutorialType.OpenBossButton );
                    }
                    else if ( GameData.localTutorialIndex == 15 )
                    {
                        TutorialManager.instance.InitTutorial( TutorialType.HowToUseAndBuyVehicleBuddyTeam );
                    }
                    break;
                // Floors 4, 7, 10, 15 and 18 call InitTutorial without checking the tutorial index
                // here.
                case 4:
                    TutorialManager.instance.InitTutorial( TutorialType.HowToUseAndLevelUpWeapon );
                    break;
                case 7:
                    TutorialManager.instance.InitTutorial( TutorialType.HowToUseMask );
                    break;
                case 10:
                    TutorialManager.instance.InitTutorial( TutorialType.HowToUseAndLevelUpBag );
                    break;
                case 15:
                    TutorialManager.instance.InitTutorial( TutorialType.OpenUIShop );
                    break;
                case 18:
                    TutorialManager.instance.InitTutorial( TutorialType.OpenUITowerAndTravel );
                    break;

                case 1:
                    if ( GameData.localTutorialIndex == 14 )
                    {
                        TutorialManager.instance.InitTutorial( TutorialType.HowToBuildAndBuyRoom );
                    }
                    break;
                case 5:
                    if ( GameData.localTutorialIndex == 16 )
                    {
                        TutorialManager.instance.InitTutorial( TutorialType.OpenUITalentMenu );
                    }
                    break;
                case 6:
                    if ( GameData.localTutorialIndex == 7 && GameData.targetShopCount <= 0 )
                    {
                        TutorialManager.instance.InitTutorial( TutorialType.HowToLevelUpMask );
                    }
                    else if ( GameData.localTutorialIndex == 17 )
                    {
                        TutorialManager.instance.InitTutorial( TutorialType.OpenUIAutoAttackBossButton );
                    }
                    break;

                // Floor 20 adds the rating notice only while the highest recorded city level is 19
                // or less, so a return visit after reaching 25 adds nothing. Floor 37 uses the
                // same test with 36 for the PvP tutorial.
                case 20:
                    if ( GameData.getCountingData( CountingDataType.HighestCityLevel ) <= 19 )
                    {
                        NoticeManager.instance.AddNoticeList( NoticeType.RatingOurApps );
                    }
                    break;
                case 37:
                    if ( GameData.getCountingData( CountingDataType.HighestCityLevel ) <= 36 )
                    {
                        TutorialManager.instance.InitOpenUIPvpTutorial( );
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Plays the same banner as the parameterless overload, but with the caller's text and no
    /// tutorial or notice hooks; the two bodies must be changed together when the animation
    /// changes.
    /// </summary>
    public void DisplayCityName( string in_Name )
    {
        LeanTween.cancel( canvasGroup.gameObject );
        LeanTween.cancel( nameCanvasGroup.gameObject );
        LeanTween.cancel( frame.gameObject );
        LeanTween.cancel( group );

        nameText.text = in_Name;
        frame.rectTransform.sizeDelta = new Vector2( 0, 100 );
        canvasGroup.alpha = 0;
        nameCanvasGroup.alpha = 0;
        group.SetActive( true );

        LeanTween.value( frame.gameObject, 0, 530, 1.2f ).setEase( LeanTweenType.easeOutElastic ).setOnUpdate
        (
            ( float in_float ) =>
            {
                frame.rectTransform.sizeDelta = new Vector2( in_float, 100 );
            }
        );

        LeanTween.alphaCanvas( canvasGroup, 1, 0.3f ).setOnComplete
        (
            ( ) =>
            {
                LeanTween.alphaCanvas( nameCanvasGroup, 1, 0.3f ).setOnComplete
                (
                    ( ) =>
                    {
                        LeanTween.alphaCanvas( nameCanvasGroup, 0, 0.3f ).setDelay( 1.8f );
                        LeanTween.alphaCanvas( canvasGroup, 0, 0.4f ).setDelay( 2f );
                        LeanTween.value( frame.gameObject, 520, 0, 0.2f ).setDelay( 2f ).setOnUpdate
                        (
                            ( float in_float ) =>
                            {
                                frame.rectTransform.sizeDelta = new Vector2( in_float, 100 );
                            }
                        ).setOnComplete
                        (
                            ( ) =>
                            {
                                group.SetActive( false );
                            }
                        );
                    }
                );
            }
        );
    }

    public string getCityName( )
    {
        // The current floor is mapped by Formula.getDatabaseCurrentFloor to a cityMap entry, and
        // that entry's city-name id selects the localized text in languageMap.
        return GameLanguageManager.languageMap[GameDatabase.cityMap[Formula.getDatabaseCurrentFloor( )].getCityName( )];
    }
}
