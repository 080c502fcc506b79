using UnityEngine;
using System.Collections.Generic;

public class waypointMove : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>(); //all transforms placed in inspector from current map
    private int currentWaypoint; //tracker of which waypoint the command car is to move to next
    [SerializeField]
    private float moveSpeed; //command car move speed

    [SerializeField]
    private List<GameObject> allSoldiers = new List<GameObject>(); //to track which soldier needs to turn when waypoint is triggered

    private bool moveActive = true; //toggled off when mission ends

    public void orientSoldiers() //on game start each soldier will be turned in the direction of first move
    {
        foreach (GameObject soldier in allSoldiers)
        {
            // Aims each soldier's up axis at the current target, so their sprites must face +y.
            soldier.transform.up = waypoints[currentWaypoint].position - this.transform.position;
        }
    }

    private void changeDirection() //when waypoint is reached switch waypoint target and orient soldiers
    {
        // Advance first; the count check below ends the route before any out-of-range index is
        // used.
        currentWaypoint++;
        if (currentWaypoint < waypoints.Count) //keep turning car and soldiers until target runs out of waypoints (victory achieved)
        {
            foreach (GameObject soldier in allSoldiers)
            {
                soldier.transform.up = waypoints[currentWaypoint].position - this.transform.position;
            }
        }
        else
        {
            playerVictory();
        }
    }

    /// <summary>
    /// Safe to call twice for one soldier; the loss check still runs on each call.
    /// </summary>
    public void removeSoldier(GameObject soldier) //when a soldier is blasted remove it from the list so he won't exist for score or end of game
    {
        if (allSoldiers.Contains(soldier))
        {
            allSoldiers.Remove(soldier);
        }

        // Also fires if the list starts empty, and each later call repeats the loss.
        if (allSoldiers.Count <= 0) //if all soldiers have died, trigger game over loss
        {
            playerLoss();
        }
    }

    private int calculateScore()
    {
        int totalHealth = 0; //running total of all survivor's health

        foreach (GameObject soldier in allSoldiers) //all soldiers that exist have survived
        {
            // Health is rounded per soldier, so 2.4 and 2.4 add to 4, not 5.
            totalHealth += Mathf.RoundToInt(soldier.GetComponent<soldierHealth>().healthRemaining); //score is increased by health of soldier
        }

        // Multiplier is games played plus one, e.g. 30 health on game 2 scores 90.
        return totalHealth*(GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().newGameNumber+1); //score is multiplied based of missions completed
    }

    public void playerVictory()
    {
        // Stopping movement first keeps Update from calling changeDirection again with a past-end
        // index.
        moveActive = false; //kill the convoy
        int finalScore = calculateScore(); //run calculations
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().updateScore(finalScore); //update the scoreboard with new score
        StartCoroutine(GameObject.FindGameObjectWithTag("GameController").GetComponent<gameController>().missionWin());
        Debug.Log("you win!");
    }

    public void playerLoss()
    {
        moveActive = false; //kill the convoy
        StartCoroutine(GameObject.FindGameObjectWithTag("GameController").GetComponent<gameController>().missionFail());
        Debug.Log("you lose.");
    }
    
    // Update is called once per frame
    void Update()
    {
        if (moveActive)
        {
            // Runs only while moveActive, so currentWaypoint is always valid here.
            transform.position = Vector2.MoveTowards(transform.position, waypoints[currentWaypoint].position, Time.deltaTime * moveSpeed);
            // The 0.05 threshold lets the car reach a waypoint despite float error, ending route
            // legs precisely.
            if (Vector2.Distance(transform.position, waypoints[currentWaypoint].position) <= 0.05f) //final move is ultra low to ensure command car can extract precisely on map
            {
                changeDirection();
            }
        }
    }
}
