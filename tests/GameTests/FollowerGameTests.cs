// The follower game (LXZZ, GiveYourNameScreen) and its joysticks; every test ends with no script error.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Builds small start, name and LXZZ scenes through the H helpers, drives them with Engine.Step and
/// Engine.Run, and checks what the game scripts leave in the scene, in PlayerPrefs and in their
/// static fields. The constructor resets those shared statics and the random seed before each test,
/// and Dispose fails the test if Engine.Errors holds anything afterwards. Collector, Bots, Cam,
/// Killer and Label assemble the pieces a test needs; the collectors of one scene share a single
/// fixed joystick kept in a static field.
/// </summary>
public class FollowerGameTests : IDisposable
{
    static FixedJoystick stick;

    public FollowerGameTests()
    {
        H.Fresh();
        // These statics outlive a scene, so a flag left true by one test would start the next
        // match early or leave it already over.
        FSGlobal.gamestart = Winner.isgameover = KillEvent.isend = TimeBehaviour.isTime = false;
        EliminationTextBehaviour.elimination = 0;
        // A fixed seed makes the random picks repeat, which is what lets the name screen test
        // expect one exact generated name.
        UnityEngine.Random.InitState(7);
    }

    /// <summary>
    /// A SendMessage with no receiver also logs an error, so a misnamed message in a test fails it
    /// here.
    /// </summary>
    public void Dispose() => Assert.Empty(Engine.Errors);

    static GameObject Off(string name) { var g = H.Obj(name); g.SetActive(false); return g; }
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
    static void Near(Vector3 want, Vector3 got, float tol = 0.05f) => Assert.True((want - got).magnitude < tol, $"{want} vs {got}");
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
    static Text[] Texts() => new[] { H.Obj("Row").Add<Text>(), H.Obj("Row").Add<Text>(), H.Obj("Row").Add<Text>() };
    static Vector3 Axes(Joystick j) => new Vector3(j.Horizontal, j.Vertical);
    /// <summary>
    /// One step after the click lets a requested scene load take effect before the active scene
    /// name is read.
    /// </summary>
    static string Go(Action click) { click(); Engine.Step(); return H.ActiveScene; }

    static RectTransform Rect(string name, Transform parent = null, float at = 0)
    {
        // Adding a RectTransform swaps out the plain Transform, so the sticks get 200 by 200 rects
        // placed at (at, at, 0).
        var r = H.Obj(name, parent).Add<RectTransform>(t => t.sizeDelta = new Vector2(200, 200));
        r.position = new Vector3(at, at, 0);
        return r;
    }

    /// <summary>
    /// Both rects sit at (100,100), so the handle starts with a zero offset inside a background
    /// centred there.
    /// </summary>
    static T Stick<T>() where T : Joystick =>
        H.Obj("Joystick").Add<T>(j => { j.background = Rect("Background", null, 100); j.handle = Rect("Handle", j.background, 100); });

    static void Canvas() => H.Obj("Back", H.Obj("Canvas1").transform);

    // Canvas1/Back (Service and ControlScript look them up), the fixed stick and a Player or AI with
    // its texture, offsets, touching child OnActorArrow and NameHolder.
    static ControlScript Collector(string tag, float x = 0)
    {
        // Only the first collector of a scene finds no Canvas1 and builds it with the stick; later
        // ones reuse the static stick.
        if (GameObject.Find("Canvas1") == null) { Canvas(); stick = Stick<FixedJoystick>(); }
        var go = H.Obj(tag, null, tag);
        go.transform.position = new Vector3(x, 0, 0);
        go.Add<Rigidbody>();
        go.Add<MeshRenderer>().material.mainTexture = new Texture2D();
        H.Obj("OnActorArrow", go.transform).Add<BoxCollider>();
        H.Obj("NameHolder", go.transform).Add<FSNamePostion>();
        // Slot i sits at (i % 5, -1 - i / 5), five to a row; slot 0 is (0,-1) and slot 201 is
        // (1,-41), the last of the 202.
        var offsets = Enumerable.Range(0, 202).Select(i => new Vector2(i % 5, -1 - i / 5)).ToList();
        return go.Add<ControlScript>(c => { c.joystick = stick; c.PlayerOffsetList = offsets; c.Speed = 5; });
    }

