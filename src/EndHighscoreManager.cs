/*
 * Fetches the online high score list and shows it on an end-of-game canvas. RefreshScores
 * downloads text with a blocking GET and ParseRespStr turns it into HighScore entries in the
 * static Scores list. ShowEndGameHighscores then instantiates one panel per entry under the
 * container. Start registers the singleton and hides the canvas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class EndHighscoreManager : MonoBehaviour
{
    private bool spawnedEnter = false;
    public GameObject container;
    public GameObject enterPrefab;
    public GameObject highscorePrefab;
    public Canvas endhighscoreCanvas;
    /// <summary>
    /// Static and shared by every instance; RefreshScores clears it before each download.
    /// </summary>
    public readonly static List<HighScore> Scores = new List<HighScore>();

    public string GetScoresApiAddress;
    public string UpdateScoreApiAddress;

    public int TimeoutSeconds;


    public static EndHighscoreManager endHighscoreManager { get; private set; }

    private void Start()
    {
        endHighscoreManager = this;
        endhighscoreCanvas.worldCamera = Camera.main;
        endhighscoreCanvas.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds panels from whatever Scores holds after the refresh, even when RefreshScores returned
    /// false.
    /// </summary>
    public void ShowEndGameHighscores()
    {
        RefreshScores();

        foreach (HighScore highscore in Scores)
        {
            GameObject _highscorePanel = Instantiate(highscorePrefab);
            _highscorePanel.transform.SetParent(container.transform);

            HighscorePanel highscorePanelScript = _highscorePanel.GetComponent<HighscorePanel>();
            highscorePanelScript.userName.text = highscore.name;
            highscorePanelScript.userScore.text = highscore.score.ToString();
        }
    }

    


    /// <summary>
    /// Downloads the current highscores from the server into the "Scores" variable.
    /// </summary>
    /// <returns>A boolean indicating whether data was downloaded successfully or not.</returns>
    public bool RefreshScores()
    {
        Scores.Clear();

        // Create connection to server
        System.Net.WebRequest request = System.Net.WebRequest.Create(GetScoresApiAddress);
        // WebRequest.Timeout is in milliseconds, so a TimeoutSeconds of 5 gives 5000.
        request.Timeout = TimeoutSeconds * 1000;
        request.Method = "GET";

        // Try to get response
        try
        {
            using (System.Net.WebResponse response = request.GetResponse())
            {
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // Format output to string
                    string resp = reader.ReadToEnd();
                    ParseRespStr(resp);
                }
            }
        }
        catch (Exception e)
        {
            // Parsing runs inside this try, so a bad score number also lands here, and entries
            // parsed before it stay in Scores.
            Debug.Log(e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Expects "name,score" pairs joined by '|'. "Ann,12|Bob,7|" yields two entries, and the empty
    /// piece after the last '|' is skipped because it splits into one part.
    /// </summary>
    private void ParseRespStr(string str)
    {
        string[] scoreEntries = str.Split('|');

        foreach (string scoreEntry in scoreEntries)
        {
            string[] scoreEntryParts = scoreEntry.Split(',');
            if (scoreEntryParts.Length == 2)
            {
                Scores.Add(new HighScore(scoreEntryParts[0], int.Parse(scoreEntryParts[1])));
            }
        }
    }
}
