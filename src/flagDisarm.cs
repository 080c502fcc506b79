using UnityEngine;

public class flagDisarm : MonoBehaviour {
	[SerializeField]
	private float disarmRadius;
	[SerializeField]
	private LayerMask threatOnly;
	// Use this for initialization
	void Start () {
		// Checks only once, at spawn, so threats that come into range later are not disarmed.
		disarmNearbyTraps ();
	}
	void disarmNearbyTraps(){
		// Every collider on threatOnly layers must have a threatInteraction.
		Collider2D[] hitTargets  = Physics2D.OverlapCircleAll (transform.position, disarmRadius, threatOnly);
		foreach (Collider2D target in hitTargets) {
			target.GetComponent<threatInteraction> ().disarmThreat ();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
