/*
 * In Awake, calls the LevelControl object's camera-bounds, waypoint and threat-generation methods
 * in that order, then orients the Troop. missionFail and missionWin show one panel, wait 1.2
 * seconds and show a second before Update accepts Submit. After a loss, Submit spends a try and
 * reloads the scene, or plays title music and loads scene 0 when no tries remain. After a win,
 * Submit loads the next build index; from index 6 upward it raises difficulty and loads scene 1
 * instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class gameController : MonoBehaviour {
	int thisScene;
	public bool levelActive = true;
	bool restartEnabled;
	bool nextLevelEnabled;
	[SerializeField]
	GameObject winUI1;
	[SerializeField]
	GameObject winUI2;
	[SerializeField]
	GameObject lossUI1;
	[SerializeField]
	GameObject lossUI2;
	[SerializeField]
	Text triesText;

    void Awake()
    {
        GameObject levelControl = GameObject.FindGameObjectWithTag("LevelControl");
        // Bounds and waypoints are set before threats are generated from the same levelPath. The
        // LevelControl, Troop, Respawn and MusicControl tagged objects must exist.
        levelControl.GetComponent<levelController>().defineCameraBounds();
        levelControl.GetComponent<levelController>().assignWaypoints();
        levelControl.GetComponent<spawnThreats>().generateThreats(levelControl.GetComponent<levelController>().levelPath);
        GameObject.FindGameObjectWithTag("Troop").GetComponent<waypointMove>().orientSoldiers();
    }
    // Use this for initialization
    void Start () {
		thisScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
	}
	public IEnumerator missionFail(){
		lossUI1.SetActive (true);
		triesText.text = "Tries remaining: " + GameObject.FindGameObjectWithTag ("Respawn").GetComponent<eternalElements> ().triesRemaining.ToString ();
        yield return new WaitForSeconds(1.2f);
        lossUI2.SetActive (true);
		restartEnabled = true;
		yield return null;
	}
	public IEnumerator missionWin(){
		winUI1.SetActive (true);
		yield return new WaitForSeconds (1.2f);
		winUI2.SetActive (true);
		nextLevelEnabled = true;
		yield return null;
	}
	// Update is called once per frame
	void Update () {
		if (restartEnabled && Input.GetButtonDown ("Submit")){
			if (GameObject.FindGameObjectWithTag ("Respawn").GetComponent<eternalElements> ().triesRemaining > 0) {
				// Example: with 2 tries left, Submit lowers the count to 1 and reloads this scene.
				// The count is kept on the Respawn object's eternalElements.
				GameObject.FindGameObjectWithTag ("Respawn").GetComponent<eternalElements> ().triesRemaining--;
				UnityEngine.SceneManagement.SceneManager.LoadScene (thisScene);
			} else if (GameObject.FindGameObjectWithTag ("Respawn").GetComponent<eternalElements> ().triesRemaining <= 0) {
				GameObject.FindGameObjectWithTag("MusicControl").GetComponent<musicController> ().titleScreen ();
				UnityEngine.SceneManagement.SceneManager.LoadScene (0);
			}
		}
		if (nextLevelEnabled && Input.GetButtonDown ("Submit")) {
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex >= 6) {
				GameObject.FindGameObjectWithTag ("Respawn").GetComponent<eternalElements> ().increaseDifficulty ();
				UnityEngine.SceneManagement.SceneManager.LoadScene (1);
			} else {
				UnityEngine.SceneManagement.SceneManager.LoadScene (thisScene + 1);
			}
		}
	}
		
}
