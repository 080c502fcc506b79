using UnityEngine;

public class makeLandscape : MonoBehaviour {
    [SerializeField]
    GameObject[] sceneryObjects;


    void Awake()
    {
        // Places one random piece of scenery here, rotated by a random 0–359.9 degrees.
        Instantiate(sceneryObjects[Random.Range(0, sceneryObjects.Length)], this.transform.position, Quaternion.Euler(0, 0, Random.Range(0.0f, 359.9f)));

        // Remove this placeholder once the scenery is placed
        Destroy(this.gameObject);

    }



    void Update () {
	
	}
}
