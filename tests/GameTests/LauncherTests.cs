/*
 * Drives the launcher scenes and the Service component through their entry points and platform
 * callbacks. After each step the tests check the active scene, the PlayerPrefs values, the
 * GlobalValue statics and the platform queries counted for that step. OnLauncher is the shared
 * entry for most launcher tests: it seeds Coin, declares GameStart1 with the launcher camera and
 * any extra objects, starts that scene and returns the Service on the Main Camera, which Menu and
 * Coin then read. Tests that touch only GlobalValue or PlayerPrefs build a bare Service or none.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LauncherTests
{
    // The launcher's camera as GameStart1/2 hold it: Service and the launcher with its coin text and game-5 lock.
    internal static void Launcher()
    {
        var cam = H.MainCamera();
        cam.Add<Service>();
        // CoinShowText and Game5Lock are the two launcher fields the tests read: Coin compares the
        // text with the stored balance, and the game-5 test watches the lock object.
        cam.Add<JYSJDZZscript>(l => { l.CoinShowText = H.Obj("Coin").Add<Text>(); l.Game5Lock = H.Obj("Game5Lock"); });
    }

    /// <summary>
    /// The coin balance is seeded before the scene starts, so the launcher's coin text can show it.
    /// more runs inside the same scene setup, after the launcher camera, for tests that need extra
    /// objects such as the shop's Buy1 button.
    /// </summary>
    static Service OnLauncher(int coin = 0, Action more = null)
    {
        H.Fresh();
        PlayerPrefs.SetInt("Coin", coin);
        H.Scene("GameStart1", () => { Launcher(); more?.Invoke(); });
        H.Start("GameStart1");
        return Svc();
    }

    /// <summary>
    /// Looks up the Service on the object named Main Camera at call time, so after a scene change
    /// it returns the new scene's Service, as BackKeyLeavesEachMenu needs when it exits from one
    /// scene after another.
    /// </summary>
    static Service Svc() => GameObject.Find("Main Camera").GetComponent<Service>();
    static JYSJDZZscript Menu(Service s) => s.GetComponent<JYSJDZZscript>();
    /// <summary>
    /// Checks both the stored Coin and the launcher's visible text, so a credit that updates prefs
    /// without refreshing the label fails.
    /// </summary>
    static void Coin(Service s, int coin)
    {
        Assert.Equal(coin, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(coin.ToString(), Menu(s).CoinShowText.text);
    }

    [Fact]
    public void LoadingOpensGameStart2ForUiType2AndTheLauncherAsksItsFlags()
    {
        H.Fresh();
        H.Scene("Loading", () => { var cam = H.MainCamera(); cam.Add<Service>(); cam.Add<LoadingUIType>(); });
        H.Scene("GameStart2", Launcher);
        H.Start("Loading");
        // check_Budan_Now is zero while only Loading runs and one after the switch, which ties
        // that query to the move into GameStart2.
        Assert.Equal(0, H.Asked("check_Budan_Now"));
        // Answering "2" selects GameStart2, not the GameStart1 that PlatformTests reaches with no
        // answer. The 3.05 run covers the wait that PlatformTests brackets between 2.9 and 3.1.
        Svc().GetUIType("2");
        Engine.Run(3.05f);
        Assert.Equal("GameStart2", H.ActiveScene);
        Assert.Equal(1, H.Asked("check_Budan_Now"));
        // Each button query is expected twice and checkSendFlag_Again once, so any change in how
        // often these are asked fails here.
        Assert.Equal(2, H.Asked("get_Show_Video_Button"));
        Assert.Equal(2, H.Asked("get_Show_Cm_Button"));
        Assert.Equal(1, H.Asked("checkSendFlag_Again"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LauncherButtonsOpenTheirGames()
    {
        // Each entry pairs a launcher button with the scene it must load. Game3 is covered in
        // PlatformTests. Game5 opens directly here because no comment flag has been set, so its
        // lock is down.
        var games = new (Action<JYSJDZZscript> press, string scene)[] {
            (l => l.OnGame1(), "WXGMainMenu"), (l => l.OnGame2(), "JYMainMenu"), (l => l.OnGame4(), "LXZZ"), (l => l.OnGame5(), "MNMainMenu"), (l => l.OnGame6(), "EnterName") };
        foreach (var (press, scene) in games)
        {
            // Each button gets a fresh launcher, since pressing one leaves GameStart1.
            press(Menu(OnLauncher()));
            Engine.Step();
            Assert.Equal(scene, H.ActiveScene);
            Assert.Equal(scene == "WXGMainMenu" ? 1 : 0, H.Asked("get_UI_Type"));
        }
    }

    [Fact]
    public void Game5IsLockedUntilTheCommentIsGiven()
    {
        var s = OnLauncher();
        var l = Menu(s);
        Assert.False(l.Game5Lock.activeSelf);
        // A comment flag of "1" raises the game-5 lock once a frame has passed.
        s.GetValueOfCommentCallback("1");
        Engine.Step();
        Assert.True(l.Game5Lock.activeSelf);
        // While the lock is up, the button stays in GameStart1 and asks for the comment dialog
        // with argument 2.
        l.OnGame5();
        Engine.Step();
        Assert.Equal("GameStart1", H.ActiveScene);
        Assert.Equal(1, H.Asked("show_Cm_Dialog", 2));
        // A successful comment in this flow drops the lock, records 1 at index 6 of
        // TheRecordNumber and queries the comment button again. After that the same button loads
        // MNMainMenu.
        s.GetCmCallback("true");
        Engine.Step();
        Assert.False(l.Game5Lock.activeSelf);
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber")[6]);
        Assert.Equal(2, H.Asked("get_Show_Cm_Button"));
        l.OnGame5();
        Engine.Step();
        Assert.Equal("MNMainMenu", H.ActiveScene);
    }

    [Fact]
    public void CommentRewardGivesCoinOnlyWhenDone()
    {
        var s = OnLauncher(10);
        // The coin reward uses dialog argument 1, unlike the 2 used by the game-5 lock.
        s.CallComment(1);
        Assert.Equal(1, H.Asked("show_Cm_Dialog", 1));
        // A failed comment leaves the 10 coins and queries the comment button once. Success adds
        // 5000 (10 → 5010) and queries it a second time.
        s.GetCmCallback("false");
        Assert.Equal(10, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, H.Asked("get_Show_Cm_Button"));
        s.GetCmCallback("true");
        Assert.Equal(5010, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(2, H.Asked("get_Show_Cm_Button"));
    }

    [Fact]
    public void CdkeyAddsFiveHundredCoinPerStep()
    {
        var s = OnLauncher(100);
        Menu(s).Cdkey();
        Assert.Equal(1, H.Asked("show_Ex_Dialog"));
        int coin = 100;
        // Id n adds n × 500, so the total runs 100 → 600 → 1600 → 3100 … and ends at 100 + 500 ×
        // 55 = 27600 after id 10.
        for (int n = 1; n <= 10; n++)
        {
            s.GetEx_ID(n.ToString());
            Coin(s, coin += n * 500);
        }
    }

    [Fact]
    public void PurchasesCreditOnlyWhenPaid()
    {
        GameObject buy1 = null;
        // Buy1 sits under Canvas/MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1. It is
        // active at first and must be inactive once the paid purchases below have gone through.
        var s = OnLauncher(7, () => buy1 = H.Obj("Buy1", H.Obj("Commodity1", H.Obj("MainMenuShop(Clone)",
            H.Obj("Shop", H.Obj("MainMenuBackground", H.Obj("Canvas").transform).transform).transform).transform).transform));
        // CallPay9 fills the sixth slot and reports order 9. The first loop only checks that each
        // call forwards its amount (20 + i) together with its order number.
        var pays = new Action<int>[] { s.CallPay1, s.CallPay2, s.CallPay3, s.CallPay4, s.CallPay5, s.CallPay9 };
        int[] orders = { 1, 2, 3, 4, 5, 9 };
        for (int i = 0; i < pays.Length; i++)
        {
            pays[i](20 + i);
            Assert.Equal(1, H.Asked("SDKPay", 20 + i, orders[i]));
        }
        // Starting payments alone, even after a second of play, changes neither the coin count nor
        // the first purchase record.
        Engine.Run(1);
        Assert.Equal(7, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(0, GlobalValue.TheRecordNumber[0]);

        Assert.True(buy1.activeSelf);
        // Each of the first five packages is answered false, which must keep the balance, and then
        // true, which adds its credit: 7 → 507 → 1507 → 6507 → 16507 → 36507.
        int[] credit = { 500, 1000, 5000, 10000, 20000 };
        int coin = 7;
        for (int i = 0; i < credit.Length; i++)
        {
            // The amount passed here is 0, yet the expected credit differs per slot. The credit
            // therefore follows which pay call came just before the callbacks, not the amount.
            pays[i](0);
            s.GetPayCallback("false");
            Assert.Equal(coin, PlayerPrefs.GetInt("Coin"));
            s.GetPayCallback("true");
            Coin(s, coin += credit[i]);
        }
        Assert.False(buy1.activeSelf);
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber")[0]);

        // A budan callback of "0" adds nothing, while "3" adds 5000, the same as the third package
        // in credit.
        s.GetBudanCallback("0");
        Assert.Equal(coin, PlayerPrefs.GetInt("Coin"));
        s.GetBudanCallback("3");
        Coin(s, coin + 5000);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void VideoRewardsGrantByTheOrderAsked()
    {
        // The callbacks read the scripts of the games that ask; their Start is not needed here, so no frame runs.
        H.Fresh();
        var cam = H.MainCamera();
        var s = cam.Add<Service>();
        // The video rewards act on these components: the IXMEDEXGlobal lock text, the ring game's
        // MNGlobal menu fields and the PlayerLock on the object named "3", which matches
        // CurrentChar.
        var tail = cam.Add<IXMEDEXGlobal>(g => g.LockText = H.Obj("LockText").Add<Text>());
        var ring = cam.Add<MNGlobal>(g =>
        {
            g.lockImage = H.Obj("lock"); g.newImage = H.Obj("new"); g.CurrentReNum = new[] { 0, 5, 10 };
            g.CurrentNum = H.Obj("num").Add<Text>(); g.CurrentRequire = H.Obj("require").Add<Text>();
        });
        var character = H.Obj("3").Add<PlayerLock>();
        // Character 3 starts locked (key "3" = 1). CurrentUnlock 1 and NumberTime 2 are the
        // starting values that the rewards move.
        PlayerPrefs.SetInt("CurrentChar", 3);
        PlayerPrefs.SetInt("3", 1);
        PlayerPrefs.SetInt("CurrentUnlock", 1);
        PlayerPrefs.SetInt("NumberTime", 2);
        int revives = KGlobal.revivenum;
        // Each order number selects one reward. The failure pass asks for the interstitial video
        // once per order and must leave every value, including the revive count, at its start.
        int[] orders = { 1, 5, 7, 9, 99, 13 };
        foreach (int n in orders)
        {
            s.CallVideo(n);
            Assert.Equal(1, H.Asked("show_Inter_Video_Ad", n));
            s.GetVideoCallback("false");
        }
        Assert.True(character.isLock && tail.LockText.gameObject.activeSelf);
        Assert.Equal((0, 1, 2, 1, revives), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("3"), PlayerPrefs.GetInt("NumberTime"), PlayerPrefs.GetInt("CurrentUnlock"), KGlobal.revivenum));

        // The success pass over the same orders adds 500 coins, unlocks character 3 ("3" → 0,
        // CurrentCharlock3 → 1), moves NumberTime 2 → 6, sets UnLock2, moves CurrentUnlock 1 → 2,
        // adds one revive and hides all three lock visuals.
        foreach (int n in orders) { s.CallVideo(n); s.GetVideoCallback("true"); }
        Assert.False(character.isLock || tail.LockText.gameObject.activeSelf || ring.lockImage.activeSelf);
        Assert.Equal((500, 0, 1, 6, 1, 2, revives + 1), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("3"), PlayerPrefs.GetInt("CurrentCharlock3"),
            PlayerPrefs.GetInt("NumberTime"), PlayerPrefs.GetInt("UnLock2"), PlayerPrefs.GetInt("CurrentUnlock"), KGlobal.revivenum));
        // With no kills stored and CurrentChar 3, the menu progress reads zero against
        // CurrentReNum[2] = 10.
        Assert.Equal("0/ 10", ring.CurrentNum.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ActivityFlagsAreStoredInGlobalValue()
    {
        H.Fresh();
        var s = H.MainCamera().Add<Service>();
        // Each callback takes a string and stores a number in GlobalValue. The percent lands in
        // GetNoTest_BL and the UI type in UITpyeAppear.
        s.GetValueOfVideoCallback("1");
        s.GetValueOfCommentCallback("1");
        s.GetUIType("2");
        s.GetPercentCallback("35");
        s.GetShowAdsLevel("4");
        Assert.Equal((1, 1, 2, 35, 4), (GlobalValue.VideoAppear, GlobalValue.CommentAppear, GlobalValue.UITpyeAppear, GlobalValue.GetNoTest_BL, GlobalValue.GetShowAdsLevel));
    }

    [Fact]
    public void BackKeyLeavesEachMenu()
    {
        H.Fresh();
        // Each menu gets its own music component on an object named AudioManager. Exiting must
        // destroy that object as well as leave the scene.
        var menus = new (string scene, Type music)[] {
            ("EnterName", typeof(BGMusic)), ("MainMenu", typeof(GameBGM)), ("WXGMainMenu", typeof(CAudioManager)),
            ("JYMainMenu", typeof(JYGameBGM)), ("MNMainMenu", typeof(MNGameBGM)) };
        foreach (var (scene, music) in menus)
            H.Scene(scene, () => { H.MainCamera().Add<Service>(); var m = H.Obj("AudioManager"); m.Add<AudioSource>(); m.AddComponent(music); });
        foreach (var scene in new[] { "1PlayerModeMenu", "2PlayerModeMenu", "GameStart1", "GameStart2" })
            H.Scene(scene, () => H.MainCamera().Add<Service>());
        // type alternates 2, 1, 2, 1, 2 over the five menus and is written to UITpyeAppear before
        // each start. Each exit is therefore expected to land in the launcher for that UI type,
        // and type ends at 2.
        int type = 1;
        foreach (var (scene, _) in menus)
        {
            GlobalValue.UITpyeAppear = type = 3 - type;
            H.Start(scene);
            var m = GameObject.Find("AudioManager");
            Svc().GameExit();
            Engine.Step();
            Assert.Equal("GameStart" + type, H.ActiveScene);
            Assert.True(m == null, scene);
        }
        // Across all five exits, a single get_UI_Type query is expected.
        Assert.Equal(1, H.Asked("get_UI_Type"));

        // The player-mode menus exit to JYMainMenu rather than to a launcher.
        foreach (var scene in new[] { "1PlayerModeMenu", "2PlayerModeMenu" })
        {
            H.Start(scene);
            Svc().GameExit();
            Engine.Step();
            Assert.Equal("JYMainMenu", H.ActiveScene);
        }

        GameObject back = null;
        // In LXZZ the exit leaves only while the Back object under Canvas1 is active. While it is
        // hidden, the scene stays.
        H.Scene("LXZZ", () => { H.MainCamera().Add<Service>(); back = H.Obj("Back", H.Obj("Canvas1").transform); back.SetActive(false); });
        H.Start("LXZZ");
        Svc().GameExit();
        Engine.Step();
        Assert.Equal("LXZZ", H.ActiveScene);
        back.SetActive(true);
        Svc().GameExit();
        Engine.Step();
        // type is 2 after the menu loop, so LXZZ exits to GameStart2.
        Assert.Equal("GameStart" + type, H.ActiveScene);

        // In a launcher scene, exit is expected to send gameExit once.
        Svc().GameExit();
        Assert.Equal(1, H.Asked("gameExit"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlatformCallsReachTheActivity()
    {
        H.Fresh();
        var s = H.MainCamera().Add<Service>();
        // OpenInfo must find and show the inactive object at Canvas/Information.
        var info = H.Obj("Information", H.Obj("Canvas").transform);
        info.SetActive(false);
        s.OpenInfo();
        Assert.True(info.activeSelf);
        // Each call is expected to send exactly one platform query of the matching name. The toast
        // also carries its text.
        s.OpenMoreGame(); s.CallInMenu(); s.CallInGame(); s.CallShowToast("hi"); s.CallShowAds(); s.CallShowAdsLevel(); s.CallGetNoTest_BL();
        foreach (var m in new[] { "JD_MoreGame", "in_Maps_Screen", "in_Game_Screen", "show_Inter_Ad", "get_Show_Ad_Level", "get_NoTest_BL" })
            Assert.Equal(1, H.Asked(m));
        Assert.Equal(1, H.Asked("showToast", "hi"));
    }

    [Fact]
    public void MusicKeepsOneInstanceAcrossLoads()
    {
        H.Fresh();
        var kinds = new[] { typeof(BGMusic), typeof(GameBGM), typeof(JYGameBGM), typeof(MNGameBGM), typeof(CAudioManager) };
        // Each music kind sits on an object named after its type, with an AudioSource. The scene
        // loads once and is then loaded again, which brings in a second set.
        H.Scene("Menu", () => { foreach (var k in kinds) { var go = H.Obj(k.Name); go.Add<AudioSource>(); go.AddComponent(k); } });
        H.Start("Menu");
        var first = kinds.Select(k => GameObject.Find(k.Name)).ToArray();
        SceneManager.LoadScene("Menu");
        Engine.Step();
        var live = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();
        // After the reload the first objects must still be alive, and each of the first four kinds
        // must have one live instance. CAudioManager is checked only for survival.
        for (int i = 0; i < kinds.Length; i++)
        {
            Assert.True(first[i] != null, kinds[i].Name);
            if (i < 4) Assert.Single(live, m => m.GetType() == kinds[i]);
        }
    }

    [Fact]
    public void KickGameMusicPlaysOnlyInItsMenusUnlessMuted()
    {
        H.Fresh();
        JYGameBGM bgm = null;
        H.Scene("JYMainMenu", () => { var go = H.Obj("BGM"); go.Add<AudioSource>(); bgm = go.Add<JYGameBGM>(); });
        H.Start("JYMainMenu");
        var audio = bgm.GetComponent<AudioSource>();
        // Music() sets the volume from the mute flag: AllSoundPlay false gives 1 and true gives 0,
        // matching the sound button test, where true is silent.
        audio.volume = 0;
        bgm.Music();
        Assert.Equal(1f, audio.volume);
        GlobalValue.AllSoundPlay = true;
        bgm.Music();
        Assert.Equal(0f, audio.volume);
        GlobalValue.AllSoundPlay = false;
        // With sound on, the player-mode menus keep volume 1 while the level scene S1-1 drops it
        // to 0. The same bgm and audio references are used after each load.
        foreach (var scene in new[] { "1PlayerModeMenu", "2PlayerModeMenu", "S1-1" })
        {
            SceneManager.LoadScene(scene);
            Engine.Step();
            audio.volume = 0.5f;
            bgm.Music();
            Assert.Equal(scene == "S1-1" ? 0f : 1f, audio.volume);
        }
    }

    [Fact]
    public void SoundButtonShowsAndFlipsTheMuteFlag()
    {
        H.Fresh();
        GlobalValue.AllSoundPlay = true;
        Sprite on = new Sprite(), off = new Sprite();
        SoundBtnConsole btn = null;
        H.Scene("MainMenu", () =>
        {
            var audio = H.Obj("Audio").Add<AudioSource>();
            var go = H.Obj("Sound");
            go.Add<Image>();
            btn = go.Add<SoundBtnConsole>(b => { b.soundOn = on; b.soundOff = off; b.audioSource = audio; });
        });
        H.Start("MainMenu");
        var img = btn.GetComponent<Image>();
        // AllSoundPlay starts true, so the button starts on the off sprite at zero volume. Each
        // press flips the flag, the sprite and the volume together.
        Assert.Same(off, img.sprite);
        Assert.Equal(0f, btn.audioSource.volume);
        btn.OnBtn();
        Assert.False(GlobalValue.AllSoundPlay);
        Assert.Same(on, img.sprite);
        Assert.Equal(1f, btn.audioSource.volume);
        btn.OnBtn();
        Assert.True(GlobalValue.AllSoundPlay);
        Assert.Same(off, img.sprite);
        Assert.Equal(0f, btn.audioSource.volume);
    }

    [Fact]
    public void BackButtonsReturnAndDropTheAudioManager()
    {
        H.Fresh();
        // Back in a plain scene returns to WXGMainMenu and takes the AudioManager with it.
        H.Scene("s1", () => { H.Obj("AudioManager").Add<CAudioManager>(); H.Obj("Back").Add<Back>(); });
        H.Start("s1");
        var am = GameObject.Find("AudioManager");
        GameObject.Find("Back").GetComponent<Back>().OnBackBtnClick();
        Engine.Step();
        Assert.Equal("WXGMainMenu", H.ActiveScene);
        Assert.True(am == null);

        wSoundManager sound = null;
        H.Scene("WXGMainMenu", () =>
        {
            var s = H.MainCamera().Add<Service>();
            H.Obj("AudioManager").Add<CAudioManager>();
            sound = H.Obj("Sound").Add<wSoundManager>(w => w.service = s);
        });
        // With UITpyeAppear 2, the WXG sound manager's back goes to GameStart2 and queries the UI
        // type once.
        GlobalValue.UITpyeAppear = 2;
        H.Start("WXGMainMenu");
        am = GameObject.Find("AudioManager");
        sound.OnBackBtnClick();
        Engine.Step();
        Assert.Equal("GameStart2", H.ActiveScene);
        Assert.Equal(1, H.Asked("get_UI_Type"));
        Assert.True(am == null);

        // UITpyeAppear is still 2 here, and lxzzBack is expected to land in GameStart2 as well.
        H.Scene("GiveYourNameScreen", () => H.Obj("Back").Add<lxzzBack>());
        H.Start("GiveYourNameScreen");
        GameObject.Find("Back").GetComponent<lxzzBack>().Back();
        Engine.Step();
        Assert.Equal("GameStart2", H.ActiveScene);
    }

    [Fact]
    public void PrefsArraysRoundTrip()
    {
        H.Fresh();
        Assert.True(PlayerPrefsExtend.SetVector3("v", new Vector3(1.5f, -2, 3)));
        Assert.Equal(new Vector3(1.5f, -2, 3), PlayerPrefsExtend.GetVector3("v"));
        PlayerPrefsExtend.SetBoolArray("b", true, false);
        // A stored array comes back at its own length: the default and length passed to the getter
        // (true, 5) do not pad or override it.
        Assert.Equal(new[] { true, false }, PlayerPrefsExtend.GetBoolArray("b", true, 5));
        PlayerPrefsExtend.SetIntArray("i", 4, -1, 0);
        Assert.Equal(new[] { 4, -1, 0 }, PlayerPrefsExtend.GetIntArray("i", 9, 1));
        PlayerPrefsExtend.SetFloatArray("f", 0.25f, -7f);
        Assert.Equal(new[] { 0.25f, -7f }, PlayerPrefsExtend.GetFloatArray("f", 1, 1));
        // Strings with spaces survive the default separator. A custom ',' separator is passed to
        // both the setter and the getter.
        PlayerPrefsExtend.SetStringArray("s", "a b", "c");
        Assert.Equal(new[] { "a b", "c" }, PlayerPrefsExtend.GetStringArray("s", "x", 1));
        PlayerPrefsExtend.SetStringArray("t", ',', "d", "e");
        Assert.Equal(new[] { "d", "e" }, PlayerPrefsExtend.GetStringArray("t", ','));
    }

    [Fact]
    public void PrefsArraysRefuseEmptyAndDefaultWhenMissing()
    {
        H.Fresh();
        // Setters given no values return false and write no key.
        Assert.False(PlayerPrefsExtend.SetBoolArray("k"));
        Assert.False(PlayerPrefsExtend.SetIntArray("k"));
        Assert.False(PlayerPrefsExtend.SetFloatArray("k"));
        Assert.False(PlayerPrefsExtend.SetStringArray("k"));
        Assert.False(PlayerPrefs.HasKey("k"));
        // Missing keys give empty arrays, or Vector3.zero, unless a default and a length are
        // passed. In that case the default is repeated that many times.
        Assert.Empty(PlayerPrefsExtend.GetBoolArray("k"));
        Assert.Empty(PlayerPrefsExtend.GetIntArray("k"));
        Assert.Empty(PlayerPrefsExtend.GetFloatArray("k"));
        Assert.Empty(PlayerPrefsExtend.GetStringArray("k"));
        Assert.Equal(Vector3.zero, PlayerPrefsExtend.GetVector3("k"));
        Assert.Equal(new[] { true, true }, PlayerPrefsExtend.GetBoolArray("k", true, 2));
        Assert.Equal(new[] { 7, 7, 7 }, PlayerPrefsExtend.GetIntArray("k", 7, 3));
        Assert.Equal(new[] { 0.5f }, PlayerPrefsExtend.GetFloatArray("k", 0.5f, 1));
        Assert.Equal(new[] { "x", "x" }, PlayerPrefsExtend.GetStringArray("k", "x", 2));
    }

    [Fact]
    public void GlobalValuesPersistWithTheirDefaults()
    {
        H.Fresh();
        // In fresh state these sum to zero, GetNoTest_BL is 100 and sound is off.
        Assert.Equal(0, GlobalValue.Coin + GlobalValue.SevenDayValue + GlobalValue.Apple + GlobalValue.Budan + GlobalValue.GetShowAdsLevel);
        Assert.Equal(100, GlobalValue.GetNoTest_BL);
        Assert.False(GlobalValue.AllSoundPlay);
        // videoAppear is absent before the getters run. Afterwards the raw prefs read 0, 1, 0 even
        // with a fallback of 5, so reading the getters has written their defaults.
        Assert.False(PlayerPrefs.HasKey("videoAppear"));
        Assert.Equal((0, 1, 0), (GlobalValue.VideoAppear, GlobalValue.UITpyeAppear, GlobalValue.CommentAppear));
        Assert.Equal((0, 1, 0), (PlayerPrefs.GetInt("videoAppear", 5), PlayerPrefs.GetInt("uiTpyeAppear", 5), PlayerPrefs.GetInt("commentAppear", 5)));
        // Setting the properties writes through to prefs under the keys shown, with the bool
        // stored as 1.
        GlobalValue.Coin = 3; GlobalValue.SevenDayValue = 4; GlobalValue.Apple = 5; GlobalValue.Budan = 6; GlobalValue.AllSoundPlay = true;
        Assert.Equal((3, 4, 5, 6, 1), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("sevenDayValue"), PlayerPrefs.GetInt("apple"), PlayerPrefs.GetInt("budan"), PlayerPrefs.GetInt("allSoundPlay")));

        // With no stored time, each Read sets a time about one day before now and saves its
        // string. The 0–5 second window absorbs the run time.
        GlobalValue.ReadLastChoujiangTime();
        GlobalValue.ReadLastAutoOpenChoujiangTime();
        var yesterday = DateTime.Now.AddDays(-1);
        Assert.InRange((yesterday - GlobalValue.LastChoujiangTime).TotalSeconds, 0, 5);
        Assert.InRange((yesterday - GlobalValue.LastAutoOpenChoujiangTime).TotalSeconds, 0, 5);
        Assert.Equal(GlobalValue.LastChoujiangTime.ToString(), PlayerPrefs.GetString("LastChoujiangTime"));
        Assert.Equal(GlobalValue.LastAutoOpenChoujiangTime.ToString(), PlayerPrefs.GetString("LastAutoOpenChoujiangTime"));
        // A stored string is parsed back to the same DateTime, so the save and read formats must
        // agree.
        var saved = new DateTime(2020, 1, 2, 3, 4, 5);
        PlayerPrefs.SetString("LastChoujiangTime", saved.ToString());
        PlayerPrefs.SetString("LastAutoOpenChoujiangTime", saved.AddHours(1).ToString());
        GlobalValue.ReadLastChoujiangTime();
        GlobalValue.ReadLastAutoOpenChoujiangTime();
        Assert.Equal(saved, GlobalValue.LastChoujiangTime);
        Assert.Equal(saved.AddHours(1), GlobalValue.LastAutoOpenChoujiangTime);
    }
}
