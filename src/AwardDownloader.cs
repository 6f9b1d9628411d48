/*
 * Fills the static awards table at Start, either from a cloud sheet named by sheetName or with
 * default Award values.
 */
using UnityEngine;
using System;

public class AwardDownloader : MonoBehaviour
{
    [System.Serializable]
    public class Award
    {
        public string name = "default";
        public float win = 10;
        public float part_released = 10;
        public float part_taken = 10;
        public float part_placed = 10;
        public float part_fixated = 10;
    }
    public static Award[] awards = new Award[4];
    public string sheetName;

    void Start()
    {
        // name here and id in GBNHZinit
        if (sheetName != string.Empty)
        {
            awards = LANRIDORCloud.ReadSheet<Award>(GBNHZinit.cloudAdsIdPubl, sheetName);
        }
        else
        {
            Debug.Log("Sheetname is empty!", gameObject);
            // awards is static, so defaults are written only while the first slot is empty and
            // never replace values already loaded.
            if (awards[0] == null)
            {
                for (int e = 0; e < awards.Length; e++)
                {
                    awards[e] = new Award();
                }
            }
        }
    }
}
