// The example host: does the engine's part for the scripts on the stand-in in stubs/.
// It lays out one scene as its inspector would, then plays it from standard input, one line a frame.
using System;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AI;

public static class Host
{
    public const float FrameTime = 0.1f;
    static Camera cam;
    static GameObject player;

    public static void Main()
    {
        Layout();
        string line;
        // Reading stops at end of input or once a script has called Application.Quit; a line that
        // throws prints "cannot" with the message and the loop goes on to the next line, so one
        // bad command does not end the run.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            try { Run(line); } catch (Exception e) { Console.WriteLine($"cannot {line}: {e.Message}"); }
    }

    /// <summary>
    /// Unlike GameObject.Find, which gives null, this throws, so a misspelt name in a command
    /// becomes a "cannot" message from Main rather than a NullReferenceException.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

    /// <summary>
    /// Makes a named object at (x, y, 0); a null parent makes SetParent(null), which leaves it at
    /// the root with the same world position.
    /// </summary>
    static GameObject Obj(string name, float x, float y = 0, string tag = "Untagged", GameObject parent = null)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y, 0);
        obj.transform.SetParent(parent?.transform);
        return obj;
    }

    // an object the player points at and walks up to, with its collider, glow and hover canvas
    static T Interactable<T>(string name, float x, string tag) where T : MonoBehaviour, new()
    {
        var obj = Obj(name, x, tag: tag);
        obj.AddComponent<Collider>();
        // The fields are set by name through dynamic, so any T used here needs public cam,
        // vfxgraph, interactable, player and hoverCanvas members, or the assignment throws at run
        // time.
        dynamic script = obj.AddComponent<T>();
        script.cam = cam;
        script.vfxgraph = Obj(name + " Glow", x, parent: obj);
        script.interactable = obj;
        script.player = player;
        // The hover canvas sits at x 0 on its own rather than under the interactable, and starts
        // hidden; the script's own code decides when it shows.
        script.hoverCanvas = Obj(name + " Hover", 0);
        script.hoverCanvas.SetActive(false);
        return script;
    }

    // lays out the scene from an empty world and runs its first frame
    public static void Layout()
    {
        // Reset empties the static world first, so laying out twice (as each test does) never
        // leaves objects from the last run.
        Engine.Reset();
        player = Obj("Player", 0, tag: "Player");
        player.AddComponent<Collider>();
        var camera = Obj("Main Camera", 0);
        // The camera sits 10 units in front of the z = 0 plane, and the stub's rays start at its
        // position plus the mouse x and y and look along +z; "mouse 40 0" therefore gives a ray
        // from (40, 0, -10) that meets the Printer's 1-unit box at x 40.
        camera.transform.position = new Vector3(0, 0, -10);
        cam = camera.AddComponent<Camera>();
        camera.AddComponent<CMFreelookOnlyWhenMiddleMouseDown>();
        var vcam = Obj("CM vcam", 0);
        vcam.AddComponent<CinemachineVirtualCamera>();
        vcam.AddComponent<CinemachineBasicMultiChannelPerlin>();
        vcam.AddComponent<CinemachineShake>();
        Obj("Menu", 0).AddComponent<MainMenu>();

        var quest = Obj("Quest", 0).AddComponent<QuestScript>();
        quest.mainCanvas = Obj("MainCanvas", 0);
        quest.dialogueBox = Obj("DialogueBox", 0);
        var dialogue = Obj("Dialogue", 0, parent: quest.dialogueBox).AddComponent<Dialogue>();
        dialogue.textComponent = dialogue.gameObject.AddComponent<TextMeshProUGUI>();
        dialogue.lines = new[] { "Welcome to the tutorial.", "Find the door." };
        dialogue.textSpeed = 0.1f;
        var door = Interactable<newLevel>("Door", 20, "Interactable");
        door.sceneNumber = 2;
        // The door starts hidden; JobTests expects it to show once the intro dialogue closes,
        // through the DoorEnabler wired just below.
        door.gameObject.SetActive(false);
        var doorEnabler = quest.dialogueBox.AddComponent<DoorEnabler>();
        doorEnabler.DialogueBox = dialogue.gameObject;
        doorEnabler.DoorTrigger = door.gameObject;

        var wrongWay = Obj("WrongWay", -20).AddComponent<WrongwayDialogue>();
        // A 4-unit trigger box at x -20; with the player's default 1-unit box, they overlap while
        // their centres are within 2.5 units on every axis, so "go Player -20 0 0" sets off
        // OnTriggerEnter.
        var volume = wrongWay.gameObject.AddComponent<Collider>();
        volume.isTrigger = true;
        volume.size = new Vector3(4, 4, 4);
        wrongWay.textComponent = wrongWay.gameObject.AddComponent<TextMeshProUGUI>();
        wrongWay.lines = new[] { "Wrong way!", "Go back." };
        wrongWay.textSpeed = 0.1f;

        var lamp = Obj("Lamp", 0);
        lamp.AddComponent<LampScript>().light = Obj("Light", 0, parent: lamp);

        Interactable<Interactable2>("Printer", 40, "Interactable").canvas2 = Obj("PrintOut", 0);

        // The CD is wired by hand: its script takes child, newParent and a NavMeshAgent in place
        // of the fields Interactable sets.
        var cd = Obj("CD", 60, tag: "Interactable");
        cd.AddComponent<Collider>();
        var follow = cd.AddComponent<InteractableObject>();
        follow.cam = cam;
        follow.vfxgraph = Obj("CD Glow", 60, parent: cd);
        follow.child = cd;
        follow.newParent = player;
        follow.InteractableObj = cd.AddComponent<NavMeshAgent>();

        var disc = Obj("Disc", 0); // the CD that the devices copy
        // Each tag is also the object's name; the three devices stand 20 units apart at x 80, 100
        // and 120, each with a spawn point 2 units above it.
        foreach (var (tag, x) in new[] { ("Device", 80), ("Center", 100), ("Device2", 120) })
        {
            var device = Interactable<deviceScript>(tag, x, tag);
            device.objectToInstantiate = disc;
            device.OTI_Transform = Obj(tag + " Spawn", x, 2).transform;
        }
        // This first frame runs every script's Awake and Start, so the scene is live before any
        // input line is read.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on any machine locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

    // one line of input, then its frame
    public static void Run(string line)
    {
        // Empty entries are dropped, so a blank line gives an empty array, FirstOrDefault gives
        // null, and the line only advances one frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null: break;
            // Input.keysDown is cleared at the end of each frame, so a press is seen by exactly
            // one frame of Update calls.
            case "press": Input.keysDown.Add(words[1]); break;
            case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0); break;
            // A held button stays held across frames until a matching release line.
            case "hold": Input.buttonsHeld.Add(int.Parse(words[1])); break;
            case "release": Input.buttonsHeld.Remove(int.Parse(words[1])); break;
            // The axis name may contain spaces: everything between the command and the last word
            // is the name, so "axis Mouse X 0.5" stores 0.5 under "Mouse X".
            case "axis": Input.axes[string.Join(" ", words[1..^1])] = Number(words[^1]); break;
            case "go": Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])); break;
            case "hide": Find(words[1]).SetActive(false); break;
            case "show": Find(words[1]).SetActive(true); break;
            case "click":
                // Calls the first script on the object that has a public instance method of that
                // name; a fourth word passes that object's transform as the only argument, as in
                // "click CD MoveItem Player". No such script makes First throw, which Main
                // reports.
                var script = Find(words[1]).GetComponents<MonoBehaviour>().First(s => s.GetType().GetMethod(words[2]) != null);
                script.GetType().GetMethod(words[2]).Invoke(script, words.Length > 3 ? new object[] { Find(words[3]).transform } : null);
                break;
            case "wait":
                // Seconds are rounded to whole frames: "wait 0.2" runs 2 frames and "wait 4.9"
                // runs 49. It returns so no extra frame follows.
                for (int i = (int)Math.Round(Number(words[1]) / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
                return;
            // Look and an unknown command both return before the frame, so they leave the world's
            // time and state as they were.
            case "look": Look(); return;
            default: Console.WriteLine("unknown command: " + line); return;
        }
        Engine.Frame(FrameTime);
    }

    static void Look()
    {
        foreach (var obj in Engine.objects)
        {
            var text = obj.GetComponent<TextMeshProUGUI>();
            var noise = obj.GetComponent<CinemachineBasicMultiChannelPerlin>();
            // A rotation is printed only when w is not 1, that is when the object has been turned
            // away from the identity.
            Console.WriteLine($"  {obj.name}: {(obj.activeInHierarchy ? "shown" : "hidden")} at {obj.transform.position}"
                + (obj.transform.parent != null ? " under " + obj.transform.parent.gameObject.name : "")
                + (obj.transform.rotation.w != 1 ? " turned " + obj.transform.rotation : "")
                + (text != null ? $" text \"{text.text}\"" : "")
                + (noise != null ? " noise amplitude " + noise.m_AmplitudeGain : ""));
        }
        // Axes are read through CinemachineCore.GetInputAxis, so this prints what the cameras see,
        // which can differ from the value stored; the tests expect mouse axes to read 0 unless
        // button 1 is held.
        foreach (var axis in Input.axes.Keys) Console.WriteLine($"  axis {axis}: {CinemachineCore.GetInputAxis(axis)}");
    }
}
