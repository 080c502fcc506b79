using UnityEngine;

/// <summary>
/// Trigger zone around a threat that marks where the dog entered it.
/// </summary>
public class ThreatPublisher : MonoBehaviour {

   public GameObject exclamationPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
      
   // If the dog enters,  show an exclamation. If a flag enters,  log it.
   void OnTriggerEnter2D(Collider2D theCollider) {


      // Visualize stuff
      if (theCollider.tag == "Dog") {
        Debug.Log("Dog entered circle");
        // Create exclamation
        GameObject myExclamation = Instantiate(exclamationPrefab, theCollider.transform.position, Quaternion.identity);
        Debug.Log("Created an exclamation " + myExclamation);
      }

       
      // This only logs and destroys nothing.
      if (theCollider.tag == "Flag") {
        Debug.Log("Flag entered circle in Threat Publisher. Preparing to disarm");
        // Get my parent 
        GameObject myParent = transform.parent.gameObject;
        Debug.Log(" About to destroy " + myParent);

      }
   } 

}
