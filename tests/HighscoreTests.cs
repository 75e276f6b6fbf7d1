/*
 * Runs the highscore screens against the ScoreServer that SceneTest starts for each test. Scores
 * are registered straight on HighScoreManager and then shown by the menu's Highscores button or by
 * EndHighscoreManager; Rows reads the shown rows back as name,score text. The server's reply
 * separates pieces with | and name from score with a comma, so names holding those characters
 * yield malformed pieces.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class HighscoreTests : SceneTest
{
    static void Register(string name, int score) => HighScoreManager.highScoreManager.RegisterScore(new HighScore(name, score));

    /// <summary>The rows directly under the object, as "name,score".</summary>
    static string[] Rows(string under)
    {
        var parent = Find(under).transform;
        // Children without a HighscorePanel are dropped, so only score rows count.
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).GetComponent<HighscorePanel>())
            .Where(row => row != null).Select(row => row.userName.text + "," + row.userScore.text).ToArray();
    }

    [Fact]
    public void HighscoresButtonShowsTheServersScoresWithoutDoubling()
    {
        Register("Ann", 30);
        Register("Bob", 50);
        Do("click Highscores");
        Assert.False(Get<Canvas>("Menu").enabled);
        // Rows come highest score first, although Ann was registered first.
        Assert.Equal(new[] { "Bob,50", "Ann,30" }, Rows("Highscores(Clone)"));
        Do("click HighscoresBack");
        Assert.False(Find("Highscores(Clone)").activeSelf);
        Assert.True(Get<Canvas>("Menu").enabled);
        Do("click Highscores");
        // Opening the screen again must show each score once, not add rows to those already built.
        Assert.Equal(new[] { "Bob,50", "Ann,30" }, Rows("Highscores(Clone)"));
    }

    [Fact]
    public void EndGameHighscoresSkipMalformedPieces()
    {
        Register("Ann", 30);
        // Sent back as "a,b,5": three parts.
        Register("a,b", 5);
        Do("call EndHighscoreManager ShowEndGameHighscores");
        // The three-part piece is skipped and Ann's row still shows.
        Assert.Equal(new[] { "Ann,30" }, Rows("Scores"));
    }

    [Fact]
    public void RefreshFailsOnANonNumericScoreAndWithTheServerDown()
    {
        Register("Ann", 30);
        // Sent back as "n,x|,1": the piece "n,x" has no number.
        Register("n,x|", 1);
        // RefreshScores reports failure on a piece with no number instead of skipping it, and
        // Scores then holds only Ann.
        Assert.False(EndHighscoreManager.endHighscoreManager.RefreshScores());
        Assert.Equal(new[] { "Ann" }, EndHighscoreManager.Scores.Select(s => s.name));

        server.Stop();
        // With the server stopped, the request's WebException ends up in the captured log and no
        // rows are shown.
        Do("call EndHighscoreManager ShowEndGameHighscores");
        Assert.Empty(Rows("Scores"));
        Assert.Contains("System.Net.WebException", log.ToString());
    }

    [Fact]
    public void EnteredNameIsUploadedWithTheScore()
    {
        GameOverScript.entry = true;
        Do("call EndCanvas SetActive true", "call Enter SetScore 42");
        Assert.Equal("42", Get<Text>("EnterScore").text);
        // The name field takes the selection, so the typed text goes into it.
        Assert.Same(Find("NameField"), EventSystem.current.currentSelectedGameObject);
        Do("type Zoe", "click Submit");
        Assert.False(GameOverScript.entry);
        Assert.False(Find("NameField").activeSelf);
        Assert.Equal("Zoe", Get<Text>("EnteredName").text);
        // Fetching from the server again proves the upload reached it with both name and score.
        Assert.True(EndHighscoreManager.endHighscoreManager.RefreshScores());
        var score = Assert.Single(EndHighscoreManager.Scores);
        Assert.Equal(("Zoe", 42), (score.name, score.score));
    }
}