    static BoxCollider Arrow(ControlScript c) => c.transform.Find("OnActorArrow").GetComponent<BoxCollider>();
    static FSNamePostion Holder(ControlScript c) => c.transform.Find("NameHolder").GetComponent<FSNamePostion>();
    /// <summary>
    /// The bot receives the collector's arrow collider, the same contact the physics would report.
    /// </summary>
    static void Touch(Component bot, ControlScript by) => bot.SendMessage("OnTriggerEnter", Arrow(by));

    // Loose bots, stepped once so that they have started, as they have before any contact.
    static FollowTheCollidedPlayer[] Bots(int n)
    {
        var bots = Enumerable.Range(0, n).Select(i =>
        {
            var b = H.Obj("Bot", null, "MiniBot");
            b.transform.position = new Vector3(3, -3.72f, 3);
            b.Add<MeshRenderer>();
            b.Add<BoxCollider>();
            return b.Add<FollowTheCollidedPlayer>();
        }).ToArray();
        // The step runs the bots' start-up first, so a touch right after meets bots in their loose
        // state.
        Engine.Step();
        return bots;
    }

    static LCameraFollow Cam(Transform follow) =>
        H.MainCamera().Add<LCameraFollow>(l => { l.FollowedObject = follow; l.SizeUp = H.Obj("SizeUp").Add<Image>(i => i.color = Color.clear).gameObject; });

    static void Killer(ControlScript c, GameObject text = null, GameObject button = null) =>
        Arrow(c).gameObject.Add<KillEvent>(k => { k.particleExplosion = Engine.Prefab("Boom"); k.text = text; k.button = button; });

    static Text Label<T>(ControlScript tracked = null) where T : MonoBehaviour
    {
        var t = H.Obj(typeof(T).Name).Add<Text>();
        t.gameObject.Add<T>();
        if (tracked != null) t.gameObject.Add<FSTrackGameObject>(k => { k.TrackObject = Holder(tracked).gameObject; k.Offset = new Vector3(0, 40, 0); });
        return t;
    }

    [Fact]
    public void NameScreenUntilANameIsSavedThenTheGame()
    {
        H.Scene("Start", () => H.Obj("Admob").Add<AdmobInitialisation>());
        FSGetTheName form = null;
        H.Scene("GiveYourNameScreen", () => form = H.Obj("Canvas").Add<FSGetTheName>());
        H.Start("Start");
        // The start scene leaves after about two seconds: still there at 1.9 s, on the name screen
        // by 2.1 s.
        Engine.Run(1.9f);
        Assert.Equal("Start", H.ActiveScene);
        Engine.Run(0.2f);
        Assert.Equal("GiveYourNameScreen", H.ActiveScene);
        // An empty name is replaced by a generated one, saved, and the game scene follows.
        form.GetInput("");
        Engine.Step();
        Assert.Equal(("LXZZ", "Player6042"), (H.ActiveScene, PlayerPrefs.GetString("FSName")));
        // With a name already saved, the start scene goes straight to LXZZ.
        H.Start("Start");
        Engine.Run(2.1f);
        Assert.Equal("LXZZ", H.ActiveScene);
    }

