using UnityEngine;

public class threatInteraction : MonoBehaviour
{

    public bool isArmed = true; //true arms the object, false disarms it.
                                //mines and command posts are always armed, disarming a mine prevents it from detonating, disarming a command post eliminates the sender's ability to expose threats

    private Animator anim;

    private bool isActivated; //true activates the mine, false has not yet been stepped on.

    [SerializeField]
    private SpriteRenderer mineSprite; //mine colorchange via sprite renderer

    [SerializeField]
    private Color colorGreen; //mine color for disarmed

    [SerializeField]
    private Color colorRed; //mine color for armed

    [SerializeField]
    private GameObject explosionObject; //explosion object

    [SerializeField]
    private GameObject explosionDivot; //explosion divot

    private float detonateTimer; //countdown until nuclear detonation

    [SerializeField]
    private float detonateTimerMin; //minimum time before detonation

    [SerializeField]
    private float detonateTimerMax; //maximum time before detonation

    private AudioSource aud;

    private bool isBeeping;

    [SerializeField]
    private AudioClip beeping;

    [SerializeField]
    private AudioClip[] explosionSounds;

    void Awake()
    {
        anim = GetComponent<Animator>();
        // Float Random.Range includes both ends, e.g. min 2 and max 4 gives anything from 2 to 4
        // seconds.
        detonateTimer = Random.Range(detonateTimerMin, detonateTimerMax); //set a random detonate timer from the min/max timer values so mines don't all pop at once
        aud = GetComponent<AudioSource>();
    }

    private void removeFromThreatList() //removes threat from threat/command detectors
    {
        // Assumes the single Player-tagged object holds the threatDetector; a missing one throws.
        GameObject currentThreatDetector = GameObject.FindGameObjectWithTag("Player"); //locate the player's threat detector
        // Removing keeps the detector from reading this object after Destroy.
        currentThreatDetector.GetComponent<threatDetector>().allThreats.Remove(this.gameObject); //remove threat from detector list
    }

    //standard unity function for trigger scripting. object will also need an active collider set to trigger and the game object will need a rigidbody2d component attached.
    void OnTriggerEnter2D() //trigger object behavior when trigger with a player is located
    {
        // Any trigger contact activates the mine, since the colliding object is not checked; the
        // guard stops a second contact from restarting the sequence.
        if (isArmed && !isActivated) //cannot activate if already activated or disarmed (only mines)
        {
            isActivated = true; //set to true, sets countdown clock
            anim.SetBool("isArmed", true); //activates animations
            mineSprite.color = colorRed; //color gives indication to player that the mine is activated
            isBeeping = true;
        }
    }

    public void disarmThreat() //standard function to disarm a mine
    {
        // Makes disarming idempotent, so repeated calls do not remove or recolour twice.
        if (isArmed) //cannot be disarmed if already disarmed
        {
            isArmed = false; //disarm the mine
            // Clearing activation stops the Update countdown, so a triggered mine disarmed in time
            // never explodes.
            isActivated = false;
            anim.SetBool("isArmed", false); //disables animations
            mineSprite.color = colorGreen; //color gives indication to player that the mine has been disabled by chic
            gameObject.layer = 0;  //layer 0 = Default. this sets the object off its layer so the threat detector doesn't scan for it on the layer.
            removeFromThreatList();
            isBeeping = false;
        }
    }

    public void detonateThreat()//run when nuclear detonation occurs
    {
        // Deregister before Destroy so the detector list never holds a destroyed mine.
        removeFromThreatList();
        Instantiate(explosionObject, this.transform.position, Quaternion.identity); //create explosion asset
        // Random z rotation varies each crater's look.
        Instantiate(explosionDivot, this.transform.position, Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0f, 359.9f)))); //create divot asset
        isBeeping = false;
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (isActivated && detonateTimer > 0) //wait until timer is over.
        {
            detonateTimer -= Time.deltaTime;
        }
        else if (isActivated && detonateTimer <= 0) //when timer hits 0, explode.
        {
            isActivated = true;
            detonateThreat();
        }

        // Waits for the clip to finish before replaying, so beeps loop without overlapping.
        if (isBeeping && !aud.isPlaying)
        {
            aud.PlayOneShot(beeping);
        }
    }
}
