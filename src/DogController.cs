/*
 * Moves the player's dog each frame from the Horizontal and Vertical axes, turns it to face the
 * input and drives the walk animation. Holding Sprint switches to run speed and also changes the
 * threatDetector and dogAudio components on the same object. Pressing Flag spawns the flag prefab
 * at the dog's position, with an optional sound.
 */
using UnityEngine;

public class DogController : MonoBehaviour {


private Rigidbody2D rb2D;
private Animator anim;
[SerializeField]
private float moveSpeed;
[SerializeField]
private float walkSpeed;
[SerializeField]
private float runSpeed;
public GameObject flagPrefab;

// Variables for flag
public AudioClip theFlagAudioClip;
public float soundFXVolume;


private float inputX;
private float inputY;

void Awake() {
   rb2D = GetComponent<Rigidbody2D>();
   anim = GetComponent<Animator>();
}    

	// Update is called once per frame
	void Update () {
    inputX = Input.GetAxis("Horizontal");
    inputY = Input.GetAxis("Vertical");
    
    // movement stuff

	Vector2 clampedInput = Vector2.ClampMagnitude(new Vector2(inputX, inputY), 1.0f); 
	// Input is clamped to length 1 so diagonals are not faster: (1,1) becomes about (0.707,0.707).
	// moveSpeed here is the value set in the previous frame, because the sprint check runs after
	// this line.
	rb2D.MovePosition (rb2D.position + clampedInput * moveSpeed);
	// Facing is only updated when there is input, so the dog keeps its last direction when the
	// stick is released.
	if (inputX != 0 || inputY != 0)
		transform.up = Vector3.Normalize(new Vector3(inputX, inputY, 0));

	float highestInput = Mathf.Max(Mathf.Abs(inputX), Mathf.Abs(inputY));

	// sets animation
	anim.SetFloat("walkSpeed", highestInput);

	// running
	if (Input.GetButton("Sprint")) {
		moveSpeed = runSpeed;
		// Sprinting turns off threat detection and switches dogAudio to running sounds. Both
		// components must be on this object.
		GetComponent <threatDetector> ().detectEnabled=false;
		GetComponent<dogAudio>().isRunning = true;
	}
	else {
		moveSpeed = walkSpeed;
		GetComponent <threatDetector> ().detectEnabled=true;
		GetComponent<dogAudio>().isRunning = false;
	}

	///  flag stuff

	    
     if (Input.GetButtonDown ("Flag")) {
       if (flagPrefab) {
         GameObject myflag = Instantiate(flagPrefab, transform.position, Quaternion.identity);
         if (!myflag) {
           Debug.Log("Failed to create Flag");
         }
         if (theFlagAudioClip) {
           AudioSource.PlayClipAtPoint(theFlagAudioClip, transform.position, soundFXVolume);
         }
         else {
           Debug.Log(" No Actual threat dog audio clip set");
         }
       }
       else {
        Debug.Log(" FlagPrefab not set in DogController");
       }
    }

    
	}
}