    [Fact]
    public void TapToStartBeginsTheMatchOnce()
    {
        TapToStart tap = null;
        H.Scene("LXZZ", () =>
        {
            var clock = Off("Timer");
            clock.Add<Text>();
            clock.Add<TimeBehaviour>();
            tap = H.Obj("TapToStart").Add<SpriteRenderer>().gameObject.Add<TapToStart>(t =>
            {
                t.mjoystick = Off("Joystick"); t.logo = H.Obj("Logo"); t.timer = clock;
                t.elimination = Off("Eliminations"); t.first = Off("1"); t.second = Off("2"); t.third = Off("3");
                t.videoreward = H.Obj("Video"); t.back = H.Obj("Back"); t.inputname = H.Obj("Name").Add<InputField>();
                t.aimanager = H.Obj("AiManager").Add<AiManager>(m => { m.enabled = false; m.playAiGroup = new GameObject[0]; });
            });
        });
        H.Start("LXZZ");
        Assert.Equal("小天才", tap.inputname.text);
        tap.inputname.text = "Ann";
        tap.StartGame();
        Engine.Step();
        Assert.Equal("Ann", PlayerPrefs.GetString("FSName"));
        Assert.True(FSGlobal.gamestart && tap.aimanager.enabled && tap.mjoystick.activeSelf && tap.timer.activeSelf);
        Assert.True(tap.elimination.activeSelf && tap.first.activeSelf && tap.second.activeSelf && tap.third.activeSelf);
        Assert.False(tap.back.activeSelf || tap.videoreward.activeSelf || tap.gameObject.activeSelf);
        // Two minutes less 1.05 s shows as 01 : 59 on the clock.
        Engine.Run(1.05f);
        Assert.Equal("01 : 59", tap.timer.GetComponent<Text>().text);
        Assert.Equal(10f, tap.logo.transform.localPosition.x, 3);
        // A second StartGame must not overwrite the saved name, which shows the match starts only
        // once.
        tap.inputname.text = "Bob";
        tap.StartGame();
        Assert.Equal("Ann", PlayerPrefs.GetString("FSName"));
    }

    [Fact]
    public void AiSpawnAtEachPointAndVideoAddsFour()
    {
        // VideoAppear 1 keeps the video button shown; the four-round reward is checked against the
        // two set here.
        GlobalValue.VideoAppear = 1;
        PlayerPrefs.SetInt("NumberTime", 2);
        AiManager ais = null;
        VideoRewardScripts video = null;
        H.Scene("LXZZ", () =>
        {
            Canvas();
            var service = H.MainCamera().Add<Service>();
            video = H.Obj("Video").Add<VideoRewardScripts>(v => v.service = service);
            ais = H.Obj("AiManager").Add<AiManager>(m =>
            {
                m.enabled = false;
                m.aiprefab = Engine.Prefab("AI");
                m.playAiGroup = new[] { 1, 2, 3 }.Select(x => Rect("Point", null, x).gameObject).ToArray();
            });
        });
        H.Start("LXZZ");
        Assert.Equal(0, Count("AI(Clone)"));
        // AI spawn in the first update after the manager is enabled, two per point, so the sorted
        // x values are 1, 1, 2, 2, 3, 3.
        ais.enabled = true;
        Engine.Step();
        var xs = Object.FindObjectsOfType<Transform>().Where(t => t.name == "AI(Clone)").Select(t => t.position.x).OrderBy(x => x);
        Assert.Equal(new[] { 1f, 1f, 2f, 2f, 3f, 3f }, xs);
        Assert.True(video.gameObject.activeSelf);
        video.rewardBtnClick();
        Assert.Equal(1, H.Asked("show_Inter_Video_Ad", 9));
        // The ad callback with "true" raises NumberTime from 2 to 6.
        video.service.GetVideoCallback("true");
        Assert.Equal(6, PlayerPrefs.GetInt("NumberTime"));
        GlobalValue.VideoAppear = 0;
        H.Start("LXZZ");
        Assert.False(video.gameObject.activeSelf);
    }

    [Fact]
    public void StickMovesThePlayerWhichFacesItsWayWhileHeld()
    {
        ControlScript p = null;
        H.Scene("LXZZ", () => { p = Collector("Player"); });
        H.Start("LXZZ");
        var rb = p.GetComponent<Rigidbody>();
        // The stick sits at (100,100), so a press at (300,100) is 200 to the right and gives full
        // right input.
        stick.OnPointerDown(At(300, 100));
        Engine.Step();
        // Until gamestart is set, the held stick leaves the body still.
        Assert.Equal(Vector3.zero, rb.velocity);
        FSGlobal.gamestart = true;
        Engine.Run(0.1f);
        // Full right input times Speed 5 gives (5,0,0), and 0.1 s of it carries the player past x
        // = 0.3.
        Assert.Equal(new Vector3(5, 0, 0), rb.velocity);
        Assert.True(p.transform.position.x > 0.3f);
        Assert.Equal(Quaternion.identity, p.transform.rotation);
        // The rotation stays at identity while only the stick is touched, and turns to face +x
        // once Engine.Press reports a press.
        Engine.Press(Vector3.zero);
        Engine.Step();
        Assert.Equal(Quaternion.LookRotation(Vector3.right), p.transform.rotation);
    }

