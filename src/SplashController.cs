/*
 * Waits splashTimer seconds after Start, then asks the assigned LevelManager to load the "Start
 * Menu" scene. If no LevelManager is assigned, it logs instead.
 */
using UnityEngine;
using System.Collections;

public class SplashController : MonoBehaviour {

   public LevelManager theLevelManager;
   public float splashTimer = 2.5f;

	// Use this for initialization
	void Start () {
         StartCoroutine(waitForSplashScreen(splashTimer));
	}


   IEnumerator waitForSplashScreen(float secondsWait) {
       // WaitForSeconds counts scaled game time; the default wait is 2.5 seconds.
       yield return new WaitForSeconds(secondsWait);
       // ADD YOUR LEVEL MANAGER TO INSPECTOR SLOT
       if (theLevelManager) {
          theLevelManager.LoadLevel("Start Menu");
       }
       else {
          Debug.Log("LevelManager reference set to null " + theLevelManager);
       }
   }
	
}
