// The follower game (LXZZ, GiveYourNameScreen): name screen, tap to start, AIs, followers, eating,
// clock, ranking, camera, retry/back and the joysticks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class FollowerGameTests
{
    static FixedJoystick stick;

    static void Fresh()
    {
        H.Fresh();
        FSGlobal.gamestart = Winner.isgameover = KillEvent.isend = TimeBehaviour.isTime = false;
        EliminationTextBehaviour.elimination = 0;
        Random.InitState(7);
    }

    static GameObject Off(string name) { var g = H.Obj(name); g.SetActive(false); return g; }
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
    static void Near(Vector3 want, Vector3 got, float tol = 0.05f) => Assert.True((want - got).magnitude < tol, $"{want} vs {got}");
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    static RectTransform Rect(string name, Transform parent = null)
    {
        var r = H.Obj(name, parent).Add<RectTransform>();
        r.sizeDelta = new Vector2(200, 200);
        return r;
    }

    static T Stick<T>() where T : Joystick => H.Obj("Joystick").Add<T>(j =>
    {
        j.background = Rect("Background");
        j.background.position = new Vector3(100, 100, 0);
        j.handle = Rect("Handle", j.background);
    });

    /// <summary>Canvas1 with its Back button (Service and ControlScript look them up) and the fixed stick.</summary>
    static void Canvas()
    {
        H.Obj("Back", H.Obj("Canvas1").transform);
        stick = Stick<FixedJoystick>();
    }

    /// <summary>A Player or AI: body, texture, offsets, the touching child OnActorArrow and the NameHolder.</summary>
    static ControlScript Collector(string tag, float x = 0)
    {
        var go = H.Obj(tag, null, tag);
        go.transform.position = new Vector3(x, 0, 0);
        go.Add<Rigidbody>();
        go.Add<MeshRenderer>().material.mainTexture = new Texture2D();
        H.Obj("OnActorArrow", go.transform).Add<BoxCollider>();
        H.Obj("NameHolder", go.transform).Add<FSNamePostion>();
        var offsets = Enumerable.Range(0, 202).Select(i => new Vector2(i % 5, -1 - i / 5)).ToList();
        return go.Add<ControlScript>(c => { c.joystick = stick; c.PlayerOffsetList = offsets; c.Speed = 5; });
    }

    static BoxCollider Arrow(ControlScript c) => c.transform.Find("OnActorArrow").GetComponent<BoxCollider>();

    static FollowTheCollidedPlayer Bot(Vector3 at)
    {
        var b = H.Obj("Bot", null, "MiniBot");
        b.transform.position = at;
        b.Add<MeshRenderer>();
        b.Add<BoxCollider>();
        return b.Add<FollowTheCollidedPlayer>();
    }

    static void Touch(Component bot, ControlScript by) => bot.SendMessage("OnTriggerEnter", Arrow(by));

    static LCameraFollow Cam(Transform follow) => H.MainCamera().Add<LCameraFollow>(l =>
    {
        l.FollowedObject = follow;
        l.SizeUp = H.Obj("SizeUp").Add<Image>(i => i.color = Color.clear).gameObject;
    });

    static KillEvent Killer(ControlScript c, GameObject text = null, GameObject button = null) =>
        Arrow(c).gameObject.Add<KillEvent>(k => { k.particleExplosion = Engine.Prefab("Boom"); k.text = text; k.button = button; });

    static Text Label<T>() where T : MonoBehaviour
    {
        var t = H.Obj(typeof(T).Name).Add<Text>();
        t.gameObject.Add<T>();
        return t;
    }

    static Text Tag<T>(ControlScript c) where T : MonoBehaviour
    {
        var t = Label<T>();
        t.gameObject.Add<FSTrackGameObject>(k => { k.TrackObject = c.transform.Find("NameHolder").gameObject; k.Offset = new Vector3(0, 40, 0); });
        return t;
    }

    [Fact]
    public void NameScreenOpensUntilANameIsSavedThenTheGame()
    {
        Fresh();
        H.Scene("Start", () => H.Obj("Admob").Add<AdmobInitialisation>());
        FSGetTheName form = null;
        H.Scene("GiveYourNameScreen", () => form = H.Obj("Canvas").Add<FSGetTheName>());
        H.Start("Start");
        Engine.Run(1.9f);
        Assert.Equal("Start", H.ActiveScene);
        Engine.Run(0.2f);
        Assert.Equal("GiveYourNameScreen", H.ActiveScene);
        form.GetInput("");
        Engine.Step();
        Assert.Equal(("LXZZ", "Player6042"), (H.ActiveScene, PlayerPrefs.GetString("FSName")));
        H.Start("Start");
        Engine.Run(2.1f);
        Assert.Equal("LXZZ", H.ActiveScene);
        form.GetInput("Ann");
        Assert.Equal("Ann", PlayerPrefs.GetString("FSName"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TapToStartBeginsTheMatchOnce()
    {
        Fresh();
        TapToStart tap = null;
        H.Scene("LXZZ", () =>
        {
            var clock = Off("Timer");
            clock.Add<Text>();
            clock.Add<TimeBehaviour>();
            tap = H.Obj("TapToStart").Add<SpriteRenderer>().gameObject.Add<TapToStart>(t =>
            {
                t.mjoystick = Off("Joystick"); t.logo = H.Obj("Logo"); t.timer = clock; t.elimination = Off("Eliminations");
                t.first = Off("First"); t.second = Off("Second"); t.third = Off("Third");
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
        Engine.Run(1.05f);
        Assert.Equal("01 : 59", tap.timer.GetComponent<Text>().text);
        Assert.Equal(10f, tap.logo.transform.localPosition.x, 3);
        tap.inputname.text = "Bob";
        tap.StartGame();
        Assert.Equal("Ann", PlayerPrefs.GetString("FSName"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AiManagerSpawnsNumberTimeAtEachPointAndTheVideoAddsFour()
    {
        Fresh();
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
                m.playAiGroup = new[] { 1f, 2f, 3f }.Select(x => { var p = H.Obj("Point"); p.transform.position = new Vector3(x, 0, 0); return p; }).ToArray();
            });
        });
        H.Start("LXZZ");
        Assert.Equal(0, Count("AI(Clone)"));
        ais.enabled = true;
        Engine.Step();
        var xs = Object.FindObjectsOfType<Transform>().Where(t => t.name == "AI(Clone)").Select(t => t.position.x).OrderBy(x => x);
        Assert.Equal(new[] { 1f, 1f, 2f, 2f, 3f, 3f }, xs);
        Assert.True(video.gameObject.activeSelf);
        video.rewardBtnClick();
        Assert.Equal(1, H.Asked("show_Inter_Video_Ad", 9));
        video.service.GetVideoCallback("true");
        Assert.Equal(6, PlayerPrefs.GetInt("NumberTime"));
        GlobalValue.VideoAppear = 0;
        H.Start("LXZZ");
        Assert.False(video.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FixedStickMovesThePlayerOnceStartedAndItFacesWhereItGoesWhileHeld()
    {
        Fresh();
        ControlScript p = null;
        H.Scene("LXZZ", () => { Canvas(); p = Collector("Player"); });
        H.Start("LXZZ");
        var rb = p.GetComponent<Rigidbody>();
        stick.OnPointerDown(At(300, 100));
        Engine.Step();
        Assert.Equal(Vector3.zero, rb.velocity);
        FSGlobal.gamestart = true;
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(5, 0, 0), rb.velocity);
        Assert.True(p.transform.position.x > 0.3f);
        Assert.Equal(Quaternion.identity, p.transform.rotation);
        Engine.Press(Vector3.zero);
        Engine.Step();
        Assert.Equal(Quaternion.LookRotation(Vector3.right), p.transform.rotation);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RivalWandersHeadsForATouchedBotAndWandersAgainOnceItCollectsOrStalls()
    {
        Fresh();
        ControlScript ai = null;
        H.Scene("LXZZ", () => { Canvas(); ai = Collector("AI"); ai.gameObject.Add<NavMeshAgent>(); ai.gameObject.Add<FSAiBehaviour>(); });
        H.Start("LXZZ");
        var brain = ai.GetComponent<FSAiBehaviour>();
        var agent = ai.GetComponent<NavMeshAgent>();
        FSGlobal.gamestart = true;
        Engine.Run(0.5f);
        Assert.Equal(4f, agent.velocity.magnitude, 3);
        var bot = Bot(new Vector3(5, 0, 5));
        ai.SendMessage("OnTriggerEnter", bot.GetComponent<BoxCollider>());
        Engine.Step();
        Assert.True(brain.tracking);
        Assert.Equal(bot.transform.position, agent.destination);
        ai.NextSlot++;
        Engine.Step();
        Assert.False(brain.tracking);
        ai.SendMessage("OnTriggerEnter", bot.GetComponent<BoxCollider>());
        agent.isStopped = true;
        Engine.Step();
        Engine.Step();
        Assert.False(brain.tracking);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BotBobsThenJoinsTheCollectorThatTouchesItAndGlidesBehind()
    {
        Fresh();
        ControlScript p = null;
        FollowTheCollidedPlayer bot = null;
        H.Scene("LXZZ", () => { Canvas(); p = Collector("Player"); Cam(p.transform); bot = Bot(new Vector3(3, -3.72f, 3)); });
        H.Start("LXZZ");
        float top = -9;
        for (int i = 0; i < 300; i++) { Engine.Step(); top = Mathf.Max(top, bot.transform.position.y); }
        Assert.Equal(-2f, top, 2);
        Touch(bot, p);
        Assert.Equal((p.gameObject, p.PlayerOffsetList[0], 1), (bot.target, bot.CurrentOffset, p.NextSlot));
        Assert.Same(p.GetComponent<Renderer>().material.mainTexture, bot.Myrend.material.mainTexture);
        Assert.False(bot.GetComponent<BoxCollider>().enabled);
        Touch(bot, p);
        Assert.Equal(1, p.NextSlot);
        Engine.Run(1f);
        Assert.Equal(0f, bot.transform.position.x, 2);
        Assert.Equal(-1f, bot.transform.position.z, 2);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EveryFortiethFollowerGrowsTheCollectorAndPastSlot201TheyVanish()
    {
        Fresh();
        ControlScript p = null, ai = null;
        H.Scene("LXZZ", () => { Canvas(); p = Collector("Player"); ai = Collector("AI", 20); Cam(p.transform); });
        H.Start("LXZZ");
        foreach (int slot in new[] { 39, 40, 79, 119, 159, 199 })
        {
            p.NextSlot = slot;
            var bot = Bot(Vector3.zero);
            Engine.Step();
            Touch(bot, p);
            Engine.Run(0.7f);
        }
        Near(Vector3.one * System.MathF.Pow(1.2f, 5), Arrow(p).transform.localScale, 1e-3f);
        Assert.Equal(18 * System.MathF.Pow(1.15f, 5), LCameraFollow.newyoffset, 3);
        Assert.Equal(-25 * System.MathF.Pow(1.15f, 5), LCameraFollow.newzoffset, 3);
        ai.NextSlot = 39;
        var aiBot = Bot(Vector3.zero);
        Engine.Step();
        Touch(aiBot, ai);
        Engine.Run(0.7f);
        Near(Vector3.one * 1.2f, Arrow(ai).transform.localScale, 1e-3f);
        Assert.Equal(18 * System.MathF.Pow(1.15f, 5), LCameraFollow.newyoffset, 3);
        p.NextSlot = 201;
        FollowTheCollidedPlayer last = Bot(Vector3.zero), extra = Bot(Vector3.zero);
        Engine.Step();
        Touch(last, p);
        Touch(extra, p);
        Assert.Equal(p.PlayerOffsetList[201], last.CurrentOffset);
        Assert.InRange(p.PlayerOffsetList.IndexOf(extra.CurrentOffset), 4, 24);
        Assert.Equal(203, p.NextSlot);
        Engine.Run(1.05f);
        Assert.True(extra == null && last != null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BiggerCollectorEatsASmallerRivalOnceTheClockRuns()
    {
        Fresh();
        ControlScript p = null, ai = null;
        H.Scene("LXZZ", () =>
        {
            Canvas(); p = Collector("Player"); ai = Collector("AI", 5); Cam(p.transform); Killer(p); Killer(ai);
            H.Obj("Clock").Add<Text>().gameObject.Add<TimeBehaviour>();
        });
        H.Start("LXZZ");
        var bots = new[] { Bot(Vector3.zero), Bot(Vector3.zero) };
        var loose = Bot(Vector3.zero);
        Engine.Step();
        foreach (var b in bots) Touch(b, ai);
        p.NextSlot = 39;
        Arrow(p).SendMessage("OnTriggerEnter", Arrow(ai));
        Engine.Step();
        Assert.True(ai != null);
        TimeBehaviour.isTime = true;
        Engine.Run(1.05f);
        Arrow(ai).SendMessage("OnTriggerEnter", Arrow(p));
        Arrow(p).SendMessage("OnTriggerEnter", Arrow(ai));
        Engine.Step();
        Assert.True(ai == null);
        Assert.Equal((1, 41, 1), (EliminationTextBehaviour.elimination, p.NextSlot, Count("Boom(Clone)")));
        Assert.Equal(new[] { p.PlayerOffsetList[39], p.PlayerOffsetList[40] }, bots.Select(b => b.CurrentOffset));
        Assert.All(bots, b => Assert.Equal((p.gameObject, p.GetComponent<Renderer>().material.mainTexture), (b.target, b.Myrend.material.mainTexture)));
        Assert.Null(loose.target);
        Assert.Equal(18 * 1.15f, LCameraFollow.newyoffset, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BiggerRivalTouchingThePlayerEndsTheGameAsALoss()
    {
        Fresh();
        PlayerPrefs.SetInt("NumberTime", 4);
        ControlScript p = null, ai = null;
        GameObject text = null, button = null;
        Winner lose = null;
        H.Scene("LXZZ", () =>
        {
            Canvas(); p = Collector("Player"); ai = Collector("AI", 5);
            var service = H.MainCamera().Add<Service>();
            text = Off("LoseText"); button = Off("Retry");
            lose = text.Add<Winner>(w => { w.service = service; w.rank = H.Obj("Rank"); w.outtext = Off("Out"); });
            Killer(ai, text, button);
            H.Obj("Clock").Add<Text>().gameObject.Add<TimeBehaviour>();
        });
        H.Start("LXZZ");
        FollowTheCollidedPlayer mine = Bot(Vector3.zero), theirs = Bot(Vector3.zero);
        Engine.Step();
        Touch(mine, p);
        Touch(theirs, ai);
        ai.NextSlot = 9;
        FSGlobal.gamestart = TimeBehaviour.isTime = true;
        Engine.Run(1.05f);
        Arrow(ai).SendMessage("OnTriggerEnter", Arrow(p));
        Assert.False(mine.follow || !theirs.follow || p.gameObject.activeSelf || FSGlobal.gamestart);
        Assert.True(mine.GetComponent<BoxCollider>().enabled && theirs.GetComponent<BoxCollider>().enabled);
        Assert.True(text.activeSelf && button.activeSelf && Winner.isgameover);
        Engine.Step();
        Assert.Equal(1, H.Asked("show_Inter_Ad"));
        Assert.Equal((0f, 0, false), (Time.timeScale, PlayerPrefs.GetInt("NumberTime"), KillEvent.isend));
        Assert.True(lose.outtext.activeSelf && !lose.rank.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ClockRunsDownToTheWinWhichFillsTheRanking()
    {
        Fresh();
        PlayerPrefs.SetInt("NumberTime", 4);
        ControlScript p = null, a1 = null, a2 = null;
        Winner win = null;
        TimeBehaviour clock = null;
        Text[] Texts() => Enumerable.Range(0, 3).Select(i => H.Obj("Row").Add<Text>()).ToArray();
        H.Scene("LXZZ", () =>
        {
            Canvas(); p = Collector("Player"); a1 = Collector("AI"); a2 = Collector("AI");
            var cam = H.MainCamera();
            var service = cam.Add<Service>();
            cam.Add<FSGlobal>(g => g.OurPlayers = new[] { p.gameObject, a1.gameObject, a2.gameObject });
            var theWinner = Off("TheWinner");
            win = theWinner.Add<Winner>(w => { w.isW = true; w.service = service; w.rank = Off("Rank"); w.outtext = H.Obj("Out"); w.paiming = Texts(); w.taotai = Texts(); });
            clock = H.Obj("Clock").Add<Text>().gameObject.Add<TimeBehaviour>(t => { t.WinImage = Off("Win"); t.TheWinner = theWinner; });
        });
        H.Start("LXZZ");
        p.NextSlot = 8;
        a1.NextSlot = 3;
        p.transform.Find("NameHolder").GetComponent<FSNamePostion>().name = "Ann";
        a1.transform.Find("NameHolder").GetComponent<FSNamePostion>().name = "Bo";
        Object.Destroy(a2.gameObject);
        FSGlobal.gamestart = TimeBehaviour.isTime = true;
        var label = clock.GetComponent<Text>();
        Engine.Run(1.05f);
        Assert.Equal("01 : 59", label.text);
        Engine.Run(119.5f, 0.5f);
        Assert.Equal("00 : 00", label.text);
        Assert.False(clock.WinImage.activeSelf);
        Engine.Run(1.5f, 0.5f);
        Assert.True(clock.WinImage.activeSelf && clock.TheWinner.activeSelf && !FSGlobal.gamestart);
        Assert.True(win.rank.activeSelf && !win.outtext.activeSelf && Winner.isgameover);
        Assert.Equal(new[] { "Ann", "Bo", "已 淘 汰" }, win.paiming.Select(t => t.text));
        Assert.Equal(new[] { "8", "3", "" }, win.taotai.Select(t => t.text));
        Assert.Equal((1, 0, 0f), (H.Asked("show_Inter_Ad"), PlayerPrefs.GetInt("NumberTime"), Time.timeScale));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LabelsShowTheTopThreeAndEachNameRidesOverItsCollector()
    {
        Fresh();
        PlayerPrefs.SetString("FSName", "Ann");
        ControlScript p = null, a1 = null, a2 = null;
        Text first = null, second = null, third = null, kills = null;
        Text[] tags = null;
        H.Scene("LXZZ", () =>
        {
            Canvas(); p = Collector("Player"); a1 = Collector("AI", 10); a2 = Collector("AI", 20);
            H.MainCamera().Add<FSGlobal>(g => g.OurPlayers = new[] { p.gameObject, a1.gameObject, a2.gameObject });
            first = Label<FSFirstText>(); second = Label<secondText>(); third = Label<thirdtext>(); kills = Label<EliminationTextBehaviour>();
            tags = new[] { Tag<FSOurPlayerName>(p), Tag<GenerateNameForTopBoth>(a1), Tag<GenerateNameForTopBoth>(a2) };
        });
        H.Start("LXZZ");
        p.NextSlot = 2;
        a1.NextSlot = 5;
        a2.NextSlot = 1;
        Arrow(a1).transform.localScale = new Vector3(1, 3, 1);
        EliminationTextBehaviour.elimination = 3;
        FSGlobal.gamestart = true;
        Engine.Run(1.1f);
        Assert.Contains(tags[1].text, tags[1].GetComponent<GenerateNameForTopBoth>().nameGroup);
        Assert.Equal($"1 - {tags[1].text} (5)", first.text);
        Assert.Equal("2 - Ann (2)", second.text);
        Assert.Equal($"3 - {tags[2].text} (1)", third.text);
        Assert.Equal("击 败 : 3", kills.text);
        var holder = a1.transform.Find("NameHolder");
        Assert.Equal(3f, holder.position.y, 3);
        Assert.Equal(Camera.main.WorldToScreenPoint(holder.position) + new Vector3(0, 40, 0), tags[1].transform.position);
        Object.Destroy(a2.gameObject);
        Engine.Run(2 / 60f);
        Assert.Equal("", tags[2].text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CameraFollowsAtItsOffsetsEasesToGrownOnesAndDoSizePulsesTheBadge()
    {
        Fresh();
        LCameraFollow cam = null;
        H.Scene("LXZZ", () => { var p = H.Obj("Player"); p.transform.position = new Vector3(10, 0, 0); cam = Cam(p.transform); });
        H.Start("LXZZ");
        Engine.Run(3f);
        Near(new Vector3(10, 18, -25), cam.transform.position);
        LCameraFollow.newyoffset *= 1.15f;
        LCameraFollow.newzoffset *= 1.15f;
        Engine.Run(3f);
        Near(new Vector3(10, 18 * 1.15f, -25 * 1.15f), cam.transform.position);
        var badge = cam.SizeUp.GetComponent<Image>();
        cam.DoSize();
        Engine.Run(0.3f);
        Assert.Equal(1f, badge.color.a, 3);
        Near(Vector3.one * 1.1f, badge.transform.localScale, 1e-3f);
        Engine.Run(2.5f);
        Assert.Equal(0f, badge.color.a, 3);
        Near(Vector3.one, badge.transform.localScale, 0.02f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BackOpensTheLauncherAndRetryTheMatch()
    {
        Fresh();
        retry again = null;
        lxzzBack back = null;
        H.Scene("LXZZ", () => { var c = H.Obj("Canvas1"); again = c.Add<retry>(); back = c.Add<lxzzBack>(); });
        H.Start("LXZZ");
        back.Back();
        Engine.Step();
        Assert.Equal("GameStart1", H.ActiveScene);
        again.retryy();
        Engine.Step();
        Assert.Equal("LXZZ", H.ActiveScene);
        GlobalValue.UITpyeAppear = 2;
        back.Back();
        Engine.Step();
        Assert.Equal("GameStart2", H.ActiveScene);
    }

    [Fact]
    public void FixedStickGivesTheDragWithinTheUnitCircleAndZeroOnRelease()
    {
        Fresh();
        FixedJoystick js = null;
        H.Scene("LXZZ", () => js = Stick<FixedJoystick>());
        H.Start("LXZZ");
        js.OnPointerDown(At(150, 100));
        Assert.Equal((0.5f, 0f), (js.Horizontal, js.Vertical));
        js.OnDrag(At(400, 500));
        Assert.Equal(0.6f, js.Horizontal, 4);
        Assert.Equal(0.8f, js.Vertical, 4);
        Near(new Vector3(60, 80, 0), js.handle.anchoredPosition, 1e-3f);
        js.OnPointerUp(At(400, 500));
        Assert.Equal((0f, 0f), (js.Horizontal, js.Vertical));
        Assert.Equal(Vector2.zero, js.handle.anchoredPosition);
        js.joystickMode = JoystickMode.Horizontal;
        js.OnDrag(At(130, 140));
        Assert.Equal((0.3f, 0f), (js.Horizontal, js.Vertical));
    }

    [Fact]
    public void FloatingStickAppearsWherePressedAndHidesOnRelease()
    {
        Fresh();
        FloatingJoystick js = null;
        H.Scene("LXZZ", () => js = Stick<FloatingJoystick>());
        H.Start("LXZZ");
        Assert.False(js.background.gameObject.activeSelf);
        js.OnPointerDown(At(300, 300));
        Assert.True(js.background.gameObject.activeSelf);
        Assert.Equal(new Vector3(300, 300, 0), js.background.position);
        js.OnDrag(At(303, 304));
        Assert.Equal(0.6f, js.Horizontal, 4);
        Assert.Equal(0.8f, js.Vertical, 4);
        js.OnPointerUp(At(303, 304));
        Assert.False(js.background.gameObject.activeSelf);
        Assert.Equal((0f, 0f), (js.Horizontal, js.Vertical));
    }
}
