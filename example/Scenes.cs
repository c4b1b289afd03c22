// Host example, not part of the game: builds the scenes as the editor saved them, with blank
// placeholders for art and sound (clips, sprites and effects are named only).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using ELROREL.Core;
using ELROREL.UI.Tween;
using Assets.Game.Scripts;
using Assets.Game.Scripts.Module;
using Assets.Game.Scripts.Object;
using Assets.Game.Scripts.Object.ChildObject;
using Assets.Game.Scripts.Role;
using Assets.Game.Scripts.UI;

public static class Scenes
{
    /// <summary>
    /// The three arrays run in parallel, and their index is also the level id: i = 3 is Orange,
    /// named "ORANGE", with the squeeze tip, in scene "Orange".
    /// </summary>
    private static readonly Type[] Objects = { typeof(Closestool), typeof(Foot), typeof(GasTank), typeof(Orange), typeof(Plate), typeof(TV) };
    private static readonly string[] Names = { "TOILET", "FOOT", "GAS TANK", "ORANGE", "PLATE", "TV" };
    private static readonly string[] Tips =
    {
        "TAP THE TOILET AS FAST AS YOU CAN!", "TAP TO SWING THE HAMMER!", "SHAKE THE PHONE TO BLOW UP THE GAS TANK!",
        "TAP TO SQUEEZE THE ORANGES!", "SWIPE UP TO THROW THE PLATES!", "TAP TO SMASH THE TV!"
    };

    // Build index 0 is the start scene, 1 "login", then the levels by their scene names.
    public static void Register()
    {
        SceneManager.AddScene("start", start);
        SceneManager.AddScene("login", login);
        for (int i = 0; i < Objects.Length; i++)
        {
            // Copies i because the lambda captures the loop variable, not its value: without the
            // copy every level scene would call level(6) and index past the six types.
            int id = i;
            SceneManager.AddScene(Objects[i].Name, () => level(id));
        }
    }

    private static void start()
    {
        var res = node("GlobalRes").AddComponent<GlobalRes>();
        // Filled before Roles and Levels are set, so those two always end up as the arrays built
        // here.
        fill(res);
        res.Roles = new[] { new RoleData { prefab = role() } };
        // Unlock prices rise by 100 per level, so TOILET costs 0 and TV costs 500; the three score
        // limits are the same for every level.
        res.Levels = Objects.Select((type, i) => new LevelData
        {
            name = Names[i], sceneName = type.Name, openPrice = i * 100,
            threeShitScore = 5, twoShitScore = 10, oneShitScore = 15,
            Android_LeaderboardId = "board_" + type.Name, iOS_LeaderboardId = "board_" + type.Name
        }).ToArray();
        node("StartModule").AddComponent<StartModule>();
    }

    private static void login()
    {
        node("LoginModule").AddComponent<LoginModule>();
        ui<UILogin>().logos = sprites("logo_English", "logo_Chinese");
        var settings = ui<UISettings>();
        settings.spr_Sounds = sprites("sound_on", "sound_off");
        nest(settings, "pan_Settings", "but_Sound", "but_Help", "but_Chinese", "but_English", "img_Sound", "tex_Sound", "tex_Help", "tex_Language");
        settings.pan_Help.SetActive(false);
        ui<UIAlert>();
        var select = ui<UISelectLevel>();
        select.interval = -400;
        select.uiLevels = Names.Select((name, i) =>
        {
            // Buttons are named Level1 to Level6 under the grid that fill made, so Host can reach
            // one as "click Level3/but_Buy".
            var level = ui<UILevel>(select.grid.transform, "Level" + (i + 1));
            level.id = i;
            nest(level, "showName", "tex_ShowName");
            nest(level, "clock", "tex_Clock");
            nest(level, "but_Buy", "tex_Price");
            return level;
        }).ToArray();
    }

