/*
 * Fills an image to completions/10, read from the int saved under playerPrefName; for example, 4
 * completions gives 0.4.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompletionBar : MonoBehaviour
{
    public string playerPrefName;
    int maxFill = 10;

    void Start()
    {
        Image thisImage = GetComponent<Image>();
        float filled = PlayerPrefs.GetInt(playerPrefName);
        thisImage.fillAmount = filled / maxFill;
    }
}
