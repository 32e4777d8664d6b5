/*
 * Holds references to a popup message box's UI parts and an action to run, exposed as public
 * fields for other code to fill; it has no logic.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PopupMessageBoxData : MonoBehaviour {

	public GameObject group;
	public Text contant;
	public Button confirmButton;
	public Button cancelButton;
	public Button closeButton;
	public Text confirmText;
	public Text cancelText;
	
	public Image[] valueImage;
	public Text[] valueText;

	public Image singleValueImage;
	public Text singleValueText;

	public Action action;
}
