/*
 * Fills a gun information panel with one box per gun type. Each box's position in the list is used
 * as the gun type index for the database row, icon, name and damage label. StartButton plays a
 * punch-scale tween, shows the panel and calls Refresh, and CloseButton just hides it.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;

public class MenuViewGuninfoHandler : MonoBehaviour
{
	public List<GunInfoBoxData> gunInfoBoxes = new List<GunInfoBoxData>();

	private void Refresh()
	{
		for (int i = 0; i < this.gunInfoBoxes.Count; i++)
		{
			// gunInformationMap is read by position i, so it needs an entry for each box in
			// gunInfoBoxes.
			GunInformationDatabase gunInformationDatabase = GameDatabase.gunInformationMap[i];
			this.gunInfoBoxes[i].gunImage.sprite = InterfaceManager.getEquipmentTypeIconSprite(EquipmentType.Gun, i);
			// Gun types 0 and 3 share the same damage label key. A box at index 4 or higher keeps
			// whatever damage text it already had.
			switch (i)
			{
			case 0:
				this.gunInfoBoxes[i].damageText.text = GameLanguageManager.languageMap[1036] + ": " + GameLanguageManager.languageMap[2003];
				break;
			case 1:
				this.gunInfoBoxes[i].damageText.text = GameLanguageManager.languageMap[1036] + ": " + GameLanguageManager.languageMap[1037];
				break;
			case 2:
				this.gunInfoBoxes[i].damageText.text = GameLanguageManager.languageMap[1036] + ": " + GameLanguageManager.languageMap[1038];
				break;
			case 3:
				this.gunInfoBoxes[i].damageText.text = GameLanguageManager.languageMap[1036] + ": " + GameLanguageManager.languageMap[2003];
				break;
			}
			this.gunInfoBoxes[i].gunNameText.text = InterfaceManager.getEquipmentTypeText(EquipmentType.Gun, i);
			this.gunInfoBoxes[i].speedText.text = GameLanguageManager.languageMap[1032] + ": " + gunInformationDatabase.getHitTime() + " S";
			this.gunInfoBoxes[i].recommendText.text = GameLanguageManager.languageMap[2045] + ": " + InterfaceManager.getGunRecommendText((int)gunInformationDatabase.getId());
			this.gunInfoBoxes[i].bulletText.text = GameLanguageManager.languageMap[1034] + ": " + gunInformationDatabase.getBulletCount();
			this.gunInfoBoxes[i].targetText.text = GameLanguageManager.languageMap[1035] + ": " + gunInformationDatabase.getTargets();
		}
	}

	public void StartButton()
	{
		SoundHandler.SelectButtonSound();
		LeanTween.cancel(base.gameObject);
		LeanTween.scale(base.gameObject, Vector3.one * 0.2f, 1f).setEase(LeanTweenType.punch);
		base.gameObject.SetActive(true);
		this.Refresh();
	}

	public void CloseButton()
	{
		SoundHandler.CloseButtonSound();
		base.gameObject.SetActive(false);
	}
}
