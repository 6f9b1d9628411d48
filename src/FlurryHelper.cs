/*
 * Passes a string through to pSetEventStr on the LANRIDORFlurry singleton instance.
 */
using UnityEngine;

public class FlurryHelper : MonoBehaviour {
    public void pSetEventStr(string inp)
    {
        LANRIDORFlurry.Instance.pSetEventStr(inp);
    }
}