    // The camera looks at the object from 10 units away; three roles stand behind it on the ground.
    private static void level(int id)
    {
        var type = Objects[id];
        var rig = node("CameraRig", null, new Vector3(0, 1, -10));
        var cameraManager = rig.AddComponent<CameraManager>();
        // The clip names must be the same strings as animationStart and animationEnd, which pick
        // the states to play.
        cameraManager.myAnimation = clips(rig.AddComponent<Animation>(), "start", "end");
        cameraManager.animationStart = "start";
        cameraManager.animationEnd = "end";
        // Runs after myAnimation is set, so fill leaves that field alone; fill makes mainCamera as
        // a child, which is why the Camera can only be added on the next line.
        fill(cameraManager);
        cameraManager.mainCamera.gameObject.AddComponent<Camera>();

        // A box 1 unit high centred at y -0.5 has its top at y 0, where the role points stand.
        var ground = node("Ground", null, new Vector3(0, -0.5f, 0));
        ground.tag = "Ground";
        ground.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);

        // Only Orange gets a hand parent, placed where the object would go, so the object keeps
        // world position (0,1,0) and the hand's clip can find it by name.
        var hand = type == typeof(Orange) ? node("Hand", null, new Vector3(0, 1, 0)) : null;
        var obj = node(type.Name, hand?.transform, hand == null ? new Vector3(0, 1, 0) : Vector3.zero);
        obj.tag = "DestroyObject";
        obj.AddComponent<Rigidbody>().isKinematic = true;
        obj.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        clips(obj.AddComponent<Animation>(), "hit");
        var destroyObject = (DestroyObject)obj.AddComponent(type);
        switch (destroyObject)
        {
            case Closestool closestool:
                closestool.anim_Plunger = clips(node("Plunger", obj.transform).AddComponent<Animation>(), "poke");
                break;
            case Foot foot:
                var hammer = node("Hammer", obj.transform);
                foot.anim_Hammer = clips(hammer.AddComponent<Animation>(), "beating");
                // Clips last one second by default, so the event fires a quarter of the way into
                // each beat; it comes from the hammer's own Animation, which is why the handler
                // sits on the hammer and points back to the foot.
                foot.anim_Hammer["beating"].clip.AddEvent(new AnimationEvent { time = 0.25f, functionName = "OnBeatingEventHandler" });
                hammer.AddComponent<HammerAnimationEventHandler>().foot = foot;
                break;
            case Orange orange:
                orange.anim_Hand = clips(hand.AddComponent<Animation>(), "hand@pinch", "hand@pickorange");
                // Shows the hand's child named Orange, which is the object itself, halfway into
                // the pick clip.
                orange.anim_Hand["hand@pickorange"].clip.AddActiveKey(0.5f, type.Name, true);
                orange.particle_OrangeExplosion = node("OrangeExplosion", hand.transform).AddComponent<ParticleSystem>();
                orange.hp = 3;
                orange.luck = 0;
                break;
            case Plate plate:
                // Built here because fill skips fields that are already set, so this prefab keeps
                // its body and collider and is not replaced by an empty one.
                plate.prefab_Plate = node("Plate");
                plate.prefab_Plate.AddComponent<Rigidbody>();
                plate.prefab_Plate.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.1f, 0.5f);
                fill(plate.prefab_Plate.AddComponent<SimulationPlate>());
                Engine.MakeAsset(plate.prefab_Plate);
                plate.minForce = new Vector3(-1, 3, -1);
                plate.maxForce = new Vector3(1, 5, 1);
                plate.minTorque = new Vector3(-5, -5, -5);
                plate.maxTorque = new Vector3(5, 5, 5);
                plate.point = node("point", obj.transform, new Vector3(0, 1.5f, 0)).transform;
                break;
        }
        // Runs after the switch so the fields set above stay; it creates objects as Normal,
        // Damaged and Broken, the same order DestroyObjectState uses, and only Normal stays
        // visible.
        fill(destroyObject);
        destroyObject.objects[1].SetActive(false);
        destroyObject.objects[2].SetActive(false);

        var gameManager = node("GameManager").AddComponent<GameManager>();
        fill(gameManager);
        // The points land at (-3,0,3), (0,0,5) and (3,0,3), so the middle role stands two units
        // further back.
        gameManager.createRolePoints = new[] { -3, 0, 3 }.Select((x, i) => node("RolePoint" + (i + 1), null, new Vector3(x, 0, x == 0 ? 5 : 3)).transform).ToArray();
        gameManager.destroyObject = destroyObject;
        gameManager.cameraManager = cameraManager;
        gameManager.gesture = type == typeof(GasTank) ? Gesture.Shake : type == typeof(Plate) ? Gesture.Slide : Gesture.Click;

        ui<UIGuide>().tips = Tips;
        var countdown = ui<UICountdown>();
        // UITweenGroup counts frame time, so the countdown's group finishes three seconds after it
        // is played.
        countdown.tweenGroup.duration = 3;
        countdown.playSoundGoDelay = 2;
        var game = ui<UIGame>();
        nest(game, "pan_Game", "but_Pause", "tex_Time", "tex_Combos", "tween_Combos");
        nest(game, "pan_Pause", "but_Continue", "but_Help", "but_Again", "but_Exit");
        game.pan_Pause.SetActive(false);
        var result = ui<UIResult>();
        nest(result, "newBest", "tex_NewBest");
        foreach (var shit in result.shits)
            shit.SetActive(false);
    }

    private static GameObject role()
    {
        var go = node("Role");
        go.tag = "Player";
        go.AddComponent<Rigidbody>().useGravity = false;
        var box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1, 0);
        box.size = new Vector3(1, 2, 1);
        var role = go.AddComponent<RoleObject>();
        role.myAnimator = go.AddComponent<Animator>();
        role.stateDances = new[] { "dance1", "dance2", "dance3" };
        Engine.MakeAsset(go);
        return go;
    }

    private static GameObject node(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    private static T ui<T>(Transform parent = null, string name = null) where T : Component
    {
        // The object is named after the type unless a name is given, for example "UIGame", and
        // those are the names that Host's click paths use.
        var ui = node(name ?? typeof(T).Name, parent).AddComponent<T>();
        fill(ui);
        return ui;
    }

    /// <summary>
    /// Each name must be a child that fill made from a public field; otherwise Find returns null
    /// and the line throws.
    /// </summary>
    private static void nest(Component ui, string parent, params string[] children)
    {
        foreach (var child in children)
            ui.transform.Find(child).parent = ui.transform.Find(parent);
    }

    private static Animation clips(Animation animation, params string[] names)
    {
        // Each name is both the clip's name and the state's key, so anim["poke"] finds it.
        foreach (var name in names)
            animation.AddClip(new AnimationClip { name = name }, name);
        return animation;
    }

    private static Sprite[] sprites(params string[] names)
    {
        return names.Select(name => new Sprite { name = name }).ToArray();
    }

    // Fills the empty public fields as the editor's inspector would: a child or a prefab for each
    // object, a named clip for each sound.
    private static void fill(Component c)
    {
        // Walks from the runtime type up to MonoBehaviour and reads only each level's own fields,
        // so no field is seen twice; c must derive from MonoBehaviour, or BaseType runs out to
        // null. Fields that are already set are left alone.
        for (var type = c.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                if (f.GetValue(c) == null && make(f, c.transform) is object value)
                    f.SetValue(c, value);
    }

    private static object make(FieldInfo f, Transform parent)
    {
        var type = f.FieldType;
        if (type == typeof(AudioClip))
            return new AudioClip { name = f.Name };
        // This is tested before the plain GameObject case: "prefab_Plate" gives an asset named
        // "Plate", because Substring(7) drops the seven letters of "prefab_".
        if (type == typeof(GameObject) && f.Name.StartsWith("prefab_"))
        {
            var prefab = node(f.Name.Substring(7));
            Engine.MakeAsset(prefab);
            return prefab;
        }
        if (type == typeof(GameObject))
            return node(f.Name, parent);
        if (type == typeof(GameObject[]))
        {
            // objects gets Normal, Damaged and Broken, guides gets guides0 to guides5, and any
            // other array gets three, such as shits0 to shits2.
            var names = f.Name == "objects" ? new[] { "Normal", "Damaged", "Broken" } : Enumerable.Range(0, f.Name == "guides" ? 6 : 3).Select(i => f.Name + i);
            return names.Select(name => node(name, parent)).ToArray();
        }
        if (type == typeof(Transform))
            return node(f.Name, parent).transform;
        // && binds before ||, so this takes component types from the engine's assembly plus
        // UITweenGroup; other script types fall through to null and stay empty.
        if (type.Assembly == typeof(Component).Assembly && type.IsSubclassOf(typeof(Component)) || type == typeof(UITweenGroup))
            return node(f.Name, parent).AddComponent(type);
        return null;
    }
}
