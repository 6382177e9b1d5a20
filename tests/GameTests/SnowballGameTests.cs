/*
 * Drives a snowball-fight game through scripted scenes with xUnit, checking its menus, rounds,
 * scoring, growth, camera and joysticks. Round builds a shared match scene: a player, any number
 * of bots each carrying a starting ball, a stick, a camera, a game manager and hidden win and lose
 * screens. It runs one second before returning. Helpers such as Contact, Land and KnockOut stand
 * in for physics by sending collision messages and moving bodies. Each test then presses, drags or
 * steps time and reads back velocities, scales, static counters and labels.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SnowballGameTests
{
    /// <summary>
    /// References into one built match, filled by Round while the scene is built so each test can
    /// reach the pieces it drives or reads.
    /// </summary>
    class Match
    {
        public OurPlayerMovement player; public AIBehaviour[] bots; public KGlobal global; public KCameraFollow cam;
        public FloatingJoystick stick; public WinGameUI win; public LoseGameUI lose;
    }

    /// <summary>
    /// A fresh Text component, used wherever a script needs a label to write into.
    /// </summary>
    static Text T() => H.Obj("Text").Add<Text>();
    /// <summary>Adds the script with a label in each of its Text fields.</summary>
    static C Labelled<C>(GameObject go) where C : Component
    {
        var c = go.AddComponent<C>();
        // Only fields whose declared type is exactly Text get a label; other field types are left
        // as the script leaves them.
        foreach (var f in typeof(C).GetFields()) if (f.FieldType == typeof(Text)) f.SetValue(c, T());
        return c;
    }
    /// <summary>
    /// Deactivates the object and returns it, so calls can be chained while the scene is built.
    /// </summary>
    static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }
    /// <summary>
    /// Only the pointer position is set; the joysticks under test read nothing else from the event.
    /// </summary>
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
    /// <summary>
    /// Reads both axes at once so a single Assert.Equal can compare them as a pair.
    /// </summary>
    static (float, float) Axes(sixJoystick j) => (j.Horizontal, j.Vertical);

    /// <summary>A match scene as XQs1 to XQs7 hold it; steps 1 s so the first balls' colliders are on.</summary>
    static Match Round(int bots, Action<Match> more = null)
    {
        H.Fresh();
        var m = new Match();
        H.Scene("XQs1", () =>
        {
            var boom = Engine.Prefab("Boom");
            var ball = Engine.Prefab("Ball");
            ball.tag = "SnowBall";
            ball.transform.localScale = Vector3.one * 0.03f;
            // The ball's collider starts disabled; the one-second run at the end of Round is what
            // turns the first balls' colliders on.
            ball.Add<Rigidbody>(); ball.Add<SphereCollider>(c => c.enabled = false);
            ball.Add<SnowBallBehaviour>(s => s.ExplosionBallOnBall = boom);
            H.Obj("Arena", null, "Arena").Add<BoxCollider>();
            var bg = H.Obj("Bg").Add<RectTransform>();
            m.stick = H.Obj("Stick").Add<FloatingJoystick>(j => { j.background = bg; j.handle = H.Obj("Handle").Add<RectTransform>(); });
            m.win = Labelled<WinGameUI>(Hidden(H.Obj("WinGameUI")));
            m.win.reviveBtn = H.Obj("Revive");
            m.lose = Labelled<LoseGameUI>(Hidden(H.Obj("LoseGameUI")));
            var p = H.Obj("Player", null, "Player");
            p.Add<Rigidbody>(); p.Add<CapsuleCollider>();
            m.player = p.Add<OurPlayerMovement>(o =>
            {
                // Speed 10 is the horizontal speed the movement tests expect, such as the velocity
                // of (10, 0, 0) under a full right stick.
                o.Speed = 10; o.newball = ball; o.lose = m.lose.gameObject;
                o.sizeUp = Hidden(H.Obj("SizeUp")); o.sizeUp1 = Hidden(H.Obj("Revived"));
            });
            // The player starts carrying a copy of the ball prefab as a child, as each bot does
            // below.
            Object.Instantiate(ball, p.transform);
            m.bots = Enumerable.Range(0, bots).Select(i =>
            {
                // Bots are tagged Target, and their first child is the "Name i" object whose name
                // later shows on the win screen and as the killer's name.
                var b = H.Obj("Bot " + i, null, "Target");
                H.Obj("Name " + i, b.transform);
                b.Add<Rigidbody>(); b.Add<CapsuleCollider>(); b.Add<NavMeshAgent>();
                Object.Instantiate(ball, b.transform);
                return b.Add<AIBehaviour>(a => a.newball = ball);
            }).ToArray();
            // The badge starts fully transparent; DoSize fades it in and back out.
            var badge = H.Obj("Badge").Add<Image>(i => i.color = new Color(1, 1, 1, 0));
            m.cam = H.MainCamera().Add<KCameraFollow>(c => { c.FollowedObject = p.transform; c.SizeUp = badge.gameObject; });
            // The manager's AI array is the bots' GameObjects in build order, and the game
            // reorders it as kills come in.
            m.global = H.Obj("GameManager").Add<KGlobal>(g => { g.WinGameUI = m.win.gameObject; g.AI = m.bots.Select(b => b.gameObject).ToArray(); });
            // The optional hook runs inside the scene build, so extra objects exist before the
            // scene starts.
            more?.Invoke(m);
        });
        H.Start("XQs1");
        // One second lets the carried balls' colliders switch on before any test makes contact.
        Engine.Run(1f);
        return m;
    }

    static SnowBallBehaviour Ball(Component carrier) => carrier.transform.Find("Sphere").GetComponent<SnowBallBehaviour>();
    /// <summary>
    /// Fakes a hit by sending OnCollisionEnter to every script on the first object, with a
    /// Collision made from the other object's collider.
    /// </summary>
    static void Contact(Component at, Component other) => at.SendMessage("OnCollisionEnter", new Collision(other.GetComponent<Collider>()));
    /// <summary>
    /// Presses at the origin, then drags 50 units per axis unit, so (1, 0) drags to (50, 0).
    /// </summary>
    static void Stick(Joystick j, float x, float y) { j.OnPointerDown(At(0, 0)); j.OnDrag(At(x * 50, y * 50)); }

    /// <summary>A body comes down on the Arena.</summary>
    static void Land(Component body)
    {
        // Zeroing velocity and putting the body at y 0 before the arena contact makes it look
        // settled on the ground.
        body.GetComponent<Rigidbody>().velocity = Vector3.zero;
        body.transform.position = new Vector3(body.transform.position.x, 0, body.transform.position.z);
        Contact(body, GameObject.FindWithTag("Arena").transform);
    }

    /// <summary>The shooter's carried ball hits the bot, which then falls off the arena.</summary>
    static void KnockOut(Component shooter, AIBehaviour bot)
    {
        // The bot is first hit, so it records who shot it, then placed at y -5; half a second lets
        // the game notice the fall and credit the shooter.
        Contact(Ball(shooter), bot);
        bot.transform.position = Vector3.down * 5;
        Engine.Run(0.5f);
    }

    /// <summary>
    /// Compares vectors by the length of their difference, with a default tolerance of 0.001.
    /// </summary>
    static void Near(Vector3 want, Vector3 got, float by = 1e-3f) => Assert.True((want - got).magnitude < by, $"{want} != {got}");

    [Fact]
    public void MenuKeepsTheNameAndOpensAMatchOrTheLauncher()
    {
        H.Fresh();
        BGMusic.instance = null;
        GlobalValue.VideoAppear = 1;
        PlayerPrefs.SetInt("revive", 1);
        KGlobal.revivenum = 2; KGlobal.levelnum = 4;
        KGetTheName menu = null; Text shown = null; revive button = null;
        H.Scene("EnterName", () =>
        {
            H.MainCamera().Add<Service>();
            H.Obj("BGMusic").Add<BGMusic>();
            button = H.Obj("Revive").Add<revive>();
            shown = T();
            shown.gameObject.Add<PlayerNameTexting>();
            menu = H.Obj("Menu").Add<KGetTheName>(k => { k.revivebtn = button.gameObject; k.PlayerNameField = H.Obj("Field").Add<InputField>(); });
        });
        H.Start("EnterName");
        // Opening the name scene resets the revive count to 0 and the level to 1, whatever they
        // were before.
        Assert.Equal((0, 1), (KGlobal.revivenum, KGlobal.levelnum));
        Assert.Equal("帅帅的我", menu.PlayerNameField.text);
        // A stored revive flag of 1 is cleared to 0 on entry and the revive button is shown;
        // pressing it stores 1 again and hides the button.
        Assert.Equal((0, true), (PlayerPrefs.GetInt("revive"), button.gameObject.activeSelf));
        button.OnReviveButton();
        Assert.Equal((1, false), (PlayerPrefs.GetInt("revive"), button.gameObject.activeSelf));

        // An empty name falls back to the default name and still marks a name as stored.
        menu.GetInput("");
        Assert.Equal(("帅帅的我", 1), (PlayerPrefs.GetString("SixName"), PlayerPrefs.GetInt("SixWeHaveTheName")));
        menu.GetInput("Frosty");
        // The shown label picks up the new name only after a frame.
        Engine.Step();
        Assert.Equal("Frosty", shown.text);

        menu.PlayB();
        Engine.Step();
        // Play opens one of the seven match scenes XQs1 to XQs7.
        Assert.Matches("^XQs[1-7]$", H.ActiveScene);

        // Back on the menu, the music kept from before is the one destroyed; UI type 2 opens GameStart2.
        GlobalValue.UITpyeAppear = 2;
        H.Start("EnterName");
        Assert.Equal("Frosty", menu.PlayerNameField.text);
        menu.OnBack();
        Engine.Step();
        Assert.Equal("GameStart2", H.ActiveScene);
        Assert.True(BGMusic.instance == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RoundEndsWhenEveryBotIsOutAndTheWinScreenRanksThem()
    {
        KGlobal.KillsNumber = 5; KGlobal.PlayerKillsNumber = 5; KGlobal.levelnum = 1;
        var m = Round(10);
        // Round resets both kill counters to 0 and sets the player count to the bot count, 10
        // here.
        Assert.Equal((0, 0, 10), (KGlobal.KillsNumber, KGlobal.PlayerKillsNumber, KGlobal.NumberOfPlayer));
        foreach (int i in new[] { 3, 4, 5 }) KnockOut(m.bots[0], m.bots[i]);
        KnockOut(m.bots[1], m.bots[6]);
        foreach (int i in new[] { 0, 1, 2, 7, 8 }) KnockOut(m.player, m.bots[i]);
        // With one bot still standing, the win screen stays hidden and no ad request has been
        // made.
        Assert.Equal((false, 0), (m.win.gameObject.activeSelf, H.Asked("show_Inter_Ad")));
        KnockOut(m.player, m.bots[9]);
        Assert.Equal((true, 1), (m.win.gameObject.activeSelf, H.Asked("show_Inter_Ad")));
        // After the round the AI array is sorted by kills from fewest to most, keeping build order
        // among ties: the eight bots with 0, then bot 1 with 1, then bot 0 with 3.
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8, 9, 1, 0 }, m.global.AI.Select(a => Array.IndexOf(m.bots, a.GetComponent<AIBehaviour>())));

        // Job 8: the player's row, then the four bots with the most kills.
        var w = m.win;
        Assert.Equal(("帅帅的我", "击败:6"), (w.name1.text, w.killNu1.text));
        // The four bot rows read the sorted AI array from its end: Name 0 with 3, Name 1 with 1,
        // then Name 9 and Name 8 with 0.
        Assert.Equal(new[] { "Name 0", "Name 1", "Name 9", "Name 8" }, new[] { w.name2, w.name3, w.name4, w.name5 }.Select(t => t.text));
        Assert.Equal(new[] { "击败:3", "击败:1", "击败:0", "击败:0" }, new[] { w.killNu2, w.killNu3, w.killNu4, w.killNu5 }.Select(t => t.text));
        Assert.False(w.reviveBtn.activeSelf);
        w.Back();
        Engine.Step();
        // Back moves on to the next level and opens another match scene.
        Assert.Equal(2, KGlobal.levelnum);
        Assert.Matches("^XQs[1-7]$", H.ActiveScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayerRunsByTheStickIsStunnedUntilItLandsAndThrowsAGrownBall()
    {
        var m = Round(1);
        var rb = m.player.GetComponent<Rigidbody>();
        Stick(m.stick, 1, 0);
        Engine.Press();
        Engine.Run(0.1f);
        // A full right stick with Speed 10 gives a velocity of (10, 0, 0), and the player turns to
        // face that way.
        Near(new Vector3(10, 0, 0), rb.velocity);
        Near(Vector3.right, m.player.transform.forward);

        Contact(Ball(m.bots[0]), m.player);
        // A hit stuns the player and records the bot whose ball struck it.
        Assert.True(m.player.StopMoving);
        Assert.Same(m.bots[0].gameObject, m.player.WhoShootedMe);
        Stick(m.stick, 0, 1);
        Engine.Run(0.1f);
        // While stunned, the upward stick is ignored: the horizontal velocity stays near (10, 0,
        // 0.72).
        Near(new Vector3(10, 0, 0.72f), Vector3.Scale(rb.velocity, new Vector3(1, 0, 1))); // pushed along the bot's facing
        Land(m.player);
        Engine.Run(0.1f);
        // Once landed, the stick controls again: full up at speed 10 gives (0, 0, 10).
        Near(new Vector3(0, 0, 10), rb.velocity);

        // A ball of 0.4 or less stays on; one grown past it is thrown forward and a new one starts.
        var first = Ball(m.player);
        Engine.Release();
        Engine.Step();
        Assert.Same(first, Ball(m.player));
        Engine.Press();
        // Holding for seven seconds while moving grows the carried ball past 0.4 on z.
        Engine.Run(7f);
        Assert.True(first.transform.localScale.z > 0.4f);
        Engine.Release();
        Engine.Step();
        Assert.Null(first.transform.parent);
        Near(Vector3.forward, first.ShotAngle);
        // The released ball leaves its parent, takes the player's forward as its shot angle, and
        // moves forward at 16.
        Near(Vector3.forward * 16, first.GetComponent<Rigidbody>().velocity);
        Assert.NotSame(first, Ball(m.player));
        Assert.Equal(0.03f, Ball(m.player).transform.localScale.x, 4);

        // The thrown ball hits a bot: the thrower is credited and the ball is spent.
        var bot = m.bots[0];
        Contact(first, bot);
        Engine.Step();
        Assert.True(first == null);
        Assert.Same(m.player.gameObject, bot.WhoShootedMe);
        Assert.False(bot.agent.enabled);
        // The knocked bot loses its navigation agent and is thrown up at 14 and forward at 4.
        Near(new Vector3(0, 14, 4), bot.GetComponent<Rigidbody>().velocity);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SnowballRollsWithItsCarrierAndSettlesBallOnBallHitsBySize()
    {
        var m = Round(2);
        var ball = Ball(m.player);
        Assert.Same(m.player.gameObject, ball.Mydad);
        Engine.Run(1f);
        // Standing still for a second does not grow the ball; it stays at its starting 0.03.
        Assert.Equal(0.03f, ball.transform.localScale.x, 4);
        Stick(m.stick, 1, 0);
        Engine.Run(10.1f);
        // After about ten seconds of running, the ball's scale reaches 0.6 and it sits further up
        // and forward in the carrier's frame.
        Near(Vector3.one * 0.6f, ball.transform.localScale);
        Assert.Equal(2.35f, ball.transform.localPosition.y, 3);
        Assert.Equal(3.46f, ball.transform.localPosition.z, 3);

        // The clearly larger ball knocks the smaller one's carrier; both burst and are replaced.
        var bot = m.bots[0];
        var small = Ball(bot);
        // Both sides of the collision are sent, as physics would report them, before the frame
        // that settles the hit.
        Contact(ball, small);
        Contact(small, ball);
        Engine.Step();
        Assert.True(ball == null && small == null);
        Assert.Same(m.player.gameObject, bot.WhoShootedMe);
        Assert.True(bot.walk);
        Assert.False(bot.agent.enabled);
        // The bot knocked by the larger ball is thrown up at 14 and forward at 14.4.
        Near(new Vector3(0, 14, 14.4f), bot.GetComponent<Rigidbody>().velocity);

        // Within 20% of each other, the ball bursts without a knock; the new one arms after 1 s.
        Contact(Ball(m.bots[1]), Ball(bot));
        Engine.Step();
        var fresh = Ball(m.bots[1]);
        // The bots' balls both start at 0.03, within 20% of each other, so the carrier is not
        // lifted and the new ball starts with its collider off.
        Assert.False(fresh.GetComponent<SphereCollider>().enabled);
        Assert.Equal(0f, m.bots[1].GetComponent<Rigidbody>().velocity.y);
        Engine.Run(1.05f);
        Assert.True(fresh.GetComponent<SphereCollider>().enabled);

        // A ball that drops below y -10 is removed.
        fresh.transform.position = Vector3.down * 11;
        Engine.Step();
        Assert.True(fresh == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BotWandersOnceItLandsAfterAHitAndItsFallCreditsTheShooter()
    {
        var m = Round(5);
        var bot = m.bots[0];
        Assert.Equal(Vector3.zero, bot.agent.velocity);
        Contact(Ball(m.bots[1]), bot);
        Land(bot);
        Engine.Run(0.3f);
        // Landing right after the hit is not enough; after 0.3 s a second landing turns the agent
        // back on, and it moves at speed 4.
        Assert.False(bot.agent.enabled);
        Land(bot);
        Engine.Run(0.1f);
        Assert.True(bot.agent.enabled);
        Assert.Equal(4f, bot.agent.velocity.magnitude, 3);

        // Growth is 1.5x for the round's first three, shared by all bots, then 1.1x.
        foreach (int i in new[] { 2, 3, 4 }) KnockOut(bot, m.bots[i]);
        // Three kills at 1.5x each: 1.5 × 1.5 × 1.5 = 3.375.
        Assert.Equal(3.375f, bot.transform.localScale.x, 3);
        KnockOut(m.bots[1], bot);
        // Bot 1's kill is the round's fourth, so it grows by only 1.1x from 1 to 1.1.
        Assert.Equal(1.1f, m.bots[1].transform.localScale.x, 3);
        Assert.Equal((3, 1), (bot.killnumber, m.bots[1].killnumber));
        Assert.Equal(4, KGlobal.KillsNumber);
        Assert.False(bot.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayerGrowsWithEachKillAndTheCameraBacksOff()
    {
        var m = Round(5);
        // Three kills at 1.5x give 1.5, 2.25 and 3.375; the fourth gives 3.375 × 1.1 = 3.7125.
        var sizes = new[] { 1.5f, 2.25f, 3.375f, 3.7125f };
        for (int i = 0; i < 4; i++)
        {
            KnockOut(m.player, m.bots[i]);
            Assert.Equal(sizes[i], m.player.transform.localScale.x, 3);
            // The size-up marker shows after the first kill.
            Assert.True(i > 0 || m.player.sizeUp.activeSelf);
        }
        Assert.Equal(4, KGlobal.PlayerKillsNumber);
        // Each kill scales the camera offsets by 1.1, so four kills give 18 and -20 times 1.1⁴ =
        // 1.4641.
        Assert.Equal(18 * 1.4641f, KCameraFollow.newyoffset, 3);
        Assert.Equal(-20 * 1.4641f, KCameraFollow.newzoffset, 3);
        Engine.Run(2f);
        Assert.False(m.player.sizeUp.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayerFallingRevivesOnceThenLosesToItsShooter()
    {
        KGlobal.revivenum = 1;
        var m = Round(2);
        KnockOut(m.player, m.bots[1]);
        Contact(Ball(m.bots[0]), m.player);
        m.player.transform.position = Vector3.down * 5;
        Engine.Step();
        // The first fall uses up the single revive and puts the player back at (25, 0.55, 0),
        // showing the revived marker for under five seconds.
        Assert.Equal(0, KGlobal.revivenum);
        Near(new Vector3(25, 0.55f, 0), m.player.transform.position);
        Assert.True(m.player.sizeUp1.activeSelf);
        Engine.Run(5f);
        Assert.False(m.player.sizeUp1.activeSelf);

        m.player.transform.position = Vector3.down * 5;
        Engine.Step();
        Assert.False(m.player.gameObject.activeSelf);
        // The second fall ends the player; the killer is the shooter that last hit it, named by
        // its first child, and one ad is requested.
        Assert.Equal("Name 0", KGlobal.ByKillName);
        Assert.Equal(1, H.Asked("show_Inter_Ad"));
        Engine.Step();
        // Job 8: the lose screen.
        var l = m.lose;
        Assert.True(l.gameObject.activeSelf);
        // The lose screen shows the player's one kill, the killer's name in brackets, and tenth
        // place.
        Assert.Equal(("击败：1", "被【Name 0】击败", "第10名"), (l.killnum.text, l.textName.text, l.textnum.text));
        l.Back();
        Engine.Step();
        Assert.Equal("EnterName", H.ActiveScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HudLabelsAndCameraFollowTheRound()
    {
        KGlobal.levelnum = 3; KGlobal.revivenum = 2;
        killsDisplaying hud = null; Text label = null, idle = null;
        var m = Round(2, r =>
        {
            hud = Labelled<killsDisplaying>(H.Obj("HUD"));
            label = T();
            // The label follows bot 0's name child, placed 30 units above its screen point.
            label.gameObject.Add<KTrackGameObject>(k => { k.TrackObject = r.bots[0].transform.GetChild(0).gameObject; k.Offset = Vector3.up * 30; });
            idle = T();
            idle.gameObject.Add<KTrackGameObject>();
            foreach (var t in new[] { label, idle }) t.gameObject.Add<KGenerateNameForTopBoth>();
        });
        var tracked = m.bots[0].transform.GetChild(0);
        Assert.Contains(label.text, Resources.Load<TextAsset>("OurListOfNames").text.Split('\n'));
        // The name generator picks a line from the OurListOfNames resource and also renames the
        // tracked object to it.
        Assert.Equal(label.text, tracked.name);
        Near(Camera.main.WorldToScreenPoint(tracked.position) + Vector3.up * 30, label.transform.position);
        // A tracker with nothing to follow gets no generated name.
        Assert.Equal("", idle.text);

        Assert.Equal("第 3 关", hud.leveltxt.text);
        KGlobal.levelnum = 4;
        KnockOut(m.player, m.bots[0]);
        // The level label keeps the level it showed at the start; raising levelnum during the
        // round does not change it.
        Assert.Equal("第 3 关", hud.leveltxt.text);
        // The three counters show one total kill, one kill by the player and the revive count of
        // 2.
        Assert.Equal(new[] { "总淘汰 : 1", "已击败 : 1", "复活机会 : 2" }, new[] { hud.txt1, hud.txt2, hud.txt3 }.Select(t => t.text.Trim()));

        // The camera eases to the offsets grown by the kill: 19.8 up and 22 back.
        Engine.Run(5f);
        // One kill scales the offsets by 1.1: 18 × 1.1 = 19.8 up and 20 × 1.1 = 22 back, from the
        // player at the origin.
        Near(new Vector3(0, 19.8f, -22), m.cam.transform.position, 0.01f);

        var badge = m.cam.SizeUp;
        m.cam.DoSize();
        Engine.Run(0.3f);
        // At 0.3 s the badge is scaled to 1.1 and fully opaque; by 2.6 s it is back to scale 1 and
        // transparent.
        Assert.Equal(1.1f, badge.transform.localScale.x, 4);
        Assert.Equal(1f, badge.GetComponent<Image>().color.a, 4);
        Engine.Run(2.3f);
        Assert.Equal(1f, badge.transform.localScale.x, 4);
        Assert.Equal(0f, badge.GetComponent<Image>().color.a);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SixJoysticksGiveAxesInTheUnitCircleAndMoveTheExamples()
    {
        H.Fresh();
        sixFixedJoystick fix = null; sixFloatingJoystick flo = null; sixPlayer2DExample flat = null; sixPlayer3DExample walker = null;
        H.Scene("Demo", () =>
        {
            var bg = H.Obj("Bg").Add<RectTransform>(r => { r.position = new Vector3(100, 100, 0); r.sizeDelta = new Vector2(200, 200); });
            fix = H.Obj("Fixed").Add<sixFixedJoystick>(j => { j.background = bg; j.handle = H.Obj("H").Add<RectTransform>(); });
            flo = H.Obj("Floating").Add<sixFloatingJoystick>(j => { j.background = H.Obj("Bg2").Add<RectTransform>(); j.handle = H.Obj("H2").Add<RectTransform>(); });
            flat = H.Obj("Flat").Add<sixPlayer2DExample>(p => p.joystick = fix);
            walker = H.Obj("Walker").Add<sixPlayer3DExample>(p => p.joystick = fix);
        });
        H.Start("Demo");

        fix.OnPointerDown(At(150, 100));
        // The background is centred at (100, 100) with a size of 200, so a press 50 to the right
        // gives 0.5.
        Assert.Equal((0.5f, 0f), Axes(fix));
        fix.OnDrag(At(100, 400));
        // A drag 300 up is clipped to the unit circle, giving (0, 1).
        Assert.Equal((0f, 1f), Axes(fix));
        Engine.Step(0.5f);
        // Half a second at full up moves the 2D example 4 up and the 3D example 4 forward.
        Near(new Vector3(0, 4, 0), flat.transform.position);
        Near(new Vector3(0, 0, 4), walker.transform.position);
        fix.OnDrag(At(400, 100));
        Engine.Step(0.5f);
        // Turning the stick right turns the 2D example's up and the 3D example's forward to the
        // right.
        Near(Vector3.right, flat.transform.up);
        Near(Vector3.right, walker.transform.forward);
        fix.OnPointerUp(At(400, 100));
        // Releasing the pointer zeroes both axes.
        Assert.Equal((0f, 0f), Axes(fix));

        flo.OnPointerDown(At(300, 300));
        // The floating stick shows its background where it is pressed.
        Assert.True(flo.background.gameObject.activeSelf);
        flo.OnDrag(At(300, 325));
        // From the press at (300, 300), 25 up gives 0.5 and 50 left gives -1.
        Assert.Equal((0f, 0.5f), Axes(flo));
        flo.OnDrag(At(250, 300));
        Assert.Equal((-1f, 0f), Axes(flo));
        flo.OnPointerUp(At(250, 300));
        Assert.Equal((0f, 0f), Axes(flo));
        // Releasing zeroes the axes and hides the floating background again.
        Assert.False(flo.background.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
