/*
 * Tests for the grab-and-throw game, built from bare scene objects and driven frame by frame. The
 * menu tests cover name entry, character choice, ad unlocks and the random stage pick. The match
 * tests cover joystick movement, grabbing on a die roll, throwing, rival chasing, kill counts and
 * growth, and the player's own loss. The podium test covers placements and winner text, and the
 * remaining tests cover name labels and the back buttons. Each test first rebuilds a fresh menu or
 * stage, then advances time and asserts the resulting state, with fixed random seeds where an
 * outcome depends on a roll.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The grab-and-throw game: its menu (WXGMainMenu), a match (s1 to s6) and the podium (Paudium).
public class GrabGameTests
{
    /// <summary>
    /// References to the menu objects, so tests can press buttons and read the labels, the lock
    /// icon and the character meshes after the scene starts.
    /// </summary>
    class Menu { public PDGetTheName menu; public Service service; public Text entry, current; public GameObject lockIcon, start, video; public Transform group; }

    /// <summary>
    /// Builds the menu scene. The six numbered children of the Players group each carry a
    /// PlayerLock and a Mesh child, and LockManager and the Lock icon work on that group.
    /// OurCharacterNumber is 6, so the arrow buttons wrap around those six entries.
    /// </summary>
    static Menu BuildMenu()
    {
        var m = new Menu();
        m.service = H.MainCamera().Add<Service>();
        m.entry = H.Obj("Entry").Add<Text>();
        m.current = Label<CurrentName>(null);
        m.start = H.Obj("Start");
        m.video = H.Obj("Video");
        m.lockIcon = H.Obj("Lock");
        // The lock icon is given the start and video objects, so one locked or unlocked state
        // decides whether Start or the video reward is offered.
        m.lockIcon.Add<WLock>(w => { w.startButton = m.start; w.videoReward = m.video; });
        m.group = H.Obj("Players").transform;
        // Children are named "1" to "6" so that Shown and the unlock checks can look up a
        // character by its number with Find.
        for (int i = 1; i <= 6; i++)
        {
            var mesh = H.Obj("Mesh", H.Obj(i.ToString(), m.group).Add<PlayerLock>().transform);
            mesh.Add<SkinnedMeshRenderer>();
            mesh.Add<PDDisableChar>();
        }
        H.Obj("LockManager").Add<LockManager>(l => { l.playGroup = m.group; l.Llock = m.lockIcon; });
        // The Service on the main camera is passed in, so the video callback the test sends to
        // that Service reaches this menu.
        m.menu = H.Obj("Menu").Add<PDGetTheName>(p => { p.Ui = m.entry.gameObject; p.OurCharacterNumber = 6; p.service = m.service; });
        return m;
    }

    /// <summary>
    /// The scene lambda writes M rather than a local, so after the video test reloads the menu it
    /// reads the rebuilt objects through M.
    /// </summary>
    static Menu M;
    static Menu StartMenu()
    {
        H.Fresh();
        H.Scene("WXGMainMenu", () => M = BuildMenu());
        H.Start("WXGMainMenu");
        return M;
    }

    /// <summary>
    /// A character counts as shown when its Mesh renderer is enabled, for example Shown(m, 6) after
    /// one press of the left arrow from 1.
    /// </summary>
    static bool Shown(Menu m, int i) => m.group.Find(i + "/Mesh").GetComponent<SkinnedMeshRenderer>().enabled;

    class Match { public WCameraFollow cam; public GameObject sizeUp, cont; public FixedJoystick stick; public EnemyBehaviour[] rivals; public Text kills, level, winner; }

    /// <summary>
    /// Makes the prefab for playable character i. It is tagged Player, so the spawned clone can be
    /// found through the Player property. Its Animator avatar name, Chr_v00iAvatar, links the
    /// character to its podium avatar.
    /// </summary>
    static GameObject Char(int i)
    {
        var p = Engine.Prefab("char" + i);
        p.tag = "Player";
        H.Obj("Chr_v001", p.transform).Add<Animator>(a => a.avatar = new Avatar { name = $"Chr_v00{i}Avatar" });
        H.Obj("NameHandler", p.transform, "OurPlayerNameHandler");
        p.Add<Rigidbody>();
        p.Add<BoxCollider>();
        p.Add<PDPlayerMovement>(pm => pm.Speed = 5);
        return p;
    }

    /// <summary>
    /// Rival i stands 5·i along x, so rival 1 is at (5,0,0) and rival 2 at (10,0,0). Its avatar
    /// name is shifted by three: rival 1 gets Chr_v004Avatar and rival 3 gets Chr_v006Avatar. Its
    /// NameHandler carries the name "R" + i, which the podium test reads back as a placing.
    /// </summary>
    static EnemyBehaviour Rival(int i)
    {
        var r = H.Obj("Rival" + i, null, "Target");
        r.transform.position = new Vector3(5 * i, 0, 0);
        H.Obj("Chr_v001", r.transform).Add<Animator>(a => a.avatar = new Avatar { name = $"Chr_v00{i + 3}Avatar" });
        H.Obj("NameHandler", r.transform).Add<GetThisName>(g => g.ThisName = "R" + i);
        r.Add<Rigidbody>();
        r.Add<BoxCollider>();
        r.Add<NavMeshAgent>();
        return r.Add<EnemyBehaviour>();
    }

    /// <summary>
    /// Makes a Text named after T and adds T on the same object, so that component has a Text
    /// beside it to write to.
    /// </summary>
    static Text Label<T>(Transform canvas) where T : Component
    {
        var t = H.Obj(typeof(T).Name, canvas).Add<Text>();
        t.gameObject.Add<T>();
        return t;
    }

    /// <summary>
    /// Builds stage s1 with a given number of rivals. The camera receives all six character prefabs
    /// together with the size-up image and the continue button. The size-up image starts fully
    /// transparent and the continue button starts hidden, so later asserts can see each one change.
    /// </summary>
    static Match BuildMatch(int rivals)
    {
        var x = new Match();
        H.Obj("Global").Add<PDGlobal>();
        var canvas = H.Obj("Canvas").transform;
        x.sizeUp = H.Obj("SizeUp", canvas);
        x.sizeUp.Add<Image>(i => i.color = new Color(1, 1, 1, 0));
        x.cont = H.Obj("Continue", canvas);
        x.cont.SetActive(false);
        var stick = H.Obj("Stick", canvas);
        var bg = stick.Add<RectTransform>();
        // The joystick background sits at (100,100). Pointer positions in the tests are measured
        // from it: (150,100) points right and (100,150) points up.
        bg.position = new Vector3(100, 100, 0);
        var handle = H.Obj("Handle", stick.transform).Add<RectTransform>();
        x.stick = stick.Add<FixedJoystick>(j => { j.background = bg; j.handle = handle; });
        var chars = Enumerable.Range(1, 6).Select(Char).ToArray();
        x.cam = H.MainCamera().Add<WCameraFollow>(c =>
        {
            c.char1 = chars[0]; c.char2 = chars[1]; c.char3 = chars[2]; c.char4 = chars[3]; c.char5 = chars[4]; c.char6 = chars[5];
            c.Yoffset = 10; c.Zoffset = -8; c.SizeUp = x.sizeUp; c.Continuebutton = x.cont;
        });
        x.rivals = Enumerable.Range(1, rivals).Select(Rival).ToArray();
        x.kills = Label<KillTexting>(canvas);
        x.level = Label<CurrentLevel>(canvas);
        x.winner = Label<WinnerText>(canvas);
        return x;
    }

    /// <summary>
    /// Finds the spawned character by its Player tag, so it works for whichever prefab CurrentChar
    /// selected.
    /// </summary>
    static PDPlayerMovement Player => GameObject.FindGameObjectWithTag("Player").GetComponent<PDPlayerMovement>();
    /// <summary>
    /// Builds a collision with the collider of the given object, to be sent by hand as
    /// OnCollisionEnter.
    /// </summary>
    static Collision Touch(Component c) => new Collision(c.GetComponent<BoxCollider>());
    /// <summary>
    /// A collision with an object tagged Arena, which makes a thrown or dropped body land and walk
    /// again.
    /// </summary>
    static Collision Arena() => Touch(H.Obj("Arena", null, "Arena").Add<BoxCollider>());
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
    /// <summary>
    /// Reads the animator's CurrentStat value. The tests check 1 for idle, 2 to 4 while running, 5
    /// and 6 while grabbing and carrying, 7 on a throw and 8 while held.
    /// </summary>
    static int Stat(Animator a) => a.GetInteger("CurrentStat");
    static void Near(Vector3 want, Vector3 got, float tol = 1e-3f) => Assert.True((want - got).magnitude < tol, $"{want} vs {got}");

    // The player grabs (seed 0 rolls 3) and throws the rival, which the host then drops off the arena.
    static void ThrowOut(PDPlayerMovement p, EnemyBehaviour r)
    {
        Random.InitState(0);
        p.SendMessage("OnCollisionEnter", Touch(r));
        Lift();
        Drop(r);
    }

    static void Lift()
    {
        Engine.Press();
        Engine.Step();
        Engine.Release();
        Engine.Step();
    }

    // Falls off the arena: the stand-in has no gravity, so the host places the body below it.
    static void Drop(Component c)
    {
        c.transform.position = new Vector3(0, -5, 0);
        Engine.Step();
    }

    /// <summary>
    /// The chosen character is written to CurrentChar before the scene starts, so the match spawns
    /// that prefab; for example, chr 2 gives "char2(Clone)". The optional callback runs inside the
    /// scene lambda, so any extra objects it adds exist when the stage starts.
    /// </summary>
    static Match StartMatch(int rivals, int chr = 1, System.Action<Match> more = null)
    {
        H.Fresh();
        PlayerPrefs.SetInt("CurrentChar", chr);
        Match x = null;
        H.Scene("s1", () => { x = BuildMatch(rivals); more?.Invoke(x); });
        H.Start("s1");
        return x;
    }

    [Fact]
    public void TypedNameIsSavedAndShown()
    {
        var m = StartMenu();
        // Before any entry, the current-name label shows the default name.
        Assert.Equal("外星狗", m.current.text);
        m.entry.text = "Bob";
        m.menu.GetInput("Bob");
        Engine.Step();
        Assert.Equal("Bob", m.current.text);
        // After a name is accepted, the entry field is cleared. The empty input that follows
        // leaves the saved name "Bob" as it was.
        Assert.Equal("", m.entry.text);
        m.menu.GetInput("");
        Engine.Step();
        Assert.Equal("Bob", m.current.text);
    }

    [Fact]
    public void ArrowsChooseACharacterAndItsLockShows()
    {
        var m = StartMenu();
        Assert.True(Shown(m, 1));
        Assert.False(m.lockIcon.activeSelf);
        Assert.True(m.start.activeSelf);
        Assert.False(m.video.activeSelf);
        // From character 1, the left arrow wraps around to 6. Character 6 is locked, so the lock
        // icon and the video offer appear and Start is hidden.
        m.menu.LeftButtonMinus();
        Engine.Step();
        Assert.Equal(6, PlayerPrefs.GetInt("CurrentChar"));
        Assert.True(Shown(m, 6));
        Assert.False(Shown(m, 1));
        Assert.True(m.lockIcon.activeSelf);
        Assert.False(m.start.activeSelf);
        Assert.True(m.video.activeSelf);
        m.menu.RightButtonPlus();
        Engine.Step();
        Assert.True(Shown(m, 1));
        Assert.False(m.lockIcon.activeSelf);
        Assert.True(m.start.activeSelf);
    }

    [Fact]
    public void VideoUnlocksTheCharacterForGood()
    {
        var m = StartMenu();
        // From character 1 the right arrow moves to character 2, which is locked and offers the
        // video.
        m.menu.RightButtonPlus();
        Engine.Step();
        Assert.True(m.video.activeSelf);
        m.menu.VideoReward();
        // The video request is made exactly once, with the key and the number 5.
        Assert.Equal(1, H.Asked("show_Inter_Video_Ad", 5));
        m.service.GetVideoCallback("true");
        Engine.Step();
        Assert.False(m.lockIcon.activeSelf);
        Assert.True(m.start.activeSelf);
        // Reloading the menu checks that the unlock of character 2 is kept, while character 3
        // stays locked.
        SceneManager.LoadScene("WXGMainMenu");
        Engine.Step();
        Engine.Step();
        Assert.False(M.group.Find("2").GetComponent<PlayerLock>().isLock);
        Assert.True(M.group.Find("3").GetComponent<PlayerLock>().isLock);
        Assert.False(M.lockIcon.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StartOpensOneOfTheSixStages()
    {
        // Seed 4 fixes the 40 stage draws, and across those draws all six stages come up at least
        // once.
        Random.InitState(4);
        var seen = new HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            StartMenu().menu.StartButton();
            Engine.Step();
            seen.Add(H.ActiveScene);
        }
        Assert.Equal(new[] { "s1", "s2", "s3", "s4", "s5", "s6" }, seen.OrderBy(s => s));
    }

    [Fact]
    public void MatchSpawnsTheChosenCharacterAndTheCameraFollowsIt()
    {
        var x = StartMatch(2, 2);
        var p = Player;
        Assert.Equal("char2(Clone)", p.name);
        Assert.Equal(p.transform, x.cam.FollowedObject);
        // The camera's player count is still 0 after 0.7 s and has reached 2 by 0.9 s.
        Engine.Run(0.7f);
        Assert.Equal(0, x.cam.PlayersAmount);
        Engine.Run(0.2f);
        Assert.Equal(2, x.cam.PlayersAmount);
        p.transform.position = new Vector3(3, 0, 4);
        Engine.Run(5f);
        // After 5 s of following, the camera sits at the player's position plus the offsets:
        // (3,0,4) plus (0,10,-8) gives (3,10,-4).
        Near(new Vector3(3, 10, -4), x.cam.transform.position, 0.01f);
        // DoSize first flashes the size-up image at 1.2 scale and full alpha. By 2.6 s it is back
        // to scale 1 and alpha 0.
        x.cam.DoSize();
        Engine.Run(0.3f);
        Assert.Equal(1.2f, x.sizeUp.transform.localScale.x, 3);
        Assert.Equal(1f, x.sizeUp.GetComponent<Image>().color.a, 3);
        Engine.Run(2.3f);
        Assert.Equal(1f, x.sizeUp.transform.localScale.x, 3);
        Assert.Equal(0f, x.sizeUp.GetComponent<Image>().color.a, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayerRunsGrabsCarriesAndThrows()
    {
        var x = StartMatch(1);
        var p = Player;
        var rb = p.GetComponent<Rigidbody>();
        Engine.Press(new Vector3(150, 100, 0));
        x.stick.OnPointerDown(At(150, 100));
        Engine.Run(0.05f);
        // Pressing right of the background gives velocity Speed·(1,0,0) = (5,0,0), with the player
        // facing +x and a running animation state.
        Near(new Vector3(5, 0, 0), rb.velocity);
        Near(Vector3.right, p.transform.forward);
        Assert.InRange(Stat(p.MyAnim), 2, 4);
        Engine.Release();
        // Dragging up on the screen turns the velocity to +z, (0,0,5), while the facing asserted
        // for this frame stays +x.
        x.stick.OnDrag(At(100, 150));
        Engine.Run(0.05f);
        Near(new Vector3(0, 0, 5), rb.velocity);
        Near(Vector3.right, p.transform.forward);
        x.stick.OnPointerUp(At(100, 150));
        Engine.Run(0.05f);
        Assert.Equal(1, Stat(p.MyAnim));

        var r = x.rivals[0];
        // Seed 0 gives a roll high enough to grab. The rival becomes a child of the player and the
        // animation state becomes 5.
        Random.InitState(0);
        p.SendMessage("OnCollisionEnter", Touch(r));
        Assert.True(p.HaveSomethingInTheHand);
        Assert.Equal(p.transform, r.transform.parent);
        Assert.Equal(5, Stat(p.MyAnim));
        Engine.Run(1.1f);
        // After 1.1 s the rival is carried above the player's head at local (0.015, 2.2, 0), and
        // the state moves to 6.
        Near(new Vector3(0.015f, 2.2f, 0), r.transform.localPosition);
        Assert.Equal(6, Stat(p.MyAnim));
        Lift();
        Assert.Equal(7, Stat(p.MyAnim));
        Assert.Null(r.transform.parent);
        Assert.False(r.GetComponent<Rigidbody>().isKinematic);
        // The throw frees the rival, hands it back to physics and launches it at (5,7,0).
        Near(new Vector3(5, 7, 0), r.GetComponent<Rigidbody>().velocity);
        Lift(); // a second release before the hand clears throws nothing
        Near(new Vector3(5, 7, 0), r.GetComponent<Rigidbody>().velocity);
        // The thrown rival's collider stays off for a short time and is on again by 0.25 s.
        Assert.False(r.GetComponent<BoxCollider>().enabled);
        Engine.Run(0.25f);
        Assert.True(r.GetComponent<BoxCollider>().enabled);
        Engine.Run(0.85f);
        // The hand counts as full until about 1.25 s after the throw: it is still full at 1.1 s
        // and clear at 1.25 s.
        Assert.True(p.HaveSomethingInTheHand);
        Engine.Run(0.15f);
        Assert.False(p.HaveSomethingInTheHand);
        Assert.Equal(1, Stat(p.MyAnim));
        r.SendMessage("OnCollisionEnter", Arena());
        Assert.True(r.Walk && r.agent.enabled && !r.IsInHand);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayerGrabsOnlyOnAGoodRollWithBothHandsEmpty()
    {
        var x = StartMatch(2);
        var p = Player;
        var (a, b) = (x.rivals[0], x.rivals[1]);
        // Seed 1 gives a roll too low to grab, so touching rival a leaves the player's hands
        // empty. Rival b then takes a.
        Random.InitState(1); // rolls 1: no grab
        p.SendMessage("OnCollisionEnter", Touch(a));
        Assert.False(p.HaveSomethingInTheHand);
        b.SendMessage("OnCollisionEnter", Touch(a));
        Assert.True(b.HaveSomethingInTheHand);
        // Seed 0 would roll a grab, but rival b is already holding a, so touching b still grabs
        // nothing.
        Random.InitState(0);
        p.SendMessage("OnCollisionEnter", Touch(b));
        Assert.False(p.HaveSomethingInTheHand);
    }

    [Fact]
    public void RivalsWanderChaseGrabAndThrow()
    {
        var x = StartMatch(1);
        var r = x.rivals[0];
        var p = Player;
        var start = r.transform.position;
        Engine.Run(1f);
        Assert.True(Vector3.Distance(start, r.transform.position) > 1f);
        // The trigger makes the rival aware of the player. From then on the agent heads for the
        // player's current position, (0,0,3).
        r.SendMessage("OnTriggerEnter", p.GetComponent<BoxCollider>());
        p.transform.position = new Vector3(0, 0, 3);
        Engine.Step();
        Assert.True(r.isAware);
        Near(new Vector3(0, 0, 3), r.agent.destination);
        // Awareness lasts at least 3.9 s and has ended by 8.1 s.
        Engine.Run(3.9f);
        Assert.True(r.isAware);
        Engine.Run(4.2f);
        Assert.False(r.isAware);

        // When a rival grabs the player, the player is parented to the rival, stops walking,
        // becomes kinematic and shows state 8. The player is still held at 3.9 s and free by 7.1
        // s.
        r.SendMessage("OnCollisionEnter", Touch(p));
        Assert.Equal(r.transform, p.transform.parent);
        Assert.False(p.Walk);
        Assert.True(p.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(8, Stat(p.MyAnim));
        Engine.Run(3.9f);
        Assert.Equal(r.transform, p.transform.parent);
        Engine.Run(3.2f);
        Assert.Null(p.transform.parent);
        Assert.False(p.GetComponent<Rigidbody>().isKinematic);
        p.SendMessage("OnCollisionEnter", Arena());
        Assert.True(p.Walk);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RivalOutCountsAKillAndGrowsThePlayer()
    {
        var x = StartMatch(2);
        var p = Player;
        // The level label reads "1" by 0.9 s.
        Engine.Run(0.9f);
        Assert.Equal("1", x.level.text);
        ThrowOut(p, x.rivals[0]);
        Assert.False(x.rivals[0].gameObject.activeSelf);
        Assert.Equal(1, PDGlobal.KillsNumber);
        Engine.Run(0.5f);
        // Half a second after the kill, the counter text updates and the player grows. Scale goes
        // from 1 to 1.1, the level from 1 to 2, and the camera height from 10 to 10.5.
        Assert.Equal("淘汰 : 1", x.kills.text);
        Assert.Equal(1.1f, p.transform.localScale.x, 3);
        Assert.Equal("2", x.level.text);
        Assert.Equal(10.5f, x.cam.Yoffset, 2);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayerOutShowsContinueAndAsksOneAd()
    {
        var x = StartMatch(1);
        var p = Player;
        // Dropping the player ends the match for them: the continue button appears and the player
        // object is turned off.
        Drop(p);
        Assert.True(x.cont.activeSelf);
        Assert.False(p.gameObject.activeSelf);
        Engine.Run(1f);
        // Exactly one interstitial ad is requested within 1 s, and the winner text shows the
        // default player name.
        Assert.Equal(1, H.Asked("show_Inter_Ad"));
        Assert.Equal("[外星狗] 被淘汰了", x.winner.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LastRivalOutOpensThePodium()
    {
        var x = StartMatch(3, 2);
        // Setting PDName after the stage has started still puts "Bob" in the end texts, so the
        // name is read when those texts are built.
        PlayerPrefs.SetString("PDName", "Bob");
        var names = new Text[3];
        H.Scene("Paudium", () =>
        {
            H.MainCamera();
            var avatars = Enumerable.Range(1, 6).Select(i => Engine.Prefab($"Chr_v00{i}Avatar")).ToArray();
            // Avatar 2 is placed at (0,-4,-2.3) in advance, and the test expects the winner's
            // clone to keep that position. The winner plays character 2.
            avatars[1].transform.position = new Vector3(0, -4, -2.3f);
            H.Obj("Podium").Add<PaudiamInstantiation>(pi =>
            {
                pi.Chr_v001Avatar = avatars[0]; pi.Chr_v002Avatar = avatars[1]; pi.Chr_v003Avatar = avatars[2];
                pi.Chr_v004Avatar = avatars[3]; pi.Chr_v005Avatar = avatars[4]; pi.Chr_v006Avatar = avatars[5];
            });
            var canvas = H.Obj("Canvas").transform;
            names[0] = Label<NameOfNumberOneWinner>(canvas);
            names[1] = Label<NameOfNumberTwoWinner>(canvas);
            names[2] = Label<NameOfNumberThreeWinner>(canvas);
        });
        Engine.Run(0.9f);
        var p = Player;
        var r = x.rivals;
        ThrowOut(p, r[0]);
        // Rival 3 grabs rival 2, and after 8.5 s the host drops rival 2 off the arena. R2 is then
        // stored as third place, and rival 3 grows to 1.1.
        r[2].SendMessage("OnCollisionEnter", Touch(r[1]));
        Engine.Run(8.5f);
        Drop(r[1]);
        Assert.Equal("R2", PlayerPrefs.GetString("thirdplace"));
        Engine.Run(0.5f);
        Assert.Equal(1.1f, r[2].transform.localScale.x, 3);
        Assert.Equal("[Bob] 被淘汰了", x.winner.text);
        // Throwing out the last rival stores R3 as second place, shows the winning text, and opens
        // the podium within 0.1 s.
        ThrowOut(p, r[2]);
        Assert.Equal("R3", PlayerPrefs.GetString("secondplace"));
        Assert.Equal("[Bob] 赢了比赛 !", x.winner.text);
        Engine.Run(0.1f);
        Assert.Equal("Paudium", H.ActiveScene);
        Near(new Vector3(0, -4, -2.3f), GameObject.Find("Chr_v002Avatar(Clone)").transform.position);
        // Second place, R3, uses avatar 6 and stands at (-5.18,-5.87,-2.3). Third place, R2, uses
        // avatar 5 and stands at (6.32,-8.55,-2.3).
        Near(new Vector3(-5.18f, -5.87f, -2.3f), GameObject.Find("Chr_v006Avatar(Clone)").transform.position);
        Near(new Vector3(6.32f, -8.55f, -2.3f), GameObject.Find("Chr_v005Avatar(Clone)").transform.position);
        Assert.Equal(new[] { "1. Bob", "2. R3", "3. R2" }, names.Select(t => t.text));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NameLabelsTrackTheirObjectsAndHandOverTheirNames()
    {
        PDTrackGameObject rivalLabel = null, ourLabel = null, empty = null;
        Transform follower = null;
        var x = StartMatch(1, 1, m =>
        {
            var canvas = m.kills.transform.parent;
            // A rival's label follows its NameHandler, 40 pixels above it on screen. A second
            // label has no target, and the player's label has no target given at all.
            rivalLabel = Label<GenerateName>(canvas).gameObject.Add<PDTrackGameObject>(t =>
            {
                t.TrackObject = m.rivals[0].transform.Find("NameHandler").gameObject;
                t.Offset = new Vector3(0, 40, 0);
            });
            empty = Label<GenerateName>(canvas).gameObject.Add<PDTrackGameObject>();
            ourLabel = Label<OurPlayerName>(canvas).gameObject.Add<PDTrackGameObject>();
            follower = H.Obj("Follower").Add<FollowOurPlayer>().transform;
            follower.position = new Vector3(0, 20, 0);
        });
        string shown = rivalLabel.GetComponent<Text>().text;
        // The tracked label gets a name from the OurListOfNames text list. The untracked label
        // stays empty.
        Assert.Contains(shown, Resources.Load<TextAsset>("OurListOfNames").text.Split('\n'));
        Assert.Equal("", empty.GetComponent<Text>().text);
        var handler = x.rivals[0].transform.Find("NameHandler");
        Assert.Equal(Camera.main.WorldToScreenPoint(handler.position) + new Vector3(0, 40, 0), rivalLabel.transform.position);
        Engine.Run(1f);
        // Within a second, the label's name is handed to the rival's GetThisName.
        Assert.Equal(shown, handler.GetComponent<GetThisName>().ThisName);
        var p = Player;
        // The player's label finds the player's NameHandler on its own and shows the default name.
        Assert.Equal(p.transform.Find("NameHandler").gameObject, ourLabel.TrackObject);
        Assert.Equal("外星狗", ourLabel.GetComponent<Text>().text);
        p.transform.position = new Vector3(2, 0, 3);
        Engine.Step();
        // The follower copies the player's x and z but keeps its own height: (2,0,3) becomes
        // (2,20,3).
        Near(new Vector3(2, 20, 3), follower.position);
        Drop(p);
        Engine.Step();
        // Once the player is out, the player's label is destroyed, while the rival's label
        // remains.
        Assert.True(ourLabel == null);
        Assert.False(rivalLabel == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BackButtonsOpenTheMenuAndDropTheMusic()
    {
        var x = StartMatch(1);
        var music = H.Obj("AudioManager").Add<CAudioManager>();
        Engine.Step();
        // The winner text's back button loads the menu and removes the audio manager made during
        // the match.
        x.winner.GetComponent<WinnerText>().gotomainmenu();
        Engine.Step();
        Assert.Equal("WXGMainMenu", H.ActiveScene);
        Assert.True(music == null);

        PDGetTheName back = null;
        // The same check runs from the podium, using PDGetTheName's back button there.
        H.Scene("Paudium", () => back = H.Obj("Back").Add<PDGetTheName>());
        music = H.Obj("AudioManager").Add<CAudioManager>();
        Engine.Step();
        SceneManager.LoadScene("Paudium");
        Engine.Step();
        back.gotomainmenu();
        Engine.Step();
        Assert.Equal("WXGMainMenu", H.ActiveScene);
        Assert.True(music == null);
    }
}
