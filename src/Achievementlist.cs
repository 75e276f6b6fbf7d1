using System.Collections.Generic;

/// <summary>
/// The achievements that AchievementManager reads from achievements.ggj or builds in.
/// </summary>
[System.Serializable]
public class Achievementlist
{
    public List<Achievement> achievementList;
}
