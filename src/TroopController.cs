/*
 * Keeps a troop at the fixed horizontal offset from myDog that it captures in Start. It can also
 * follow the dog vertically, or walk upward at walkSpeed units per second. takeDamage destroys the
 * troop once health reaches zero or below.
 */
using UnityEngine;

public class TroopController : MonoBehaviour {

   public GameObject myDog;
   public bool followYMovement;
   public bool walkingYMovement;
   public int health = 5;

   private float xOffset;
   private float yOffset;
   
   public float walkSpeed = 0.1f;

	// Use this for initialization
	void Start () {
	 // Offsets are dog minus troop, and Update places the troop at dog minus offset. myDog must be
	 // assigned before Start.
	 xOffset = myDog.transform.position.x - transform.position.x;
     yOffset = myDog.transform.position.y - transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
       // Maintain offset from dog
       Vector3 newPos = new Vector3(myDog.transform.position.x - xOffset, transform.position.y, transform.position.z);
       transform.position = newPos;

       if (followYMovement) {
         Vector3 yPos = new Vector3(transform.position.x, myDog.transform.position.y - yOffset, transform.position.z);
         transform.position = yPos;
       }
       

       // Move up
       if (walkingYMovement) {
         // This runs after the follow step, so with both flags on the troop sits at its dog offset
         // plus one frame of walking.
         Vector3 yPos = new Vector3(transform.position.x, transform.position.y + walkSpeed * Time.deltaTime, transform.position.z);
         transform.position = yPos;
       }
	}

    // Function to take damage
    public void takeDamage(int theDamage) {
        health = health - theDamage;
        // Example: health 5 minus damage 5 gives 0, which counts as dead.
        if (health <= 0) {
          // Die
          Destroy(gameObject);
        }
    }
}
