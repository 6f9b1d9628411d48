/*
 * Deactivates its GameObject once duration seconds have passed since it was last enabled,
 * restarting the timer on each enable.
 */
using UnityEngine;

public class DeactivateAfterTime : MonoBehaviour
{
    float timer;
    public float duration = 3f;
    void OnEnable()
    {
        timer = Time.time;
    }

    void Update()
    {
        if (Time.time - timer > duration)
        {
            gameObject.SetActive(false);
        }
    }
}
