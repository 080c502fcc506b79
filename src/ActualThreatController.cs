/*
 * Handles 2D trigger contacts on a child object of a threat. Any entering collider turns the
 * parent's sprite fully opaque. A collider tagged "Dog" plays an optional clip, and one tagged
 * "Flag" destroys the parent. One tagged "Troop" plays an optional clip and subtracts damage from
 * its TroopController. The code expects this object to have a parent that carries a
 * SpriteRenderer.
 */
using UnityEngine;

public class ActualThreatController : MonoBehaviour {

   public AudioClip theDogAudioClip;
   public AudioClip theTroopAudioClip;
   public float soundFXVolume;
   public int damage = 5;

	// Use this for initialization
	void Start () {
	 Debug.Log("Created ACtualThreatController " + this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

   // Make my parent visible. If a flag enters, destroy my parent.
   void OnTriggerEnter2D(Collider2D theCollider) {
     Debug.Log("Trigger Entered in Actual Threat" + this + " the Collider is " + theCollider);

       Debug.Log( " Making it visible");
       // This runs for every collider, tagged or not, before the tag checks, so the threat is
       // revealed even when a flag then destroys it.
       MakeVisible();
    
      // Dog stuff
      if (theCollider.tag == "Dog") {
        Debug.Log("Dog encountered threat ");
        if (theDogAudioClip) {
           AudioSource.PlayClipAtPoint(theDogAudioClip, transform.position, soundFXVolume);
        }
        else {
          Debug.Log(" No Actual threat dog audio clip set");
        }
      }
       
      if (theCollider.tag == "Flag") {
        Debug.Log("Flag entered Actual Threat circle. Preparing to disarm");
        // Get my parent 
        GameObject myParent = transform.parent.gameObject;
        Debug.Log(" About to destroy " + myParent);
        // Destroying the parent also removes this child, so the threat stops reacting to later
        // contacts.
        Destroy(myParent);

      }

      // Troop stuff
      if (theCollider.tag == "Troop") {
          Debug.Log("Troop encountered threat ");
        if (theTroopAudioClip) {
           AudioSource.PlayClipAtPoint(theTroopAudioClip, transform.position, soundFXVolume);
        }
        else {
          Debug.Log(" No Actual threat troop audio clip set");
        }
          // Troop damage
           TroopController theTroop = theCollider.gameObject.GetComponent<TroopController>();
           if (theTroop) {
             // With the default damage of 5 and TroopController's default health of 5, a single
             // contact brings health to 0 and destroys the troop.
             theTroop.takeDamage(damage);
           }
           else {
             Debug.Log("Failed to find the Troop on the Collider in Threat Actual");
           }
     } 
   } 

   void MakeVisible () {
        // Set my parent's marker to visible
        GameObject myParent = transform.parent.gameObject;
        SpriteRenderer myParentRenderer = myParent.GetComponent<SpriteRenderer>();
        // Only alpha is changed; the parent's RGB tint is copied across, so the marker becomes
        // opaque without changing color.
        myParentRenderer.color = new Color(myParentRenderer.color.r, myParentRenderer.color.g, myParentRenderer.color.b, 1);
        Debug.Log(" Making visible myParent " + myParent + "  Sprite Renderer " + myParentRenderer + " Color " + myParentRenderer.color); 
   }

}
