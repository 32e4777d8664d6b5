/*
 * Counts kills that come within 0.3 s of each other and, once a chain reaches three or more, shows
 * a combo banner 0.3 s after the last kill in it. EnableCombo takes the count, resets it to zero,
 * and picks a frame sprite and one of four coloured texts by size. It then punches the frame and
 * text, plays a particle burst, sets the text and hides the banner after one second. Tweens on the
 * otherwise idle leanTweenEnable and leanTweenDisable objects act as cancellable timers.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ComboHandler : MonoBehaviour
{
    public static ComboHandler instance;
    public GameObject group;
    public Text comboKillText;
    public ObscuredInt comboKillCount = 0;
    private ObscuredInt _currentComboKillCount = 0;
    private ObscuredFloat _preComboTime = 0;
    public CanvasGroup canvasGroup;
    public GameObject leanTweenEnable;
    public GameObject leanTweenDisable;
    public ParticleSystem psSmallSuccess;
    public Text[] texts;
    public Image comboFrame;
    void Awake( )
    {
        instance = this;
        ResetText( );
    }

    public void AddCombo( )
    {
        // Example: kills at 0, 0.2 and 0.4 s count 1, 2 and 3, and the third starts a 0.3 s timer
        // ending at 0.7 s. A fourth kill at 0.6 s cancels that timer, counts 4 and starts a new
        // one ending at 0.9 s.
        if ( comboKillCount == 0 )
        {
            comboKillCount = comboKillCount + 1;
            _preComboTime = Time.time;
        }
        else
        {
            if ( Time.time < _preComboTime + 0.3f )
            {
                comboKillCount = comboKillCount + 1;
                _preComboTime = Time.time;

                LeanTween.cancel( leanTweenEnable );

                if ( comboKillCount > 2 )
                {
                    LeanTween.value( leanTweenEnable, 0, 0.5f, 0.3f ).setOnComplete( ( ) =>
                    {
                        EnableCombo( );
                    } );
                }
            }
            else
            {
                // A gap of 0.3 s or more starts a new chain at 1 rather than 0, because this kill
                // counts.
                comboKillCount = 1;
                _preComboTime = Time.time;
            }
        }
    }

    private void EnableCombo( )
    {
        LeanTween.cancel( leanTweenDisable );
        DisableCombo( );

        // The total is copied and then reset, so kills after this point start a new chain while
        // the banner still shows this total.
        ObscuredInt tempCombo = comboKillCount;

        comboKillCount = 0;

        // Sprites: 3 or less uses ComboFrame_0, exactly 4 uses ComboFrame_1, and 5 or more uses
        // ComboFrame_2.
        switch ( tempCombo )
        {
            case 0:
            case 1:
            case 2:
            case 3:
                comboFrame.sprite = InterfaceManager.getOtherIconSprite( "ComboFrame_0");
                break;
            case 4:
                comboFrame.sprite = InterfaceManager.getOtherIconSprite( "ComboFrame_1" );
                break;
            default:
                comboFrame.sprite = InterfaceManager.getOtherIconSprite( "ComboFrame_2" );
                break;
        }

        setGradientColor( tempCombo );
        group.SetActive( true );
        LeanTween.cancel( canvasGroup.gameObject );
        LeanTween.cancel( comboFrame.gameObject );

        comboFrame.transform.localScale = Vector3.one;
        LeanTween.scale( comboFrame.gameObject, Vector3.one * 0.2f, 0.5f ).setEase( LeanTweenType.punch );

        LeanTween.cancel( comboKillText.gameObject );
        LeanTween.scale( comboKillText.gameObject, Vector3.one * 0.5f, 0.3f ).setEase( LeanTweenType.punch ).setOnComplete
        (
            ( ) =>
            {
                PSEffect( comboKillText.transform.position );
                // The text is written only after the punch finishes, into the slot chosen by
                // setGradientColor; DisableCombo has just emptied every slot through ResetText.
                comboKillText.text = GameLanguageManager.languageMap[( int )LanguageType.Fifty] + " x " + tempCombo;

                // Trigger End Timer
                LeanTween.delayedCall( leanTweenDisable, 1f, DisableCombo );
            }
        );
    }

    private void DisableCombo( )
    {
        group.SetActive( false );
        ResetText( );
    }

    public void PSEffect( Vector3 in_position )
    {
        psSmallSuccess.transform.position = in_position;
        psSmallSuccess.gameObject.SetActive( false );
        LeanTween.cancel( psSmallSuccess.gameObject );
        psSmallSuccess.gameObject.SetActive( true );
        // A zero-length move to its own position acts as a 1 s timer that switches the effect off.
        // Cancelling first keeps an older timer from cutting a new burst short.
        LeanTween.move( psSmallSuccess.gameObject, psSmallSuccess.transform.position, 0 ).setDelay( 1f ).setOnComplete
        (
            ( ) =>
            {
                psSmallSuccess.gameObject.SetActive( false );
            }
        );
    }

    // Combo count logic (different color gradient text)
    private void setGradientColor( ObscuredInt in_counter )
    {
        ObscuredInt colorCode = 0;

        // Maps the count to a text slot: 3 or less goes to 0, 4 to 1, 5 to 2, and 6 or more to 3.
        // So texts needs at least four entries.
        if ( in_counter <= 3 )
        {
            colorCode = 0;
        }
        else if ( in_counter <= 4 )
        {
            colorCode = 1;
        }
        else if ( in_counter <= 5 )
        {
            colorCode = 2;
        }
        else
        {
            colorCode = 3;
        }

        for ( int i = 0; i < texts.Length; i++ )
        {
            if ( i == colorCode )
            {
                texts[i].gameObject.SetActive( true );
            }
            else
            {
                texts[i].gameObject.SetActive( false );
            }
        }

        // comboKillText is pointed at the active slot, which changes the Text that later code
        // scales and writes.
        comboKillText = texts[colorCode];
    }

    private void ResetText( )
    {
        for ( int i = 0; i < texts.Length; i++ )
        {
            texts[i].text = string.Empty;
        }
    }
}
