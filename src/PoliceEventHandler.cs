/*
 * Singleton that shows the button group and plays the "ui_policeComing" warning clip when Play is
 * called.
 */
using UnityEngine;

public class PoliceEventHandler : MonoBehaviour {
	public static PoliceEventHandler instance;
	public GameObject buttonGroup;
	public Animation warningAniamtion;
	void Awake(){
		instance = this;
	}


	public void Play(){
		buttonGroup.SetActive ( true );
		warningAniamtion.Play ("ui_policeComing");
	}
}
