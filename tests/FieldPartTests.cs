/*
 * Checks how the field parts act on the ball: each test starts it through the Game helpers
 * Catapult or Roll, or moves it by hand, then advances game time and asserts on the ball's turn
 * value, thrust, position or parent and on the part's sounds, particles, animations and child
 * objects. Most tests wait on a condition with WaitUntil rather than running a fixed time, and the
 * glass tube cases move the ball onto each trigger child in turn. The console test swaps
 * Console.Out for its run and restores it in a finally block.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

// the other parts of the field
public class FieldPartTests
{
    [Fact]
    public void FanOnColumnOneTurnsTheBallWest()
    {
        Catapult(7, 1);
        WaitUntil(() => Ball.turn == 1);
        // Precision 1 rounds both values to one decimal place before comparing, so the ball's z
        // need only come out near 3.3.
        Assert.Equal(3.3f, Ball.transform.position.z, 1);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(90, 3)]
    [InlineData(270, 4)]
    public void FanTurnsTheBallByItsRotation(float angle, int turn)
    {
        Roll("Fan", Parts.Fan, angle);
        // The wait ends on the first change away from 2, the value the boosted-ball tests expect
        // to survive, so only the part's first turn is checked.
        WaitUntil(() => Ball.turn != 2);
        Assert.Equal(turn, Ball.turn);
    }

    [Fact]
    public void FanLeavesABoostedBallAlone()
    {
        Roll("Fan", Parts.Fan, 90);
        // Set straight after the part is placed and before the two seconds run, so the part meets
        // a ball that is already boosted.
        Ball.thrust = 5;
        Run("wait 2");
        Assert.Equal(2, Ball.turn);
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(90, 4)]
    [InlineData(180, 1)]
    [InlineData(270, 3)]
    public void MagnetTurnsTheTouchingBallWithItsSound(float angle, int turn)
    {
        // The magnet's sound sits on a child object, and its start marks the moment the ball
        // touches the part.
        var magnet = Roll("Magnet", Parts.Magnet, angle).GetComponentInChildren<AudioSource>();
        WaitUntil(() => magnet.isPlaying);
        Assert.Equal(turn, Ball.turn);
    }

    [Fact]
    public void MagnetOnColumnSevenTurnsTheBallEastWithItsSound()
    {
        Catapult(2, 3);
        var magnet = Get<AudioSource>("Magnet");
        WaitUntil(() => magnet.isPlaying);
        Assert.Equal(2, Ball.turn);
        Assert.Equal("Magnet", magnet.clip.name);
    }

    [Fact]
    public void MagnetLeavesABoostedBallAlone()
    {
        var magnet = Roll("Magnet", Parts.Magnet, 90).GetComponentInChildren<AudioSource>();
        Ball.thrust = 5;
        Run("wait 2");
        Assert.False(magnet.isPlaying);
    }

    [Fact]
    public void CraneStopsTheBallCarriesItToTheFarBaseAndResets()
    {
        Catapult(1, 0);
        WaitUntil(() => Ball.turn == 15);
        var crane = Find("Field_Crane");
        var hook = Child(crane, "CraneBallAttacher");
        // The hook must hold the turn value 1 that the ball takes once the crane releases it.
        Assert.Equal(1, hook.GetComponent<CraneBallAttachController>().Turn);
        Assert.True(crane.GetComponent<Animator>().GetBool("isColidMinus"));
        var far = Child(crane, "CraneBaseRight");
        Assert.True(far.activeSelf);
        Assert.False(Child(crane, "CraneRight").activeSelf);
        // the crane's animation, which has no clip here, carries the hook to the far base
        hook.transform.position = far.transform.position;
        WaitUntil(() => Ball.turn == 1, 1);
        // Once the ball takes its new turn it must no longer be parented to the hook.
        Assert.Null(Ball.transform.parent);
        WaitUntil(() => !far.activeSelf, 2);
        Assert.True(Child(crane, "CraneRight").activeSelf);
    }

    [Fact]
    public void GlassTubeTakesTheBallRoundItsCurveThenResets()
    {
        Catapult(7, 3);
        var tube = Find("Field_GlassTube");
        WaitUntil(() => Ball.turn == 8);
        Assert.False(Child(tube, "MainSide").activeSelf);
        WaitUntil(() => Ball.turn == 1);
        // One decimal place again, so z must round to -3.0.
        Assert.Equal(-3, Ball.transform.position.z, 1);
        WaitUntil(() => Child(tube, "MainSide").activeSelf);
        Assert.False(Child(tube, "MainEnd").activeSelf);
    }

    [Theory]
    [InlineData(0, "MainSide", 8, 1)]
    [InlineData(0, "SecondSide", 6, 3)]
    [InlineData(90, "SecondSide", 7, 2)]
    [InlineData(180, "MainSide", 7, 2)]
    [InlineData(270, "MainSide", 5, 4)]
    public void GlassTubeTurnsByItsRotationAndSideThenResets(float angle, string side, int middleTurn, int endTurn)
    {
        var tube = Roll("GlassTube", Parts.GlassTube, angle);
        Place(tube, side);
        Place(tube, "GlassEdgeMiddle");
        Assert.Equal(middleTurn, Ball.turn);
        Assert.False(Child(tube, side).activeSelf);
        var end = side == "MainSide" ? "MainEnd" : "SecondEnd";
        Place(tube, end);
        Assert.Equal(endTurn, Ball.turn);
        // Moves the ball away from every trigger child, so the short wait that follows lets the
        // tube reset: the end child hidden and the side child shown again.
        Ball.transform.position = new Vector3(-1, 0.5f, 0);
        Run("wait 0.04");
        Assert.False(Child(tube, end).activeSelf);
        Assert.True(Child(tube, side).activeSelf);
    }

    /// <summary>
    /// Teleports the ball onto a named child of the part and runs 0.04 seconds, so the tube's
    /// triggers are met in the order the test chooses rather than by rolling.
    /// </summary>
    static void Place(GameObject part, string name)
    {
        Ball.transform.position = Child(part, name).transform.position;
        Run("wait 0.04");
    }

    [Theory]
    [InlineData("Mud", 1, true)]
    [InlineData("Rubber", 2, false)]
    public void MudAndRubberTakeTheThrustAndTheBallStopsAfterLeaving(string plate, int platform, bool splash)
    {
        Catapult(platform, 1);
        var part = Find("Field_" + plate);
        var sound = part.GetComponent<AudioSource>();
        WaitUntil(() => sound.isPlaying);
        Assert.Equal(0, Ball.thrust);
        Assert.Equal(plate, sound.clip.name);
        // The null-conditional turns a missing particle system into false, so the rubber plate,
        // which may have none, passes with splash false.
        Assert.Equal(splash, part.GetComponentInChildren<ParticleSystem>()?.isPlaying == true);
        Run("wait 2.5");
        // 2.5 seconds after the plate takes the thrust, the ball's turn must read 15, the value
        // the crane test waits for before inspecting the hook.
        Assert.Equal(15, Ball.turn);
    }

    [Fact]
    public void WaterSlowsTheBallWithItsSplash()
    {
        Catapult(1, 3);
        var water = Find("Field_Water");
        WaitUntil(() => water.GetComponent<AudioSource>().isPlaying);
        // Three decimal places: any thrust that rounds to 0.800 passes.
        Assert.Equal(0.8f, Ball.thrust, 3);
        Assert.True(water.GetComponentInChildren<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void GlowHidesAndFreezesASlowBallThenRestartsTheLevel()
    {
        Catapult(8, 3);
        var ball = Get<MeshRenderer>("Ball_1");
        WaitUntil(() => !ball.enabled);
        Assert.Equal(0, Ball.thrust);
        Run("wait 1");
        // Vector3 equality counts a squared distance under 1e-10 as equal, so the ball must be
        // back within about 0.00001 of (0, 0.5, 0).
        Assert.Equal(new Vector3(0, 0.5f, 0), Ball.transform.position);
        Assert.True(ball.enabled);
        Assert.True(Find("Play").activeSelf);
        Run("click Play", "wait 1.5");
        Assert.True(Ball.islevelPlayable);
    }

    [Fact]
    public void HoleSoundsTrapPlaysAndPushesAndLightGlassLogs()
    {
        var log = new StringWriter();
        var output = Console.Out;
        Console.SetOut(log);
        try
        {
            Catapult(8, 1);
            WaitUntil(() => Get<AudioSource>("Field_Hole").isPlaying);
            WaitUntil(() => Get<Animation>("Field_Trap").isPlaying);
            // The velocity is compared with the same small Vector3 tolerance, so the push must be
            // one unit per second along z exactly.
            Assert.Equal(new Vector3(0, 0, 1), Ball.rb.velocity);
            Run("wait 1");
        }
        finally { Console.SetOut(output); }
        // Checked after Console.Out is restored, so a failing assertion inside the try cannot
        // leave the console redirected for later tests.
        Assert.Contains("Glowing Effect Comming Soon", log.ToString());
    }

    [Fact]
    public void BillboardFacesTheCameraAndTheConveyorScrolls()
    {
        Open("Level1");
        var board = Find("Board").transform;
        Run("wait 1");
        // A dot product of 1 to two decimals needs the cosine to round to 1.00, at least 0.995, so
        // the board may face up to about 5.7 degrees off the camera.
        Assert.Equal(1, Vector3.Dot(board.forward, (Camera.main.transform.position - board.position).normalized), 2);
        var belt = Get<MeshRenderer>("Field_Conveyor").material;
        // The texture offset must track half the elapsed game time; at Time.time 1.0, for
        // instance, x must read 0.500.
        Assert.Equal(Time.time * 0.5f, belt.GetTextureOffset("_MainTex").x, 3);
    }
}
