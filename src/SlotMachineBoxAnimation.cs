/*
 * Animates one slot-machine reel: a ring of icon images scrolls down under movePoint, and each
 * step recycles one icon to the top with a fresh random item id. StartAnimation runs the
 * SlotAnimation coroutine, which steps every 0.15 s until StopAnimation sets the flag. After
 * stopping, the reel may slow down over three more steps and then ask the shared slot machine
 * handler to end the game once every reel reports IsDone. currentItemId gives the id at
 * currentIndex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SlotMachineBoxAnimation : MonoBehaviour
{
    public int currentIndex = 1;
    public int nextIndex;
    public Transform movePoint;
    public Button stopButton;
    public List<Image> slotsIcons = new List<Image>();
    public List<int> slotsItemIds = new List<int>();
    private ObscuredBool _isDone = true;
    public int currentItemId
    {
        get
        {
            return slotsItemIds[currentIndex];
        }
    }
    /// <summary>
    /// Y at which the next recycled icon is placed; it rises 80 per step.
    /// </summary>
    private float _slotIconYpos = 160f;
    private float _moveLocalYpos;
    /// <summary>
    /// Icons are stacked 80 apart from -80 upward with random ids 0 to 6, and currentIndex starts
    /// at 2.
    /// </summary>
    public void Init()
    {
        _isDone = true;
        slotsItemIds = new List<int>();
        nextIndex = 0;
        currentIndex = 2;
        _slotIconYpos = 160f;
        _moveLocalYpos = 0f;
        movePoint.transform.localPosition = Vector3.zero;
        for (int i = 0; i < slotsIcons.Count; i++)
        {
            ObscuredInt rand = UnityEngine.Random.Range(0, 7);
            slotsIcons[i].sprite = TowerViewHandler.instance.slotMachineHandler.slotImages[rand];
            slotsItemIds.Add(rand);
            slotsIcons[i].transform.localPosition = new Vector3(0f, -80 + i * 80, 0f);
        }
    }
    public void StartAnimation()
    {
        if (_isDone)
        {
            stopButton.image.sprite = InterfaceManager.getEnoughButtonSprite(true);
            _isDone = false;
            StartCoroutine(SlotAnimation());
        }
    }
    IEnumerator SlotAnimation()
    {
        ObscuredInt count = 3;
        // Each step shifts the reel 80 down in 0.15 s and recycles an icon when the move lands.
        while (!_isDone)
        {
            _moveLocalYpos -= 80f;
            LeanTween.cancel(movePoint.gameObject);
            LeanTween.moveLocalY(movePoint.gameObject, _moveLocalYpos, 0.15f).setOnComplete(() =>
             {
                 NextSlot();
             });
            yield return new WaitForSeconds(0.15f);
        }
        // The slowdown and the end check run only when the handler's getIsDoneCount returns 3; the
        // three steps then take 0.2, 0.8 and 1.4 s.
        if (TowerViewHandler.instance.slotMachineHandler.getIsDoneCount() == 3)
        {
            while (count > 0)
            {
                _moveLocalYpos -= 80f;
                LeanTween.cancel(movePoint.gameObject);
                LeanTween.moveLocalY(movePoint.gameObject, _moveLocalYpos, 2f - count * 0.6f).setOnComplete(() =>
                {
                    NextSlot();
                });
                yield return new WaitForSeconds(2f - count * 0.6f);
                count--;
            }
            ObscuredBool isEndGame = true;
            for (int i = 0; i < TowerViewHandler.instance.slotMachineHandler.machineBoxes.Count; i++)
            {
                if (!TowerViewHandler.instance.slotMachineHandler.machineBoxes[i].IsDone())
                {
                    isEndGame = false;
                }
            }
            if (isEndGame)
            {
                TowerViewHandler.instance.slotMachineHandler.EndGameButton();
            }
        }
    }
    public void StopAnimation()
    {
        if (!_isDone)
        {
            SoundHandler.SelectButtonSound();
            stopButton.image.sprite = InterfaceManager.getEnoughButtonSprite(false);
            _isDone = true;
        }
    }
    public bool IsDone()
    {
        return _isDone;
    }
    /// <summary>
    /// Moves the icon at nextIndex to 80 above the previously recycled one with a new random id,
    /// then advances currentIndex; both indexes wrap to 0 past the last icon.
    /// </summary>
    void NextSlot()
    {
        nextIndex += 1;
        if (nextIndex >= slotsIcons.Count)
        {
            nextIndex = 0;
        }
        _slotIconYpos += 80f;
        slotsIcons[nextIndex].transform.localPosition = new Vector3(0f, _slotIconYpos, 0f);
        ObscuredInt rand = UnityEngine.Random.Range(0, 7);
        slotsIcons[nextIndex].sprite = TowerViewHandler.instance.slotMachineHandler.slotImages[rand];
        slotsItemIds[nextIndex] = rand;
        currentIndex += 1;
        if (currentIndex >= slotsIcons.Count)
        {
            currentIndex = 0;
        }
    }
}
