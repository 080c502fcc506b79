using UnityEngine;
using UnityEngine.UI;

public class eternalElements : MonoBehaviour
{
    public int triesRemaining; //tries left before a failed mission sends the player back to the title

    public int newGameNumber; //difficulty step, raised each time the last level is cleared

    private int score; //running score of this game

    private int highScore; //best score so far

    [SerializeField]
    private Text scoreText; //scoreboard text for the running score

    [SerializeField]
    private Text rankText; //scoreboard text for the rank (difficulty reached)

    [SerializeField]
    private Text highScoreText; //scoreboard text for the high score

    void Awake()
    {
        // Survives scene loads, and every scene finds it by the Respawn tag.
        DontDestroyOnLoad(this.transform.gameObject);
        // This reads the serialized Text fields, so they must be set before Awake.
        refreshText();
    }

    public void clearScore() //new game, score starts from zero
    {
        // The high score is left as it is, so it lasts across games while this object survives
        // scene loads.
        score = 0;
        refreshText();
    }

    public void updateScore(int missionScore) //add a won mission's score, the high score follows when beaten
    {
        score += missionScore;
        // The score only grows here. The high score follows as soon as the score passes it.
        if (score > highScore)
        {
            highScore = score;
        }
        refreshText();
    }

    public void increaseDifficulty() //after the last level the next round has more mines and scores more
    {
        newGameNumber++;
        refreshText();
    }

    public void showHighScore()
    {
        highScoreText.gameObject.SetActive(true);
    }

    public void hideHighScore()
    {
        highScoreText.gameObject.SetActive(false);
    }

    public void showScoreAndRank()
    {
        scoreText.gameObject.SetActive(true);
        rankText.gameObject.SetActive(true);
    }

    public void hideScoreAndRank()
    {
        scoreText.gameObject.SetActive(false);
        rankText.gameObject.SetActive(false);
    }

    private void refreshText()
    {
        // With newGameNumber 0 the rank shows as 1.
        scoreText.text = "Score: " + score;
        // Rank is the same step waypointMove multiplies the score by.
        rankText.text = "Rank: " + (newGameNumber + 1);
        highScoreText.text = "High Score: " + highScore;
    }
}
