/*
 * Builds the objects that a named scene's scripts expect and fills their serialized fields by
 * reflection through Engine.Set. Build takes a scene name like Engine.SceneLoaded, which the frame
 * loop invokes after removing every root not kept. Each builder therefore starts from a scene that
 * holds only kept objects. Children are named after the fields they fill, so GameObject.Find and
 * the example's lookups reach them by those names. Trap and bomb objects are made prefabs outside
 * the scene, so only their Instantiate copies take part in frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's scene loading: builds each scene's objects, with the names and fields that its
/// scripts look up, when SceneManager loads it. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        // A name not listed builds nothing and leaves an empty scene. Both victory scenes share
        // one layout.
        switch (scene)
        {
            case "menu": Menu(); break;
            case "solo_add_runner": SoloSetup(); break;
            case "add_runner": MatchSetup(); break;
            case "solo_pregame": SoloPregame(); break;
            case "pregame": Pregame(); break;
            case "market": Market(); break;
            case "the_tunnel": Tunnel(false); break;
            case "TunnelVR": Tunnel(true); break;
            case "post_complete": Results("return"); break;
            case "post_fail": Results("returnFail"); break;
            case "victory":
            case "solo_victory": End(); break;
        }
    }

    /// <summary>
    /// A new GameObject starts as a scene root, and SetParent moves it from the roots list into the
    /// parent's children. The tag defaults to Untagged; the builders below pass lethal, goal and
    /// exit tags.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>Children of the screen, each named after the field it fills.</summary>
    static void Fill<T>(Component screen, params string[] fields) where T : Component
    {
        // Engine.Set throws MissingFieldException when neither the screen's class nor its bases
        // declare that field, so each string must match a field name exactly.
        foreach (string f in fields) Engine.Set(screen, f, Add<T>(f, screen.transform));
    }

    static void Panels(Component screen, params string[] fields)
    {
        // Like Fill, but the field receives the bare GameObject rather than a component on it.
        foreach (string f in fields) Engine.Set(screen, f, Obj(f, screen.transform));
    }

    /// <summary>A button object with its label.</summary>
    static GameObject Button(string name, Transform parent)
    {
        GameObject b = Obj(name, parent);
        b.AddComponent<Button>();
        // The label child is named after the button plus Label, which gives the names the example
        // reads, such as buy0Label or item0Label.
        Add<Text>(name + "Label", b.transform);
        return b;
    }

    static void Menu()
    {
        Add<Manager>("GAME_MANAGER");
        GameObject music = Obj("MUSIC_MANAGER");
        // One object carries all six sources. GetComponent<AudioSource> on it returns songs[0],
        // the first one added, which is what the example's isPlaying check reads.
        var songs = new AudioSource[6]; // title, pregame, game, success, fail by death, fail by time
        for (int i = 0; i < songs.Length; i++) songs[i] = music.AddComponent<AudioSource>();
        Engine.Set(music.AddComponent<MusicManager>(), "songs", songs);
        // The skybox material is set before SKYBOX is added, so it is already in place on the
        // frame that first runs the rotator's Awake and Start.
        RenderSettings.skybox = new Material();
        Add<skyboxrotator>("SKYBOX");
    }

    static void Managers()
    {
        // The runner list starts empty. Both setup scenes call Managers, so each setup load builds
        // fresh managers.
        Engine.Set(Add<player_manager>("PLAYER_MANAGER"), "runnerList", new List<runner>());
        var im = Add<Item_Manager>("ITEM_MANAGER");
        // The order fixes the index: 0 is codeRed and 3 is meltdown, the two indices the example's
        // market purchases use. Every item starts with stock 3.
        im.all_items = new[]
        {
            Item<item_codeRed>("codeRed", "Overload: five more traps, closer together", 150),
            Item<item_entropy>("entropy", "A random tunnel for the target", 100),
            Item<item_iloveyou>("iloveyou", "The target loses 9 seconds", 60),
            Item<item_meltdown>("meltdown", "Every trap of the target at difficulty 9", 200),
            Item<item_slammer>("slammer", "The target runs at half speed", 80),
            Item<item_spectre>("spectre", "One change that makes the target's seed harder for good", 120),
        };
    }

    static GameObject Item<T>(string name, string desc, int cost) where T : item
    {
        // Each item is its own scene object. Its four fields are set by name, so a field renamed
        // in item makes this throw.
        T it = Add<T>(name);
        Engine.Set(it, "itemName", name);
        Engine.Set(it, "itemDesc", desc);
        Engine.Set(it, "itemCost", cost);
        Engine.Set(it, "itemStock", 3);
        return it.gameObject;
    }

    static void SoloSetup()
    {
        Managers();
        var s = Add<solo_add_runner>("SOLO_SETUP");
        Fill<InputField>(s, "name_text", "seed_text");
        Fill<Dropdown>(s, "diff_drop");
        Fill<Image>(s, "fadeoutIMG");
        // go_button and the two custom panels are bare GameObjects.
        Panels(s, "go_button", "custom_items", "custom_button");
    }

    static void MatchSetup()
    {
        Managers();
        var s = Add<add_runner>("SETUP");
        Fill<InputField>(s, "name_text");
        Fill<Dropdown>(s, "diff_drop");
        Fill<Image>(s, "fadeoutIMG");
        Panels(s, "go_button", "add_button", "remove_button");
        var names = new Text[4];
        // The four name slots all start with the text ENTER RUNNER.
        for (int i = 0; i < 4; i++) (names[i] = Add<Text>("runner" + (i + 1), s.transform)).text = "ENTER RUNNER";
        Engine.Set(s, "playerNameText", names);
    }

    static void SoloPregame()
    {
        var s = Add<solo_pregame>("SOLO_PREGAME");
        Fill<Text>(s, "nameText", "livesText", "tunnelsText", "cashText", "timeText", "rulesInstructions", "rulesTimeReduce", "rulesCash");
        Fill<Image>(s, "fadeoutIMG");
        Panels(s, "btn_buyLife", "btn_buyTime", "quitPanel");
    }

    static void Pregame()
    {
        var s = Add<pre_game_text>("PREGAME");
        Fill<Text>(s, "nameText", "livesText", "descText", "timeText", "rulesInstructions", "rulesCash");
        Fill<Image>(s, "fadeoutIMG");
        Panels(s, "quitPanel", "targetPanel");
        var targets = new GameObject[4];
        // Four target buttons, target0 to target3, each with its own label child.
        for (int i = 0; i < 4; i++) targets[i] = Button("target" + i, s.transform);
        Engine.Set(s, "panelButtons", targets);
        var objects = new List<GameObject>();
        // The three item buttons start hidden. button_Objects and item_buttons hold the same three
        // in the same order, once as GameObjects and once as their Button components.
        for (int i = 0; i < 3; i++) objects.Add(Button("item" + i, s.transform));
        objects.ForEach(o => o.SetActive(false));
        Engine.Set(s, "button_Objects", objects);
        Engine.Set(s, "item_buttons", objects.ConvertAll(o => o.GetComponent<Button>()));
    }

    static void Market()
    {
        var s = Add<market_text>("MARKET");
        Fill<Text>(s, "itemText", "costText", "playerMoney", "angleName", "angleCost", "stockText");
        Panels(s, "quitPanel", "main_image");
        // Panels gave main_image only a bare GameObject, so the Image is added afterwards.
        s.main_image.AddComponent<Image>();
        var buttons = new Button[6];
        var images = new Image[6];
        // Six buy buttons and icons, matching the six entries of all_items. Each icon gets a new
        // Sprite, so none is left null.
        for (int i = 0; i < 6; i++)
        {
            buttons[i] = Button("buy" + i, s.transform).GetComponent<Button>();
            images[i] = Add<Image>("icon" + i, s.transform);
            images[i].sprite = new Sprite();
        }
        Engine.Set(s, "item_buttons", buttons);
        Engine.Set(s, "item_images", images);
    }

    static void Tunnel(bool vr)
    {
        GameObject tunnel = Obj("TUNNEL");
        // Both builders receive the same five prefabs in the same order; vr only chooses which
        // builder script goes on TUNNEL.
        GameObject[] traps = { SpikeTrap(), LaserTrap(), BuzzsawTrap(), BombTrap(), PendulumTrap() };
        if (vr) Engine.Set(tunnel.AddComponent<Tunnel2019Builder>(), "trapPrefabs", traps);
        else Engine.Set(tunnel.AddComponent<BuildTunnel>(), "trapPrefabs", traps);
        // Each wall gets its own scroll script.
        Add<Renderer>("wall1").gameObject.AddComponent<texturescroll>();
        Add<Renderer>("wall2").gameObject.AddComponent<texturescroll2>();
        Add<Renderer>("wall3").gameObject.AddComponent<texturescroll3>();
        Add<Renderer>("wall4").gameObject.AddComponent<texturescroll4>();
        // GOAL sits at z = 50 and the player starts at z = -60, so they are 110 units apart.
        Obj("GOAL", null, "goal").AddComponent<Collider>().transform.position = new Vector3(0, 1, 50);
        player_move p = Player(vr);
        // player_look is added only outside VR.
        if (!vr) p.gameObject.AddComponent<player_look>();
    }

    static player_move Player(bool vr)
    {
        GameObject go = Obj("PLAYER");
        go.transform.position = new Vector3(0, 1.3f, -60);
        go.AddComponent<CharacterController>();
        var p = go.AddComponent<player_move>();
        // inVr is set before any frame runs, so the player's Awake and Start already see it.
        Engine.Set(p, "inVr", vr);
        Fill<Text>(p, "strikes", "time", "progress", "nameText");
        Fill<InputField>(p, "pauseSeed");
        Fill<Image>(p, "fadeoutIMG", "hurtIMG");
        Panels(p, "quitPanel");
        // In VR the player also gets three TextMesh readouts next to the UI texts.
        if (vr) Fill<TextMesh>(p, "strikeVR", "timeVR", "progressVR");
        return p;
    }

    /// <summary>A trap prefab: its root script with a sound, placed by the builders.</summary>
    static T Trap<T>(string name) where T : ParentTrap
    {
        // Engine.Prefab takes the root out of the scene, so the prefab itself is never updated or
        // found. The AudioSource is added first, so GetComponent<AudioSource> returns it even on
        // the laser trap, which gets two more.
        GameObject go = Engine.Prefab(Obj(name));
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    static GameObject Lethal(string name, Transform parent)
    {
        // A lethal part is marked only by its lethal tag and its Collider.
        GameObject go = Obj(name, parent, "lethal");
        go.AddComponent<Collider>();
        return go;
    }

    static GameObject SpikeTrap()
    {
        var t = Trap<spikes>("spike trap");
        GameObject block = Lethal("spikes", t.transform);
        // Without gravity, the frame loop's Rigidbody step moves the block only by the velocity
        // and force that scripts give it.
        block.AddComponent<Rigidbody>().useGravity = false;
        Engine.Set(t, "theSpikes", block);
        return t.gameObject;
    }

    static GameObject LaserTrap()
    {
        var t = Trap<lasers>("laser trap");
        Engine.Set(t, "laserBeamBig", Lethal("big beam", t.transform));
        // Only the big beam is lethal; the small beam has no tag or collider.
        Engine.Set(t, "laserBeamSmall", Obj("small beam", t.transform));
        Engine.Set(t, "sfxCharge", t.gameObject.AddComponent<AudioSource>());
        Engine.Set(t, "sfxFire", t.gameObject.AddComponent<AudioSource>());
        return t.gameObject;
    }

    static GameObject BuzzsawTrap()
    {
        var t = Trap<buzzsaw>("buzzsaw trap");
        GameObject saw = Lethal("saw", t.transform);
        Engine.Set(saw.AddComponent<blade>(), "direction", Vector3.forward);
        Engine.Set(t, "blade", saw);
        return t.gameObject;
    }

    static GameObject BombTrap()
    {
        var t = Trap<bombs>("bomb trap");
        // For each side, the launcher sits at x = -4 or 4 in the trap's space and the spawner 1
        // unit above it. The field names come from the side: left_launcher, right_spawner and so
        // on.
        foreach (string side in new[] { "left", "right" })
        {
            GameObject launcher = Obj(side + " launcher", t.transform);
            launcher.transform.localPosition = new Vector3(side == "left" ? -4 : 4, 0, 0);
            GameObject spawner = Obj(side + " spawner", launcher.transform);
            spawner.transform.localPosition = new Vector3(0, 1, 0);
            Engine.Set(t, side + "_launcher", launcher);
            Engine.Set(t, side + "_spawner", spawner);
        }
        // The bomb is a prefab too. shell and flash are its children, so Instantiate remaps
        // secondaryModel and explosion_flash to each copy's own children. explosion_color and
        // sfx_boom are not parts of the bomb, so every copy shares the same ones.
        GameObject bomb = Engine.Prefab(Obj("bomb"));
        bomb.AddComponent<Rigidbody>();
        bomb.AddComponent<SphereCollider>();
        bomb.AddComponent<Renderer>();
        var e = bomb.AddComponent<explode>();
        Engine.Set(e, "secondaryModel", Obj("shell", bomb.transform));
        Engine.Set(e, "explosion_flash", Add<Light>("flash", bomb.transform));
        Engine.Set(e, "explosion_color", new Material());
        Engine.Set(e, "sfx_boom", new AudioClip());
        Engine.Set(t, "bomb", bomb);
        return t.gameObject;
    }

    static GameObject PendulumTrap()
    {
        var t = Trap<pendulum>("pendulum trap");
        // The pendulum blade is stored in no field; the lethal tag and collider are all that mark
        // it.
        Lethal("pendulum blade", t.transform);
        return t.gameObject;
    }

    static void Results(string exitTag)
    {
        // Both result scenes share this layout; only the EXIT tag differs, return after a
        // completed tunnel and returnFail after a failed one.
        var s = Add<showTime>("RESULTS");
        Fill<TextMesh>(s, "timeText", "seedText", "livesText", "livesSubText", "timeCashText", "multText",
            "multCashText", "totalCashText", "progressText", "progressCashText");
        // A non-VR player is built here as well, with the same start point and UI fields as in the
        // tunnel but no player_look.
        Player(false);
        Obj("EXIT", null, exitTag).AddComponent<Collider>();
    }

    static void End()
    {
        var s = Add<end_game>("END");
        Fill<Text>(s, "name_text", "tunnel_text", "congrats_text");
        Fill<InputField>(s, "finalSeedInp");
    }
}
