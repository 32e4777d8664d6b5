/*
 * Shows and hides the chip purchase panel: StartButton opens it with a punch scale, and
 * CloseButton hides both the group and this object.
 */
using UnityEngine;

public class TowerViewPurchaseChipHandler : MonoBehaviour
{
    public GameObject group;

    public void StartButton()
    {
        SoundHandler.SelectButtonSound();

        gameObject.SetActive(true);

        group.SetActive(true);
        // Cancels any running tween and resets the scale, so a repeated open always punches from
        // normal size.
        LeanTween.cancel(group);
        group.transform.localScale = Vector3.one;
        LeanTween.scale(group, Vector3.one * 0.2f, 1).setEase(LeanTweenType.punch);
    }

    public void CloseButton()
    {
        SoundHandler.CloseButtonSound();

        group.SetActive(false);
        gameObject.SetActive(false);
    }
}
