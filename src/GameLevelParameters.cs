/*
 * Publishes the inspector's scroll speed through a static field in Awake, before any Start method
 * that reads it.
 */
using UnityEngine;

public class GameLevelParameters : MonoBehaviour {

   public static float globalScrollSpeed;

   public float initialScrollSpeed;

	// Use this for initialization
	void Awake () {
		globalScrollSpeed = initialScrollSpeed;
	}
	
	void Start () {
	
	}

	void Update () {
	
	}
}
