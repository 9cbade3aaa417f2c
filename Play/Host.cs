/*
 * Builds a playable session driven by typed commands. Start resets the engine and registers the
 * player template and six hat textures as resources. It then maps build index 0 to the Menu
 * builder and 1 to 15 to the Level builder, loads the menu and runs one step. Do turns each line
 * into a button click, tap, key press, contact start or end, wait or printout, then advances the
 * engine one step, or as many steps as the wait needs. Menu and Level create the scene objects and
 * fill the scripts' fields before Load enables them.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the player: registers the assets and scenes with the engine
/// stand-in, builds them as the scenes would wire them and turns typed lines into input.
/// </summary>
public static class Host
{
    public static void Start()
    {
        // Reset empties the object list, scenes, resources and extra layers and forgets the prefs
        // file, so it has to run before anything is created: every new GameObject adds itself to
        // Engine.objects.
        Engine.Reset();
        // Only the first layer survives the reset, and Prop looks ground up by name when Level
        // builds, so it is added here before any scene exists.
        LayerMask.layers.Add("ground");
        GameObject player = new GameObject("player1") { tag = "Player" };
        // The template is inactive and Instantiate copies that flag, so a copy's scripts do not
        // wake until something calls SetActive(true) on it.
        player.SetActive(false);
        player.AddComponent<SpriteRenderer>();
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        // Physics skips a body that is not simulated, so neither the template nor a fresh copy
        // falls or moves until a script turns this on.
        body.simulated = false;
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<AudioSource>();
        // Instantiate repoints MonoBehaviour fields that refer into the original, so a copy's
        // bottleJump gets the copy's own body, not this one.
        player.AddComponent<bottleJump>().bottlebody = body;
        // Registering takes the template out of Engine.objects, so Find, FindWithTag, click and
        // Look see only its copies.
        Resources.Add("Prefabs/player1", player);
        // Paths run UI/PlayerNum/1 to 6 and each texture is named by its number, so Look prints
        // sprite=3 for a sprite made from the third.
        for (int i = 1; i <= 6; i++)
        {
            // Missing art: blank placeholders for the six hats.
            Resources.Add("UI/PlayerNum/" + i, new Texture2D(64, 64) { name = i.ToString() });
        }
        // Each entry pairs the name GetActiveScene reports with the builder that Load runs after
        // destroying the previous scene's objects; Load throws on an index that has no entry.
        Engine.scenes[0] = ("menu", Menu);
        for (int i = 1; i <= 15; i++)
        {
            // All fifteen levels share one builder and differ only in name: i = 7 gives "07_game".
            Engine.scenes[i] = (i.ToString("00") + "_game", Level);
        }
        // Load builds the menu and wakes its active roots with Awake and OnEnable; this first Step
        // then runs their Start, FixedUpdate and Update, so the menu is live before the first
        // typed line.
        Engine.Load(0);
        Engine.Step();
    }

    /// <summary>Runs one typed line, then one step (or, for wait, as many as that time takes).</summary>
    public static void Do(string line)
    {
        // Runs of spaces give no empty words. A blank line has no first word, and switching on
        // that null falls to the default message, which is still followed by a step.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // arg is null when the line holds only the command.
        string arg = words.ElementAtOrDefault(1);
        switch (words.FirstOrDefault())
        {
            case "click":
                // Takes the first active object of that name, in creation order, that has a
                // Button, so a button inside an inactive panel or under the inactive GameCtrl
                // cannot be clicked until it is shown.
                Button button = Engine.objects.Where(g => g.name == arg && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
                if (button == null)
                {
                    Console.WriteLine("no active button " + arg);
                    break;
                }
                // Listeners run before this command's step, so a SceneManager.LoadScene they call
                // is carried out at the end of that same step.
                button.onClick.Invoke();
                break;
            case "tap":
                // tap holds for exactly one step: Input.GetMouseButtonDown(0) sees it during the
                // step below, and the end of that step clears it; key works the same way.
                Engine.tap = true;
                break;
            case "key":
                // Enum.TryParse takes a name or any number, so "key Escape" and "key 27" both work
                // and a number with no defined name still parses; a missing word fails.
                if (!Enum.TryParse(arg, out KeyCode key))
                {
                    Console.WriteLine("no key " + arg);
                    break;
                }
                Engine.key = key;
                break;
            case "touch":
            case "part":
                GameObject a = GameObject.Find(arg ?? "");
                // With no third word the other side is the first active object tagged Player, so
                // "touch End" has the player touch End, while "touch a b" names both sides.
                GameObject other = words.Length > 2 ? GameObject.Find(words[2]) : GameObject.FindWithTag("Player");
                // Touch and Physics read isTrigger from each side's Collider2D, so both sides need
                // one. An unknown name makes ?. give null, and the command ends here without a
                // contact.
                if (a?.GetComponent<Collider2D>() == null || other?.GetComponent<Collider2D>() == null)
                {
                    Console.WriteLine("no such pair of objects with colliders: " + line);
                    break;
                }
                if (words[0] == "touch")
                {
                    // Touch only records the contact: the Enter message goes out in this command's
                    // step, and Stay goes out in each later step until part.
                    Engine.Touch(a, other);
                }
                else
                {
                    // Part ends the contact whichever order the pair is named in; the next Physics
                    // sends Exit and drops it, and parting a pair that never touched does nothing.
                    Engine.Part(a, other);
                }
                break;
            case "wait":
                // The invariant culture makes "0.5" mean half a second whatever the machine's
                // locale.
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Console.WriteLine("wait takes seconds: " + line);
                    break;
                }
                // Runs seconds / 0.02 steps, rounded: "wait 1" runs 50 and "wait 0.1" runs 5,
                // while zero or a negative time runs none.
                for (int i = 0; i < Math.Round(seconds / Engine.step); i++)
                {
                    Engine.Step();
                }
                // Returning skips the step below, so "wait 0.1" runs five steps, not six.
                return;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("no such command: " + line);
                break;
        }
        // Every other command, including a failed or unknown one, advances time by exactly one
        // 0.02-second step.
        Engine.Step();
    }

    /// <summary>
    /// Lists active objects in creation order. Each line shows the path, x and y and the z angle,
    /// then the Text's text, the sprite's texture name and the AudioSource state, each only where
    /// that component exists.
    /// </summary>
    static void Look()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("scene " + scene.name + " (" + scene.buildIndex + ")");
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            Vector3 pos = g.transform.position;
            string line = "  " + PathOf(g.transform) + " (" + Number(pos.x) + ", " + Number(pos.y) + ") z=" + Number(g.transform.eulerAngles.z);
            Text text = g.GetComponent<Text>();
            if (text != null)
            {
                line += " text=\"" + text.text + "\"";
            }
            Sprite sprite = g.GetComponent<SpriteRenderer>()?.sprite;
            if (sprite != null)
            {
                line += " sprite=" + sprite.texture.name;
            }
            AudioSource audio = g.GetComponent<AudioSource>();
            if (audio != null)
            {
                // playing follows only Play and Stop calls; muted is added to either.
                line += (audio.isPlaying ? " playing" : " silent") + (audio.mute ? " muted" : "");
            }
            Console.WriteLine(line);
        }
    }

    /// <summary>The object's name after those of its parents, such as "menu/levelPanel/1".</summary>
    public static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static string Number(float f)
    {
        // At most two decimals, with trailing zeros dropped and a dot in any locale: 2 prints "2",
        // 2.5 prints "2.5" and 0.333 prints "0.33".
        return f.ToString("0.##", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Creating and parenting wake no script. A scene's scripts wake when Load enables its active
    /// roots, and an object made inactive here sleeps, children included, until SetActive(true).
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Returns the component rather than the object, so it can go straight into a script field; a
    /// null parent makes a root.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>Scene 0: the game controller that GameCtrlSetOne wakes, and the menu.</summary>
    static void Menu()
    {
        // Camera.main returns the first active object with a Camera, so each scene makes its own.
        Make("Main Camera").AddComponent<Camera>();
        // Built inactive, so GameCtrl's scripts and every panel under it stay asleep at Load; the
        // only handle given out is GameCtrlSetOne's gameCtrl field.
        GameObject ctrlObj = Make("GameCtrl", null, false);
        Add<GameCtrlSetOne>("GameCtrlSetOne", null).gameCtrl = ctrlObj;
        GameCtrl ctrl = ctrlObj.AddComponent<GameCtrl>();
        ctrlObj.AddComponent<ShowAdType>();
        Transform c = ctrlObj.transform;
        ctrl.victoryObj = Make("victoryPanel", c, false);
        ctrl.victoryObj.AddComponent<AudioSource>();
        VictoryMusic victoryMusic = ctrl.victoryObj.AddComponent<VictoryMusic>();
        victoryMusic.victoryObjUI = ctrl.victoryObj;
        victoryMusic.music = new[] { new AudioClip { name = "victory" } };
        ctrl.nextButton = Add<Button>("next", ctrl.victoryObj.transform);
        ctrl.returnButton = Add<Button>("return", ctrl.victoryObj.transform);
        Button media = Add<Button>("media", c);
        // The media button is active itself but sits under the inactive GameCtrl, so click cannot
        // reach it until GameCtrl is active.
        media.onClick.AddListener(ctrl.mediaButtonClick);
        ctrlObj.AddComponent<ShowGGoBJ>().mediaObj = media.gameObject;
        ctrl.overObj = Make("overPanel", c, false);
        ctrl.homeBtn = Add<Button>("home", ctrl.overObj.transform);
        ctrl.againBtn = Add<Button>("again", ctrl.overObj.transform);
        ctrl.backLevelButton = Add<Button>("levels", ctrl.overObj.transform);
        ctrl.tipsObj = Make("tipsPanel", c, false);
        ctrl.tipsButton = Add<Button>("tips", ctrl.tipsObj.transform);
        ctrl.loadingPanel = Make("loadingPanel", c, false);
        ctrl.playerPic = new Button[6];
        ctrl.lockImage = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // num copies i because a for loop shares one i across iterations, and without the copy
            // every listener would pass 6. Clicking "hat3" calls setPlayerPic(2).
            int num = i;
            ctrl.playerPic[i] = Add<Button>("hat" + (i + 1), c);
            ctrl.playerPic[i].onClick.AddListener(() => ctrl.setPlayerPic(num));
            // Each hat button also serves as its lock image, with a child named lock.
            ctrl.lockImage[i] = ctrl.playerPic[i].gameObject;
            Make("lock", ctrl.lockImage[i].transform);
        }
        ctrl.textTiShi = Add<Text>("tip", c);
        ctrl.DiamondText = Add<Text>("diamonds", c);

        // The menu root is active, with both startPanel and levelPanel shown; only settingsPanel
        // starts hidden.
        UIcontrol ui = Add<UIcontrol>("menu", null);
        ui.gameObject.AddComponent<AudioSource>();
        ui.music = new AudioClip { name = "bgm" };
        Transform m = ui.transform;
        ui.playUI = Make("startPanel", m);
        ui.levelUI = Make("levelPanel", m);
        ui.uiObj = new[] { ui.playUI, ui.levelUI };
        ui.mainBtn = new[] { Add<Button>("start", ui.playUI.transform), Add<Button>("back", ui.levelUI.transform) };
        ui.settingButton = Add<Button>("settings", ui.playUI.transform);
        ui.livesBtn = new Button[15];
        for (int i = 0; i < 15; i++)
        {
            // Level buttons are named 1 to 15, so "click 3" presses the one at index 2; each has
            // an Image child.
            ui.livesBtn[i] = Add<Button>((i + 1).ToString(), ui.levelUI.transform);
            Make("Image", ui.livesBtn[i].transform);
        }
        ui.settingObj = Make("settingsPanel", m, false);
        Transform s = ui.settingObj.transform;
        ui.musicButton = Add<Button>("music", s);
        // Three children share the name not, so once settingsPanel is shown, Find by that name
        // reaches the first one, under music.
        ui.notMusicObj = Make("not", ui.musicButton.transform);
        ui.soundButton = Add<Button>("sound", s);
        ui.notSoundObj = Make("not", ui.soundButton.transform);
        ui.shockButton = Add<Button>("vibration", s);
        ui.notShockObj = Make("not", ui.shockButton.transform);
        ui.closeSettingButton = Add<Button>("close", s);
        ui.playerSource = Add<AudioSource>("playerSource", m);
        ui.buttonSource = Add<AudioSource>("buttonSource", m);
        ui.victorySource = Add<AudioSource>("victorySource", m);
        // This is a second object named diamonds. While GameCtrl is inactive, Find returns this
        // one, because the first is hidden.
        ui.DiamondText = Add<Text>("diamonds", m);
        Add<LogoAnim>("logo", null);
    }

    /// <summary>
    /// Makes a root or child with a BoxCollider2D at (x, y, 0). ground puts it on the layer
    /// registered in Start, otherwise layer 0, and trigger decides whether Touch on it makes a
    /// trigger or a collision contact.
    /// </summary>
    static GameObject Prop(string name, float x, float y, string tag = "Untagged", bool ground = false, bool trigger = false, Transform parent = null)
    {
        GameObject g = Make(name, parent);
        g.tag = tag;
        g.layer = ground ? LayerMask.NameToLayer("ground") : 0;
        g.transform.position = new Vector3(x, y, 0f);
        g.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return g;
    }

    static Rigidbody2D Body(GameObject g)
    {
        Rigidbody2D body = g.AddComponent<Rigidbody2D>();
        // With zero gravity scale Physics adds no fall, but while the body is simulated Physics
        // still moves it by its velocity and turns it by angularVelocity.
        body.gravityScale = 0f;
        return body;
    }

    /// <summary>Scenes 1 to 15: the ground, the End and the ground trigger, and every level prop.</summary>
    static void Level()
    {
        // Load has destroyed every object that is not kept, and the template is not listed, so
        // this finds an active kept player or null; kite, five and seven then hold that value.
        GameObject player = GameObject.FindWithTag("Player");
        Make("Main Camera").AddComponent<Camera>();
        // All fifteen levels run this same body, so every level has the same props at the same
        // places.
        Prop("ground", 0f, -1f, ground: true);
        // End is a trigger at x = 45, beyond every other prop.
        Prop("End", 45f, 0f, "End", trigger: true).AddComponent<EndFly>();
        Prop("groundTrigger", 0f, -5f, "groundTrigger", trigger: true);
        Prop("boardMove", 2f, 0f, ground: true).AddComponent<BoardMove>();
        Prop("boardMoveSecond", 4f, 1f, ground: true).AddComponent<BoardMoveSecond>();
        GameObject fly = Prop("fly", 6f, 2f, "fly", ground: true);
        fly.AddComponent<PlaneMove>();
        Prop("bookcase", 8f, 0f).AddComponent<BookCaseControl>().plane = fly;
        Prop("desk", 10f, 0f, "desk", ground: true);
        Prop("bottle", 12f, 0f).AddComponent<BottleControl>();
        GameObject car = Prop("car", 14f, 0f, ground: true);
        car.AddComponent<CarMove>();
        car.AddComponent<CarSetParent>();
        GameObject car2 = Prop("carLevel2", 16f, 0f, ground: true);
        car2.AddComponent<carLevel2>();
        // carTrigger is a child of carLevel2, so it is enabled, deactivated and destroyed along
        // with it.
        Prop("carTrigger", 16f, 0.5f, "carTrigger", trigger: true, parent: car2.transform);
        // Body returns the Rigidbody2D, so .gameObject leads back to the clock to add its script.
        Body(Prop("clock", 18f, 3f)).gameObject.AddComponent<ColockRotate>();
        GameObject wood = Prop("wood", 20f, 3f);
        // Body runs inside the assignment, so rig is wood's own body.
        wood.AddComponent<WoodRotate>().rig = Body(wood);
        Prop("endFly", 22f, 0f, "endFly", ground: true);
        Prop("frameDown", 24f, 1f, ground: true).AddComponent<FrameDown>();
        GameObject frame = Prop("frame", 26f, 1f);
        Prop("frameMove", 26f, 1f, "frameMove", trigger: true, parent: frame.transform).AddComponent<FrameMove>();
        // The angle is set after AddComponent but before Load enables the scene, so the script's
        // Awake and Start already see 359 degrees.
        Prop("hat", 28f, 3f).AddComponent<HatControl>().transform.eulerAngles = new Vector3(0f, 0f, 359f);
        KiteRemove kite = Prop("kite", 30f, 2f, ground: true).AddComponent<KiteRemove>();
        kite.player = player;
        // car points at the kite itself; five.car and seven.car below do the same for their own
        // objects.
        kite.car = kite.gameObject;
        GameObject lamp = Prop("lamp", 32f, 4f, "lamp");
        lamp.AddComponent<LampRotate>().transform.eulerAngles = new Vector3(0f, 0f, 359f);
        Prop("lampCollider", 32f, 2f, "lampCollider", ground: true, parent: lamp.transform);
        PhotoFrame photo = Prop("photoFrame", 34f, 1f, ground: true).AddComponent<PhotoFrame>();
        photo.hin = photo.gameObject.AddComponent<HingeJoint2D>();
        // The motor flag and box, the collider that Prop added, are both in place before
        // PhotoFrame wakes.
        photo.hin.useMotor = true;
        photo.box = photo.GetComponent<BoxCollider2D>();
        GameObject plane = Prop("secondPlane", 36f, 2f, "secondPlane", ground: true);
        plane.AddComponent<Plane>();
        // planeTrigger shares the secondPlane tag, but its parent was created first, so
        // FindWithTag("secondPlane") returns the parent.
        Prop("planeTrigger", 36f, 2.5f, "secondPlane", trigger: true, parent: plane.transform).AddComponent<PlaneTrigger>();
        level5xcq five = Prop("level5xcq", 17f, 0f, ground: true).AddComponent<level5xcq>();
        five.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        five.car = five.gameObject;
        five.player = player;
        level7xcq seven = Prop("level7xcq", 19f, 0f, ground: true).AddComponent<level7xcq>();
        seven.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        seven.car = seven.gameObject;
        seven.player = player;
        Prop("level9CC", 38f, 1f).AddComponent<level9CC>();
    }
}
