/*
 * At start, copies the sprite of the current day's image onto todayImage, where the current day is
 * always 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour
{
   public Image[] dayImages;
    public Image todayImage;
    public int currentDay;
    void GetCurrentDay()
    {
        currentDay = 0;
    }
	void Start ()
    {
        GetCurrentDay();
        todayImage.sprite = dayImages[currentDay].sprite;
	}
	

}
