/*
 * Fills one achievement tile in the list UI. SetAchievement stores the achievement, copies its
 * name, description and reward, and loads the points icon and its picture from Resources, so imgID
 * 5 loads "Achievements/5".
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementComponent : MonoBehaviour
{
    public Achievement achievement;
    public Text achName;
    public Text achDesc;
    public Image rewardImage;
    public int rew;
    public Image image;

    public void SetAchievement(Achievement achievement)
    {
        this.achievement = achievement;

        achName.text = this.achievement.achievementName;
        achDesc.text = this.achievement.achievementDescription;
        rewardImage.sprite = (Sprite)Resources.Load("points", typeof(Sprite));
        rew = this.achievement.reward;
        image.sprite = (Sprite)Resources.Load("Achievements/" + this.achievement.imgID, typeof(Sprite));
    }
}
