/*
 * Builds ring-game scenes in code and checks menu progress, match rules, ring pickup and drop,
 * labels, the camera and the joysticks. Menu sets up MNMainMenu with two preview slots, three
 * sprites and thresholds {0, 3, 5}. StartMatch builds MNSampleScene with one character per toys
 * entry, the first being the player, and returns the pieces in a Match. Prefs set before either
 * call, such as CurrentChar, UnLock1, CurrentLevel or videoAppear, decide what the scene shows at
 * start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Rnd = UnityEngine.Random;

// The ring game: MNMainMenu (MNGlobal's menu) and MNSampleScene (the match).
public class RingGameTests
{
    /// <summary>
    /// Refilled by Sprites during each scene setup, so sprite assertions compare against the list
    /// from the most recent build.
    /// </summary>
    static List<Sprite> sprites;

    static Text Txt(string n) => H.Obj(n).Add<Text>();
    static List<Sprite> Sprites() => sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
    /// <summary>
    /// A tolerance of 0.001 absorbs float drift from the animation and physics steps.
    /// </summary>
    static void Near(float want, float got) => Assert.True(Math.Abs(want - got) < 1e-3f, $"{want} != {got}");
    static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 1e-3f, $"{want} != {got}");
    /// <summary>
    /// A toy's sprite sits on its first child, as Toy builds it.
    /// </summary>
    static Sprite Sp(Transform toy) => toy.GetChild(0).GetComponent<SpriteRenderer>().sprite;
    /// <summary>
    /// The screen position is the only event field the joystick tests vary.
    /// </summary>
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
    static SphereCollider Col(Component c) => c.GetComponent<SphereCollider>();
    /// <summary>
    /// A ring is child 0 of its character, so its parent is the character GameObject.
    /// </summary>
    static GameObject Char(Component ring) => ring.transform.parent.gameObject;
    static Image Img(GameObject panel) => panel.GetComponent<Image>();
    static Sprite Preview(MNGlobal g, int i) => Sp(g.PLayerMainMenu.transform.GetChild(i));
    static void Set(string k, int v) => PlayerPrefs.SetInt(k, v);
    static int Pref(string k, int d = 0) => PlayerPrefs.GetInt(k, d);
    static string Tx(GameObject o) => o.GetComponent<Text>().text;

    /// <summary>
    /// The thresholds {0, 3, 5} pair with the toys in the tests: with CurrentChar 2 and MyKilled 2
    /// the progress reads "2/ 3", and toy 1's threshold of 0 shows no progress at all.
    /// </summary>
    static MNGlobal Menu()
    {
        MNGlobal g = null;
        H.Scene("MNMainMenu", () =>
        {
            var ring = H.Obj("PLayerMainMenu");
            // Two preview slots, each holding a toy with a SpriteRenderer. The tests find the
            // chosen toy's sprite in one slot or the other depending on the steps taken.
            for (int i = 0; i < 2; i++) H.Obj("toy", H.Obj("slot", ring.transform).transform).Add<SpriteRenderer>();
            g = H.MainCamera().Add<MNGlobal>(m =>
            {
                m.lockImage = H.Obj("lock"); m.newImage = H.Obj("new"); m.GetVideotoReward = H.Obj("video");
                m.CurrentReNum = new[] { 0, 3, 5 }; m.OurCharacterNumber = 3; m.OurCharacterSprites = Sprites();
                m.CurrentNum = Txt("num"); m.CurrentRequire = Txt("req"); m.currentName = Txt("name"); m.PLayerMainMenu = ring;
            });
        });
        H.Start("MNMainMenu");
        return g;
    }

    // A toy: in a ring it is kinematic with its collider off; loose it is neither.
    static Transform Toy(Transform ring)
    {
        var t = H.Obj("toy", ring, "Toy");
        t.Add<SphereCollider>(s => s.enabled = ring == null);
        t.Add<Rigidbody>(r => r.isKinematic = ring != null);
        // RotateAroundParent supplies Force and look, which the drop test calls.
        t.Add<RotateAroundParent>();
        H.Obj("sprite", t.transform).Add<SpriteRenderer>();
        return t.transform;
    }

    // What MessageBehaviour and PlayerKilledMessage animate: a clear image, a shrunk child, a text under it.
    static GameObject Panel<T>(string n) where T : Component
    {
        // Alpha and inner scale both start at 0. The tests expect alpha 0.5 and full scale while a
        // message shows, and alpha back at 0 once a kill message has faded.
        var p = H.Obj(n).Add<Image>(i => i.color = new Color(1, 1, 1, 0)).gameObject;
        var inner = H.Obj("inner", p.transform).transform;
        inner.localScale = Vector3.zero;
        H.Obj("text", inner).Add<Text>();
        return p.Add<T>().gameObject;
    }

    /// <summary>
    /// The background is centred at (100, 100) and is 200 wide. A press at (150, 100) is therefore
    /// half the radius right of centre and reads 0.5.
    /// </summary>
    static T Stick<T>() where T : MNJoystick => H.Obj("stick").Add<T>(j =>
    {
        j.background = H.Obj("bg").Add<RectTransform>(b => { b.position = new Vector3(100, 100); b.sizeDelta = new Vector2(200, 200); });
        j.handle = H.Obj("handle").Add<RectTransform>();
    });

    /// <summary>
    /// Labels are in character order, with Labels[0] the player's. Ais holds only the rivals, so
    /// Ais[k - 1] belongs to toys[k].
    /// </summary>
    class Match
    {
        public MNGlobal G; public MNCameraFollow Follow; public MNFixedJoystick Stick;
        public GameObject Player; public Transform Loose; public ChildBehaviour Ring;
        public List<ChildBehaviourAi> Ais = new List<ChildBehaviourAi>();
        public List<Text> Labels = new List<Text>();
    }

    // The match: the player (tag Player) and rivals (tag Target), each with its ring of toys as child 0
    // and NamePosition as child 1, labelled by TrackGameObject; a loose toy, a joystick, the camera.
    static Match StartMatch(params int[] toys)
    {
        var m = new Match();
        H.Scene("MNSampleScene", () =>
        {
            var cam = H.MainCamera();
            m.Follow = cam.Add<MNCameraFollow>(f => { f.CameraSize = 10; f.FollowSmoothness = 0.5f; });
            var ps = Engine.Prefab("PsKill");
            var kill = Panel<PlayerKilledMessage>("UiKill");
            m.Stick = Stick<MNFixedJoystick>();
            var all = new GameObject[toys.Length];
            for (int k = 0; k < toys.Length; k++)
            {
                // Characters sit 20 units apart on x, so no two radius-4 rings start in contact.
                var c = all[k] = H.Obj("c" + k, null, k == 0 ? "Player" : "Target");
                c.transform.position = new Vector3(k * 20, 0, 0);
                var ring = H.Obj("ring", c.transform).Add<SphereCollider>().gameObject;
                // Character k's ring gets toys[k] toys. A 0 leaves an empty ring, which a rival
                // holding more can knock out, as EmptyPlayerRingFallsToATargetHoldingMore shows.
                for (int i = 0; i < toys[k]; i++) Toy(ring.transform);
                var np = H.Obj("name", c.transform).Add<NamePosition>().gameObject;
                H.Obj("ps", np.transform).Add<ParticleSystem>();
                // The player's label is named OurPlayerName, and the tests expect it to carry the
                // stored MNName. Rival labels are expected to get a line of the OurListOfNames
                // resource.
                m.Labels.Add(Txt(k == 0 ? "OurPlayerName" : "label"));
                m.Labels[k].gameObject.Add<TrackGameObject>(t => t.TrackObject = np);
                if (k == 0)
                {
                    c.Add<Rigidbody>(); c.Add<PlayerControl>(p => { p.Speed = 10; p.RotationSpeed = 2; });
                    // Only the player's ring is a ChildBehaviour. Rival rings get ChildBehaviourAi
                    // with the shared kill panel.
                    m.Ring = ring.Add<ChildBehaviour>(b => b.PsKill = ps);
                    m.Player = c;
                    continue;
                }
                c.Add<NavMeshAgent>(); c.Add<MNAiControl>(a => a.RotationSpeed = 2);
                m.Ais.Add(ring.Add<ChildBehaviourAi>(b => { b.UiKill = kill; b.PsKill = ps; }));
            }
            // The camera follows the player. The loose toy waits at (5, 0, 5), clear of every
            // ring.
            m.Follow.FollowedObject = m.Player.transform;
            m.Loose = Toy(null);
            m.Loose.position = new Vector3(5, 0, 5);
            // TapToContinue and GetVideo start hidden, so seeing them active marks the end of a
            // match.
            GameObject Hidden(string n) { var o = H.Obj(n); o.SetActive(false); return o; }
            m.G = cam.Add<MNGlobal>(g =>
            {
                g.CurrentLevel = Txt("level"); g.timerText = Txt("timer"); g.allKilled = Txt("all"); g.myKilled = Txt("my");
                g.first = Txt("1").gameObject; g.second = Txt("2").gameObject; g.third = Txt("3").gameObject;
                g.fourth = Txt("4").gameObject; g.Fifth = Txt("5").gameObject;
                g.OurPlayers = all; g.OurCharacterSprites = Sprites();
                g.YouWon = Panel<MessageBehaviour>("YouWon"); g.YouLose = Panel<MessageBehaviour>("YouLose");
                g.TapToContinue = Hidden("Tap"); g.GetVideo = Hidden("Video");
            });
        });
        H.Start("MNSampleScene");
        return m;
    }

    [Fact]
    public void MenuShowsNameRewardToyAndProgressAndOpensAToy()
    {
        H.Fresh();
        // videoAppear 1 shows the reward button. CurrentChar 2 selects toy 2, so progress reads
        // MyKilled against CurrentReNum[1] = 3.
        Set("videoAppear", 1); Set("CurrentChar", 2); Set("MyKilled", 2);
        var g = Menu();
        // With no name stored, the default is shown and also saved.
        Assert.Equal("迷你", g.currentName.text); Assert.Equal("迷你", PlayerPrefs.GetString("MNName"));
        Assert.True(g.GetVideotoReward.activeSelf);
        Assert.Same(sprites[1], Preview(g, 1));
        Assert.Equal("2/ 3", g.CurrentNum.text); Assert.Equal("累计击杀3个敌人解锁", g.CurrentRequire.text);
        Assert.True(g.lockImage.activeSelf); Assert.False(g.newImage.activeSelf);
        // At the threshold, DDD unlocks: the lock hides, the new badge shows, and UnLock1 and
        // CurrentUnlock are stored. A second DDD clears the badge and the requirement text.
        Set("MyKilled", 3);
        g.DDD();
        Assert.False(g.lockImage.activeSelf); Assert.True(g.newImage.activeSelf);
        Assert.Equal(1, Pref("UnLock1")); Assert.Equal(1, Pref("CurrentUnlock"));
        g.DDD();
        Assert.False(g.newImage.activeSelf); Assert.Equal("", g.CurrentRequire.text);
    }

    [Fact]
    public void ArrowsStepAndWrapTheToy()
    {
        H.Fresh();
        Set("CurrentChar", 2);
        var g = Menu();
        // The three toys wrap: 2 → 3 → 1 on the right arrow and 1 → 3 → 2 on the left. Toy 3 shows
        // "0/ 5" from CurrentReNum[2], and toy 1 shows no progress, no requirement and no lock.
        g.RightButtonPlus();
        Assert.Equal(3, Pref("CurrentChar"));
        Assert.Same(sprites[2], Preview(g, 1)); Assert.Equal("0/ 5", g.CurrentNum.text);
        g.RightButtonPlus();
        Assert.Equal(1, Pref("CurrentChar"));
        Assert.Same(sprites[0], Preview(g, 0));
        Assert.Equal("", g.CurrentNum.text); Assert.Equal("", g.CurrentRequire.text); Assert.False(g.lockImage.activeSelf);
        g.LeftButtonMinus();
        Assert.Equal(3, Pref("CurrentChar"));
        g.LeftButtonMinus();
        Assert.Equal(2, Pref("CurrentChar"));
        Assert.Same(sprites[1], Preview(g, 0));
    }

    [Fact]
    public void StartOpensTheMatchForToyOneOrAnOpenToyOnly()
    {
        H.Fresh();
        Set("CurrentChar", 2);
        var g = Menu();
        // Toy 2 is locked, so start stays in the menu and shows the locked toast.
        g.startgame(); Engine.Step();
        Assert.Equal("MNMainMenu", H.ActiveScene);
        Assert.Equal(1, H.Asked("showToast", "该玩具未解锁"));
        // UnLock1 is toy 2's flag. Setting it opens the match, and toy 1 opens without any flag.
        Set("UnLock1", 1);
        g.startgame(); Engine.Step();
        Assert.Equal("MNSampleScene", H.ActiveScene);
        PlayerPrefs.DeleteKey("UnLock1"); Set("CurrentChar", 1);
        Menu().startgame(); Engine.Step();
        Assert.Equal("MNSampleScene", H.ActiveScene);
    }

    [Fact]
    public void NameEntrySavesTheNameOrTheDefault()
    {
        H.Fresh();
        var g = Menu();
        g.GetInput("Bob");
        Assert.Equal("Bob", PlayerPrefs.GetString("MNName"));
        // Empty input falls back to the default name.
        g.GetInput("");
        Assert.Equal("迷你", PlayerPrefs.GetString("MNName"));
    }

    [Fact]
    public void ClockRanksAndTheMatchIsWonIfThePlayerLeadsAtZero()
    {
        H.Fresh();
        Set("CurrentLevel", 3); PlayerPrefs.SetString("MNName", "Ann");
        // The five characters hold 3, 2, 1, 0 and 0 toys. Ranking lines read place - name (toy
        // count).
        var m = StartMatch(3, 2, 1, 0, 0);
        var g = m.G;
        Assert.Equal("第 3 关", g.CurrentLevel.text);
        Engine.Run(1);
        // The clock starts at 1 : 30: it reads 1 : 29 after one second and 0 : 00 at 90.5 s, with
        // the result still hidden, and the result is up by 91.75 s.
        Assert.Equal("1 : 29", g.timerText.text);
        Assert.Equal("1 - Ann (3)", Tx(g.first));
        Assert.Equal($"2 - {m.Labels[1].text} (2)", Tx(g.second));
        Assert.EndsWith("(0)", Tx(g.Fifth));
        Engine.Run(89.5f, 0.25f);
        Assert.Equal("0 : 00", g.timerText.text); Assert.False(g.TapToContinue.activeSelf);
        Engine.Run(1.25f, 0.25f);
        Assert.True(g.TapToContinue.activeSelf); Assert.False(g.GetVideo.activeSelf);
        // The player led with 3, so the level advances 3 → 4, one interstitial is asked for, and
        // YouWon is half faded in at full scale.
        Assert.Equal(4, Pref("CurrentLevel"));
        Assert.Equal(1, H.Asked("show_Inter_Ad"));
        Near(0.5f, Img(g.YouWon).color.a); Near(1, g.YouWon.transform.GetChild(0).localScale.x);
        g.TapToContinueF(); Engine.Step();
        Assert.Equal("MNMainMenu", H.ActiveScene);
        Assert.Empty(Engine.Errors);

        // Won early when the last rival is out: the clock stops with the match and decides nothing more.
        H.Fresh();
        Set("CurrentLevel", 3);
        m = StartMatch(1, 0, 0, 0, 0);
        Engine.Run(1.5f);
        // Each empty rival touching the player's one-toy ring is knocked out, which ends the match
        // at 1.5 s.
        foreach (var a in m.Ais) a.SendMessage("OnTriggerStay", Col(m.Ring));
        Assert.True(m.G.TapToContinue.activeSelf); Assert.Equal(4, Pref("CurrentLevel"));
        // The clock froze at 1 : 29 when the match ended, and the level is not advanced a second
        // time.
        Engine.Run(91, 0.25f);
        Assert.Equal(4, Pref("CurrentLevel"));
        Assert.Equal("1 : 29", m.G.timerText.text);
    }

    [Fact]
    public void MatchIsLostIfARivalLeadsAndAsksOneAd()
    {
        H.Fresh();
        Set("videoAppear", 1);
        // Rival 1 holds 2 toys to the player's 1, so the player loses at time-out. The video
        // button shows because videoAppear is 1, and CurrentLevel stays at its default of 1.
        var m = StartMatch(1, 2, 0, 0, 0);
        Engine.Run(92, 0.25f);
        Assert.True(m.G.TapToContinue.activeSelf); Assert.True(m.G.GetVideo.activeSelf);
        Near(0.5f, Img(m.G.YouLose).color.a);
        Assert.Equal(1, Pref("CurrentLevel", 1));
        // The show_Inter_Ad count stays at one across the loss and a later GameWin call.
        m.G.GameWin();
        Assert.Equal(1, H.Asked("show_Inter_Ad"));
    }

    [Fact]
    public void PlayerRingCollectsDropsSpreadsAndSpins()
    {
        H.Fresh();
        Set("CurrentChar", 2);
        var m = StartMatch(2, 0, 0, 0, 0);
        Engine.Run(0.3f);
        var ring = m.Ring.transform;
        // Toy 2 is not unlocked here, so the player's toys fall back to sprites[0].
        // RivalKnockoutsCountPlayerKillsAndTheLastOutWins sets UnLock1 and gets sprites[1].
        Assert.Same(sprites[0], Sp(ring.GetChild(0)));
        // Two toys spread evenly on a radius-4 circle, at (4, 0, 0) and (-4, 0, 0).
        Near(new Vector3(4, 0, 0), ring.GetChild(0).localPosition); Near(new Vector3(-4, 0, 0), ring.GetChild(1).localPosition);
        // Touching the loose toy adopts it: it is reparented, made kinematic, has its collider
        // turned off and is re-skinned. The radius grows by 0.05 to 4.05 on both the behaviour and
        // its collider.
        m.Ring.SendMessage("OnTriggerStay", Col(m.Loose));
        Assert.Same(ring, m.Loose.parent);
        Assert.True(m.Loose.GetComponent<Rigidbody>().isKinematic); Assert.False(Col(m.Loose).enabled);
        Assert.Same(sprites[0], Sp(m.Loose));
        Near(4.05f, m.Ring.radius); Near(4.05f, Col(m.Ring).radius);
        Engine.Run(0.3f);
        // With three toys, after 0.3 s the player is expected at scale 1.02 and the camera at size
        // 10.19. Both return to 1 and 10 after the drop below.
        Near(1.02f, m.Player.transform.localScale.x); Near(10.19f, m.Follow.CameraSize);

        // Any other collider, here a wall, makes the ring throw off the last toy picked up with a
        // velocity. The radius returns to 4.
        m.Ring.SendMessage("OnTriggerStay", H.Obj("wall").Add<BoxCollider>());
        Assert.Null(m.Loose.parent);
        Assert.False(m.Loose.GetComponent<Rigidbody>().isKinematic);
        Assert.NotEqual(Vector3.zero, m.Loose.GetComponent<Rigidbody>().velocity);
        Near(4f, m.Ring.radius); Near(new Vector3(-4, 0, 0), ring.GetChild(1).localPosition);
        Engine.Run(0.3f);
        Near(1f, m.Player.transform.localScale.x); Near(10f, m.Follow.CameraSize);

        // The particle system is child 0 of the NamePosition, which is the character's child 1.
        var ps = m.Player.transform.GetChild(1).GetChild(0).GetComponent<ParticleSystem>();
        float y = ring.localEulerAngles.y;
        // While pressed, the ring turns 2 degrees in the step, the camera zooms out to 15 and the
        // particles stop, with the toys still at radius 4.
        Engine.Press(); Engine.Step();
        Near((y + 2) % 360, ring.localEulerAngles.y);
        Near(15, m.Follow.CameraSize); Assert.False(ps.isPlaying);
        Near(new Vector3(-4, 0, 0), ring.GetChild(1).localPosition);
        // Release returns the camera to 10, plays the particles and pulls the toys in to radius 2.
        Engine.Release(); Engine.Step();
        Near(10, m.Follow.CameraSize); Assert.True(ps.isPlaying);
        Near(new Vector3(-2, 0, 0), ring.GetChild(1).localPosition);
        Engine.Press(); Engine.Release(); Engine.Step(); // a tap within one frame
        Near(10, m.Follow.CameraSize); Assert.True(ps.isPlaying);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EmptyPlayerRingFallsToATargetHoldingMore()
    {
        H.Fresh();
        var m = StartMatch(0, 0, 1, 0, 0);
        // Rival 0, which also holds nothing, leaves the player in play. Rival 1, with one toy,
        // knocks the empty player out, spawns a PsKill copy and ends the match.
        m.Ring.SendMessage("OnTriggerStay", Col(m.Ais[0]));
        Assert.True(m.Player.activeSelf);
        m.Ring.SendMessage("OnTriggerStay", Col(m.Ais[1]));
        Assert.False(m.Player.activeSelf);
        Assert.NotNull(GameObject.Find("PsKill(Clone)"));
        Assert.True(m.G.TapToContinue.activeSelf); Assert.False(MNGlobal.gameStart);
    }

    [Fact]
    public void RivalKnockoutsCountPlayerKillsAndTheLastOutWins()
    {
        H.Fresh();
        // The seeded random makes rival 3's sprite pick repeatable. The assertion only requires it
        // to be one of the three sprites.
        Rnd.InitState(3);
        Set("CurrentChar", 2); Set("UnLock1", 1);
        var m = StartMatch(2, 0, 0, 0, 1);
        var g = m.G;
        // Four rivals give NumberOfPlayers 4, so the player is not counted.
        Assert.Equal(4, g.NumberOfPlayers);
        Assert.Contains(Sp(m.Ais[3].transform.GetChild(0)), sprites);
        Assert.Same(sprites[1], Sp(m.Ring.transform.GetChild(0)));
        var kill = m.Ais[0].UiKill;
        // Empty rival 0 touches the player's 2-toy ring and is knocked out. The kill panel shows
        // its label, the count falls to 3, and the player's kill rises to 1 and persists in
        // MyKilled.
        m.Ais[0].SendMessage("OnTriggerStay", Col(m.Ring));
        Assert.False(Char(m.Ais[0]).activeSelf);
        Assert.Equal(m.Labels[1].text, kill.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal(3, g.NumberOfPlayers); Assert.Equal(1, g.NumberOfMykilled); Assert.Equal(1, Pref("MyKilled"));
        Assert.Equal("总击败数 : 6", g.allKilled.text); Assert.Equal("击败数 : 1", g.myKilled.text);
        // The kill panel is half visible and full size at 0.55 s, and faded out again by 2.65 s.
        Engine.Run(0.55f);
        Near(0.5f, Img(kill).color.a); Near(1, kill.transform.GetChild(0).localScale.x);
        Engine.Run(2.1f);
        Near(0, Img(kill).color.a);

        // Rival 3 knocks out rival 1. The total rises 6 → 7, but MyKilled and the player's own
        // count stay at 1.
        m.Ais[1].SendMessage("OnTriggerStay", Col(m.Ais[3]));
        Assert.False(Char(m.Ais[1]).activeSelf);
        Assert.Equal(2, g.NumberOfPlayers); Assert.Equal(1, Pref("MyKilled"));
        Assert.Equal("总击败数 : 7", g.allKilled.text); Assert.Equal("击败数 : 1", g.myKilled.text);

        // Rival 2 falls to the player. Rival 3 loses its only toy on first contact and shrinks to
        // 0.98039216 (1 / 1.02); its second contact knocks it out, ending the match with MyKilled
        // 3 and CurrentLevel 1 → 2.
        m.Ais[2].SendMessage("OnTriggerStay", Col(m.Ring));
        m.Ais[3].SendMessage("OnTriggerStay", Col(m.Ring));
        Assert.Equal(0, m.Ais[3].transform.childCount);
        Engine.Run(0.3f);
        Near(0.98039216f, Char(m.Ais[3]).transform.localScale.x);
        m.Ais[3].SendMessage("OnTriggerStay", Col(m.Ring));
        Assert.Equal(0, g.NumberOfPlayers); Assert.Equal(3, Pref("MyKilled"));
        Assert.True(g.TapToContinue.activeSelf); Assert.Equal(2, Pref("CurrentLevel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayerAndRivalsMoveWhileTheMatchRuns()
    {
        H.Fresh();
        Rnd.InitState(5);
        var m = StartMatch(0, 0, 0, 0, 0);
        var ai = Char(m.Ais[0]).GetComponent<MNAiControl>();
        var agent = ai.GetComponent<NavMeshAgent>();
        ai.wanderRadius = 30;
        // A press at (150, 100) is half the radius right of the stick centre. With Speed 10 the
        // player is expected to move at (5, 0, 0).
        m.Stick.OnPointerDown(At(150, 100));
        Engine.Run(0.5f);
        Near(new Vector3(5, 0, 0), m.Player.GetComponent<Rigidbody>().velocity);
        Vector3 was = ai.transform.position;
        Engine.Run(1);
        Assert.NotEqual(was, ai.transform.position);
        // A toy entering a rival's trigger becomes that rival's agent destination.
        m.Loose.position = new Vector3(40, 0, 9);
        ai.SendMessage("OnTriggerEnter", Col(m.Loose));
        Engine.Step();
        Near(new Vector3(40, 0, 9), agent.destination);
        // After GameOver the player stops and the agent keeps its destination, yet a rival can
        // still pick up a toy and grow.
        m.G.GameOver();
        Engine.Step();
        Assert.Equal(Vector3.zero, m.Player.GetComponent<Rigidbody>().velocity);
        var dest = agent.destination;
        Engine.Run(0.2f);
        Assert.Equal(dest, agent.destination);
        m.Ais[1].SendMessage("OnTriggerStay", Col(m.Loose));
        Engine.Run(0.3f);
        Near(1.02f, Char(m.Ais[1]).transform.localScale.x);
    }

    [Fact]
    public void LabelsAndCameraFollow()
    {
        H.Fresh();
        PlayerPrefs.SetString("MNName", "Ann");
        var m = StartMatch(0, 0, 0, 0, 0);
        var label = m.Labels[2].transform;
        var rival = Char(m.Ais[1]);
        Assert.Equal("Ann", m.Labels[0].text);
        // Rival labels take a line of OurListOfNames, and the character's NamePosition name
        // matches its label.
        Assert.Contains(m.Labels[2].text, Resources.Load<TextAsset>("OurListOfNames").text.Split('\n'));
        Assert.Equal(m.Labels[2].text, rival.transform.GetChild(1).GetComponent<NamePosition>().name);
        m.Player.transform.position = new Vector3(3, 0, 4);
        m.Follow.CameraSize = 20;
        Engine.Run(2);
        var cam = Camera.main;
        // x and z follow the player to (3, 4). With CameraSize 20 the camera sits at height 16.42
        // with an orthographic size of 20.
        Near(new Vector3(3, 16.42f, 4), cam.transform.position); Near(20, cam.orthographicSize);
        Near(cam.WorldToScreenPoint(rival.transform.position), label.position);
        // A hidden rival's label goes to the screen point of (10000, 0, 0), far outside the view.
        rival.SetActive(false);
        Engine.Step();
        Near(cam.WorldToScreenPoint(new Vector3(10000, 0, 0)), label.position);
    }

    [Fact]
    public void DroppedToyFliesOffAndLookFacesTheRing()
    {
        H.Fresh();
        Rnd.InitState(7);
        Transform toy = null, held = null;
        H.Scene("toys", () => { toy = Toy(null); held = Toy(H.Obj("ring").transform); held.localPosition = new Vector3(0, 0, -3); });
        H.Start("toys");
        // Force throws a loose toy at least 5 units per second in both x and z, with no y speed,
        // spinning with the sign of its z speed.
        toy.GetComponent<RotateAroundParent>().Force();
        var rb = toy.GetComponent<Rigidbody>();
        Vector3 v = rb.velocity;
        Assert.True(Math.Abs(v.x) >= 5 && Math.Abs(v.z) >= 5 && v.y == 0);
        Assert.Equal(Math.Sign(v.z), Math.Sign(rb.angularVelocity.y));
        Col(toy).enabled = false;
        // The flight lasts between 0.38 and 0.63 s. After that the toy stops and its collider
        // comes back on.
        Engine.Run(0.38f);
        Assert.Equal(v, rb.velocity);
        Engine.Run(0.25f);
        Assert.Equal(Vector3.zero, rb.velocity); Assert.Equal(Vector3.zero, rb.angularVelocity);
        Assert.True(Col(toy).enabled);

        var look = held.GetComponent<RotateAroundParent>();
        // A held toy at (0, 0, -3) turns to face forward, toward its ring's centre. lookat is back
        // to false within 0.3 s.
        look.look();
        Engine.Step();
        Assert.True(look.lookat); Near(Vector3.forward, held.forward);
        Engine.Run(0.3f);
        Assert.False(look.lookat);
    }

    [Fact]
    public void MenuRingSpreadsWhilePressedAndSpins()
    {
        H.Fresh();
        MainMenuChar ring = null;
        H.Scene("MNMainMenu", () =>
        {
            var r = H.Obj("ring");
            for (int i = 0; i < 4; i++) H.Obj("c", H.Obj("toy", r.transform).transform);
            ring = r.Add<MainMenuChar>(c => c.rotationSpeed = 3);
        });
        H.Start("MNMainMenu");
        var child = ring.transform.GetChild(1);
        // At rest the four toys sit at radius 4 / 1.5. A press spreads them to 4 and release pulls
        // them back. With rotationSpeed 3 the ring has turned 9 degrees by the end.
        Near(new Vector3(0, 0, 4 / 1.5f), child.localPosition);
        Engine.Press(); Engine.Step();
        Near(new Vector3(0, 0, 4), child.localPosition);
        Engine.Release(); Engine.Step();
        Near(new Vector3(0, 0, 4 / 1.5f), child.localPosition);
        Near(9, ring.transform.localEulerAngles.y);
    }

    [Fact]
    public void JoysticksGiveUnitInputAndZeroOnRelease()
    {
        H.Fresh();
        MNFixedJoystick fix = null; MNFloatingJoystick flo = null;
        H.Scene("sticks", () => { fix = Stick<MNFixedJoystick>(); flo = Stick<MNFloatingJoystick>(); });
        H.Start("sticks");
        fix.OnPointerDown(At(150, 100));
        // The fixed stick reads the offset from the background centre over the 100 radius: (150,
        // 100) gives 0.5, and (100, 400), 300 up, clamps to 1.
        Near(new Vector3(0.5f, 0), new Vector3(fix.Horizontal, fix.Vertical));
        fix.OnDrag(At(100, 400));
        Near(new Vector3(0, 1), new Vector3(fix.Horizontal, fix.Vertical));
        fix.OnPointerUp(At(100, 400));
        Near(Vector3.zero, new Vector3(fix.Horizontal, fix.Vertical));

        // The floating stick hides its background until pressed and centres it on the press. A
        // drag from (300, 300) to (330, 340) then reads (0.3, 0.4) and moves the handle by (30,
        // 40).
        Assert.False(flo.background.gameObject.activeSelf);
        flo.OnPointerDown(At(300, 300));
        Assert.True(flo.background.gameObject.activeSelf);
        flo.OnDrag(At(330, 340));
        Near(new Vector3(0.3f, 0.4f), new Vector3(flo.Horizontal, flo.Vertical));
        Near(new Vector3(30, 40), flo.handle.anchoredPosition);
        flo.OnPointerUp(At(330, 340));
        Assert.False(flo.background.gameObject.activeSelf); Near(0, flo.Horizontal);
    }
}
