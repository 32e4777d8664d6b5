/*
 * Holds a static reference to the latest instance and applies bulk commands to every listed
 * traffic agent. Start shows or hides them all from the GameData city traffic setting, and the
 * pause and resume buttons call Stop or Resume on each one.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TransportHandler : MonoBehaviour {

	public static TransportHandler instance;
	public List<NavMeshAgent> cars = new List<NavMeshAgent>();

	void Awake() {
		instance = this;
	}
	void Start () {
		this.SetOnOff(GameData.localOnCityTraffic);
	}
	

	public void SetOnOff(ObscuredBool in_onOff){
		for(int i =0;i < cars.Count;i++){
			this.cars[i].gameObject.SetActive(in_onOff);
		}
	}

	public void PauseButton(){
		for(int i =0;i < cars.Count;i++){
			this.cars[i].Stop();
		}
	}
	public void ResumeButton(){
		for(int i =0;i < cars.Count;i++){
			this.cars[i].Resume();
		}
	}
}
