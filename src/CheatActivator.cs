/*
 * Deactivates every non-null object in the cheats array when this component awakes.
 */
using UnityEngine;

public class CheatActivator : MonoBehaviour
{
    public GameObject[] cheats;

    void Awake()
    {
        for (int i = 0; i < cheats.Length; i++)
        {
            if (cheats[i] != null)
                cheats[i].SetActive(false);
        }
    }
}
