using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Animator's "unlocked" bool drives the unlock pop-up.
/// </summary>
[RequireComponent(typeof(Animator))]
public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// StartMenu.Awake sets this. ShowAchievements needs it set, while HideAchievements tolerates
    /// null.
    /// </summary>
    public static GameObject TheStartMenu;

    public GameObject unlockedPanel;
    public GameObject backBtn;


    public Text unlockedName;
    public Text unlockedDescription;
    public Image unlockedImage;

    public GameObject achievementPrefab;
    public Transform achievementContainer;

    private Achievementlist achievementList;
    private Animator ac;

    public GraphicRaycaster grraycast;


    /// <summary>
    /// IDs saved in unlocked.ggj. This list, not Achievement.unlocked, is what AlreadyUnlocked
    /// reads.
    /// </summary>
    private List<int> unlockedAchievements = new List<int>();


    public static AchievementManager achievementManager { get; private set; }

    private string filePath = string.Empty;

    void Awake()
    {
        achievementManager = this;
        // Kept across scene loads so the static achievementManager reference stays usable.
        DontDestroyOnLoad(this.gameObject);
        ac = GetComponent<Animator>();

        // Trailing slash lets file names be appended directly.
        filePath = Application.persistentDataPath + "/";
    }

    void Start()
    {
        // Unlocks load before the tiles are built. Hiding comes last, so the tiles exist but start
        // hidden.
        GetUnlockedAchievements(ref unlockedAchievements);
        CreateAchievementList();

        HideAchievements();
    }

    public void ShowAchievements()
    {
        achievementContainer.gameObject.SetActive(true);
        backBtn.SetActive(true);
        TheStartMenu.GetComponent<Canvas>().enabled = false;
    }

    public void HideAchievements()
    {
        backBtn.SetActive(false);
        achievementContainer.gameObject.SetActive(false);
        if (TheStartMenu != null)
        {
            TheStartMenu.GetComponent<Canvas>().enabled = true;
        }
    }

    /// <summary>
    /// Call this when a player's score has changed
    /// </summary>
    public void CheckIfUnlockedAchievement()
    {
        // Streaks of 2, 8, 20 and 50 unlock IDs 0 to 3, and 50 and 100 hits in all unlock IDs 4
        // and 5, as their descriptions say. The test is exact equality, so a value that is never
        // hit exactly unlocks nothing. Saving happens inside AddUnlockedAchievement, so an unlock
        // persists even if the game quits right after.
        if (GameValues.gameValues.hitsWithoutFailing == 2 && !AlreadyUnlocked(0) && !isAchievementUnlocked(0))
        {
            AddUnlockedAchievement(0);
            // GetAchievement must find the ID, because ShowUnlockedPanel dereferences the result.
            ShowUnlockedPanel(GetAchievement(0));
        }
        if (GameValues.gameValues.hitsWithoutFailing == 8 && !AlreadyUnlocked(1) && !isAchievementUnlocked(1))
        {
            AddUnlockedAchievement(1);
            ShowUnlockedPanel(GetAchievement(1));
        }
        if (GameValues.gameValues.hitsWithoutFailing == 20 && !AlreadyUnlocked(2) && !isAchievementUnlocked(2))
        {
            AddUnlockedAchievement(2);
            ShowUnlockedPanel(GetAchievement(2));
        }
        if (GameValues.gameValues.hitsWithoutFailing == 50 && !AlreadyUnlocked(3) && !isAchievementUnlocked(3))
        {
            AddUnlockedAchievement(3);
            ShowUnlockedPanel(GetAchievement(3));
        }
        if (GameValues.gameValues.totalHits == 50 && !AlreadyUnlocked(4) && !isAchievementUnlocked(4))
        {
            AddUnlockedAchievement(4);
            ShowUnlockedPanel(GetAchievement(4));
        }
        if (GameValues.gameValues.totalHits == 100 && !AlreadyUnlocked(5) && !isAchievementUnlocked(5))
        {
            AddUnlockedAchievement(5);
            ShowUnlockedPanel(GetAchievement(5));
        }
    }

    /// <summary>
    /// Clears the flag so the next unlock can start the animation again.
    /// </summary>
    public void StopAnim()
    {
        ac.SetBool("unlocked", false);
    }

    private void ShowUnlockedPanel(Achievement achievement)
    {
        unlockedName.text = achievement.achievementName;
        unlockedDescription.text = achievement.achievementDescription;
        unlockedImage.sprite = (Sprite)Resources.Load("Achievements/" + achievement.imgID, typeof(Sprite));
        unlockedPanel.SetActive(true);
        ac.SetBool("unlocked", true);
    }

    /// <summary>
    /// Returns an achievement given an ID. returns null if ID is not found.
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    private Achievement GetAchievement(int ID)
    {
        for (int i = 0; i < achievementList.achievementList.Count; i++)
        {
            if (achievementList.achievementList[i].ID == ID)
            {
                return achievementList.achievementList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns if an achievement is unlocked or not.
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public bool isAchievementUnlocked(int ID)
    {
        for (int i = 0; i < achievementList.achievementList.Count; i++)
        {
            if (achievementList.achievementList[i].ID == ID)
            {
                return achievementList.achievementList[i].unlocked;
            }
        }
        //Default false
        return false;
    }

    /// <summary>
    /// Resets the achievements (for testing/reset achievements). Will save a hardcoded list on next run
    /// </summary>
    private void ResetAchievements()
    {
        if (File.Exists(filePath + "achievements.ggj"))
        {
            File.Delete(filePath + "achievements.ggj");
        }
    }

    /// <summary>
    /// Returns a list with achievement  ID's that were already achieved
    /// </summary>
    /// <param name="unlockedAchievements"></param>
    private void GetUnlockedAchievements(ref List<int> unlockedAchievements)
    {
        if (File.Exists(filePath + "unlocked.ggj"))
        {
            using (BinaryReader reader = new BinaryReader(new FileStream(filePath + "unlocked.ggj", FileMode.Open)))
            {
                List<int> loaded = new List<int>();
                try
                {
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        loaded.Add(reader.ReadInt32());
                    }
                    unlockedAchievements = loaded;
                }
                catch (IOException)
                {
                }
            }
        }
    }

    /// <summary>
    /// Checks if the achievement with given ID is unlocked or not
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    private bool AlreadyUnlocked(int ID)
    {
        for (int i = 0; i < unlockedAchievements.Count; i++)
        {
            if (unlockedAchievements[i] == ID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Call this to add an achievement to the list of unlocked achievements with a given ID
    /// </summary>
    /// <param name="ID"></param>
    public void AddUnlockedAchievement(int ID)
    {
        // No duplicate check here; callers guard with AlreadyUnlocked. The whole file is rewritten
        // on every call.
        unlockedAchievements.Add(ID);
        SaveUnlockedAchievements();
    }

    /// <summary>
    /// Call this to save the list of unlocked achievements (i.e. new list of unlocked achievements exits)
    /// </summary>
    private void SaveUnlockedAchievements()
    {
        // File.Create truncates. The layout must match GetUnlockedAchievements.
        using (BinaryWriter writer = new BinaryWriter(File.Create(filePath + "unlocked.ggj")))
        {
            writer.Write(unlockedAchievements.Count);
            foreach (int id in unlockedAchievements)
            {
                writer.Write(id);
            }
        }
    }

    /// <summary>
    /// creates an achievement list ( if there is no saved one, a hardcoded one is created )
    /// </summary>
    public void CreateAchievementList()
    {
        // The folder must exist before GetHardcodedAchievements writes into it.
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }

        if (!File.Exists(filePath + "achievements.ggj"))
        {
            achievementList = GetHardcodedAchievements();
        }
        else
        {
            achievementList = new Achievementlist();
            achievementList.achievementList = new List<Achievement>();
            try
            {
                // Per entry: Int32 ID, length-prefixed name, length-prefixed description, Int32
                // reward, Int32 image ID. The order must match the writer in
                // GetHardcodedAchievements.
                using (BinaryReader reader = new BinaryReader(new FileStream(filePath + "achievements.ggj", FileMode.Open)))
                {
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        achievementList.achievementList.Add(new Achievement(reader.ReadInt32(), reader.ReadString(), reader.ReadString(), reader.ReadInt32(), reader.ReadInt32()));
                    }
                }
            }
            catch (IOException)
            {
                // Entries read before the failure are discarded, and the hardcoded list is also
                // written back to disk.
                achievementList = GetHardcodedAchievements();
            }
        }

        // One tile per entry, parented to the container that Start hides.
        for (int i = 0; i < achievementList.achievementList.Count; i++)
        {
            GameObject _achievementTileObject = Instantiate(achievementPrefab);
            _achievementTileObject.transform.SetParent(achievementContainer);
            _achievementTileObject.GetComponent<AchievementComponent>().SetAchievement(achievementList.achievementList[i]);
        }

    }

    /// <summary>
    /// Creates a list of achievements (if no .ggj file is found) and saves it.
    /// to add new achievements, simply add them to this function
    /// </summary>
    /// <returns></returns>
    private Achievementlist GetHardcodedAchievements()
    {
        // Every call overwrites achievements.ggj with this list.
        Achievementlist a = new Achievementlist();
        a.achievementList = new List<Achievement>();

        //           ID, Achievement name             description                                              image
        // Fourth argument is the reward; fifth is the image ID used as Resources
        // "Achievements/<n>".
        a.achievementList.Add(new Achievement(0, "Beginner", "Hit 2 keys in a row.", 1, 0));
        a.achievementList.Add(new Achievement(1, "Student", "Hit 8 keys in a row.", 2, 1));
        a.achievementList.Add(new Achievement(2, "Advanced", "Hit 20 keys in a row.", 3, 2));
        a.achievementList.Add(new Achievement(3, "Master", "Hit 50 keys in a row.", 6, 5));

        a.achievementList.Add(new Achievement(4, "Adicted?", "Hit 50 keys accumulative.", 1, 0));
        a.achievementList.Add(new Achievement(5, "Adicted!", "Hit 100 keys accumulative.", 1, 1));
        a.achievementList.Add(new Achievement(6, "Super adicted!?", "Hit 250 keys accumulative.", 2, 4));
        a.achievementList.Add(new Achievement(7, "!Please go to a doctor!", "Hit 500 keys accumulative.", 6, 5));

        a.achievementList.Add(new Achievement(8, "Adrenalin", "Survive for 10 seconds with only one life left.", 1, 0));
        a.achievementList.Add(new Achievement(9, "Agony", "Survive for 20 seconds with only one life left.", 4, 3));
        a.achievementList.Add(new Achievement(10, "Survivor", "Survive for 30 seconds with only one life left.", 5, 4));
        a.achievementList.Add(new Achievement(11, "Immortal", "Survive for 60 seconds with only one life left.", 6, 5));

        using (BinaryWriter writer = new BinaryWriter(File.Create(filePath + "achievements.ggj")))
        {
            writer.Write(a.achievementList.Count);
            foreach (Achievement achievement in a.achievementList)
            {
                writer.Write(achievement.ID);
                writer.Write(achievement.achievementName);
                writer.Write(achievement.achievementDescription);
                writer.Write(achievement.reward);
                writer.Write(achievement.imgID);
            }
        }

        return a;

    }
}
