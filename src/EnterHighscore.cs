/*
 * Lets the player type a name for a finished score. SetScore shows the score and focuses the input
 * field, and SetEnteredNameAndUpload hides the field and registers the name and score with
 * HighScoreManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnterHighscore : MonoBehaviour {
    public GameObject inputField;

    public Text enteredUserName;
    public Text scoreText;
    private int score;


    public void SetScore(int score)
    {
        this.score = score;
        scoreText.text = this.score.ToString();
        EventSystem.current.SetSelectedGameObject(inputField.gameObject, null);
    }

    public void SetEnteredNameAndUpload(Text inputText)
    {
        GameOverScript.entry = false;
        inputField.SetActive(false);
        enteredUserName.text = inputText.text;

        HighScoreManager.highScoreManager.RegisterScore(new HighScore(enteredUserName.text, score));

    }
}
