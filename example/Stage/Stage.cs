// The host's part for the stage, as Unity plays it from the game's scene: builds the objects that
// the scene would hold, sets the scripts' public fields as scene loading does, and runs frames on
// commands read from standard input. README.md lists the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using com.telrato.unity.android;
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.UI;

public class Stage
{
    readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    readonly List<Touch> touches = new List<Touch>();
    readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();

    public bool Ended { get; private set; }

    /// <summary>
    /// Arguments: the screen's width and height in pixels, 1920 1080 when none are given.
    /// </summary>
    public static void Main(string[] args)
    {
        Stage stage = args.Length == 2 ? new Stage(int.Parse(args[0]), int.Parse(args[1])) : new Stage(1920, 1080);
        string line;
        while (!stage.Ended && (line = Console.ReadLine()) != null)
        {
            stage.Run(line);
        }
        stage.Close();
    }

    /// <summary>
    /// What Unity does when the game ends: destroys the scene's objects, which runs their scripts'
    /// OnDestroy.
    /// </summary>
    public void Close()
    {
        foreach (GameObject root in objects.Values) UnityEngine.Object.Destroy(root);
    }

    public Stage(int width, int height)
    {
        Host.LoadEmptyScene();
        Screen.width = width;
        Screen.height = height;
        Application.quitting += () =>
        {
            Console.WriteLine("Application quit: the run ends");
            Ended = true;
        };

        GameObject camera = Make("Main Camera", null, "MainCamera", new Vector3(0, 0, -10));
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.AddComponent<ControllingCameraAspectScript>();
        Make("Splash", null, "Untagged", Vector3.zero).AddComponent<SplashScreen>();
        GameObject button = Make("MusicButton", null, "Untagged", Vector3.zero);
        button.AddComponent<Image>();
        Set(button.AddComponent<CurrentFace>(), "noFace", new Sprite { name = "blank" });

        Figure("Karagiozis", typeof(MusicAndRotate), typeof(MoveKaragiozi), button);
        Figure("Mpeis", typeof(MoveAndRotateMpei), typeof(MoveMpei), button);
        foreach (Type mover in new[] { typeof(MoveBiligegas), typeof(MoveEbraios), typeof(MoveKolitiri), typeof(MoveKopritis),
            typeof(MoveMirigkikos), typeof(MoveMorfonios), typeof(MoveMparmpaGiorgos), typeof(MovePasas), typeof(MoveXanoumisa),
            typeof(MoveXatziabatis) })
        {
            Figure(mover.Name.Substring("Move".Length), typeof(MusicAndKopritis), mover, button);
        }
    }

    /// <summary>
    /// The root carries the placer; under it a left- and a right-facing version, each holding the
    /// upper body with the mover and, under that, the waist. Karagiozis's waist bends him (forward
    /// on the left version, by dragging on the right one), and he holds a hand on a rod. Each part
    /// that takes touches has the layer that its script casts for.
    /// </summary>
    void Figure(string name, Type placerType, Type moverType, GameObject button)
    {
        bool karagiozis = name == "Karagiozis";
        string prefix = karagiozis ? "karagiozis" : name;
        string placerField = karagiozis ? "Karagiozis" : "figure", moverField = karagiozis ? "Karagiozis" : "Figure";
        Sprite face = new Sprite { name = name };
        GameObject root = Make(name, null, "Untagged", Vector3.zero);
        Component placer = root.AddComponent(placerType);
        Set(placer, placerField, root, "figureFace", face);
        GameObject[] facings = new GameObject[2];
        Component[] movers = new Component[2];
        string[] sides = { "Left", "Right" };
        for (int i = 0; i < 2; i++)
        {
            string side = sides[i].ToLower();
            facings[i] = Make(name + " " + side, root.transform, prefix + "_" + side, Vector3.zero);
            GameObject up = Make(name + " " + side + " up", facings[i].transform, prefix + "_up", Vector3.zero);
            up.AddComponent<Rigidbody2D>();
            up.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            up.layer = LayerMask.NameToLayer("karagiozi_body");
            GameObject waist = Make(name + " " + side + " waist", up.transform, karagiozis ? "karagiozis_down" : "Untagged", new Vector3(0, -1.6f, 0));
            waist.AddComponent<Rigidbody2D>();
            HingeJoint2D hinge = waist.AddComponent<HingeJoint2D>();
            hinge.useLimits = true;
            hinge.useMotor = true;
            movers[i] = up.AddComponent(moverType);
            Set(movers[i], "btnMusicPlay", button, "figureFace", face, "waist", waist);
            Set(placer, placerField + sides[i], facings[i], placerField + sides[i] + "Up", up);
            if (karagiozis)
            {
                waist.AddComponent<BoxCollider2D>();
                waist.layer = LayerMask.NameToLayer("karagiozi_down");
                GameObject hand = Make(name + " " + side + " hand", up.transform, "karagiozis_hand", new Vector3(1.2f, 0.2f, 0));
                hand.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
                hand.layer = LayerMask.NameToLayer("karagiozis_hand");
                Set(hand.AddComponent<controlHand>(), "KaragiozisUpBody", up.transform);
                hand.AddComponent<LineRenderer>();
                hand.AddComponent<LineRenderScript>();
                Component bend = i == 0 ? waist.AddComponent<MoveWaist1>() : waist.AddComponent<moveWaist>();
                Set(bend, "KaragiozisUpBody", up, "KaragioziHand", hand);
            }
        }
        foreach (Component mover in movers)
        {
            Set(mover, moverField + "Left", facings[0], moverField + "Right", facings[1]);
        }
    }

