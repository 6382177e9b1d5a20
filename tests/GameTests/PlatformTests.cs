/*
 * Covers the default launcher path: with no UI type answered, Loading asks get_UI_Type once and
 * moves to GameStart1 between 2.9 and 3.1 of run time, and the game-3 button, which LauncherTests
 * leaves out, opens MainMenu after the seeded 120 coins show on the launcher.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class PlatformTests
{
    [Fact]
    public void LoadingScreenReachesTheLauncher()
    {
        H.Fresh();
        H.Scene("Loading", () => { var cam = H.MainCamera(); cam.Add<Service>(); cam.Add<LoadingUIType>(); });
        JYSJDZZscript launcher = null;
        H.Scene("GameStart1", () => { LauncherTests.Launcher(); launcher = Object.FindObjectOfType<JYSJDZZscript>(); });
        H.Start("Loading");
        Assert.Equal(1, H.Asked("get_UI_Type"));
        Engine.Run(2.9f);
        Assert.Equal("Loading", H.ActiveScene);
        Engine.Run(0.2f);
        Assert.Equal("GameStart1", H.ActiveScene);
        Assert.NotNull(launcher);
    }

    [Fact]
    public void LauncherButtonOpensItsGame()
    {
        H.Fresh();
        PlayerPrefs.SetInt("Coin", 120);
        JYSJDZZscript launcher = null;
        H.Scene("GameStart1", () => { LauncherTests.Launcher(); launcher = Object.FindObjectOfType<JYSJDZZscript>(); });
        H.Start("GameStart1");
        Assert.Equal("120", launcher.CoinShowText.text);
        launcher.OnGame3();
        Engine.Step();
        Assert.Equal("MainMenu", H.ActiveScene);
    }
}
