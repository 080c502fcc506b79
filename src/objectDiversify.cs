using UnityEngine;

public class objectDiversify : MonoBehaviour {
	[SerializeField]
	Gradient colorGradient;
	[SerializeField]
	SpriteRenderer[] sprites;
	// Use this for initialization
	void Start () {
		randomizeColors ();
	}
	void randomizeColors(){
	foreach (SpriteRenderer piece in sprites) {
			// Each sprite gets its own random gradient colour, so parts of one object differ.
			piece.color = colorGradient.Evaluate (Random.Range (0f, 1f));
		}

	}
	// Update is called once per frame
	void Update () {
	
	}
}
