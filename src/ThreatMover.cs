using UnityEngine;

/// <summary>
/// Moves the object down the screen at a steady speed. Because it uses deltaTime, a speed of 2
/// moves it about 0.033 units per frame at 60 fps.
/// </summary>
public class ThreatMover : MonoBehaviour {

public float threatScrollSpeed;    // How fast we will move

void Awake() {

}
	// Use this for initialization
	void Start () {
		// Copied once, so later changes to globalScrollSpeed do not affect threats that already
		// exist.
		threatScrollSpeed = GameLevelParameters.globalScrollSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		// Move our ThreatMover object towards the bottom of the screen
		// Calculate the new y position as the sum of the current position and the
	   // speed times the amount of time that has passed since the last computation,  i.e. frame
	   Vector3 newPos = new Vector3(transform.position.x, transform.position.y - threatScrollSpeed * Time.deltaTime,
		  transform.position.z);
	   transform.position = newPos;
	}
}
