/*
 * Holds references to the UI parts of one daily reward box, which DailyRewardViewHandler fills in
 * and switches on and off.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardBoxData : MonoBehaviour
{
    public Image titleImage;
    public Text dayText;
    public GameObject uiValueGroup;
    public Image valueIcon;
    public Text valueText;
    public GameObject uiItemGroup;
    public Image itemIcon;
    public Image itemStarsIcon;
    public GameObject gotGroup;
    public GameObject tickIcon;
}
