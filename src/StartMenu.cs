/*
 * Main menu actions: loading the how-to-play and credits scenes, quitting, and opening the
 * achievement and high score views through the two manager singletons.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour
{

    public GameObject MainCamera;
    public GameObject TheStartMenu;
    public GameObject AchievementPrefab;
    public GameObject HighscorePrefab;

    public static GameObject HighScoreInstance = null;

    /// <summary>
    /// Awake runs before any Start in the scene, so the managers already hold this reference when
    /// their Start runs.
    /// </summary>
    public void Awake()
    {
        AchievementManager.TheStartMenu = this.TheStartMenu;
        HighScoreManager.TheStartMenu = this.TheStartMenu;
    }

    public void Start()
    {
        
    }

    public void OpenAchievements()
    {
        AchievementManager.achievementManager.ShowAchievements();
    }

    public void Play()
    {
        Application.LoadLevel("howToPlay");
    }

    public void OpenCredits()
    {
        Application.LoadLevel("credits");
    }

    public void OpenHighscore() {
        if (HighscorePrefab != null)
        {
            // Static, so the highscore object is created once and reused by later calls.
            if (HighScoreInstance == null)
                HighScoreInstance = Instantiate(HighscorePrefab);
            HighScoreManager.highScoreManager.ShowHighScores(HighScoreInstance);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
