/*
 * Holds references to a UI box's rect, images, texts, canvas group and outlines, plus an obscured
 * index; its public fields are filled from outside, and it has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using CodeStage.AntiCheat.ObscuredTypes;

public class BaseBoxData : MonoBehaviour {
	public RectTransform rect;
	public ObscuredInt baseIndex;

	public Image baseImage;
	public Image baseImage_2;
	public Image baseImage_3;
	public Image baseImage_4;
	public Text baseText;
	public Text baseText_2;
	public CanvasGroup canavsGroup;
	public BetterOutline baseBetterOutline;
	public BetterOutline baseBetterOutline_2;
}
