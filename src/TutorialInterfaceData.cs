/*
 * Serializable record that keeps, under a type name, two lists of GameObjects and two of
 * BaseBoxData. It has no behaviour of its own, and every list starts empty rather than null.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class TutorialInterfaceData
{
    public string typeName;
    public System.Collections.Generic.List<GameObject> inactiveUIs = new System.Collections.Generic.List<GameObject>();
    public System.Collections.Generic.List<GameObject> activeUIs = new System.Collections.Generic.List<GameObject>();
    public System.Collections.Generic.List<BaseBoxData> inactiveUIBoxes = new System.Collections.Generic.List<BaseBoxData>();
    public System.Collections.Generic.List<BaseBoxData> activeUIBoxes = new System.Collections.Generic.List<BaseBoxData>();
}
