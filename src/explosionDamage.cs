/*
 * On Start, plays a random explosion clip and damages each collider within explosionRadius on the
 * soldiersOnly layers, by an amount that falls with distance.
 */
using UnityEngine;

public class explosionDamage : MonoBehaviour {
	[SerializeField]
	private float explosionRadius;
	[SerializeField]
	private LayerMask soldiersOnly;
	AudioSource aud;
	[SerializeField]
	AudioClip[] explosionSounds;
	// Use this for initialization
	void Awake () {
		aud = GetComponent<AudioSource> ();
	}
	void Start () {
		aud.pitch = Random.Range (.8f, 1.2f);
		aud.PlayOneShot (explosionSounds [Random.Range (0, explosionSounds.Length)]);
		Collider2D[] hitTargets  = Physics2D.OverlapCircleAll (transform.position, explosionRadius, soldiersOnly);
		foreach (Collider2D target in hitTargets) {
			target.GetComponent<soldierHealth> ().takeDamage (calculateDamage (target.transform));
		}
	}
	int calculateDamage(Transform hitPosition){
		float distance = Vector2.Distance (transform.position, hitPosition.position);
		// Example: distance 0 gives 99, distance 2 gives 93.75 (rounded to 94) and distance 5
		// gives about 2.3 (rounded to 2). Past about 5.03 the result goes negative and is clamped
		// to 0.
		float damage = 100f - Mathf.Pow (2.5f, distance);
		return Mathf.Clamp(Mathf.RoundToInt (damage), 0, 100);
	}

}
