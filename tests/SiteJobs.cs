/*
 * These tests start the Site server on Game's port, which Game's proxy setting sends every request
 * to, and stop it in a finally block. Each test then repeats part of its run with the server down,
 * so every request fails. RunUntil sleeps between frames so the real HTTP requests get time to
 * finish, while RunTo only steps game time. For that reason, waits on fetched data use RunUntil.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of src/ that fetch from the studio's web site: with its stand-in up, then down.</summary>
public class SiteJobs
{
    [Fact]
    public void TimeNowReadsTheSiteAndSlidesInTheCopyright()
    {
        var site = Game.Site();
        try
        {
            Game.Begin("Earth");
            var time = Game.Find<TimeNow>();
            Game.RunTo(20);
            Assert.False(Game.Drawn("Copyright"));
            // Ip stays empty until the site's answer arrives. The server reports the caller's own
            // address, which is loopback here.
            Game.RunUntil(() => time.Ip != "");
            Assert.True(time.OnLine);
            Assert.Equal("127.0.0.1", time.Ip);
            Assert.True(DateTime.Now - DateTime.Parse(time.timeN) < TimeSpan.FromMinutes(1));
            // Each counted page on the site must have been requested at least once.
            Assert.All(site.hits.Values, hits => Assert.True(hits > 0));
            Assert.Equal(1, PlayerPrefs.GetFloat("Time"));
            Game.RunTo(25);
            Assert.True(Game.Drawn("label \"Copyright Example Studio. All rights reserved. www.studio.example\""));
        }
        finally { site.Stop(); }

        Game.Begin("Earth");
        var offline = Game.Find<TimeNow>();
        // With no server listening, the proxy connection fails, and by 8 s timeN must read
        // OffLine.
        Game.RunUntil(() => UnityEngine.Time.time > 8);
        Assert.Equal("OffLine", offline.timeN);
        Assert.False(offline.OnLine);
    }

    [Fact]
    public void PozdravlenieShowsTheGreetingFrom25To45SecondsWhileTheFlagIsOn()
    {
        // The site serves this file in data/ as the greeting flag. The test writes 0 to it, and
        // the finally block puts 1 back so later runs find the flag on.
        var flag = Path.Combine(AppContext.BaseDirectory, "data", "pozdr.php");
        var site = Game.Site();
        try
        {
            Game.Begin("Earth");
            var greeting = Game.Find<Pozdravlenie>();
            Player.Frame(0.02f);
            Assert.True(Game.Drawn("texture fon") && Game.Drawn("texture loading"));
            Game.RunUntil(() => greeting.pozdrOn_off == 1 && greeting.pictures != null);
            Game.RunTo(5.1f);
            Assert.False(Game.Drawn("texture fon") || Game.Drawn("texture loading"));
            // GUI.drawn holds the last frame's OnGUI, which ran just before Time.time passed the
            // stop point. The extra 0.1 s makes sure that frame already lies past the 25 s and 45
            // s marks.
            Game.RunTo(25.1f);
            Assert.True(Game.Drawn("texture pozdravlenie.png"));
            Game.RunTo(45.1f);
            Assert.False(Game.Drawn("texture pozdravlenie.png"));

            File.WriteAllText(flag, "0");
            Game.Begin("Earth");
            Game.RunUntil(() => UnityEngine.Time.time > 30);
            Assert.False(Game.Drawn("texture pozdravlenie.png"));
        }
        finally
        {
            File.WriteAllText(flag, "1");
            site.Stop();
        }

        // With the site down, no greeting appears even after 30 s.
        Game.Begin("Earth");
        Game.RunUntil(() => UnityEngine.Time.time > 30);
        Assert.False(Game.Drawn("texture pozdravlenie.png"));
    }

    [Fact]
    public void ReclamaShowsTheSiteAdvertsAndNamesTheNewVersion()
    {
        var site = Game.Site();
        try
        {
            Game.Begin("Earth");
            var ads = Game.Find<reclama>();
            Game.RunUntil(() => ads.reclOn_off == 2 && ads.Version == 6 && ads.pictures1 != null);
            Game.RunTo(59);
            // At 59 s the advert still lies off the right edge of the screen, and by 66 s it has
            // slid inside.
            Assert.True(ads.positionpict2.x >= Screen.width);
            Game.RunTo(66);
            Assert.True(Game.Drawn("texture 1.png") && Game.Drawn("texture 1s.png") && ads.positionpict2.x < Screen.width);
            Assert.Equal(6, PlayerPrefs.GetFloat("VersionINT"));
            Game.RunTo(75);
            // A space at 75 s must open the advert's page and quit.
            Player.Send("space");
            Player.Frame(0.02f);
            Assert.True(Game.Printed("open URL http://www.studio.example/images/files/php/earthvs3/image/1.php"));
            Assert.True(Player.quit);

            // Player.Begin keeps the saved prefs, so the VersionINT of 6 that came from the site
            // makes the Loader offer the update.
            Player.Begin("Loader");
            Player.Frame(0.02f);
            Assert.True(Game.Drawn("window \"There is a new version!\""));

            Game.Begin("Earth");
            ads = Game.Find<reclama>();
            Game.RunUntil(() => ads.reclOn_off == 2);
            Game.RunTo(141);
            // After 141 s the second pair of pictures is shown, and ON is saved as 2.
            Game.RunUntil(() => ads.pictures.name == "2.png" && ads.pictures1.name == "2s.png");
            Assert.Equal(2, PlayerPrefs.GetFloat("ON"));

            foreach (var (saved, shown) in new[] { (2, 2), (3, 1) })
            {
                // With ON saved as 2, picture 2 is shown again. With 3 saved, the pictures go back
                // to 1.
                Game.Begin("Earth", ("ON", saved));
                ads = Game.Find<reclama>();
                Game.RunUntil(() => ads.reclOn_off == 2 && ads.pictures?.name == shown + ".png");
                Assert.Equal(shown, PlayerPrefs.GetFloat("ON"));
            }
        }
        finally { site.Stop(); }

        Game.Begin("Earth");
        var offline = Game.Find<reclama>();
        Game.RunUntil(() => UnityEngine.Time.time > 62);
        // Offline, no textures are drawn, and Version stays at 5 and is saved as VersionINT.
        Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("texture"));
        Assert.Equal(5, offline.Version);
        Assert.Equal(5, PlayerPrefs.GetFloat("VersionINT"));
    }
}
