/*
 * Plays one looping clip at a time through the AudioSource on its own object and stops it on the
 * first frame Time.time reaches the deadline. A new PlayLongSound replaces both the clip and the
 * deadline.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {
	static SoundsManager _instance;
	public static SoundsManager Instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<SoundsManager>();
			}
			return _instance;
		}
	}

	AudioSource source;
	float stopTime;

	void Awake () {
		source = GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Plays the clip, looped, for that many seconds.
	/// </summary>
	public void PlayLongSound (AudioClip clip, float seconds) {
		source.clip = clip;
		source.loop = true;
		source.Play ();
		stopTime = Time.time + seconds;
	}

	void Update () {
		if (source.isPlaying && Time.time >= stopTime)
			source.Stop ();
	}
}
