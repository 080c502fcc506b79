/*
 * Logs the request, then loads a scene by name or quits the application.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public void LoadLevel(string name) {
	  Debug.Log ("New Level load: " + name);
	  Application.LoadLevel(name);
	}

	public void QuitRequest() {
	  Debug.Log ("Quit requested");
	  Application.Quit();
	}
	

	
}
