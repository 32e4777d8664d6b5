/*
 * Runs the scripted tutorial. GameData.localTutorialIndex decides which tutorial may run, and each
 * tutorial is a numbered list of steps that advances by one each time NextButton is called.
 * InitTutorial, or one of the two pvp entry points, checks the index, sets status, resets the step
 * and runs step 0 through NextButton; later steps run whenever NextButton is called again,
 * including from tween callbacks and delayed calls inside it. Steps show messages and a shrinking
 * focus frame, press other managers' menu buttons for the player, move the index on with
 * NextTutorialCheckPoint and finally hide everything through CloseTutorialButton. The
 * _canSkipTutorMsg flag is cleared while a message or focus animation plays, and NextButton
 * ignores calls until it is set again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The declaration order matters. Each value's integer equals the localTutorialIndex at which that
/// tutorial runs and is also its slot in dataBoxes. Values 0 to 17 start through InitTutorial,
/// which rejects indices of 18 or more, while OpenUIPvpButton (18) and HowToPvp (19) have their own
/// entry points. Inserting or reordering values shifts every index check and every dataBoxes slot.
/// </summary>
public enum TutorialType {
    Introduction,CharacterOpening,
    OpenUIPlayerValue,OpenUICityLevel,OpenTalent_1,OpenBossButton,
    HowToUseAndLevelUpWeapon,HowToLevelUpMask,HowToUseMask,OpenTalent_2,HowToUseAndLevelUpBag,OpenTalent_3,
    OpenUIShop,OpenUITowerAndTravel,HowToBuildAndBuyRoom,HowToUseAndBuyVehicleBuddyTeam, OpenUITalentMenu, OpenUIAutoAttackBossButton,
    // pvp
    OpenUIPvpButton, HowToPvp
}

public class TutorialManager : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake; a second TutorialManager would overwrite it.
	/// </summary>
	public static TutorialManager instance;

	public ObscuredBool onTutorial = false;
	/// <summary>
	/// Selects which case block NextButton runs. InitTutorial sets it from the progress index, and
	/// the pvp entry points set it directly.
	/// </summary>
	public TutorialType status;
    /// <summary>
    /// Per-tutorial UI visibility, indexed by the TutorialType integer. It needs at least 18
    /// entries because indices 0 to 17 are looked up here.
    /// </summary>
    public List<TutorialInterfaceData> dataBoxes = new List<TutorialInterfaceData>();
	/// <summary>
	/// Gate for NextButton. It is false while a message box or focus frame is still animating in,
	/// so calls made during that second are dropped, and tween completion callbacks set it back to
	/// true.
	/// </summary>
	private ObscuredBool _canSkipTutorMsg = true;
	/// <summary>
	/// Step within the current sequence. NextButton runs the case for this value and then adds one;
	/// InitTutorial, the pvp entry points and CloseTutorialButton set it back to 0.
	/// </summary>
	private ObscuredInt _currentStep = 0;
	public GameObject group;
	public GameObject uiFocusFrame;
	public GameObject uiMsgBoxGroup;
    /// <summary>
    /// Used only by the Introduction flyover; CloseTutorialButton switches it off.
    /// </summary>
    public Camera storyCamera;
    public Image tutorIcon, tutorMsgBox;
    public GameObject titleNameGroup;
    public CanvasGroup tutorMsgBoxCanvas;
	public Text tutorMsgText;
	/// <summary>
	/// EnableTutorFocus hides msgBoxNextButton whenever it shows a held focus, and
	/// DisableTutorFocus and CloseTutorialButton show it again. Steps that wait for a delayed call
	/// hide both buttons.
	/// </summary>
	public Button focusNextButton, msgBoxNextButton;
	public Image arrowImage;
	/// <summary>
	/// Anchors whose positions the message box is moved to, picked by the RectPoint passed to
	/// TutorMessage.
	/// </summary>
	public Transform topPoint, middlePoint, bottomPoint;
    /// <summary>
    /// tutorAnimator plays a random talk clip for each message. characterAnimatior plays the
    /// CharacterOpening clip, and that clip's length times the step.
    /// </summary>
    public AnimatorHandler tutorAnimator, characterAnimatior;
    public HumanBodyNode characterBodyNode;

    void Awake(){
		instance = this;
	}

    /// <summary>
    /// At login, applies the UI visibility recorded for the current progress index. Nothing happens
    /// when skipping is on or when the index is outside 0 to 17. Only Introduction and
    /// CharacterOpening start their sequence here; any other index only gets the UI state and waits
    /// for an InitTutorial call with its type.
    /// </summary>
    public void LoginInitTutorialUI(){
        if (!GameStartUpManager.instance.isSkipTutor && (int)GameData.localTutorialIndex >= 0 && (int)GameData.localTutorialIndex < 18) {
            ObscuredInt type = GameData.localTutorialIndex;
			// inactiveUIs are hidden and activeUIs are shown, whereas the two box lists below are
			// dimmed or highlighted rather than hidden.
			for (int i = 0; i < this.dataBoxes[(int)type].inactiveUIs.Count; i++) {
                this.dataBoxes[(int)type].inactiveUIs[i].SetActive(false);
            }
            for (int i = 0; i < this.dataBoxes[(int)type].activeUIs.Count; i++) {
                this.dataBoxes[(int)type].activeUIs[i].SetActive(true);
            }
			// A dimmed box drops to 30 percent alpha and stops taking input. The outline is
			// optional, hence the null check.
			for (int i = 0; i < this.dataBoxes[(int)type].inactiveUIBoxes.Count; i++) {
                if (this.dataBoxes[(int)type].inactiveUIBoxes[i].baseBetterOutline != null) {
                    this.dataBoxes[(int)type].inactiveUIBoxes[i].baseBetterOutline.enabled = false;
                }
				this.dataBoxes[(int)type].inactiveUIBoxes[i].canavsGroup.alpha = 0.3f;
				this.dataBoxes[(int)type].inactiveUIBoxes[i].canavsGroup.interactable = false;
            }
			// A highlighted box gets full alpha, input and its outline back.
			for (int i = 0; i < this.dataBoxes[(int)type].activeUIBoxes.Count; i++) {
                if (this.dataBoxes[(int)type].activeUIBoxes[i].baseBetterOutline != null) {
                    this.dataBoxes[(int)type].activeUIBoxes[i].baseBetterOutline.enabled = true;
                }
				this.dataBoxes[(int)type].activeUIBoxes[i].canavsGroup.alpha = 1f;
				this.dataBoxes[(int)type].activeUIBoxes[i].canavsGroup.interactable = true;
            }
			// The stored index doubles as the TutorialType, so index 0 starts Introduction and
			// index 1 starts CharacterOpening.
			switch ((TutorialType)(int)GameData.localTutorialIndex) {
			case TutorialType.Introduction:
				this.InitTutorial(TutorialType.Introduction);
	            break;
			case TutorialType.CharacterOpening:
				this.InitTutorial(TutorialType.CharacterOpening);
	            break;
			default:
				break;
			}
		}
    }

	/// <summary>
	/// Starts the sequence for in_type only when in_type equals the stored progress index. A call
	/// for a tutorial already passed or not yet reached does nothing; with the index at 5, for
	/// example, only InitTutorial(OpenBossButton) goes ahead. Step 0 runs through NextButton, so it
	/// is dropped if _canSkipTutorMsg is false at that moment.
	/// </summary>
	public void InitTutorial (TutorialType in_type) 
	{
		if (!GameStartUpManager.instance.isSkipTutor) {
			if ((int)GameData.localTutorialIndex == (int)in_type) {
				// Resets the overlay before step 0 so that pieces left visible by the previous
				// sequence do not carry over.
				this.group.SetActive (false);
				this.uiFocusFrame.SetActive (false);
				this.uiMsgBoxGroup.SetActive (false);
				this._currentStep = 0;
				// Indices 18 and up belong to the pvp tutorials, which start through their own
				// methods.
				if ((int)GameData.localTutorialIndex < 18) {
					// Locks tower dragging and the popup message canvas for the duration;
					// CloseTutorialButton turns both back on, but it does not reopen the closed
					// top interface.
					TowerViewHandler.instance.dragHandler.enabled = false;
					InterfaceManager.instance.CloseTopUIInterface ();
                    InterfaceManager.instance.DisablePopMessageCanvas();
                    this.status = (TutorialType)(int)GameData.localTutorialIndex;
                    ObscuredInt type = (ObscuredInt)(int)this.status;
                    // The same visibility pass as at login, so this tutorial's UI is in place
                    // before step 0 runs.
                    for (int i = 0; i < this.dataBoxes[(int)type].inactiveUIs.Count; i++) {
                        this.dataBoxes[(int)type].inactiveUIs[i].SetActive(false);
                    }
                    for (int i = 0; i < this.dataBoxes[(int)type].activeUIs.Count; i++) {
                        this.dataBoxes[(int)type].activeUIs[i].SetActive(true);
                    }
                    for (int i = 0; i < this.dataBoxes[(int)type].inactiveUIBoxes.Count; i++) {
                        if (this.dataBoxes[(int)type].inactiveUIBoxes[i].baseBetterOutline != null) {
                            this.dataBoxes[(int)type].inactiveUIBoxes[i].baseBetterOutline.enabled = false;
                        }
                        this.dataBoxes[(int)type].inactiveUIBoxes[i].canavsGroup.alpha = 0.3f;
                        this.dataBoxes[(int)type].inactiveUIBoxes[i].canavsGroup.interactable = false;
                    }
                    for (int i = 0; i < this.dataBoxes[(int)type].activeUIBoxes.Count; i++) {
                        if (this.dataBoxes[(int)type].activeUIBoxes[i].baseBetterOutline != null) {
                            this.dataBoxes[(int)type].activeUIBoxes[i].baseBetterOutline.enabled = true;
                        }
                        this.dataBoxes[(int)type].activeUIBoxes[i].canavsGroup.alpha = 1f;
                        this.dataBoxes[(int)type].activeUIBoxes[i].canavsGroup.interactable = true;
                    }
                    // Runs step 0 and leaves _currentStep at 1.
                    this.NextButton ();
				}
			}
		}
	}

    /// <summary>
    /// Starts the pvp-button tutorial once the index is 18 or more. Unlike InitTutorial, it neither
    /// checks isSkipTutor nor applies dataBoxes. It also accepts any index at or above 18, so it
    /// still runs after its own step 0 has moved the index to 19.
    /// </summary>
    public void InitOpenUIPvpTutorial() {
        if ((int)GameData.localTutorialIndex >= 18) {
            this._currentStep = 0;
            InterfaceManager.instance.DisablePopMessageCanvas();
            this.status = TutorialType.OpenUIPvpButton;
            this.NextButton();
        }
    }

    /// <summary>
    /// Starts HowToPvp once the index is 19 or more, a value set by OpenUIPvpButton's step 0.
    /// HowToPvp never moves the index, so this check passes on every later call.
    /// </summary>
    public void InitCapturePvpTutorial() {
        if ((int)GameData.localTutorialIndex >= 19) {
            this._currentStep = 0;
            InterfaceManager.instance.DisablePopMessageCanvas();
            this.status = TutorialType.HowToPvp;
            this.NextButton();
        }
    }

    /// <summary>
    /// Moves the shared progress index on by one. Sequences call it at the step where their key
    /// action is done, which is not always the last step; HowToUseAndLevelUpWeapon, for example,
    /// moves it at step 4, right after equipping and before the free level-ups.
    /// </summary>
    private void NextTutorialCheckPoint () {
        GameData.localTutorialIndex++;
    }
    /// <summary>
    /// Shortcut that places the message box at the middle anchor.
    /// </summary>
    public void TutorMessage (ObscuredString in_text) {
        this.TutorMessage(in_text, RectPoint.Middle);
    }

    /// <summary>
    /// Shows in_text at the chosen anchor and animates the box in: it scales up from zero and fades
    /// in from transparent over one second. Until the scale tween completes, _canSkipTutorMsg stays
    /// false and NextButton ignores calls. Earlier tweens on the box, icon and title are cancelled
    /// and their scales reset first, so a message shown while the previous one is still animating
    /// starts from the same state.
    /// </summary>
    public void TutorMessage (ObscuredString in_text, RectPoint in_point) {
        SoundHandler.NoticeMessageSound();
        switch (in_point) {
        case RectPoint.Top:
            this.uiMsgBoxGroup.transform.position = this.topPoint.transform.position;
            break;
        case RectPoint.Middle:
            this.uiMsgBoxGroup.transform.position = this.middlePoint.transform.position;
            break;
        case RectPoint.Bottom:
            this.uiMsgBoxGroup.transform.position = this.bottomPoint.transform.position;
            break;
        }
        this._canSkipTutorMsg = false;
		this.uiMsgBoxGroup.SetActive (true);
		this.tutorMsgText.text = in_text;
        LeanTween.cancel(this.tutorMsgBox.gameObject);
        LeanTween.cancel(this.tutorIcon.gameObject);
        LeanTween.cancel(this.titleNameGroup);
        // Zero scale with zero alpha keeps the box hidden until the tweens below bring it in.
        this.tutorMsgBox.transform.localScale = Vector3.zero;
        this.tutorIcon.transform.localScale = Vector3.one;
        this.titleNameGroup.transform.localScale = Vector3.one;
        this.tutorMsgBoxCanvas.alpha = 0f;
        // Random.Range with int arguments excludes the upper bound, so this picks tutor_talk_0,
        // tutor_talk_1 or tutor_talk_2.
        this.tutorAnimator.Play("tutor_talk_" + Random.Range(0,3));
        LeanTween.scale(this.tutorIcon.gameObject, Vector3.one * 0.3f, 1.0f).setEase(LeanTweenType.punch);
        LeanTween.scale(this.titleNameGroup, Vector3.one * 0.3f, 1.0f).setEase(LeanTweenType.punch);

        LeanTween.alphaCanvas(this.tutorMsgBoxCanvas, 1f, 1f);
        // Only this tween's completion reopens the gate; the fade and punch tweens run alongside
        // it.
        LeanTween.scale(this.tutorMsgBox.gameObject, Vector3.one, 1f).setEase(LeanTweenType.easeOutElastic).setOnComplete(()=>{
            this._canSkipTutorMsg = true;
        });
	}

	/// <summary>
	/// Points the player at in_position with a frame that shrinks from scale 50 to in_size over one
	/// second and blocks NextButton until it lands. With in_isHold, the message-box next button is
	/// hidden and a bobbing arrow appears once the frame settles; without it, that button stays and
	/// no arrow shows. The frame is placed by world position, so callers first convert world-space
	/// targets with the InterfaceManager helpers.
	/// </summary>
	private void EnableTutorFocus (bool in_isHold, Vector3 in_position, float in_size) 
	{
        // Any arrow left from the previous focus is stopped and hidden before the new frame
        // animates.
        LeanTween.cancel(this.arrowImage.gameObject);
        this.arrowImage.gameObject.SetActive (false);
        if (in_isHold) {
            this.msgBoxNextButton.gameObject.SetActive(false);
        }
		// The frame starts at 50 times its base scale and closes in on the target.
		this.uiFocusFrame.transform.localScale = Vector3.one * 50f;
		this.uiFocusFrame.transform.position = in_position;
		this.uiFocusFrame.SetActive (true);
		this._canSkipTutorMsg = false;
		LeanTween.cancel (this.uiFocusFrame);
		LeanTween.scale (this.uiFocusFrame, Vector3.one * in_size, 1f).setOnComplete(()=>{
            if (in_isHold) {
                this.arrowImage.transform.localPosition = Vector3.zero + Vector3.up * 30f;
                // The arrow's scale is the inverse of the frame size, giving 0.5 for size 2 and
                // about 0.33 for size 3. It starts 30 units up and ping-pongs its local Y to 10
                // every second.
                this.arrowImage.transform.localScale = Vector3.one * (1.0f / in_size);
                this.arrowImage.gameObject.SetActive(true);
                LeanTween.cancel(this.arrowImage.gameObject);
                LeanTween.moveLocalY(this.arrowImage.gameObject, 10f, 1f).setLoopPingPong();
            }
            this._canSkipTutorMsg = true;
		});
	}

	/// <summary>
	/// Stops the arrow, brings back the message-box next button, and grows the frame back to scale
	/// 50 over half a second before hiding it. It leaves _canSkipTutorMsg alone, so it adds no wait
	/// of its own when a step pairs it with TutorMessage.
	/// </summary>
	private void DisableTutorFocus () 
	{
        LeanTween.cancel(this.arrowImage.gameObject);
        this.arrowImage.gameObject.SetActive (false);
        this.msgBoxNextButton.gameObject.SetActive(true);
        LeanTween.cancel (this.uiFocusFrame);
        LeanTween.scale (this.uiFocusFrame, Vector3.one * 50f, 0.5f).setOnComplete(()=>{
			this.uiFocusFrame.SetActive (false);
		});
	}

	/// <summary>
	/// Runs the current step of the current sequence and then increments _currentStep; it does
	/// nothing while _canSkipTutorMsg is false. Steps that need time hide the next buttons and call
	/// NextButton again from a tween or delayed call, which works because the increment has already
	/// happened by the time that callback fires. Because the increment follows the case body, a
	/// case that calls CloseTutorialButton or InitTutorial synchronously gets one more increment
	/// afterwards, and the next InitTutorial resets it to 0.
	/// </summary>
	public void NextButton () 
	{
		if (this._canSkipTutorMsg) {
            // Re-shows the overlay root that InitTutorial and CloseTutorialButton hide.
            this.group.SetActive(true);
			switch (this.status) 
			{
			case TutorialType.Introduction:
				switch ((int)this._currentStep) 
				{
				case 0:
					this.storyCamera.gameObject.SetActive (true);
					LeanTween.cancel (this.storyCamera.gameObject);
					// Step 0 flies the story camera between two fixed points over 4 seconds. Its
					// completion runs step 1 itself and leaves the camera bobbing on Y.
					this.storyCamera.transform.position = new Vector3 (-18,58,-72);
					LeanTween.move (this.storyCamera.gameObject, new Vector3 (60,62,-35), 4f).setOnComplete(()=>{
						this.NextButton();
						LeanTween.moveY(this.storyCamera.gameObject, 64,3f).setLoopPingPong();
					});
					break;
				case 1:
					// Steps 1 and 2 are plain messages, and each blocks the next call for its
					// one-second animation.
					this.TutorMessage (GameLanguageManager.languageMap[8001]);
					break;
				case 2:
					this.TutorMessage (GameLanguageManager.languageMap[8002]);
					break;
				case 3:
					// Closes the overlay, moves the index from 0 to 1 and starts CharacterOpening
					// at once. InitTutorial's index check passes only because the checkpoint runs
					// first.
					this.CloseTutorialButton();
					this.NextTutorialCheckPoint ();
					this.InitTutorial (TutorialType.CharacterOpening);
					break;
				default:
					break;
				}
				break;
			case TutorialType.CharacterOpening:
                switch ((int)this._currentStep) {
                case 0:
                    this.characterBodyNode.RefreshEquipmentAllModel();
                    this.characterAnimatior.gameObject.SetActive(true);
                    this.characterAnimatior.Play("Tutorial_CharacterAnimation");
                    // The tween on 0 to 1 only serves as a timer as long as the character
                    // animation. When it ends, the index moves past CharacterOpening, the top
                    // bar step (OpenUIPlayerValue) runs and the game starts.
                    LeanTween.value(this.characterAnimatior.gameObject, 0f, 1f, this.characterAnimatior.Length("Tutorial_CharacterAnimation")).setOnComplete(()=>{
                        this.characterAnimatior.gameObject.SetActive(false);
                        this.NextTutorialCheckPoint();
                        this.CloseTutorialButton();
                        this.InitTutorial(TutorialType.OpenUIPlayerValue);
                        GameController.instance.GameStart();
                    });
                    break;
                }
				break;
            // OpenUIPlayerValue and OpenUIAutoAttackBossButton have a single step. Their visible
            // effect is the dataBoxes UI state applied by InitTutorial, and step 0 only moves the
            // index on and closes the overlay.
            case TutorialType.OpenUIPlayerValue:
                switch ((int)this._currentStep) {
                case 0:
                    this.NextTutorialCheckPoint();
                    this.CloseTutorialButton();
                    break;
                }
                break;
            case TutorialType.OpenUICityLevel:
                switch ((int)this._currentStep) {
                case 0:
                    // Hides both next buttons, then runs step 1 itself after one second.
                    this.focusNextButton.gameObject.SetActive(false);
                    this.msgBoxNextButton.gameObject.SetActive(false);
                    LeanTween.delayedCall(1f, this.NextButton);
                    break;
                case 1:
                    this.focusNextButton.gameObject.SetActive(true);
                    this.TutorMessage (GameLanguageManager.languageMap[8216]);
                    // Focuses the first enemy by converting the centre of its body bounds from
                    // world to UI position. BattleManager.enemys must not be empty here or in step
                    // 2.
                    this.EnableTutorFocus (true, InterfaceManager.WorldPositionToUIPosition(BattleManager.instance.enemys[0].bodyNode.body.bounds.center), 2f);
                    break;
                case 2:
                    // Marks the same enemy with the aim and removes the focus in the same call.
                    InterfaceManager.instance.aimHandler.EnableAim(BattleManager.instance.enemys[0]);
                    this.DisableTutorFocus();
                    this.TutorMessage (GameLanguageManager.languageMap[8217]);
                    break;
                case 3:
                    // Resumes the battle through its status and moves the index from 3 to 4.
                    BattleManager.instance.status = BattleManager.Status.StartBattle;
                    this.NextTutorialCheckPoint ();
                    this.CloseTutorialButton ();
                    break;
                }
                break;
			// The three OpenTalent cases differ only in the talent button index: 0, 1 or 2. They
			// never stop the battle, but they set status to StartBattle on the call that selects
			// the talent.
			case TutorialType.OpenTalent_1:
				switch ((int)this._currentStep) {
				case 0:
					this.PopupEffect (InterfaceManager.instance.talentButtons[0].gameObject);
					this.TutorMessage (GameLanguageManager.languageMap[8210],RectPoint.Top);
					this.EnableTutorFocus (true,InterfaceManager.instance.talentButtons[0].transform.position, 2f);
					break;
				case 1:
                    BattleManager.instance.status = BattleManager.Status.StartBattle;
					InterfaceManager.instance.talentButtons [0].SelectButton ();
					this.NextTutorialCheckPoint();
					this.CloseTutorialButton ();
					break;
				default:
					break;
				}
				break;
			case TutorialType.OpenBossButton:
				switch ((int)this._currentStep) {
					// Step 0 halts the battle by stopping BattleManager coroutines, disabling the
					// battle, setting status and stopping the car. Most later sequences open the
					// same way and resume the battle on their last step.
					case 0:
                        BattleManager.instance.StopAllCoroutines();
                        BattleManager.instance.DisableBattle();
					    BattleManager.instance.status = BattleManager.Status.StopBattle;
						BattleManager.instance.car.StopGame();
						this.TutorMessage (GameLanguageManager.languageMap[8031]);
						break;
					case 1:
						// Pulses and focuses the boss button. The call at step 2 is the one that
						// starts the boss battle.
						this.PopupEffect (InterfaceManager.instance.uiBossButton);
						this.TutorMessage (GameLanguageManager.languageMap[8032]);
						this.EnableTutorFocus (true, InterfaceManager.instance.uiBossButton.transform.position, 2f);
						break;
					case 2:
						// The index moves from 5 to 6 and the overlay closes before
						// BossBattleButton runs.
						this.NextTutorialCheckPoint();
						BattleManager.instance.ContinueBattleButton ();
						this.CloseTutorialButton ();
						BattleManager.instance.BossBattleButton ();
						break;
				}
				break;
			case TutorialType.HowToUseAndLevelUpWeapon:
				switch ((int)this._currentStep) {
				case 0:
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
					BattleManager.instance.status = BattleManager.Status.StopBattle;
					BattleManager.instance.car.StopGame();
					this.PopupEffect (InterfaceManager.instance.characterButton.gameObject);
					this.EnableTutorFocus (true, InterfaceManager.instance.characterButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8005]);
					break;
				case 1:
					// Opens the character menu and runs step 2 itself after 0.2 seconds, keeping
					// the next buttons hidden meanwhile; step 2 shows the focus button again.
					this.focusNextButton.gameObject.SetActive (false);
					this.msgBoxNextButton.gameObject.SetActive (false);
					MenuManager.instance.OpenMenuButton ();
					LeanTween.delayedCall (0.2f, this.NextButton);
					break;
				case 2:
					this.focusNextButton.gameObject.SetActive (true);
					this.EnableTutorFocus (true, MenuManager.instance.boxes[1].centerPoint.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8012],RectPoint.Top);
					break;
				case 3:
					// Steps 3 to 7 press menu buttons for the player: view item box 1, equip it,
					// then three free level-ups, one per NextButton call on the same focused
					// level-up button.
					MenuManager.instance.boxes[1].ViewButton ();
					this.EnableTutorFocus (true, MenuManager.instance.detailBox.equipButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8211],RectPoint.Top);
					break;
				case 4:
					MenuManager.instance.detailBox.EquirpButton ();
					this.EnableTutorFocus (true, MenuManager.instance.boxes[1].levelUpButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8212],RectPoint.Top);
					// The index moves from 6 to 7 right after equipping, so the level-up and close
					// steps that follow run after the checkpoint.
					this.NextTutorialCheckPoint ();
					break;
				case 5: 
					MenuManager.instance.boxes [1].FreeLevelUpButton ();
					break;
				case 6: 
					MenuManager.instance.boxes [1].FreeLevelUpButton ();
					break;
				case 7:
					MenuManager.instance.boxes [1].FreeLevelUpButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8014],RectPoint.Top);
					this.EnableTutorFocus (true, MenuManager.instance.closeButton.transform.position, 2f);
					break;
				case 8:
					MenuManager.instance.CloseMenuButton ();
					this.CloseTutorialButton ();
					BattleManager.instance.ContinueBattleButton ();
					break;
				default:
					break;
				}
				break;
			case TutorialType.HowToLevelUpMask:
				switch ((int)this._currentStep) {
				// Opens like the weapon sequence but switches to view 1 and levels box 0. The
				// index moves from 7 to 8 at step 3, and the last step starts a boss battle after
				// resuming.
				case 0:
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
					BattleManager.instance.status = BattleManager.Status.StopBattle;
					BattleManager.instance.car.StopGame();
					this.EnableTutorFocus (true, InterfaceManager.instance.characterButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8005]);
					break;
				case 1:
					this.msgBoxNextButton.gameObject.SetActive (false);
					this.focusNextButton.gameObject.SetActive (false);
					MenuManager.instance.OpenMenuButton ();
					LeanTween.delayedCall (0.2f, this.NextButton);
					break;
				case 2:
					this.focusNextButton.gameObject.SetActive (true);
					this.EnableTutorFocus (true, MenuManager.instance.viewButtons[1].transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8015],RectPoint.Top);
					break;
				case 3:
					MenuManager.instance.SwitchViewButton (1);
					this.EnableTutorFocus (true, MenuManager.instance.boxes[0].levelUpButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8212],RectPoint.Top);
					this.NextTutorialCheckPoint();
					break;
				case 4:
					MenuManager.instance.boxes [0].FreeLevelUpButton ();
					break;
				case 5:
					MenuManager.instance.boxes [0].FreeLevelUpButton ();
					break;
				case 6:
					MenuManager.instance.boxes [0].FreeLevelUpButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8014],RectPoint.Top);
					this.EnableTutorFocus (true, MenuManager.instance.closeButton.transform.position, 2f);
					break;
				case 7:
					// Closes the menu and points at the boss button, which step 8 presses after
					// resuming the battle.
					this.DisableTutorFocus ();
					MenuManager.instance.CloseMenuButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8215]);
					this.EnableTutorFocus (true, InterfaceManager.instance.uiBossButton.transform.position, 2f);
					break;
				case 8:
					BattleManager.instance.ContinueBattleButton();
					this.CloseTutorialButton();
					BattleManager.instance.BossBattleButton();
					break;
				}
				break;
			case TutorialType.HowToUseMask:
				switch ((int)this._currentStep) {
				// Switches to view 1 before focusing box 1 and equipping it; the index moves from
				// 8 to 9 at step 4, before the close step.
				case 0:
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
					BattleManager.instance.status = BattleManager.Status.StopBattle;
					BattleManager.instance.car.StopGame();
					this.EnableTutorFocus (true, InterfaceManager.instance.characterButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8005]);
					break;
				case 1:
					this.msgBoxNextButton.gameObject.SetActive (false);
					this.focusNextButton.gameObject.SetActive (false);
					MenuManager.instance.OpenMenuButton ();
					LeanTween.delayedCall (0.2f, this.NextButton);
					break;
				case 2:
					this.focusNextButton.gameObject.SetActive (true);
					MenuManager.instance.SwitchViewButton (1);
					this.EnableTutorFocus (true, MenuManager.instance.boxes[1].centerPoint.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8012],RectPoint.Top);
					break;
				case 3:
					MenuManager.instance.boxes[1].ViewButton ();
					this.EnableTutorFocus (true, MenuManager.instance.detailBox.equipButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8211],RectPoint.Top);
					break;
				case 4:
					this.NextTutorialCheckPoint ();
					MenuManager.instance.detailBox.EquirpButton ();
					this.EnableTutorFocus (true, MenuManager.instance.closeButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8014],RectPoint.Top);
					break;
				case 5:
					MenuManager.instance.CloseMenuButton ();
					this.CloseTutorialButton ();
					BattleManager.instance.ContinueBattleButton ();
					break;
				default:
					break;
				}
				break;
			case TutorialType.OpenTalent_2:
				switch ((int)this._currentStep) {
				case 0:
					this.PopupEffect (InterfaceManager.instance.talentButtons[1].gameObject);
					this.TutorMessage (GameLanguageManager.languageMap[8210],RectPoint.Top);
					this.EnableTutorFocus (true, InterfaceManager.instance.talentButtons[1].transform.position, 2f);
					break;
				case 1:
                    BattleManager.instance.status = BattleManager.Status.StartBattle;
					InterfaceManager.instance.talentButtons [1].SelectButton ();
					this.NextTutorialCheckPoint();
					this.CloseTutorialButton ();
					break;
				default:
					break;
				}
				break;
			case TutorialType.HowToUseAndLevelUpBag:
				switch ((int)this._currentStep) {
				// Uses view 2 and box 1, equips the item, then runs three free level-ups. The
				// index moves from 10 to 11 at step 5.
				case 0:
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
					BattleManager.instance.status = BattleManager.Status.StopBattle;
					BattleManager.instance.car.StopGame();
					this.PopupEffect (InterfaceManager.instance.characterButton.gameObject);
					this.EnableTutorFocus (true, InterfaceManager.instance.characterButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8005]);
					break;
				case 1:
					MenuManager.instance.OpenMenuButton ();
					this.msgBoxNextButton.gameObject.SetActive (false);
					this.focusNextButton.gameObject.SetActive (false);
					LeanTween.delayedCall (0.2f, this.NextButton);
					break;
				case 2:
					this.focusNextButton.gameObject.SetActive (true);
					this.EnableTutorFocus (true, MenuManager.instance.viewButtons[2].transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8017],RectPoint.Top);
					break;
				case 3:
					MenuManager.instance.SwitchViewButton (2);
					this.EnableTutorFocus (true, MenuManager.instance.boxes[1].centerPoint.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8012],RectPoint.Top);
					break;
				case 4:
					MenuManager.instance.boxes[1].ViewButton ();
					this.EnableTutorFocus (true, MenuManager.instance.detailBox.equipButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8211],RectPoint.Top);
					break;
				case 5:
					MenuManager.instance.detailBox.EquirpButton ();
					this.NextTutorialCheckPoint();
					this.EnableTutorFocus (true, MenuManager.instance.boxes[1].levelUpButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8212],RectPoint.Top);
					break;
				case 6: 
					MenuManager.instance.boxes [1].FreeLevelUpButton ();
					break;
				case 7: 
					MenuManager.instance.boxes [1].FreeLevelUpButton ();
					break;
				case 8:
					MenuManager.instance.boxes [1].FreeLevelUpButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8014],RectPoint.Top);
					this.EnableTutorFocus (true, MenuManager.instance.closeButton.transform.position, 2f);
					break;
				case 9:
					MenuManager.instance.CloseMenuButton ();
					this.CloseTutorialButton ();
					BattleManager.instance.ContinueBattleButton ();
					break;
				default:
					break;
				}
				break;
			case TutorialType.OpenTalent_3:
				switch ((int)this._currentStep) {
				case 0:
					this.PopupEffect (InterfaceManager.instance.talentButtons[2].gameObject);
					this.TutorMessage (GameLanguageManager.languageMap[8210],RectPoint.Top);
					this.EnableTutorFocus (true, InterfaceManager.instance.talentButtons[2].transform.position, 2f);
					break;
				case 1:
                    BattleManager.instance.status = BattleManager.Status.StartBattle;
					InterfaceManager.instance.talentButtons [2].SelectButton ();
					this.NextTutorialCheckPoint();
					this.CloseTutorialButton ();
					break;
				default:
					break;
				}
				break;
			case TutorialType.OpenUIShop:
				switch ((int)this._currentStep) {
				// Shop tour. The index moves from 12 to 13 only on the final step, after the shop
				// closes.
				case 0:
					this.PopupEffect (InterfaceManager.instance.shopButton.gameObject);
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
					BattleManager.instance.status = BattleManager.Status.StopBattle;
					BattleManager.instance.car.StopGame();
					this.TutorMessage (GameLanguageManager.languageMap[8218],RectPoint.Bottom);
					this.EnableTutorFocus (true, InterfaceManager.instance.shopButton.transform.position, 2f);
					break;
				case 1:
					// Opens the shop with the focus removed, so the message-box next button is
					// shown again.
					this.DisableTutorFocus ();
					ShopViewHandler.instance.OpenMenuButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8219],RectPoint.Top);
					break;
				case 2:
					this.TutorMessage (GameLanguageManager.languageMap[8014],RectPoint.Bottom);
					this.EnableTutorFocus (true,ShopViewHandler.instance.closeButton.transform.position, 2f);
					break;
				case 3:
					ShopViewHandler.instance.CloseMenuButton ();
					this.NextTutorialCheckPoint ();
					this.CloseTutorialButton ();
					BattleManager.instance.ContinueBattleButton ();
					break;
				default:
					break;
				}
				break;
			case TutorialType.OpenUITowerAndTravel:
				switch ((int)this._currentStep) {
				// Tower tour. Step 2 sets up the tower, step 5 starts travel, and step 8 moves the
				// index from 13 to 14 and presses the travel button. Tower targets are converted
				// with TowerWorldPositionToUIPosition rather than WorldPositionToUIPosition.
				case 0:
					this.PopupEffect (InterfaceManager.instance.towerButton.gameObject);
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
					BattleManager.instance.status = BattleManager.Status.StopBattle;
					BattleManager.instance.car.StopGame();
					this.TutorMessage (GameLanguageManager.languageMap[8046]);
					break;
				case 1:
					this.TutorMessage (GameLanguageManager.languageMap[8047]);
					this.EnableTutorFocus (true,InterfaceManager.instance.towerButton.transform.position, 2f);
					break;
				case 2:
					// The coroutine belongs to this component, so it stops if this object is
					// disabled or destroyed.
					StartCoroutine(TowerViewHandler.instance.InitTower ());
					this.DisableTutorFocus ();
					this.TutorMessage (GameLanguageManager.languageMap[8048],RectPoint.Top);
					break;
				case 3:
					this.TutorMessage (GameLanguageManager.languageMap[8049],RectPoint.Top);
					break;
				case 4:
					this.TutorMessage (GameLanguageManager.languageMap[8050],RectPoint.Top);
					this.EnableTutorFocus (true,InterfaceManager.TowerWorldPositionToUIPosition(TowerViewHandler.instance.groundTower.selectButton.transform.position), 2f);
					break;
				case 5:
					this.DisableTutorFocus ();
					this.TutorMessage (GameLanguageManager.languageMap[8051],RectPoint.Top);
					// Travel starts while this message shows; steps 6 and 7 explain it before step
					// 8 presses the travel button.
					TowerViewHandler.instance.travelHandler.StartButton ();
					break;
				case 6:
					this.TutorMessage (GameLanguageManager.languageMap[8052],RectPoint.Top);
					break;
				case 7:
					this.TutorMessage (GameLanguageManager.languageMap[8053],RectPoint.Top);
					this.EnableTutorFocus (true,TowerViewHandler.instance.travelHandler.travelButton.transform.position, 2f);
					break;
				case 8:
					this.NextTutorialCheckPoint();
					TowerViewHandler.instance.travelHandler.TravelButton ();
					this.CloseTutorialButton ();
					break;
				default:
					break;
				}
				break;
			case TutorialType.HowToBuildAndBuyRoom:
				switch ((int)this._currentStep)
				{
				// Builds the first floor and room. The index moves from 14 to 15 at step 3, before
				// the purchases.
				case 0:
					CaptureViewHandler.instance.RefreshPvpButton ();
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
					BattleManager.instance.status = BattleManager.Status.StopBattle;
					BattleManager.instance.car.StopGame();
					this.TutorMessage (GameLanguageManager.languageMap[8054]);
					break;
				case 1:
					this.TutorMessage (GameLanguageManager.languageMap[8055]);
					this.EnableTutorFocus (true,InterfaceManager.instance.towerButton.transform.position, 2f);
					break;
				case 2:
					StartCoroutine(TowerViewHandler.instance.InitTower ());
					this.TutorMessage (GameLanguageManager.languageMap[8056],RectPoint.Bottom);
					this.EnableTutorFocus (true,InterfaceManager.TowerWorldPositionToUIPosition(TowerViewHandler.instance.topTower.selectButton.transform.position), 2f);
					break;
				case 3:
					this.NextTutorialCheckPoint ();
					// The following focus targets the popup's confirm button, which step 4 presses
					// through ActionMessageCallBack(true).
					TowerViewHandler.instance.PurchaseFloorButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8057],RectPoint.Top);
					this.EnableTutorFocus (true,PopupMessageHandler.instance.actionMessage.confirmButton.transform.position, 2f);
					// roomSpecialPoint is declared here but assigned and used only in case 6,
					// which works because the whole switch shares one scope. The player is
					// credited what the floor Formula calls return for 1, added to both the
					// displayed and the stored totals.
					ObscuredInt floorSpecialPoint, roomSpecialPoint;
					ObscuredLong floorCoin;
					floorSpecialPoint = Formula.getTowerPurchaseFloorBySpecialPoint (1);
					floorCoin = Formula.getTowerPurchaseFloorByCoin (1);
					GameData.displaySpecialPoint += floorSpecialPoint;
					GameData.AddSpecialPoint (floorSpecialPoint);
					GameData.displayCoin += floorCoin;
					GameData.AddCoin (floorCoin);
					break;
				case 4:
					this.DisableTutorFocus ();
					PopupMessageHandler.instance.ActionMessageCallBack (true);
					this.TutorMessage (GameLanguageManager.languageMap[8058],RectPoint.Top);
					this.msgBoxNextButton.gameObject.SetActive (false);
					this.focusNextButton.gameObject.SetActive (false);
					// Hides both next buttons and hands over to WaitingForBuildingTheTower after
					// four seconds. That method doesn't call NextButton, so step 5 waits for the
					// next NextButton call.
					LeanTween.delayedCall (4f, this.WaitingForBuildingTheTower);
					break;
				case 5:
					this.DisableTutorFocus ();
					this.TutorMessage (GameLanguageManager.languageMap[8060],RectPoint.Bottom);
					TowerViewHandler.instance.boxes [0].SelectButton ();
					break;
				case 6:
					this.TutorMessage (GameLanguageManager.languageMap[8061],RectPoint.Bottom);
					this.EnableTutorFocus (true,TowerViewHandler.instance.createRoomHandler.boxes [0].transform.position, 2f);
					// Credits the room special points Formula returns for 1, before step 7 presses
					// the room box.
					roomSpecialPoint = Formula.getTowerCreateRoomBySpecialPoint (1);
					GameData.displaySpecialPoint += roomSpecialPoint;
					GameData.AddSpecialPoint (roomSpecialPoint);
					break;
				case 7: 
					TowerViewHandler.instance.createRoomHandler.boxes [0].SelectButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8062],RectPoint.Top);
					this.EnableTutorFocus (true,PopupMessageHandler.instance.actionMessage.confirmButton.transform.position, 2f);
					break;
				case 8:
					PopupMessageHandler.instance.ActionMessageCallBack (true);
					this.DisableTutorFocus ();
					this.TutorMessage (GameLanguageManager.languageMap[8063],RectPoint.Top);
					break;
				// Step 9 has no case, so the call made at that step only moves the counter to 10.
				case 10:
					TowerViewHandler.instance.buildingInfoHandler.CloseButton ();
					// The player's display name appears in red through rich-text color tags, ahead
					// of the localized line.
					this.TutorMessage ("<color=red>" + StaticHelper.GetUserProfile ().getUserDisplayName () + "</color> " +GameLanguageManager.languageMap[8069],RectPoint.Top);
					break;
				case 11:
					// Closes without resuming the battle or moving the index, which already moved
					// at step 3.
					this.CloseTutorialButton ();
					break;
				default:
					break;
				}
				break;
			case TutorialType.HowToUseAndBuyVehicleBuddyTeam:
				switch ((int)this._currentStep)
				{
				// Buys and uses a vehicle, then buys a buddy and assigns it to the team. The index
				// moves from 15 to 16 at step 3, just before the vehicle purchase.
				case 0:
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
					BattleManager.instance.status = BattleManager.Status.StopBattle;
					BattleManager.instance.car.StopGame();
					this.TutorMessage (GameLanguageManager.languageMap[8033]);
					break;
				case 1:
					this.PopupEffect (InterfaceManager.instance.carButton.gameObject);
					this.EnableTutorFocus (true,InterfaceManager.instance.carButton.transform.position, 2f);
					this.TutorMessage (GameLanguageManager.languageMap[8034]);
					break;
				case 2:
					CarViewHandler.instance.OpenMenuButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8035],RectPoint.Top);
					this.EnableTutorFocus (true,CarViewHandler.instance.detailData.purchaseButton.transform.position, 2f);
					// Scrolls the vehicle list to a fixed local x of -600.
					CarViewHandler.instance.scrollSnapRect.transform.localPosition = new Vector3 (-600,0,0);
					break;
				case 3:
					this.NextTutorialCheckPoint ();
					CarViewHandler.instance.PurchaseButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8036],RectPoint.Top);
					this.EnableTutorFocus (true,CarViewHandler.instance.detailData.useButton.transform.position, 2f);
					break;
				case 4:
					this.DisableTutorFocus ();
					// Uses the bought vehicle and closes its menu before the buddy part starts.
					CarViewHandler.instance.UseButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8037]);
					InterfaceManager.instance.CloseTopUIInterface ();
					break;
				case 5:
					this.PopupEffect (InterfaceManager.instance.buddyButton.gameObject);
					this.TutorMessage (GameLanguageManager.languageMap[8038],RectPoint.Top);
					this.EnableTutorFocus (true,InterfaceManager.instance.buddyButton.transform.position, 2f);
					break;
				case 6:
					BuddyViewHandler.instance.OpenMenuButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8039],RectPoint.Top);
					this.EnableTutorFocus (true,BuddyViewHandler.instance.detailData.purchaseButton.transform.position, 2f);
					break;
				case 7:
					BuddyViewHandler.instance.PurchaseButton ();
					InterfaceManager.instance.CloseTopUIInterface ();
					this.PopupEffect (InterfaceManager.instance.teamButton.gameObject);
					this.TutorMessage (GameLanguageManager.languageMap[8040],RectPoint.Top);
					this.EnableTutorFocus (true,InterfaceManager.instance.teamButton.transform.position, 2f);
					break;
				case 8:
					TeammateViewHandler.instance.OpenMenuButton ();
					this.DisableTutorFocus ();
					this.TutorMessage (GameLanguageManager.languageMap[8041],RectPoint.Top);
					break;
				case 9:
					this.TutorMessage (GameLanguageManager.languageMap[8043],RectPoint.Top);
					this.EnableTutorFocus (true,TeammateViewHandler.instance.selectBuddyHandler.boxes [0].transform.position, 2f);
					break;
				case 10:
					TeammateViewHandler.instance.selectBuddyHandler.boxes [0].SelectButton ();
					this.DisableTutorFocus ();
					this.TutorMessage (GameLanguageManager.languageMap[8044],RectPoint.Top);
					break;
				case 11:
					TeammateViewHandler.instance.CloseMenuButton ();
					this.TutorMessage (GameLanguageManager.languageMap[8045]);
					break;
				case 12:
					BattleManager.instance.ContinueBattleButton ();
					this.CloseTutorialButton ();
                    // After the battle resumes, a spin-wheel notice is queued when no free-spin
                    // time remains, that is, when it is zero or less.
                    if ((int)GameData.localFreeSpinWheelTime <= 0) {
                        NoticeManager.instance.AddNoticeList(NoticeType.SpinWheel);
                    }
					break;
				default:
					break;
				}
				break;
            case TutorialType.OpenUITalentMenu:
                switch ((int)this._currentStep)
                {
                // Talent menu tour. The index moves from 16 to 17 on the final step.
                case 0:
                    this.PopupEffect(InterfaceManager.instance.talentButton.gameObject);
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
                    BattleManager.instance.status = BattleManager.Status.StopBattle;
                    BattleManager.instance.car.StopGame();
                    this.TutorMessage (GameLanguageManager.languageMap[8213],RectPoint.Bottom);
                    this.EnableTutorFocus (true, InterfaceManager.instance.talentButton.transform.position, 2f);
                    break;
                case 1:
                    this.DisableTutorFocus();
                    TalentViewHandler.instance.OpenMenuButton();
                    this.TutorMessage (GameLanguageManager.languageMap[8214],RectPoint.Top);
                    break;
                case 2:
                    this.TutorMessage (GameLanguageManager.languageMap[8014],RectPoint.Bottom);
                    this.EnableTutorFocus (true,TalentViewHandler.instance.closeButton.transform.position, 2f);
                    break;
                case 3:
                    TalentViewHandler.instance.CloseMenuButton ();
                    this.NextTutorialCheckPoint ();
                    this.CloseTutorialButton ();
                    BattleManager.instance.ContinueBattleButton ();
                    break;
                default:
                    break;
                }
                break;
            case TutorialType.OpenUIAutoAttackBossButton:
                switch ((int)this._currentStep)
                {
                case 0:
                    this.NextTutorialCheckPoint();
                    this.CloseTutorialButton();
                    break;
                default:
                    break;
                }
                break;
            case TutorialType.OpenUIPvpButton:
                switch ((int)this._currentStep)
                {
                // Step 0 moves the index from 18 to 19, which lets InitCapturePvpTutorial start
                // later. The focus at step 1 is not held, so no arrow appears and the message-box
                // next button stays available.
                case 0:
                    CaptureViewHandler.instance.RefreshPvpButton ();
                    this.PopupEffect(CaptureViewHandler.instance.pvpWorldButton.gameObject);
                    this.NextTutorialCheckPoint();
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
                    BattleManager.instance.status = BattleManager.Status.StopBattle;
                    BattleManager.instance.car.StopGame();
                    this.TutorMessage (GameLanguageManager.languageMap[8220]);
                    break;
                case 1:
                    this.TutorMessage(GameLanguageManager.languageMap[8221]);
                    this.EnableTutorFocus(false, CaptureViewHandler.instance.pvpWorldButton.transform.position, 2f);
                    break;
                case 2:
                    this.CloseTutorialButton();
                    BattleManager.instance.ContinueBattleButton ();
                    break;
                }
                break;
            case TutorialType.HowToPvp:
                switch ((int)this._currentStep)
			    {
			    // Marks the pvp tutorial on the first entry of localPlayerInfoMap. This sequence
			    // never calls NextTutorialCheckPoint.
			    case 0:
                    GameData.localPlayerInfoMap[0].setUserPvpTutorial (true);
                    this.TutorMessage (GameLanguageManager.languageMap[8100],RectPoint.Top);
			        break;
			    case 1:
                    this.TutorMessage (GameLanguageManager.languageMap[8101],RectPoint.Top);
			        break;
                case 2:
                    this.TutorMessage (GameLanguageManager.languageMap[8102],RectPoint.Bottom);
                    // Uses size 3 without hold, so the frame ends larger than the usual 2 and no
                    // arrow appears.
                    this.EnableTutorFocus(false, CaptureViewHandler.instance.boxes[0].otherPlayerGroup.transform.position, 3f);
                    break;
                case 3:
                    this.DisableTutorFocus();
                    this.TutorMessage (GameLanguageManager.languageMap[8103],RectPoint.Top);
                    break;
                case 4:
	                this.EnableTutorFocus (true,CaptureViewHandler.instance.defenderButton.transform.position, 2f);
                    this.TutorMessage (GameLanguageManager.languageMap[8104],RectPoint.Top);
                    break;
                case 5:
                    // Steps 5 to 10 alternate: the call after each focus opens that panel, and the
                    // following call closes it and focuses the next button.
                    CaptureViewHandler.instance.defenderHandler.OpenButton();
                    this.DisableTutorFocus();
                    this.TutorMessage (GameLanguageManager.languageMap[8105],RectPoint.Bottom);
                    break;
                case 6:
                    CaptureViewHandler.instance.defenderHandler.CloseButton();
	                this.EnableTutorFocus (true,CaptureViewHandler.instance.teamButton.transform.position, 2f);
                    this.TutorMessage (GameLanguageManager.languageMap[8106],RectPoint.Top);
			        break;
			    case 7:
                    CaptureViewHandler.instance.teamHandler.OpenButton();
                    this.DisableTutorFocus();
                    this.TutorMessage (GameLanguageManager.languageMap[8107],RectPoint.Bottom);
			        break;
			    case 8:
                    CaptureViewHandler.instance.teamHandler.CloseButton();
	                this.EnableTutorFocus (true,CaptureViewHandler.instance.rankButton.transform.position, 2f);
                    this.TutorMessage (GameLanguageManager.languageMap[8108],RectPoint.Top);
			        break;
			    case 9:
	                CaptureViewHandler.instance.rankHandler.StartButton();
	                this.DisableTutorFocus();
                    this.TutorMessage (GameLanguageManager.languageMap[8109],RectPoint.Bottom);
			        break;
			    case 10:
			        CaptureViewHandler.instance.rankHandler.CloseButton();
			        this.TutorMessage (GameLanguageManager.languageMap[8110],RectPoint.Top);
			        break;
			    case 11:
			        this.CloseTutorialButton();
			        break;
			    default:
				    break;
			    }
				break;
            default:
                break;
			}
			// Runs after every case, including unmatched step numbers, so a step without a case
			// still moves the counter.
			this._currentStep++;
		}
	}

	/// <summary>
	/// Delayed continuation of HowToBuildAndBuyRoom step 4. It brings back only the focus button
	/// and points at tower box 0; the held focus keeps the message-box button hidden.
	/// </summary>
	private void WaitingForBuildingTheTower () {
		this.focusNextButton.gameObject.SetActive (true);
		this.TutorMessage (GameLanguageManager.languageMap[8059],RectPoint.Top);
		this.EnableTutorFocus (true,InterfaceManager.TowerWorldPositionToUIPosition(TowerViewHandler.instance.boxes[0].selectButton.transform.position),2f);
	}

	/// <summary>
	/// Shows in_gameObject and gives it a punch-eased scale pulse. The scale is reset to one and
	/// earlier tweens are cancelled first, so repeated pulses start from the same size.
	/// </summary>
	private void PopupEffect (GameObject in_gameObject) 
	{
		in_gameObject.SetActive (true);
		in_gameObject.transform.localScale = Vector3.one;
		LeanTween.cancel (in_gameObject);
		LeanTween.scale (in_gameObject, Vector3.one * 0.3f, 1f).setEase(LeanTweenType.punch);
	}

	/// <summary>
	/// Ends the current sequence. It turns tower dragging and the popup message canvas back on,
	/// shows both next buttons for the next sequence, hides the story camera, overlay, focus frame,
	/// message box and arrow, and resets the step to 0. It neither moves the progress index nor
	/// resumes the battle; the calling steps do that where needed.
	/// </summary>
	private void CloseTutorialButton () {
		TowerViewHandler.instance.dragHandler.enabled = true;
        InterfaceManager.instance.EnablePopMessageCanvas();
        this.focusNextButton.gameObject.SetActive (true);
        this.msgBoxNextButton.gameObject.SetActive(true);
        this.storyCamera.gameObject.SetActive (false);
        this.group.SetActive (false);
        this.uiFocusFrame.SetActive (false);
        this.uiMsgBoxGroup.SetActive (false);
        LeanTween.cancel (this.arrowImage.gameObject);
        this.arrowImage.gameObject.SetActive (false);
        this._currentStep = 0;
    }
}
