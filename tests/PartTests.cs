/*
 * Each test rolls the ball into one part with Game.Roll, which builds a level scene holding that
 * part at x = 2, turned by the given angle, and presses Play. The test then waits real frames and
 * checks the ball's thrust, turn, velocity, position or parent, along with the part's animator
 * flags and child objects. The angle decides which side of the part meets the ball, so several
 * parts are tried at angles where they act and at angles where they don't.
 */
using System;
using UnityEngine;
using Xunit;
using static Game;

// the six parts the player places, each on the ball's track
public class PartTests
{
    [Theory]
    [InlineData(0, 5)]
    [InlineData(180, 2)]
    public void PowerUpBoostsFromTheSideItFaces(float angle, float thrust)
    {
        // Facing the ball at 0 degrees, the power-up raises thrust from 2 to 5. Turned to 180
        // degrees, it leaves thrust at 2.
        Roll("PowerUp", Parts.PowerUp, angle);
        Run("wait 1.6");
        Assert.Equal(thrust, Ball.thrust);
    }

    [Fact]
    public void SpringThrowsTheBallUpAndResets()
    {
        var spring = Roll("Spring", Parts.Spring).GetComponentInChildren<Animator>();
        // Once hitSpring is set, the ball rises faster than 3. One frame later, at 0.02 s, its
        // vertical speed has dropped by 9.81 × 0.02 = 0.1962, so only gravity acts on it.
        WaitUntil(() => spring.GetBool("hitSpring"));
        Assert.True(Ball.rb.velocity.y > 3);
        float rising = Ball.rb.velocity.y;
        Run("wait 0.02");
        Assert.Equal(rising - 9.81f * 0.02f, Ball.rb.velocity.y, 3);
        // After 0.68 s more, the flag is cleared and the ball is still above y = 0.6.
        Run("wait 0.68");
        Assert.False(spring.GetBool("hitSpring"));
        Assert.True(Ball.transform.position.y > 0.6f);
    }

    [Theory]
    [InlineData(90, "BackPlume")]
    [InlineData(270, "ForwardPlume")]
    public void PlumeShowsThenTurnsTheBallWithMoreThrustForAWhile(float angle, string plume)
    {
        // At 90 degrees BackPlume shows, and at 270 degrees ForwardPlume shows. 0.35 s later the
        // ball has turn 1 and thrust 3. After 0.5 s more, thrust is back to 2 and the plume is
        // hidden.
        var shown = Child(Roll("Plume", Parts.Plume, angle), plume);
        WaitUntil(() => shown.activeSelf);
        Run("wait 0.35");
        Assert.Equal(1, Ball.turn);
        Assert.Equal(3, Ball.thrust);
        Run("wait 0.5");
        Assert.Equal(2, Ball.thrust);
        Assert.False(shown.activeSelf);
    }

    [Fact]
    public void PlumeFacingAwayDoesNothing()
    {
        var plume = Roll("Plume", Parts.Plume, 0);
        Run("wait 2.5");
        Assert.Equal(2, Ball.turn);
        Assert.False(Child(plume, "BackPlume").activeSelf || Child(plume, "ForwardPlume").activeSelf);
    }

    [Fact]
    public void SwitchOnItsActiveSideOpensTheBarriersForFiveSeconds()
    {
        // Scenes.Wall adds a wall beside the switch. Turned 90 degrees, the switch sets the
        // barrier on and disables its MeshCollider. After 5.2 s, the barrier reports off and the
        // collider is enabled again.
        var collider = Roll("Switch", () => { Scenes.Wall(4, 0, 0.5f, 1); return Parts.Switch(); }, 90).GetComponentInChildren<MeshCollider>();
        var barrier = Get<Animator>("Field_Barrier");
        WaitUntil(() => barrier.GetBool("isSwitchOn"));
        Assert.False(collider.enabled);
        Run("wait 5.2");
        Assert.True(barrier.GetBool("isSwitchOff"));
        Assert.True(collider.enabled);
    }

    [Fact]
    public void SwitchFromItsOtherSideDoesNothing()
    {
        Roll("Switch", Parts.Switch, 270);
        Run("wait 2.5");
        var barrier = Get<Animator>("Field_Barrier");
        Assert.False(barrier.GetBool("isSwitchOn"));
        // Turned 270 degrees, the switch leaves the barrier off, and the ball hasn't passed x =
        // 1.5. Moved to x = 2.6, beyond the part at 2, the ball sets the barrier on within two
        // frames.
        Assert.True(Ball.transform.position.x < 1.5f);
        Ball.transform.position = new Vector3(2.6f, 0.5f, 0);
        Run("wait 0.04");
        Assert.True(barrier.GetBool("isSwitchOn"));
    }

    [Fact]
    public void TeleporterMovesTheBallToTheNearestExit()
    {
        Roll("Teleporter", Parts.Teleporter);
        // The ball reads turn 15 at the teleporter. 0.12 s later its Ball_1 renderer is hidden.
        // After 0.15 s more, the ball sits at Field_Teleporter2's x and z to one decimal, visible
        // again with turn 2.
        WaitUntil(() => Ball.turn == 15);
        Run("wait 0.12");
        Assert.False(Get<MeshRenderer>("Ball_1").enabled);
        Run("wait 0.15");
        var exit = Find("Field_Teleporter2").transform.position;
        Assert.Equal(exit.x, Ball.transform.position.x, 1);
        Assert.Equal(exit.z, Ball.transform.position.z, 1);
        Assert.True(Get<MeshRenderer>("Ball_1").enabled);
        Assert.Equal(2, Ball.turn);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(90, 3)]
    [InlineData(180, 2)]
    [InlineData(270, 4)]
    public void CatapultHoldsTheBallTurnsItAndLetsItGo(float angle, int turn)
    {
        // Each angle gives the turn the catapult sets while it holds the ball, which is seen as
        // the ball having a parent. Setting TimeToExit releases the ball within one frame with an
        // upward speed over 5. Two seconds later catapultHit is cleared.
        var catapult = Roll("Catapult", Parts.Catapult, angle).GetComponent<CatapultController>();
        WaitUntil(() => Ball.transform.parent != null);
        Assert.Equal(turn, Ball.turn);
        Assert.True(catapult.anim.GetBool("catapultHit"));
        catapult.TimeToExit = true;
        Run("wait 0.02");
        Assert.Null(Ball.transform.parent);
        Assert.True(Ball.rb.velocity.y > 5);
        Run("wait 2");
        Assert.False(catapult.anim.GetBool("catapultHit"));
    }
}
