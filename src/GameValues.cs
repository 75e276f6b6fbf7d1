using UnityEngine;

/// <summary>
/// Values of the running game. The game code that counts hits sets hitsWithoutFailing and totalHits.
/// </summary>
public class GameValues : MonoBehaviour
{
    public static GameValues gameValues { get; private set; }

    public int hitsWithoutFailing;
    public int totalHits;

    void Awake()
    {
        gameValues = this;
    }
}
