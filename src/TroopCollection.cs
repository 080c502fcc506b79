using UnityEngine;

/// <summary>
/// Parent of all troops. A destroyed troop leaves the child list, and losing follows when the list
/// is empty.
/// </summary>
public class TroopCollection : MonoBehaviour {
   
   public LevelManager theLevelManager;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	

      // if all troops are dead,  lose
      if (AllTroopsDead()) {
        // Checked every frame, so a collection that starts with no children loads Lose at once.
        Debug.Log("All troops dead");
        
        // set you lose levelmanager
        if (theLevelManager) {
          theLevelManager.LoadLevel("Lose");
        }
        else {
          Debug.Log("theLevelMaanger not assigned in TroopCollection ");
        }
      }
    
	}


   // true if no children
   bool AllTroopsDead() {
       if (transform.childCount > 0) 
        {
           return false;
         }

       return true;
   }
}
