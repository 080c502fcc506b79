/*
 * Keeps one music player alive across scene loads. It times each clip by its length and replays
 * the title or game track when the timer reaches zero. beginGame and titleScreen stop the current
 * clip, set gameActive and start the matching track at once. P toggles volume between 0 and 1.
 */
using UnityEngine;

public class musicController : MonoBehaviour {

    AudioSource aud;
    [SerializeField]
    AudioClip titleMusic;
    [SerializeField]
    AudioClip gameMusic;
    public bool gameActive;
    float clipTimer;
    // Use this for initialization
    void Awake () {
        DontDestroyOnLoad(this.transform.gameObject);
        aud = GetComponent<AudioSource>();
    }
    void playTrack(){

        if(!gameActive){
            // PlayOneShot does not loop, so this timer restarts the clip once its length has
            // passed. Muting only sets volume, so the timing carries on while muted.
            clipTimer = titleMusic.length;
            aud.PlayOneShot(titleMusic);

        }else if (gameActive){
            clipTimer = gameMusic.length;
            aud.PlayOneShot(gameMusic);
        }
    }
    public void beginGame()
    {
        aud.Stop();
        gameActive = true;
        clipTimer = gameMusic.length;
        aud.PlayOneShot(gameMusic);
    }
    public void titleScreen()
    {
        aud.Stop();
        gameActive = false;
        clipTimer = titleMusic.length;
        aud.PlayOneShot(titleMusic);
    }

    bool soundOn = true;
    void toggleSound(){
        if (soundOn)
        {
            soundOn = false;
            aud.volume = 0;
        }
        else if (!soundOn)
        {
            soundOn = true;
            aud.volume = 1;
        }


    }

    // Update is called once per frame
    void Update () {
        if (clipTimer > 0){
            clipTimer = clipTimer - Time.deltaTime;
        }else if (clipTimer <= 0){
            playTrack();
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            toggleSound();
        }

    }
}
