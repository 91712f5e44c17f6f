using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the scenes as example/ registers them; every web request goes to the site's stand-in on a loopback port.</summary>
static class Game
{
    const int port = 8766;
    static readonly StringWriter printed = new StringWriter();

    static Game()
    {
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        Console.SetOut(TextWriter.Synchronized(printed));
        Program.AddScenes();
    }

    /// <summary>A first launch: no saved values but the given ones.</summary>
    public static void Begin(string scene, params (string key, float value)[] prefs)
    {
        File.Delete("PlayerPrefs.txt");
        foreach (var (key, value) in prefs) PlayerPrefs.SetFloat(key, value);
        printed.GetStringBuilder().Clear();
        Player.Begin(scene);
    }

    public static Site Site()
    {
        var site = new Site(port);
        site.Start();
        return site;
    }

    public static void RunTo(float time)
    {
        while (UnityEngine.Time.time < time) Player.Frame(0.02f);
    }

    /// <summary>Runs frames, giving the web requests real time, until done holds.</summary>
    public static void RunUntil(Func<bool> done)
    {
        for (var i = 0; i < 5000 && !done(); i++)
        {
            Player.Frame(0.02f);
            Thread.Sleep(1);
        }
        Assert.True(done());
    }

    public static T Find<T>() where T : Component => Player.objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    public static bool Drawn(string text) => GUI.drawn.Any(d => d.Contains(text));

    public static bool Printed(string text) => printed.ToString().Contains(text);
}
