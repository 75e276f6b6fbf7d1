using UnityEngine;

/// <summary>
/// Read-only record of one achievement. Its values are set only through the constructor.
/// </summary>
[System.Serializable]
public class Achievement
{
    //checks if already unlocked the achievement
    private bool _unlocked = false;
    //ID of the achievement
    private int _ID;
    //ID for the image used for this achievement
    private int _imgID;
    //name of the achievement
    private string _achievementName;
    //the description of the achievement
    private string _achievementDescription;
    //the reward
    private int _reward;

    /// <summary>
    /// Argument order matches the per-entry order in achievements.ggj, except that reward comes
    /// before imageID there too.
    /// </summary>
    public Achievement(int ID, string name, string desc, int reward, int imageID)
    {
        _ID = ID;
        _imgID = imageID;
        _achievementName = name;
        _achievementDescription = desc;
        _reward = reward;
    }

    public bool unlocked
    {
        get { return _unlocked; }
    }

    public int ID
    {
        get { return _ID; }
    }

    public int imgID
    {
        get { return _imgID; }
    }

    public string achievementName
    {
        get { return _achievementName; }
    }

    public string achievementDescription
    {
        get { return _achievementDescription; }
    }

    public int reward
    {
        get { return _reward; }
    }
}
