using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

// the other parts of the field
public class FieldPartTests
{
    [Theory]
    [InlineData(0, 1)]
    [InlineData(90, 3)]
    [InlineData(270, 4)]
    public void FanTurnsTheBallByItsRotation(float angle, int turn)
    {
        Roll("Fan", Parts.Fan, angle);
        WaitUntil(() => Ball.turn != 2);
        Assert.Equal(turn, Ball.turn);
    }

    [Fact]
    public void FanLeavesABoostedBallAlone()
    {
        Roll("Fan", Parts.Fan, 90);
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
        var magnet = Roll("Magnet", Parts.Magnet, angle).GetComponentInChildren<AudioSource>();
        WaitUntil(() => magnet.isPlaying);
        Assert.Equal(turn, Ball.turn);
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
        var crane = Roll("Crane", Parts.Crane);
        var hook = Child(crane, "CraneBallAttacher");
        WaitUntil(() => Ball.turn == 15);
        Run("wait 0.1");
        Assert.Equal(2, hook.GetComponent<CraneBallAttachController>().Turn);
        Assert.True(crane.GetComponent<Animator>().GetBool("isColidMinus"));
        var far = Child(crane, "CraneBaseRight");
        Assert.True(far.activeSelf);
        Assert.False(Child(crane, "CraneRight").activeSelf);
        hook.transform.position = far.transform.position;
        WaitUntil(() => Ball.turn == 2, 1);
        Assert.Null(Ball.transform.parent);
        WaitUntil(() => !far.activeSelf, 2);
        Assert.True(Child(crane, "CraneRight").activeSelf);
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
        Ball.transform.position = new Vector3(-1, 0.5f, 0);
        Run("wait 0.04");
        Assert.False(Child(tube, end).activeSelf);
        Assert.True(Child(tube, side).activeSelf);
    }

    static void Place(GameObject part, string name)
    {
        Ball.transform.position = Child(part, name).transform.position;
        Run("wait 0.04");
    }

    [Theory]
    [InlineData("Mud", 0f, true)]
    [InlineData("Water", 0.8f, true)]
    [InlineData("Rubber", 0f, false)]
    public void PlatesTakeThrustAndAStoppedBallStopsAfterLeaving(string plate, float thrust, bool splash)
    {
        var part = Roll(plate, plate == "Mud" ? Parts.Mud : plate == "Water" ? Parts.Water : Parts.Rubber);
        var sound = part.GetComponent<AudioSource>();
        WaitUntil(() => sound.isPlaying);
        Assert.Equal(thrust, Ball.thrust, 3);
        Assert.Equal(plate, sound.clip.name);
        Assert.Equal(splash, part.GetComponentInChildren<ParticleSystem>()?.isPlaying == true);
        Run("wait 2.5");
        Assert.Equal(thrust == 0, Ball.turn == 15);
    }

    [Fact]
    public void GlowHidesAndFreezesASlowBallThenRestartsTheLevel()
    {
        Roll("Glow", Parts.Glow);
        var ball = Get<MeshRenderer>("Ball_1");
        WaitUntil(() => !ball.enabled);
        Assert.Equal(0, Ball.thrust);
        Run("wait 1");
        Assert.Equal(new Vector3(0, 0.5f, 0), Ball.transform.position);
        Assert.True(ball.enabled);
        Assert.True(Find("Play").activeSelf);
    }

    [Fact]
    public void HoleSoundsAndTrapPlaysAndPushes()
    {
        OpenLevelWith("HoleAndTrap", () => GameObject.Find("Ball_Default").transform.position = new Vector3(7.5f, 0.5f, 4));
        Run("click CloseDescription", "click Play");
        WaitUntil(() => Get<AudioSource>("Field_Hole").isPlaying);
        WaitUntil(() => Get<Animation>("Field_Trap").isPlaying);
        Assert.Equal(new Vector3(0, 0, 1), Ball.rb.velocity);
    }

    [Fact]
    public void LightGlassLogsTheTouchingBall()
    {
        var log = new StringWriter();
        var output = Console.Out;
        Console.SetOut(log);
        try { Roll("LightGlass", Parts.LightGlass); Run("wait 1.5"); }
        finally { Console.SetOut(output); }
        Assert.Contains("Glowing Effect Comming Soon", log.ToString());
    }

    [Fact]
    public void BillboardFacesTheCameraAndTheConveyorScrolls()
    {
        Open("Level1");
        var board = Find("Board").transform;
        Run("wait 1");
        Assert.Equal(1, Vector3.Dot(board.forward, (Camera.main.transform.position - board.position).normalized), 2);
        var belt = Get<MeshRenderer>("Field_Conveyor").material;
        Assert.Equal(Time.time * 0.5f, belt.GetTextureOffset("_MainTex").x, 3);
    }
}
