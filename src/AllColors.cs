/*
 * Attaches aura shells to Item objects. CreateNewAura clones the item, enlarges it slightly, gives
 * it the material and paint type set for the aura type in auras, and parents it to the target
 * item. Each new Colorizator is added to the target's myColorizators, which thisAuraAlreadyExists
 * reads to keep one aura per type per target and RemoveAura scans to start removal.
 */
using UnityEngine;
using System;

public class AllColors : MonoBehaviour
{
    /// <summary>
    /// Found on first Instance access. If no AllColors is in the scene it stays null and the lookup
    /// repeats on the next access.
    /// </summary>
    static AllColors _instance;
    [Serializable]
    public class Aura
    {
        public Colorizator.AuraType auraType;
        public Material material;
        public Colorizator.PaintType paintType;
    }

    public Color transpar;
    public Aura[] auras;

    public static AllColors Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AllColors>();
            }
            return _instance;
        }
    }

    public GameObject CreateNewAura(Item item, Colorizator.AuraType auraType)
    {
        return CreateNewAura(item, item, auraType);
    }

    public GameObject CreateNewAura(Item item, Item auraPosition, Colorizator.AuraType auraType)  //Will add new specific aura to Item gameobject!
    {
        // Returns null without creating anything for a null item, a target that already has this
        // aura type, or a type with no entry in auras.
        if (item && !thisAuraAlreadyExists(auraPosition, auraType))
        {
            bool isAuraAdded = false;
            for (int i = 0; i < auras.Length; i++)
            {
                //Make sure we have one only aura per type
                if (!isAuraAdded)
                {
                    if (auras[i].auraType == auraType)
                    {
                        GameObject newAura = Instantiate(item.gameObject, auraPosition.transform.position, auraPosition.transform.rotation);
                        newAura.transform.localScale = item.transform.lossyScale;
                        // The clone takes the item's world scale and then grows by 1.5%, so a
                        // scale of 2 becomes 2.03 and the shell sits just outside the original.
                        newAura.transform.localScale *= 1.015f;
                        // The clone copies any aura children the item already has, so they are
                        // destroyed to keep auras from nesting.
                        KillChildrensAuras(newAura.transform);
                        newAura.layer = LayerMask.NameToLayer("Default");

                        Renderer renderer = newAura.GetComponent<Renderer>();

                        isAuraAdded = true;

                        renderer.material = auras[i].material;

                        Colorizator nowCol = renderer.gameObject.AddComponent<Colorizator>();
                        nowCol.auraType = auraType;
                        nowCol.paintType = auras[i].paintType;
                        nowCol.myParent = auraPosition;

                        newAura.transform.SetParent(auraPosition.transform);

                        auraPosition.myColorizators.Add(nowCol);

                        if(auraType == Colorizator.AuraType.advice)
                        {
                            newAura.GetComponent<Item>().isMovingToPlace = false;
                        }

                        return newAura;
                    }
                }
            }
        }
        return null;
    }

    void KillChildrensAuras(Transform daddy)
    {
        foreach (Colorizator col in daddy.GetComponentsInChildren<Colorizator>())
        {
            Destroy(col.gameObject);
        }
    }

    public void RemoveAura(Item item, Colorizator.AuraType auraType)
    {
        if (item)
        {
            for (int i = 0; i < item.myColorizators.Count; i++)
            {
                if (item.myColorizators[i].auraType == auraType)
                {
                    item.myColorizators[i].StartDie();
                }
            }
        }
    }

    bool thisAuraAlreadyExists(Item item, Colorizator.AuraType auraType)
    {
        for (int i = 0; i < item.myColorizators.Count; i++)
        {
            if (item.myColorizators[i].auraType == auraType)
            {
                return true;
            }
        }
        return false;
    }

}
