/*
 * Holds the level's path and camera-bound markers. assignWaypoints fills the Troop's waypoint list
 * with the levelPath transforms in order. defineCameraBounds copies the two marker positions into
 * the main camera's CameraFollow.
 */
using UnityEngine;

public class levelController : MonoBehaviour {
	[SerializeField]
	Transform markerDL;
	[SerializeField]
	Transform markerUR;
	public GameObject[] levelPath;
    public void assignWaypoints()
    {
        GameObject troop = GameObject.FindGameObjectWithTag("Troop");
        // Clearing first stops repeated calls from appending duplicate waypoints.
        troop.GetComponent<waypointMove>().waypoints.Clear();
        for (int i = 0; i < levelPath.Length; i++)
        {
            troop.GetComponent<waypointMove>().waypoints.Add(levelPath[i].transform);
        }
    }

    public void defineCameraBounds(){
		Camera.main.GetComponent<CameraFollow> ().boundsDL = markerDL.position; 
		Camera.main.GetComponent<CameraFollow> ().boundsUR = markerUR.position;

	}
	public void playerWins(){
		Debug.Log ("You won");
	}
	public void playerLoses(){
		Debug.Log ("You lost");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
