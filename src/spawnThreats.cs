using UnityEngine;

public class spawnThreats : MonoBehaviour
{

    [SerializeField]
    private GameObject mineThreat;

    [SerializeField]
    private int mineDensityMin;

    [SerializeField]
    private int mineDensityMax;

    public void generateThreats(GameObject[] tileArray)
    {
        // Needs an object tagged Respawn carrying eternalElements, or this throws.
        int trimOffset = GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().newGameNumber * 2;
        // Starts at 1 and stops before the last tile, so the first and last tiles never get mines.
        for (int tile = 1; tile < tileArray.Length-1; ++tile) //loop through game grid
        {
            // The bound is redrawn on every pass, so the count is not a single uniform pick; each
            // new game raises both limits by 2, e.g. game 3 adds 6.
            for (int spawnAmt = 0; spawnAmt < Random.Range(mineDensityMin+trimOffset, mineDensityMax+trimOffset+1); ++spawnAmt) //set a random amount of mines for this tile at game start
            {
                Vector3 mineOffset = new Vector3(Random.Range(-4f, 4f), Random.Range(-4f, 4f), 0f); //give some variance to mine placement within a tile
                Instantiate(mineThreat, tileArray[tile].transform.position+mineOffset, Quaternion.identity); //actually create the mine
            }
        }
    }


}
