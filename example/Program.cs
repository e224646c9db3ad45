// The host's part: loads SampleScene on the engine stand-in, then plays it from typed commands,
// one a line: keys [KEY ...], enter TARGET OTHER, stay TARGET OTHER, wait SECONDS.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using TMPro;

// Load registers the builder and builds the scene at once, since no frame is running yet; every
// GameObject.Find below relies on this.
SampleScene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Repeated spaces give no empty words, so "wait  2" still has two words; a blank line gives
    // none and is skipped.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "keys")
    {
        // Each name must parse and be a defined KeyCode: TryParse also accepts a number such as
        // "42", which IsDefined refuses. One bad name rejects the whole command and leaves the
        // held keys unchanged.
        string bad = words.Skip(1).FirstOrDefault(k => !Enum.TryParse(k, out KeyCode key) || !Enum.IsDefined(key));
        if (bad != null)
        {
            Console.WriteLine($"not a key: {bad}");
            continue;
        }
        // The command replaces the held set instead of adding to it, so a bare "keys" releases
        // everything.
        Engine.Keys.Clear();
        Engine.Keys.UnionWith(words.Skip(1).Select(Enum.Parse<KeyCode>));
    }
    else if ((words[0] == "enter" || words[0] == "stay") && words.Length == 3)
    {
        // Contact only queues the pair. The next frame reports it, and only if both objects are
        // still live and carry a Collider2D.
        string missing = words.Skip(1).FirstOrDefault(n => GameObject.Find(n) == null);
        if (missing != null)
        {
            Console.WriteLine($"not in the scene: {missing}");
            continue;
        }
        Engine.Contact(GameObject.Find(words[1]), GameObject.Find(words[2]), words[0] == "stay");
    }
    else if (words[0] == "wait" && words.Length == 2)
    {
        // The invariant culture keeps the decimal point a dot on any locale. Play rounds to whole
        // 0.02 s frames, so "wait 1" plays 50.
        if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0)
        {
            Console.WriteLine($"not a number of seconds: {words[1]}");
            continue;
        }
        Engine.Play(seconds);
        Console.WriteLine(Screen());
    }
    else
    {
        Console.WriteLine($"unknown command: {line.Trim()}");
    }
}

// One line of what the screen shows.
static string Screen()
{
    GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
    Transform ship = GameObject.Find("Ship").transform;
    // Lists the engines whose particles play, joined with +, e.g. "FartEngine+LeftEarEngine"; an
    // empty join prints as none.
    string engines = string.Join("+", SampleScene.Engines.Where(e => ship.Find(e).GetComponent<ParticleSystem>().isPlaying));
    // Endscreen is found with Transform.Find, which also finds inactive children. A sprite that is
    // not yet set prints as an empty name.
    return string.Format(CultureInfo.InvariantCulture,
        "t={0:0.00} camera=({1:0.00},{2:0.00}) size={3:0.0} endscreen={4} countdown={5} ship=({6:0.00},{7:0.00}) angle={8:0.0} engines={9} wheel={10} launcher={11} light={12:0.00} beacon={13:0.0} screen={14} bombs={15} loads={16}",
        Time.timeSinceLevelLoad, camera.transform.position.x, camera.transform.position.y,
        camera.GetComponent<Camera>().orthographicSize, camera.transform.Find("Endscreen").gameObject.activeSelf ? "on" : "off",
        GameObject.Find("Instructions").GetComponent<TextMeshProUGUI>().text, ship.position.x, ship.position.y,
        ship.eulerAngles.z, engines == "" ? "none" : engines, GameObject.Find("Wheel").GetComponent<WheelJoint2D>().motor.motorSpeed,
        GameObject.Find("Launcher").GetComponent<AreaEffector2D>().forceMagnitude, GameObject.Find("Light").GetComponent<Light2D>().intensity,
        GameObject.Find("Beacon").transform.eulerAngles.x, GameObject.Find("Screen").GetComponent<SpriteRenderer>().sprite?.name,
        GameObject.FindGameObjectsWithTag("Bomb").Length, Engine.Loads);
}
