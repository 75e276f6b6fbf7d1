/*
 * A high score row whose SetHighscorePanel writes the given player name and score text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighscorePanel : MonoBehaviour
{
    public Text userName;
    public Text userScore;

    public void SetHighscorePanel(string playerName, string playerScore)
    {
        userName.text = playerName;
        userScore.text = playerScore;
    }
}
