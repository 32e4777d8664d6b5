/*
 * Holds the Image and Text references for one gun information panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunInfoBoxData : MonoBehaviour {
    public Image gunImage;
    public Text gunNameText, damageText, speedText, recommendText, bulletText, targetText;
}
