using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The tail game: MainMenu (IXMEDEXGlobal on the camera), SampleScene (solo) and TEAM.
public class TailGameTests
{
    static IXMEDEXGlobal g;
    static GameObject[] snakes, rows;
    static GameObject player;
    static IXMEDEXFloatingJoystick joy;

    static void Run(float s) => Engine.Run(s, 0.125f);
    static Transform Head(GameObject s) => s.transform.GetChild(0);
    static SpriteRenderer Face(GameObject s) => Head(s).GetChild(0).GetComponent<SpriteRenderer>();
    static HeadBehaviour Saved(GameObject s) => Head(s).GetChild(0).GetComponent<HeadBehaviour>();
    static string Name(GameObject s) => Head(s).GetChild(0).GetChild(0).GetComponent<IXMEDEXNamePosition>().name;
    static TailCollectingAi Tca(GameObject s) => Head(s).GetComponent<TailCollectingAi>();
    static void Touch(GameObject s, Component o) => Head(s).gameObject.SendMessage("OnTriggerEnter", o.GetComponent<Collider>());
    static GameObject Tail(Vector3 p) => Object.Instantiate(g.Childs, p, Quaternion.identity);
    static string Row(int i, int c) => rows[i].transform.GetChild(c).GetComponent<Text>().text;
    static PointerEventData Ptr(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
    static Text Txt(string n, Transform p = null) => H.Obj(n, p).Add<Text>();
    static GameObject Off(string n) { var o = H.Obj(n); o.SetActive(false); return o; }
    static List<Sprite> Sprites(string k) => Enumerable.Range(1, 15).Select(i => new Sprite { name = k + i }).ToList();

    static IXMEDEXGlobal Menu()
    {
        var cam = H.MainCamera();
        cam.Add<Service>();
        var pm = H.Obj("PlayerPreview");
        pm.Add<SpriteRenderer>();
        pm.Add<SpriteChanger>(s => { s.EyeOpened = Sprites("EyeOpened"); s.EyeClosed = Sprites("EyeClosed"); });
        H.Obj("Right").Add<SpriteRenderer>().gameObject.Add<RightButton>(b => { b.Clr = Color.red; b.Clrnrml = Color.white; });
        H.Obj("Left").Add<SpriteRenderer>().gameObject.Add<LeftButton>(b => { b.Clr = Color.red; b.Clrnrml = Color.white; });
        Txt("LastScore").gameObject.Add<ScoreTexting>();
        return cam.Add<IXMEDEXGlobal>(x =>
        {
            x.GetAward = Off("Award"); x.FirstStart = Off("FirstStart"); x.Arrow = Off("Arrow");
            x.LockText = Txt("Lock"); x.CoinShowText = Txt("Coin"); x.nameText = Txt("Name"); x.playermainmenu = pm;
        });
    }

    static void StartMenu()
    {
        H.Fresh();
        H.Scene("MainMenu", () => g = Menu());
        H.Start("MainMenu");
    }

    // One snake as the scene holds it: root (PlayerController or AiControl) > head (TailCollecting*) >
    // face (sprite, HeadBehaviour) > name anchor and sparks; a screen label tracks the anchor.
    static GameObject Snake(string n, float x, bool team, ParticleSystem burst)
    {
        bool me = n == "Player";
        var root = H.Obj(n, null, me ? "Player" : "Ai");
        root.transform.position = new Vector3(x, 0, x);
        var head = H.Obj("Head", root.transform);
        var face = H.Obj("Face", head.transform);
        face.Add<SpriteRenderer>(); face.Add<HeadBehaviour>();
        var anchor = H.Obj("NameAnchor", face.transform);
        anchor.Add<IXMEDEXNamePosition>();
        H.Obj("Sparks", face.transform).Add<ParticleSystem>();
        if (team) H.Obj("Slot", root.transform); // TEAM snakes keep a second child: the deposits count tails from child 2
        head.Add<Rigidbody>();
        Txt(me ? "OurPlayerName" : "Label").gameObject.Add<IXMEDEXTrackGameObject>(t => { t.TrackObject = anchor; t.Offset = Vector3.up; });
        if (me)
        {
            head.Add<AudioSource>();
            head.Add<TailCollecting>(t => { t.Image1 = Off("Hint2"); t.Image2 = Off("Hint3"); t.SizeUp = H.Obj("SizeUp"); t.SizeUp.Add<SpriteRenderer>(); t.Su = Txt("Su").gameObject; t.psCollecting = burst; });
            root.Add<PlayerController>(p => { p.BodyParts.Add(head.transform); p.SpeedOfBigCube = 5; p.IdleFollowSpeed = 2; p.MoveFollowSpeed = 10; });
        }
        else
        {
            head.Add<NavMeshAgent>();
            head.Add<TailCollectingAi>(t => t.psCollecting = burst.gameObject);
            root.Add<AiControl>(a => { a.BodyParts.Add(head.transform); a.wanderRadius = 5; a.wanderSpeed = 5; });
        }
        return root;
    }

    static void Match(bool team)
    {
        var tail = Engine.Prefab("Tail");
        tail.tag = "Tail";
        H.Obj("Sprite", tail.transform).Add<SpriteRenderer>(r => r.color = Color.black);
        tail.Add<BoxCollider>();
        var space = Engine.Prefab("Space");
        space.tag = "Spaces";
        space.Add<BoxCollider>(); space.Add<SpaceType>();
        var burst = Engine.Prefab("Burst").Add<ParticleSystem>();
        joy = H.Obj("Joystick").Add<IXMEDEXFloatingJoystick>(j => { j.background = H.Obj("Bg", j.transform).Add<RectTransform>(); j.handle = H.Obj("Handle", j.background).Add<RectTransform>(); });
        var names = team ? new[] { "Player", "Friend1", "Enemy1", "Enemy Boss" } : new[] { "Player" }.Concat(Enumerable.Range(1, 9).Select(i => "Ai" + i));
        snakes = names.Select((n, i) => Snake(n, 100 * i, team, burst)).ToArray();
        player = snakes[0];
        var text1 = Off("Hint1");
        var hand = Off("Hand");
        hand.Add<IXMEDEXDestroyAfterTime>(d => { d.Fjoy = joy.gameObject; d.ObjText1 = text1; d.ObjImage1 = player.GetComponentInChildren<TailCollecting>().Image1; });
        var canvas = H.Obj("Canvas");
        canvas.Add<Animation>();
        H.Obj("Top", canvas.transform);
        rows = "first second third four five six seven eight nine ten".Split(' ').Select(n =>
        {
            var r = H.Obj(n);
            r.Add<RectTransform>();
            Txt("Rank", r.transform); Txt("Count", r.transform); H.Obj("Crown", r.transform);
            r.Add<ButtonEffect>(b => b.enabled = false);
            return r;
        }).ToArray();
        var cam = H.MainCamera();
        cam.Add<IXMEDEXCameraFollow>(f => { f.FollowedObject = Head(player); f.Yoffset = 20; f.Smoothness = 0.1f; });
        g = cam.Add<IXMEDEXGlobal>(x =>
        {
            foreach (var f in typeof(IXMEDEXGlobal).GetFields().Where(f => f.FieldType == typeof(List<Sprite>))) f.SetValue(x, Sprites(f.Name));
            for (int i = 0; i < 10; i++) typeof(IXMEDEXGlobal).GetField(rows[i].name).SetValue(x, rows[i]);
            x.Space = Enumerable.Repeat(space, 15).ToList();
            x.Childs = tail; x.StartingchildinSoloScene = x.StartingchildinTeamScene = 3;
            x.Fjoy = joy.gameObject; x.ObjHand = hand; x.ObjText1 = text1;
            x.timerText = Txt("Timer"); x.Score = Txt("Score"); x.timeleftText = Off("TimeLeft"); x.timeleftText.Add<Text>(); x.timeLEFTIMAGE = Off("TimeLeftImage");
            x.RankingText = rows; x.OurPlayers = snakes.ToArray(); x.mainmenu = Off("MainMenuButton"); x.EndWatch = Off("EndWatch");
        });
    }

    static void StartMatch(bool team, bool firstGame = false)
    {
        H.Fresh();
        Random.InitState(7);
        if (!firstGame) PlayerPrefs.SetInt("IXMEDEXFirstGame", 1);
        H.Scene(team ? "TEAM" : "SampleScene", () => Match(team));
        H.Start(team ? "TEAM" : "SampleScene");
    }

    [Fact]
    public void MenuShowsCoinNameLockHintRewardAndLastScore()
    {
        H.Fresh();
        H.Scene("MainMenu", () => g = Menu());
        PlayerPrefs.SetInt("Coin", 120); PlayerPrefs.SetInt("CurrentChar", 2); PlayerPrefs.SetInt("MyLastScore", 7);
        GlobalValue.VideoAppear = 1;
        H.Start("MainMenu");
        Assert.Equal(("120", "小可爱", "100"), (g.CoinShowText.text, g.nameText.text, g.LockText.text));
        Assert.True(g.LockText.gameObject.activeSelf && g.FirstStart.activeSelf && g.Arrow.activeSelf && g.GetAward.activeSelf);
        Assert.Equal("上局得分 : 7", GameObject.Find("LastScore").GetComponent<Text>().text);

        PlayerPrefs.SetInt("CurrentChar", 1); PlayerPrefs.SetInt("IXMEDEXFirstGame", 1); PlayerPrefs.SetString("IXMEDEXName", "Bob");
        GlobalValue.VideoAppear = 0;
        g.manimen();
        Engine.Run(0.05f);
        Assert.Equal("Bob", g.nameText.text);
        Assert.False(g.LockText.gameObject.activeSelf || g.FirstStart.activeSelf || g.Arrow.activeSelf || g.GetAward.activeSelf);
    }

    [Fact]
    public void SkinArrowsWrapUpdatePreviewAndLockAndFlash()
    {
        H.Fresh();
        PlayerPrefs.SetInt("CurrentCharlock3", 1);
        H.Scene("MainMenu", () => g = Menu());
        H.Start("MainMenu");
        var preview = g.playermainmenu.GetComponent<SpriteRenderer>();
        Assert.Equal("EyeClosed1", preview.sprite.name);
        Engine.Run(0.25f);
        Assert.Equal("EyeOpened1", preview.sprite.name);
        (int, string, bool) Seen() => (PlayerPrefs.GetInt("CurrentChar"), preview.sprite.name, g.LockText.gameObject.activeSelf);
        g.RightButtonPlus(); Assert.Equal((2, "EyeOpened2", true), Seen());
        g.RightButtonPlus(); Assert.Equal((3, "EyeOpened3", false), Seen());
        g.RightButtonPlus(); Assert.Equal((1, "EyeOpened1", false), Seen());
        g.LeftButtonMinus(); Assert.Equal((3, "EyeOpened3", false), Seen());

        var right = GameObject.Find("Right");
        var left = GameObject.Find("Left");
        right.SendMessage("OnMouseDown");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentChar")); // no first game yet
        PlayerPrefs.SetInt("IXMEDEXFirstGame", 1);
        right.SendMessage("OnMouseDown");
        Assert.Equal((1, Color.red), (PlayerPrefs.GetInt("CurrentChar"), right.GetComponent<SpriteRenderer>().color));
        left.SendMessage("OnMouseDown");
        Assert.Equal((3, Color.red), (PlayerPrefs.GetInt("CurrentChar"), left.GetComponent<SpriteRenderer>().color));
        Engine.Run(0.15f);
        Assert.Equal(Color.white, right.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void UnlockSpendsHundredCoinsOrToastsShort()
    {
        H.Fresh();
        PlayerPrefs.SetInt("Coin", 150); PlayerPrefs.SetInt("CurrentChar", 2);
        GlobalValue.VideoAppear = 1;
        H.Scene("MainMenu", () => g = Menu());
        H.Start("MainMenu");
        g.UnLockSkin();
        Assert.Equal((50, "50", 1, false), (PlayerPrefs.GetInt("Coin"), g.CoinShowText.text, PlayerPrefs.GetInt("CurrentCharlock2"), g.LockText.gameObject.activeSelf));
        g.RightButtonPlus();
        g.UnLockSkin();
        Assert.Equal((50, 0, true), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("CurrentCharlock3"), g.LockText.gameObject.activeSelf));
        Assert.Equal((1, 1), (H.Asked("showToast", "金币不足"), H.Asked("show_Inter_Video_Ad", 7)));
    }

    [Fact]
    public void NameEntrySavesNameOrDefault()
    {
        StartMenu();
        g.GetInput("Bob");
        Assert.Equal("Bob", PlayerPrefs.GetString("IXMEDEXName"));
        g.GetInput("");
        Assert.Equal("小可爱", PlayerPrefs.GetString("IXMEDEXName"));
    }

    [Fact]
    public void StartButtonsOpenMatchesOnlyWithAnOpenSkin()
    {
        StartMenu();
        PlayerPrefs.SetInt("CurrentChar", 2);
        GlobalValue.VideoAppear = 1;
        g.startgame(); g.startgameTeam();
        Engine.Step();
        Assert.Equal("MainMenu", H.ActiveScene);
        Assert.Equal((2, 2), (H.Asked("showToast", "该皮肤未解锁"), H.Asked("show_Inter_Video_Ad", 7)));
        PlayerPrefs.SetInt("CurrentCharlock2", 1);
        g.startgame();
        Engine.Step();
        Assert.Equal("SampleScene", H.ActiveScene);
        H.Start("MainMenu");
        g.startgameTeam();
        Engine.Step();
        Assert.Equal("TEAM", H.ActiveScene);
    }

    [Fact]
    public void SoloMatchClockRankingAndEnd()
    {
        H.Fresh();
        PlayerPrefs.SetInt("IXMEDEXFirstGame", 1); PlayerPrefs.SetInt("Coin", 10); PlayerPrefs.SetString("IXMEDEXName", "Bob");
        GlobalValue.VideoAppear = 1;
        H.Scene("SampleScene", () => Match(false));
        H.Start("SampleScene");
        for (int i = 0; i < 10; i++) Saved(snakes[i]).MyTailSaved = i == 0 ? 5 : 2 * i - 2;
        Run(1.5f);
        Assert.Equal("1:54", g.timerText.text);
        Run(1);
        Assert.Equal(("1: " + Name(snakes[9]) + " (16)", "X16"), (Row(0, 0), Row(0, 1)));
        Assert.Equal(("7: Bob (5)", "X5"), (Row(6, 0), Row(6, 1)));
        Run(102);
        Assert.False(g.timeleftText.activeSelf);
        Run(1);
        Assert.Equal((true, "0:10"), (g.timeleftText.activeSelf, g.timeleftText.GetComponent<Text>().text));
        Assert.Equal(0, H.Asked("show_Inter_Ad"));
        Run(11);
        Assert.Equal((15, 1), (PlayerPrefs.GetInt("Coin"), H.Asked("show_Inter_Ad")));
        Assert.True(g.mainmenu.activeSelf && g.EndWatch.activeSelf && !g.timeleftText.activeSelf && !IXMEDEXGlobal.gameStart);
        Assert.True(GameObject.Find("Canvas").GetComponent<Animation>().isPlaying);
        Assert.All(snakes.Skip(1), s => Assert.False(Head(s).GetComponent<NavMeshAgent>().enabled));
        Assert.True(rows[6].transform.localScale.x > 1.01f && rows[5].transform.localScale.x == 1); // the player's row pulses
        Assert.Empty(Engine.Errors);
        g.manimen();
        Engine.Step();
        Assert.Equal("MainMenu", H.ActiveScene);
    }

    [Fact]
    public void TailsSpawnAndFirstGameHintsLeadToTheFirstDeposit()
    {
        StartMatch(false, firstGame: true);
        var tails = GameObject.FindGameObjectsWithTag("Tail");
        Assert.Equal(3, tails.Length);
        Assert.All(tails, t => Assert.True(t.transform.position.magnitude <= 80));
        Run(10);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Tail").Length, 13, 23);
        var tc = Head(player).GetComponent<TailCollecting>();
        Assert.True(!g.Fjoy.activeSelf && g.ObjHand.activeSelf && g.ObjText1.activeSelf && !tc.Image1.activeSelf);
        Engine.Press(new Vector3(500, 500));
        Engine.Step();
        Assert.True(g.Fjoy.activeSelf && !g.ObjText1.activeSelf && tc.Image1.activeSelf && g.ObjHand == null);
        Touch(player, tails[0].transform);
        Assert.True(!tc.Image1.activeSelf && tc.Image2.activeSelf);
        Touch(player, player.transform.GetChild(1));
        Assert.Equal((false, 1), (tc.Image2.activeSelf, PlayerPrefs.GetInt("IXMEDEXFirstGame")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void JoystickSteersHeadOnlyWithBothAxesAndBodyFollows()
    {
        StartMatch(false);
        var rb = Head(player).GetComponent<Rigidbody>();
        joy.OnPointerDown(Ptr(500, 500));
        joy.OnDrag(Ptr(600, 500));
        Engine.Step(0.02f);
        Assert.Equal(Vector3.zero, rb.velocity);
        joy.OnDrag(Ptr(600, 600));
        Engine.Step(0.02f);
        Assert.True((rb.velocity - new Vector3(3.5355f, 0, 3.5355f)).magnitude < 1e-3f);
        joy.OnPointerUp(Ptr(600, 600));
        Engine.Step(0.02f);
        var part = Tail(rb.position + new Vector3(2, 0, 0)).transform;
        Touch(player, part);
        float Gap() => (part.position - rb.position).magnitude;
        Engine.Press();
        Engine.Step(0.02f);
        Assert.Equal(1f, Gap(), 3); // held: half the gap (capped)
        Engine.Release();
        Engine.Step(0.02f);
        Assert.Equal(1f - 0.02f * 4 * 2, Gap(), 3); // idle speed 2
    }

    [Fact]
    public void PlayerCollectsStealsAndDepositsTails()
    {
        StartMatch(false);
        var pc = player.GetComponent<PlayerController>();
        var loose = Tail(new Vector3(1, 0, 0));
        Touch(player, loose.transform);
        Assert.Equal((player.transform, 2, "Tail1", Color.white, "EyeHappy1"), (loose.transform.parent, pc.BodyParts.Count, loose.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name, loose.transform.GetChild(0).GetComponent<SpriteRenderer>().color, Face(player).sprite.name));
        var ai = snakes[1];
        var taken = Tail(Head(ai).position);
        Touch(ai, taken.transform);
        Assert.Contains(taken.transform, ai.GetComponent<AiControl>().BodyParts);
        Touch(player, taken.transform);
        Assert.Equal((player.transform, 3), (taken.transform.parent, pc.BodyParts.Count));
        Assert.Equal(5.3f, pc.SpeedOfBigCube, 3);
        Assert.DoesNotContain(taken.transform, ai.GetComponent<AiControl>().BodyParts);
        Touch(player, ai.transform.GetChild(1)); // another's base: nothing
        Touch(player, player.transform.GetChild(1));
        Engine.Run(0.6f);
        Assert.Equal((2, 2, "当前分数 : 2", 2, "+2", 8f), (Saved(player).MyTailSaved, g.CurrentScore, g.Score.text, PlayerPrefs.GetInt("MyLastScore"), Head(player).GetComponent<TailCollecting>().Su.GetComponent<Text>().text, pc.SpeedOfBigCube));
        Assert.Equal((2, 1), (player.transform.childCount, pc.BodyParts.Count));
        Engine.Run(0.4f);
        Assert.Equal(1.04f, player.transform.GetChild(1).localScale.x, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AiGoesForNearTailsReturnsAfterThreeAndDeposits()
    {
        StartMatch(false);
        var ai = snakes[1];
        var ac = ai.GetComponent<AiControl>();
        var head = Head(ai);
        var start = head.position;
        Run(1);
        Assert.NotEqual(start, head.position); // wanders
        Tail(head.position + new Vector3(25, 0, 0));
        Engine.Step();
        Assert.False(ac.tracking);
        for (int k = 0; k < 3; k++)
        {
            var t = Tail(head.position + new Vector3(0, 0, 15));
            Engine.Step();
            Assert.Same(t, ac.Target);
            float d = Vector3.Distance(head.position, t.transform.position);
            Run(0.5f);
            Assert.True(Vector3.Distance(head.position, t.transform.position) < d - 1);
            Touch(ai, t.transform);
            Engine.Step();
            Assert.Equal((ai.transform, Tca(ai).MyTail, false), (t.transform.parent, t.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite, ac.tracking));
        }
        Assert.True(ac.BackToBase);
        var home = ai.transform.GetChild(1);
        float b = Vector3.Distance(head.position, home.position);
        Run(0.5f);
        Assert.True(Vector3.Distance(head.position, home.position) < b - 1);
        Touch(ai, home);
        Engine.Run(0.6f);
        Assert.Equal((3, false, 0, 2), (Saved(ai).MyTailSaved, ac.BackToBase, ac.nailPurchased, ai.transform.childCount));
        var mine = Tail(Head(player).position);
        Touch(player, mine.transform);
        Touch(ai, mine.transform); // steals from the player
        Assert.Equal((ai.transform, 1), (mine.transform.parent, player.GetComponent<PlayerController>().BodyParts.Count));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TeamSidesShareLooksStealOnlyFromTheOtherAndEndByAlliance()
    {
        H.Fresh();
        IXMEDEXGlobal.Alliance = 5; // left over from an earlier match
        PlayerPrefs.SetInt("IXMEDEXFirstGame", 1); PlayerPrefs.SetInt("Coin", 3); PlayerPrefs.SetInt("CurrentChar", 2);
        H.Scene("TEAM", () => Match(true));
        H.Start("TEAM");
        GameObject friend = snakes[1], enemy = snakes[2], boss = snakes[3];
        var home = player.GetComponent<PlayerController>().TeamBase;
        var away = enemy.GetComponent<AiControl>().TeamBase;
        Assert.Equal((1, 0), (home.GetComponent<SpaceType>().type, away.GetComponent<SpaceType>().type));
        Assert.Same(home, friend.GetComponent<AiControl>().TeamBase);
        Assert.Same(away, boss.GetComponent<AiControl>().TeamBase);
        Assert.Equal((1, "Tail2", "EyeClosed2"), (Tca(friend).enemy, Tca(friend).MyTail.name, Face(friend).sprite.name));
        Assert.Equal((0, Tca(boss).MyTail, Tca(boss).MyEyeOpened), (Tca(enemy).enemy, Tca(enemy).MyTail, Tca(enemy).MyEyeOpened));

        Transform t1 = Tail(Vector3.zero).transform, t2 = Tail(Vector3.zero).transform;
        Touch(friend, t1);
        Touch(player, t1); // an ally's: kept
        Touch(player, t2);
        Touch(friend, t2);
        Assert.Equal((friend.transform, player.transform), (t1.parent, t2.parent));
        Touch(enemy, t1); Touch(enemy, t2);
        Assert.Equal((enemy.transform, enemy.transform), (t1.parent, t2.parent));
        Touch(player, t1); Touch(friend, t2);
        Assert.Equal((player.transform, friend.transform), (t1.parent, t2.parent));
        Touch(enemy, Tail(Vector3.zero).transform);
        Touch(player, away.transform); Touch(enemy, home.transform); // the other side's base: nothing
        Touch(player, home.transform); Touch(friend, home.transform); Touch(enemy, away.transform);
        Engine.Run(0.6f);
        Assert.Equal((2, 1, 1, 1), (IXMEDEXGlobal.Alliance, IXMEDEXGlobal.Enemy, Saved(player).MyTailSaved, Saved(friend).MyTailSaved));

        Run(2);
        Assert.Equal(("1: 友军联盟 (2)", "X1", "2: 敌军联盟 (1)"), (Row(0, 0), Row(0, 1), Row(1, 0)));
        Run(114);
        Assert.Equal((4, 1), (PlayerPrefs.GetInt("Coin"), H.Asked("show_Inter_Ad")));
        Assert.True(g.mainmenu.activeSelf && !g.EndWatch.activeSelf && !GameObject.Find("Canvas").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(rows[0].transform.GetChild(1).gameObject.activeSelf && !rows[1].transform.GetChild(1).gameObject.activeSelf && !rows[1].transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal(new Vector2(0.5f, 1), ((RectTransform)rows[0].transform).anchorMin);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LabelsNameSnakesAndFollowThemAsTheCameraFollowsThePlayer()
    {
        H.Fresh();
        Random.InitState(7);
        PlayerPrefs.SetInt("IXMEDEXFirstGame", 1); PlayerPrefs.SetString("IXMEDEXName", "Bob");
        H.Scene("SampleScene", () => Match(false));
        H.Start("SampleScene");
        var labels = Object.FindObjectsOfType<IXMEDEXTrackGameObject>();
        var list = System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "OurListOfNames.txt")).Split('\n');
        Assert.Equal(("Bob", "Bob"), (GameObject.Find("OurPlayerName").GetComponent<Text>().text, Name(player)));
        Assert.All(snakes.Skip(1), s => Assert.Contains(Name(s), list));
        Assert.All(labels, l => Assert.Equal(l.TrackObject.GetComponent<IXMEDEXNamePosition>().name, l.GetComponent<Text>().text));

        joy.OnPointerDown(Ptr(300, 300));
        Assert.Equal((true, new Vector3(300, 300, 0)), (joy.background.gameObject.activeSelf, joy.background.position));
        joy.OnDrag(Ptr(320, 300));
        Assert.Equal((0.4f, 0f, new Vector2(20, 0)), (joy.Horizontal, joy.Vertical, joy.handle.anchoredPosition));
        joy.OnDrag(Ptr(400, 400));
        Run(1);
        joy.OnPointerUp(Ptr(400, 400));
        Assert.Equal((0f, Vector3.zero), (joy.Horizontal, joy.background.position));
        var head = Head(player).position;
        var cam = Camera.main.transform.position;
        Assert.True(head.x > 3 && cam.x > 1 && cam.x < head.x && cam.y > 19 && cam.y < 20);
        Engine.Step();
        var anchor = Head(player).GetChild(0).GetChild(0);
        Assert.Equal(Camera.main.WorldToScreenPoint(anchor.position) + Vector3.up, GameObject.Find("OurPlayerName").transform.position);
        Assert.Empty(Engine.Errors);
    }
}
