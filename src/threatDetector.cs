using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class threatDetector : MonoBehaviour
{
    private Vector2 position2D; //vector2 version of parent's transform

    public List<GameObject> allThreats = new List<GameObject>(); //array of all threats stored in edit state


    [SerializeField]
    private LayerMask threatOnly; //only detect threats with detector

    [SerializeField]
    private float detectionRadius; //detection distance

    [SerializeField]
    private float distanceNear; //distance at which close chic appears

    [SerializeField]
    private float distanceMid; //distance at which mid chic appears

    [SerializeField]
    private float distanceFar; //distance at which far chic appears

    private float detectCountdown; //countdown clock for detecting threats

    [SerializeField]
    private float timeBetweenDetects; //amount of time between detect checks

    public bool detectEnabled = true; //verify player is able to detect threats (mainly for senses damage)

    [SerializeField]
    private GameObject chic1; //detect visual far

    [SerializeField]
    private GameObject chic2; //detect visual mid

    [SerializeField]
    private GameObject chic3; //detect visual close

    [SerializeField]
    private float disarmDistance; //distance at which player can disarm mines

    // Use this for initialization
    void Start()
    {
        // Only threats tagged when this Start runs are tracked, so mines must exist before the
        // detector starts.
        populateAllThreats(); //find all mines in game scene
        detectCountdown = timeBetweenDetects;
    }

    private void populateAllThreats()
    {
        allThreats.AddRange(GameObject.FindGameObjectsWithTag("Threat")); //look for mines in game scene and add to list
    }

    /// <summary>
    /// Spawns one marker per tracked threat per scan; nothing here removes the markers, so the
    /// marker prefabs must clean up after themselves.
    /// </summary>
    private IEnumerator detectThreats()
    {
        detectCountdown = timeBetweenDetects; //reset detect countdown clock
        foreach (GameObject threat in allThreats) //locate every threat in the level
        {
            // Vector3 subtraction converts to Vector2 here, dropping z so depth never skews
            // direction.
            Vector2 threatDirection = threat.transform.position - transform.position; //calculate a vector2 towards each mine
            // Inside 0.5 units the close marker goes on the mine itself; order matters, as each
            // later band only catches what earlier bands missed, so distanceNear < distanceMid <
            // distanceFar is assumed.
            if (Vector2.Distance(position2D, threat.transform.position) <= 0.5f) //close enough to disarm mine
            {
                Instantiate(chic3, threat.transform.position, Quaternion.identity); //spawn close chic just under disarm radius
            }
            else if (Vector2.Distance(position2D, threat.transform.position) <= distanceNear)
            {
                // Markers sit 0.5 units out from the detector toward the mine, pointing the way
                // without revealing the exact spot.
                Instantiate(chic3, position2D+(threatDirection.normalized*0.5f), Quaternion.identity);
            }
            else if (Vector2.Distance(position2D, threat.transform.position) <= distanceMid)
            {
                Instantiate(chic2, position2D + (threatDirection.normalized * 0.5f), Quaternion.identity);
            }
            else if (Vector2.Distance(position2D, threat.transform.position) <= distanceFar)
            {
                Instantiate(chic1, position2D + (threatDirection.normalized * 0.5f), Quaternion.identity);
            }
            
        }
        yield return null;
    }
    
    // Update is called once per frame
    void Update()
    {
        position2D = transform.position; //make continous copy of parent's position for threat detection checks
        if (detectCountdown > 0)//reduce detect countdown, begins detection after soldiers are finished
        {
            detectCountdown -= Time.deltaTime;
        }
        else if (detectCountdown <= 0 && detectEnabled) //detect threats once the countdown has run out
        {
            // The coroutine resets the countdown at once, so only one scan starts per interval.
            StartCoroutine(detectThreats());
        }
    }
}
