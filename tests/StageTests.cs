/*
 * Tests that drive the Stage through text commands such as frame, touch, dialog, send and pick,
 * capture what it writes to the console, and then find scene objects by name to check their
 * positions, rotations and component settings. Play feeds command lines through Printed, which
 * swaps Console.Out for a buffer, so every assertion on printed text sees only the output of that
 * call. Console.Out is shared by the whole process, which is why the assembly attribute below runs
 * the tests one at a time. Most tests start from Ready, so the terms dialog is already accepted
 * before any figure is placed.
 */
using System;
using System.IO;
using NAudio.Wave;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does, driven through the stage example's own scene and commands. At 1920 × 1080
/// one world unit is 108 pixels and the screen's centre is the world's origin: (420, 324) is
/// (-5, -2), (1500, 756) is (5, 2) and (744, 540) is (-2, 0).
/// </summary>
public class StageTests
{
    /// <summary>
    /// Runs command lines on the stage and returns what it printed.
    /// </summary>
    static string Play(Stage stage, params string[] lines)
    {
        return Printed(() =>
        {
            // Joining the lines and splitting them again lets one argument carry several commands,
            // so Tap(420, 324) becomes four separate Run calls: touch Began, frame, touch Ended,
            // frame.
            foreach (string line in string.Join("\n", lines).Split('\n')) stage.Run(line);
        });
    }