    [Fact]
    public void RivalWandersChasesATouchedBotAndWandersAgain()
    {
        ControlScript ai = null;
        H.Scene("LXZZ", () => { ai = Collector("AI"); ai.gameObject.Add<NavMeshAgent>(); ai.gameObject.Add<FSAiBehaviour>(); });
        H.Start("LXZZ");
        var brain = ai.GetComponent<FSAiBehaviour>();
        var agent = ai.GetComponent<NavMeshAgent>();
        FSGlobal.gamestart = true;
        Engine.Run(0.5f);
        // Before any contact the rival wanders at an agent speed of 4.
        Assert.Equal(4f, agent.velocity.magnitude, 3);
        var bot = Bots(1)[0];
        ai.SendMessage("OnTriggerEnter", bot.GetComponent<BoxCollider>());
        Engine.Step();
        Assert.True(brain.tracking);
        Assert.Equal(bot.transform.position, agent.destination);
        // Raising NextSlot, as when the rival gains a follower, ends the chase.
        ai.NextSlot++;
        Engine.Step();
        Assert.False(brain.tracking);
        ai.SendMessage("OnTriggerEnter", bot.GetComponent<BoxCollider>());
        // With the agent stopped, a new contact does not leave it tracking two frames later.
        agent.isStopped = true;
        Engine.Run(2 / 60f);
        Assert.False(brain.tracking);
    }

    [Fact]
    public void BotBobsJoinsItsCollectorEveryFortiethGrowsItAndPastSlot201TheyVanish()
    {
        ControlScript p = null, ai = null;
        H.Scene("LXZZ", () => { p = Collector("Player"); ai = Collector("AI", 20); Cam(p.transform); });
        H.Start("LXZZ");
        var bots = Bots(10);
        var bot = bots[9];
        float top = -9;
        // Bots start at y = -3.72 and over 300 frames rise no higher than -2.
        for (int i = 0; i < 300; i++) { Engine.Step(); top = Mathf.Max(top, bot.transform.position.y); }
        Assert.Equal(-2f, top, 2);
        Touch(bot, p);
        // The second touch changes nothing: the bot keeps its first slot and NextSlot stays 1.
        Touch(bot, p);
        Assert.Equal((p.gameObject, p.PlayerOffsetList[0], 1), (bot.target, bot.CurrentOffset, p.NextSlot));
        Assert.Same(p.GetComponent<Renderer>().material.mainTexture, bot.Myrend.material.mainTexture);
        Assert.False(bot.GetComponent<BoxCollider>().enabled);
        Engine.Run(1f);
        // Slot 0 is (0,-1) and the player is at x = 0, so the bot settles at x 0, z -1, keeping
        // its own height.
        Near(new Vector3(0, bot.transform.position.y, -1), bot.transform.position, 0.01f);
        // From these slots the touches reach 40, 41, 80, 120, 160 and 200; five of them are
        // multiples of 40, hence 1.2^5 for the arrow and 18 times 1.15^5 for the camera height.
        int[] slots = { 39, 40, 79, 119, 159, 199 };
        for (int i = 0; i < 6; i++)
        {
            p.NextSlot = slots[i];
            Touch(bots[i], p);
            Engine.Run(0.7f);
        }
        Near(Vector3.one * MathF.Pow(1.2f, 5), Arrow(p).transform.localScale, 1e-3f);
        Assert.Equal(18 * MathF.Pow(1.15f, 5), LCameraFollow.newyoffset, 3);
        // The rival's growth scales only its own arrow; the camera follows the player, so its
        // offset is unchanged.
        ai.NextSlot = 39;
        Touch(bots[6], ai);
        Engine.Run(0.7f);
        Near(Vector3.one * 1.2f, Arrow(ai).transform.localScale, 1e-3f);
        Assert.Equal(18 * MathF.Pow(1.15f, 5), LCameraFollow.newyoffset, 3);
        p.NextSlot = 201;
        Touch(bots[7], p);
        // Past slot 201 the list has no entry, so this bot gets one of slots 4 to 24, NextSlot
        // still rises to 203, and about a second later only this bot is gone.
        Touch(bots[8], p);
        Assert.Equal(p.PlayerOffsetList[201], bots[7].CurrentOffset);
        Assert.InRange(p.PlayerOffsetList.IndexOf(bots[8].CurrentOffset), 4, 24);
        Assert.Equal(203, p.NextSlot);
        Engine.Run(1.05f);
        Assert.True(bots[8] == null && bots[7] != null);
    }

