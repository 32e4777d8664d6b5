/*
 * Runs a three-step new-account wizard on one panel: step 0 takes a name, step 1 picks a skin and
 * step 2 picks a mask, all shown on a spinning character preview and animated with LeanTween.
 * StartButton opens the panel. NextButton moves currentStep by its offset, and SelectButton cycles
 * skinIndex or maskIndex, depending on the step. Every step change turns off both step buttons
 * until its tween chain finishes, then calls RefreshUI to restyle the step titles. Stepping past
 * the last step opens a confirmation dialog whose callback, ConfirmButton, writes the choices to
 * the profile, starts the game and closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SetupNewAccountHandler : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to whichever instance woke last.
	/// </summary>
	public static SetupNewAccountHandler instance;

	public GameObject group;
	public Transform rotatePoint;

	public UnityEngine.UI.InputField nameInputField;
	public CanvasGroup nameInputCanvas;// nameInputField & title,button
	public UnityEngine.UI.Button nextButton;
	public UnityEngine.UI.Button preButton;

	public GameObject characterImage;
	public Transform startPoint;
	public Transform endPoint;

	/// <summary>
	/// 0 is the name step, 1 the skin step and 2 the mask step, matching the switch cases below.
	/// </summary>
	public ObscuredInt currentStep = 0;
	public CanvasGroup selectGroup;//characterImage & title & button
	public CanvasGroup stepButtonGroup;

	public UnityEngine.UI.Image topFrame;
	public UnityEngine.UI.Image bottomFrame;
	public UnityEngine.UI.Image centerFrame;

	public HumanBodyNode character;

	public List<UnityEngine.UI.Text> stepSupTitleText = new List<UnityEngine.UI.Text>();

	public Color enableColor;
	public Color disableColor;

	/// <summary>
	/// SelectButton keeps this and skinIndex in the range 0 to 3.
	/// </summary>
	public ObscuredInt maskIndex = 0;
	public ObscuredInt skinIndex = 0;

	public List<GameObject> tapArrows = new List<GameObject>();

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Adds in_index to the index of the current step and wraps the result. On step 0 neither
	/// switch matches, so nothing changes.
	/// </summary>
	public void SelectButton(int in_index)
	{
		SoundHandler.SelectButtonSound();

		ObscuredInt selectIndex = 0;

		switch (currentStep)
		{
			case 2://mask
				selectIndex = (maskIndex + in_index);
				break;
			case 1://skin
				selectIndex = (skinIndex + in_index);
				break;
		}

		// Wraps around: skinIndex 3 with in_index 1 gives 4, which becomes 0, and 0 with -1 gives
		// -1, which becomes 3. Any result above 3 becomes 0, so a larger jump does not keep its
		// remainder.
		if (selectIndex > 3)
		{
			selectIndex = 0;
		}
		if (selectIndex < 0)
		{
			selectIndex = 3;
		}

		switch (currentStep)
		{
			case 2://mask
				maskIndex = selectIndex;
				character.ChangeMask(maskIndex);
				break;
			case 1://skin
				skinIndex = selectIndex;
				character.ChangeSkin(skinIndex);
				break;
		}
	}

	/// <summary>
	/// in_index is added to currentStep, so the same method serves the next and previous buttons.
	/// </summary>
	public void NextButton(int in_index)
	{
		SoundHandler.SelectButtonSound();

		ObscuredInt selectIndex = (currentStep + in_index);

		// On the name step a name of two characters or fewer blocks movement in both directions,
		// so a name needs at least three characters.
		if (currentStep == 0 && nameInputField.text.Length <= 2)
		{
			PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5019]);

			return;
		}

		if (selectIndex >= 0 && selectIndex <= 2)
		{
			currentStep = selectIndex;

			// Both buttons stay disabled until the final callback of the tween chain below, so a
			// second press cannot start an overlapping chain.
			preButton.interactable = nextButton.interactable = false;

			switch (currentStep)
			{
				case 0://name
					// Restarts the turntable from 0 and loops a 360 degree turn every 10 seconds
					// while the name is entered.
					LeanTween.cancel(rotatePoint.gameObject);
					rotatePoint.localEulerAngles = Vector3.zero;
					LeanTween.value(rotatePoint.gameObject, 0.0f, 360.0f, 10.0f).setOnUpdate((float f) =>
					{
						rotatePoint.localEulerAngles = new Vector3(0, f, 0);
					}).setLoopClamp();

					LeanTween.cancel(stepButtonGroup.gameObject);
					LeanTween.alphaCanvas(stepButtonGroup, 0, 0.3f);

					// The chain fades out the select group, moves the character image to
					// startPoint, shows the name input, then refreshes the UI and fades the step
					// buttons back in.
					LeanTween.alphaCanvas(selectGroup, 0, 0.3f).setOnComplete(() =>
					{
						LeanTween.move(characterImage, startPoint.position, 0.3f).setOnComplete(() =>
						{
							LeanTween.alphaCanvas(nameInputCanvas, 1, 0.1f).setOnComplete(() =>
							{
								RefreshUI();

								// The first equipment object is hidden on the name and skin steps
								// and shown only on the mask step.
								character.equipments[0].gameObject.SetActive(false);

								LeanTween.cancel(stepButtonGroup.gameObject);
								LeanTween.alphaCanvas(stepButtonGroup, 1.0f, 0.3f).setOnComplete(() =>
								{
									preButton.interactable = nextButton.interactable = true;
								});
							});
						});
					});

					break;
				case 1://skin
					LeanTween.cancel(stepButtonGroup.gameObject);
					LeanTween.alphaCanvas(stepButtonGroup, 0.0f, 0.3f);

					LeanTween.cancel(rotatePoint.gameObject);
					// Stops the spin and turns the preview back to 0 degrees over 0.3 seconds.
					LeanTween.value(rotatePoint.gameObject, rotatePoint.localEulerAngles.y, 0.0f, 0.3f).setOnUpdate((float f) =>
					{
						rotatePoint.localEulerAngles = new Vector3(0, f, 0);
					});

					// The chain runs in reverse order of the name step: hide the name input, move
					// the image to endPoint, then show the select group.
					LeanTween.alphaCanvas(nameInputCanvas, 0, 0.1f).setOnComplete(() =>
					{
						LeanTween.move(characterImage, endPoint.position, 0.3f).setOnComplete(() =>
						{
							LeanTween.alphaCanvas(selectGroup, 1, 0.3f).setOnComplete(() =>
							{
								RefreshUI();

								character.equipments[0].gameObject.SetActive(false);

								LeanTween.cancel(stepButtonGroup.gameObject);
								LeanTween.alphaCanvas(stepButtonGroup, 1.0f, 0.3f).setOnComplete(() =>
								{
									preButton.interactable = nextButton.interactable = true;
								});
							});
						});
					});

					break;
				case 2://mask
					// Unlike the skin step, the image is not moved, because the select layout
					// already holds it at endPoint.
					stepButtonGroup.alpha = 0;

					LeanTween.cancel(rotatePoint.gameObject);
					LeanTween.value(rotatePoint.gameObject, rotatePoint.localEulerAngles.y, 0.0f, 0.3f).setOnUpdate((float f) =>
					{
						rotatePoint.localEulerAngles = new Vector3(0, f, 0);
					});

					LeanTween.cancel(stepButtonGroup.gameObject);
					LeanTween.alphaCanvas(stepButtonGroup, 0.0f, 0.3f).setOnComplete(() =>
					{
						RefreshUI();

						character.equipments[0].gameObject.SetActive(true);

						LeanTween.cancel(stepButtonGroup.gameObject);
						LeanTween.alphaCanvas(stepButtonGroup, 1.0f, 0.3f).setOnComplete(() =>
						{
							preButton.interactable = nextButton.interactable = true;
						});
					});

					break;
			}
		}
		else if (selectIndex >= 3)
		{
			PopupMessageHandler.instance.ActionMessage(GameLanguageManager.languageMap[5027],
				GameLanguageManager.languageMap[1014],GameLanguageManager.languageMap[1015],ConfirmButton);
		}
	}

	/// <summary>
	/// For example, with currentStep 1, title 0 gets disableColor, title 1 gets enableColor and
	/// shows its arrow, and title 2 stays white. tapArrows needs at least as many entries as
	/// stepSupTitleText.
	/// </summary>
	void RefreshUI()
	{
		nextButton.gameObject.SetActive(true);
		preButton.gameObject.SetActive(true);

		for (int i = 0; i < stepSupTitleText.Count; i++)
		{
			if (currentStep == i)
			{
				stepSupTitleText[i].color = enableColor;
				tapArrows[i].SetActive (true);
			}
			else
			{
				if (i > currentStep)
				{
					stepSupTitleText[i].color = Color.white;
					tapArrows[i].SetActive (false);
				}
				else
				{
					stepSupTitleText[i].color = disableColor;
					tapArrows[i].SetActive (false);
				}
			}
		}

		// There is no step before the name step, so the back button is hidden there.
		if (currentStep == 0)
		{
			preButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Opens the panel in the name-step layout, using the same tween chain as NextButton's step 0
	/// but with an 8-second spin. It does not reset currentStep, and it does not lock the step
	/// buttons.
	/// </summary>
	public void StartButton()
	{
		SoundHandler.PlayBackgroundMusic (30000);

		character.Setup ();
		character.GetComponent<AnimatorHandler> ().Play("idle");

		group.SetActive(true);

		preButton.gameObject.SetActive(false);

		// Starts transparent so the end of the chain can fade the step buttons in.
		stepButtonGroup.alpha = 0.0f;

		character.equipments[0].gameObject.SetActive(false);

		LeanTween.cancel(rotatePoint.gameObject);
		rotatePoint.localEulerAngles = Vector3.zero;
		LeanTween.value(rotatePoint.gameObject, 0.0f, 360.0f, 8.0f).setOnUpdate((float f) =>
		{
			rotatePoint.localEulerAngles = new Vector3(0, f, 0);
		}).setLoopClamp();

		LeanTween.alphaCanvas(selectGroup, 0, 0.3f).setOnComplete(() =>
		{
			LeanTween.move(characterImage, startPoint.position, 0.3f).setOnComplete(() =>
			{
				LeanTween.alphaCanvas(nameInputCanvas, 1, 0.1f).setOnComplete(() =>
				{
					RefreshUI();

					LeanTween.cancel(stepButtonGroup.gameObject);
					LeanTween.alphaCanvas(stepButtonGroup, 1.0f, 0.3f).setOnComplete(() =>
					{

					});
				});
			});
		});
	}

	public void ConfirmButton()
	{
		// Checks only for a non-empty name. The three-character minimum is enforced in NextButton.
		if (nameInputField.text != string.Empty)
		{
			SoundHandler.CityBackgroundMusic();

			StaticHelper.GetUserProfile().setUserDisplayName(nameInputField.text);
			StaticHelper.GetUserProfile().setUserNewPlayer(false);

			// Index 0~3
			StaticHelper.GetUserProfile().setUserSkinIndex(skinIndex);
			StaticHelper.GetUserProfile().setUserMaskIndex(maskIndex);

			// From 11 (first mask id no.)
			GameData.localCurrentMask.setIndex(11 + maskIndex);

			// The skin index also serves as the icon of the local player entry 0.
			GameData.localPlayerInfoMap[0].setUserIcon(skinIndex);

			GameController.instance.InitGame();

			// Hides the panel and stops the turntable tween once the game has been initialised.
			CloseButton();

			// Country is derived from the device language, not asked for.
			GameData.localPlayerInfoMap[0].setUserCountryIndex(
				getCountryIndex(Application.systemLanguage));

			// Set display name
			InterfaceManager.instance.playerInfo.nameText.text =
				StaticHelper.GetUserProfile().getUserDisplayName();
		}
		else
		{
			PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5019]);
		}
	}

	/// <summary>
	/// Cancelling the rotatePoint tween stops the looping spin, which would otherwise keep running
	/// with the panel hidden.
	/// </summary>
	public void CloseButton()
	{
		group.SetActive(false);

		LeanTween.cancel(rotatePoint.gameObject);
	}

	/// <summary>
	/// Maps each listed device language to a fixed index from 1 to 43, with Unknown mapped to 40.
	/// Any language not listed falls through the switch and returns 0.
	/// </summary>
	int getCountryIndex(SystemLanguage in_type)
	{
		ObscuredInt countryIndex = 0;

		switch(in_type)
		{
			case SystemLanguage.Afrikaans:
				countryIndex = 1;
				break;
			case SystemLanguage.Arabic:
				countryIndex = 2;
				break;
			case SystemLanguage.Basque:
				countryIndex = 3;
				break;
			case SystemLanguage.Belarusian:
				countryIndex = 4;
				break; 
			case SystemLanguage.Bulgarian:
				countryIndex = 5;
				break; 
			case SystemLanguage.Catalan:
				countryIndex = 6;
				break;
			case SystemLanguage.Czech:
				countryIndex = 7;
				break; 
			case SystemLanguage.Danish:
				countryIndex = 8;
				break; 
			case SystemLanguage.Dutch:
				countryIndex = 9;
				break; 
			case SystemLanguage.English:
				countryIndex = 10;
				break; 
			case SystemLanguage.Estonian:
				countryIndex = 11;
				break; 
			case SystemLanguage.Faroese:
				countryIndex = 12;
				break; 
			case SystemLanguage.Finnish:
				countryIndex = 13;
				break;
			case SystemLanguage.French:
				countryIndex = 14;
				break;
			case SystemLanguage.German:
				countryIndex = 15;
				break; 
			case SystemLanguage.Greek:
				countryIndex = 16;
				break; 
			case SystemLanguage.Hebrew:
				countryIndex = 17;
				break; 
			case SystemLanguage.Hungarian:
				countryIndex = 18;
				break; 
			case SystemLanguage.Icelandic:
				countryIndex = 19;
				break; 
			case SystemLanguage.Indonesian:
				countryIndex = 20;
				break; 
			case SystemLanguage.Italian:
				countryIndex = 21;
				break; 
			case SystemLanguage.Japanese:
				countryIndex = 22;
				break;
			case SystemLanguage.Korean:
				countryIndex = 23;
				break; 
			case SystemLanguage.Latvian:
				countryIndex = 24;
				break; 
			case SystemLanguage.Lithuanian:
				countryIndex = 25;
				break; 
			case SystemLanguage.Norwegian:
				countryIndex = 26;
				break; 
			case SystemLanguage.Polish:
				countryIndex = 27;
				break; 
			case SystemLanguage.Portuguese:
				countryIndex = 28;
				break; 
			case SystemLanguage.Romanian:
				countryIndex = 29;
				break;
			case SystemLanguage.Russian:
				countryIndex = 30;
				break;
			case SystemLanguage.SerboCroatian:
				countryIndex = 31;
				break; 
			case SystemLanguage.Slovak:
				countryIndex = 32;
				break; 
			case SystemLanguage.Slovenian:
				countryIndex = 33;
				break; 
			case SystemLanguage.Spanish:
				countryIndex = 34;
				break;
			case SystemLanguage.Swedish:
				countryIndex = 35;
				break;
			case SystemLanguage.Thai:
				countryIndex = 36;
				break; 
			case SystemLanguage.Turkish:
				countryIndex = 37;
				break; 
			case SystemLanguage.Ukrainian:
				countryIndex = 38;
				break; 
			case SystemLanguage.Vietnamese:
				countryIndex = 39;
				break; 
			case SystemLanguage.Unknown:
				countryIndex = 40;
				break; 
			case SystemLanguage.ChineseSimplified:
				countryIndex = 41;
				break; 
			case SystemLanguage.ChineseTraditional:
				countryIndex = 42;
				break;
			case SystemLanguage.Chinese:
				countryIndex = 43;
				break;
		}

		return countryIndex;
	}
}
