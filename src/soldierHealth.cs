using UnityEngine;

public class soldierHealth : MonoBehaviour
{
    [SerializeField]
    private float startingHealth; //health each soldier begins the mission with

    public float healthRemaining; //what is left counts towards the mission score

    void Awake()
    {
        healthRemaining = startingHealth;
    }

    public void takeDamage(int damage) //called by explosionDamage for each soldier in the blast
    {
        if (healthRemaining <= 0) //already blasted
        {
            return;
        }
        // Clamped at zero, so 30 health taking 50 damage leaves 0, not -20.
        healthRemaining = Mathf.Max(healthRemaining - damage, 0);
        if (healthRemaining <= 0) //soldier is blasted, he leaves the convoy so he won't count for score or end of game
        {
            // This needs an active object tagged Troop that has a waypointMove.
            GameObject.FindGameObjectWithTag("Troop").GetComponent<waypointMove>().removeSoldier(gameObject);
            Destroy(gameObject);
        }
    }
}