    [Fact]
    public void BiggerEatsSmallerOnceTheClockRunsAndARivalEatingThePlayerLoses()
    {
        PlayerPrefs.SetInt("NumberTime", 4);
        ControlScript p = null, ai = null, big = null;
        GameObject text = null, button = null;
        Winner lose = null;
        H.Scene("LXZZ", () =>
        {
            p = Collector("Player"); ai = Collector("AI", 5); big = Collector("AI", 9);
            var service = Cam(p.transform).gameObject.Add<Service>();
            text = Off("LoseText"); button = Off("Retry");
            lose = text.Add<Winner>(w => { w.service = service; w.rank = H.Obj("Rank"); w.outtext = Off("Out"); });
            Killer(p); Killer(ai); Killer(big, text, button);
            H.Obj("Clock").Add<Text>().gameObject.Add<TimeBehaviour>();
        });
        H.Start("LXZZ");
        var bots = Bots(4);
        Touch(bots[0], ai);
        Touch(bots[1], ai);
        Touch(bots[3], big);
        p.NextSlot = 39;
        // Before the clock runs, a contact between arrows eats nobody even though the player is
        // bigger.
        Arrow(p).SendMessage("OnTriggerEnter", Arrow(ai));
        Engine.Step();
        Assert.True(ai != null);
        FSGlobal.gamestart = TimeBehaviour.isTime = true;
        Engine.Run(1.05f);
        Arrow(ai).SendMessage("OnTriggerEnter", Arrow(p));
        // Once the match runs, the player at slot 39 eats the rival at slot 2: one elimination,
        // the rival's two bots move to slots 39 and 40 (NextSlot 41), one explosion, and reaching
        // 40 lifts the camera once.
        Arrow(p).SendMessage("OnTriggerEnter", Arrow(ai));
        Engine.Step();
        Assert.True(ai == null);
        Assert.Equal((1, 41, 1), (EliminationTextBehaviour.elimination, p.NextSlot, Count("Boom(Clone)")));
        Assert.Equal(new[] { p.PlayerOffsetList[39], p.PlayerOffsetList[40] }, bots.Take(2).Select(b => b.CurrentOffset));
        var mine = (p.gameObject, p.GetComponent<Renderer>().material.mainTexture);
        Assert.All(bots.Take(2), b => Assert.Equal(mine, (b.target, b.Myrend.material.mainTexture)));
        Assert.Null(bots[2].target);
        Assert.Equal(18 * 1.15f, LCameraFollow.newyoffset, 3);
        big.NextSlot = 60;
        // The rival at slot 60 is larger than the player at 41, so it eats the player and the game
        // ends as a loss at once, before any step.
        Arrow(big).SendMessage("OnTriggerEnter", Arrow(p));
        Assert.False(bots[0].follow || bots[1].follow || !bots[3].follow || p.gameObject.activeSelf || FSGlobal.gamestart);
        Assert.True(bots.All(b => b.GetComponent<BoxCollider>().enabled) && text.activeSelf && button.activeSelf && Winner.isgameover);
        Engine.Step();
        // The step after the loss shows the interstitial ad once, stops time and uses up the four
        // rounds.
        Assert.Equal((1, 0f, 0, false), (H.Asked("show_Inter_Ad"), Time.timeScale, PlayerPrefs.GetInt("NumberTime"), KillEvent.isend));
        Assert.True(lose.outtext.activeSelf && !lose.rank.activeSelf);
    }

