/*
 * Runs the police reward sequence through chained LeanTween callbacks: StartAnimation resets the
 * panel, grows the frame's height to 240 over 0.3 seconds, then shows and opens the treasure box.
 * Halfway through the open clip, GetReward displays and spawns the experience reward, and one
 * second later the group hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoliceRewardHandler : MonoBehaviour {
	public static PoliceRewardHandler instance;
	public AnimatorHandler treasureBox;
	public GameObject group;
	public Image frame;
	public Transform rewardPoint;
	public GameObject rewardGroup;
	public Text valueText;
	void Awake(){
		instance = this;	
	}

	public void StartAnimation(){
		// Height starts at zero so the frame grows open vertically; the width stays 2000
		// throughout.
		frame.rectTransform.sizeDelta = new Vector2(2000, 0);
		rewardGroup.SetActive ( false );
		treasureBox.gameObject.SetActive(false);
		group.SetActive ( true );
		LeanTween.value( frame.gameObject, 0f, 240f, 0.3f ).setOnUpdate( (float in_float) =>{
			frame.rectTransform.sizeDelta = new Vector2(2000, in_float);
		}).setOnComplete( () =>{
			treasureBox.gameObject.SetActive(true);
			treasureBox.Play ("open",2);
			LeanTween.delayedCall ( treasureBox.Length ("open")*0.5f, GetReward);
		});
	}
	private void GetReward(){

		int exp = Formula.getKilledPoliceExp ();
		valueText.text = exp.ToString ();

		VisualEffectManager.instance.BigExpMoreReward( rewardPoint.position, exp, 8, rewardPoint.transform);
		LeanTween.delayedCall (1f, CloseButton );
	}

	private void CloseButton(){
		group.SetActive ( false );
	}
}
