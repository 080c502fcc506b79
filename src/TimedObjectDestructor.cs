using UnityEngine;

public class TimedObjectDestructor : MonoBehaviour {

   public float objectTimeout;   // Configurable destruct time
   private GameObject myParent;  // Parent major object,  i.e. Threat


	// Use this for initialization
	void Awake () {
	   
      // Destroy this object once the timeout has passed
      Destroy(gameObject, objectTimeout);
	}
	

}
