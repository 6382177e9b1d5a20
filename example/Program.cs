// The start: plays the host's part for the launcher. It loads the first scene, "Loading", steps
// frames until the launcher (GameStart1 or GameStart2) opens, builds it, then presses the launcher
// buttons named on the command line (such as OnGame3) as a click would, printing each scene it
// lands on, each toast and each call that reaches the activity.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static JYSJDZZscript launcher;

    static void Main(string[] buttons)
    {
        AndroidJavaObject.OnCall = (method, args) =>
            Console.WriteLine($"activity: {method}({string.Join(", ", args)})");
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("scene: " + scene.name);
            var cam = new GameObject("Main Camera") { tag = "MainCamera" };
            if (scene.name == "Loading")
            {
                cam.AddComponent<Camera>();
                cam.AddComponent<Service>();
                cam.AddComponent<LoadingUIType>();
            }
            else if (scene.name == "GameStart1" || scene.name == "GameStart2")
            {
                cam.AddComponent<Camera>();
                cam.AddComponent<Service>();
                launcher = cam.AddComponent<JYSJDZZscript>();
                launcher.CoinShowText = new GameObject("CoinShowText").AddComponent<Text>();
                launcher.Game5Lock = new GameObject("Game5Lock");
            }
        };

        Engine.Start("Loading");
        while (launcher == null && Time.time < 10) Engine.Step();
        Engine.Step();
        Console.WriteLine("coin: " + launcher.CoinShowText.text);

        foreach (string name in buttons)
        {
            if (launcher == null) { Console.WriteLine("not on the launcher: " + name + " is not there"); break; }
            var method = typeof(JYSJDZZscript).GetMethod(name);
            if (method == null) { Console.WriteLine("no launcher button " + name); continue; }
            // A scene's Button calls the launcher's method on click.
            var button = new GameObject(name).AddComponent<Button>();
            var target = launcher;
            button.onClick.AddListener(() => method.Invoke(target, null));
            Console.WriteLine("click: " + name);
            button.onClick.Invoke();
            Engine.Step();
            if (SceneManager.GetActiveScene().name.StartsWith("GameStart")) continue;
            launcher = null;
        }
    }
}
