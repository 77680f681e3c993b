/*
 * Drives the app's scenes through text commands and checks what they print and how the scene
 * objects end up. Every test goes through Play, which points Player.Out at a fresh StringWriter,
 * opens a scene with Host.Open and feeds each line to Host.Run. Later Host.Run calls keep acting
 * on that same scene and writer, so a test can check state between steps. Theories fed by Placers
 * run once per placer scene, so each behaviour is checked for both controllers. Player and Host
 * hold static state and one test sets a process-wide environment variable, so the assembly turns
 * off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using GoogleARCore.Examples.Common;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of shared/JOBS.md, run through the scenes that the start builds and the lines it reads.
/// The device sits at the origin looking along +z; a tap at (540, 480) hits the floor plane at
/// (0, -1, 2) and one at (540, 1440) the ceiling plane at (0, 1, 2).
/// </summary>
public class JobTests
{
    /// <summary>
    /// Adds the plane that the visualizer test later reads back at (0.00, -1.00, 2.00).
    /// </summary>
    const string Floor = "plane 0 -1 2 4 4";

    /// <summary>
    /// A tap at (540, 1440) reaches this plane from below, which the placers refuse.
    /// </summary>
    const string Ceiling = "plane 0 1 2 4 4";

    /// <summary>
    /// Each row gives the scene, the object that commands address, the name for ChangeAlphapet, the
    /// prefab whose instances carry a "(Clone)" suffix, and the clip expected on placement.
    /// </summary>
    public static readonly TheoryData<string, string, string, string, string> Placers = new TheoryData<string, string, string, string, string>
    {
        { "AlphapetScene", "ObjectPlacerController", "B", "objectB", "audio_b" },
        { "FruitScene", "FruitPlacerController", "WATER MELON", "watermelon", "audio_watermelon" },
    };

    static string Play(string scene, params string[] lines)
    {
        var printed = new StringWriter();
        // Set before Host.Open so anything the scene prints while starting is captured too; tests
        // that read Player.Out after Play still see this writer.
        Player.Out = printed;
        Host.Open(scene);
        foreach (var line in lines)
        {
            Host.Run(line);
        }
        // Holds only this run's text, since each call starts a new writer.
        return printed.ToString();
    }

    static int Count(string printed, string part)
    {
        // Splitting yields one more piece than there are matches: "x y x" split on "x" gives three
        // pieces, so 2; with no match there is one piece, so 0.
        return printed.Split(part).Length - 1;
    }

    static GameObject[] Named(string name)
    {
        // Matches the exact name, so callers append "(Clone)" to find spawned prefabs.
        return Player.scene.Where(o => o.name == name).ToArray();
    }

    [Theory]
    [MemberData(nameof(Placers))]
    public void TapPlacesTheModelOnceWithItsSoundAndALaterTapMovesItSilently(string scene, string placer, string name, string prefab, string clip)
    {
        // The first tap places the model and the second, higher on the screen, moves it; sound and
        // buttons must come only once.
        var printed = Play(scene, Floor, placer + " ChangeAlphapet " + name, "tap 540 480", "tap 540 240");

        var model = Assert.Single(Named(prefab + "(Clone)"));
        // This is the second tap's spot, not the first tap's (0, -1, 2).
        Assert.Equal("(0.00, -1.00, 1.33)", model.transform.position.ToString());
        Assert.Equal("(0.00000, 1.00000, 0.00000, 0.00000)", model.transform.rotation.ToString());
        Assert.Equal("Anchor", model.transform.parent.gameObject.name);
        Assert.Equal(1, Count(printed, "sound plays: " + clip));
        Assert.Equal(1, Count(printed, ".ShowButtons(\"This is a Toast message\")"));
    }

    [Theory]
    [MemberData(nameof(Placers))]
    public void TapFromBelowAPlaneOrOnNothingPlacesNothing(string scene, string placer, string name, string prefab, string clip)
    {
        // Only the ceiling tap reaches a plane, and from behind, so neither tap may place a model.
        var printed = Play(scene, Floor, Ceiling, placer + " ChangeAlphapet " + name, "tap 540 1440", "tap 540 960");

        Assert.Equal(1, Count(printed, "Hit at back of the current DetectedPlane"));
        Assert.Empty(Named(prefab + "(Clone)"));
        Assert.DoesNotContain("sound plays", printed);
    }

    [Theory]
    [MemberData(nameof(Placers))]
    public void DragTurnsTheModelByHalfTheFingersMoveAboutWorldUp(string scene, string placer, string name, string prefab, string clip)
    {
        // Only the tap places here, so the drag must leave the position at (0, -1, 2) and change
        // just the rotation.
        Play(scene, Floor, placer + " ChangeAlphapet " + name, "tap 540 480", "drag 90 40");

        var model = Assert.Single(Named(prefab + "(Clone)"));
        Assert.Equal("(0.00000, 0.92388, 0.00000, 0.38268)", model.transform.rotation.ToString());
        Assert.Equal("(0.00, -1.00, 2.00)", model.transform.position.ToString());
    }

    [Theory]
    [MemberData(nameof(Placers))]
    public void OnlyASelectionOfYesArmsTheNextPlacement(string scene, string placer, string name, string prefab, string clip)
    {
        // The start arms the first tap, so it places; "Yes" rearms the second tap; the last "Yes"
        // is overridden by "Maybe", so the third tap places nothing, giving two sounds and two
        // button calls.
        var printed = Play(scene, Floor, placer + " ChangeAlphapet " + name, "tap 540 480",
            placer + " whichObjectSelected Yes", "tap 540 480",
            placer + " whichObjectSelected Yes", placer + " whichObjectSelected Maybe", "tap 540 480");

        Assert.Equal(2, Count(printed, "sound plays: " + clip));
        Assert.Equal(2, Count(printed, ".ShowButtons("));
    }

    [Theory]
    [MemberData(nameof(Placers))]
    public void DeleteRemovesTheModelAndClearAlsoHidesThePlanes(string scene, string placer, string name, string prefab, string clip)
    {
        // "No" must leave the model in place; only "Yes" removes it.
        Play(scene, Floor, placer + " ChangeAlphapet " + name, "tap 540 480", placer + " DeleteObject No");
        Assert.Single(Named(prefab + "(Clone)"));
        Host.Run(placer + " DeleteObject Yes");
        Assert.Empty(Named(prefab + "(Clone)"));

        Host.Run("tap 540 480");
        Host.Run(placer + " ClearScene Yes");
        Assert.Empty(Named(prefab + "(Clone)"));
        // ClearScene keeps the plane object but turns off both its renderer and its visualizer.
        var plane = Assert.Single(GameObject.FindGameObjectsWithTag("plane"));
        Assert.False(plane.GetComponent<Renderer>().enabled);
        Assert.False(plane.GetComponent<DetectedPlaneVisualizer>().enabled);
    }

    [Theory]
    [MemberData(nameof(Placers))]
    public void EachNewPlaneGetsOneVisualizerWhileTrackingAndDisablePlaneHidesThem(string scene, string placer, string name, string prefab, string clip)
    {
        // While not tracking, the floor line yields no tagged plane object yet.
        Play(scene, "status NotTracking", Floor);
        Assert.Empty(GameObject.FindGameObjectsWithTag("plane"));

        Host.Run("status Tracking");
        Host.Run(Ceiling);
        var planes = GameObject.FindGameObjectsWithTag("plane");
        // The floor added while not tracking now appears alongside the ceiling, and two results
        // mean no plane got a second visualizer.
        Assert.Equal(new[] { "(0.00, -1.00, 2.00)", "(0.00, 1.00, 2.00)" }, planes.Select(p => p.transform.position.ToString()));

        Host.Run(placer + " DisablePlane Yes");
        // "Yes" turns both components off on every plane; "No" turns both back on.
        Assert.All(planes, p => Assert.False(p.GetComponent<Renderer>().enabled || p.GetComponent<DetectedPlaneVisualizer>().enabled));
        Host.Run(placer + " DisablePlane No");
        Assert.All(planes, p => Assert.True(p.GetComponent<Renderer>().enabled && p.GetComponent<DetectedPlaneVisualizer>().enabled));
    }

    [Theory]
    [MemberData(nameof(Placers))]
    public void SoundsPlayByNameReplayAndStop(string scene, string placer, string name, string prefab, string clip)
    {
        // Six commands give five lines: audio_none prints nothing and leaves the clip current, so
        // PlayAudio Yes replays it, No stops it, Yes plays it again and StopPlayAudio stops it.
        var printed = Play(scene, placer + " PlaySpeak " + clip, placer + " PlaySpeak audio_none",
            placer + " PlayAudio Yes", placer + " PlayAudio No", placer + " PlayAudio Yes", placer + " StopPlayAudio x");

        var expected = new[] { "plays", "plays", "stops", "plays", "stops" }.Select(s => "sound " + s + ": " + clip);
        // TrimEnd strips a trailing '\r' left when the writer ends lines with "\r\n".
        Assert.Equal(expected, printed.Split('\n').Where(l => l.StartsWith("sound ")).Select(l => l.TrimEnd()));
    }

    [Theory]
    [MemberData(nameof(Placers))]
    public void SaveImageWritesAScreenSizedPictureIntoTheGallery(string scene, string placer, string name, string prefab, string clip)
    {
        // A fresh random folder, so the search below cannot find a file from an earlier run.
        var gallery = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Environment.SetEnvironmentVariable("GALLERY_FOLDER", gallery);
        try
        {
            Play(scene, placer + " SaveImage shot 1.png");
        }
        finally
        {
            // Cleared in finally so no later test writes into this folder, even when Play throws.
            Environment.SetEnvironmentVariable("GALLERY_FOLDER", null);
        }

        // The picture may sit in a subfolder; Single fails if the name turns up more than once.
        var png = File.ReadAllBytes(Assert.Single(Directory.GetFiles(gallery, "shot 1.png", SearchOption.AllDirectories)));
        // Checks the first four bytes and the eight bytes from offset 16 of the file against the
        // expected header values.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 4, 56, 0, 0, 7, 128 }, png.Take(4).Concat(png.Skip(16).Take(8)));
    }

    [Theory]
    [MemberData(nameof(Placers))]
    public void ZoomShowsTheZoomToast(string scene, string placer, string name, string prefab, string clip)
    {
        var printed = Play(scene, placer + " ZoomTheObject");

        // The makeText call and its show must print as adjacent lines.
        Assert.Contains("java: android.widget.Toast.makeText(com.unity3d.player.UnityPlayer.currentActivity, \"Zoom\", 0)\n" +
            "java: android.widget.Toast.makeText.show()", printed);
    }

    [Fact]
    public void EachTitleLoadsItsSceneWhoseScriptsTakeTheNextCommands()
    {
        // With no ChangeAlphapet sent, the tap in the loaded alphabet scene places the default
        // model, hence audio_a; each placer then moves on to the next scene.
        var printed = Play("MainScene", "TheMainScript NavigateScene LEARN ALPHABETS", Floor, "tap 540 480",
            "ObjectPlacerController ChangeTheScene KNOW ABOUT FRUITS & VEGETABLES",
            "FruitPlacerController ChangeTheScene KNOW ABOUT ANIMALS");

        Assert.Contains("sound plays: audio_a", printed);
        // Substring(14) drops the 14-character "scene loaded: " prefix.
        Assert.Equal(new[] { "AlphapetScene", "FruitScene", "AnimalScene" },
            printed.Split('\n').Where(l => l.StartsWith("scene loaded: ")).Select(l => l.Substring(14).TrimEnd()));
        Assert.NotNull(GameObject.Find("ObjectPlaneDetector"));
    }

    [Theory]
    [InlineData("MainScene", "TheMainScript NavigateScene")]
    [InlineData("AlphapetScene", "ObjectPlacerController ChangeTheScene")]
    [InlineData("FruitScene", "FruitPlacerController ChangeTheScene")]
    public void AnotherTitleLoadsNothingAndTheAppGoesOn(string scene, string command)
    {
        // The wait lets a delayed failure from the unknown title surface before a known title is
        // tried.
        var printed = Play(scene, command + " LEARN PLANTS", "wait 0.1", command + " KNOW ABOUT ANIMALS");

        Assert.DoesNotContain("Exception", printed);
        // Exactly one load shows the unknown title loaded nothing.
        Assert.Equal(1, Count(printed, "scene loaded: AnimalScene"));
    }

    [Theory]
    [MemberData(nameof(Placers))]
    public void QuitOnYesOrTheBackKey(string scene, string placer, string name, string prefab, string clip)
    {
        Play(scene, placer + " QuiteTheApplication No");
        Assert.False(Player.hasQuit);
        Host.Run(placer + " QuiteTheApplication Yes");
        Assert.True(Player.hasQuit);

        // A second Play reopens the scene so the back key is tried on its own.
        Play(scene, "back");
        Assert.True(Player.hasQuit);
    }

    [Theory]
    [InlineData("AlphapetScene", 15)]
    [InlineData("FruitScene", SleepTimeout.SystemSetting)]
    public void TheScreenNeverSleepsWhileTracking(string scene, int notTracking)
    {
        // When tracking is lost, the alphabet scene sets a 15 second timeout while the fruit scene
        // returns to the system setting.
        Play(scene, "status LostTracking");
        Assert.Equal(notTracking, Screen.sleepTimeout);
        Host.Run("status Tracking");
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Theory]
    [InlineData("AlphapetScene", "ErrorPermissionNotGranted", "\"Camera permission is needed to run this application.\"")]
    [InlineData("FruitScene", "ErrorPermissionNotGranted", "\"Camera permission is needed to run this application.\"")]
    [InlineData("AlphapetScene", "FatalError", "\"ARCore encountered a problem connecting.  Please start the app again.\"")]
    [InlineData("FruitScene", "FatalError", "\"ARCore encountered a problem connecting.  Please start the app again.\"")]
    public void AnErrorStatusShowsItsToastOnceAndQuitsHalfASecondLater(string scene, string status, string toast)
    {
        // 0.46 s is just under half a second; the extra 0.04 makes 0.50 and brings the quit.
        Play(scene, "status " + status, "wait 0.46");
        Assert.False(Player.hasQuit);
        Host.Run("wait 0.04");

        Assert.True(Player.hasQuit);
        // Read from Player.Out because output kept arriving after Play returned; across all frames
        // the toast must appear once.
        Assert.Equal(1, Count(Player.Out.ToString(), "makeText(com.unity3d.player.UnityPlayer.currentActivity, " + toast + ", 0)"));
    }

    [Fact]
    public void TheTimelinePlaysAndStops()
    {
        var printed = Play("MainScene", "TimeLineController PlayTheTimeLine", "TimeLineController StopTheTimeLine");

        // The whole output is compared, so opening MainScene and these commands may print nothing
        // else.
        Assert.Equal("timeline plays\ntimeline stops\n", printed);
    }
}
