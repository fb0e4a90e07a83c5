using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, with the rules it rests on; each starts from a cleared scene.
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Engine.Reset();
        AdsManager.Instance = null;
        BannerView.Shown = 0;
        MMusic.volume = MSound.volume = 1;
        Console.SetOut(output);
    }

    static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);
    static bool Active(string unit) => Find<PlayerControl>(unit).isActive;
    static bool Aiming => AngryBatton.inst.gameObject.activeSelf;
    static Vector3 Shell => Object.FindObjectOfType<Snariad>().rigidbody.velocity;
    int Count(string text) => output.ToString().Split(text).Length - 1;

    /// <summary>The battle level, or a stage on ground with no water and the given units in turn order.</summary>
    static void Level(params (string name, float x, bool player)[] units) => Engine.LoadLevel("Battle", () =>
    {
        if (units.Length == 0) { Scenes.Build("Battle", false); return; }
        Scenes.Box("Ground", new Vector3(0, -1, 0), new Vector3(100, 2, 10));
        Rigidbody shell = Scenes.Shell();
        foreach (var u in units) Scenes.Unit(u.name, u.x, u.player, shell);
        Scenes.Stage();
    });

    static void Ads(string interstitialId = "sample-interstitial-id")
    {
        Engine.LoadLevel("Menu", () => Scenes.Build("Empty", true).InterstitialAndroidID = interstitialId);
        Engine.Run(0.1f);
    }

    [Fact]
    public void TurnsGoInOrderThreeSecondsApartSkippingDestroyedUnits()
    {
        Level();
        Engine.Run(2.9f);
        Assert.False(Active("Player 1"));
        Engine.Run(0.2f);
        Assert.True(Active("Player 1") && Aiming);
        Object.Destroy(Find<TransControl>("Player 2").gameObject);
        GAMELogic.inst.NextTrans();
        GAMELogic.inst.NextTrans(); // dropped while one is pending
        Engine.Run(2.9f);
        Assert.False(Active("Enemy 1"));
        Engine.Run(0.2f);
        Assert.True(Active("Enemy 1") && !Active("Enemy 2"));
    }

    [Theory]
    [InlineData(-110, -110, 25.9)] // pull down-left: fires up-right at 30 x drag / radius
    [InlineData(-300, -300, 30)]   // past the radius: full power
    [InlineData(20, -20, 0)]       // under 0.3: no speed
    public void ADragAimsAndReleaseFires(float dx, float dy, float speed)
    {
        Level();
        Engine.Run(3.1f);
        Scenes.Touch(dx, dy);
        Engine.Frame();
        Assert.Equal(-45, Find<BodyControl>("Body").volue, 1);
        Assert.Equal(-Math.Sign(dx), Math.Round(Find<TransControl>("Player 1").transform.forward.x));
        Assert.Equal(speed * -Math.Sign(dx), Shell.x / 0.7071f, 0);
    }

    [Fact]
    public void TheComputerAimsAtTheNearestPlayerUnitThenFires()
    {
        Level(("Enemy", 10, false), ("Far", -60, true), ("Near", -35, true));
        Engine.Run(3.1f);
        Assert.True(Active("Enemy") && !Aiming);
        Engine.Run(1.6f);
        double elevation = Math.Atan(0.45); // the nearest is 45 away
        Assert.Equal(-elevation * 180 / Math.PI, Find<BodyControl>("Body").volue, 1);
        Assert.Null(Object.FindObjectOfType<Snariad>());
        Engine.Run(1.5f);
        Assert.InRange(-Shell.x / Math.Cos(elevation), 23.9, 30.1);
        Assert.False(Aiming);
    }

    [Fact]
    public void AShellHitsAnotherUnitForFiftyAndTheTurnPasses()
    {
        Level();
        Engine.Run(5);
        Scenes.Touch(-110, -110);
        Engine.Run(0.5f);
        Assert.Equal(100, Find<TransControl>("Player 1").life); // passed through its own unit
        Assert.True(Object.FindObjectOfType<CameraFolTarget>().transform.position.x > -30);
        Engine.Run(4);
        Assert.Null(Object.FindObjectOfType<Snariad>());
        Assert.Equal(50, Find<TransControl>("Enemy 1").life);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Explosion");
        Engine.Run(3);
        Assert.True(Active("Player 2"));
    }

    [Fact]
    public void AShellThatHitsNothingIsGoneAfterFiveSecondsAndTheTurnPasses()
    {
        Level(("First", -40, true), ("Second", -35, true), ("Enemy", 45, false));
        Engine.Run(3.1f);
        Scenes.Touch(110, -110); // fires left, off the ground's edge
        Engine.Run(4.9f);
        Assert.NotNull(Object.FindObjectOfType<Snariad>());
        Engine.Run(0.2f);
        Assert.Null(Object.FindObjectOfType<Snariad>());
        Engine.Run(3.1f);
        Assert.True(Active("Second"));
    }

    [Fact]
    public void DamageLowersLifeAndAtZeroLeavesAWreck()
    {
        Level(("Unit", 0, true));
        TransControl unit = Find<TransControl>("Unit");
        Assert.Equal(70, unit.Damage(30));
        Assert.Equal(0, unit.Damage(70));
        Assert.False(unit);
        Assert.Equal(new Vector3(0, 1, 0), Object.FindObjectsOfType<Transform>().Single(t => t.name == "Wreck").position);
    }

    [Fact]
    public void AUnitThatTouchesWaterIsDestroyed()
    {
        Engine.LoadLevel("Water", () =>
        {
            Scenes.Box("Water", new Vector3(0, -5, 0), new Vector3(40, 2, 10)).AddComponent<Water>();
            Scenes.Unit("Unit", 0, true, Scenes.Shell()).rigidbody.isKinematic = false;
        });
        Engine.Run(0.5f);
        Assert.True(Find<TransControl>("Unit"));
        Engine.Run(1);
        Assert.Empty(Object.FindObjectsOfType<TransControl>());
    }

    [Theory]
    [InlineData("Enemy", true, 2000)]
    [InlineData("Player 1", false, 0)]
    public void TheBattleEndsWhenOneSideIsGone(string lost, bool win, int score)
    {
        Level(("Player 1", -40, true), ("Player 2", -35, true), ("Enemy", 10, false));
        if (!win) Object.Destroy(Find<TransControl>("Player 2").gameObject);
        Object.Destroy(Find<TransControl>(lost).gameObject);
        Engine.Run(3.1f);
        Assert.Equal((win, score, win), (GameMenu.Instance.win, GameMenu.Instance.score, Find<AudioSource>("Success 1").isPlaying));
        Assert.True(MApplication.instance.pause && Time.timeScale == 0);
    }

    [Fact]
    public void TheCameraLeadsItsTargetAndALostTargetPassesTheTurn()
    {
        Level(("First", -40, true), ("Second", -35, true), ("Enemy", 45, false));
        Engine.Run(6);
        CameraFolTarget cam = Object.FindObjectOfType<CameraFolTarget>();
        Assert.InRange(cam.transform.position.y, 6, 8); // at the unit's camera target, 6 above it
        var body = new GameObject("Body").AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.velocity = new Vector3(9, 0, 0);
        cam.SetTarget(body.transform);
        Engine.Run(6);
        Assert.Equal("(3.0, 5.0, -30.0)", cam.transform.position.ToString());
        Object.Destroy(body.gameObject);
        Engine.Run(3.1f);
        Assert.True(Active("Second"));
    }

    [Fact]
    public void AFootSlidingOnTheGroundMovesTheBodyBack()
    {
        Level(("Unit", 0, true));
        Engine.Run(0.1f);
        TransControl unit = Find<TransControl>("Unit");
        unit.GetComponent<MoveByFoots>().foots[0].position += new Vector3(0.1f, 0, 0);
        unit.rigidbody.velocity = new Vector3(-4, 0, 0);
        Engine.Frame();
        Assert.Equal(-0.1f, unit.transform.position.x, 3);
        Assert.Equal(2, unit.GetComponent<Animator>().speed, 3);
    }

    [Fact]
    public void TheMenuPlaysMusicAndFiresOneFullPowerShotAfterASecond()
    {
        Time.timeScale = 0;
        Engine.LoadLevel("Menu", () => Scenes.Build("Menu", false));
        Engine.Run(0.9f);
        Assert.True(Time.timeScale == 1 && Object.FindObjectOfType<MenuCatScene>().audio.isPlaying);
        Assert.Null(Object.FindObjectOfType<Snariad>());
        Engine.Run(1.2f);
        Assert.Equal(30, Shell.x / 0.7071f, 0);
        Assert.Single(Object.FindObjectsOfType<Snariad>());
    }

    [Fact]
    public void VolumeIsTheStartingVolumeTimesItsSetting()
    {
        AudioSource music = null, sound = null;
        Engine.LoadLevel("Sounds", () =>
        {
            (music = Scenes.Audio("Music", true)).volume = 0.5f;
            (sound = Scenes.Audio("Sound", false)).volume = 0.5f;
        });
        MMusic.volume = 0.4f;
        MSound.volume = 0.8f;
        Engine.Run(0.1f);
        Assert.Equal((0.2f, 0.4f), (music.volume, sound.volume));
        MSound.volume = 1;
        Engine.Frame();
        Assert.Equal(0.5f, sound.volume);
    }

    [Fact]
    public void OneManagerShowsABannerAndAnInterstitialOnLevelsPausesAndItsTimer()
    {
        Ads();
        AdsManager ads = AdsManager.Instance;
        Assert.Equal(1, BannerView.Shown);
        Engine.LoadLevel("Levels", () => Scenes.Build("Empty", true));
        Assert.Equal(ads, Object.FindObjectsOfType<AdsManager>().Single());
        Assert.Equal(1, Count("HandleInterstitialOpened"));
        Engine.Run(0.1f);
        MApplication.instance.pause = true;
        Engine.Run(0.2f);
        Assert.Equal(2, Count("HandleInterstitialOpened"));
        MApplication.instance.pause = false;
        ads.showInterstitialOnTimer = true;
        ads.interstitialTime = 1;
        Engine.Run(0.9f);
        Assert.Equal(2, Count("HandleInterstitialOpened"));
        Engine.Run(0.2f);
        Assert.Equal(3, Count("HandleInterstitialOpened"));
    }

    [Fact]
    public void WithoutAnAdMobInterstitialAdBuddizIsShownAndDisableAdsRemovesTheBanner()
    {
        Ads("");
        Assert.Equal(1, Count("HandleInterstitialFailedToLoad event received with message: no ad unit id"));
        AdsManager.Instance.ShowInterestial();
        Assert.Equal(1, Count("Unity: DidShowAd"));
        AdsManager.Instance.DisableAds();
        Assert.Equal(0, BannerView.Shown);
    }

    [Fact]
    public void WithShowAdsOffNoBannerIsShown()
    {
        Engine.LoadLevel("Menu", () => Scenes.Build("Empty", true).showAds = false);
        Engine.Run(0.1f);
        Assert.Equal(0, BannerView.Shown);
    }

    [Theory]
    [InlineData("sample-interstitial-id")]
    [InlineData("")] // AdBuddiz's ad
    public void WithExitAdsTheApplicationQuitsWhenTheAdCloses(string interstitialId)
    {
        Ads(interstitialId);
        AdsManager.Instance.exitAds = true;
        Assert.False(Application.hasQuit);
        AdsManager.Instance.ShowInterestial();
        Assert.True(Application.hasQuit);
    }
}
