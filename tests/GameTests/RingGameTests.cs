using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The ring game: MNMainMenu (MNGlobal's menu) and MNSampleScene (the match).
public class RingGameTests
{
    static List<Sprite> sprites;

    static Text Txt(string n) => H.Obj(n).Add<Text>();
    static void Near(float want, float got) => Assert.True(Math.Abs(want - got) < 1e-3f, $"{want} != {got}");
    static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 1e-3f, $"{want} != {got}");
    static Sprite Sp(GameObject toy) => toy.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    static MNGlobal Menu()
    {
        MNGlobal g = null;
        H.Scene("MNMainMenu", () =>
        {
            var ring = H.Obj("PLayerMainMenu");
            for (int i = 0; i < 2; i++) H.Obj("toy", H.Obj("slot", ring.transform).transform).Add<SpriteRenderer>();
            g = H.MainCamera().Add<MNGlobal>(m =>
            {
                m.lockImage = H.Obj("lock"); m.newImage = H.Obj("new"); m.GetVideotoReward = H.Obj("video");
                m.CurrentReNum = new[] { 0, 3, 5 };
                m.CurrentNum = Txt("num"); m.CurrentRequire = Txt("req"); m.currentName = Txt("name");
                m.OurCharacterNumber = 3; m.OurCharacterSprites = sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
                m.PLayerMainMenu = ring;
            });
        });
        H.Start("MNMainMenu");
        return g;
    }

    static Sprite Preview(MNGlobal g, int i) => g.PLayerMainMenu.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite;

    // A toy: in a ring it is kinematic with its collider off; loose it is neither.
    static GameObject Toy(Transform ring)
    {
        var t = H.Obj("toy", ring, "Toy");
        t.Add<SphereCollider>(s => s.enabled = ring == null);
        t.Add<Rigidbody>(r => r.isKinematic = ring != null);
        t.Add<RotateAroundParent>();
        H.Obj("sprite", t.transform).Add<SpriteRenderer>();
        return t;
    }

    // A panel that MessageBehaviour or PlayerKilledMessage animates: a clear image, a shrunk child, a text under it.
    static GameObject Panel<T>(string n) where T : Component
    {
        var p = H.Obj(n);
        p.Add<Image>(i => i.color = new Color(1, 1, 1, 0));
        var inner = H.Obj("inner", p.transform);
        inner.transform.localScale = Vector3.zero;
        H.Obj("text", inner.transform).Add<Text>();
        p.Add<T>();
        return p;
    }

    class Match
    {
        public MNGlobal G; public MNCameraFollow Follow; public MNFixedJoystick Stick;
        public GameObject Player, Loose; public ChildBehaviour Ring;
        public List<ChildBehaviourAi> Ais = new List<ChildBehaviourAi>();
        public List<Text> Labels = new List<Text>();
    }

    // The match scene: the player (tag Player) and four rivals (tag Target), each a character whose
    // child 0 is its ring of toys and child 1 carries its NamePosition and particles, with a label
    // that TrackGameObject keeps over it; a loose toy; the joystick and the main camera's MNGlobal.
    static Match StartMatch(int playerToys, params int[] aiToys)
    {
        var m = new Match();
        H.Scene("MNSampleScene", () =>
        {
            var cam = H.MainCamera();
            m.Follow = cam.Add<MNCameraFollow>(f => { f.CameraSize = 10; f.FollowSmoothness = 0.5f; });
            var ps = Engine.Prefab("PsKill");
            var kill = Panel<PlayerKilledMessage>("UiKill");
            m.Stick = Stick<MNFixedJoystick>();
            var all = new List<GameObject>();
            for (int k = 0; k <= aiToys.Length; k++)
            {
                bool player = k == 0;
                var c = H.Obj(player ? "Player" : "Ai" + k, null, player ? "Player" : "Target");
                c.transform.position = new Vector3(k * 20, 0, 0);
                var ring = H.Obj("ring", c.transform);
                ring.Add<SphereCollider>(s => s.isTrigger = true);
                for (int i = 0; i < (player ? playerToys : aiToys[k - 1]); i++) Toy(ring.transform);
                var np = H.Obj("name", c.transform);
                np.Add<NamePosition>();
                H.Obj("ps", np.transform).Add<ParticleSystem>();
                m.Labels.Add(H.Obj(player ? "OurPlayerName" : "label").Add<Text>());
                m.Labels.Last().gameObject.Add<TrackGameObject>(t => t.TrackObject = np);
                if (player)
                {
                    c.Add<Rigidbody>(); c.Add<PlayerControl>(p => { p.Speed = 10; p.RotationSpeed = 2; });
                    m.Ring = ring.Add<ChildBehaviour>(b => b.PsKill = ps);
                    m.Player = c;
                }
                else
                {
                    c.Add<NavMeshAgent>(); c.Add<MNAiControl>(a => a.RotationSpeed = 2);
                    m.Ais.Add(ring.Add<ChildBehaviourAi>(b => { b.UiKill = kill; b.PsKill = ps; }));
                }
                all.Add(c);
            }
            m.Follow.FollowedObject = m.Player.transform;
            m.Loose = Toy(null);
            m.Loose.transform.position = new Vector3(5, 0, 5);
            GameObject Hidden(string n) { var o = H.Obj(n); o.SetActive(false); return o; }
            m.G = cam.Add<MNGlobal>(g =>
            {
                g.CurrentLevel = Txt("level"); g.timerText = Txt("timer"); g.allKilled = Txt("all"); g.myKilled = Txt("my");
                g.first = Txt("1").gameObject; g.second = Txt("2").gameObject; g.third = Txt("3").gameObject;
                g.fourth = Txt("4").gameObject; g.Fifth = Txt("5").gameObject;
                g.OurPlayers = all.ToArray();
                g.OurCharacterSprites = sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
                g.YouWon = Panel<MessageBehaviour>("YouWon"); g.YouLose = Panel<MessageBehaviour>("YouLose");
                g.TapToContinue = Hidden("Tap"); g.GetVideo = Hidden("Video");
            });
        });
        H.Start("MNSampleScene");
        return m;
    }

    static T Stick<T>() where T : MNJoystick => H.Obj("stick").Add<T>(j =>
    {
        j.background = H.Obj("bg").Add<RectTransform>();
        j.background.position = new Vector3(100, 100, 0);
        j.background.sizeDelta = new Vector2(200, 200);
        j.handle = H.Obj("handle").Add<RectTransform>();
    });

    static SphereCollider Col(Component ring) => ring.GetComponent<SphereCollider>();
    static SphereCollider Col(GameObject toy) => toy.GetComponent<SphereCollider>();
    static GameObject Char(Component ring) => ring.transform.parent.gameObject;
    static Image Img(GameObject panel) => panel.GetComponent<Image>();

    [Fact]
    public void MenuShowsNameRewardPreviewsAndProgress()
    {
        H.Fresh();
        PlayerPrefs.SetInt("videoAppear", 1); PlayerPrefs.SetInt("CurrentChar", 2); PlayerPrefs.SetInt("MyKilled", 2);
        var g = Menu();
        Assert.Equal("迷你", g.currentName.text);
        Assert.Equal("迷你", PlayerPrefs.GetString("MNName"));
        Assert.True(g.GetVideotoReward.activeSelf);
        Assert.Same(sprites[1], Preview(g, 0)); Assert.Same(sprites[1], Preview(g, 1));
        Assert.Equal("2/ 3", g.CurrentNum.text);
        Assert.Equal("累计击杀3个敌人解锁", g.CurrentRequire.text);
        Assert.True(g.lockImage.activeSelf); Assert.False(g.newImage.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DddOpensAToyOnceThenShowsItOpenAndBlanksToyOne()
    {
        H.Fresh();
        PlayerPrefs.SetString("MNName", "Ann"); PlayerPrefs.SetInt("CurrentChar", 2); PlayerPrefs.SetInt("MyKilled", 3);
        var g = Menu();
        Assert.Equal("Ann", g.currentName.text);
        Assert.False(g.GetVideotoReward.activeSelf);
        Assert.Equal("3/ 3", g.CurrentNum.text);
        Assert.False(g.lockImage.activeSelf); Assert.True(g.newImage.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("UnLock1")); Assert.Equal(1, PlayerPrefs.GetInt("CurrentUnlock"));
        g.DDD();
        Assert.False(g.newImage.activeSelf); Assert.Equal("", g.CurrentRequire.text);
        PlayerPrefs.SetInt("CurrentChar", 1);
        g.lockImage.SetActive(true); g.newImage.SetActive(true);
        g.DDD();
        Assert.Equal("", g.CurrentNum.text); Assert.Equal("", g.CurrentRequire.text);
        Assert.False(g.lockImage.activeSelf); Assert.False(g.newImage.activeSelf);
    }

    [Fact]
    public void ArrowsStepTheToyWrappingBothWays()
    {
        H.Fresh();
        PlayerPrefs.SetInt("CurrentChar", 2);
        var g = Menu();
        g.RightButtonPlus();
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentChar"));
        Assert.Same(sprites[2], Preview(g, 1));
        Assert.Equal("0/ 5", g.CurrentNum.text);
        g.RightButtonPlus();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentChar"));
        Assert.Same(sprites[0], Preview(g, 0));
        Assert.Equal("", g.CurrentNum.text);
        g.LeftButtonMinus();
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentChar"));
        g.LeftButtonMinus();
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChar"));
        Assert.Same(sprites[1], Preview(g, 0));
        Assert.Equal("0/ 3", g.CurrentNum.text);
    }

    [Fact]
    public void StartOpensTheMatchOnlyForAnOpenToy()
    {
        H.Fresh();
        PlayerPrefs.SetInt("CurrentChar", 2);
        var g = Menu();
        g.startgame();
        Engine.Step();
        Assert.Equal("MNMainMenu", H.ActiveScene);
        Assert.Equal(1, H.Asked("showToast", "该玩具未解锁"));
        PlayerPrefs.SetInt("UnLock1", 1);
        g.startgame();
        Engine.Step();
        Assert.Equal("MNSampleScene", H.ActiveScene);
        PlayerPrefs.DeleteKey("UnLock1"); PlayerPrefs.SetInt("CurrentChar", 1);
        g = Menu();
        g.startgame();
        Engine.Step();
        Assert.Equal("MNSampleScene", H.ActiveScene);
    }

    [Fact]
    public void NameEntrySavesTheNameOrTheDefault()
    {
        H.Fresh();
        var g = Menu();
        g.GetInput("Bob");
        Assert.Equal("Bob", PlayerPrefs.GetString("MNName"));
        g.GetInput("");
        Assert.Equal("迷你", PlayerPrefs.GetString("MNName"));
    }

    [Fact]
    public void MatchClockRanksAndIsWonWhenThePlayerLeadsAtZero()
    {
        H.Fresh();
        PlayerPrefs.SetInt("CurrentLevel", 3); PlayerPrefs.SetString("MNName", "Ann");
        var m = StartMatch(3, 2, 1, 0, 0);
        Assert.Equal("第 3 关", m.G.CurrentLevel.text);
        Engine.Run(1);
        Assert.Equal("1 : 29", m.G.timerText.text);
        Assert.Equal("1 - Ann (3)", m.G.first.GetComponent<Text>().text);
        Assert.Equal($"2 - {m.Labels[1].text} (2)", m.G.second.GetComponent<Text>().text);
        Assert.Equal($"3 - {m.Labels[2].text} (1)", m.G.third.GetComponent<Text>().text);
        Assert.EndsWith("(0)", m.G.Fifth.GetComponent<Text>().text);
        Engine.Run(89.5f, 0.25f);
        Assert.Equal("0 : 00", m.G.timerText.text);
        Assert.False(m.G.TapToContinue.activeSelf);
        Engine.Run(1.25f, 0.25f);
        Assert.True(m.G.TapToContinue.activeSelf);
        Assert.False(m.G.GetVideo.activeSelf);
        Assert.False(MNGlobal.gameStart);
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(1, H.Asked("show_Inter_Ad"));
        Near(0.5f, Img(m.G.YouWon).color.a);
        Near(1, m.G.YouWon.transform.GetChild(0).localScale.x);
        m.G.TapToContinueF();
        Engine.Step();
        Assert.Equal("MNMainMenu", H.ActiveScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MatchIsLostWhenARivalLeadsAtZeroAndAsksOneAdAMatch()
    {
        H.Fresh();
        PlayerPrefs.SetInt("videoAppear", 1);
        var m = StartMatch(1, 2, 0, 0, 0);
        Engine.Run(92, 0.25f);
        Assert.True(m.G.TapToContinue.activeSelf); Assert.True(m.G.GetVideo.activeSelf);
        Near(0.5f, Img(m.G.YouLose).color.a);
        Near(0, Img(m.G.YouWon).color.a);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel", 1));
        m.G.GameWin();
        Assert.Equal(1, H.Asked("show_Inter_Ad"));
    }

    [Fact]
    public void PlayerRingCollectsAToyAndDropsTheNewestOnAnyOtherContact()
    {
        H.Fresh();
        PlayerPrefs.SetInt("CurrentChar", 2);
        var m = StartMatch(2, 0, 0, 0, 0);
        Engine.Run(0.3f);
        var ring = m.Ring.transform;
        Assert.Same(sprites[0], Sp(ring.GetChild(0).gameObject));
        Near(new Vector3(4, 0, 0), ring.GetChild(0).localPosition);
        Near(new Vector3(-4, 0, 0), ring.GetChild(1).localPosition);
        m.Ring.SendMessage("OnTriggerStay", Col(m.Loose));
        Assert.Same(ring, m.Loose.transform.parent);
        Assert.True(m.Loose.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Col(m.Loose).enabled);
        Assert.Same(sprites[0], Sp(m.Loose));
        Near(4.05f, m.Ring.radius); Near(4.05f, Col(m.Ring).radius);
        Engine.Run(0.3f);
        Near(1.02f, m.Player.transform.localScale.x);
        Near(10.19f, m.Follow.CameraSize);
        float a = Mathf.PI * 4 / 3;
        Near(new Vector3(Mathf.Cos(a), 0, Mathf.Sin(a)) * 4.05f, m.Loose.transform.localPosition);

        var wall = H.Obj("wall").Add<BoxCollider>();
        m.Ring.SendMessage("OnTriggerStay", wall);
        Assert.Null(m.Loose.transform.parent);
        Assert.False(m.Loose.GetComponent<Rigidbody>().isKinematic);
        Assert.NotEqual(Vector3.zero, m.Loose.GetComponent<Rigidbody>().velocity);
        Near(4f, m.Ring.radius);
        Near(new Vector3(-4, 0, 0), ring.GetChild(1).localPosition);
        Engine.Run(0.3f);
        Near(1f, m.Player.transform.localScale.x);
        Near(10f, m.Follow.CameraSize);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EmptyPlayerRingIsKnockedOutOnlyByATargetHoldingMore()
    {
        H.Fresh();
        var m = StartMatch(0, 0, 1, 0, 0);
        m.Ring.SendMessage("OnTriggerStay", Col(m.Ais[0]));
        Assert.True(m.Player.activeSelf);
        m.Ring.SendMessage("OnTriggerStay", Col(m.Ais[1]));
        Assert.False(m.Player.activeSelf);
        Assert.NotNull(GameObject.Find("PsKill(Clone)"));
        Assert.True(m.G.TapToContinue.activeSelf);
        Assert.False(MNGlobal.gameStart);
    }

    [Fact]
    public void PressSpreadsTheRingAndZoomsOutReleasePullsItInAndItSpins()
    {
        H.Fresh();
        PlayerPrefs.SetInt("CurrentChar", 2); PlayerPrefs.SetInt("UnLock1", 1);
        var m = StartMatch(2, 0, 0, 0, 0);
        Engine.Run(0.3f);
        var ring = m.Ring.transform;
        Assert.Same(sprites[1], Sp(ring.GetChild(1).gameObject));
        var ps = m.Player.transform.GetChild(1).GetChild(0).GetComponent<ParticleSystem>();
        float y = ring.localEulerAngles.y;
        Engine.Press(); Engine.Step();
        Near((y + 2) % 360, ring.localEulerAngles.y);
        Near(15, m.Follow.CameraSize);
        Assert.False(ps.isPlaying);
        Near(new Vector3(-4, 0, 0), ring.GetChild(1).localPosition);
        Engine.Release(); Engine.Step();
        Near(10, m.Follow.CameraSize);
        Assert.True(ps.isPlaying);
        Near(new Vector3(-2, 0, 0), ring.GetChild(1).localPosition);
    }

    [Fact]
    public void RivalsKnockedOutCountKillsOnlyForThePlayerAndTheLastOutWins()
    {
        H.Fresh();
        UnityEngine.Random.InitState(3);
        var m = StartMatch(2, 0, 0, 0, 1);
        var g = m.G;
        Assert.Equal(4, g.NumberOfPlayers);
        Assert.Contains(Sp(m.Ais[3].transform.GetChild(0).gameObject), sprites);
        var kill = m.Ais[0].UiKill;
        m.Ais[0].SendMessage("OnTriggerStay", Col(m.Ring));
        Assert.False(Char(m.Ais[0]).activeSelf);
        Assert.Equal(m.Labels[1].text, kill.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal(3, g.NumberOfPlayers); Assert.Equal(1, g.NumberOfMykilled); Assert.Equal(1, PlayerPrefs.GetInt("MyKilled"));
        Assert.Equal("总击败数 : 6", g.allKilled.text); Assert.Equal("击败数 : 1", g.myKilled.text);
        Engine.Run(0.55f);
        Near(0.5f, Img(kill).color.a); Near(1, kill.transform.GetChild(0).localScale.x);
        Engine.Run(2.1f);
        Near(0, Img(kill).color.a); Near(0, kill.transform.GetChild(0).localScale.x);

        m.Ais[1].SendMessage("OnTriggerStay", Col(m.Ais[3]));
        Assert.False(Char(m.Ais[1]).activeSelf);
        Assert.Equal(2, g.NumberOfPlayers); Assert.Equal(1, g.NumberOfMykilled); Assert.Equal(1, PlayerPrefs.GetInt("MyKilled"));
        Assert.Equal("总击败数 : 7", g.allKilled.text); Assert.Equal("击败数 : 1", g.myKilled.text);

        m.Ais[2].SendMessage("OnTriggerStay", Col(m.Ring));
        m.Ais[3].SendMessage("OnTriggerStay", Col(m.Ring));
        Assert.Equal(0, m.Ais[3].transform.childCount);
        Assert.True(Char(m.Ais[3]).activeSelf);
        Engine.Run(0.3f);
        Near(0.98039216f, Char(m.Ais[3]).transform.localScale.x);
        Assert.False(g.TapToContinue.activeSelf);
        m.Ais[3].SendMessage("OnTriggerStay", Col(m.Ring));
        Assert.Equal(0, g.NumberOfPlayers); Assert.Equal(3, PlayerPrefs.GetInt("MyKilled"));
        Assert.True(g.TapToContinue.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        string clock = g.timerText.text;
        Engine.Run(92, 0.25f);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(clock, g.timerText.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayerMovesByTheStickAndRivalsWanderAndChaseToysWhileTheMatchRuns()
    {
        H.Fresh();
        UnityEngine.Random.InitState(5);
        var m = StartMatch(0, 0, 0, 0, 0);
        var ai = Char(m.Ais[0]).GetComponent<MNAiControl>();
        ai.wanderRadius = 30;
        var agent = ai.GetComponent<NavMeshAgent>();
        m.Stick.OnPointerDown(At(150, 100));
        Engine.Run(0.5f);
        Near(new Vector3(5, 0, 0), m.Player.GetComponent<Rigidbody>().velocity);
        Assert.True(m.Player.transform.position.x > 2);
        Vector3 was = ai.transform.position;
        Engine.Run(1);
        Assert.NotEqual(was, ai.transform.position);
        m.Loose.transform.position = new Vector3(40, 0, 9);
        ai.SendMessage("OnTriggerEnter", Col(m.Loose));
        Engine.Step();
        Near(new Vector3(40, 0, 9), agent.destination);
        m.G.GameOver();
        Engine.Step();
        Assert.Equal(Vector3.zero, m.Player.GetComponent<Rigidbody>().velocity);
        ai.tracking = false;
        m.Loose.transform.position = new Vector3(-9, 0, -9);
        ai.SendMessage("OnTriggerEnter", Col(m.Loose));
        var dest = agent.destination;
        Engine.Run(0.2f);
        Assert.Equal(dest, agent.destination);
    }

    [Fact]
    public void LabelsNameCharactersAndFollowThemAndTheCameraFollowsThePlayer()
    {
        H.Fresh();
        PlayerPrefs.SetString("MNName", "Ann");
        var m = StartMatch(0, 0, 0, 0, 0);
        var names = System.IO.File.ReadAllLines(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "OurListOfNames.txt"));
        Assert.Equal("Ann", m.Labels[0].text);
        Assert.Contains(m.Labels[2].text, names);
        Assert.Equal(m.Labels[2].text, Char(m.Ais[1]).transform.GetChild(1).GetComponent<NamePosition>().name);
        m.Player.transform.position = new Vector3(3, 0, 4);
        m.Follow.CameraSize = 20;
        Engine.Run(2);
        var cam = Camera.main;
        Near(new Vector3(3, 16.42f, 4), cam.transform.position);
        Near(20, cam.orthographicSize);
        Near(cam.WorldToScreenPoint(Char(m.Ais[1]).transform.position), m.Labels[2].transform.position);
        Char(m.Ais[1]).SetActive(false);
        Engine.Step();
        Near(cam.WorldToScreenPoint(new Vector3(10000, 0, 0)), m.Labels[2].transform.position);
    }

    [Fact]
    public void DroppedToyFliesOffThenStopsAndLookFacesItsRing()
    {
        H.Fresh();
        UnityEngine.Random.InitState(7);
        GameObject toy = null, held = null;
        H.Scene("toys", () => { toy = Toy(null); held = Toy(H.Obj("ring").transform); held.transform.localPosition = new Vector3(0, 0, -3); });
        H.Start("toys");
        toy.GetComponent<RotateAroundParent>().Force();
        var rb = toy.GetComponent<Rigidbody>();
        Vector3 v = rb.velocity;
        Assert.True(Math.Abs(v.x) >= 5 && Math.Abs(v.z) >= 5 && v.y == 0, v.ToString());
        Assert.Equal(Math.Sign(v.z), Math.Sign(rb.angularVelocity.y));
        toy.GetComponent<SphereCollider>().enabled = false;
        Engine.Run(0.38f);
        Assert.Equal(v, rb.velocity);
        Assert.False(toy.GetComponent<SphereCollider>().enabled);
        Engine.Run(0.25f);
        Assert.Equal(Vector3.zero, rb.velocity); Assert.Equal(Vector3.zero, rb.angularVelocity);
        Assert.True(toy.GetComponent<SphereCollider>().enabled);

        var look = held.GetComponent<RotateAroundParent>();
        look.look();
        Engine.Step();
        Assert.True(look.lookat);
        Near(Vector3.forward, held.transform.forward);
        Engine.Run(0.3f);
        Assert.False(look.lookat);
    }

    [Fact]
    public void MenuRingRestsAtTwoThirdsSpreadsWhilePressedAndSpins()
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
        Near(new Vector3(0, 0, 4 / 1.5f), child.localPosition);
        Engine.Press(); Engine.Step();
        Near(new Vector3(0, 0, 4), child.localPosition);
        Engine.Release(); Engine.Step();
        Near(new Vector3(0, 0, 4 / 1.5f), child.localPosition);
        Near(9, ring.transform.localEulerAngles.y);
    }

    [Fact]
    public void JoysticksGiveInputWithinTheUnitCircleAndZeroOnRelease()
    {
        H.Fresh();
        MNFixedJoystick fix = null; MNFloatingJoystick flo = null;
        H.Scene("sticks", () => { fix = Stick<MNFixedJoystick>(); flo = Stick<MNFloatingJoystick>(); });
        H.Start("sticks");
        fix.OnPointerDown(At(150, 100));
        Near(0.5f, fix.Horizontal); Near(0, fix.Vertical);
        fix.OnDrag(At(100, 400));
        Near(0, fix.Horizontal); Near(1, fix.Vertical);
        fix.OnPointerUp(At(100, 400));
        Near(0, fix.Horizontal); Near(0, fix.Vertical);

        Assert.False(flo.background.gameObject.activeSelf);
        flo.OnPointerDown(At(300, 300));
        Assert.True(flo.background.gameObject.activeSelf);
        Near(new Vector3(300, 300, 0), flo.background.position);
        flo.OnDrag(At(303, 304));
        Near(0.6f, flo.Horizontal); Near(0.8f, flo.Vertical);
        flo.OnPointerUp(At(303, 304));
        Assert.False(flo.background.gameObject.activeSelf);
        Near(0, flo.Horizontal); Near(0, flo.Vertical);
    }
}
