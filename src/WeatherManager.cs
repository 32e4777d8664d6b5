/*
 * Picks a random weather once the tutorial is finished and shows it by switching three effect
 * objects on or off. It also sets day or night by recolouring and swapping materials on the tower
 * scene held by TowerViewHandler. RandomWeather reads dayTime, so the rain-and-lightning weather
 * can only appear after dayTime has been set to night.
 */
using UnityEngine;

public class WeatherManager : MonoBehaviour
{
	public static WeatherManager instance;
	public Light lighting;
	public GameObject psRaining;
	public GameObject psLighting;
	public GameObject psFog;
	public WeatherType weatherType;
	public DayTime dayTime;
	void Awake() {
		// Each Awake overwrites the static reference, so the last instance to wake is the one
		// other code reaches.
		instance = this;
	}

	public void RandomWeather() {
		if (GameData.localTutorialIndex >= LocalTutorialIndex.TUTORIAL_FINISH) {
			// The integer Range excludes its maximum, giving 0 to 99: 0–60 is sun (61 chances in
			// 100), 61–70 rain, 71–85 rain with lightning, 86–95 fog, and 96–99 leaves the current
			// weather unchanged.
			int temp = Random.Range(0, 100);

			if (temp <= 60) {
				SetWeather (WeatherType.Sun);
			} else if (temp <= 70) {
				SetWeather (WeatherType.Raining);
			} else if (temp <= 85) {
				// Outside night a roll of 71–85 sets nothing, so the previous weather stays.
				if (dayTime == DayTime.Night) {
					SetWeather (WeatherType.RaingingAndLighting);
				} 
			} else if (temp <= 95) {
				SetWeather (WeatherType.Fog);
			} 
		}
	}

	void SetWeather(WeatherType in_type) {
		weatherType = in_type;
		// Each case sets all three effect objects, so a switch never leaves an earlier effect
		// active.
		switch (in_type) {
		case WeatherType.Sun:
			psRaining.SetActive (false);
			psLighting.SetActive (false);
			psFog.SetActive (false);
			break;
		case WeatherType.Raining:
			psRaining.SetActive (true);
			psLighting.SetActive (false);
			psFog.SetActive (false);
			break;
		case WeatherType.RaingingAndLighting:
			psRaining.SetActive (true);
			psLighting.SetActive (true);
			psFog.SetActive (false);
			break;
		case WeatherType.Fog:
			psRaining.SetActive (false);
			psLighting.SetActive (false);
			psFog.SetActive (true);
			break;
		}
	}

	void SetDayTime(DayTime in_type) {
		dayTime = in_type;
		switch (in_type) {
		case DayTime.Night:
			lighting.enabled = false;
			SpriteRenderer temp = TowerViewHandler.instance.groundImage;
			Color tempColor = new Color (0.2f, 0.2f, 0.2f);
			TowerViewHandler.instance.skyImage.color = tempColor;
			temp.color = tempColor;
			TowerViewHandler.instance.topTower.meshRenderer.material = TowerViewHandler.instance.nightMaterial;
			TowerViewHandler.instance.groundTower.meshRenderer.material = TowerViewHandler.instance.nightMaterial;
			for (int i = 0; i < TowerViewHandler.instance.boxes.Count; ++i) {
				// Only boxes whose item id is negative get the shared night material; the rest
				// keep their own.
				if (TowerViewHandler.instance.boxes [i].data.getItemId () < 0) {
					TowerViewHandler.instance.boxes [i].meshRenderer.material = TowerViewHandler.instance.nightMaterial;
				}
			}
			break;
		case DayTime.Afternoon:
			lighting.enabled = true;
			SpriteRenderer temp2 = TowerViewHandler.instance.groundImage;
			Color tempColor2 = Color.white;
			TowerViewHandler.instance.skyImage.color = tempColor2;
			temp2.color = tempColor2;
			TowerViewHandler.instance.topTower.meshRenderer.material = TowerViewHandler.instance.dayMaterial;
			TowerViewHandler.instance.groundTower.meshRenderer.material = TowerViewHandler.instance.dayMaterial;
			for (int i = 0; i < TowerViewHandler.instance.boxes.Count; ++i) {
				if (TowerViewHandler.instance.boxes [i].data.getItemId () < 0) {
					TowerViewHandler.instance.boxes [i].meshRenderer.material = TowerViewHandler.instance.dayMaterial;
				}
			}
			break;
		}
	}
}
