/*
 * Builds the playable scene in code. Load registers Build under the scene's name and then loads
 * it, and the engine calls Build again on every reload, so each object and component here is
 * created fresh each time. Make creates top-level objects with a position and a tag. Child creates
 * objects that sit on their parent and move with it. Build wires the references the scripts read,
 * such as the camera's target, the wheel's robot body, the screen's sprites and the instructions'
 * text.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using TMPro;

/// <summary>
/// The scene the scripts reload, built in code as the Unity editor's scene file would hold it.
/// </summary>
public static class SampleScene
{
    public const string Name = "SampleScene";
    /// <summary>The ship's engines, each a child with particles and a sound.</summary>
    public static readonly string[] Engines = { "FartEngine", "RightEarEngine", "LeftEarEngine" };

    /// <summary>Registers the scene and loads it, as the player does at launch.</summary>
    public static void Load()
    {
        // Registering must come first: LoadScene looks the name up in the engine's table, and an
        // unregistered name throws KeyNotFoundException.
        Engine.Register(Name, Build);
        UnityEngine.SceneManagement.SceneManager.LoadScene(Name);
    }

    private static void Build()
    {
        // The ship needs a Rigidbody2D, which the frame loop steps, and a Collider2D, without
        // which the engine drops trigger contacts that involve it.
        GameObject ship = Make("Ship", 0, 0, "Player");
        ship.AddComponent<Rigidbody2D>();
        ship.AddComponent<Collider2D>();
        ship.AddComponent<TiltController>();
        // Each child is named after an entry of Engines, which Program and the tests use to find
        // the children again by name.
        foreach (string engine in Engines)
        {
            GameObject child = Child(ship, engine);
            child.AddComponent<ParticleSystem>();
            child.AddComponent<AudioSource>();
        }

        GameObject camera = Make("Main Camera", 0, 0, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>().Play();
        camera.AddComponent<CameraController>().cameraTarget = ship;
        // Endscreen starts inactive; as the camera's child it moves with the camera.
        Child(camera, "Endscreen").SetActive(false);
        // Both points share a name and a tag and differ only in x (0 and 40), so code that needs
        // one must tell them apart by position.
        Make("Camerapoint", 0, 5, "Camerapoint");
        Make("Camerapoint", 40, 5, "Camerapoint");

        GameObject robot = Make("Robot", 0, 0);
        GameObject wheel = Make("Wheel", 1, 0);
        wheel.AddComponent<WheelJoint2D>();
        wheel.AddComponent<PlayerController>().robotbody = robot;

        // Both bombs carry the Bomb tag, which Program's screen line counts. Each bomb's
        // ExplodeSound is its own child, so Transform.Find reaches the sound under the right bomb.
        foreach (GameObject bomb in new[] { Make("Bomb1", 2, 0, "Bomb"), Make("Bomb2", -2, 0, "Bomb") })
        {
            bomb.AddComponent<AudioSource>();
            bomb.AddComponent<Collider2D>();
            bomb.AddComponent<TimeBomb>();
            Child(bomb, "ExplodeSound").AddComponent<AudioSource>();
        }

        GameObject killbox = Make("Killbox", 0, -50);
        killbox.AddComponent<Collider2D>();
        killbox.AddComponent<Killbox>();

        GameObject pad = Make("LaunchPad", 10, 0);
        // The trigger child holds the collider and the trigger script, while its Launcher sibling
        // holds the effector whose forceMagnitude the tests read.
        GameObject trigger = Child(pad, "LaunchTrigger");
        trigger.AddComponent<ParticleSystem>();
        trigger.AddComponent<AudioSource>();
        trigger.AddComponent<Collider2D>();
        trigger.AddComponent<LaunchTrigger>();
        GameObject launcher = Child(pad, "Launcher");
        launcher.AddComponent<AreaEffector2D>();
        launcher.AddComponent<Launcher>();

        GameObject light = Make("Light", 0, 0);
        light.AddComponent<Light2D>();
        light.AddComponent<LightFlicker>();
        Make("Beacon", 0, 0).AddComponent<RotateLight>();
        GameObject screen = Make("Screen", 0, 0);
        screen.AddComponent<SpriteRenderer>();
        // Blank placeholders for the screen's art.
        screen.AddComponent<RandomSpriteOffset>().mySprites = new[]
        {
            new Sprite { name = "screen1" }, new Sprite { name = "screen2" }, new Sprite { name = "screen3" }
        };
        GameObject instructions = Make("Instructions", 0, 0);
        // The text component sits on the same object and is handed to the script directly, not
        // looked up.
        instructions.AddComponent<CycleInstructions>().myText = instructions.AddComponent<TextMeshProUGUI>();
        Make("Gizmos", 0, 0).AddComponent<DrawGizmos>();
    }

    private static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// The position is copied before parenting, and the parent setter keeps world position. So a
    /// child of LaunchPad at (10, 0) gets local offset (0, 0) and then follows the pad.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject o = new GameObject(name);
        o.transform.position = parent.transform.position;
        o.transform.parent = parent.transform;
        return o;
    }
}
