/*
 * Chooses among three rewarded-ad sources in a fixed order: Unity Ads through AdsManager, then
 * Heyzap, then AdColony, each gated by an on flag that Init sets per platform. Init configures
 * AdColony and Heyzap and keeps the latest AdColony interstitial in _ad through the request
 * callback. FetchAds saves the profile and requests fresh ads. ShowAdsAndGetReward runs the given
 * action when the chosen ad finishes, or shows a no-ads message.
 */
using UnityEngine;
using Heyzap;
using AdColony;
using CodeStage.AntiCheat.ObscuredTypes;

public class CombineAdsManager : MonoBehaviour
{
    public static CombineAdsManager instance;
    private InterstitialAd _ad;
    public bool onUnityAds = true;
    public bool onHeyzapAds = true;
    public bool onAdColonyAds = true;
    private ObscuredString adColonyAppId = string.Empty;
    private ObscuredString adColonyZoneId = string.Empty;

    void Awake( )
    {
        instance = this;
    }

    void Start( )
    {
        Init( );
    }

    private void Init( )
    {
        // iOS turns on all three sources and Android keeps only Unity Ads. On any other platform
        // the inspector flags stay as set and the AdColony ids stay empty.
        if ( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            adColonyAppId = "YOUR_ADCOLONY_IOS_APP_ID";
            adColonyZoneId = "YOUR_ADCOLONY_IOS_ZONE_ID";
            onUnityAds = true;
            onHeyzapAds = true;
            onAdColonyAds = true;
        }
        if ( Application.platform == RuntimePlatform.Android )
        {
            adColonyAppId = "YOUR_ADCOLONY_ANDROID_APP_ID";
            adColonyZoneId = "YOUR_ADCOLONY_ANDROID_ZONE_ID";
            onUnityAds = true;
            onHeyzapAds = false;
            onAdColonyAds = false;
        }

        // Ad Colony
        Ads.Configure( adColonyAppId, null, new string[ ] { adColonyZoneId } );
        // Each requested interstitial replaces _ad; IsAdsAvailable and ShowAdsAndGetReward treat a
        // non-null _ad as ready.
        Ads.OnRequestInterstitial += ( InterstitialAd ad ) =>
        {
            _ad = ad;
        };

        // Heyzap
        HeyzapAds.Start( "YOUR_HEYZAP_PUBLISHER_ID", 1 );

        // Start Fetch Ads
        FetchAds( );
    }

    public void FetchAds( )
    {
        // Save player profile data
        StaticHelper.SaveUserProfile_Locally( );

        // Fetch Ads
        if ( onAdColonyAds )
        {
            // The AdColony pre- and post-ad popups are switched off, so the interstitial plays
            // without those extra dialogs.
            AdOptions tempOption = new AdOptions();
            tempOption.ShowPrePopup = false;
            tempOption.ShowPostPopup = false;
            Ads.RequestInterstitialAd( adColonyZoneId, tempOption );
        }
        if ( onHeyzapAds )
        {
            HZIncentivizedAd.Fetch( );
            ChartboostSDK.Chartboost.cacheRewardedVideo( ChartboostSDK.CBLocation.MainMenu );
        }
    }

    public ObscuredBool IsAdsAvailable( )
    {
        // Uses the same three checks, in the same order, as ShowAdsAndGetReward.
        if ( onUnityAds && AdsManager.GetInstance( ).isAdsReady( ) )
        {
            return true;
        }
        else if ( onHeyzapAds && HZIncentivizedAd.IsAvailable( ) )
        {
            return true;
        }
        else if ( onAdColonyAds && _ad != null )
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void ShowAdsAndGetReward( System.Action in_action )
    {
        // Fetch Ads
        FetchAds( );

        // Start Ads
        if ( onUnityAds && AdsManager.GetInstance( ).isAdsReady( ) )
        {
            AdsManager.GetInstance( ).ShowAds_Reward_Video( in_action );
        }
        else if ( onHeyzapAds && HZIncentivizedAd.IsAvailable( ) )
        {
            HZIncentivizedAd.Show( );
            // The listener is set after Show. A complete result grants the reward, and an
            // incomplete one shows the no-ads message instead.
            HZIncentivizedAd.AdDisplayListener tempAdListener = delegate ( string adState, string adTag )
            {
                if ( adState.Equals( "incentivized_result_complete" ) )
                {
                    in_action( );
                }
                if ( adState.Equals( "incentivized_result_incomplete" ) )
                {
                    PopupLimitedAd( );
                }
            };
            FetchAds( );
            HZIncentivizedAd.SetDisplayListener( tempAdListener );
        }
        else if ( onAdColonyAds && _ad != null )
        {
            Ads.ShowAd( _ad );
            // Declared null first so the lambda can refer to itself and unsubscribe on the first
            // close, which grants the reward once for this ad. It is granted on close with no
            // check on whether the ad was watched to the end.
            System.Action<InterstitialAd> onClosed = null;
            onClosed = ( InterstitialAd obj ) =>
            {
                Ads.OnClosed -= onClosed;
                in_action( );
            };
            Ads.OnClosed += onClosed;
        }
        else
        {
            FetchAds( );
            PopupLimitedAd( );
        }
    }

    public void PopupLimitedAd( )
    {
        PopupMessageHandler.instance.PopupMiniMessage( GameLanguageManager.languageMap[(int)LanguageType.NoAdsAvailable] );
    }

    public void HeyzapTestingButton( )
    {
        HeyzapAds.ShowMediationTestSuite( ); // this will allow you to check load state of each ad network
    }
}
