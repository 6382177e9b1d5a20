/*
 * Runs the tail-collecting game through its menu and match scenes. Each test calls StartMenu or
 * StartMatch, which write PlayerPrefs and start a scene whose builder assembles the objects the
 * game scripts expect. The test then advances time or sends input and asserts on texts, prefs,
 * parenting and counts. Menu builds the main-menu camera, preview and arrow buttons. Match builds
 * tail, base and particle prefabs, a joystick, ten ranking rows and one snake per name, and wires
 * them into the IXMEDEXGlobal on the camera. The static fields hold the last built scene, so
 * helpers such as Tail and Row work only after StartMatch.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using P = UnityEngine.PlayerPrefs;

public class TailGameTests
{
    /// <summary>
    /// Reassigned by every Menu or Match build and read by most helpers, so it is only meaningful
    /// after StartMenu or StartMatch.
    /// </summary>
    static IXMEDEXGlobal g;
    /// <summary>
    /// snakes are in name order with the player first; rows are the ten ranking rows, each with
    /// Rank, Count and Crown children at indexes 0, 1 and 2.
    /// </summary>
    static GameObject[] snakes, rows;
    static GameObject player;
    static IXMEDEXFloatingJoystick joy;
    static ParticleSystem burst;

    /// <summary>
    /// Every timed run in these tests passes the same 0.125f second argument to Engine.Run; bare
    /// Engine.Run and Engine.Step calls elsewhere do not.
    /// </summary>
    static void Run(float s) => Engine.Run(s, 0.125f);
    /// <summary>
    /// These accessors depend on the hierarchy Snake builds: root, then Head at child 0, Face at
    /// child 0 of Head, Anchor at child 0 of Face; reordering children in Snake breaks all of them.
    /// </summary>
    static Transform Head(GameObject s) => s.transform.GetChild(0);
    static Transform Part(GameObject s, int i) => s.transform.GetChild(i);
    static SpriteRenderer Face(GameObject s) => Head(s).GetChild(0).GetComponent<SpriteRenderer>();
    static HeadBehaviour Saved(GameObject s) => Head(s).GetChild(0).GetComponent<HeadBehaviour>();
    static string Name(GameObject s) => Head(s).GetChild(0).GetChild(0).GetComponent<IXMEDEXNamePosition>().name;
    static TailCollectingAi Tca(GameObject s) => Head(s).GetComponent<TailCollectingAi>();
    /// <summary>
    /// SendMessage calls every OnTriggerEnter on the head's components with the other object's
    /// collider, so a contact happens without a physics step; the other object needs a Collider,
    /// which the tail and space prefabs get as BoxCollider.
    /// </summary>
    static void Touch(GameObject s, Component o) => Head(s).gameObject.SendMessage("OnTriggerEnter", o.GetComponent<Collider>());
    /// <summary>
    /// Clones g.Childs, the tail prefab set in Match, so it needs a match scene.
    /// </summary>
    static Transform Tail(Vector3 p = default) => Object.Instantiate(g.Childs, p, Quaternion.identity).transform;
    static string Row(int i, int c) => rows[i].transform.GetChild(c).GetComponent<Text>().text;
    static bool On(int i, int c) => rows[i].transform.GetChild(c).gameObject.activeSelf;
    static PointerEventData Ptr(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
    static Text Txt(string n, Transform p = null) => H.Obj(n, p).Add<Text>();
    static GameObject Off(string n) { var o = H.Obj(n); o.SetActive(false); return o; }
    /// <summary>
    /// Gives 15 sprites named key plus 1 to 15; Match keys them by field name, which is why asserts
    /// expect names like "Tail2" or "EyeClosed2" when skin 2 is chosen.
    /// </summary>
    static List<Sprite> Sprites(string k) => Enumerable.Range(1, 15).Select(i => new Sprite { name = k + i }).ToList();
    static float Gap(Transform a, Transform b) => Vector3.Distance(a.position, b.position);

    /// <summary>
    /// The arrow buttons flash Color.red, and Award, FirstStart and Arrow start inactive so the
    /// tests can see the game turn them on or leave them off.
    /// </summary>
    static IXMEDEXGlobal Menu()
    {
        var cam = H.MainCamera();
        cam.Add<Service>();
        var pm = H.Obj("Preview");
        pm.Add<SpriteRenderer>();
        pm.Add<SpriteChanger>(s => { s.EyeOpened = Sprites("EyeOpened"); s.EyeClosed = Sprites("EyeClosed"); });
        H.Obj("Right").Add<SpriteRenderer>().gameObject.Add<RightButton>(b => b.Clr = Color.red);
        H.Obj("Left").Add<SpriteRenderer>().gameObject.Add<LeftButton>(b => b.Clr = Color.red);
        Txt("LastScore").gameObject.Add<ScoreTexting>();
        return cam.Add<IXMEDEXGlobal>(x =>
        {
            x.GetAward = Off("Award"); x.FirstStart = Off("FirstStart"); x.Arrow = Off("Arrow");
            x.LockText = Txt("Lock"); x.CoinShowText = Txt("Coin"); x.nameText = Txt("Name"); x.playermainmenu = pm;
        });
    }

    /// <summary>
    /// Prefs are written before the scene starts so the menu reads them on start; skin 3 is marked
    /// unlocked but skin 2 has no lock key, so StartMenu(120, 2, 1) shows the locked skin's price
    /// text "100".
    /// </summary>
    static void StartMenu(int coin = 0, int skin = 1, int video = 0)
    {
        H.Fresh();
        GlobalValue.VideoAppear = video;
        P.SetInt("Coin", coin); P.SetInt("CurrentChar", skin); P.SetInt("CurrentCharlock3", 1);
        H.Scene("MainMenu", () => g = Menu());
        H.Start("MainMenu");
    }

    /// <summary>
    /// The player root is tagged "Player" and gets TailCollecting and PlayerController with speed
    /// 5; the others are tagged "Ai" and get NavMeshAgent, TailCollectingAi and AiControl. Roots
    /// sit on the diagonal 100 units apart, so index 2 starts at (200, 0, 200), and each BodyParts
    /// list starts with only the head.
    /// </summary>
    static GameObject Snake(string n, float x, bool team)
    {
        bool me = n == "Player";
        var root = H.Obj(n, null, me ? "Player" : "Ai");
        root.transform.position = new Vector3(x, 0, x);
        var head = H.Obj("Head", root.transform);
        var face = H.Obj("Face", head.transform);
        face.Add<SpriteRenderer>(); face.Add<HeadBehaviour>();
        var anchor = H.Obj("Anchor", face.transform).Add<IXMEDEXNamePosition>().gameObject;
        H.Obj("Sparks", face.transform).Add<ParticleSystem>();
        head.Add<Rigidbody>();
        Txt(me ? "OurPlayerName" : "Label").gameObject.Add<IXMEDEXTrackGameObject>(t => t.TrackObject = anchor);
        if (me)
        {
            head.Add<AudioSource>();
            // psCollecting reads burst here, so Match must create the Burst prefab before any
            // Snake call.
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
        // Spawned tails are later found by the "Tail" tag, and their black sprite child is
        // expected to turn white once carried.
        var tail = Engine.Prefab("Tail"); tail.tag = "Tail";
        H.Obj("Sprite", tail.transform).Add<SpriteRenderer>(r => r.color = Color.black);
        tail.Add<BoxCollider>();
        var space = Engine.Prefab("Space"); space.tag = "Spaces";
        space.Add<BoxCollider>(); space.Add<SpaceType>();
        burst = Engine.Prefab("Burst").Add<ParticleSystem>();
        joy = H.Obj("Joystick").Add<IXMEDEXFloatingJoystick>(j => { j.background = H.Obj("Bg", j.transform).Add<RectTransform>(); j.handle = H.Obj("Handle", j.background).Add<RectTransform>(); });
        // Team mode has four snakes, one friend and two enemies besides the player; solo has the
        // player plus Ai1 to Ai9, ten snakes for the ten ranking rows.
        var names = team ? new[] { "Player", "Friend1", "Enemy1", "Enemy Boss" } : new[] { "Player" }.Concat(Enumerable.Range(1, 9).Select(i => "Ai" + i));
        snakes = names.Select((n, i) => Snake(n, 100 * i, team)).ToArray();
        player = snakes[0];
        var text1 = Off("Hint1");
        var hand = Off("Hand");
        // Reads the player's TailCollecting, so it must run after the snakes are built.
        hand.Add<IXMEDEXDestroyAfterTime>(d => { d.Fjoy = joy.gameObject; d.ObjText1 = text1; d.ObjImage1 = Head(player).GetComponent<TailCollecting>().Image1; });
        H.Obj("Top", H.Obj("Canvas").Add<Animation>().transform);
        // Row names must equal field names on IXMEDEXGlobal, because the global builder looks each
        // one up with GetField; an unknown name returns null and SetValue then throws.
        rows = "first second third four five six seven eight nine ten".Split(' ').Select(n =>
        {
            var r = H.Obj(n); r.Add<RectTransform>();
            Txt("Rank", r.transform); Txt("Count", r.transform); H.Obj("Crown", r.transform);
            r.Add<ButtonEffect>(b => b.enabled = false);
            return r;
        }).ToArray();
        var cam = H.MainCamera();
        cam.Add<IXMEDEXCameraFollow>(f => { f.FollowedObject = Head(player); f.Yoffset = 20; f.Smoothness = 0.1f; });
        g = cam.Add<IXMEDEXGlobal>(x =>
        {
            // Fills every public List<Sprite> field with 15 sprites named after that field.
            foreach (var f in typeof(IXMEDEXGlobal).GetFields().Where(f => f.FieldType == typeof(List<Sprite>))) f.SetValue(x, Sprites(f.Name));
            foreach (var r in rows) typeof(IXMEDEXGlobal).GetField(r.name).SetValue(x, r);
            x.Space = Enumerable.Repeat(space, 15).ToList();
            // Three starting tails in both modes, which
            // TailsSpawnAndPlayerCollectsStealsAndDeposits counts right after start.
            x.Childs = tail; x.StartingchildinSoloScene = x.StartingchildinTeamScene = 3;
            x.Fjoy = joy.gameObject; x.ObjHand = hand; x.ObjText1 = text1;
            x.timerText = Txt("Timer"); x.Score = Txt("Score"); x.timeleftText = Off("TimeLeft"); x.timeleftText.Add<Text>(); x.timeLEFTIMAGE = Off("LeftImg");
            x.RankingText = rows; x.OurPlayers = snakes.ToArray(); x.mainmenu = Off("Menu"); x.EndWatch = Off("Watch");
        });
    }

    static void StartMatch(bool team = false, bool firstGame = false, int skin = 1)
    {
        H.Fresh();
        // A fixed seed makes random spawn positions and picked names repeat from run to run.
        Random.InitState(7);
        // firstGame true writes 0, which turns on the first-game hint flow; otherwise 1 skips it.
        P.SetInt("IXMEDEXFirstGame", firstGame ? 0 : 1); P.SetInt("CurrentChar", skin);
        P.SetInt("Coin", 10); P.SetString("IXMEDEXName", "Bob");
        H.Scene(team ? "TEAM" : "SampleScene", () => Match(team));
        H.Start(team ? "TEAM" : "SampleScene");
    }

    [Fact]
    public void MenuShowsItsStateAndSavesTheName()
    {
        // Coin 120, locked skin 2 and video flag 1 should show the coin count, the default name,
        // the price text and all four first-start objects.
        StartMenu(120, 2, 1);
        Assert.Equal(("120", "小可爱", "100"), (g.CoinShowText.text, g.nameText.text, g.LockText.text));
        Assert.True(g.LockText.gameObject.activeSelf && g.FirstStart.activeSelf && g.Arrow.activeSelf && g.GetAward.activeSelf);
        g.GetInput("Bob");
        // With skin 1 unlocked, the first game done and video flag 0, manimen should refresh the
        // name, show last score 7 and hide every hint.
        P.SetInt("CurrentChar", 1); P.SetInt("IXMEDEXFirstGame", 1); P.SetInt("MyLastScore", 7);
        GlobalValue.VideoAppear = 0;
        g.manimen(); Engine.Run(0.05f);
        Assert.Equal(("Bob", "上局得分 : 7"), (g.nameText.text, GameObject.Find("LastScore").GetComponent<Text>().text));
        Assert.False(g.LockText.gameObject.activeSelf || g.FirstStart.activeSelf || g.Arrow.activeSelf || g.GetAward.activeSelf);
        // An empty name is stored as the same default shown at start.
        g.GetInput("");
        Assert.Equal("小可爱", P.GetString("IXMEDEXName"));
    }

    [Fact]
    public void SkinArrowsWrapAndUpdatePreviewAndLock()
    {
        StartMenu();
        var preview = g.playermainmenu.GetComponent<SpriteRenderer>();
        // The preview shows the closed-eye sprite first and the open-eye one after 0.25 s.
        Assert.Equal("EyeClosed1", preview.sprite.name);
        Engine.Run(0.25f);
        (int, string, bool) Seen() => (P.GetInt("CurrentChar"), preview.sprite.name, g.LockText.gameObject.activeSelf);
        Assert.Equal((1, "EyeOpened1", false), Seen());
        // Left from skin 1 wraps to 3 and right from 3 wraps to 1; skin 2 is the only locked one,
        // so only it shows LockText.
        g.LeftButtonMinus(); Assert.Equal((3, "EyeOpened3", false), Seen());
        g.RightButtonPlus(); Assert.Equal((1, "EyeOpened1", false), Seen());
        g.RightButtonPlus(); Assert.Equal((2, "EyeOpened2", true), Seen());
        var right = GameObject.Find("Right");
        right.SendMessage("OnMouseDown");
        Assert.Equal(2, P.GetInt("CurrentChar")); // no first game yet
        P.SetInt("IXMEDEXFirstGame", 1);
        right.SendMessage("OnMouseDown");
        // A click both advances the skin and tints the button red; after 0.15 s the tint is the
        // default color again.
        Assert.Equal((3, Color.red), (P.GetInt("CurrentChar"), right.GetComponent<SpriteRenderer>().color));
        GameObject.Find("Left").SendMessage("OnMouseDown");
        Assert.Equal(2, P.GetInt("CurrentChar"));
        Engine.Run(0.15f);
        Assert.Equal(default(Color), right.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void LockedSkinBlocksStartUntilBought()
    {
        StartMenu(150, 2, 1);
        // Each start button on locked skin 2 stays in MainMenu and raises the toast and ad 7 once,
        // hence the counts 2 and 2.
        g.startgame(); g.startgameTeam(); Engine.Step();
        Assert.Equal(("MainMenu", 2, 2), (H.ActiveScene, H.Asked("showToast", "该皮肤未解锁"), H.Asked("show_Inter_Video_Ad", 7)));
        g.UnLockSkin();
        // Unlocking costs 100 here: 150 becomes 50 and CurrentCharlock2 is written as 1.
        Assert.Equal((50, "50", 1, false), (P.GetInt("Coin"), g.CoinShowText.text, P.GetInt("CurrentCharlock2"), g.LockText.gameObject.activeSelf));
        g.startgameTeam(); Engine.Step();
        Assert.Equal("TEAM", H.ActiveScene);
        H.Start("MainMenu");
        g.startgame(); Engine.Step();
        Assert.Equal("SampleScene", H.ActiveScene);
        H.Start("MainMenu");
        // Relocking skin 3 with 50 coins left: coin stays 50, one toast of a different text, and
        // the ad count rises to 3.
        P.SetInt("CurrentCharlock3", 0);
        g.RightButtonPlus();
        g.UnLockSkin();
        Assert.Equal((50, 0, true), (P.GetInt("Coin"), P.GetInt("CurrentCharlock3"), g.LockText.gameObject.activeSelf));
        Assert.Equal((1, 3), (H.Asked("showToast", "金币不足"), H.Asked("show_Inter_Video_Ad", 7)));
    }

    [Fact]
    public void SoloMatchClockRankingAndEnd()
    {
        StartMatch();
        GlobalValue.VideoAppear = 1;
        // Player saves 5 and Ai i saves 2i − 2, so Ai9 leads with 16 and six AIs (6, 8, 10, 12,
        // 14, 16) beat 5, putting Bob seventh in row 6.
        for (int i = 0; i < 10; i++) Saved(snakes[i]).MyTailSaved = i == 0 ? 5 : 2 * i - 2;
        Run(1.5f);
        Assert.Equal("1:54", g.timerText.text);
        Run(1);
        Assert.Equal(("1: " + Name(snakes[9]) + " (16)", "X16", "7: Bob (5)", "X5"), (Row(0, 0), Row(0, 1), Row(6, 0), Row(6, 1)));
        Assert.Contains(Name(snakes[9]), Resources.Load<TextAsset>("OurListOfNames").text);
        // After 104.5 s the time-left panel is still hidden; by 105.5 s it shows "0:10" and no
        // interstitial has been asked yet.
        Run(102);
        Assert.False(g.timeleftText.activeSelf);
        Run(1);
        Assert.Equal((true, "0:10", 0), (g.timeleftText.activeSelf, g.timeleftText.GetComponent<Text>().text, H.Asked("show_Inter_Ad")));
        // At the end coin goes from 10 to 15, one interstitial is asked, the menus show, gameStart
        // is false and every AI agent is disabled.
        Run(11);
        Assert.Equal((15, 1), (P.GetInt("Coin"), H.Asked("show_Inter_Ad")));
        Assert.True(g.mainmenu.activeSelf && g.EndWatch.activeSelf && !g.timeleftText.activeSelf && !IXMEDEXGlobal.gameStart && GameObject.Find("Canvas").GetComponent<Animation>().isPlaying);
        Assert.All(snakes.Skip(1), s => Assert.False(Head(s).GetComponent<NavMeshAgent>().enabled));
        Assert.True(rows[6].transform.localScale.x > 1.01f && rows[5].transform.localScale.x == 1); // the player's row pulses
        Assert.Empty(Engine.Errors);
        g.manimen(); Engine.Step();
        Assert.Equal("MainMenu", H.ActiveScene);
    }

    [Fact]
    public void SoloMatchEndsWithTheLastPlacedPlayerInTheTenthRow()
    {
        StartMatch();
        // Player saves 0 and Ai i saves i, so Bob lands last in row 9 and Ai1 ninth.
        for (int i = 1; i < 10; i++) Saved(snakes[i]).MyTailSaved = i;
        Run(117);
        Assert.Equal(("9: " + Name(snakes[1]) + " (1)", "10: Bob (0)", "X0"), (Row(8, 0), Row(9, 0), Row(9, 1)));
    }

    [Fact]
    public void JoystickSteersTheHeadAndTheRestFollow()
    {
        StartMatch();
        var rb = Head(player).GetComponent<Rigidbody>();
        joy.OnPointerDown(Ptr(500, 500));
        joy.OnDrag(Ptr(520, 500)); Engine.Step(0.02f);
        // A 20-pixel drag right of the press point keeps the background at the press point, reads
        // Horizontal 0.4 and gives velocity 0.4 × 5 = 2 along x.
        Assert.Equal((new Vector3(500, 500, 0), 0.4f, new Vector2(20, 0), new Vector3(2, 0, 0)), (joy.background.position, joy.Horizontal, joy.handle.anchoredPosition, rb.velocity));
        joy.OnDrag(Ptr(600, 600)); Run(1);
        // A diagonal drag keeps speed 5 split evenly, 5/√2 ≈ 3.5355 per axis.
        Assert.True((rb.velocity - new Vector3(3.5355f, 0, 3.5355f)).magnitude < 1e-3f);
        Vector3 head = rb.position, cam = Camera.main.transform.position;
        // The camera trails the head on x and sits just under the Yoffset of 20.
        Assert.True(head.x > 3 && cam.x > 1 && cam.x < head.x && cam.y > 19 && cam.y < 20);
        Assert.Equal(Camera.main.WorldToScreenPoint(Head(player).GetChild(0).GetChild(0).position), GameObject.Find("OurPlayerName").transform.position);
        joy.OnPointerUp(Ptr(600, 600)); Engine.Step(0.02f);
        Assert.Equal((0f, Vector3.zero, Vector3.zero), (joy.Horizontal, joy.background.position, rb.velocity));
        // A tail placed 2 units away is pulled to 1 unit while pressed; one released step brings
        // the gap to 0.84 = 1 − 0.02 × 4 × 2.
        var part = Tail(rb.position + new Vector3(2, 0, 0));
        Touch(player, part);
        Engine.Press(); Engine.Step(0.02f);
        Assert.Equal(1f, Gap(part, rb.transform), 3);
        Engine.Release(); Engine.Step(0.02f);
        Assert.Equal(1f - 0.02f * 4 * 2, Gap(part, rb.transform), 3);
    }

    [Fact]
    public void TailsSpawnAndPlayerCollectsStealsAndDeposits()
    {
        StartMatch(firstGame: true);
        var tails = GameObject.FindGameObjectsWithTag("Tail");
        Assert.Equal(3, tails.Length);
        Assert.All(tails, t => Assert.True(t.transform.position.magnitude <= 80));
        Run(10);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Tail").Length, 13, 23);
        var tc = Head(player).GetComponent<TailCollecting>();
        // Until the first press the joystick is hidden and the hand and first hint show; pressing
        // destroys the hand, which Unity's null comparison detects.
        Assert.True(!g.Fjoy.activeSelf && g.ObjHand.activeSelf && g.ObjText1.activeSelf && !tc.Image1.activeSelf);
        Engine.Press(new Vector3(500, 500)); Engine.Step();
        Assert.True(g.Fjoy.activeSelf && !g.ObjText1.activeSelf && tc.Image1.activeSelf && g.ObjHand == null);
        var pc = player.GetComponent<PlayerController>();
        var loose = tails[0].transform;
        Touch(player, loose);
        Assert.True(!tc.Image1.activeSelf && tc.Image2.activeSelf);
        var look = loose.GetChild(0).GetComponent<SpriteRenderer>();
        // The picked tail joins the player root, gets the white Tail1 sprite, and the face
        // switches to EyeHappy1.
        Assert.Equal((player.transform, 2, "Tail1", Color.white, "EyeHappy1"), (loose.parent, pc.BodyParts.Count, look.sprite.name, look.color, Face(player).sprite.name));
        var ai = snakes[1];
        // A tail first carried by snakes[1] moves to the player when touched and leaves the AI's
        // BodyParts; speed rises from 5 to 5.3.
        var taken = Tail();
        Touch(ai, taken);
        Touch(player, taken);
        Assert.Equal((player.transform, 3, false), (taken.parent, pc.BodyParts.Count, ai.GetComponent<AiControl>().BodyParts.Contains(taken)));
        Assert.Equal(5.3f, pc.SpeedOfBigCube, 3);
        // Touching child 1 of the player root hides the second hint and writes IXMEDEXFirstGame 1;
        // after 0.6 s two tails count as saved, the score and popup read 2, speed is 8 and
        // BodyParts holds only the head.
        Touch(player, Part(player, 1));
        Assert.Equal((false, 1), (tc.Image2.activeSelf, P.GetInt("IXMEDEXFirstGame")));
        Engine.Run(0.6f);
        Assert.Equal((2, 2, "当前分数 : 2", 2, "+2", 8f), (Saved(player).MyTailSaved, g.CurrentScore, g.Score.text, P.GetInt("MyLastScore"), tc.Su.GetComponent<Text>().text, pc.SpeedOfBigCube));
        Assert.Equal((2, 1), (player.transform.childCount, pc.BodyParts.Count));
        Engine.Run(0.4f);
        Assert.Equal(1.04f, Part(player, 1).localScale.x, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AiTakesNearTailsThenDepositsThree()
    {
        StartMatch();
        var ai = snakes[1];
        var ac = ai.GetComponent<AiControl>();
        var head = Head(ai); Run(1);
        Assert.True(Gap(head, ai.transform) > 0); // wanders
        // A tail 25 units away does not start tracking, while each 15 units away becomes Target
        // and is approached by more than 1 unit in 0.5 s.
        Tail(head.position + new Vector3(25, 0, 0)); Engine.Step();
        Assert.False(ac.tracking);
        for (int k = 0; k < 3; k++)
        {
            var t = Tail(head.position + new Vector3(0, 0, 15)); Engine.Step();
            Assert.Same(t.gameObject, ac.Target);
            float d = Gap(head, t); Run(0.5f);
            Assert.True(Gap(head, t) < d - 1);
            Touch(ai, t); Engine.Step();
            Assert.Equal((ai.transform, Tca(ai).MyTail, false), (t.parent, t.GetChild(0).GetComponent<SpriteRenderer>().sprite, ac.tracking));
        }
        // After three pickups the AI heads for child 1 of its root; touching it saves 3 and resets
        // BackToBase and nailPurchased.
        Assert.True(ac.BackToBase);
        float b = Gap(head, Part(ai, 1)); Run(0.5f);
        Assert.True(Gap(head, Part(ai, 1)) < b - 1);
        Touch(ai, Part(ai, 1)); Engine.Run(0.6f);
        Assert.Equal((3, false, 0, 2), (Saved(ai).MyTailSaved, ac.BackToBase, ac.nailPurchased, ai.transform.childCount));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TeamSidesTakeOnlyFromEachOtherAndEnd()
    {
        // Starting the match must clear this, since Alliance later reads 0 before any deposit.
        IXMEDEXGlobal.Alliance = 5; // an earlier match's
        StartMatch(team: true, skin: 2);
        GameObject friend = snakes[1], enemy = snakes[2], boss = snakes[3];
        var home = player.GetComponent<PlayerController>().TeamBase.transform;
        var away = enemy.GetComponent<AiControl>().TeamBase.transform;
        // Player and friend share the base of SpaceType 1, enemy and boss the one of type 0; the
        // friend uses skin 2 sprites while enemy and boss share one MyTail.
        Assert.Equal((1, 0), (home.GetComponent<SpaceType>().type, away.GetComponent<SpaceType>().type));
        Assert.Equal((home, away), (friend.GetComponent<AiControl>().TeamBase.transform, boss.GetComponent<AiControl>().TeamBase.transform));
        Assert.Equal((1, "Tail2", "EyeClosed2"), (Tca(friend).enemy, Tca(friend).MyTail.name, Face(friend).sprite.name));
        Assert.Equal((0, Tca(boss).MyTail), (Tca(enemy).enemy, Tca(enemy).MyTail));

        Transform t1 = Tail(), t2 = Tail();
        Touch(friend, t1); Touch(player, t1); // an ally's: kept
        Touch(player, t2); Touch(friend, t2);
        Assert.Equal((friend.transform, player.transform), (t1.parent, t2.parent));
        // An enemy takes a tail from either player or friend, and each side can take it back.
        Touch(enemy, t1); Touch(enemy, t2);
        Assert.Equal((enemy.transform, enemy.transform), (t1.parent, t2.parent));
        Touch(player, t1); Touch(friend, t2);
        Assert.Equal((player.transform, friend.transform), (t1.parent, t2.parent));
        Touch(enemy, Tail());
        Touch(player, away); Touch(enemy, home); Engine.Run(0.6f); // the other side's base: nothing
        Assert.Equal((0, 0), (IXMEDEXGlobal.Alliance, IXMEDEXGlobal.Enemy));
        // Depositing at one's own base counts 1 each, so the player and friend make Alliance 2 and
        // the enemy makes Enemy 1.
        Touch(player, home); Touch(friend, home); Touch(enemy, away); Engine.Run(0.6f);
        Assert.Equal((2, 1, 1, 1), (IXMEDEXGlobal.Alliance, IXMEDEXGlobal.Enemy, Saved(player).MyTailSaved, Saved(friend).MyTailSaved));

        Run(2);
        Assert.Equal(("1: 友军联盟 (2)", "X1", "2: 敌军联盟 (1)"), (Row(0, 0), Row(0, 1), Row(1, 0)));
        // Team end: coin goes from 10 to 11, one interstitial, EndWatch stays off, Top is hidden,
        // and Count and Crown show only on row 0.
        Run(114);
        Assert.Equal((11, 1), (P.GetInt("Coin"), H.Asked("show_Inter_Ad")));
        Assert.True(g.mainmenu.activeSelf && !g.EndWatch.activeSelf && !GameObject.Find("Canvas").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(On(0, 1) && On(0, 2) && !On(1, 1) && !On(1, 2));
        Assert.Empty(Engine.Errors);
    }
}
