using UnityEngine;

/// <summary>
/// Follows the Player-tagged object, clamped to the rectangle from boundsDL to boundsUR.
/// levelController sets that rectangle from its markers.
/// </summary>
public class CameraFollow : MonoBehaviour {

  public Transform cameraTarget;

  private Transform playerTransform; 
  public Vector2 boundsDL;
  public Vector2 boundsUR;

  void Awake() {
     // Capture the player's transform
     playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
  }
	// Use this for initialization
	void Start () {
     // Replaces any target set in the inspector with the Player transform found in Awake.
     cameraTarget = playerTransform;
     if (!cameraTarget) {
       Debug.Log("Camera Target not set in Camera Follow");
     }
	}
	
	// Update is called once per frame
	void Update () {
    if (cameraTarget) {
      // Calculate the clamped x y positions
       float xPos = Mathf.Clamp(cameraTarget.position.x, boundsDL.x, boundsUR.x);
       float yPos = Mathf.Clamp(cameraTarget.position.y, boundsDL.y, boundsUR.y);
       // Keeps the camera's own z, so it stays at its depth.
       Vector3 newPosition = new Vector3(xPos, yPos, transform.position.z);
       transform.position = newPosition;
    }
	}
    
}