    GameObject Make(string name, Transform parent, string tag, Vector3 position)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.transform.position = position;
        if (parent == null) objects[name] = made;
        return made;
    }

    /// <summary>
    /// Sets a script's public fields by name, as Unity's scene loading does; a name that the script
    /// doesn't have is passed over.
    /// </summary>
    static void Set(object script, params object[] namesAndValues)
    {
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            script.GetType().GetField((string)namesAndValues[i])?.SetValue(script, namesAndValues[i + 1]);
        }
    }

    /// <summary>
    /// Carries out one command line, or says that it can't.
    /// </summary>
    public void Run(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = string.Join(" ", words, 1, words.Length - 1);
        string sendTo = string.Join(" ", words, 1, Math.Max(words.Length - 2, 0));
        switch (words[0])
        {
            case "touch" when words.Length == 5 && int.TryParse(words[1], out int finger) && Enum.TryParse(words[2], out TouchPhase phase)
                && float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[4], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                Vector2 last = phase != TouchPhase.Began && fingers.TryGetValue(finger, out Vector2 previous) ? previous : new Vector2(x, y);
                fingers[finger] = new Vector2(x, y);
                touches.Add(new Touch { fingerId = finger, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(x - last.x, y - last.y) });
                return;
            case "frame" when words.Length == 1:
                Host.RunFrame(touches.ToArray());
                touches.Clear();
                return;
            case "send" when objects.ContainsKey(sendTo):
                objects[sendTo].SendMessage(words[words.Length - 1]);
                return;
            case "pick" when rest != "":
                RORAudioPlugin.NextPick = rest;
                return;
            case "dialog" when MobileNativePopups.Press(rest):
                return;
            case "show" when objects.ContainsKey(rest):
                Show(objects[rest].transform, "");
                return;
        }
        Console.WriteLine("can't carry out: " + line);
    }

    /// <summary>
    /// A line for the object and each object under it: what a person would check of it.
    /// </summary>
    static void Show(Transform shown, string indent)
    {
        GameObject gameObject = shown.gameObject;
        string line = indent + gameObject.name + (gameObject.activeInHierarchy ? " active" : " inactive") + " at " + shown.position
            + " z " + shown.eulerAngles.z.ToString("F0", CultureInfo.InvariantCulture);
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            switch (component)
            {
                case Image image:
                    line += " sprite " + (image.sprite == null ? "none" : image.sprite.name);
                    break;
                case Camera camera:
                    line += " rect " + camera.rect;
                    break;
                case LineRenderer rod:
                    line += " line " + rod.positionCount + " vertices " + rod.startColor + " to " + rod.endColor + " material "
                        + rod.material.color + " useWorldSpace=" + rod.useWorldSpace;
                    break;
                case MonoBehaviour script:
                    line += " " + script.GetType().Name;
                    foreach (FieldInfo field in script.GetType().GetFields())
                    {
                        if (field.FieldType == typeof(bool)) line += " " + field.Name + "=" + field.GetValue(script);
                    }
                    break;
            }
        }
        Console.WriteLine(line);
        for (int i = 0; i < shown.childCount; i++)
        {
            Show(shown.GetChild(i), indent + "  ");
        }
    }
}