    [Fact]
    public void LabelsFollowTheLeadersAndTheClockEndsInTheRanking()
    {
        PlayerPrefs.SetString("FSName", "Ann");
        PlayerPrefs.SetInt("NumberTime", 4);
        ControlScript p = null, a1 = null, a2 = null;
        Text[] top = null, tags = null;
        Winner win = null;
        TimeBehaviour clock = null;
        H.Scene("LXZZ", () =>
        {
            p = Collector("Player"); a1 = Collector("AI", 10); a2 = Collector("AI", 20);
            var cam = H.MainCamera();
            var service = cam.Add<Service>();
            cam.Add<FSGlobal>(g => g.OurPlayers = new[] { p.gameObject, a1.gameObject, a2.gameObject });
            tags = new[] { Label<FSOurPlayerName>(p), Label<GenerateNameForTopBoth>(a1), Label<GenerateNameForTopBoth>(a2) };
            top = new[] { Label<FSFirstText>(), Label<secondText>(), Label<thirdtext>(), Label<EliminationTextBehaviour>(), Label<TimeBehaviour>() };
            var theWinner = Off("TheWinner");
            win = theWinner.Add<Winner>(w => { w.isW = true; w.service = service; w.rank = Off("Rank"); w.outtext = H.Obj("Out"); w.paiming = Texts(); w.taotai = Texts(); });
            clock = top[4].GetComponent<TimeBehaviour>();
            (clock.WinImage, clock.TheWinner) = (Off("Win"), theWinner);
        });
        H.Start("LXZZ");
        (p.NextSlot, a1.NextSlot, a2.NextSlot, EliminationTextBehaviour.elimination) = (2, 5, 1, 3);
        // With slots 5, 2 and 1 set just above, the first rival leads, the player is second and
        // the second rival third; its arrow scale of 3 is matched by the name holder's height of
        // 3.
        Arrow(a1).transform.localScale = new Vector3(1, 3, 1);
        FSGlobal.gamestart = TimeBehaviour.isTime = true;
        Engine.Run(1.1f);
        string name = tags[1].text;
        Assert.Contains(name, tags[1].GetComponent<GenerateNameForTopBoth>().nameGroup);
        Assert.Equal(new[] { $"1 - {name} (5)", "2 - Ann (2)", $"3 - {tags[2].text} (1)", "击 败 : 3", "01 : 59" }, top.Select(t => t.text));
        var holder = Holder(a1).transform;
        Assert.Equal(3f, holder.position.y, 3);
        // The tag sits 40 pixels above the holder's screen point, the offset given to its tracker.
        Assert.Equal(Camera.main.WorldToScreenPoint(holder.position) + new Vector3(0, 40, 0), tags[1].transform.position);
        Object.Destroy(a2.gameObject);
        // After 119.5 more seconds the clock shows 00 : 00, but the win image has not yet
        // appeared.
        Engine.Run(119.5f, 0.5f);
        Assert.Equal(("", "00 : 00", false), (tags[2].text, top[4].text, clock.WinImage.activeSelf));
        Engine.Run(1.5f, 0.5f);
        Assert.True(clock.WinImage.activeSelf && clock.TheWinner.activeSelf && !FSGlobal.gamestart);
        Assert.True(win.rank.activeSelf && !win.outtext.activeSelf && Winner.isgameover);
        // The destroyed rival is listed with the eliminated label and an empty count, after the
        // two survivors ordered by slot.
        Assert.Equal(new[] { name, "Ann", "已 淘 汰" }, win.paiming.Select(t => t.text));
        Assert.Equal(new[] { "5", "2", "" }, win.taotai.Select(t => t.text));
        Assert.Equal((1, 0, 0f), (H.Asked("show_Inter_Ad"), PlayerPrefs.GetInt("NumberTime"), Time.timeScale));
    }

