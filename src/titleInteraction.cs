using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class titleInteraction : MonoBehaviour {

    private bool isBlurry; //"menu" content button is pressed

    private bool isCredits; //"credits" content button is pressed

    [SerializeField]
    private Button startGame; //menu button start game

    [SerializeField]
    private GameObject startText; //menu button start game text

    [SerializeField]
    private Button howToPlay; //menu button howtoplay

    [SerializeField]
    private GameObject howText; //menu button howtoplay text

    [SerializeField]
    private Button credits; //menu button credits

    [SerializeField]
    private GameObject creditsText; //menu button credits text

    [SerializeField]
    private Button backButton; //back button for content

    [SerializeField]
    private GameObject backText; //back button text for content

    [SerializeField]
    private GameObject charities; //list of charities taht contributions go towards.

    [SerializeField]
    private Animator blurAnim; //animator for bluring screen and showing content

    [SerializeField]
    private Renderer clouds; //clouds material that scrolls

    private float offset;

    [SerializeField]
    private float scrollSpeed; //speed of clouds

    [SerializeField]
    private GameObject eternalObject; //instantiate the scoreboards

    [SerializeField]
    private GameObject musicObject; //instantiate the music player


    void Awake()
    {
        // The Respawn and MusicControl objects are created only when absent, so returning to the
        // title never duplicates them; everything below relies on them existing after Awake.
        if (GameObject.FindGameObjectWithTag("Respawn") == null)
        {
            Instantiate(eternalObject, this.transform.position, Quaternion.identity);
        }
        if (GameObject.FindGameObjectWithTag("MusicControl") == null)
        {
            Instantiate(musicObject, this.transform.position, Quaternion.identity);
        }
    }

    void Start()
    {
        // Runs in Start so the objects made in Awake already exist.
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().hideScoreAndRank();
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().showHighScore();
    }

    public void gameGo()
    {
        StartCoroutine(beginGame()); //from mission select screen, click on sector 1 to begin game
    }

    /// <summary>
    /// Opens the instructions panel; main buttons are made non-interactable and hidden so only Back
    /// can be used while it shows.
    /// </summary>
    public void menuAppears() //activated when a contents button is pressed
    {
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().hideHighScore();
        isBlurry = true; //delegate to animator

        startGame.interactable = false; //disable buttons to select
        startText.SetActive(false); //disable menu button graphics
        howToPlay.interactable = false;
        howText.SetActive(false);
        credits.interactable = false;
        creditsText.SetActive(false);

        backButton.interactable = true; //enable back button
        backText.SetActive(true); //enable back button graphic

        // Gives keyboard or controller focus to Back, since the focused main button was just
        // disabled.
        backButton.Select(); //set back button as selected
    }

    /// <summary>
    /// Same as menuAppears but drives the credits animation and shows the charity list.
    /// </summary>
    public void creditAppears()
    {
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().hideHighScore();
        isCredits = true;
        startGame.interactable = false;
        startText.SetActive(false);
        howToPlay.interactable = false;
        howText.SetActive(false);
        credits.interactable = false;
        creditsText.SetActive(false);

        backButton.interactable = true;
        backText.SetActive(true);

        backButton.Select();
        charities.SetActive(true);
    }

    /// <summary>
    /// Reverses both panels, so one Back handler serves instructions and credits.
    /// </summary>
    public void menuCloses() //standard "back" button function
    {
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().showHighScore();
        isBlurry = false; //delegate to animator
        isCredits = false; //also delegate to animator

        startGame.interactable = true;  //enable buttons again
        startText.SetActive(true);
        howToPlay.interactable = true;
        howText.SetActive(true);
        credits.interactable = true;
        creditsText.SetActive(true);

        backButton.interactable = false;
        backText.SetActive(false);
        charities.SetActive(false);


        // Restores focus to a live button so navigation keeps working.
        startGame.Select(); //set start game button as the assigned selection
    }

    private IEnumerator beginGame() //standard game start function
    {
        GameObject.FindGameObjectWithTag("MusicControl").GetComponent<musicController>().beginGame();
        // Resets tries and score before loading, so a new run never inherits the last one.
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().triesRemaining = 2;
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().clearScore();
        // Short pause before the score display swaps and the scene loads.
        yield return new WaitForSeconds(.25f);
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().hideHighScore();
        GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>().showScoreAndRank();
        // Build index 1 must be the game scene.
        SceneManager.LoadScene(1); //load the actual game scene
        yield return null;
    }


    // Update is called once per frame
    void Update() {
        // The offset grows without bound; the texture wrap mode must repeat for the scroll to
        // loop.
        offset += Time.deltaTime * scrollSpeed;
            clouds.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        // Animator parameters are pushed every frame, so the bools are the single source of panel
        // state.
        blurAnim.SetBool("isBlurry", isBlurry); //set animator
        blurAnim.SetBool("isCredits", isCredits); //also
    }

}
