using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the server's highscores from the start menu and uploads new ones. The list itself comes
/// from EndHighscoreManager.
/// </summary>
public class HighScoreManager : MonoBehaviour
{
    /// <summary>
    /// StartMenu.Awake sets this; ShowHighScores needs it set.
    /// </summary>
    public static GameObject TheStartMenu;

    public GameObject highscorePrefab;

    public static HighScoreManager highScoreManager { get; private set; }

    void Awake()
    {
        highScoreManager = this;
        // Kept across scene loads, since EnterHighscore uploads through it after a game.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Replaces the rows under highScores with one per score on the server.
    /// </summary>
    public void ShowHighScores(GameObject highScores)
    {
        TheStartMenu.GetComponent<Canvas>().enabled = false;
        highScores.SetActive(true);

        List<HighscorePanel> oldRows = new List<HighscorePanel>();
        highScores.GetComponentsInChildren(oldRows);
        foreach (HighscorePanel oldRow in oldRows)
        {
            Destroy(oldRow.gameObject);
        }

        EndHighscoreManager.endHighscoreManager.RefreshScores();
        foreach (HighScore highscore in EndHighscoreManager.Scores)
        {
            GameObject _highscorePanel = Instantiate(highscorePrefab);
            _highscorePanel.transform.SetParent(highScores.transform);
            _highscorePanel.GetComponent<HighscorePanel>().SetHighscorePanel(highscore.name, highscore.score.ToString());
        }
    }

    /// <summary>
    /// Uploads one score to the server. A failure is logged.
    /// </summary>
    public void RegisterScore(HighScore highScore)
    {
        EndHighscoreManager endHighscoreManager = EndHighscoreManager.endHighscoreManager;
        System.Net.WebRequest request = System.Net.WebRequest.Create(endHighscoreManager.UpdateScoreApiAddress
            + "?name=" + Uri.EscapeDataString(highScore.name) + "&score=" + highScore.score);
        request.Timeout = endHighscoreManager.TimeoutSeconds * 1000;
        request.Method = "GET";

        try
        {
            using (System.Net.WebResponse response = request.GetResponse())
            {
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }
}
