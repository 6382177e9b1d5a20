/*
 * Plays the kick game's menus and arenas in the engine. StartMenu and StartMatch register the same
 * builder under every menu or arena name, so a scene change made by game code rebuilds a full
 * scene; after one, the test fetches the new Global or ScoringSystem from Camera.main. Saved
 * choices, scores and coins live in PlayerPrefs and GlobalValue, and StartMatch writes them before
 * the scene starts so that Start reads them. Helpers reach players' parts by child index, so they
 * depend on the order in which Player adds the parts. A fixed seed makes the randomly chosen
 * arenas repeat on every run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The kick game: JYMainMenu, 1PlayerModeMenu, 2PlayerModeMenu and the arenas S1-1 to S3-3.
public class KickGameTests
{
    /// <summary>
    /// Every sprite is a distinct instance, so Assert.Same shows exactly which index an image
    /// displays.
    /// </summary>
    static List<Sprite> Sprites(int n) => Enumerable.Range(0, n).Select(i => new Sprite()).ToList();

    /// <summary>
    /// The component is added before SetActive, so objects built inactive still carry it.
    /// </summary>
    static GameObject Ui<T>(string name, bool active = true, Transform parent = null) where T : Component
    {
        var go = H.Obj(name, parent);
        go.Add<T>();
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The background-music object and the main camera with its audio source and Service are shared
    /// by menus and arenas alike.
    /// </summary>
    static GameObject Rig()
    {
        Ui<AudioSource>("BGM").Add<JYGameBGM>();
        var cam = H.MainCamera();
        cam.Add<AudioSource>();
        cam.Add<Service>();
        return cam;
    }

    static Global Menu()
    {
        return Rig().Add<Global>(g =>
        {
            g.GetReward = Ui<Image>("GetReward", false);
            g.GmCourse = Ui<Image>("GmCourse", false);
            // The scene and character counts match the sprite lists below: 3 and 9.
            g.OurSceneNumber = 3; g.OurPlayerNumber = 9;
            g.OurScene = Sprites(3); g.OurChar = Sprites(9);
            g.SceneImage = Ui<Image>("SceneImage");
            g.PlayerOneImage = Ui<Image>("PlayerOneImage");
            g.PlayerTwoImage = Ui<Image>("PlayerTwoImage");
            g.BuyAndPriceButton = Ui<Button>("Buy", false);
            // The price text is child 0 of the buy button, which is where the tests read it.
            Ui<Text>("Price", true, g.BuyAndPriceButton.transform).Add<PriceHandler>();
            g.CantBuy = Ui<Image>("CantBuy"); g.CantBuy.Add<CantBuyBehaviour>(c => c.cb = Color.red);
            g.CantPlay = Ui<Image>("CantPlay"); g.CantPlay.Add<CantPlayBehav>();
            g.CoinNumber = Ui<Text>("Coins"); g.CoinNumber.Add<CoinNumber>();
            g.PadLock = Ui<Image>("PadLock", false);
            g.PadLockP2 = Ui<Image>("PadLockP2", false);
        });
    }

    /// <summary>
    /// Child order sets the indices the helpers use: Body 0 (with Head beneath it), UpperLeg 1 and
    /// LowerLeg 2. Only a name containing "One" gets the player-one controller.
    /// </summary>
    static GameObject Player(string name, GameObject explosion)
    {
        var p = H.Obj(name);
        var body = Ui<SpriteRenderer>("Body", true, p.transform);
        Ui<SpriteRenderer>("UpperLeg", true, p.transform).Add<HingeJoint2D>();
        var foot = Ui<SpriteRenderer>("LowerLeg", true, p.transform);
        // A torque of 50 is set here so the push test can check it is unchanged after a kick.
        foot.Add<HingeJoint2D>(j => j.motor.maxMotorTorque = 50);
        foot.Add<Rigidbody2D>();
        foot.Add<CreatePollygonCollider>();
        H.Obj("Head", body.transform).Add<GameOverDetect>(d => d.Ps = explosion);
        if (name.Contains("One")) p.Add<JYPlayerController>(); else p.Add<PlayerTwoController>();
        return p;
    }

    class Arena { public GameObject Cam, One, Two, Ground; public ScoringSystem Score; public SlowTimeHandler Slow; }

    static Arena Match()
    {
        var a = new Arena { Cam = Rig() };
        // Global is added before the others so the arena scripts find it on the camera.
        a.Cam.Add<Global>();
        // EndPanel is the camera's first child; the match-end tests check GetChild(0).
        H.Obj("EndPanel", a.Cam.transform).SetActive(false);
        a.Cam.Add<CharacaterSelection>(c => { c.UpBody = Sprites(9); c.UpLeg = Sprites(9); c.DownLeg = Sprites(9); });
        var explosion = Engine.Prefab("Explosion");
        a.One = Player("PlayerOne", explosion);
        a.Two = Player("PlayerTwo", explosion);
        // With the camera at (0,4,-10) and the ground at (0,1,0), the offset CameraFollow keeps is
        // (0,3,-10).
        a.Cam.transform.position = new Vector3(0, 4, -10);
        a.Ground = H.Obj("Ground", null, "ForeGround");
        a.Ground.transform.position = new Vector3(0, 1, 0);
        a.Ground.Add<BoxCollider2D>();
        var coins = Ui<Image>("CoinSystem", false);
        Ui<Text>("Count", true, coins.transform).Add<IncreaseToCoinNumber>();
        a.Score = a.Cam.Add<ScoringSystem>(s =>
        {
            s.ScoreStarsPlayerOne = Enumerable.Range(0, 5).Select(i => Ui<Image>("Blue" + i)).ToList();
            s.ScoreStarsPlayerTwo = Enumerable.Range(0, 5).Select(i => Ui<Image>("Red" + i)).ToList();
            foreach (var star in s.ScoreStarsPlayerOne.Concat(s.ScoreStarsPlayerTwo)) star.Add<StarsBehaviour>();
            s.BlueStars = new Sprite(); s.RedStars = new Sprite();
            s.P1Won = Ui<Text>("P1Won", false); s.P2Won = Ui<Text>("P2Won", false);
            s.ContinueButton = Ui<Button>("Continue", false);
            s.GetReward = Ui<Button>("GetReward", false);
            s.ButtonPlayerTwo = Ui<Button>("ButtonPlayerTwo");
            s.CoinSystemOnParty = coins;
        });
        // MinTimeScaleToReach of 0.2 is the floor the slow-motion test expects time to ease down
        // to.
        a.Slow = a.Cam.Add<SlowTimeHandler>(s => { s.MinTimeScaleToReach = 0.2f; s.NormalTime = 1; s.SlowmotionTime = 1; });
        a.Cam.Add<CameraFollow>(c => { c.FollowedObject = a.Ground.transform; c.CameraSize = 5; c.FollowSmoothness = 1; });
        return a;
    }

    static Global StartMenu(string scene)
    {
        H.Fresh();
        Global g = null;
        // All three menus share one builder. g is reassigned on every load, but only the first
        // menu is returned, so later menus are read from Camera.main.
        foreach (var s in new[] { "JYMainMenu", "1PlayerModeMenu", "2PlayerModeMenu" }) H.Scene(s, () => g = Menu());
        H.Start(scene);
        return g;
    }

    static Arena StartMatch(int mode, System.Action prefs = null)
    {
        H.Fresh();
        Random.InitState(7);
        // The mode is saved before the start so the arena reads it while it builds its players.
        PlayerPrefs.SetInt("mode", mode);
        prefs?.Invoke();
        Arena a = null;
        // Every arena name uses the same builder because the game may load any of them; the match
        // always begins in S2-1.
        foreach (var s in "S1-1 S1-2 S2-1 S2-2 S3-1 S3-2 S3-3".Split(' ')) H.Scene(s, () => a = Match());
        H.Start("S2-1");
        return a;
    }

    static Sprite Shown(GameObject image) => image.GetComponent<Image>().sprite;
    static Sprite Skin(GameObject player, int child) => player.transform.GetChild(child).GetComponent<SpriteRenderer>().sprite;
    static HingeJoint2D Joint(GameObject player, int child) => player.transform.GetChild(child).GetComponent<HingeJoint2D>();
    static GameObject Foot(GameObject player) => player.transform.GetChild(2).gameObject;
    static GameObject Head(GameObject player) => player.transform.GetChild(0).GetChild(0).gameObject;
    /// <summary>
    /// A contact against the ground's collider at x lets the tests hand scripts a landing without
    /// physics.
    /// </summary>
    static Collision2D Touch(Arena a, float x = 0) => new Collision2D(a.Ground.GetComponent<Collider2D>(), new ContactPoint2D { point = new Vector2(x, 0) });

    [Fact]
    public void MenusOpenEachOtherAndShowTheSavedChoice()
    {
        var g = StartMenu("JYMainMenu");
        Assert.False(g.GetReward.activeSelf);
        Assert.True(g.GmCourse.activeSelf);
        // Character 1 is recorded as owned once the main menu starts.
        Assert.Equal(1, PlayerPrefs.GetInt("Char1"));
        PlayerPrefs.SetInt("PlayerOneScore", 3);
        PlayerPrefs.SetInt("CurrentScene", 2);
        PlayerPrefs.SetInt("CurrentPlayerOne", 3);
        g.OnePlayerMode();
        // Two frames are enough for the scene load to take effect.
        Engine.Run(2 / 60f);
        Assert.Equal("1PlayerModeMenu", H.ActiveScene);
        g = Camera.main.GetComponent<Global>();
        Assert.Equal(1, PlayerPrefs.GetInt("mode"));
        // The defaults of 9 show that both scores were written, and written as zero, by entering
        // the mode.
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerOneScore", 9) + PlayerPrefs.GetInt("PlayerTwoScore", 9));
        // Saved numbers count from 1: scene 2 shows OurScene[1], and player 3 shows OurChar[2], a
        // locked character priced 200.
        Assert.Same(g.OurScene[1], Shown(g.SceneImage));
        Assert.Same(g.OurChar[2], Shown(g.PlayerOneImage));
        Assert.True(g.PadLock.activeSelf);
        Assert.Equal("200", g.BuyAndPriceButton.transform.GetChild(0).GetComponent<Text>().text);

        PlayerPrefs.SetInt("CurrentPlayerOne", 1);
        PlayerPrefs.SetInt("CurrentPlayerTwo", 4);
        g.TwoPlayerMode();
        Engine.Run(2 / 60f);
        g = Camera.main.GetComponent<Global>();
        Assert.Equal(2, PlayerPrefs.GetInt("mode"));
        Assert.Same(g.OurChar[3], Shown(g.PlayerTwoImage));
        // Character 1 is owned, so player one's padlock is hidden, while player two's character 4
        // is locked.
        Assert.False(g.PadLock.activeSelf);
        Assert.True(g.PadLockP2.activeSelf);
        GlobalValue.VideoAppear = 1;
        PlayerPrefs.SetInt("GameCourse", 3);
        // With the video flag and a course of 3, the main menu shows GetReward and hides GmCourse.
        g.MainMenuButton();
        Engine.Run(2 / 60f);
        Assert.Equal("JYMainMenu", H.ActiveScene);
        g = Camera.main.GetComponent<Global>();
        Assert.True(g.GetReward.activeSelf);
        Assert.False(g.GmCourse.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ArenaChoiceStepsAndWraps()
    {
        var g = StartMenu("2PlayerModeMenu");
        // The choice starts at 1, so Previous wraps to 3 and the next Next wraps back to 1.
        g.PreviousScene();
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentScene"));
        Assert.Same(g.OurScene[2], Shown(g.SceneImage));
        g.NextScene();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentScene"));
        g.NextScene();
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentScene"));
        Assert.Same(g.OurScene[1], Shown(g.SceneImage));
    }

    [Fact]
    public void CharacterChoiceShowsPadlockAndPriceOfALockedOne()
    {
        var g = StartMenu("1PlayerModeMenu");
        var price = g.BuyAndPriceButton.transform.GetChild(0).GetComponent<Text>();
        // Character 2 is locked and costs 100; going back to character 1 hides both the padlock
        // and the buy button.
        g.NextPlayerOneChar();
        Assert.Same(g.OurChar[1], Shown(g.PlayerOneImage));
        Assert.True(g.PadLock.activeSelf && g.BuyAndPriceButton.activeSelf);
        Assert.Equal("100", price.text);
        g.PreviousPlayerOneChar();
        Assert.False(g.PadLock.activeSelf || g.BuyAndPriceButton.activeSelf);
        // Stepping back from 1 wraps to 9, which costs 800, and Next from 9 wraps to 1.
        g.PreviousPlayerOneChar();
        Assert.Equal(9, PlayerPrefs.GetInt("CurrentPlayerOne"));
        Assert.Equal("800", price.text);
        g.NextPlayerOneChar();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentPlayerOne"));
        Assert.False(g.PadLock.activeSelf);
    }

    [Fact]
    public void PlayerTwoChoiceWrapsAndLeavesTheBuyButtonInTwoPlayerMode()
    {
        var g = StartMenu("2PlayerModeMenu");
        // Player two wraps the same way, from 1 to 9 (OurChar[8]).
        g.PreviousPlayerTwoChar();
        Assert.Same(g.OurChar[8], Shown(g.PlayerTwoImage));
        Assert.True(g.PadLockP2.activeSelf);
        g.NextPlayerTwoChar();
        Assert.False(g.PadLockP2.activeSelf);
        g.NextPlayerTwoChar();
        Assert.Same(g.OurChar[1], Shown(g.PlayerTwoImage));
        // Player two's locked character shows a padlock, but the buy button stays hidden.
        Assert.True(g.PadLockP2.activeSelf && !g.BuyAndPriceButton.activeSelf);
    }

    [Fact]
    public void BuyPaysForTheCharacterOrToastsShortOfCoins()
    {
        var g = StartMenu("1PlayerModeMenu");
        PlayerPrefs.SetInt("CoinNumber", 250);
        // Two steps reach character 3, priced 200, so 250 coins leave 50, and the purchase updates
        // both the saved value and the label.
        g.NextPlayerOneChar(); g.NextPlayerOneChar();
        g.Buy();
        Assert.Equal(1, PlayerPrefs.GetInt("Char3"));
        Assert.Equal(50, PlayerPrefs.GetInt("CoinNumber"));
        Assert.Equal("50", g.CoinNumber.GetComponent<Text>().text);
        Assert.False(g.PadLock.activeSelf || g.BuyAndPriceButton.activeSelf);

        g.NextPlayerOneChar();
        // Character 4 is unaffordable: nothing is unlocked, the activity's showToast is asked once
        // with the shown text, and CantBuy flashes red (green near zero) while the padlock stays.
        g.Buy();
        Assert.Equal(0, PlayerPrefs.GetInt("Char4"));
        Assert.Equal(1, H.Asked("showToast", "金币不足"));
        Engine.Run(0.5f);
        Assert.InRange(g.CantBuy.GetComponent<Image>().color.g, 0, 0.05f);
        Assert.True(g.PadLock.activeSelf);
    }

    [Fact]
    public void BuyWithVideoAsksTheVideoAndOpensTheCharacter()
    {
        var g = StartMenu("1PlayerModeMenu");
        GlobalValue.VideoAppear = 1;
        g.NextPlayerOneChar();
        // With the video flag on, Buy asks the activity for a video ad with argument 3 and unlocks
        // character 2 without spending coins.
        g.Buy();
        Assert.Equal(1, H.Asked("show_Inter_Video_Ad", 3));
        Assert.Equal(1, PlayerPrefs.GetInt("Char2"));
        Assert.False(g.PadLock.activeSelf);
    }

    [Fact]
    public void StartOpensARandomArenaOfTheChosenScene()
    {
        // Each saved scene choice maps to its own arena family: 1 to S2, 2 to S3 and 3 to S1.
        // Starting also sets GameCourse to 1.
        foreach (var (scene, arenas) in new[] { (1, "S2-1 S2-2"), (2, "S3-1 S3-2 S3-3"), (3, "S1-1 S1-2") })
        {
            var g = StartMenu("1PlayerModeMenu");
            PlayerPrefs.SetInt("CurrentScene", scene);
            g.StartGameButton();
            Engine.Step();
            Assert.Contains(H.ActiveScene, arenas.Split(' '));
            Assert.Equal(1, PlayerPrefs.GetInt("GameCourse"));
        }
    }

    [Fact]
    public void StartWithAPadlockShownFlashesCantPlay()
    {
        var g = StartMenu("2PlayerModeMenu");
        // Player two's next character is locked, so starting is refused: the menu stays,
        // GameCourse stays 0, and CantPlay fades in to about 0.35–0.4 alpha.
        g.NextPlayerTwoChar();
        g.StartGameButton();
        Engine.Run(0.5f);
        Assert.Equal("2PlayerModeMenu", H.ActiveScene);
        Assert.Equal(0, PlayerPrefs.GetInt("GameCourse"));
        Assert.InRange(g.CantPlay.GetComponent<Image>().color.a, 0.35f, 0.4f);
    }

    /// <summary>
    /// A kick shows as a swung hip upper limit, a knee lower limit and a knee motor running at
    /// -100.
    /// </summary>
    static void AssertKicking(GameObject p, float hip, float knee)
    {
        Assert.Equal(hip, Joint(p, 1).limits.max);
        Assert.Equal(knee, Joint(p, 2).limits.min);
        Assert.Equal(-100, Joint(p, 2).motor.motorSpeed);
    }

    [Fact]
    public void PushSwingsTheLegsForAMomentAndKicksOffTheGround()
    {
        var a = StartMatch(2, () => { PlayerPrefs.SetInt("CurrentPlayerOne", 4); PlayerPrefs.SetInt("CurrentPlayerTwo", 2); });
        var skins = a.Cam.GetComponent<CharacaterSelection>();
        // Saved choices count from 1, so player one's 4 picks UpBody[3] and player two's 2 picks
        // DownLeg[1].
        Assert.Same(skins.UpBody[3], Skin(a.One, 0));
        Assert.Same(skins.DownLeg[1], Skin(a.Two, 2));
        Assert.NotNull(Foot(a.One).GetComponent<PolygonCollider2D>());

        // Only player one's foot is touching, so only its push launches the foot at (-12,40);
        // player two's legs still swing, but its foot keeps zero velocity.
        Foot(a.One).SendMessage("OnCollisionStay2D", Touch(a));
        a.One.GetComponent<JYPlayerController>().Push();
        a.Two.GetComponent<PlayerTwoController>().Push();
        AssertKicking(a.One, -40, 120);
        // Player two's limits mirror player one's, with the signs reversed.
        AssertKicking(a.Two, 40, -120);
        Assert.Equal(new Vector2(-12, 40), Foot(a.One).GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(Vector2.zero, Foot(a.Two).GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(50, Joint(a.One, 2).motor.maxMotorTorque);
        // After 0.3 s the hip limit returns to 0 and player two's knee motor eases to -5, with the
        // torque still 50.
        Engine.Run(0.3f);
        Assert.Equal(0, Joint(a.One, 1).limits.min);
        Assert.Equal(-5, Joint(a.Two, 2).motor.motorSpeed);
        Assert.Equal(50, Joint(a.Two, 2).motor.maxMotorTorque);
        Foot(a.Two).SendMessage("OnCollisionStay2D", Touch(a));
        Foot(a.Two).SendMessage("OnCollisionExit2D", Touch(a));
        Assert.False(a.Two.GetComponent<PlayerTwoController>().InContact);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ComputerPlayerKicksSoonAfterLanding()
    {
        var a = StartMatch(1);
        var foot = Foot(a.Two);
        // In one-player mode, player two's foot gets the AiController and no collider builder,
        // while player one's foot gets no AI.
        Assert.NotNull(foot.GetComponent<AiController>());
        Assert.Null(foot.GetComponent<CreatePollygonCollider>());
        Assert.Null(Foot(a.One).GetComponent<AiController>());
        var skins = a.Cam.GetComponent<CharacaterSelection>();
        // The computer's upper-leg skin uses the same index as its body skin.
        Assert.Same(skins.UpLeg[skins.UpBody.IndexOf(Skin(a.Two, 0))], Skin(a.Two, 1));

        Engine.Run(1.5f);
        // While airborne for 1.5 s the computer never kicks.
        Assert.Equal(0, Joint(a.Two, 1).limits.max);
        foot.SendMessage("OnCollisionEnter2D", Touch(a));
        foot.SendMessage("OnCollisionStay2D", Touch(a));
        Assert.True(a.Two.GetComponent<PlayerTwoController>().InContact);
        bool kicked = false;
        // Once in contact, the computer's hip swings to 40 within 75 frames.
        for (int f = 0; f < 75 && !kicked; f++) { Engine.Step(); kicked = Joint(a.Two, 1).limits.max == 40; }
        Assert.True(kicked);
        foot.SendMessage("OnCollisionExit2D", Touch(a));
        Assert.False(a.Two.GetComponent<PlayerTwoController>().InContact);
    }

    [Fact]
    public void HeadOnTheGroundEndsTheRoundOnceForTheOtherPlayer()
    {
        var a = StartMatch(2);
        // Player one's head lands first at x 3, so player two scores once; the later head contacts
        // change neither score.
        Head(a.One).SendMessage("OnCollisionEnter2D", Touch(a, 3));
        Head(a.Two).SendMessage("OnCollisionEnter2D", Touch(a));
        Head(a.One).SendMessage("OnCollisionEnter2D", Touch(a));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerTwoScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerOneScore"));
        Assert.False(Global.GameStart);
        Assert.True(a.Slow.SlowMotion);
        var boom = GameObject.Find("Explosion(Clone)");
        // A single explosion is spawned, at the first contact point.
        Assert.Equal(new Vector3(3, 0, 0), boom.transform.position);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Explosion(Clone)");
        a.One.GetComponent<JYPlayerController>().Push();
        // After the round ends, Push no longer moves the hip.
        Assert.Equal(0, Joint(a.One, 1).limits.max);
    }

    [Fact]
    public void RoundWinLightsAStarAndTheNextRoundOpensTwoSecondsLater()
    {
        var a = StartMatch(2);
        Head(a.Two).SendMessage("OnCollisionEnter2D", Touch(a));
        Assert.Same(a.Score.BlueStars, Shown(a.Score.ScoreStarsPlayerOne[0]));
        // Winning the round zooms the camera to size 3.
        Assert.Equal(3, a.Cam.GetComponent<CameraFollow>().CameraSize);
        // The next arena loads between 1.9 and 2.1 s after the win, staying within the S2 family.
        Engine.Run(1.9f);
        Assert.Same(a.One, GameObject.Find("PlayerOne"));
        Engine.Run(0.2f);
        Assert.NotSame(a.One, GameObject.Find("PlayerOne"));
        Assert.Contains(H.ActiveScene, new[] { "S2-1", "S2-2" });
        Engine.Step();
        Assert.True(Global.GameStart);
        var score = Camera.main.GetComponent<ScoringSystem>();
        Assert.Same(score.BlueStars, Shown(score.ScoreStarsPlayerOne[0]));
        // After the reload the first star is still lit from the saved score, while the second is
        // empty.
        Assert.Null(Shown(score.ScoreStarsPlayerOne[1]));
        Assert.True(score.ButtonPlayerTwo.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FifthWinOfPlayerOneEndsTheMatchAndPaysInOnePlayerMode()
    {
        var a = StartMatch(1, () =>
        {
            // A saved score of 4 plus this win makes five, which ends the match.
            PlayerPrefs.SetInt("PlayerOneScore", 4); PlayerPrefs.SetInt("CoinNumber", 30);
            PlayerPrefs.SetInt("GameCourse", 3); GlobalValue.VideoAppear = 1;
        });
        // The player-two button is hidden in one-player mode, and four saved wins already light
        // stars 0 to 3.
        Assert.False(a.Score.ButtonPlayerTwo.activeSelf);
        Assert.Same(a.Score.BlueStars, Shown(a.Score.ScoreStarsPlayerOne[3]));
        a.Score.PlayerOneWinRound();
        Assert.True(a.Score.P1Won.activeSelf && a.Score.ContinueButton.activeSelf && a.Score.GetReward.activeSelf);
        Assert.True(a.Cam.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1, H.Asked("show_Inter_Ad"));
        // The match win asks for an interstitial ad once and pays 100 coins: 30 becomes 130.
        Assert.Equal(130, PlayerPrefs.GetInt("CoinNumber"));
        var count = a.Score.CoinSystemOnParty.transform.GetChild(0).GetComponent<Text>();
        Engine.Run(3);
        // Within 3 s the coin label counts up to 130, and no scene change follows.
        Assert.Equal("130", count.text);
        Assert.Empty(Engine.Errors);
        Assert.Equal("S2-1", H.ActiveScene);
    }

    [Fact]
    public void PlayerTwoMatchWinShowsThePanelOnlyInTwoPlayerMode()
    {
        foreach (int mode in new[] { 1, 2 })
        {
            var a = StartMatch(mode, () => PlayerPrefs.SetInt("PlayerTwoScore", 4));
            a.Score.PlayerTwoWinRound();
            Assert.True(a.Score.P2Won.activeSelf && a.Score.ContinueButton.activeSelf);
            Assert.False(a.Score.GetReward.activeSelf);
            // The end panel opens only when two humans play; player two's win never pays coins or
            // shows GetReward.
            Assert.Equal(mode == 2, a.Cam.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("CoinNumber"));
        }
    }

    [Fact]
    public void SlowMotionEasesDownHoldsAndEasesBack()
    {
        var a = StartMatch(2);
        a.Slow.SlowMotion = true;
        Engine.Run(1);
        // Within a second the time scale falls to between 0.2 and 0.3, and the fixed step shrinks
        // with it, staying 0.02 times the scale.
        Assert.InRange(Time.timeScale, 0.2f, 0.3f);
        Assert.Equal(0.02f * Time.timeScale, Time.fixedDeltaTime, 5);
        Engine.Run(0.5f);
        Assert.InRange(Time.timeScale, 0.2f, 0.3f);
        // After holding, time eases back to 1 and the SlowMotion flag clears.
        Engine.Run(3);
        Assert.Equal(1, Time.timeScale, 3);
        Assert.False(a.Slow.SlowMotion);
    }

    [Fact]
    public void CameraFollowsWithItsStartOffsetAndEasesItsSize()
    {
        var a = StartMatch(2);
        var follow = a.Cam.GetComponent<CameraFollow>();
        a.Ground.transform.position = new Vector3(2, -1, 0);
        follow.CameraSize = 3;
        Engine.Run(2);
        // The ground at (2,-1,0) plus the starting offset (0,3,-10) gives (2,2,-10); the
        // orthographic size eases to the new CameraSize of 3.
        Assert.Equal(new Vector3(2, 2, -10), a.Cam.transform.position);
        Assert.Equal(3, a.Cam.GetComponent<Camera>().orthographicSize, 1);
    }

    [Fact]
    public void MenuVideoButtonAsksTheActivity()
    {
        // ToCallVideo passes its argument 2 straight to the activity's video request.
        StartMenu("JYMainMenu").ToCallVideo(2);
        Assert.Equal(1, H.Asked("show_Inter_Video_Ad", 2));
    }
}
