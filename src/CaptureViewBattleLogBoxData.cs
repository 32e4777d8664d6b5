/*
 * Holds the references for one entry in the capture battle log: the opponent's icon and texts, the
 * time, the win, lose and new markers, and an attack score.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class CaptureViewBattleLogBoxData : MonoBehaviour {
	public Image			frame;

	public Image			playerIcon;
	public Text				titleText;
	public Text				nameText;
	public Text				levelText;

	public Text				timeText;

	public GameObject		winGroup;
	public GameObject		loseGroup;
	public GameObject		newGroup;

	public GameObject		attackScoreGroup;
	public Text				scoreText;
}