    static string Printed(Action run)
    {
        // The previous writer is restored in finally, so a command that throws still leaves the
        // real console in place and the exception reaches the test.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Each touch phase gets its own frame, so the stage handles the Began and the Ended in
    /// separate frames.
    /// </summary>
    static string Tap(int x, int y) => $"touch 0 Began {x} {y}\nframe\ntouch 0 Ended {x} {y}\nframe";

    /// <summary>
    /// A stage whose terms were accepted.
    /// </summary>
    static Stage Ready(int width = 1920, int height = 1080)
    {
        Stage stage = new Stage(width, height);
        // The first frame opens the terms dialog and accepting it lets play start. The default
        // size matches the pixel-to-world mapping in the class summary.
        Play(stage, "frame", "dialog Accept");
        return stage;
    }

    /// <summary>
    /// Null when the object is not active.
    /// </summary>
    static Transform Active(string name) => GameObject.Find(name)?.transform;

    static void At(string name, float x, float y)
    {
        Transform part = Active(name);
        Assert.True(part != null, name + " is not on stage");
        // Positions are compared to two decimal places, and z must stay 0.
        Assert.Equal(x, part.position.x, 2);
        Assert.Equal(y, part.position.y, 2);
        Assert.Equal(0, part.position.z, 2);
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so this throws if the named object is inactive.
    /// </summary>
    static T Script<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

    static string WriteTrack()
    {
        // The same temporary path is rewritten on every call.
        string path = Path.Combine(Path.GetTempPath(), "stage-test-track.wav");
        using (WaveFileWriter writer = new WaveFileWriter(path, new WaveFormat(8000, 8, 1)))
        {
            // 4000 one-byte samples at 8000 Hz last 0.5 s, which gives the 500 ms durations the
            // music tests expect.
            writer.Write(new byte[4000], 0, 4000);
        }
        return path;
    }

    [Fact]
    public void TermsDialogOpensAtStartAcceptGoesOnCancelQuits()
    {
        Stage stage = new Stage(1920, 1080);
        Assert.Contains("[Accept] [Cancel]", Play(stage, "frame"));
        Assert.Contains("Accept was pressed", Play(stage, "dialog Accept"));
        Assert.False(stage.Ended);

        stage = new Stage(1920, 1080);
        Play(stage, "frame", "dialog Cancel");
        Assert.True(stage.Ended);
    }

    [Fact]
    public void CameraIsLetterboxedOnFourByThreeAndPillarboxedOnTwoByOne()
    {
        // At 1024 × 768 the expected rect fits a 16:9 view: the height is (4/3)/(16/9) = 0.75 and
        // y = (1 − 0.75)/2 = 0.125.
        Ready(1024, 768);
        Rect rect = Camera.main.rect;
        Assert.Equal(0.125f, rect.y, 3);
        Assert.Equal(0.75f, rect.height, 3);
        Assert.Equal(1f, rect.width, 3);

        // At 2:1 the width is (16/9)/2 ≈ 0.889 and x = (1 − 0.889)/2 ≈ 0.056.
        Ready(2000, 1000);
        rect = Camera.main.rect;
        Assert.Equal(0.056f, rect.x, 3);
        Assert.Equal(0.889f, rect.width, 3);
        Assert.Equal(1f, rect.height, 3);
    }

    [Fact]
    public void RodIsSetUpAtStart()
    {
        Stage stage = Ready();
        Play(stage, "send Karagiozis clickOnKaragiozis", Tap(1500, 756));
        LineRenderer rod = Script<LineRenderer>("Karagiozis left hand");
        Assert.Equal(2, rod.positionCount);
        Assert.Equal(Color.blue, rod.startColor);
        Assert.Equal(Color.blue, rod.endColor);
        Assert.Equal(Color.black, rod.material.color);
        Assert.False(rod.useWorldSpace);
    }

    [Theory]
    [InlineData("Karagiozis", "clickOnKaragiozis")]
    [InlineData("Kopritis", "clickOnFigure")]
    [InlineData("Mpeis", "clickOnFigure")]
    public void ButtonArmsTapPlacesFacingTheMiddleAndButtonFlipsInPlace(string figure, string button)
    {
        Stage stage = Ready();
        // A tap with no figure button pressed places nothing.
        Play(stage, Tap(420, 324));
        Assert.Null(Active(figure + " right up"));

        // A tap in the left half at (-5, -2) places the figure as its right-facing variant, so it
        // faces the middle.
        Play(stage, $"send {figure} {button}", Tap(420, 324));
        At(figure + " right up", -5, -2);
        Assert.Null(Active(figure + " left up"));

        // Pressing the button again swaps the variant at the same spot.
        Play(stage, $"send {figure} {button}");
        At(figure + " left up", -5, -2);
        Assert.Null(Active(figure + " right up"));

        stage = Ready();
        Play(stage, $"send {figure} {button}", Tap(1500, 756));
        At(figure + " left up", 5, 2);
        Assert.Null(Active(figure + " right up"));
    }

    [Fact]
    public void OneFingerDragsSecondTiltsEdgeHidesAndTouchSelects()
    {
        Stage stage = Ready();
        // A finger starting on the placed figure selects it, and the music button takes that
        // figure's sprite.
        Play(stage, "send Xanoumisa clickOnFigure", Tap(420, 324), "touch 0 Began 420 324", "frame");
        Assert.Equal("Xanoumisa", Script<Image>("MusicButton").sprite.name);
        Assert.Contains("RORAudioPlugin: pick", Play(stage, "send MusicButton playMusic"));

        Play(stage, "touch 0 Moved 744 540", "frame");
        At("Xanoumisa right up", -2, 0);

        // A second finger while the first rests tilts a right-facing figure to 315°, that is −45°,
        // and turns off the waist hinge's limits and motor.
        Play(stage, "touch 0 Stationary 744 540", "touch 1 Began 744 540", "frame",
            "touch 0 Stationary 744 540", "touch 1 Moved 750 540", "frame");
        HingeJoint2D hinge = Script<HingeJoint2D>("Xanoumisa right waist");
        Assert.Equal(315, Active("Xanoumisa right up").eulerAngles.z, 2);
        Assert.False(hinge.useLimits);
        Assert.False(hinge.useMotor);

        Play(stage, "touch 0 Ended 744 540", "touch 1 Ended 750 540", "frame");
        Assert.Equal(0, Active("Xanoumisa right up").eulerAngles.z, 2);
        Assert.True(hinge.useLimits);
        Assert.True(hinge.useMotor);

        // Pixel 100 is (100 − 960)/108 ≈ −7.96 units, far enough left to take the figure off stage
        // and clear both of its flags.
        Play(stage, "touch 0 Began 744 540", "frame", "touch 0 Moved 100 540", "frame");
        Assert.Null(Active("Xanoumisa right up"));
        Assert.Null(Active("Xanoumisa left up"));
        MusicAndKopritis placer = Script<MusicAndKopritis>("Xanoumisa");
        Assert.False(placer.setActive);
        Assert.False(placer.isVisible);

        Play(stage, "touch 0 Ended 100 540", "frame", "send Xanoumisa clickOnFigure", Tap(1500, 756));
        At("Xanoumisa left up", 5, 2);

        // Karagiozis is hidden at the left edge, placed again at (1284, 324) = (3, −2), flipped,
        // and dragged to (1284, 540) = (3, 0), ending upright.
        Play(stage, "send Karagiozis clickOnKaragiozis", Tap(420, 324), "touch 0 Began 420 324", "frame", "touch 0 Moved 100 324",
            "frame", "touch 0 Ended 100 324", "frame", "send Karagiozis clickOnKaragiozis", Tap(1284, 324),
            "send Karagiozis clickOnKaragiozis", "touch 0 Began 1284 324", "frame", "touch 0 Moved 1284 540", "frame");
        At("Karagiozis right up", 3, 0);
        Assert.Equal(0, Active("Karagiozis right up").eulerAngles.z, 2);
    }

    [Theory]
    [InlineData("Mpeis")]
    [InlineData("Biligegas")]
    [InlineData("Ebraios")]
    [InlineData("Kolitiri")]
    [InlineData("Kopritis")]
    [InlineData("Mirigkikos")]
    [InlineData("Morfonios")]
    [InlineData("MparmpaGiorgos")]
    [InlineData("Pasas")]
    [InlineData("Xanoumisa")]
    [InlineData("Xatziabatis")]
    public void KaragiozisHandIsNoFigureBodySoATapOnItPlacesAndAFingerThereDrags(string figure)
    {
        Stage stage = Ready();
        // Pixel (550, 346) is ((550 − 960)/108, (346 − 540)/108) ≈ (−3.7963, −1.7963), which is
        // near the placed Karagiozis, but the tap still places the new figure there.
        Play(stage, "send Karagiozis clickOnKaragiozis", Tap(420, 324), $"send {figure} clickOnFigure", Tap(550, 346));
        At(figure + " right up", -3.7963f, -1.7963f);

        Play(stage, "touch 0 Began 550 346", "frame", "touch 0 Moved 744 540", "frame");
        At(figure + " right up", -2, 0);
    }

    [Fact]
    public void LeftTiltIsPlusFortyFive()
    {
        Stage stage = Ready();
        // On a left-facing figure the same two-finger hold tilts the other way, to +45°.
        Play(stage, "send Pasas clickOnFigure", Tap(1500, 756), "touch 0 Began 1500 756", "frame",
            "touch 0 Stationary 1500 756", "touch 1 Began 1500 756", "frame", "touch 0 Stationary 1500 756", "frame");
        Assert.Equal(45, Active("Pasas left up").eulerAngles.z, 2);
    }

    [Fact]
    public void RestingOnTheWaistBendsForwardAndDraggingTheOtherWaistMovesItHalfAUnitFromWhereItStood()
    {
        Stage stage = Ready();
        // Pixel y 583 is (583 − 540)/108 ≈ 0.4, the height of the waist at (5, 0.4), so a finger
        // resting there bends the figure to 315°.
        Play(stage, "send Karagiozis clickOnKaragiozis", Tap(1500, 756), "touch 0 Began 1500 583", "frame",
            "touch 0 Stationary 1500 583", "frame");
        Assert.Equal(315, Active("Karagiozis left up").eulerAngles.z, 2);

        Play(stage, "touch 0 Ended 1500 583", "frame");
        Assert.Equal(0, Active("Karagiozis left up").eulerAngles.z, 2);
        At("Karagiozis left up", 5, 2);
        At("Karagiozis left waist", 5, 0.4f);
        At("Karagiozis left hand", 6.2f, 2.2f);

        // After a flip and a drag to (3, 2), a finger on the right waist at (3, 0.4) moves to x =
        // 5, yet the waist only reaches 3.5, which is half a unit from its start.
        Play(stage, "send Karagiozis clickOnKaragiozis", "touch 0 Began 1500 756", "frame", "touch 0 Moved 1284 756", "frame",
            "touch 0 Ended 1284 756", "frame", "touch 0 Began 1284 583", "frame", "touch 0 Moved 1500 583", "frame");
        At("Karagiozis right waist", 3.5f, 0.4f);
        Play(stage, "touch 0 Ended 1500 583", "frame");
        At("Karagiozis right up", 3, 2);
        At("Karagiozis right waist", 3, 0.4f);
    }

    [Fact]
    public void HandFollowsItsOwnFingerWithinThreeUnitsAndSnapsBackOnRelease()
    {
        Stage stage = Ready();
        // The finger starts at about (6.2, 2.2), on the hand, and moves to (7, 3), which is √5 ≈
        // 2.24 units from the body at (5, 2), so the hand follows exactly.
        Play(stage, "send Karagiozis clickOnKaragiozis", Tap(1500, 756), "touch 0 Began 1630 778", "frame",
            "touch 0 Moved 1716 864", "frame");
        At("Karagiozis left hand", 7, 3);

        // A tap by another finger leaves the hand where it is.
        Play(stage, "touch 0 Stationary 1716 864", "touch 1 Began 200 200", "frame",
            "touch 0 Stationary 1716 864", "touch 1 Ended 200 200", "frame");
        At("Karagiozis left hand", 7, 3);

        // Pixel 2148 is x = 11, six units from the body, so the hand stops three units along that
        // line, at (8, 2).
        Play(stage, "touch 0 Moved 2148 756", "frame");
        At("Karagiozis left hand", 8, 2);

        Play(stage, "touch 0 Ended 2148 756", "frame");
        At("Karagiozis left hand", 6.2f, 2.2f);
    }

    [Fact]
    public void MusicButtonPicksThenPlaysAndWithNothingPickedPicksAgain()
    {
        string track = WriteTrack();
        Stage stage = Ready();
        // Tapping the placed figure a second time must not raise an exception.
        Assert.DoesNotContain("Exception", Play(stage, "send Kopritis clickOnFigure", Tap(420, 324), Tap(420, 324)));

        // The length is still 0 ms after picking, and preparing the track reports the 500 ms.
        Assert.Contains("picked at 0 of 0 ms: " + track, Play(stage, "pick " + track, "send MusicButton playMusic"));
        string played = Play(stage, "send MusicButton playMusic");
        Assert.Contains("prepared at 0 of 500 ms", played);
        Assert.Contains("started at 0 of 500 ms", played);
        Assert.Contains("stopped", Play(stage, "send MusicButton DeleteMusic"));

        // Pressing play after a stop releases the track and asks for a new pick. With no pick
        // command queued, that pick is cancelled.
        string pickedAgain = Play(stage, "send MusicButton playMusic");
        Assert.Contains("released at 0 of 500 ms: " + track, pickedAgain);
        Assert.Contains("pick cancelled", pickedAgain);
        Assert.Equal("", Play(stage, "send MusicButton playMusic"));
        Assert.Contains("picked", Play(stage, "pick " + track, "send MusicButton playMusic"));
        // Closing the stage releases the track picked last.
        Assert.Contains("released at 0 of 0 ms: " + track, Printed(stage.Close));
    }

    [Fact]
    public void AudioPluginExampleReachesThePlugin()
    {
        string track = WriteTrack();
        string printed = Printed(() => AudioExample.Main(new[] { track }));
        Assert.Contains("picked: " + track, printed);
        Assert.Contains("duration: 500 ms", printed);
        // The example seeks to 250 ms, half of the 500 ms track.
        Assert.Contains("sought at 250 of 500 ms", printed);
        Assert.Contains("paused", printed);
        Assert.Contains("stopped", printed);
        Assert.Contains("released", printed);
    }

    [Fact]
    public void TapInTheTopTenthOrOnAFigurePlacesNothing()
    {
        Stage stage = Ready();
        // Pixel y 1000 is above 1080 × 0.9 = 972, so it falls in the top tenth, and the tap at
        // (420, 324) lands on Mpeis. Neither tap places Kopritis.
        Play(stage, "send Mpeis clickOnFigure", Tap(420, 324), "send Kopritis clickOnFigure", Tap(1500, 1000), Tap(420, 324));
        Assert.Null(Active("Kopritis right up"));
        Assert.Null(Active("Kopritis left up"));
        Assert.False(Script<MusicAndKopritis>("Kopritis").isVisible);
    }

    [Fact]
    public void AnotherFingerDoesNotDrag()
    {
        Stage stage = Ready();
        // Only finger 0, which began on the figure, may drag it, so finger 1's move leaves it at
        // (−5, −2).
        Play(stage, "send Kopritis clickOnFigure", Tap(420, 324), "touch 0 Began 420 324", "touch 1 Began 1500 756", "frame",
            "touch 0 Stationary 420 324", "touch 1 Moved 744 540", "frame");
        At("Kopritis right up", -5, -2);
    }

    [Fact]
    public void CanceledCleansUpAsEndedDoes()
    {
        Stage stage = Ready();
        // Canceled phases must end the drag and the tilt, reset the rotation and restore the hinge
        // limits, exactly as Ended does.
        Play(stage, "send Kopritis clickOnFigure", Tap(420, 324), "touch 0 Began 420 324", "frame",
            "touch 0 Stationary 420 324", "touch 1 Began 420 324", "frame", "touch 0 Stationary 420 324", "frame",
            "touch 0 Canceled 420 324", "touch 1 Canceled 420 324", "frame");
        MoveKopritis mover = Script<MoveKopritis>("Kopritis right up");
        Assert.False(mover.isMoving);
        Assert.False(mover.isRotating);
        Assert.Equal(0, mover.transform.eulerAngles.z, 2);
        Assert.True(Script<HingeJoint2D>("Kopritis right waist").useLimits);
    }

    [Fact]
    public void MusicButtonActsOnlyOnTheActiveFigure()
    {
        string track = WriteTrack();
        Stage stage = Ready();
        // Kopritis is selected by touching it and given the picked track.
        Play(stage, "send Kopritis clickOnFigure", Tap(420, 324), "send Pasas clickOnFigure", Tap(1500, 756),
            "touch 0 Began 420 324", "frame", "touch 0 Ended 420 324", "frame", "pick " + track, "send MusicButton playMusic");

        // Tapping Pasas makes it the active figure. DeleteMusic then prints nothing, and play
        // starts a pick for Pasas, which is cancelled.
        Play(stage, Tap(1500, 756));
        Assert.Equal("Pasas", Script<Image>("MusicButton").sprite.name);
        Assert.Equal("", Play(stage, "send MusicButton DeleteMusic"));
        Assert.Contains("pick cancelled", Play(stage, "send MusicButton playMusic"));

        // Once every figure is deactivated, neither button prints anything.
        Play(stage, "send MusicButton DeactivateAllFigures");
        Assert.Equal("", Play(stage, "send MusicButton playMusic", "send MusicButton DeleteMusic"));
    }
}
