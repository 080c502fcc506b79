using UnityEngine;

/// <summary>
/// Scatters gas and mine threats evenly across the x and y ranges and parents them to this object.
/// </summary>
public class ThreatSpawner : MonoBehaviour {
   public GameObject theGasThreatPrefab;
   public GameObject theMineThreatPrefab;

   // Variables to configure auto-spawning
   public int numGasThreats = 10;
   public int numMineThreats = 10;
   public float xMax = 25.0f;
   public float xMin = -25.0f;
   public float yMax = 400.0f;
   public float yMin = -25.0f;

   // Use this for initialization
	void Start () {
	  // Both loops run only when the gas prefab is set.
	  if (theGasThreatPrefab) {
	    // Instantiate gas threats randomly
	    for (int i=0; i < numGasThreats; i++) {
          // Float Random.Range includes both ends. The defaults give an area 50 wide and 425 tall.
          // Positions are not checked, so threats can overlap.
          Vector3 spawnLocation = new Vector3(Random.Range(xMin, xMax), Random.Range(yMin, yMax), 0);
          GameObject myThreat = Instantiate(theGasThreatPrefab, spawnLocation, Quaternion.identity);
          // Assign ThreatSpawner as my parent
          myThreat.transform.parent = gameObject.transform; 
       }
	    // Instantiate landmine threats randomly
	    for (int i=0; i < numMineThreats; i++) {
          Vector3 spawnLocation = new Vector3(Random.Range(xMin, xMax), Random.Range(yMin, yMax), 0);
          GameObject myThreat = Instantiate(theMineThreatPrefab, spawnLocation, Quaternion.identity);
          // Assign ThreatSpawner as my parent
          myThreat.transform.parent = gameObject.transform; 
       }
    }
	  else {
	      Debug.Log("theThreatPrefab not set in ThreatSpawner");
	  }

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
