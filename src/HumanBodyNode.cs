/*
 * Finds and caches the named parts of a character model, namely the body renderer, head,
 * attack-point transforms, effect particles and equipment mesh slots, and swaps textures, meshes
 * and whole models on them. Setup scans the existing hierarchy. SetupEnemy and SetupBuddy first
 * replace the child model with a prefab loaded by name and then run a similar scan, doing nothing
 * when the name equals bodyName. The equipments array, indexed by HumanEquipmentType, is sized in
 * Setup and read by ChangeMask, RefreshEquipment and ChangeWeapon. RefreshEquipment copies a mesh
 * and material from a temporary model onto a slot, then destroys the temporary.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class HumanBodyNode : MonoBehaviour
{
    [HideInInspector]
    public string bodyName = string.Empty;
    /// <summary>
    /// Collects every descendant whose name contains "attackPointA". After a gun refresh this list
    /// holds only the gun's node.
    /// </summary>
    public List<Transform> attackPointAs = new List<Transform>();
    public List<Transform> attackPointBs = new List<Transform>();
    public Transform headNode;

    public SkinnedMeshRenderer body;
    /// <summary>
    /// Indexed by (int)HumanEquipmentType. A slot stays null when no child has that enum name.
    /// </summary>
    public MeshRenderer[] equipments;

    public ParticleSystem hitLight;
    public ParticleSystem attackLight;

    /// <summary>
    /// Unity's bool conversion skips references that are unassigned or destroyed.
    /// </summary>
    public void DisablePS()
    {
        if (hitLight)
        {
            hitLight.gameObject.SetActive(false);
        }

        if (attackLight)
        {
            attackLight.gameObject.SetActive(false);
        }
    }

    public void ChangeSkin(ObscuredInt in_skin)
    {
        if (body != null)
        {
            // Reading material gives this renderer its own material instance, so only this body
            // changes. A missing texture sets mainTexture to null.
            body.material.mainTexture = Resources.Load("Texture/Skin/Skin_" + in_skin) as Texture;
        }        
    }

    public void ChangeMask(ObscuredInt in_mask)
    {
        // Reads slot 0 directly, so equipments must already have at least one entry.
        if (equipments[0] != null)
        {
            equipments[0].material.mainTexture = Resources.Load("Texture/Mask/Mask_" + in_mask) as Texture;
        }
    }

    public void Setup()
    {
        attackPointAs = new List<Transform>();
        attackPointBs = new List<Transform>();
        body = null;
        // One slot per HumanEquipmentType value. The loop below casts the slot index j to the
        // enum, so slot j matches enum value j only when the enum values run from 0 without gaps.
        equipments = new MeshRenderer[System.Enum.GetValues(typeof(HumanEquipmentType)).Length];

        // Includes inactive objects and this transform itself. When several children share a name,
        // the last one visited wins for the single-reference fields.
        Transform[] tmpChildTransform = transform.GetComponentsInChildren<Transform>(true);
        for(int i = 0; i < tmpChildTransform.Length; i++)
        {
            if (tmpChildTransform[i].name == "Body")
            {
                body = tmpChildTransform[i].GetComponent<SkinnedMeshRenderer>();
            }

            if (tmpChildTransform[i].name == "attackLight")
            {
                attackLight = tmpChildTransform[i].GetComponent<ParticleSystem>();
            }

            if (tmpChildTransform[i].name == "hitLight")
            {
                hitLight = tmpChildTransform[i].GetComponent<ParticleSystem>();
            }

            if (tmpChildTransform[i].name == "headNode")
            {
                headNode = tmpChildTransform[i];
            }

            // Contains rather than equality, so "attackPointA1" and "attackPointA_2" are both
            // collected.
            if (tmpChildTransform[i].name.Contains("attackPointA"))
            {
                attackPointAs.Add(tmpChildTransform[i]);
            }

            if (tmpChildTransform[i].name.Contains("attackPointB"))
            {
                attackPointBs.Add(tmpChildTransform[i]);
            }

            for (int j = 0; j < equipments.Length; j++)
            {
                // For example, a child named "Head" fills
                // equipments[(int)HumanEquipmentType.Head].
                if (tmpChildTransform[i].name == ((HumanEquipmentType)j).ToString())
                {
                    equipments[j] = tmpChildTransform[i].GetComponent<MeshRenderer>();
                }
            }
        }

        if (attackLight && body)
        {
            // Bounds are in world space, so this places the attack effect at the body's
            // world-space centre.
            attackLight.transform.position = body.bounds.center;
        }

        ResetAttackNode();
    }

    public void SetupEnemy(HumanController in_human, string in_string)
    {
        if (bodyName != in_string)
        {
            bodyName = in_string;

            //clear all node
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                // The two effect objects are kept, so they survive every model swap.
                if (transform.GetChild(i).name != "attackLight" && transform.GetChild(i).name != "hitLight")
                {
                    // Destroy takes effect at the end of the frame, so the old children are
                    // detached first to keep them out of the scan below.
                    Transform tmpOld = transform.GetChild(i);
                    tmpOld.SetParent(null);
                    Destroy(tmpOld.gameObject);
                }
            }

            //new model
            GameObject tmpLoad = Instantiate(Resources.Load("Prefabs/Character/Enemy/" + in_string)) as GameObject;
            tmpLoad.transform.SetParent(transform);
            // The parenting keeps the world pose, so the local transform is reset afterwards to
            // sit exactly on this node.
            tmpLoad.transform.localPosition = Vector3.zero;
            tmpLoad.transform.localEulerAngles = Vector3.zero;
            tmpLoad.transform.localScale = Vector3.one;

            attackPointAs = new List<Transform>();
            attackPointBs = new List<Transform>();
            // Cleared so that a model without a "Body" child leaves body null.
            body = null;

            Transform[] tmpChildTransform = transform.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < tmpChildTransform.Length; i++)
            {
                if (tmpChildTransform[i].name == "Body")
                {
                    body = tmpChildTransform[i].GetComponent<SkinnedMeshRenderer>();
                }

                if (tmpChildTransform[i].name == "attackLight")
                {
                    attackLight = tmpChildTransform[i].GetComponent<ParticleSystem>();
                }

                if (tmpChildTransform[i].name == "hitLight")
                {
                    hitLight = tmpChildTransform[i].GetComponent<ParticleSystem>();
                }

                if (tmpChildTransform[i].name == "headNode")
                {
                    headNode = tmpChildTransform[i];
                }

                if (tmpChildTransform[i].name.Contains("attackPointA"))
                {
                    attackPointAs.Add(tmpChildTransform[i]);
                }

                if (tmpChildTransform[i].name.Contains("attackPointB"))
                {
                    attackPointBs.Add(tmpChildTransform[i]);
                }

                // Unlike Setup, this does not recreate the array, so equipments must already exist
                // from Setup or the inspector.
                for (int j = 0; j < equipments.Length; j++)
                {
                    if (tmpChildTransform[i].name == ((HumanEquipmentType)j).ToString())
                    {
                        equipments[j] = tmpChildTransform[i].GetComponent<MeshRenderer>();
                    }
                }

                // Every transform in the new hierarchy that carries an AimSenderHandler gets
                // in_human as its self.
                AimSenderHandler tmpAimSenderHandler = tmpChildTransform[i].GetComponent<AimSenderHandler>();
                if(tmpAimSenderHandler)
                {
                    tmpAimSenderHandler.self = in_human;
                }
            }

            if (attackLight && body)
            {
                attackLight.transform.position = body.bounds.center;
            }

            ResetAttackNode();
        }
    }

    /// <summary>
    /// Works like SetupEnemy, but loads from the Character folder and assigns neither equipment
    /// slots nor AimSenderHandler owners.
    /// </summary>
    public void SetupBuddy(string in_string)
    {
        if (bodyName != in_string)
        {
            bodyName = in_string;

            //clear all node
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                if (transform.GetChild(i).name != "attackLight" && transform.GetChild(i).name != "hitLight")
                {
                    Transform tmpOld = transform.GetChild(i);
                    tmpOld.SetParent(null);
                    Destroy(tmpOld.gameObject);
                }
            }

            //new model
            GameObject tmpLoad = Instantiate(Resources.Load("Prefabs/Character/Character/" + in_string)) as GameObject;
            tmpLoad.transform.SetParent(transform);
            tmpLoad.transform.localPosition = Vector3.zero;
            tmpLoad.transform.localEulerAngles = Vector3.zero;
            tmpLoad.transform.localScale = Vector3.one;

            attackPointAs = new List<Transform>();
            attackPointBs = new List<Transform>();
            body = null;

            Transform[] tmpChildTransform = transform.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < tmpChildTransform.Length; i++)
            {
                if (tmpChildTransform[i].name == "Body")
                {
                    body = tmpChildTransform[i].GetComponent<SkinnedMeshRenderer>();
                }

                if (tmpChildTransform[i].name == "headNode")
                {
                    headNode = tmpChildTransform[i];
                }

                if (tmpChildTransform[i].name == "attackLight")
                {
                    attackLight = tmpChildTransform[i].GetComponent<ParticleSystem>();
                }

                if (tmpChildTransform[i].name == "hitLight")
                {
                    hitLight = tmpChildTransform[i].GetComponent<ParticleSystem>();
                }

                if (tmpChildTransform[i].name.Contains("attackPointA"))
                {
                    attackPointAs.Add(tmpChildTransform[i]);
                }

                if (tmpChildTransform[i].name.Contains("attackPointB"))
                {
                    attackPointBs.Add(tmpChildTransform[i]);
                }
            }

            if (attackLight && body)
            {
                attackLight.transform.position = body.bounds.center;
            }

            ResetAttackNode();
        }
    }

    /// <summary>
    /// Applies the skin, then refreshes slots 0, 1 and 2 (gun, mask, bag).
    /// </summary>
    public void RefreshEquipmentAllModel()
    {
        //change skin
        ChangeSkin(StaticHelper.GetUserProfile().getUserSkinIndex());

        //change equipment
        for(int i = 0; i < 3; i++)
        {
            RefreshEquipment(i);
        }
    }

    /// <summary>
    /// Takes 0 for the gun, 1 for the mask and 2 for the bag, and any other value does nothing. The
    /// model returned by getEquipmentModel is used only as a source of mesh and material, then
    /// destroyed.
    /// </summary>
    public void RefreshEquipment(ObscuredInt in_type)
    {
        GameObject tmpRefreshModel = null;
        MeshRenderer tmpRenderer = null;
        switch ((int)in_type)
        {
            case 0:
                tmpRefreshModel = InterfaceManager.getEquipmentModel(EquipmentType.Gun, GameData.localCurrentGun.getGunType(), GameData.localCurrentGun.getIndex(), "Default");

                // The gun type picks the target slot and makes only that weapon visible.
                // Submachinegun uses the Shotgun slot. Any other gun type leaves tmpRenderer null.
                switch (GameData.localCurrentGun.getGunType())
                {
                    case GunType.Pistol:
                        tmpRenderer = equipments[(int)HumanEquipmentType.Hand_Gun];
                        ChangeWeapon(HumanEquipmentType.Hand_Gun);
                        break;
                    case GunType.Machinegun:
                        tmpRenderer = equipments[(int)HumanEquipmentType.Machine_Gun];
                        ChangeWeapon(HumanEquipmentType.Machine_Gun);
                        break;
                    case GunType.Sniper:
                        tmpRenderer = equipments[(int)HumanEquipmentType.Sniper];
                        ChangeWeapon(HumanEquipmentType.Sniper);
                        break;
                    case GunType.Submachinegun:
                        tmpRenderer = equipments[(int)HumanEquipmentType.Shotgun];
                        ChangeWeapon(HumanEquipmentType.Shotgun);
                        break;
                }
                break;
            case 1: 
                tmpRefreshModel = InterfaceManager.getEquipmentModel(EquipmentType.Mask, GameData.localCurrentMask.getGunType(), GameData.localCurrentMask.getIndex(), "Default");
                tmpRenderer = equipments[(int)HumanEquipmentType.Head];
                break;
            case 2:
                tmpRefreshModel = InterfaceManager.getEquipmentModel(EquipmentType.Bag, GameData.localCurrentBag.getGunType(), GameData.localCurrentBag.getIndex(), "Default");
                tmpRenderer = equipments[(int)HumanEquipmentType.Back];
                break;
        }

        if (tmpRefreshModel)
        {
            //adjust gun position (not all gun the same position.)
            if((int)in_type == 0)
            {
                // The offset is always written to the Machine_Gun slot's node, whatever the gun
                // type, and that node becomes the only entry in attackPointAs.
                var tmpGun1 = tmpRefreshModel.GetComponent<GunBodyNode>();
                var tmpGun2 = equipments[(int)HumanEquipmentType.Machine_Gun].GetComponent<GunBodyNode>();
                if (tmpGun1 && tmpGun2)
                {
                    tmpGun2.gunNode.localPosition = tmpGun1.gunNode.localPosition;
                    attackPointAs = new List<Transform>();
                    attackPointAs.Add(tmpGun2.gunNode);
                }
            }

            //change model
            var tmpMeshRenderer = tmpRefreshModel.GetComponent<MeshRenderer>();
            var tmpMeshFilter = tmpRefreshModel.GetComponent<MeshFilter>();
            var tmpMeshRenderer2 = tmpRenderer;
            // tmpRenderer is null when no gun case matched, and then no mesh is copied.
            var tmpMeshFilter2 = tmpRenderer ? tmpRenderer.GetComponent<MeshFilter>() : null;
            if (tmpMeshRenderer && tmpMeshFilter && tmpMeshRenderer2 && tmpMeshFilter2)
            {
                // The mesh and material are copied before the Destroy below removes the temporary
                // model.
                tmpMeshFilter2.mesh = tmpMeshFilter.mesh;
                tmpMeshRenderer2.material = tmpMeshRenderer.material;
            }

            //remove gameobject
            Destroy(tmpRefreshModel);
        }
    }

    public void ReduceDrawCall() { }

    /// <summary>
    /// Treats slots 2 to 5 as weapons. For example, a value of 3 activates equipments[3] and
    /// deactivates slots 2, 4 and 5. Values outside 2 to 5 change nothing, and null slots are
    /// skipped.
    /// </summary>
    public void ChangeWeapon(HumanEquipmentType in_type)
    {
        int tmpEquipment = (int)in_type;
        if (tmpEquipment >= 2 && tmpEquipment <= 5)
        {
            for (int i = 2; i < 6; i++)
            {
                if (equipments[i] != null)
                {
                    if (i == tmpEquipment)
                    {
                        equipments[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        equipments[i].gameObject.SetActive(false);
                    }
                } 
            }
        }
    }

    /// <summary>
    /// Rebuilds both lists without entries that are null or refer to destroyed objects.
    /// </summary>
    public void ResetAttackNode()
    {
        attackPointAs = RemoveNull(attackPointAs);
        attackPointBs = RemoveNull(attackPointBs);
    }

    /// <summary>
    /// Returns a new list in the original order and leaves the input list unchanged. Unity's bool
    /// conversion also drops destroyed transforms.
    /// </summary>
    List<Transform> RemoveNull(List<Transform> in_value)
    {
        List<Transform> tmpValue = new List<Transform>();
        for (int i = 0; i < in_value.Count; i++)
        {
            if (in_value[i])
            {
                tmpValue.Add(in_value[i]);
            }
        }
        return tmpValue;
    }
}
