// The engine's part, as Unity would do it with the game's scenes: loads the named levels in turn,
// builds each from the game's own classes, runs its frames, and passes the player's drags from
// standard input ("dx dy" in pixels, one line a turn) to the aim button.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>Makes a level's objects; the first level loaded also gets the ads manager, which it returns.</summary>
    public static AdsManager Build(string level, bool first)
    {
        if (level == "Menu") Menu();
        if (level == "Battle") Battle();
        if (!first) return null;
        var ads = new GameObject("AdsManager").AddComponent<AdsManager>();
        ads.AdbuddizID = "sample-publisher-key";
        ads.BannerAndroidID = "sample-banner-id";
        ads.InterstitialAndroidID = "sample-interstitial-id";
        return ads;
    }

    public static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        var g = new GameObject(name);
        g.transform.position = position;
        g.AddComponent<Collider>().size = size;
        return g;
    }

    static Transform Child(string name, Component parent, Vector3 local)
    {
        Transform t = new GameObject(name).transform;
        t.parent = parent.transform;
        t.localPosition = local;
        t.localRotation = Quaternion.identity;
        return t;
    }

    public static Rigidbody Shell()
    {
        GameObject s = Engine.Prefab("Shell");
        s.AddComponent<Collider>().size = Vector3.one * 0.3f;
        s.AddComponent<Snariad>().vzriv = Engine.Prefab("Explosion").transform;
        return s.AddComponent<Rigidbody>();
    }

    public static AudioSource Audio(string name, bool music)
    {
        var a = new GameObject(name).AddComponent<AudioSource>();
        a.gameObject.AddComponent<SetAudioVol>().isMusic = music;
        return a;
    }

    /// <summary>A unit facing the other side: player units stand left and face +x.</summary>
    public static TransControl Unit(string name, float x, bool player, Rigidbody shell)
    {
        GameObject u = Box(name, new Vector3(x, 1, 0), Vector3.one * 1.5f);
        u.transform.rotation = Quaternion.AngleAxis(player ? 90 : -90, Vector3.up);
        if (player) u.AddComponent<PlayerControl>(); else u.AddComponent<EnemiesControl>();
        TransControl tc = u.AddComponent<TransControl>();
        tc.trup = Engine.Prefab("Wreck").transform;
        u.AddComponent<Rigidbody>().isKinematic = true;
        u.AddComponent<Animator>();
        u.AddComponent<MoveByFoots>().foots = new[] { Child("Foot", u.transform, new Vector3(-0.3f, -0.95f, 0)), Child("Foot", u.transform, new Vector3(0.3f, -0.95f, 0)) };
        Transform body = Child("Body", u.transform, new Vector3(0, 0.4f, 0));
        body.gameObject.AddComponent<BodyControl>();
        Child("Gun", body, Vector3.zero).gameObject.AddComponent<Gun>().snariad = shell;
        Child("Camera Target", u.transform, new Vector3(0, 6, 0)).gameObject.AddComponent<TransCamTarget>();
        return tc;
    }

    static void Menu()
    {
        Box("Ground", new Vector3(0, -1, 0), new Vector3(200, 2, 10));
        GameObject cat = new GameObject("Menu Unit");
        cat.transform.position = new Vector3(-20, 1, 0);
        cat.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        cat.AddComponent<AudioSource>();
        cat.AddComponent<SetAudioVol>();
        cat.AddComponent<MenuCatScene>();
        Transform gun = Child("Gun", cat.transform, new Vector3(0, 0.5f, 0.6f));
        gun.localRotation = Quaternion.AngleAxis(-45, new Vector3(1, 0, 0));
        gun.gameObject.AddComponent<Gun>().snariad = Shell();
    }

    static void Battle()
    {
        Box("Ground", new Vector3(0, -1, 0), new Vector3(100, 2, 10));
        Box("Water", new Vector3(0, -5, 0), new Vector3(400, 2, 10)).AddComponent<Water>();
        Rigidbody shell = Shell();
        Unit("Player 1", -35, true, shell);
        Unit("Player 2", -30, true, shell);
        Unit("Enemy 1", 35, false, shell);
        Unit("Enemy 2", 40, false, shell);
        Stage();
    }

    /// <summary>What a battle has beside its units: camera, aim button, turns, end menu and sounds.</summary>
    public static void Stage()
    {
        var cam = new GameObject("Main Camera");
        cam.transform.position = new Vector3(0, 8, -30);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFolTarget>();
        var aim = new GameObject("Aim Button");
        aim.AddComponent<RectTransform>();
        aim.AddComponent<AngryBatton>();
        new GameObject("Game").AddComponent<GAMELogic>();
        new GameObject("Game Menu").AddComponent<GameMenu>();
        Audio("Success 1", false);
        Audio("Music", true);
    }

    /// <summary>A touch on the aim button: down at its position plus the drag, a frame, then up.</summary>
    public static void Touch(float dx, float dy)
    {
        Input.mousePosition = AngryBatton.inst.GetComponent<RectTransform>().position + new Vector3(dx, dy, 0);
        AngryBatton.inst.OnBtnDown();
        Engine.Frame();
        AngryBatton.inst.OnBtnUp();
    }
}

static class Program
{
    static void Main(string[] args)
    {
        for (int i = 0; i < args.Length && !Application.hasQuit; i++)
        {
            string level = args[i];
            bool first = i == 0;
            Console.WriteLine("== level " + level);
            Engine.LoadLevel(level, () => Scenes.Build(level, first));
            if (level == "Battle") Battle();
            else Engine.Run(level == "Menu" ? 3 : 1);
        }
    }

    static void Battle()
    {
        float end = Time.time + 300;
        bool wasTurn = false;
        while (Time.time < end && !MApplication.instance.pause && !Application.hasQuit)
        {
            Engine.Frame();
            bool aim = AngryBatton.inst && AngryBatton.inst.gameObject.activeSelf;
            bool turn = aim || Object.FindObjectsOfType<EnemiesControl>().Any(e => e.isActive);
            if (turn && !wasTurn)
                Console.WriteLine("turn: " + string.Join(", ", Object.FindObjectsOfType<TransControl>().Select(t => t.name + " life " + t.life))
                    + "; wrecks: " + Object.FindObjectsOfType<Transform>().Count(t => t.name == "Wreck"));
            wasTurn = turn;
            if (!aim) continue;
            string[] drag = Console.ReadLine()?.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (drag == null) break;
            Scenes.Touch(float.Parse(drag[0], CultureInfo.InvariantCulture), float.Parse(drag[1], CultureInfo.InvariantCulture));
        }
        Engine.Run(0.1f);
    }
}
