/*
 * Holds UI references and a model id for one team slot in the capture view; its select button
 * opens the shared selection handler.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class CaptureViewTeamBoxData : MonoBehaviour {
	public Image iconImage;

	public GameObject levelGroup;
	public Text levelText;

	public Transform modelGroup;
	public GameObject model;

	public Button selectButton;

    public ObscuredInt modelId = -1;

    public void SelectButton()
    {
        // Needs CaptureViewHandler.instance to be set first, and passes nothing about this slot
        // along.
        CaptureViewHandler.instance.teamHandler.selectHandler.OpenButton();
    }
}
