using UnityEngine;

/// <summary>
/// Values of the running game. The game code that counts hits sets hitsWithoutFailing.
/// </summary>
public class GameValues : MonoBehaviour
{
    public static GameValues gameValues { get; private set; }

    public int hitsWithoutFailing;

    void Awake()
    {
        gameValues = this;
    }
}
