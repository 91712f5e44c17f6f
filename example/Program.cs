// The start: registers the screensaver's two scenes and runs the engine stand-in's player on the first.
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each build lambda runs again on every load of its scene, so a reload makes fresh objects.
    /// The tests register these same scenes.
    /// </summary>
    public static void AddScenes()
    {
        Player.Add("Loader", () => new GameObject("Loader").AddComponent<Loader>().pictures = new Texture2D { name = "background" });
        Player.Add("Earth", () =>
        {
            var camera = new GameObject("Camera");
            camera.transform.position = new Vector3(0, 0, -10000);
            camera.AddComponent<Camera>();
            camera.AddComponent<Zoom>();
            camera.AddComponent<quit>();
            new GameObject("Earth").AddComponent<vint>();
            var target1 = new GameObject("Target 1").transform;
            target1.position = new Vector3(-3000, 0, 0);
            var target2 = new GameObject("Target 2").transform;
            target2.position = new Vector3(3000, 0, 0);
            var body = new GameObject("Body");
            body.AddComponent<Rigidbody>();
            var forces = body.AddComponent<Forces>();
            // Forces holds the target transforms themselves, so moving a target later changes
            // where the body goes, as the tests show.
            forces.target1 = target1;
            forces.target2 = target2;
            body.AddComponent<centermass>();
            var screen = new GameObject("Screen");
            screen.AddComponent<TimeNow>();
            screen.AddComponent<TimeUser>();
            screen.AddComponent<reclama>();
            var greeting = screen.AddComponent<Pozdravlenie>();
            // Textures carry only a name here, and that name is what the GUI prints when they are
            // drawn.
            greeting.fon = new Texture2D { name = "fon" };
            greeting.loading = new Texture2D { name = "loading" };
            var fps = new GameObject("FPS");
            fps.AddComponent<GUIText>();
            fps.AddComponent<FPSCounter>();
        });
    }

    static void Main()
    {
        AddScenes();
        // Run blocks until Player.quit is set. The scenes must be added first, since loading an
        // unregistered name throws from the scene dictionary.
        Player.Run("Loader");
    }
}
