using UnityEngine;

public class GameOverScript : MonoBehaviour
{
    /// <summary>
    /// True while the player may enter a name for the score; EnterHighscore clears it.
    /// </summary>
    public static bool entry;
}