    [Fact]
    public void CameraFollowsEasesToGrownOffsetsAndPulsesTheBadge()
    {
        LCameraFollow cam = null;
        H.Scene("LXZZ", () => cam = Cam(Rect("Player", null, 10)));
        H.Start("LXZZ");
        Engine.Run(3f);
        // With the player at x = 10, the camera eases to offsets of 18 up and 25 back.
        Near(new Vector3(10, 18, -25), cam.transform.position);
        LCameraFollow.newyoffset *= 1.15f;
        LCameraFollow.newzoffset *= 1.15f;
        Engine.Run(3f);
        // Scaling the static offsets by 1.15 moves the eased position to match.
        Near(new Vector3(10, 18 * 1.15f, -25 * 1.15f), cam.transform.position);
        var badge = cam.SizeUp.GetComponent<Image>();
        cam.DoSize();
        // About 0.3 s into the pulse the badge is opaque at scale 1.1; 2.5 s later it has faded
        // out and is back near scale 1.
        Engine.Run(0.3f);
        Assert.Equal(1f, badge.color.a, 3);
        Near(Vector3.one * 1.1f, badge.transform.localScale, 1e-3f);
        Engine.Run(2.5f);
        Assert.Equal(0f, badge.color.a, 3);
        Near(Vector3.one, badge.transform.localScale, 0.02f);
    }

    [Fact]
    public void BackOpensTheLauncherAndRetryTheMatch()
    {
        retry again = null;
        lxzzBack back = null;
        H.Scene("LXZZ", () => { var c = H.Obj("Canvas1"); again = c.Add<retry>(); back = c.Add<lxzzBack>(); });
        H.Start("LXZZ");
        Assert.Equal("GameStart1", Go(back.Back));
        Assert.Equal("LXZZ", Go(again.retryy));
        // UITpyeAppear chooses which launcher scene Back opens: GameStart1 before this line,
        // GameStart2 after it.
        GlobalValue.UITpyeAppear = 2;
        Assert.Equal("GameStart2", Go(back.Back));
    }

    [Fact]
    public void SticksGiveTheDragInTheUnitCircleAndZeroOnRelease()
    {
        FixedJoystick js = null;
        FloatingJoystick fl = null;
        H.Scene("LXZZ", () => { js = Stick<FixedJoystick>(); fl = Stick<FloatingJoystick>(); });
        H.Start("LXZZ");
        js.OnPointerDown(At(150, 100));
        // The press at (150,100) is 50 right of the centre at (100,100), giving 0.5.
        Assert.Equal(new Vector3(0.5f, 0), Axes(js));
        js.OnDrag(At(400, 500));
        // The offset (300,400) is clamped to the unit circle, giving (0.6,0.8), and the handle
        // sits 100 times that, at (60,80).
        Near(new Vector3(0.6f, 0.8f), Axes(js), 1e-4f);
        Near(new Vector3(60, 80), js.handle.anchoredPosition, 1e-3f);
        js.OnPointerUp(At(400, 500));
        Assert.Equal((Vector3.zero, Vector2.zero), (Axes(js), js.handle.anchoredPosition));
        js.joystickMode = JoystickMode.Horizontal;
        js.OnDrag(At(130, 140));
        // The offset (30,40) gives (0.3,0.4), and horizontal mode keeps only the 0.3.
        Assert.Equal(new Vector3(0.3f, 0), Axes(js));
        Assert.False(fl.background.gameObject.activeSelf);
        fl.OnPointerDown(At(300, 300));
        Assert.True(fl.background.gameObject.activeSelf);
        // The floating stick moves its background to the press point, so a drag to (330,340) gives
        // (0.3,0.4).
        Assert.Equal(new Vector3(300, 300, 0), fl.background.position);
        fl.OnDrag(At(330, 340));
        Near(new Vector3(0.3f, 0.4f), Axes(fl), 1e-4f);
        Near(new Vector3(30, 40), fl.handle.anchoredPosition, 1e-3f);
        fl.OnPointerUp(At(330, 340));
        Assert.False(fl.background.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, Axes(fl));
    }
}
