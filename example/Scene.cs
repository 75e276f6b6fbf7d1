// The start: plays Unity's part. Builds in code what the game's scenes and prefabs would hold,
// with the inspector references set as a designer would, and turns typed lines into clicks and
// calls (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using SYRIMEX.UnityUI;
using Tool.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Instance members of any visibility; Set finds private serialized fields with these, but no
    /// static members.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>The HIGHSCORE_SERVER setting: the base address of the highscore server.</summary>
    public static string Server => Environment.GetEnvironmentVariable("HIGHSCORE_SERVER") ?? "http://localhost:5080/";

    /// <summary>
    /// The last level name printed; Do prints "Level loaded" only when Application.loadedLevelName
    /// differs from it.
    /// </summary>
    static string level;

    /// <summary>Empties the engine, builds the scene and runs its first frame.</summary>
    public static void Build()
    {
        // Marks the old objects destroyed and clears the roots first, so Find cannot return
        // anything left over from an earlier build.
        Engine.Reset();
        // Matches the null level name that Reset leaves, so nothing is printed until a level is
        // actually loaded.
        level = null;
        // While BuildObjects runs, Refresh does nothing, so the fields assigned below are all set
        // before any component's Awake reads them.
        Engine.Load(BuildObjects);
        // Starts every active, enabled behaviour and runs one layout pass before the first typed
        // line.
        Engine.Frame();
    }

    static void BuildObjects()
    {
        var camera = Make("Main Camera").AddComponent<Camera>();
        // The type command reaches the selected object through EventSystem.current.
        Make("EventSystem").AddComponent<EventSystem>();
        var mainCanvas = Make("Main Canvas");
        mainCanvas.AddComponent<Canvas>();
        // UIBase reads this through UIManager.Instance, which UIManager.Awake sets only after the
        // camera and canvas below are assigned.
        var uiManager = Make("UIManager").AddComponent<UIManager>();
        uiManager.UICamera = camera;
        uiManager.UICanvas = mainCanvas;

        // The start menu, with the buttons' state sprites.
        var startMenu = Make("StartMenu").AddComponent<StartMenu>();
        // A child of the StartMenu object; its Canvas is the one the highscores Back button
        // enables again.
        var menu = Make("Menu", startMenu.transform);
        var menuCanvas = menu.AddComponent<Canvas>();
        startMenu.MainCamera = camera.gameObject;
        startMenu.TheStartMenu = menu;
        // These three sprites are shared by the five menu buttons and the ListHandle.
        var normal = new Sprite("normal", new Vector2(160, 40));
        var hovered = new Sprite("hovered", new Vector2(160, 40));
        var pressed = new Sprite("pressed", new Vector2(160, 40));
        void StateSprites(Button button)
        {
            var images = button.gameObject.AddComponent<ButtonImages>();
            images.normal = normal;
            images.hovered = hovered;
            images.pressed = pressed;
        }
        // Each pair is a button name and the StartMenu method its click calls with no arguments;
        // for example, clicking Credits calls startMenu.OpenCredits.
        foreach (var (name, method) in new[] { ("Play", "Play"), ("Credits", "OpenCredits"), ("Achievements", "OpenAchievements"), ("Highscores", "OpenHighscore"), ("Quit", "QuitGame") })
            StateSprites(MakeButton(name, menu.transform, startMenu, method));

        // Prefabs: a highscore row, and the start menu's highscore screen.
        var row = Engine.Prefab("Row");
        // HighScoreManager.ShowHighScores copies this row once per score and fills the two labels
        // through SetHighscorePanel.
        var panel = row.AddComponent<HighscorePanel>();
        panel.userName = Label("Name", row.transform);
        panel.userScore = Label("Score", row.transform);
        var highscores = Engine.Prefab("Highscores");
        // Undoes ShowHighScores, which disables the menu canvas and activates the screen. When the
        // prefab is copied, the first listener is remapped to the copy, while menuCanvas lies
        // outside the prefab and keeps pointing at the scene's canvas.
        MakeButton("HighscoresBack", highscores.transform, highscores, "SetActive", false).onClick.AddPersistentListener(menuCanvas, "set_enabled", true);
        startMenu.HighscorePrefab = highscores;

        // Achievements: the tiles' container, the Back button, the unlock pop-up and the tile prefab.
        var achievements = Make("AchievementManager");
        // This Canvas lets show print the manager as "(canvas off)" and hide its tiles while it is
        // disabled.
        achievements.AddComponent<Canvas>();
        var achievementManager = achievements.AddComponent<AchievementManager>();
        achievementManager.achievementContainer = Make("AchievementList", achievements.transform).transform;
        achievementManager.backBtn = MakeButton("AchievementsBack", achievements.transform, achievementManager, "HideAchievements").gameObject;
        achievementManager.unlockedPanel = Make("Unlocked", achievements.transform);
        achievementManager.unlockedName = Label("UnlockedName", achievementManager.unlockedPanel.transform);
        achievementManager.unlockedDescription = Label("UnlockedDescription", achievementManager.unlockedPanel.transform);
        achievementManager.unlockedImage = Make("UnlockedIcon", achievementManager.unlockedPanel.transform).AddComponent<Image>();
        // It is deactivated while loading, so Load's pass sends no Awake to anything under it
        // until something activates it.
        achievementManager.unlockedPanel.SetActive(false);
        // The achievement tile is a prefab outside the scene. Its components get no messages until
        // a copy is made.
        var tile = Engine.Prefab("Tile");
        var tileComponent = tile.AddComponent<AchievementComponent>();
        tileComponent.achName = Label("Name", tile.transform);
        tileComponent.achDesc = Label("Description", tile.transform);
        tileComponent.rewardImage = Make("Points", tile.transform).AddComponent<Image>();
        tileComponent.image = Make("Icon", tile.transform).AddComponent<Image>();
        achievementManager.achievementPrefab = tile;
        // Its Awake sets the static GameValues.gameValues.
        Make("GameValues").AddComponent<GameValues>();

        // Its Awake calls DontDestroyOnLoad and sets the static highScoreManager, which
        // EnterHighscore uploads through.
        Make("HighScoreManager").AddComponent<HighScoreManager>().highscorePrefab = row;

        // The end-of-game highscores, with the field that enters a new one.
        var endHighscoreManager = Make("EndHighscoreManager").AddComponent<EndHighscoreManager>();
        var endCanvas = Make("EndCanvas", endHighscoreManager.transform);
        endHighscoreManager.endhighscoreCanvas = endCanvas.AddComponent<Canvas>();
        endHighscoreManager.container = Make("Scores", endCanvas.transform);
        endHighscoreManager.highscorePrefab = row;
        endHighscoreManager.GetScoresApiAddress = Server + "scores";
        endHighscoreManager.UpdateScoreApiAddress = Server + "update";
        // RegisterScore multiplies this by 1000, giving a 5000 ms request timeout.
        endHighscoreManager.TimeoutSeconds = 5;
        var enterHighscore = Make("Enter", endCanvas.transform).AddComponent<EnterHighscore>();
        enterHighscore.inputField = Make("NameField", enterHighscore.transform);
        // The type command writes into the first Text under the selected object, so text typed
        // while NameField is selected lands here.
        var input = Label("Input", enterHighscore.inputField.transform);
        enterHighscore.enteredUserName = Label("EnteredName", enterHighscore.transform);
        enterHighscore.scoreText = Label("EnterScore", enterHighscore.transform);
        // Submit passes the Input label itself, so SetEnteredNameAndUpload sees whatever was typed
        // last.
        MakeButton("Submit", enterHighscore.transform, enterHighscore, "SetEnteredNameAndUpload", input);

        // Music and sounds: three theme layers and a source for each effect list.
        var audio = Make("GameAudioManager").AddComponent<GameAudioManager>();
        // Adds one AudioSource child under the audio manager. The source gets a clip of that many
        // seconds only when length is above zero, and it is wrapped in a one-element list.
        List<AudioSource> Sources(string name, float length)
        {
            var source = Make(name, audio.transform).AddComponent<AudioSource>();
            source.clip = length > 0 ? new AudioClip(name, length) : null;
            return new List<AudioSource> { source };
        }
        // The theme sources get no clip of their own. The three layers are in the same order as
        // the Part1 to Part3 clips below, which are 3, 4 and 5 seconds long.
        audio.mainThemeAudioSources = Sources("Theme1", 0).Concat(Sources("Theme2", 0)).Concat(Sources("Theme3", 0)).ToList();
        audio.mainThemeParts = new List<AudioClip> { new AudioClip("Part1", 3), new AudioClip("Part2", 4), new AudioClip("Part3", 5) };
        audio.successAudioSources = Sources("Success", 1);
        audio.missAudioSources = Sources("Miss", 1);
        audio.throwAudioSources = Sources("Throw", 1);
        audio.scoreUp = Sources("ScoreUp", 1);
        audio.eatingAudioSources = Sources("Eating", 1);
        audio.messageAudioSources = Sources("Message", 1);
        audio.angryAudioSources = Sources("Angry", 1);
        audio.clickAudioSources = Sources("Click", 1);

        // Show prints the Animator's parameters on this object's line.
        var bubble = Make("Bubble", mainCanvas.transform, -300, 200);
        bubble.AddComponent<Animator>();
        Make("Tilt", bubble.transform);
        bubble.AddComponent<BubbleScript>();

        // Hidden until the player's code shows it, so its inspector toggles can be set first.
        var effects = Make("Effects", mainCanvas.transform, -300, 0, 50, 50);
        effects.AddComponent<Image>();
        effects.AddComponent<all_GameObjectUtils>();
        effects.SetActive(false);

        var box = Make("MessageBox", mainCanvas.transform, 0, -300);
        var messageBox = box.AddComponent<UIBaseMessageBox>();
        // The row sits 40 below the box's centre. It is laid out horizontally, with each button
        // 100 wide.
        var buttonRow = Make("Buttons", box.transform, 0, -40, 0, 40);
        var buttonLayout = buttonRow.AddComponent<UILayoutGroupFixedElementSize>();
        buttonLayout.IsVertical = false;
        Set(buttonLayout, "itemWidth", 100f);
        // Set is used because these message box members are reached only by reflection, as
        // serialized fields are.
        Set(messageBox, "contentText", Label("Text", box.transform));
        Set(messageBox, "buttons", new[] { MakeButton("Button1", buttonRow.transform, 100), MakeButton("Button2", buttonRow.transform, 100) });
        Set(messageBox, "layoutGroup", buttonLayout);
        box.SetActive(false);

        var target = Make("Target");
        // This is a world position on a root object. The sticker's AttachedObject and Offset of
        // (0, 40) refer to it.
        target.transform.position = new Vector3(300, 200, 0);
        var sticker = Make("Sticker", mainCanvas.transform).AddComponent<UIBaseStickerOnMainCanvas>();
        sticker.gameObject.AddComponent<Text>().text = "Sticker";
        sticker.AttachedObject = target;
        sticker.Offset = new Vector2(0, 40);

        // Drag and drop: a movable image, a drop target, and a list whose items hand their
        // pointer events on to ListHandle.
        var itemSprite = new Sprite("item", new Vector2(40, 40));
        var movable = Make("Movable", mainCanvas.transform, 100, -100, 40, 40).AddComponent<UIImageMovable>();
        movable.GetComponent<Image>().sprite = itemSprite;
        // The image is its own object to deactivate.
        Set(movable, "mainObjectForDeactivation", movable.gameObject);
        Make("DropTarget", mainCanvas.transform, 400, -100, 80, 80).AddComponent<Image>();
        // The handle has no click listener; the list items pass their pointer events to it.
        var handle = MakeButton("ListHandle", mainCanvas.transform, 40);
        StateSprites(handle);
        // Set after Make, so this is a world position rather than an anchored one.
        handle.transform.position = new Vector3(-100, 200, 0);
        // The list's children are laid out by Frame's layout pass, using a 40 item height, 10
        // spacing and 5 padding at the top and the bottom.
        var list = Make("List", mainCanvas.transform, 100, 200, 200, 0).AddComponent<UILayoutGroupFixedElementSize>();
        Set(list, "itemHeight", 40f);
        list.spacing = 10;
        list.padding.top = list.padding.bottom = 5;
        // Logs each change in the list's child count, so dragging an item out or in shows in the
        // output.
        list.onChildCountChanged.AddListener(() => Debug.Log("List: child count changed"));
        for (int i = 1; i <= 3; i++)
        {
            // Each item is 200 by 40, the same size as the list's item height and width.
            var item = Make("Item" + i, list.transform, 0, 0, 200, 40).AddComponent<UIImageMovableLayoutFixedItem>();
            item.GetComponent<Image>().sprite = itemSprite;
            Set(item, "passPointerEvent", handle.gameObject);
            Set(item, "mainObjectForDeactivation", item.gameObject);
        }
    }

    /// <summary>
    /// The transform is cast to RectTransform, as Show also does. Zero defaults mean a zero size,
    /// which Show leaves out.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        var go = new GameObject(name);
        // worldPositionStays is false, so x and y below stay local to the parent.
        if (parent != null)
            go.transform.SetParent(parent, false);
        var rect = (RectTransform)go.transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return go;
    }

    static Text Label(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    /// <summary>A button wired in the inspector to target's method with these arguments.</summary>
    static Button MakeButton(string name, Transform parent, UnityEngine.Object target, string method, params object[] args)
    {
        // The listener is stored as persistent inspector wiring. Engine.Clone copies it with its
        // targets remapped into the copy.
        var button = MakeButton(name, parent, 0);
        button.onClick.AddPersistentListener(target, method, args);
        return button;
    }

    /// <summary>A square button with a Label child.</summary>
    static Button MakeButton(string name, Transform parent, float size)
    {
        // Size 0, as the listener overload passes, gives a zero-sized button.
        var go = Make(name, parent, 0, 0, size, size);
        go.AddComponent<Image>();
        Label("Label", go.transform).text = name;
        return go.AddComponent<Button>();
    }

    /// <summary>Sets a field or property of target, private ones included, as the inspector does.</summary>
    static bool Set(object target, string member, object value) => Set(target, member, _ => value);

    /// <summary>
    /// The value factory receives the member's type, so Parse can convert text to it. Fields are
    /// tried before properties, and read-only properties are skipped. False means neither was
    /// found, which lets the set command move on to the next component.
    /// </summary>
    static bool Set(object target, string member, Func<Type, object> value)
    {
        var type = target.GetType();
        if (type.GetField(member, Members) is FieldInfo field)
            field.SetValue(target, value(field.FieldType));
        else if (type.GetProperty(member, Members) is PropertyInfo property && property.CanWrite)
            property.SetValue(target, value(property.PropertyType));
        else
            return false;
        return true;
    }

    /// <summary>The scene's object of that name, active or not.</summary>
    public static GameObject Find(string name) =>
        Engine.Scene().FirstOrDefault(g => g.name == name.Trim('"')) ?? throw new ArgumentException("no object named " + name);

    /// <summary>Does what one typed line says, then runs a frame.</summary>
    public static void Do(string line)
    {
        // A token is either a quoted run, with its quotes kept, or a run of non-space characters.
        // For example, set "Main Camera" x 1 gives set, "Main Camera", x and 1. Find and Parse
        // strip the quotes later.
        var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value).ToArray();
        // A blank line returns before the frame, so no game time passes.
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "click":
                Pointer("down", words[1]);
                Pointer("up", words[1]);
                var button = Find(words[1]).GetComponent<Button>();
                // onClick runs only here, and only for an active, enabled, interactable button,
                // after the down and up events have been sent.
                if (button.isActiveAndEnabled && button.interactable)
                    button.onClick.Invoke();
                break;
            case "pointer":
                Pointer(words[1], words[2]);
                break;
            case "drag":
                // The arguments are the object's name, the target x and y, and an optional hold in
                // milliseconds; for example, drag Item1 400 -100 300.
                Drag(Find(words[1]), new Vector2(Number(words[2]), Number(words[3])), words.Length > 4 ? (int)Number(words[4]) : 0);
                break;
            case "type":
                // Everything after the first five characters is kept as typed, spaces and quotes
                // included; for example, type hello world gives "hello world".
                EventSystem.current.currentSelectedGameObject.GetComponentInChildren<Text>().text = line.Substring(5);
                break;
            case "call":
                Call(Find(words[1]), words[2], words.Skip(3).ToArray());
                break;
            case "set":
                // Each component of the object is tried in order, and the first one with a member
                // of that name takes the value, parsed to that member's type. Unlike call, the
                // GameObject itself is not tried.
                if (!Find(words[1]).GetComponents<Component>().Any(c => Set(c, words[2], type => Parse(words[3], type))))
                    throw new ArgumentException("no member " + words[2] + " on " + words[1]);
                break;
            case "wait":
                // Run advances Math.Round(seconds / deltaTime) frames, and the frame below adds
                // one more.
                Engine.Run(Number(words[1]));
                break;
            case "show":
                // Without a name, every root is printed. Prefabs are not roots, so they are not
                // printed, while their copies are.
                foreach (var root in words.Length > 1 ? new[] { Find(words[1]).transform } : Engine.roots.ToArray())
                    Show(root.gameObject, 0);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        // After Quit, no further frame runs; only the messages below are printed.
        if (!Engine.quit)
            Engine.Frame();
        if (Application.loadedLevelName != level)
            Console.WriteLine("Level loaded: " + (level = Application.loadedLevelName));
        if (Engine.quit)
            Console.WriteLine("Quit");
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same in every locale. Bad text throws
    /// FormatException.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Pointer(string kind, string name)
    {
        var go = Find(name);
        // The pointer lands at the object's world position.
        var data = new PointerEventData { position = go.transform.position, pressEventCamera = Camera.main };
        // The switch only picks the handler to run; its result is discarded.
        _ = kind switch
        {
            "enter" => ExecuteEvents.Execute(go, data, ExecuteEvents.pointerEnterHandler),
            "exit" => ExecuteEvents.Execute(go, data, ExecuteEvents.pointerExitHandler),
            "down" => ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler),
            "up" => ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler),
            _ => throw new ArgumentException("pointer takes enter, exit, down or up"),
        };
    }

    /// <summary>Press on go, hold for holdMs of real time, move to the point and let go there.
    /// As the EventSystem does, the drag events after the first go to pointerDrag.</summary>
    static void Drag(GameObject go, Vector2 to, int holdMs)
    {
        // Presetting pointerDrag sends the drag events to go, unless a pointer down handler
        // replaces it; for example, a list item could pass the drag to ListHandle.
        var data = new PointerEventData { position = go.transform.position, pressEventCamera = Camera.main, pointerDrag = go };
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
        // This blocks for real time only. No frame runs, so Time.time does not advance during the
        // hold.
        Thread.Sleep(holdMs);
        ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
        // Moved before the drag event, so drag, up and end drag all see the drop point.
        data.position = to;
        ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
        // Up goes to the pressed object, while end drag goes to whatever pointerDrag now holds.
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
    }

    /// <summary>Calls a public method of the object or of one of its components.</summary>
    static void Call(GameObject go, string name, string[] args)
    {
        // The GameObject is tried first, then its components in order, and the first type with a
        // matching public method wins. For example, call Effects SetActive true reaches
        // GameObject.SetActive.
        foreach (var target in new object[] { go }.Concat(go.GetComponents<Component>()))
        {
            // A method matches when it takes at least as many parameters as there are words and
            // every extra parameter has a default.
            var method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == name
                && m.GetParameters().Length >= args.Length && m.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue));
            if (method == null)
                continue;
            var parameters = method.GetParameters();
            // Parameters with no word take their default values. A non-void result is printed.
            var result = method.Invoke(target, parameters.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray());
            if (method.ReturnType != typeof(void))
                Console.WriteLine(result);
            return;
        }
        throw new ArgumentException("no method " + name + " with " + args.Length + " arguments on " + go.name);
    }

    /// <summary>Text in double quotes, numbers, true/false, an enum's name, x,y,z, an object by
    /// name, several by names joined with commas; - or a delegate gives null.</summary>
    static object Parse(string text, Type type)
    {
        // A dash gives null for any type, and delegate parameters always get null.
        if (text == "-" || typeof(Delegate).IsAssignableFrom(type))
            return null;
        // "\"two words\"" becomes two words.
        if (type == typeof(string))
            return text.Trim('"');
        if (type == typeof(GameObject))
            return Find(text);
        // Names are split on commas, so a name that contains a comma cannot be given here.
        if (type == typeof(GameObject[]))
            return text.Split(',').Select(Find).ToArray();
        // The object is found by name, then its component of the requested type is returned.
        if (typeof(Component).IsAssignableFrom(type))
            return Find(text).GetComponent(type);
        // Enum.Parse matches the name exactly, for example Left for RotationDirection.
        if (type.IsEnum)
            return Enum.Parse(type, text);
        if (type == typeof(Vector3))
        {
            // "1,2,3" gives (1, 2, 3). Fewer than three numbers throws.
            var xyz = text.Split(',').Select(Number).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        // Everything else goes through Convert, so "true" gives a bool, "10" an int and "2.5" a
        // float.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Prints the active objects as the screen would show them; a disabled canvas hides
    /// what is under it.</summary>
    static void Show(GameObject go, int depth)
    {
        // An inactive object is skipped together with all its children.
        if (!go.activeInHierarchy)
            return;
        var rect = (RectTransform)go.transform;
        // Each depth level indents the line by two spaces.
        var line = new StringBuilder(new string(' ', depth * 2) + go.name + " at " + rect.anchoredPosition);
        // Size, rotation and scale are printed only when they differ from their defaults.
        if (!rect.sizeDelta.Equals(Vector2.zero))
            line.Append(" size " + rect.sizeDelta);
        if (!rect.rotation.Equals(Quaternion.identity))
            line.Append(" rotation " + rect.rotation.eulerAngles);
        if (!rect.localScale.Equals(Vector3.one))
            line.Append(" scale " + rect.localScale);
        foreach (var component in go.GetComponents<Component>())
        {
            if (component is Text text)
                line.Append(" \"" + text.text + "\"");
            if (component is Image image)
                line.Append(" sprite " + (image.sprite == null ? "none" : image.sprite.name));
            // Colour and alpha are printed only when they are not plain white at full alpha.
            if (component is Graphic graphic && (!graphic.color.Equals(Color.white) || graphic.alpha != 1))
                line.Append(" colour " + graphic.color + " alpha " + graphic.alpha.ToString("0.##", CultureInfo.InvariantCulture));
            if (component is Animator animator)
                line.Append(" animator " + string.Join(" ", animator.parameters.Select(p => p.Key + "=" + p.Value)));
            if (component is AudioSource source && source.isPlaying)
                line.Append(" playing " + source.clip.name);
            // Components after the canvas are not printed, and neither are any children.
            if (component is Canvas canvas && !canvas.enabled)
            {
                Console.WriteLine(line + " (canvas off)");
                return;
            }
        }
        Console.WriteLine(line);
        // Children are printed in sibling order, one level deeper.
        for (int i = 0; i < go.transform.childCount; i++)
            Show(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
