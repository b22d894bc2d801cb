// One test a job of ../shared/jobs.md, then the rules they rest on: each lays out the example host's scene
// and plays it with the host's own input lines.
using System;
using System.IO;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the world is static

/// <summary>
/// Every test starts from the host's freshly laid-out scene and drives it only through Host.Run
/// lines, then checks objects by name.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything written to the console, so Debug.Log lines such as "Loaded scene 1" can
    /// be searched for.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this constructor gives every test its own log
    /// and a fresh layout of the static world.
    /// </summary>
    public JobTests()
    {
        Console.SetOut(log);
        Host.Layout();
    }

    /// <summary>
    /// Each line gets its frame as Host.Run gives it, so an empty string just advances time by one
    /// frame.
    /// </summary>
    static void Play(params string[] lines) { foreach (var line in lines) Host.Run(line); }
    /// <summary>
    /// Unlike the host's Find this gives null for a missing object, which lets tests assert that an
    /// object was destroyed.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name);
    static bool Shown(string name) => Find(name).activeInHierarchy;
    static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;
    static float Noise() => Find("CM vcam").GetComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain;
    /// <summary>
    /// Copies made from the disc are found by the name Instantiate gives them.
    /// </summary>
    static GameObject[] Copies() => Engine.objects.Where(g => g.name == "Disc (Clone)").ToArray();

    [Fact]
    public void PlayLoadsScene1()
    {
        Play("click Menu PlayGame");
        Assert.Contains("Loaded scene 1", log.ToString());
    }

    [Fact]
    public void QuitQuitsTheApplication()
    {
        Play("click Menu QuitGame");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void IntroDialogueTypesSkipsAdvancesAndHides()
    {
        // The test expects one letter a frame: textSpeed 0.1 matches FrameTime, so the first empty
        // frame after the canvas hides shows "W".
        Play("hide MainCanvas", "");
        Assert.Equal("W", Text("Dialogue"));
        Play("");
        Assert.Equal("We", Text("Dialogue"));
        Play("press space");
        Assert.Equal("Welcome to the tutorial.", Text("Dialogue"));
        Play("press space");
        Assert.Equal("F", Text("Dialogue"));
        // The first press finishes typing "Find the door.", the second closes the box.
        Play("press space", "press space");
        Assert.False(Shown("Dialogue"));
    }

    [Fact]
    public void QuestShowsTheDialogueBoxOnceTheMainCanvasHides()
    {
        Play("");
        Assert.False(Shown("DialogueBox"));
        Play("hide MainCanvas");
        Assert.True(Shown("DialogueBox"));
    }

    [Fact]
    public void DoorShowsOnceTheDialogueCloses()
    {
        // Three presses and a frame leave the second line still open, so the door stays hidden
        // until the fourth press and the frame after it.
        Play("hide MainCanvas", "", "press space", "press space", "press space", "");
        Assert.False(Shown("Door"));
        Play("press space", "");
        Assert.True(Shown("Door"));
    }

    [Fact]
    public void WrongWayDialogueStartsWhenThePlayerWalksIn()
    {
        Assert.Equal("", Text("WrongWay"));
        Play("go Player -20 0 0");
        Assert.Equal("W", Text("WrongWay"));
        Play("press space");
        Assert.Equal("Wrong way!", Text("WrongWay"));
        Play("press space", "press space");
        Assert.Equal("Go back.", Text("WrongWay"));
        Play("press space");
        Assert.False(Shown("WrongWay"));
    }

    [Fact]
    public void CameraLooksOnlyWhileMouseButton1IsHeld()
    {
        Play("axis Mouse X 0.5", "axis Mouse Y -0.25", "axis Horizontal 1");
        Assert.Equal(0, CinemachineCore.GetInputAxis("Mouse X"));
        Assert.Equal(0, CinemachineCore.GetInputAxis("Mouse Y"));
        Assert.Equal(1, CinemachineCore.GetInputAxis("Horizontal"));
        Play("hold 1");
        Assert.Equal(0.5f, CinemachineCore.GetInputAxis("Mouse X"));
        Assert.Equal(-0.25f, CinemachineCore.GetInputAxis("Mouse Y"));
    }

    [Fact]
    public void LampFlickersEvery300ms()
    {
        // The layout frame plus two more make 0.3 s, still before the light turns on; the next
        // frame turns it on.
        Play("wait 0.2");
        Assert.False(Shown("Light"));
        Play("");
        Assert.True(Shown("Light"));
        Play("wait 0.3");
        Assert.False(Shown("Light"));
    }

    [Fact]
    public void PrintOutShowsWhenNearAndHidesOnSecondE()
    {
        Play("mouse 40 0");
        Assert.True(Shown("Printer Glow") && Shown("Printer Hover"));
        // Two units from the printer counts as near; EFromTooFarStartsNothing checks that 7 units
        // does not.
        Play("go Player 42 0 0", "press e");
        Assert.True(Shown("PrintOut"));
        Play("press e");
        Assert.False(Shown("PrintOut"));
    }

    [Fact]
    public void CdFollowsThePlayerUntilSecondE()
    {
        Play("mouse 60 0");
        Assert.True(Shown("CD Glow"));
        // At the stub agent's speed 3.5, a 0.1 s frame moves 0.35, so 30 frames cover up to 10.5
        // units, enough for the CD to go from 60 to 70.
        Play("go Player 62 0 0", "press e", "go Player 70 0 0", "wait 3");
        Assert.Equal(70, Find("CD").transform.position.x, 2);
        Play("press e", "go Player 70 10 0", "wait 1");
        // After the second E the CD stops following, so moving the player up 10 leaves the CD at y
        // 0.
        Assert.Equal(0, Find("CD").transform.position.y);
    }

    [Fact]
    public void CdIsPickedUpAndDropped()
    {
        Play("click CD MoveItem Player");
        Assert.Equal(Find("Player").transform, Find("CD").transform.parent);
        Play("click CD StopMovingItem Player");
        Assert.Null(Find("CD").transform.parent);
    }

    [Fact]
    public void DeviceHandsOutACd()
    {
        Play("mouse 80 0");
        Assert.True(Shown("Device Glow") && Shown("Device Hover"));
        Play("go Player 81 0 0", "press e");
        // The copy is parented to the device's spawn point and the device itself is destroyed, so
        // Find gives null.
        Assert.Equal(Find("Device Spawn").transform, Copies().Single().transform.parent);
        Assert.Null(Find("Device"));
    }

    [Fact]
    public void CenterPlacesTheCdRaisedAndTurned()
    {
        Play("go Player 101 0 0", "press e");
        var copy = Copies().Single().transform;
        // The Center spawn point is at y 2; the copy is placed 0.9 higher, at y 2.9.
        Assert.Equal((100f, 2.9f, 0f), (copy.position.x, copy.position.y, copy.position.z));
        Assert.Equal((-0.5, 0.5, 0.5, 0.5), (Math.Round(copy.rotation.x, 3), Math.Round(copy.rotation.y, 3), Math.Round(copy.rotation.z, 3), Math.Round(copy.rotation.w, 3)));
        Assert.Null(Find("Center"));
    }

    [Fact]
    public void LastDeviceShakesTheCameraAndLoadsScene6After5s()
    {
        Play("go Player 121 0 0", "press e");
        Assert.Equal(Find("Device2 Spawn").transform, Copies().First().transform.parent);
        Assert.Equal(10, Noise());
        // The press frame plus 49 frames is 4.9 s, one frame short of the 5 s delay; the next
        // frame reaches it and the scene loads.
        Play("wait 4.9");
        Assert.DoesNotContain("Loaded scene 6", log.ToString());
        Assert.Single(Copies());
        Play("");
        Assert.Contains("Loaded scene 6", log.ToString());
    }

    [Fact]
    public void DoorLoadsItsSceneWhenNear()
    {
        Play("hide MainCanvas", "", "press space", "press space", "press space", "press space", "", "mouse 20 0");
        Assert.True(Shown("Door Glow") && Shown("Door Hover"));
        Play("go Player 21 0 0", "press e");
        Assert.Contains("Loaded scene 2", log.ToString());
    }

    [Fact]
    public void EFromTooFarStartsNothing()
    {
        // The player is 7 units from the printer, 4 from the CD and 4 from the first device, and
        // each E here is expected to do nothing.
        Play("go Player 47 0 0", "press e", "go Player 64 0 0", "press e", "go Player 84 0 0", "press e", "wait 1");
        Assert.DoesNotContain("close enough", log.ToString());
        Assert.False(Shown("PrintOut"));
        Assert.Equal(60, Find("CD").transform.position.x);
        Assert.Empty(Copies());
    }

    [Fact]
    public void PointerOverAnUntaggedColliderHidesTheGlows()
    {
        Play("mouse 40 0", "mouse 0 0");
        Assert.False(Shown("Printer Glow") || Shown("Printer Hover") || Shown("CD Glow"));
        Play("mouse 80 0", "mouse -20 0");
        Assert.False(Shown("Device Glow") || Shown("Device Hover"));
    }

    [Fact]
    public void AColliderNotTaggedPlayerStartsNoWrongWayDialogue()
    {
        // The CD's box overlaps the trigger volume at x -20, but it is not tagged Player, so no
        // text is typed.
        Play("go CD -20 0 0", "");
        Assert.Equal("", Text("WrongWay"));
    }

    [Fact]
    public void CenterWithoutSpawnOrCdLogsAndDestroysNothing()
    {
        // Clearing the spawn point and then the disc makes the Center log each missing field and
        // keep itself and the world unchanged.
        var center = Find("Center").GetComponent<deviceScript>();
        center.OTI_Transform = null;
        Play("go Player 101 0 0", "press e");
        Assert.Contains("OTI_Transform is not assigned.", log.ToString());
        center.objectToInstantiate = null;
        Play("");
        Assert.Contains("objectToInstantiate is not assigned.", log.ToString());
        Assert.NotNull(Find("Center"));
        Assert.Empty(Copies());
    }

    [Fact]
    public void ShakeEndsOnceItsTimePassesWithoutANewShake()
    {
        // The second shake at 3 s starts the 5.5 s timer again, so at 5.4 s later the noise is
        // still 10 and after 0.2 s more it is 0.
        CinemachineShake.Instance.ShakeCamera(10f, 5.5f);
        Play("wait 3");
        CinemachineShake.Instance.ShakeCamera(10f, 5.5f);
        Play("wait 5.4");
        Assert.Equal(10, Noise());
        Play("wait 0.2");
        Assert.Equal(0, Noise());
    }

    [Fact]
    public void PrintOutOnADeviceTaggedObjectHidesTheObject()
    {
        // Retagged, the printer still shows its print-out but is now expected to hide itself.
        Find("Printer").tag = "Device";
        Play("go Player 41 0 0", "press e");
        Assert.True(Shown("PrintOut"));
        Assert.False(Shown("Printer"));
    }
}
