/*
 * Checks the game's behaviour through the scene: walking speed, turning and pausing, the camera's
 * trailing offset and aim, the bump that opens the recruiter's screen, and the scripted interview
 * replies. Walks hold keys for whole frames of 1/60 second. Answers type a line and click submit.
 * Each test's player starts at the origin facing +z, 5 units from the recruiter.
 */
using System;
using UnityEngine;
using Xunit;

// One test a job, through the Scene as the program joins it; each test gets a new Scene, which resets Time and Input.
public class JobTests
{
    const string Closing = "I'm sorry, we've run out of time. Feel free to reach out.";
    static readonly Vector3 forward = new(0, 0, 1);
    readonly Scene scene = new();

    /// <summary>
    /// Compares by a distance under 0.001 rather than by equality, since rotations and per-frame
    /// float steps leave small rounding errors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.001f, $"{expected} != {actual}");

    [Fact]
    public void WalkMovesAtSpeedTurnsTowardsTheWayAndNotWhilePaused()
    {
        var player = scene.player.transform;
        scene.Walk("d", 1 / 60f); // one frame turns rotationSpeed / 60 degrees from +z towards +x
        // 700 / 60 is about 11.67 degrees, turned to radians here, so the expected facing is (sin,
        // 0, cos) of that angle.
        float turned = 700 / 60f * MathF.PI / 180;
        Near(new Vector3(MathF.Sin(turned), 0, MathF.Cos(turned)), player.TransformDirection(forward));

        var start = player.position;
        scene.Walk("sd", 1);
        // Holding s and d sets the axes to (1, -1), of length about 1.41, yet the 60 frames must
        // still cover 5 units, to three decimals.
        Assert.Equal(5, (player.position - start).magnitude, 3); // a diagonal no faster than straight
        // After one second the facing must have fully reached the walked diagonal, +x and -z.
        Near(new Vector3(MathF.Sqrt(0.5f), 0, -MathF.Sqrt(0.5f)), player.TransformDirection(forward));

        // Time.deltaTime is 0 in the stub from here on, and the test expects neither a move nor a
        // turn.
        Time.timeScale = 0;
        start = player.position;
        var facing = player.TransformDirection(forward);
        scene.Walk("a", 1);
        Near(start, player.position);
        Near(facing, player.TransformDirection(forward));
    }

    [Fact]
    public void CameraKeepsItsOffsetTurnedWithThePlayerAndLooksAtIt()
    {
        scene.Walk("d", 1);
        var player = scene.player.transform;
        var camera = scene.camera.transform;
        Near(player.position + new Vector3(-6, 3, 0), camera.position); // the offset (0, 3, -6) behind a player facing +x
        var toPlayer = player.position - camera.position;
        // The camera's forward must equal the unit vector towards the player.
        Near(toPlayer * (1 / toPlayer.magnitude), camera.TransformDirection(forward));
    }

    [Fact]
    public void BumpingIntoTheRecruiterOpensTheScreenPlaysHandResumeAndPauses()
    {
        var animation = scene.player.GetComponent<Animation>();
        Assert.Equal(WrapMode.Once, animation["handResume"].wrapMode);
        // With the tag cleared, walking 5 units forward brings the player within Reach of the
        // recruiter at z 5, yet nothing may open.
        scene.recruiter.tag = "Untagged";
        scene.Walk("w", 1);
        Assert.False(scene.screen.activeSelf);
        Assert.False(animation.IsPlaying("handResume"));
        Assert.Equal(1, Time.timeScale);

        // Frame sends OnCollisionEnter only when the player comes within Reach from outside it, so
        // a walk away is needed before the second bump.
        scene.recruiter.tag = "Toren.AI";
        scene.Walk("s", 1); // away, and back into it
        scene.Walk("w", 1);
        Assert.True(scene.screen.activeSelf);
        Assert.True(animation.IsPlaying("handResume"));
        Assert.Equal(0, Time.timeScale);
        Assert.StartsWith("Hello! How can I assist you today?", scene.output.text);
    }

    [Theory]
    [InlineData("How about sales?")] // an option with no follow-up
    [InlineData("I'd rather not say.")]
    [InlineData("")]
    public void TheInterviewFollowsTypedOptionsThenEnds(string last)
    {
        scene.Walk("w", 1);
        Assert.StartsWith("We have multiple positions open.", scene.Answer("So, WHAT POSITIONS ARE AVAILABLE?"));
        Assert.StartsWith("Yes, we have managerial positions", scene.Answer("Do you have any managerial positions?"));
        // Each of the three last lines, the empty one included, must get the closing text, close
        // the screen and unpause.
        Assert.Equal(Closing, scene.Answer(last));
        Assert.False(scene.screen.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory] // each follow-up hangs on the option it answers; the others end the talk
    [InlineData("We offer health insurance", "How much is the salary?", "Can you provide more details on benefits?")]
    [InlineData(Closing, "How much is the salary?", "I'm expecting above $70k.")]
    [InlineData("Product designers", "What positions are available?", "I'm looking for a design role.", "Tell me more about product design.")]
    public void EachFollowUpAnswersItsOwnOption(string reply, params string[] answers)
    {
        scene.Walk("w", 1);
        foreach (var answer in answers)
            scene.Answer(answer);
        // Only the text left after the last answer is checked.
        Assert.StartsWith(reply, scene.output.text);
    }
}
