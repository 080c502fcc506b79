/*
 * Picks a random head, body and matched pair of hands once when the soldier starts, so each
 * soldier looks different.
 */
using UnityEngine;

public class soldierRandomizer : MonoBehaviour {

    [SerializeField]
    private SpriteRenderer spriteHead;
    [SerializeField]
    private SpriteRenderer spriteBody;
    [SerializeField]
    private SpriteRenderer spriteHandL;
    [SerializeField]
    private SpriteRenderer spriteHandR;
    [SerializeField]
    private Sprite[] heads;
    [SerializeField]
    private Sprite[] bodies;
    [SerializeField]
    private Sprite[] handsL;
    [SerializeField]
    private Sprite[] handsR;
	
	void Start ()
    {
        randomizeAppearance();
	}

    private void randomizeAppearance()
    {
        // Integer Random.Range excludes its maximum, so three heads give index 0, 1 or 2.
        spriteHead.sprite = heads[Random.Range(0, heads.Length)];
        spriteBody.sprite = bodies[Random.Range(0, bodies.Length)];
        // One index serves both hands, so left and right come from the same slot; handsR needs at
        // least as many entries as handsL.
        int handRand = Random.Range(0, handsL.Length);
        spriteHandL.sprite = handsL[handRand];
        spriteHandR.sprite = handsR[handRand];
    }

	// Update is called once per frame
	void Update ()
    {
	
	}
}
