/*
 * Counts timeUntilSound down each frame and, when it runs out, plays a random sniff while walking
 * or a quieter growl while running. It then picks a new random interval. DogController sets
 * isRunning.
 */
using UnityEngine;

public class dogAudio : MonoBehaviour {
	AudioSource aud;
	[SerializeField]
	AudioClip[] sniffs;
	[SerializeField]
	AudioClip[] growls;
	public bool isRunning;
	public float soundTimerMin;
	public float soundTimerMax;
    public float timeUntilSound = 2f;
	// Use this for initialization
    void Awake(){
		aud = GetComponent<AudioSource> ();
	}
	void playSound(){
		if (!isRunning) {
            // With min 1 and max 3, the next gap is 0.9 to 2.7 seconds while walking. While
            // running, the range is scaled by 1.5 instead.
            timeUntilSound = Random.Range (soundTimerMin, soundTimerMax) * .9f;
			aud.volume = 1f;
			aud.pitch = Random.Range (.8f, 1.2f);
            aud.PlayOneShot (sniffs [Random.Range (0, sniffs.Length)]);
        } else if (isRunning) {
            timeUntilSound = Random.Range(soundTimerMin, soundTimerMax) * 1.5f;
			aud.volume = .65f;
			aud.pitch = Random.Range (.8f, 1.2f);
			aud.PlayOneShot (growls [Random.Range (0, growls.Length)]);
		}
	}
	// Update is called once per frame
	void Update () {
		if (timeUntilSound > 0) {
			timeUntilSound = timeUntilSound - Time.deltaTime;
		} else if (timeUntilSound <= 0) {
			playSound ();
		}
	}
}
